/*
 * Carries one block of device-programming data for PDFU. The first constructor only sets whether a
 * response is expected per argument packet and whether arguments need a delay, so SetDataBytes
 * must fill ArgumentBytes afterwards. The second constructor fills ArgumentBytes at once but sets
 * neither flag.
 */
using System;
using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands
{
    /// <summary>
    /// PDFUPROGDEV command
    /// </summary>
    public class CommandPDFUPROGDEV : BleCommand
    {
        public CommandPDFUPROGDEV(ILogger logger, bool argumentsNeedsDelay)
        : base(logger, SystemClusterIds.PDFU_CMD_PROGRAMDEVICE, 0)
        {
            CommandName = "CommandPDFUPROGDEV";
            IsArguementPacketResponseExpected = true;
            ArgumentsNeedsDelay = argumentsNeedsDelay;
        }

        /// <summary>
        /// Sets the data bytes.
        /// </summary>
        /// <param name="argumentSize">arguments size.</param>
        /// <param name="data">data</param>
        public void SetDataBytes(int argumentSize, byte[] data)
        {
            ArgumentBytes = InitializeCommandBytes(argumentSize, false);
            // Copies the first argumentSize bytes of data. A data array shorter than argumentSize
            // makes Array.Copy throw, and any bytes beyond argumentSize are left out.
            Array.Copy(data, ArgumentBytes, argumentSize);
        }

        public CommandPDFUPROGDEV(ILogger logger, int argumentSize, byte[] data)
        : base(logger, SystemClusterIds.PDFU_CMD_PROGRAMDEVICE, 0)
        {
            CommandName = "PDFUPROGDEV";
            ArgumentBytes = InitializeCommandBytes(argumentSize, false);
            Array.Copy(data, ArgumentBytes, argumentSize);
        }
        public static string ParameterInfo()
        {
            return $"argumentSize: [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.Int32)}]\n data: [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.ByteStream)}]";
        }
    }
}
