/*
 * Holds the arithmetic used when calibrating and configuring loggers. pH buffers are identified
 * from a pH or mV reading, and BufferpH interpolates a temperature-corrected buffer pH over the
 * per-buffer BufferRange tables from BufferTempRanges. Slope and offset are scored against ideal
 * values computed from the average temperature. Readings are checked against per-buffer mV windows
 * and for stability. Sensor full-scale ranges are looked up by PID, and depth, pressure and alarm
 * values are converted into one another with a density that falls back to 1000 when zero. A user
 * event is split into 12-byte CommandXFERUSERDATA packets.
 */
using System;
using System.Collections.Generic;

using LorraVex.Commands;

using LorraVex.Devices.Configuration;
using LorraVex.Devices.Calibration.pH;

using LorraVex.Logs;
using LorraVex.HOBO;
using static LorraVex.Utilities.Units;
using System.Linq;

namespace LorraVex.Devices
{
    /// <summary>
    /// One temperature band paired with the pH band the buffer spans across it; reverseScale means
    /// the pH runs from High down to Low as temperature rises through the band.
    /// </summary>
    public class BufferRange
    {
        public Common.Range tempRange;
        public Common.Range pHRange;
        public bool reverseScale;

        public BufferRange() { }

        public BufferRange(Common.Range tempRange, Common.Range pHRange, bool reverseScale)
        {
            this.tempRange = tempRange;
            this.pHRange = pHRange;
            this.reverseScale = reverseScale;
        }

        /// <summary>
        /// pH change per degree across the band, e.g. pH 7.00–7.02 over 20–25 °C gives 0.02 / 5 =
        /// 0.004; a band whose temperature Low equals High would divide by zero.
        /// </summary>
        public double pHScale()
        {
            return (pHRange.High - pHRange.Low) / (tempRange.High - tempRange.Low);
        }
    }

    public static class LoggerUtilities
    {
        // Arbitrary, defined by yellow team in Aug 2019
        public static int MAX_USER_EVENT_DATA_BYTES_PER_PACKET = 12;

        /// <summary>
        /// Readings between the windows, such as 5.5 or 8.5, and anything below 3 or above 11 give
        /// Unknown.
        /// </summary>
        public static pHSolution BufferTypeForPH(double pH)
        {
            if (pH >= 3d && pH <= 5d)
            {
                // Range when pH calibration 4.00 is detected
                return pHSolution.pH4;
            }
            else if (pH >= 6d && pH <= 8d)
            {
                // Range when pH calibration 7.00 is detected
                return pHSolution.pH7;
            }
            else if (pH >= 9d && pH <= 11d)
            {
                // Range when pH calibration 10.00 is detected
                return pHSolution.pH10;
            }

            return pHSolution.Unknown;
        }

        /// <summary>
        /// Never returns Unknown, so every mV value maps to one of the three buffers, e.g. 150
        /// gives pH4, -140 gives pH10 and 100 gives pH7.
        /// </summary>
        public static pHSolution BufferTypeForMV(double mV)
        {
            if (mV >= 137)
            {
                return pHSolution.pH4;
            }
            else if (mV <= -137)
            {
                return pHSolution.pH10;
            }

            return pHSolution.pH7;
        }

        public static double BufferpH(double mV, double temp)
        {
            // Because BufferTypeForMV never yields Unknown, BufferTempRanges always returns a list
            // here rather than null.
            return BufferpH(BufferTempRanges(BufferTypeForMV(mV)), temp);
        }

        /// <summary>
        /// Calculates the current buffer pH for temperatured adjusted 4, 7, and 10 buffers using the passed temperature
        /// </summary>
        /// <param name="ranges">Array of BufferRanges describing the buffer temperatures and pH values to use for calculation</param>
        /// <param name="temp">Temperature in degrees Celsius</param>
        /// <returns>Current buffer pH</returns>
        public static double BufferpH(List<BufferRange> ranges, double temp)
        {
            // Stays this empty instance only if no band in the list contains temp.
            BufferRange desiredRange = new BufferRange();                                   // the BufferRange that will be used to calculate the pH
            BufferRange firstRange = ranges[0];

            // Below the table the value is clamped to the cold end of the first band, e.g. the
            // pH10 table at -2 °C is reverse-scaled and returns 10.31.
            if (temp < firstRange.tempRange.Low)                                            // Use first BufferRange?
            {
                return firstRange.reverseScale ? firstRange.pHRange.High : firstRange.pHRange.Low;
            }

            BufferRange lastRange = ranges[ranges.Count - 1];
            // Above the table the value is clamped to the hot end of the last band, e.g. the pH4
            // table at 50 °C returns 4.04.
            if (temp > lastRange.tempRange.High)                                            // Use last BufferRange?
            {
                return lastRange.reverseScale ? lastRange.pHRange.Low : lastRange.pHRange.High;
            }
            // The first band that contains temp wins, so a temperature on a shared edge such as 5
            // °C takes the earlier band if InRange accepts both ends. Example with the pH7 table
            // at 22 °C: the 20–25 band, reverse-scaled, gives (22 - 20) * 0.004 = 0.008 and 7.02 -
            // 0.008 = 7.012, which rounds to 7.01.
            foreach (BufferRange bufferRange in ranges)                                     // Use another BufferRange
            {
                if (bufferRange.tempRange.InRange(temp))
                {
                    desiredRange = bufferRange;
                    break;
                }
            }

            // pH value = (Ranges temperature Difference * Scale)
            double pHValue = (temp - desiredRange.tempRange.Low) * desiredRange.pHScale();

            // pH Value = (Reverse Scale (high pH - pH Value) or  (Positive Scale (low pH + pH Value)), rounded to two decimals
            return (Math.Round((desiredRange.reverseScale ? desiredRange.pHRange.High - pHValue : desiredRange.pHRange.Low + pHValue) * 100)) / 100;
        }

        /// <summary>
        /// Measured mV per pH unit as a fraction of the ideal slope at the two readings' average
        /// temperature. For example, 177 mV at pH 4 and 0 mV at pH 7, both at 25 °C, give |(0 -
        /// 177) / (7 - 4)| = 59 and 59 / 59.17 ≈ 0.997; the order of the two readings does not
        /// matter because of Math.Abs.
        /// </summary>
        public static double Slope(IPHCalibrationReading lowReading, IPHCalibrationReading highReading)
        {
            double idealSlope = IdealSlope((lowReading.TempC + highReading.TempC) / 2);
            return Math.Abs((highReading.Mv - lowReading.Mv) / (highReading.BufferPH - lowReading.BufferPH)) / idealSlope;
        }

        /// <summary>
        /// Adds the ideal offset for the reading's buffer, which is negative below pH 7. At 25 °C
        /// and pH 4 that offset is about -177.51, so a 180 mV reading gives about 2.49.
        /// </summary>
        public static double Offset(IPHCalibrationReading reading)
        {
            return reading.Mv + IdealOffset(reading.TempC, reading.BufferPH);
        }

        /// <summary>
        /// Calculates the ideal slope at a given temperature for a perfect pH meter.
        /// </summary>
        /// <param name="avgTemp">Average temperature from at the two calibration pHs</param>
        static double IdealSlope(double avgTemp)
        {
            // The result is 1000 * k * (temperature in kelvin), e.g. 25 °C gives 1000 *
            // 0.000198459 * 298.15 ≈ 59.17; Math.Abs only matters below -273.15 °C.
            double k = 0.000198459;
            double kelvinC = 273.15;
            return Math.Abs(1000 * (k * (avgTemp + kelvinC)));
        }

        /// <summary>
        /// Calculates the ideal offset from a perfect meter.
        /// </summary>
        /// <param name="temp">Temperature from calibration reading</param>
        /// <param name="bufferpH">Buffer pH used for calibration reading</param>
        static double IdealOffset(double temp, double bufferpH)
        {
            double k = 0.000198459;
            double kelvinC = 273.15;
            // Uses the same factor as IdealSlope, scaled by the distance from pH 7, so it is zero
            // at pH 7 and about -177.51 at pH 4 at 25 °C.
            return 1000 * (k * (temp + kelvinC) * (bufferpH - 7));
        }

        /// <summary>
        /// Each table runs in 5 °C bands from 0 °C, up to 45 °C for pH4 and pH10 and up to 40 °C
        /// for pH7, ordered from cold to hot as BufferpH's clamping expects. Unknown falls through
        /// to null.
        /// </summary>
        public static List<BufferRange> BufferTempRanges(pHSolution bufferType)
        {
            switch (bufferType)
            {
                case pHSolution.pH4:
                    {
                        // The reverse flag changes at 20 °C, so from 0 to 20 °C pH4 falls from
                        // 4.01 to 4.00 and above that it rises again; e.g. 2 °C gives 4.01 - 2 *
                        // 0.002 = 4.006, which rounds to 4.01.
                        var range = new BufferRange(new Common.Range(0, 5), new Common.Range(4.00, 4.01), true);
                        var range1 = new BufferRange(new Common.Range(5, 10), new Common.Range(4.00, 4.00), true);
                        var range2 = new BufferRange(new Common.Range(10, 15), new Common.Range(4.00, 4.00), true);
                        var range3 = new BufferRange(new Common.Range(15, 20), new Common.Range(4.00, 4.00), true);
                        var range4 = new BufferRange(new Common.Range(20, 25), new Common.Range(4.00, 4.01), false);
                        var range5 = new BufferRange(new Common.Range(25, 30), new Common.Range(4.01, 4.01), false);
                        var range6 = new BufferRange(new Common.Range(30, 35), new Common.Range(4.01, 4.02), false);
                        var range7 = new BufferRange(new Common.Range(35, 40), new Common.Range(4.02, 4.03), false);
                        var range8 = new BufferRange(new Common.Range(40, 45), new Common.Range(4.03, 4.04), false);

                        return new List<BufferRange> { range, range1, range2, range3, range4, range5, range6, range7, range8 };
                    }
                case pHSolution.pH7:
                    {
                        var range = new BufferRange(new Common.Range(0, 5), new Common.Range(7.09, 7.12), true);
                        var range1 = new BufferRange(new Common.Range(5, 10), new Common.Range(7.06, 7.09), true);
                        var range2 = new BufferRange(new Common.Range(10, 15), new Common.Range(7.04, 7.06), true);
                        var range3 = new BufferRange(new Common.Range(15, 20), new Common.Range(7.02, 7.04), true);
                        var range4 = new BufferRange(new Common.Range(20, 25), new Common.Range(7.00, 7.02), true);
                        var range5 = new BufferRange(new Common.Range(25, 30), new Common.Range(6.99, 7.00), true);
                        var range6 = new BufferRange(new Common.Range(30, 35), new Common.Range(6.98, 6.99), true);
                        var range7 = new BufferRange(new Common.Range(35, 40), new Common.Range(6.97, 6.98), true);

                        return new List<BufferRange> { range, range1, range2, range3, range4, range5, range6, range7 };
                    }
                case pHSolution.pH10:
                    {
                        var range = new BufferRange(new Common.Range(0, 5), new Common.Range(10.24, 10.31), true);
                        var range1 = new BufferRange(new Common.Range(5, 10), new Common.Range(10.17, 10.24), true);
                        var range2 = new BufferRange(new Common.Range(10, 15), new Common.Range(10.11, 10.17), true);
                        var range3 = new BufferRange(new Common.Range(15, 20), new Common.Range(10.05, 10.11), true);
                        var range4 = new BufferRange(new Common.Range(20, 25), new Common.Range(10.00, 10.05), true);
                        var range5 = new BufferRange(new Common.Range(25, 30), new Common.Range(9.95, 10.00), true);
                        var range6 = new BufferRange(new Common.Range(30, 35), new Common.Range(9.92, 9.95), true);
                        var range7 = new BufferRange(new Common.Range(35, 40), new Common.Range(9.88, 9.92), true);
                        var range8 = new BufferRange(new Common.Range(40, 45), new Common.Range(9.85, 9.88), true);

                        return new List<BufferRange> { range, range1, range2, range3, range4, range5, range6, range7, range8 };
                    }
            }

            return null;
        }

        /// <summary>
        /// The windows, ends included, are 137.48 to 217.48 mV for CAL_4, -30 to 30 mV for CAL_7
        /// and -217.48 to -137.48 mV for CAL_10.
        /// </summary>
        public static bool IsCalibrationReadingValid(double reading, CalibrationState state)
        {
            double threshold = 30;
            double cSolutionReading = 0;

            switch (state)
            {
                case CalibrationState.CAL_4:
                    {
                        threshold = 40;
                        cSolutionReading = 177.48;
                        break;
                    }
                case CalibrationState.CAL_7:
                    {
                        cSolutionReading = 0;
                        break;
                    }
                case CalibrationState.CAL_10:
                    {
                        threshold = 40;
                        cSolutionReading = -177.48;
                        break;
                    }
                // Any other calibration state counts as invalid.
                default:
                    return false;
            }

            double minReading = cSolutionReading - threshold;
            double maxReading = cSolutionReading + threshold;

            return reading >= minReading && reading <= maxReading;
        }

        /// <summary>
        /// Stable means the spread of Mv across the samples is under 10 mV; the list needs at least
        /// one reading because sample[0] is read first.
        /// </summary>
        public static bool IsCalibrationReadingsStable(List<IPHCalibrationReading> sample)
        {
            double min = sample[0].Mv;
            double max = -350.0;

            for (int i = 0; i < sample.Count; i++)
            {
                min = Math.Min(min, sample[i].Mv);
                max = Math.Max(max, sample[i].Mv);
            }

            return max - min < 10;
        }

        /// <summary>
        /// Model 0x2500 is old after 604800 s (7 days), models 0x2800 and 0x2801 after 7776000 s
        /// (90 days), and the age is measured against local DateTime.Now. Any other model is never
        /// reported old.
        /// </summary>
        public static bool IsCalibrationOld(DateTime date, short model)
        {
            TimeSpan timeSpan;
            switch (model)
            {
                case 0x2500:    // pH Logger
                    {
                        timeSpan = new TimeSpan(0, 0, 0, 604800); // One week
                        return (DateTime.Now - date) > timeSpan;
                    }
                case 0x2800:    // RX3000 pH & Temp
                case 0x2801:    // X2 pH & Temp Logger
                    {
                        timeSpan = new TimeSpan(0, 0, 0, 7776000); // Three Months
                        return (DateTime.Now - date) > timeSpan;
                    }
            }

            return false;
        }

        /// <summary>
        /// The value passes through WaterDepth.ToSI; an unlisted PID gives 0.
        /// </summary>
        public static double RemoteSensorRangeForPID(int pid)
        {
            switch (pid)
            {
                case 0x01:
                    return LorraVex.Utilities.Units.WaterDepth.ToSI(30, true);
                case 0x02:
                    return LorraVex.Utilities.Units.WaterDepth.ToSI(100, true);
                case 0x03:
                    return LorraVex.Utilities.Units.WaterDepth.ToSI(250, true);
                case 0x04:
                    return LorraVex.Utilities.Units.WaterDepth.ToSI(13, true);
            }

            return 0;
        }

        /// <summary>
        /// An unlisted PID gets the same 12 as PID 1; the float literal widens to exactly 12.0.
        /// </summary>
        public static double MBUSDepthSensorRangeForPID(int pid)
        {
            switch (pid)
            {
                case 0x01:
                    {
                        return 12;
                    }
                case 0x02:
                    {
                        return 33.6;
                    }
                case 0x03:
                    {
                        return 79.5;
                    }
                case 0x04:
                    {
                        return 7;
                    }
                default:
                    {
                        return 12.0f;
                    }
            };
        }

        public static double MBUSAbsolutePressureSensorRangeForPID(int pid)
        {
            switch (pid)
            {
                case 0x01:
                    {
                        return 207;
                    }
                case 0x02:
                    {
                        return 400;
                    }
                case 0x03:
                    {
                        return 850;
                    }
                case 0x04:
                    {
                        return 145;
                    }
                default:
                    {
                        return 207.0f;
                    }
            };
        }

        /// <summary>
        /// Same values as MBUSAbsolutePressureSensorRangeForPID, but the PID is a short, and the
        /// default is 207.
        /// </summary>
        public static double MX20LAbsolutePressureSensorRangeForPID(short pid)
        {
            switch (pid)
            {
                case 0x01:
                    {
                        return 207;
                    }
                case 0x02:
                    {
                        return 400;
                    }
                case 0x04:
                    {
                        return 145;
                    }
                case 0x03:
                    {
                        return 850;
                    }
                default:
                    {
                        return 207;
                    }
            }
        }

        /// <summary>
        /// An unlisted PID falls back to the PID 1 value of 141.
        /// </summary>
        public static double MBUSDifferentialPressureSensorRangeForPID(int pid)
        {
            switch (pid)
            {
                case 0x01:
                    {
                        return 141;
                    }
                case 0x02:
                    {
                        return 334;
                    }
                case 0x03:
                    {
                        return 784;
                    }
                case 0x04:
                    {
                        return 79;
                    }
                default:
                    {
                        return 141.0f;
                    }
            };
        }

        /// <summary>
        /// Multiplies pressure by 144 (square inches per square foot), divides by the density, and
        /// converts the result with WaterDepth.ToSI.
        /// </summary>
        public static double WaterDepth(double pressure, double density)
        {
            double feet = (144.0 * pressure / DensityReal(density));
            double meters = LorraVex.Utilities.Units.WaterDepth.ToSI(feet, true);
            return meters;
        }

        /// <summary>
        /// A zero density stands for the 1000 default, so callers can leave the property unset; any
        /// other value is converted with WaterDensity.ToUS.
        /// </summary>
        public static double DensityReal(double densityPropertyValue)
        {
            if (densityPropertyValue == 0)
            {
                return WaterDensity.ToUS(1000, true);
            }

            return WaterDensity.ToUS(densityPropertyValue, true);
        }

        /// <summary>
        /// Multiplies depth by density, then divides by 144 and by 0.3048, the reverse of the steps
        /// in WaterDepth.
        /// </summary>
        public static double PressureValue(double depth, double density)
        {
            double metersPerFeet = 0.3048;
            double squareInchesPerSquareFoot = 144.0;
            double density2 = DensityReal(density);

            return density2 * depth / squareInchesPerSquareFoot / metersPerFeet;
        }

        /// <summary>
        /// Since both terms are linear in level, this equals PressureValue(calculatedWaterLevel +
        /// waterLevelAlarmDelta, density).
        /// </summary>
        public static double PressureAlarmValue(double waterLevelAlarmDelta, double density, double calculatedWaterLevel)
        {
            double metersPerFeet = 0.3048;

            double squareInchesPerSquareFoot = 144.0;

            double density2 = DensityReal(density);

            double pressureCalculated = density2 * calculatedWaterLevel / squareInchesPerSquareFoot / metersPerFeet;
            double pressureDelta = density2 * waterLevelAlarmDelta / squareInchesPerSquareFoot / metersPerFeet;
            return pressureCalculated + pressureDelta;
        }

        /// <summary>
        /// Inverse of WaterLevelAlarmValue, e.g. alarm 5 with reference 3 gives delta 2, and 3 + 2
        /// gives 5 back.
        /// </summary>
        public static double WaterLevelAlarmDeltaValue(double waterLevelAlarm, double referenceWaterLevel)
        {
            return waterLevelAlarm - referenceWaterLevel;
        }

        public static double WaterLevelAlarmValue(double waterLevelAlarmDelta, double referenceWaterLevel)
        {
            return referenceWaterLevel + waterLevelAlarmDelta;
        }

        /// <summary>
        /// Splits the encoded event into MAX_USER_EVENT_DATA_BYTES_PER_PACKET-byte chunks and pads
        /// the last one with 0xFF. For example, a 30-byte buffer yields 3 commands carrying 12, 12
        /// and 6 data bytes, the last followed by 6 bytes of 0xFF. Each command is paired with
        /// SENDING_COMMANDS.
        /// </summary>
        public static List<Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>> ConstuctListOfCommandsWithUserEvent(ILogger logger, CXUserHOBOEvent userEvent)
        {
            var buffer = userEvent.EncodeData();
            // Rounds up so that a partial final chunk still gets a packet; an empty buffer gives 0
            // packets and an empty list.
            byte numOfPackets = (byte)Math.Ceiling((float)buffer.Length / (float)MAX_USER_EVENT_DATA_BYTES_PER_PACKET);

            var tuples = new List<Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>>();

            int packetNum = 1;
            int byte_offset = 0;

            for (; packetNum <= numOfPackets; packetNum++)
            {
                int numOfBytes = Math.Min(buffer.Length - byte_offset, MAX_USER_EVENT_DATA_BYTES_PER_PACKET);

                // Stops if the data runs out before the computed packet count.
                if (numOfBytes == 0)
                    break;

                // extract subarray from buffer
                byte[] bufferSubArray = new byte[numOfBytes];
                Array.ConstrainedCopy(buffer, byte_offset, bufferSubArray, 0, numOfBytes);

                // fill rest of array with 0xFFs
                bufferSubArray =
                    bufferSubArray
                    .Take(numOfBytes)
                    .Concat(Enumerable.Repeat((byte)0xFF, Math.Max(0, MAX_USER_EVENT_DATA_BYTES_PER_PACKET - numOfBytes)))
                    .ToArray();

                byte_offset += numOfBytes;
                // Packet numbers start at 1, and each command also carries the total count so the
                // packets can be ordered.
                tuples.Add(Tuple.Create((DeviceCommand)new CommandXFERUSERDATA(logger, packetNum, numOfPackets, bufferSubArray), ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
            }

            return tuples;
        }

        /// <summary>
        /// Zero tolerances mean the defaults of 0.4 for DO and 1 for temperature. Both spreads must
        /// be strictly below their tolerance.
        /// </summary>
        public static bool IsDOCalibrationReadingStable(List<Calibration.DO.DOCalibrationReading> samples, float allowedDODifference, float allowedTempDifference, bool isMeasuredDO = false)
        {
            if (allowedDODifference == 0)
            {
                allowedDODifference = 0.4f;
            }

            if (allowedTempDifference == 0)
            {
                allowedTempDifference = 1f;
            }

            double minTemp = samples.Min(x => x.Temp);
            double maxTemp = samples.Max(x => x.Temp);
            // isMeasuredDO selects the freshwater DO value; otherwise the salinity-adjusted value
            // is compared.
            double minDO = samples.Min(x => isMeasuredDO ? x.FreshwaterDO : x.SalinityAdjustedDO);
            double maxDO = samples.Max(x => isMeasuredDO ? x.FreshwaterDO : x.SalinityAdjustedDO);
            double tempDif = maxTemp - minTemp;

            return ((maxDO - minDO) < allowedDODifference && tempDif < allowedTempDifference);
        }
    }
}
