/*
 * Chooses the parser class that reads a HOBO file. GetPIDFromHeaderTags reads the header tags
 * through a parser picked by HOBOHeaderTagFactory and extracts a PID from them. CreateParserByPID
 * then maps that PID to a concrete parser.
 */
using System;
using LorraVex.HOBO;
using LorraVex.Utilities;
 
namespace LorraVex.Common.HOBO
{
    /// <summary>
    /// Factory class for creating appropriate HOBO parser instances
    /// </summary>
    public class HOBOParserFactory
    {
        /// <summary>
        /// Creates the appropriate parser based on the HOBO data
        /// </summary>
        public static IHOBOParser CreateParser(byte[] hoboData, string fileName)
        {
            var pid = GetPIDFromHeaderTags(hoboData, fileName);
            return CreateParserByPID(pid);
        }
 
        /// <summary>
        /// Creates the appropriate parser based on PID
        /// </summary>
        public static IHOBOParser CreateParserByPID(int pid)
        {
            // The checks run in order: serial, then USB, then RX manager. Any PID that none of
            // them accepts gets the BLE parser.
            if (UtilityMethods.IsSerialLogger((short)pid))
            {
                return new SerialHOBOParser();
            }
            else if (UtilityMethods.IsUSBLogger((short)pid))
            {
                return new UsbHOBOParser();
            }
            else if (UtilityMethods.IsRxManagerDevice((short)pid))
            {
                return new RXHOBOParser();
            }
            else 
            {
                return new BleHOBOParser();
            }
        }
 
        private static int GetPIDFromHeaderTags(byte[] hoboData, string fileName)
        {
            // fileName must be non-null, because EndsWith is called on it directly.
            bool isDtf = fileName.EndsWith(".dtf", StringComparison.OrdinalIgnoreCase);
            var logger = HOBOHeaderTagFactory.CreateLoggerSpecificHoboHeaderTag(hoboData, fileName, 4);
            var headerTagDesc = logger.GetHeaderTagList(hoboData, 4);
 
            if (isDtf)
            {
                // Check for serial logger first
                var SerialProductTag = HOBOHeaderTag.FindTagInList("TAG_PRODUCT_PART", headerTagDesc, 0);
                if (SerialProductTag == null)
                    throw new ArgumentException("TAG_PRODUCT_PART not found in serial logger header");
                string productPart = SerialProductTag.GetBytesAsString();
                if (productPart.StartsWith("H21"))
                {
                    // A .dtf whose product part starts with H21 returns 21 directly; a .dtf with
                    // any other product part falls through to the USB PID lookup.
                    return 21;
                }
            }
 
 
            var usbPidTag = HOBOHeaderTag.FindTagInList("TAG_USB_PID", headerTagDesc, 0);
            // A missing PID tag throws, so callers of CreateParser see an ArgumentException
            // instead of getting a default parser.
            if (usbPidTag == null)
                throw new ArgumentException("TAG_USB_PID not found in HOBO header");
 
            // The raw PID is converted to a model number, which is the value CreateParserByPID
            // tests.
            return UtilityMethods.GetModelNumberFromPIDInt(usbPidTag.GetBytesAsUnsignedInt16());
        }
    }
}
