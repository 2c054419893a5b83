using System;
using System.Collections.Generic;
using static LorraVex.Common.Definitions;
using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Sensors;
using LorraVex.Sensors.Xfers;
using LorraVex.Utilities;
using LorraVex.Models;
using LorraVex.Devices;
using System.Diagnostics;
using System.Net.Http;


namespace LorraVex.Commands.USBCommands;
/// <summary>
/// Command implementation for Multisensor state parameters of NEWREAD 64 command
/// </summary>
public class CommandNEWREAD64 : UsbCommand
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
    /// Initializes a new instance of the <see cref="CommandNEWREAD64"/> class
    /// </summary>
    /// <param name="logger">logger used to log messaging</param>
    /// <param name="modelNumber">The logger model number</param>
    /// <param name="listCoefficients">Sensor specific calibration coefficients</param>
    public CommandNEWREAD64(ILogger logger, short modelNumber, List<float[]> listCoefficients) : base(logger, 0x04, 0x04)
    {
        CommandName = "CommandNEWREAD64";
        CommandBytes = InitializeCommandBytes(8);
        CommandBytes[0] = CommandByte;
        CommandBytes[1] = SubCommandByte;
        _listCoefficients = listCoefficients;
        IsReponseExpected = true;
        _modelNumber = modelNumber;
        _dataSizeNeeded = 64;
    }
    #endregion

    #region Class
    /// <summary>
    /// This method parses the Hobo Guf IO Control USB response for NEWREAD64 command 
    /// </summary>
    /// <param name="commandResponse">The IOCTL response to the command</param>
    /// <returns>True if the NEWREAD64 response is valid</returns>
    public override bool ProcessCommandResults(ICommandResponse commandResponse)
    {
        try
        {
            var response = ((CommandResponse)commandResponse).ResponseData;
            if (commandResponse.CommandStatus == STATUS_CODES.STATUS_OK)
            {
                // A fresh map is built for each reply. A duplicate sensor type in the mapping
                // makes Add throw, and the method then returns false.
                ParameterDetails = [];
                var logger = new JsonPropertyParser(_logger);
                var usbMapping = logger.ParseUSBMappingJsonFile(_modelNumber.ToString());

                foreach (var channelSensor in usbMapping)
                {
                    // State channels are skipped entirely and give no entry in ParameterDetails.
                    if (channelSensor.SensorType != SensorType.State)
                    {
                        var (_, channel, xfer) = SensorTable.Instance[(_modelNumber, channelSensor.SensorOrdinal)];

                        // UX120 and UX100 models read AdvBitSize bits for each channel; all other
                        // models read DataBitSize bits.
                        byte sensorBitSize = UtilityMethods.IsUX120Logger(_modelNumber) || UtilityMethods.IsUX100Logger(_modelNumber) ? channel.AdvBitSize : channel.DataBitSize;

                        int dataRaw = UtilityMethods.GetXBits(response, channelSensor.Offset, sensorBitSize);

                        double sensorData;
                        if (channelSensor.SensorType == SensorType.Battery)
                        {
                            double batteryVoltage = ((IBatteryXfer)xfer).DataRawToReal(dataRaw);
                            ParameterDetails.Add(SensorType.Voltage, batteryVoltage);
                            sensorData = ((IBatteryXfer)xfer).GetRealValueAsPercentage(batteryVoltage);
                        }
                        else if (UtilityMethods.IsUX100Logger(_modelNumber))
                        {
                            // On UX100 models every non-battery channel is converted with the
                            // first coefficient set, so at least one set must be given.
                            sensorData = xfer.DataRawToReal(dataRaw, new object[] { _listCoefficients[0] });
                        }
                        else
                        {
                            sensorData = xfer.DataRawToReal(dataRaw);
                        }

                        //Tracking the value against the sensor type, if sensor type temperature needed for conductivity mode
                        ParameterDetails.Add(channelSensor.SensorType, sensorData);
                    }
                }
                // True means the status was ErrorNone and every channel decoded without an
                // exception.
                return true;
            }
        }
        catch (Exception ex)
        {
            _logger.Error("Error while processing response of CommandNEWREAD64: " + ex.Message + " " + ex.StackTrace);
        }
        return false;
    }
    #endregion
}
