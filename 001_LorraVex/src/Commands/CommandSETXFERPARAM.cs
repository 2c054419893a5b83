/*
 * Builds the command that sends one coefficient of a sensor's transfer conversion for a given
 * channel. It looks up the sensor spec by SID to get the spec's inverted-range flag and LCD SI
 * precision. It packs the channel and transfer type into one byte, and the direction, range, limit
 * and precision settings into another. It then appends the coefficient index and the coefficient
 * as four float bytes.
 */
using LorraVex.Logs;
using LorraVex.Sensors;
using LorraVex.Sensors.Xfer;
using LorraVex.Utilities;

namespace LorraVex.Commands
{
    public class CommandSETXFERPARAM : BleCommand
    {
        public CommandSETXFERPARAM(Logs.ILogger logger, Int16 SID, int channelNumber, TransferType transferType, bool useRealLimits, int direction, double coefficient, int coefficientNumber) :
            base(logger, BtleCommandTypes.CommandType.SETXFERPARAM, 0x00)
        {
            CommandName = "CommandSETXFERPARAM";

            CommandBytes = InitializeCommandBytes(8);
            CommandBytes[3] = CommandByte;

            // FirstOrDefault returns null when no spec has this SID, and the later reads of sensor
            // then throw NullReferenceException.
            ISensorSpec sensor = SensorSpec.SensorSpecs.FirstOrDefault(c => c.SID == SID);

            // The channel number takes the high nibble and the transfer type's enum value, from
            // GetHashCode, takes the low nibble: channel 2 with type 1 gives 0x21, or 33;
            // byte.Parse throws OverflowException above 255.
            byte channel = byte.Parse(((channelNumber << 4) | transferType.GetHashCode()).ToString());
            CommandBytes[4] = channel;
            int invertedRange = sensor.IsInvertedRange ? 1 : 0;
            int realLimits = useRealLimits ? 1 : 0;
            int precision = sensor.LCDSIPrecision;
            // Direction is bit 7, inverted range bit 6, real limits bit 3, and precision the low
            // bits: direction 1, no inversion, real limits and precision 2 give 0x80 | 0x08 | 0x02
            // = 0x8A; Convert.ToByte throws if the sum exceeds 255.
            byte conversionMode = Convert.ToByte(direction << (0x07) | invertedRange << (0x06) | realLimits << 0x03 | precision);
            CommandBytes[5] = conversionMode;
            CommandBytes[6] = Convert.ToByte(coefficientNumber);

            // The double coefficient is narrowed to float before conversion, so anything beyond
            // single precision is lost.
            var convValue = UtilityMethods.ConvertFloatToBytes((float)coefficient).Take(4).ToArray();
            Array.ConstrainedCopy(convValue, 0, CommandBytes, 7, 4);
            _logger.Debug($"{CommandName}: channel = {channelNumber}, Conversion parameter = {coefficientNumber}|{coefficient}, transfer type : {transferType}");
        }

        public static string ParameterInfo()
        {
            return $"SID: [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.Byte)}]\nchannelNumber: [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.Int32)}]\nTransferType =[TempCurve/0, Polynomial/1, Light/2]\n" +
                      $"useRealLimits: [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.Boolean)}]\ndirection: [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.Int32)}]\ncoefficient: [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.Float64)}]" +
                      $"coefficientNumber: [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.Int32)}]";
        }

    }
}
