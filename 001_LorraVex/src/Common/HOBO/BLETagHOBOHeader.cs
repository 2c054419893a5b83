/*
 * Builds the BLE-logger-specific parts of a HOBO file header by overriding hooks of TagHOBOHeader.
 * Each override receives the running header index, appends tags through AddTagToHeader, and hands
 * the advanced index back by ref or by return value so the next tag follows. Values come from
 * _onsetDevice's properties and from the channel objects, and are turned into byte arrays (floats,
 * shorts, unsigned ints, doubles) before writing. Several hooks branch on the model number or the
 * channel's sensor type and fall back to the base class when no branch matches. The required-tag
 * list is a fixed static list that is copied on each request.
 */
using LorraVex.Devices;
using LorraVex.Devices.Properties;
using LorraVex.HOBO;
using LorraVex.Logs;
using LorraVex.Sensors;
using LorraVex.Utilities;
using System;
using System.Linq;
using System.Collections.Generic;
 
namespace LorraVex.Common.HOBO
{
    /// <summary>
    /// Provides methods to construct the header of a HOBO file for BLE loggers.
    /// </summary>
    public class BLETagHOBOHeader : TagHOBOHeader
    {
        /// <summary>
        /// Fixed set of tags required for every BLE logger, resolved once through GetItemWithKey
        /// when the type is initialized; FetchRequiredTagsForLogger hands out copies of it.
        /// </summary>
        private static List<HOBOHeaderTag> BLERequiredTags = new List<HOBOHeaderTag>
            {
                GetItemWithKey(0x880d),
                GetItemWithKey(0x881d),
                GetItemWithKey(0x8801),
                GetItemWithKey(0x8802),
                GetItemWithKey(0x8803),
                GetItemWithKey(0x88bd),
                GetItemWithKey(0x8804),
                GetItemWithKey(0x8805),
                GetItemWithKey(0x8806),
                GetItemWithKey(0x88b7),
                GetItemWithKey(0x88b8),
                GetItemWithKey(0x880a),
                GetItemWithKey(0x88b6),
                GetItemWithKey(0x8834),
                GetItemWithKey(0x880e),
                GetItemWithKey(0x880f),
                GetItemWithKey(0x8812),
                GetItemWithKey(0x8813),
                GetItemWithKey(0x8814),
                GetItemWithKey(0x881e),
                GetItemWithKey(0x881f),
                GetItemWithKey(0x885f),
                GetItemWithKey(0x88b9),
                GetItemWithKey(0x88ba),
                GetItemWithKey(0x88bb),
                GetItemWithKey(0x8808),
                GetItemWithKey(0x8893),
                GetItemWithKey(0x88de),
                GetItemWithKey(0x885f),
            };
 
        /// <summary>
        /// The base constructor sets up all instance state, including the _onsetDevice and _logger
        /// fields used below; this class adds no instance fields.
        /// </summary>
        public BLETagHOBOHeader(Device onsetDevice, IDeviceProperties properties, ILogger logger)
            : base(onsetDevice, properties, logger)
        {
        }
 
        /// <summary>
        /// Determines if device has the dynamic channels
        /// </summary>
        /// <returns></returns>
        protected override bool HasDynamicChannels()
        {
            // The decision rests on the device alone, so ProcessGainAndRemSensorTag writes nothing
            // for a device without dynamic channels.
            return UtilityMethods.HasDynamicChannels(_onsetDevice);
        }
 
        /// <summary>
        /// Adds tag values to header for gain and remsensor value
        /// </summary>
        /// <param name="iHeaderIndex"></param>
        /// <param name="sensorPort"></param>
        /// <param name="channel"></param>
        protected override void ProcessGainAndRemSensorTag(ref int iHeaderIndex, ISensorPort sensorPort, IChannel channel)
        {
            if (HasDynamicChannels())
            {
                // The channel ordinal is written as a one-byte value under 0x8859. The index that
                // AddTagToHeader returns is passed into the next call so the tags are laid out one
                // after another.
                iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x8859, (uint)1, (int)channel.Ordinal);
 
                // The 4-byte serial number tag is written only for an interchangeable port that
                // currently has a sensor attached.
                if (sensorPort.IsInterchangeable && sensorPort.ConnectedSensor != null)
                    iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x88c9, (uint)4, UtilityMethods.ConvertIntegerToBytes(
                            (int)sensorPort.ConnectedSensor.SerialNumber));
            }
        }
 
        /// <summary>
        /// Writes the high alarm tags
        /// </summary>
        /// <param name="iHeaderIndex"></param>
        /// <param name="channel"></param>
        protected override void WriteHighAlarmTags(ref int iHeaderIndex, IChannel channel)
        {
            // Only a channel configured with sensor id 42 on a model accepted by IsMX2001 takes
            // this branch; every other channel uses the base class's high alarm tags.
            if (channel.ConfiguredSensorId == 42 && UtilityMethods.IsMX2001(_onsetDevice.Properties.ModelNumber.Value))
            {
                // Process MX2001 (PresRC) tags (Alert1Threshold and Alert1Limit)
                byte[] t;
                // The threshold is not the delta itself: PressureAlarmValue derives it from the
                // delta, the device's water density and its calculated reference water level, and
                // the result is narrowed to float.
                t = UtilityMethods.ConvertFloatToBytes((float)LoggerUtilities.PressureAlarmValue(
                    channel.HighAlarmDelta.Value, _onsetDevice.Properties.WaterDensity.Value,
                    _onsetDevice.Properties.CalculatedReferenceWaterLevel.Value));
                // 0x882c receives the computed threshold, and 0x882e below receives the raw delta;
                // both are 4-byte floats.
                iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x882c, 4, t);
 
                // Process MX2001 (PresRC) Alert1 In PresRel tag (HighAlarmDelta)
                t = UtilityMethods.ConvertFloatToBytes((float)channel.HighAlarmDelta.Value);
                iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x882e, 4, t);
            }
            else
            {
                base.WriteHighAlarmTags(ref iHeaderIndex, channel);
            }
        }
 
        /// <summary>
        /// Processes a model specific channel tags
        /// </summary>
        /// <param name="channel"></param>
        /// <param name="iHeaderIndex"></param>
        protected override void ProcessModelSpecificChannelTags(IChannel channel, ref int iHeaderIndex)
        {
            // 9219 CO2 specific tags
            if (_onsetDevice.Properties.ModelNumber.Value == 0x2403 &&
                channel.SensorSpec.SensorName == "CO2Sensor28" &&
                channel is ICO2Channel)
            {
                // The is check above guarantees that this as cast yields a non-null ICO2Channel.
                ICO2Channel co2Channel = channel as ICO2Channel;
                // Auto Calibration on or off
                iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x88c2, 1,
                    co2Channel.UseAutoCalibration == true ? 1 : 0);
 
                // Manual Calibration on or off
                iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x88c6, 1,
                    co2Channel.UseManualCalibration == true ? 1 : 0);
 
                // Altitude Compensation off or on
                iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x88c3, 1,
                    co2Channel.UseAltituteCompansation == true ? 1 : 0);
                // If Altitude Compensation is on then we need to add the value and the units of measure tags
                if (co2Channel.UseAltituteCompansation)
                {
                    // The value and unit tags follow only when altitude compensation is on; with
                    // it off, the header holds just the 0x88c3 flag. The unit byte is 1 for metric
                    // and 0 otherwise.
                    byte[] t = UtilityMethods.ConvertFloatToBytes(co2Channel.AltitudeValue);
                    iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x88c4, (uint)t.Length, t);
                    iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x88c5, 1,
                        co2Channel.AltitudeUnitsInMetric == true ? 1 : 0);
                }
            }
 
            // MX2001 calibration table
            if (UtilityMethods.IsMX2001(_onsetDevice.Properties.ModelNumber.Value) &&
                channel.SensorSpec.SensorName == "AbsolutePressureSensor2B" &&
                _onsetDevice.Properties.ChannelCalibration != null &&
                _onsetDevice.Properties.ChannelCalibration.Value.Length >= 24)
            {
                // The length guard above keeps GetRange(0, 24) from throwing. A longer calibration
                // array is cut to its first 24 bytes, so a 32-byte value contributes bytes 0 to 23
                // and the rest is dropped.
                byte[] t = _onsetDevice.Properties.ChannelCalibration.Value.ToList().GetRange(0, 24).ToArray();
 
                iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x8831, (uint)t.Length, t);
            }
 
            // The three branches are exclusive, so a channel gets at most one pair of user and
            // Velravik calibration tags.
            if (UtilityMethods.IsEqualsToAny(_onsetDevice.Properties.ModelNumber.Value, LoggerModel.SILICON_RADIATION,
                LoggerModel.SILICON_RADIATION_BACKUP) &&
                channel.SensorSpec.SensorType == SensorType.SolarRadiation)
            {
                // Add User Solar radiation Calibration value.
                iHeaderIndex = AddUserCalibrationFactor(iHeaderIndex, "UserSRCalibrationFactor", 0x8905);
 
                // Add Velravik Calibration factor
                iHeaderIndex = AddVelravikCalibrationConstant(iHeaderIndex, 0x8906);
            }
            else if (UtilityMethods.IsEqualsToAny(_onsetDevice.Properties.ModelNumber.Value, LoggerModel.PAR_LGR,
                LoggerModel.PAR_LGR_BACKUP) &&
                channel.SensorSpec.SensorType == SensorType.PhotosyntheticallyActiveRadiation)
            {
                // Add User PAR Calibration value.
                iHeaderIndex = AddUserCalibrationFactor(iHeaderIndex, "UserPARCalibrationFactor", 0x8903);
 
                // Add Velravik Calibration factor
                iHeaderIndex = AddVelravikCalibrationConstant(iHeaderIndex, 0x8904);
            }
            else if (_onsetDevice.Properties.ModelNumber.Value == LoggerModel.MX_PAR_LGR
                && channel.SensorSpec.SensorType == SensorType.UnderwaterPAR)
            {
                // Add User PAR Calibration value.
                iHeaderIndex = AddUserCalibrationFactor(iHeaderIndex, "UserPARCalibrationFactor", 0x8903);
 
                // Add Velravik Calibration factor
                iHeaderIndex = AddVelravikCalibrationConstant(iHeaderIndex, 0x8904);
            }
        }
 
        /// <summary>
        /// Adds Velravik calibration constant property to the hobo header tag
        /// </summary>
        /// <param name="iHeaderIndex"> Current header index</param>
        /// <returns>Updated header index</returns>
        /// <param name="headerTag"></param>
        private int AddVelravikCalibrationConstant(int iHeaderIndex, uint headerTag)
        {
            // When the device has no property under this key, the header is left unchanged and the
            // incoming index is returned as is.
            if (_onsetDevice.Properties.TryGetValue("VelravikCalibrationConstant", out var velravikCalibaration))
            {
                // The stored property must be an IDeviceProperty<PARCalibration>; any other type
                // makes this cast throw InvalidCastException.
                var currentVelravikCalibaration = ((IDeviceProperty<PARCalibration>)velravikCalibaration).Value;
                // The payload order is the calibration value as a float, then the calibration date
                // and serial number as unsigned ints, then one byte that is 1 when only the
                // factory calibrated value is present and 0 otherwise.
                var byteConcatenated = Enumerable.Concat(Enumerable.Concat(Enumerable.Concat(
                    UtilityMethods.ConvertFloatToBytes(currentVelravikCalibaration.CalibrationValue),
                    UtilityMethods.ConvertUnsignedIntegerToBytes(currentVelravikCalibaration.CalibrationDate)),
                    UtilityMethods.ConvertUnsignedIntegerToBytes(currentVelravikCalibaration.SerialNumber)),
                    new byte[] { (byte)(currentVelravikCalibaration.HasOnlyFactoryCalibratedValue ? 1 : 0) }).ToArray();
                // The tag length is taken from the concatenated array, so it always matches what
                // the converters produced.
                iHeaderIndex = AddTagToHeader(iHeaderIndex, headerTag, (uint)byteConcatenated.Length, byteConcatenated);
            }
 
            return iHeaderIndex;
        }
 
 
        /// <summary>
        /// Adds User calibration factor to tag header
        /// </summary>
        /// <param name="iHeaderIndex">Current header Index</param>
        /// <param name="propertyKey">Property Key</param>
        /// <returns>Updated header Index</returns>
        /// <param name="headerTag"></param>
        private int AddUserCalibrationFactor(int iHeaderIndex, string propertyKey, uint headerTag)
        {
            // A missing property means no tag is written. The stored value must be the same
            // PARCalibration property type as in the constant method above.
            if (_onsetDevice.Properties.TryGetValue(propertyKey, out var userCalibration))
            {
                var currentUserCalibration = ((IDeviceProperty<PARCalibration>)userCalibration).Value;
                // Only the value and the date are written here, without the serial number and flag
                // byte that the constant tag carries.
                var calibrationConcatenated = Enumerable.Concat(
                    UtilityMethods.ConvertFloatToBytes(currentUserCalibration.CalibrationValue),
                    UtilityMethods.ConvertUnsignedIntegerToBytes(currentUserCalibration.CalibrationDate)).ToArray();
                iHeaderIndex = AddTagToHeader(iHeaderIndex, headerTag, (uint)calibrationConcatenated.Length, calibrationConcatenated);
            }
            return iHeaderIndex;
        }
 
        /// <summary>
        /// Writes the low alarm tags
        /// </summary>
        /// <param name="iHeaderIndex"></param>
        /// <param name="channel"></param>
        protected override void WriteLowAlarmTags(ref int iHeaderIndex, IChannel channel)
        {
            // Mirrors WriteHighAlarmTags for the same sensor id and model but uses the low alarm
            // delta: 0x882b gets the computed threshold and 0x882d the raw delta.
            if (channel.ConfiguredSensorId == 42 && UtilityMethods.IsMX2001(_onsetDevice.Properties.ModelNumber.Value))
            {
                // Process MX2001 (PresRC) tags (Alert1Threshold and Alert1Limit)
                byte[] t;
                t = UtilityMethods.ConvertFloatToBytes((float)LoggerUtilities.PressureAlarmValue(
                    channel.LowAlarmDelta.Value, _onsetDevice.Properties.WaterDensity.Value,
                    _onsetDevice.Properties.CalculatedReferenceWaterLevel.Value));
                iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x882b, 4, t);
 
                // Process MX2001 (PresRC) Alert1 In PresRel tag (LowAlarmDelta)
                t = UtilityMethods.ConvertFloatToBytes((float)channel.LowAlarmDelta.Value);
                iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x882d, 4, t);
            }
            else
            {
                base.WriteLowAlarmTags(ref iHeaderIndex, channel);
            }
        }
 
        /// <summary>
        /// Gives number of samples
        /// </summary>
        /// <param name="channel"></param>
        /// <param name="loggingInterval"></param>
        /// <param name="lockoutType"></param>
        /// <returns></returns>
        protected override short CalculateNumberOfSamples(IChannel channel, int loggingInterval,
            byte lockoutType)
        {
            // With lockout type 1, the count is the alarm raise delay in 15-second steps and
            // loggingInterval is ignored. For example, 120 s gives 8, and 100 s gives 6.67, which
            // the short cast truncates to 6. Other lockout types use the base calculation.
            return lockoutType == 1 ? (short)(channel.AlarmRaiseAfterTime.TotalSeconds / 15.0) :
                base.CalculateNumberOfSamples(channel, loggingInterval, lockoutType);
        }
 
 
        /// <summary>
        /// Only loggers for which IsMBusLogger is true get these tags. The channel's sensor type
        /// selects one branch, and each branch casts the channel to the concrete class that type
        /// implies, so the channel's class must match its sensor type.
        /// </summary>
        protected override void ProcessChannelSpecificProperties(IChannel channel, ref int iHeaderIndex)
        {
            // Load properties specific to BoundSensors
            if (UtilityMethods.IsMBusLogger(_onsetDevice))
            {
                byte[] t;
 
                if (channel.SensorSpec.SensorType == SensorType.WaterDepth)
                {
                    // This is a direct cast: a water depth channel must be a WaterLevelChannel, or
                    // this line throws InvalidCastException.
                    WaterLevelChannel iWaterDepth = (WaterLevelChannel)channel;
                    // Set the reference water level
                    t = UtilityMethods.ConvertFloatToBytes(iWaterDepth.ReferenceWaterLevel);
                    // The reference level, density and offset are written in that order as floats
                    // under 0x88c7, 0x886d and 0x88cd; the density is narrowed to float first.
                    iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x88c7, (uint)t.Length, t);
                    // Set the water density
                    t = UtilityMethods.ConvertFloatToBytes((float)iWaterDepth.WaterDensity);
                    iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x886d, (uint)t.Length, t);
                    // Set the Reference Water Level offset
                    t = UtilityMethods.ConvertFloatToBytes(iWaterDepth.RefWaterLevelOffset);
                    iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x88cd, (uint)t.Length, t);
                }
                else if (channel.SensorSpec.SensorType == SensorType.SpecificConductivity)
                {
                    // Set the Compensation mode
                    iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x88e7, 1,
                        (byte)((SpecficConductivityChannel)channel as SpecficConductivityChannel).TempCompensationMode);
 
                    // Set the linear comp coefficient
                    t = UtilityMethods.ConvertFloatToBytes((channel as SpecficConductivityChannel).CompensationLinearValue);
                    // The compensation mode above goes out as a single byte, and the linear
                    // coefficient here as a float.
                    iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x88e8, (uint)t.Length, t);
                }
                else if (channel.SensorSpec.SensorType == SensorType.TotalDissolvableSolids)
                {
                    // Set the TDS Constant
                    t = UtilityMethods.ConvertFloatToBytes((channel as TDSChannel).TDSConstant);
                    iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x88e9, (uint)t.Length, t);
                }
                else if (channel.SensorSpec.SensorType == SensorType.DOFreshwater)
                {
                    // Set the RDO Cal Type, Date and measurements
                    t = UtilityMethods.ConvertUnsignedIntegerToBytes((uint)(channel as DOChannel).RDOCalType);
                    // The calibration type is written with the same unsigned-int converter as the
                    // date that follows it.
                    iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x88f4, (uint)t.Length, t);
 
                    t = UtilityMethods.ConvertUnsignedIntegerToBytes((channel as DOChannel).RDOCalDate);
                    iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x88f5, (uint)t.Length, t);
 
                    // Two reference/measured/temperature triples follow: point 1 under 0x88f6 to
                    // 0x88f8 and point 2 under 0x88f9 to 0x88fb. After them come RDOCal100Baro,
                    // ConcentrationSlope and ConcentrationOffset.
                    t = UtilityMethods.ConvertFloatToBytes((channel as DOChannel).RDOCalRef1);
                    iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x88f6, (uint)t.Length, t);
 
                    t = UtilityMethods.ConvertFloatToBytes((channel as DOChannel).RDOCalMeasured1);
                    iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x88f7, (uint)t.Length, t);
 
                    t = UtilityMethods.ConvertFloatToBytes((channel as DOChannel).RDOCalTemp1);
                    iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x88f8, (uint)t.Length, t);
 
                    t = UtilityMethods.ConvertFloatToBytes((channel as DOChannel).RDOCalRef2);
                    iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x88f9, (uint)t.Length, t);
 
                    t = UtilityMethods.ConvertFloatToBytes((channel as DOChannel).RDOCalMeasured2);
                    iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x88fa, (uint)t.Length, t);
 
                    t = UtilityMethods.ConvertFloatToBytes((channel as DOChannel).RDOCalTemp2);
                    iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x88fb, (uint)t.Length, t);
 
                    t = UtilityMethods.ConvertFloatToBytes((channel as DOChannel).RDOCal100Baro);
                    iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x88fc, (uint)t.Length, t);
 
                    t = UtilityMethods.ConvertFloatToBytes((channel as DOChannel).ConcentrationSlope);
                    iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x88fd, (uint)t.Length, t);
 
                    t = UtilityMethods.ConvertFloatToBytes((channel as DOChannel).ConcentrationOffset);
                    iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x88fe, (uint)t.Length, t);
 
                    // The two adjustments use ConvertDoubleToBytes, unlike the float values above,
                    // so their tag lengths come from the double encoding.
                    t = UtilityMethods.ConvertDoubleToBytes((channel as DOChannel).OffsetAdjustment);
                    iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x8901, (uint)t.Length, t);
 
                    t = UtilityMethods.ConvertDoubleToBytes((channel as DOChannel).GainAdjustment);
                    iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x8900, (uint)t.Length, t);
                }
                else if (channel.SensorSpec.SensorType == SensorType.DissolvedOxygen)
                {
                    // Set the Salinity
                    t = UtilityMethods.ConvertFloatToBytes((channel as DOChannel).Salinity);
                    // A dissolved oxygen channel contributes only its salinity, still read through
                    // DOChannel.
                    iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x88ee, (uint)t.Length, t);
                }
                else if (channel.SensorSpec.SensorType == SensorType.Conductivity &&
                    ((ElectricalConductivityChannel)channel as ElectricalConductivityChannel).ConductivityCalbration != null)
                {
                    // Points?.Count compares as false when Points is null, so a calibration with a
                    // null or empty point list writes neither the date nor the table.
                    if ((((ElectricalConductivityChannel)channel as ElectricalConductivityChannel).ConductivityCalbration.Points?.Count > 0))
                    {
                        IConductivityCalibration refAndMeasuredConductivity =
                        ((ElectricalConductivityChannel)channel as ElectricalConductivityChannel).ConductivityCalbration;
 
                        // CalibrationDate is read as Unix seconds. FromUnixTimeSeconds gives a UTC
                        // offset, and .DateTime yields that UTC clock time without the offset; for
                        // example, 86400 becomes midnight one day after the epoch.
                        DateTimeOffset time = DateTimeOffset.FromUnixTimeSeconds(refAndMeasuredConductivity.CalibrationDate);
                        t = UtilityMethods.ConvertDateTimeToByteArray(time.DateTime);
                        iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x8833, (uint)t.Length, t);
 
                        List<byte[]> tempList = new List<byte[]>();
 
                        // Each point adds five floats in a fixed order: reference, measured, SC
                        // reference, SC measured, then temperature. Points keep the order of the
                        // list.
                        foreach (IConductivityCalibrationPoint iConductivityCalibrationPoint in refAndMeasuredConductivity.Points)
                        {
                            tempList.Add(UtilityMethods.ConvertFloatToBytes(iConductivityCalibrationPoint.ReferenceConductivity));
                            tempList.Add(UtilityMethods.ConvertFloatToBytes(iConductivityCalibrationPoint.MeasuredConductivity));
                            tempList.Add(UtilityMethods.ConvertFloatToBytes(iConductivityCalibrationPoint.SCReferenceConductivity));
                            tempList.Add(UtilityMethods.ConvertFloatToBytes(iConductivityCalibrationPoint.SCMeasuredConductivity));
                            tempList.Add(UtilityMethods.ConvertFloatToBytes(iConductivityCalibrationPoint.Temperature));
                        }
 
                        // All per-point arrays become one payload under 0x88e1, so three points
                        // give 15 float values in a single tag whose length is the combined
                        // array's length.
                        t = UtilityMethods.CombineToByteArray(tempList);
                        iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x88e1, (uint)t.Length, t);
                    }
                }
            }
        }
 
        /// <summary>
        /// Retrieves the required Hobo tags for Logger
        /// </summary>
        /// <param name="modelNumber"></param>
        /// <returns></returns>
        protected override List<HOBOHeaderTag> FetchRequiredTagsForLogger(short modelNumber)
        {
            // A new list is returned on each call, so callers can add or remove entries without
            // changing the shared static list; modelNumber is not used.
            return new List<HOBOHeaderTag>(BLERequiredTags);
        }
 
        /// <summary>
        /// Processes a Product model
        /// </summary>
        /// <param name="iHeaderIndex"></param>
        protected override void ProcessProductModel(ref int iHeaderIndex)
        {
            bool isMX2007_V1 = false, isMX20Series = false;
            // isMX2007_V1 is true only for the exact model LoggerModel.HOBOware_8193.
            isMX2007_V1 = _onsetDevice.Properties.ModelNumber.Value == LoggerModel.HOBOware_8193;
 
            isMX20Series = UtilityMethods.IsMX20Series(_onsetDevice.Properties.ModelNumber.Value);
 
            // The series check wins. A model in the series writes only RemoteSensorPID under
            // 0x8902 and returns, so the park and wipe tags below are skipped even if the other
            // test also matched.
            if (isMX20Series)
            {
                byte[] t;
                t = UtilityMethods.ConvertShortToBytes(_onsetDevice.Properties.RemoteSensorPID.Value);
                iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x8902, (uint)t.Length, t);
                return;
            }
 
            if (isMX2007_V1)
            {
                // Each setting is read through the device indexer as a string and then parsed. A
                // value that Convert.ToInt16 or Convert.ToBoolean cannot parse throws out of this
                // method.
                int iParkPosn = 0;
                bool bTemp = false;
                byte[] t;
                // Set the correct park position value 1
                iParkPosn = Convert.ToInt16(_onsetDevice["ParkPosition1"].ToString());
                // Park positions 1 and 2 are written as shorts under 0x8908 and 0x8909; for
                // example, the string "15" parses to 15.
                t = UtilityMethods.ConvertShortToBytes((Int16)iParkPosn);
                iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x8908, (uint)t.Length, t);
 
                // Set the correct park position value 2
                iParkPosn = Convert.ToInt16(_onsetDevice["ParkPosition2"].ToString());
 
                t = UtilityMethods.ConvertShortToBytes((Int16)iParkPosn);
                iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x8909, (uint)t.Length, t);
 
                // Set the IsCompleteWipe value
                bTemp = Convert.ToBoolean(_onsetDevice["IsCompleteWipe"].ToString());
                // Booleans are stored as one byte, 1 for true and 0 for false. Convert.ToBoolean
                // accepts "True" or "False" in any letter case.
                iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x890a, 1, bTemp == true ? 1 : 0);
 
                // Set the IsSinglePass value
                bTemp = Convert.ToBoolean(_onsetDevice["IsSinglePass"].ToString());
                iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x890b, 1, bTemp == true ? 1 : 0);
 
                // Store Battery type
                iParkPosn = Convert.ToInt16(_onsetDevice["BatteryType"].ToString());
                // iParkPosn is reused here to carry the battery type, which is written as a short
                // under 0x890c.
                t = UtilityMethods.ConvertShortToBytes((Int16)iParkPosn);
                iHeaderIndex = AddTagToHeader(iHeaderIndex, 0x890c, (uint)t.Length, t);
            }
        }
 
 
        /// <summary>
        /// Processes model specific tags based on tag
        /// </summary>
        /// <param name="tagNumber"> Tag Number being process</param>
        /// <param name="iHeaderIndex">Current header Index returned</param>
        /// <param name="deviceProperty"> Device Property</param>
        /// <returns>True if tagNumber processed</returns>
        protected override bool ProcessLoggerSpecificTags(uint tagNumber, ref int iHeaderIndex, IDeviceProperty deviceProperty)
        {
            // Both location tags are claimed here. The method returns true whether or not anything
            // was written, which tells the caller this tag is done even when no bytes were added.
            if (tagNumber == 0x88b9 ||
                tagNumber == 0x88ba)
            {
                // A missing SendLocation property compares as not true, so the location is left
                // out.
                if (_onsetDevice.Properties.SendLocation?.Value == true)
                {
                    byte[] t = deviceProperty.ToByteArray();
                    // An empty byte array is logged as an error and skipped rather than written as
                    // a zero-length tag.
                    if (t.Length != 0)
                    {
                        iHeaderIndex = AddTagToHeader(iHeaderIndex, tagNumber, (uint)t.Length, t);
                    }
                    else
                    {
                        _logger.Error("BuildHOBOHeader: Property " + deviceProperty.PropertyName + " contained no data");
                    }
                }
                return true;
            }
            // Every other tag number returns false, leaving that tag to the caller.
            return false;
        }
    }
}
