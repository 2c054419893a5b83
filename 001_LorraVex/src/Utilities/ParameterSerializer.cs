/*
 * Builds a binary parameter packet with three parts: a two-byte channel field, a one-byte count,
 * and one entry per written parameter, each holding a two-byte ID, a one-byte type code and the
 * value bytes. The device overload reads each value from the device as a string in
 * GetParameterValue, then parses it into bytes in GetValueBytes. The dictionary overload takes
 * values the caller supplies and converts them by unboxing in ConvertToBytes. Both overloads look
 * names up in ParameterInfo.GetParameterMappings and skip names that are not found. On any
 * exception they log the channel and rethrow.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using LorraVex.Devices;
using LorraVex.Devices.Properties;
using LorraVex.Sensors;

namespace LorraVex.Utilities
{
    /// <summary>
    /// Static class to serialize parameter.
    /// </summary>
    public static class ParameterSerializer
    {
        /// <summary>
        /// Reads the current value of each named parameter from the device. A channelNumber of -1
        /// means device-level parameters; any other value is a zero-based channel index, which
        /// GetParameterValue and IsValidParameter turn into ChannelBy(channelNumber + 1).
        /// </summary>
        public static byte[] Serialize(IDevice device, string[] parameters, int channelNumber = -1)
        {
            try
            {
                List<byte> parameterBytes = new List<byte>();
                // The two-byte channel header comes first; 255,255 marks a device-level packet,
                // and a real channel is written as its short value.
                if (channelNumber == -1)
                {
                    parameterBytes.AddRange(new byte[] { 255, 255 });
                }
                else
                {
                    parameterBytes.AddRange(UtilityMethods.ConvertShortToBytes((short)channelNumber));
                }

                // The count byte must come before the entries but is only known after the loop, so
                // the entries collect in this separate list and are appended after the count.
                List<byte> valueBytes = new List<byte>();
                byte numberOfProperties = 0;

                // The mapping is fetched once and reused for every name in this overload.
                Dictionary<string, ParameterMetadata> map = ParameterInfo.GetParameterMappings();

                foreach (string parameter in parameters)
                {
                    // For an unknown name, TryGetValue leaves parameterValues null, and the null
                    // check below drops that name without writing an entry or raising an error.
                    map.TryGetValue(parameter, out ParameterMetadata parameterValues);
                    // IsValidParameter runs only for known names and can drop conductivity
                    // calibration point parameters that the channel has no point for; a dropped
                    // name is not counted.
                    if (parameterValues != null && IsValidParameter(parameterValues, device, (short)channelNumber))
                    {
                        // The count goes up only for names that are written, so the count byte
                        // always matches the number of entries that follow.
                        numberOfProperties++;
                        valueBytes.AddRange(UtilityMethods.ConvertUShortToBytes(parameterValues.ID));
                        valueBytes.Add((byte)parameterValues.ParameterType);
                        // Value bytes come after the ID and type code; for a type GetValueBytes
                        // does not handle, it returns no bytes, so the entry is just the ID and
                        // type.
                        valueBytes.AddRange(GetValueBytes(device, parameter, parameterValues.ParameterType, (short)channelNumber));
                    }
                }

                // Final order is channel header, count, then entries; for example, one Boolean
                // parameter on channel 2 gives the two channel bytes, a count of 1, the two ID
                // bytes, the type byte and a single 1 or 0 byte.
                parameterBytes.Add(numberOfProperties);
                parameterBytes.AddRange(valueBytes);

                return parameterBytes.ToArray();
            }
            catch (Exception ex) 
            {
                // Only the stack trace is logged, and the bare throw rethrows the same exception
                // to the caller with its original stack.
                NorsaFen.Current.Logger.Error($"Error while serializing Parameters. for Channel number {channelNumber}. Exception {ex.StackTrace}");
                throw;
            }
        }


        /// <summary>
        /// Serializes values supplied by the caller, keyed by parameter name, in the dictionary's
        /// enumeration order. No device is read and IsValidParameter is not applied, so every known
        /// name is written.
        /// </summary>
        public static byte[] Serialize(Dictionary<string, object> parameterWithValue, int channelNumber = -1)
        {
            try
            {

                List<byte> bytes = new List<byte>();
                List<byte> valueBytes = new List<byte>();
                byte numberOfProperties = 0;

                // The channel header follows the same rule as the device overload: 255,255 for -1,
                // otherwise the channel as a short.
                if (channelNumber == -1)
                {
                    bytes.AddRange(new byte[] { 255, 255 });
                }
                else
                {
                    bytes.AddRange(UtilityMethods.ConvertShortToBytes((short)channelNumber));
                }

                foreach (KeyValuePair<string, object> p in parameterWithValue)
                {
                    // The mapping is fetched again for each pair; a name that is not in it is
                    // skipped and not counted.
                    ParameterInfo.GetParameterMappings().TryGetValue(p.Key, out ParameterMetadata map);
                    if (map != null)
                    {
                        numberOfProperties++;
                        valueBytes.AddRange(UtilityMethods.ConvertUShortToBytes(map.ID));
                        valueBytes.Add((byte)map.ParameterType);
                        // Each value must be boxed as exactly the mapped type, because
                        // ConvertToBytes unboxes it; for example, an int boxed for a UInt32
                        // parameter throws InvalidCastException, which is logged and rethrown.
                        valueBytes.AddRange(ConvertToBytes(map.ParameterType, p.Value));
                    }
                }

                bytes.Add(numberOfProperties);
                bytes.AddRange(valueBytes);

                return bytes.ToArray();
            }
            catch (Exception ex)
            {
                NorsaFen.Current.Logger.Error($"Error while serializing single parameter with value. for Channel number {channelNumber}. Exception {ex.StackTrace}");
                throw;
            }

        }


        /// <summary>
        /// Gets the parameter's value as a string from GetParameterValue, then parses it according
        /// to the mapped type. If no branch there set a value, the string stays empty, and each
        /// numeric and Boolean parse below throws FormatException on an empty string.
        /// </summary>
        private static byte[] GetValueBytes(IDevice device, string parameter, ParameterType parameterType, short channel)
        {
            string valueString = GetParameterValue(device, parameter, channel);
            switch (parameterType)
            {
                case ParameterType.UInt32:
                    return UtilityMethods.ConvertUnsignedIntegerToBytes(Convert.ToUInt32(valueString));

                case ParameterType.Int32:
                    return UtilityMethods.ConvertIntegerToBytes(Convert.ToInt32(valueString));

                // float.Parse and double.Parse use the current culture, so the string must use
                // that culture's decimal separator.
                case ParameterType.Float:
                    return UtilityMethods.ConvertFloatToBytes(float.Parse(valueString));

                case ParameterType.Double:
                    return UtilityMethods.ConvertDoubleToBytes(double.Parse(valueString));

                // Booleans become one byte, 1 for true and 0 for false; Convert.ToBoolean accepts
                // "True" or "False" in any letter case.
                case ParameterType.Boolean:
                    return new byte[] { Convert.ToBoolean(valueString) == true ? (byte)1 : (byte)0 };

                // Any other type code yields an empty array, so nothing follows the entry's type
                // byte.
                default:
                    return new byte[] { };
            }
        }

        /// <summary>
        /// Turns a caller-supplied object into bytes for the mapped type by unboxing it directly;
        /// the object's boxed type must match the case exactly or the cast throws.
        /// </summary>
        private static byte[] ConvertToBytes(ParameterType parameterType, Object propertyValue)
        {
            switch (parameterType)
            {
                case ParameterType.UInt32:
                    return UtilityMethods.ConvertUnsignedIntegerToBytes((uint)propertyValue);

                case ParameterType.Int32:
                    return UtilityMethods.ConvertIntegerToBytes((int)propertyValue);

                case ParameterType.Float:
                    return UtilityMethods.ConvertFloatToBytes((float)propertyValue);

                case ParameterType.Double:
                    return UtilityMethods.ConvertDoubleToBytes((double)propertyValue);

                case ParameterType.Boolean:
                    // A Boolean goes through ToString first, so either a boxed bool or a string
                    // such as "true" is accepted.
                    return new byte[] { Convert.ToBoolean(propertyValue.ToString()) == true ? (byte)1 : (byte)0 };

                default:
                    return new byte[] { };
            }
        }

        /// <summary>
        /// This method returns the value corresponding to the property name
        /// </summary>
        /// <param name="device">Device Instance</param>
        /// <param name="parameter">Property name</param>
        /// <param name="channel">Channel Number</param>
        /// <returns></returns>
        private static string GetParameterValue(IDevice device, string parameter, short channel)
        {
            // Stays empty when no branch below matches the name, which leads GetValueBytes to a
            // parse failure for every type it handles.
            string paramValue = string.Empty;

            // A channel of -1 selects device-level lookups; any other value is treated as a
            // channel index.
            if (channel == -1)
            {
                if (parameter == "Salinity")
                {
                    // Salinity is read from the first channel whose sensor type is
                    // DissolvedOxygen; First throws if the device has no such channel.
                    paramValue = (device.Properties.Channels.First(x => x.Value.SensorSpec.SensorType == SensorType.DissolvedOxygen).Value as DOChannel).Salinity.ToString();
                }
                else
                {
                    // Other names go through the device indexer; properties of enum type are left
                    // empty here because they need their numeric form, which the switch below
                    // supplies for SoilType.
                    IDeviceProperty property = device[parameter];
                    if (property != null && property.PropertyValueType != PropertyValueType.Enum)
                    {
                        paramValue = property.ToString();
                    }
                }
                // This switch runs after the lookup above and overwrites paramValue for the two
                // names it handles.
                switch (parameter)
                {
                    case "SoilType":
                        // SoilType is sent as its enum's integer value, not as its name.
                        paramValue = ((int)device.Properties.SoilType.Value).ToString();
                        break;
                    case "WiperOptions":

                        // Packs two flags: bit 0 is set by IsCompleteWipe and bit 1 by
                        // IsSinglePass. When singlePass is false, the second OR repeats
                        // initialWipeValue and changes nothing. Traced: both true gives 3,
                        // complete only gives 1, single pass only gives 2, neither gives 0.
                        int WiperOptions = 0;
                        bool completeWipe = Convert.ToBoolean(device["IsCompleteWipe"].ToString());
                        bool singlePass = Convert.ToBoolean(device["IsSinglePass"].ToString());
                        byte initialWipeValue = completeWipe == true
                                ? (byte)1 : (byte)0;
                        WiperOptions |= initialWipeValue;

                        WiperOptions |= singlePass == true
                                ? (byte)2 : initialWipeValue;

                        paramValue = WiperOptions.ToString();
                        break;
                }

            }
            else
            //Sensor properties
            {

                // The channel index is zero-based here and ChannelBy takes one more, so channel 0
                // reads ChannelBy(1).
                IChannel channelObj = device.Properties.ChannelBy(channel + 1).Value;

                // Each case casts channelObj with as; if the channel is not of the expected type,
                // the cast yields null and the member access throws NullReferenceException. Names
                // not listed leave paramValue empty.
                switch (parameter)
                {
                    case "TempCompensationMode":
                        paramValue = ((int)(channelObj as SpecficConductivityChannel).TempCompensationMode).ToString();
                        break;
                    case "TempCompensationLinear":
                        paramValue = (channelObj as SpecficConductivityChannel).CompensationLinearValue.ToString();
                        break;
                    case "CalibrationEpochTime":
                        // The calibration date is sent as its ToString text, which GetValueBytes
                        // must then parse under the mapped type.
                        paramValue = (channelObj as ElectricalConductivityChannel).ConductivityCalbration.CalibrationDate.ToString(); break;
                    case "SCTemperaturePoint0":
                        // Each SCTemperaturePointN reads Points[N], so that point must exist in
                        // the calibration's Points list or the index throws.
                        paramValue = (channelObj as ElectricalConductivityChannel).ConductivityCalbration.Points[0].Temperature.ToString(); break;
                    case "SCTemperaturePoint1":
                        paramValue = (channelObj as ElectricalConductivityChannel).ConductivityCalbration.Points[1].Temperature.ToString(); break;
                    case "SCTemperaturePoint2":
                        paramValue = (channelObj as ElectricalConductivityChannel).ConductivityCalbration.Points[2].Temperature.ToString(); break;
                    case "SCTemperaturePoint3":
                        paramValue = (channelObj as ElectricalConductivityChannel).ConductivityCalbration.Points[3].Temperature.ToString(); break;
                    case "SCTemperaturePoint4":
                        paramValue = (channelObj as ElectricalConductivityChannel).ConductivityCalbration.Points[4].Temperature.ToString(); break;
                    case "SCTemperaturePoint5":
                        paramValue = (channelObj as ElectricalConductivityChannel).ConductivityCalbration.Points[5].Temperature.ToString(); break;
                    case "SCTemperaturePoint6":
                        paramValue = (channelObj as ElectricalConductivityChannel).ConductivityCalbration.Points[6].Temperature.ToString(); break;
                    case "SCTemperaturePoint7":
                        paramValue = (channelObj as ElectricalConductivityChannel).ConductivityCalbration.Points[7].Temperature.ToString(); break;
                    // Each point N has four values: EC measured, EC expected (the reference
                    // conductivity), SC measured and SC expected. They come from
                    // MeasuredConductivity, ReferenceConductivity, SCMeasuredConductivity and
                    // SCReferenceConductivity.
                    case "ECMeasuredPoint0":
                        paramValue = (channelObj as ElectricalConductivityChannel).ConductivityCalbration.Points[0].MeasuredConductivity.ToString(); break;
                    case "ECExpectedPoint0":
                        paramValue = (channelObj as ElectricalConductivityChannel).ConductivityCalbration.Points[0].ReferenceConductivity.ToString(); break;
                    case "SCMeasuredPoint0":
                        paramValue = (channelObj as ElectricalConductivityChannel).ConductivityCalbration.Points[0].SCMeasuredConductivity.ToString(); break;
                    case "SCExpectedPoint0":
                        paramValue = (channelObj as ElectricalConductivityChannel).ConductivityCalbration.Points[0].SCReferenceConductivity.ToString(); break;
                    case "ECMeasuredPoint1":
                        paramValue = (channelObj as ElectricalConductivityChannel).ConductivityCalbration.Points[1].MeasuredConductivity.ToString(); break;
                    case "ECExpectedPoint1":
                        paramValue = (channelObj as ElectricalConductivityChannel).ConductivityCalbration.Points[1].ReferenceConductivity.ToString(); break;
                    case "SCMeasuredPoint1":
                        paramValue = (channelObj as ElectricalConductivityChannel).ConductivityCalbration.Points[1].SCMeasuredConductivity.ToString(); break;
                    case "SCExpectedPoint1":
                        paramValue = (channelObj as ElectricalConductivityChannel).ConductivityCalbration.Points[1].SCReferenceConductivity.ToString(); break;
                    case "ECMeasuredPoint2":
                        paramValue = (channelObj as ElectricalConductivityChannel).ConductivityCalbration.Points[2].MeasuredConductivity.ToString(); break;
                    case "ECExpectedPoint2":
                        paramValue = (channelObj as ElectricalConductivityChannel).ConductivityCalbration.Points[2].ReferenceConductivity.ToString(); break;
                    case "SCMeasuredPoint2":
                        paramValue = (channelObj as ElectricalConductivityChannel).ConductivityCalbration.Points[2].SCMeasuredConductivity.ToString(); break;
                    case "SCExpectedPoint2":
                        paramValue = (channelObj as ElectricalConductivityChannel).ConductivityCalbration.Points[2].SCReferenceConductivity.ToString(); break;
                    case "ECMeasuredPoint3":
                        paramValue = (channelObj as ElectricalConductivityChannel).ConductivityCalbration.Points[3].MeasuredConductivity.ToString(); break;
                    case "ECExpectedPoint3":
                        paramValue = (channelObj as ElectricalConductivityChannel).ConductivityCalbration.Points[3].ReferenceConductivity.ToString(); break;
                    case "SCMeasuredPoint3":
                        paramValue = (channelObj as ElectricalConductivityChannel).ConductivityCalbration.Points[3].SCMeasuredConductivity.ToString(); break;
                    case "SCExpectedPoint3":
                        paramValue = (channelObj as ElectricalConductivityChannel).ConductivityCalbration.Points[3].SCReferenceConductivity.ToString(); break;
                    case "ECMeasuredPoint4":
                        paramValue = (channelObj as ElectricalConductivityChannel).ConductivityCalbration.Points[4].MeasuredConductivity.ToString(); break;
                    case "ECExpectedPoint4":
                        paramValue = (channelObj as ElectricalConductivityChannel).ConductivityCalbration.Points[4].ReferenceConductivity.ToString(); break;
                    case "SCMeasuredPoint4":
                        paramValue = (channelObj as ElectricalConductivityChannel).ConductivityCalbration.Points[4].SCMeasuredConductivity.ToString(); break;
                    case "SCExpectedPoint4":
                        paramValue = (channelObj as ElectricalConductivityChannel).ConductivityCalbration.Points[4].SCReferenceConductivity.ToString(); break;
                    case "ECMeasuredPoint5":
                        paramValue = (channelObj as ElectricalConductivityChannel).ConductivityCalbration.Points[5].MeasuredConductivity.ToString(); break;
                    case "ECExpectedPoint5":
                        paramValue = (channelObj as ElectricalConductivityChannel).ConductivityCalbration.Points[5].ReferenceConductivity.ToString(); break;
                    case "SCMeasuredPoint5":
                        paramValue = (channelObj as ElectricalConductivityChannel).ConductivityCalbration.Points[5].SCMeasuredConductivity.ToString(); break;
                    case "SCExpectedPoint5":
                        paramValue = (channelObj as ElectricalConductivityChannel).ConductivityCalbration.Points[5].SCReferenceConductivity.ToString(); break;
                    case "ECMeasuredPoint6":
                        paramValue = (channelObj as ElectricalConductivityChannel).ConductivityCalbration.Points[6].MeasuredConductivity.ToString(); break;
                    case "ECExpectedPoint6":
                        paramValue = (channelObj as ElectricalConductivityChannel).ConductivityCalbration.Points[6].ReferenceConductivity.ToString(); break;
                    case "SCMeasuredPoint6":
                        paramValue = (channelObj as ElectricalConductivityChannel).ConductivityCalbration.Points[6].SCMeasuredConductivity.ToString(); break;
                    case "SCExpectedPoint6":
                        paramValue = (channelObj as ElectricalConductivityChannel).ConductivityCalbration.Points[6].SCReferenceConductivity.ToString(); break;
                    case "ECMeasuredPoint7":
                        paramValue = (channelObj as ElectricalConductivityChannel).ConductivityCalbration.Points[7].MeasuredConductivity.ToString(); break;
                    case "ECExpectedPoint7":
                        paramValue = (channelObj as ElectricalConductivityChannel).ConductivityCalbration.Points[7].ReferenceConductivity.ToString(); break;
                    case "SCMeasuredPoint7":
                        paramValue = (channelObj as ElectricalConductivityChannel).ConductivityCalbration.Points[7].SCMeasuredConductivity.ToString(); break;
                    case "SCExpectedPoint7":
                        paramValue = (channelObj as ElectricalConductivityChannel).ConductivityCalbration.Points[7].SCReferenceConductivity.ToString(); break;
                    // The remaining cases read from TDS, dissolved-oxygen and water-level channel
                    // types.
                    case "TDSConstant":
                        paramValue = (channelObj as TDSChannel).TDSConstant.ToString(); break;
                    case "CapExpirationEpochDateTime":
                        paramValue = (channelObj as DOChannel).CapExpirationEpochDateTime.ToString(); break;
                    case "WaterLevelReferenceOffset":
                        paramValue = (channelObj as WaterLevelChannel).RefWaterLevelOffset.ToString(); break;
                    case "ReferenceWaterLevel":
                        paramValue = (channelObj as WaterLevelChannel).ReferenceWaterLevel.ToString(); break;
                    case "WaterDensity":
                        paramValue = (channelObj as WaterLevelChannel).WaterDensity.ToString(); break;
                }
            }

            return paramValue;
        }

        /// <summary>
        /// This method returns true if property is valid
        /// </summary>
        /// <param Name="map">Parameter metadata</param>
        /// <param Name="device">Device Instance</param>
        /// <param Name="channel">Channel Instance</param>
        /// <returns></returns>
        private static bool IsValidParameter(ParameterMetadata map, IDevice device, short channel)
        {
            // IDs 76 to 91 form 16 IDs, two per point for up to 8 points. A count of k points
            // allows IDs up to 75 + 2k; for example, with 3 points ID 81 is kept and ID 82 is
            // dropped.
            if (map.ID >= 76 && map.ID <= 91)
            {
                // The point count comes from the same channel that GetParameterValue reads, using
                // ChannelBy(channel + 1); a channel that is not an ElectricalConductivityChannel
                // makes this throw.
                int numberOfPoints = (device.Properties.ChannelBy(channel + 1).Value as ElectricalConductivityChannel).ConductivityCalbration.Points.Count;
                // A point count outside 1 to 8 has no case, so control falls through to the next
                // range check and the parameter is kept.
                switch (numberOfPoints)
                {
                    case 1:
                        return map.ID > 77 ? false : true;
                    case 2:
                        return map.ID > 79 ? false : true;
                    case 3:
                        return map.ID > 81 ? false : true;
                    case 4:
                        return map.ID > 83 ? false : true;
                    case 5:
                        return map.ID > 85 ? false : true;
                    case 6:
                        return map.ID > 87 ? false : true;
                    case 7:
                        return map.ID > 89 ? false : true;
                    case 8:
                        return map.ID > 91 ? false : true;
                }
            }

            // IDs 99 to 122 form 24 IDs, three per point for up to 8 points. A count of k points
            // allows IDs up to 98 + 3k; for example, with 4 points ID 110 is kept and ID 111 is
            // dropped.
            if (map.ID >= 99 && map.ID <= 122)
            {
                int numberOfPoints = (device.Properties.ChannelBy(channel + 1).Value as ElectricalConductivityChannel).ConductivityCalbration.Points.Count;
                switch (numberOfPoints)
                {
                    case 1:
                        return map.ID > 101 ? false : true;
                    case 2:
                        return map.ID > 104 ? false : true;
                    case 3:
                        return map.ID > 107 ? false : true;
                    case 4:
                        return map.ID > 110 ? false : true;
                    case 5:
                        return map.ID > 113 ? false : true;
                    case 6:
                        return map.ID > 116 ? false : true;
                    case 7:
                        return map.ID > 119 ? false : true;
                    case 8:
                        return map.ID > 122 ? false : true;
                }
            }

            // IDs outside both ranges, and point counts with no case, are always treated as valid.
            return true;

        }

    }
}
