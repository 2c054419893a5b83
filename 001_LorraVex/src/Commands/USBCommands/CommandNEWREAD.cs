using System;
using System.Collections.Generic;
using static LorraVex.Common.Definitions;
using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Sensors;
using LorraVex.Sensors.Xfers;
using LorraVex.Utilities;
using Newtonsoft.Json.Linq;
using LorraVex.Models;
using System.Diagnostics;

namespace LorraVex.Commands.USBCommands;

/// <summary>
/// The NEWREAD provides a method of reading time and sensor data after a delay.
/// </summary>
public class CommandNEWREAD : UsbCommand
{
    private readonly short _modelNumber;
    private readonly List<float[]> _listCoefficients;

    /// <summary>
    /// Property detail as channel number, ordinal value, sensor value coefficients
    /// </summary>
    private List<(SensorType, int, float[])> PropertyDetails { get; set; }

    /// <summary>
    /// Parameter detail as sensor type and corresponding reading
    /// </summary>
    public Dictionary<SensorType, object> ParameterDetails { get; set; }

    #region Constructor
    //Ignoring the xfer for resource, event etc as we are dealing only with 12 bit and 16 bit sensors_TC_Outdoor (no sensor with resource command type)
    /// <summary>
    /// Initializes a new instance of the <see cref="CommandNEWREAD"/> class
    /// </summary>
    /// <param name="logger">logger used to log messaging</param>
    /// <param name="modelNumber">The logger model number</param>
    /// <param name="listCoefficients">Sensor specific calibration coefficients</param>
    public CommandNEWREAD(ILogger logger, short modelNumber, List<float[]> listCoefficients) : base(logger, 0x02, 0x01)
    {
        CommandName = "CommandNEWREAD";
        CommandBytes = InitializeCommandBytes(8);
        CommandBytes[0] = CommandByte;
        CommandBytes[1] = SubCommandByte;
        // A reply is expected; ProcessCommandResults decodes it with the per-model channel mapping
        // and calibration coefficients.
        IsReponseExpected = true;
        _modelNumber = modelNumber;
        _listCoefficients = listCoefficients;
    }
    #endregion

    #region Class
    /// <summary>
    /// This method parses the Hobo Guf IO Control USB response for NEWREAD command implementation
    /// </summary>
    /// <param name="commandResponse">The IOCTL response to the command</param>
    /// <returns>True if the NEWREAD response is valid</returns>
    public override bool ProcessCommandResults(ICommandResponse commandResponse)
    {
        try
        {
            var response = ((CommandResponse)commandResponse).ResponseData;

            if (commandResponse.CommandStatus == STATUS_CODES.STATUS_OK)
            {
                // The map is rebuilt on every call so that values from an earlier reply are not
                // kept.
                ParameterDetails = [];
                var logger = new JsonPropertyParser(_logger);
                var usbMapping = logger.ParseUSBMappingJsonFile(_modelNumber.ToString());

                foreach (var channelSensor in usbMapping)
                {
                    // The channel bit size and the conversion are looked up by model number and
                    // sensor ordinal.
                    var (_, channel, xfer) = SensorTable.Instance[(_modelNumber, channelSensor.SensorOrdinal)];

                    var sensorBitSize = channel.DataBitSize;

                    // Raw bits are taken at the offset the mapping gives for this channel, and the
                    // width is the channel's data bit size.
                    var dataRaw = UtilityMethods.GetXBits(response, channelSensor.Offset, sensorBitSize);

                    double sensorData;
                    if (channelSensor.SensorType == SensorType.AbsolutePressure)
                    {
                        // Pressure needs the temperature already stored in the map. The mapping
                        // must therefore list Temperature before AbsolutePressure, or the
                        // dictionary lookup throws and the method returns false.
                        sensorData = xfer.DataRawToReal(dataRaw, new object[] { ParameterDetails[SensorType.Temperature], _listCoefficients[0] });
                    }
                    else if (channelSensor.SensorType == SensorType.Battery)
                    {
                        // Both the battery voltage and the percentage derived from it are stored,
                        // under separate keys.
                        double batteryVoltage = ((IBatteryXfer)xfer).DataRawToReal(dataRaw);
                        ParameterDetails.Add(SensorType.Voltage, batteryVoltage);
                        sensorData = ((IBatteryXfer)xfer).GetRealValueAsPercentage(batteryVoltage);
                    }
                    else if (channelSensor.SensorType == SensorType.DOFreshwater)
                    {
                        // Dissolved oxygen uses the first two coefficients of the first set.
                        sensorData = xfer.DataRawToReal(dataRaw, new object[] { _listCoefficients[0][0], _listCoefficients[0][1] });
                    }
                    else if (channelSensor.SensorType == SensorType.Temperature && _listCoefficients.Count > 2)
                    {
                        // Temperature uses the third coefficient set only when at least three sets
                        // are given; otherwise it falls through to the plain conversion.
                        sensorData = xfer.DataRawToReal(dataRaw, new object[] { _listCoefficients[2][0], _listCoefficients[2][1], _listCoefficients[2][2] });
                    }
                    else if (channelSensor.SensorType == SensorType.LowRangeConductivity || channelSensor.SensorType == SensorType.HighRangeConductivity)
                    {
                        // Conductivity also needs the earlier Temperature reading, along with all
                        // coefficient sets, the model number and the ordinal.
                        sensorData = xfer.DataRawToReal(dataRaw, new object[] { _listCoefficients, _modelNumber, channelSensor.SensorOrdinal, ParameterDetails[SensorType.Temperature] });
                    }
                    else
                    {
                        sensorData = xfer.DataRawToReal(dataRaw);
                    }

                    //Tracking the value against the sensor type, if sensor type temperature needed for conductivity mode
                    ParameterDetails.Add(channelSensor.SensorType, sensorData);
                }
                return true;
            }
        }
        catch (Exception ex)
        {
            _logger.Error("Error while processing response of CommandNEWREAD: " + ex.Message + " " + ex.StackTrace);
        }
        // A status other than ErrorNone, or any exception, gives false.
        return false;
    }
    #endregion
}
