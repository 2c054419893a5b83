/*
 * Supplies canned lists of connected sensors that change over time. StartTimer points
 * CurrentMockSensors at a fixed two-sensor list and starts a repeating timer, and each tick swaps
 * in one of four prepared lists chosen at random, one of which is empty. Readers simply read
 * CurrentMockSensors, which stays null until StartTimer has run.
 */
using LorraVex.Devices.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using Timer = System.Timers.Timer;

namespace LorraVex.Devices.Connection
{
    public static class SensorMock
    {
        private static Timer timer;
        /// <summary>
        /// Swapped wholesale by reference; callers get the shared prepared list itself, not a copy,
        /// so changes made through it alter that list for every later pick.
        /// </summary>
        public static List<SensorPort> CurrentMockSensors;

        private static List<SensorPort> mockSensors = new List<SensorPort>
        {
                          new() {
                    ConnectedSensor = new Sensor
                    {
                        SerialNumber = 2143253321,
                        ModelNumber = 12288,
                        HWRevision = 21,
                        FWVersion = 23
                    }
                },
                new() {
                    ConnectedSensor = new Sensor
                    {
                        SerialNumber = 2143253322,
                        ModelNumber = 12289,
                        HWRevision = 21,
                        FWVersion = 23
                    }
                },
                new() {
                    ConnectedSensor = new Sensor
                    {
                        SerialNumber = 2143253323,
                        ModelNumber = 12290,
                        HWRevision = 21,
                        FWVersion = 23
                    }
                }
        };

        private static List<SensorPort> mockSensors1 = new List<SensorPort>
        {
                   new() {
                    ConnectedSensor = new Sensor
                    {
                        SerialNumber = 2143453321,
                        ModelNumber = 12288,
                        HWRevision = 21,
                        FWVersion = 23
                    }
                },
                new() {
                    ConnectedSensor = new Sensor
                    {
                        SerialNumber = 2124553322,
                        ModelNumber = 12288,
                        HWRevision = 21,
                        FWVersion = 23
                    }
                }

        };

        private static List<SensorPort> mockSensors2 = new List<SensorPort>
        {
                    new() {
                    ConnectedSensor = new Sensor
                    {
                        SerialNumber = 214376321,
                        ModelNumber = 12289,
                        HWRevision = 21,
                        FWVersion = 23
                    }
                },
                new() {
                    ConnectedSensor = new Sensor
                    {
                        SerialNumber = 2143873323,
                        ModelNumber = 12290,
                        HWRevision = 21,
                        FWVersion = 23
                    }
                },
        };

        private static List<SensorPort> mockSensors3 = new List<SensorPort>
        {
        };
        /// <summary>
        /// Static initializers run in textual order, so this must stay below the four lists; if it
        /// were moved above them, it would capture nulls.
        /// </summary>
        private static List<List<SensorPort>> sensorPorts = new List<List<SensorPort>> { mockSensors, mockSensors1, mockSensors2, mockSensors3 };

        public static void StartTimer()
        {
            CurrentMockSensors = mockSensors2;
            timer = new Timer();
            // Interval is in milliseconds, so 40000 is 40 seconds, and AutoReset keeps the timer
            // firing every 40 seconds until it is stopped.
            timer.Interval = 40000;
            timer.AutoReset = true;
            timer.Elapsed += Timer_Elapsed;
            timer.Start();
        }

        /// <summary>
        /// With no SynchronizingObject set, System.Timers.Timer raises Elapsed on a thread-pool
        /// thread; the swap is a single reference write, so a reader sees either the old list or
        /// the new one whole.
        /// </summary>
        private static void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            Random rnd = new Random();
            // Next(4) returns 0 to 3, e.g. 3 picks mockSensors3 and the mock reports no sensors
            // until a later tick; the same list can come up twice running.
            CurrentMockSensors = sensorPorts[rnd.Next(sensorPorts.Count)];
        }
    }
}
