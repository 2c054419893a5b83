/*
 * Provides logger metadata. The catalogue is read once from an embedded JSON resource, four fixed
 * entries are appended, and the result is cached in a static list that every caller shares until
 * ClearLoggers resets it. Any failure while loading makes Loggers return null and leaves the cache
 * empty or partly set, depending on where the failure happened.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Linq;

using Newtonsoft.Json;

using LorraVex.Commands;
using LorraVex.Devices;
using LorraVex.Devices.States;

namespace LorraVex.Devices.Metadata
{
    /// <summary>
    /// Pairs a firmware version number with an optional UUID; the one-argument constructor leaves
    /// UUID null.
    /// </summary>
    public class FirmwareVersionInfo
    {
        public FirmwareVersionInfo(UInt16 lastestFirmwareVersion)
        {
            Version = lastestFirmwareVersion;
        }

        public FirmwareVersionInfo(UInt16 lastestFirmwareVersion, string uUID)
        {
            Version = lastestFirmwareVersion;
            UUID = uUID;
        }
        public UInt16 Version { get; set; }
        public string UUID { get; set; }
    }

    public class LoggerCatalogue
    {
        public static UInt16 INVALID_VERSION;

        public string LoggerName { get; set; }
        public short LoggerPID { get; set; }
        public uint MemorySize { get; set; }
        public uint HeaderSize { get; set; }
        public int SensorCount { get; set; }
        public string Interface { get; set; }
        public string RSSI { get; set; }
        public string RawDataSource { get; set; }
        public string FirmwareType { get; set; }
        public string DeviceType { get; set; }
        public FirmwareVersionInfo LatestPICFirmwareVersion { get; set; }
        public FirmwareVersionInfo LatestRadioFirmwareVersion { get; set; }
        public FirmwareVersionInfo LatestSensorFirmwareVersion { get; set; }
        public FirmwareVersionInfo LatestDOSensorFirmwareVersion { get; set; }
        public int[] NEWREADMap { get; set; }
        public string UUID { get; set; }
        /// <summary>
        /// Static cache behind Loggers; null means it has not been loaded yet or was cleared.
        /// </summary>
        private static List<LoggerCatalogue> _loggers;

        public static List<LoggerCatalogue> Loggers
        {
            get
            {
                try
                {
                    // Loads only on first access or after ClearLoggers; a missing resource stream
                    // makes the StreamReader constructor throw, which the catch below absorbs.
                    if (_loggers == null)
                    {
                        var assembly = typeof(LoggerCatalogue).GetTypeInfo().Assembly;
                        Stream stream = assembly.GetManifestResourceStream("LorraVex.Common.Devices.MetaData.Loggers.json");
                        string text = new StreamReader(stream).ReadToEnd();
                        _loggers = JsonConvert.DeserializeObject<List<LoggerCatalogue>>(text);

                        #region HardCoded Loggers
                        
                        // Appended after the JSON entries, and set only name, PID and DeviceType,
                        // so every other property keeps its default.
                        _loggers.Add(new LoggerCatalogue()
                        {
                            LoggerName = "W-DO",
                            LoggerPID = 0x3004,
                            DeviceType = "MX"
                        });

                        // CTD from NodeRanger FHT (deviceType is not used in RN so have just added as MX here)
                        _loggers.Add(new LoggerCatalogue()
                        {
                            LoggerName = "W-CTD",
                            LoggerPID = 0x3000,
                            DeviceType = "MX"
                        });

                        // CT from NodeRanger FHT
                        _loggers.Add(new LoggerCatalogue()
                        {
                            LoggerName = "W-CT",
                            LoggerPID = 0x3002,
                            DeviceType = "MX"
                        });

                        // TD from NodeRanger FHT
                        _loggers.Add(new LoggerCatalogue()
                        {
                            LoggerName = "W-TD",
                            LoggerPID = 0x3001,
                            DeviceType = "MX"
                        });

                        #endregion //Hard Coded Loggers

                    }
                    return _loggers;

                }
                catch (Exception)
                {
                }

                // Reached after any exception while loading, including a JSON text that
                // deserializes to null and then fails on Add; callers must handle a null list.
                return null;
            }
        }

        public static void ClearLoggers()
        {
            // Forces the next Loggers access to read the resource and append the fixed entries
            // again.
            _loggers = null;
        }
    }
}
