using System;
using LorraVex.HOBO;
using LorraVex.Logs;
using LorraVex.Utilities;
 
namespace LorraVex.Common.HOBO
{
    /// <summary>
    /// This class is responsible for creating the correct HOBOHeaderTag instance
    /// </summary>
    public class HOBOHeaderTagFactory
    {
        public static HOBOHeaderTag CreateLoggerSpecificHoboHeaderTag(byte[] fileData, string fileName = null, uint startIndex = 4)
        {
            try
            {
                // Check based on file extension first
                if (!string.IsNullOrEmpty(fileName))
                {
                    //serial logger file
                    if (fileName.EndsWith(".dtf", StringComparison.OrdinalIgnoreCase))
                    {
                        return new SerialHOBOHeaderTag();
                    }
 
                    //BLE logger file
                    if (fileName.EndsWith(".rxhobo", StringComparison.OrdinalIgnoreCase))
                    {
                        return new BLEHOBOHeaderTag();
                    }
                }
 
                // If no specific extension, parse actual header content to determine logger type
                var baseParser = new HOBOHeaderTag();
                var headerTagDesc = baseParser.GetHeaderTagList(fileData, startIndex);
 
                // Look for USB PID tag first
                var usbPidTag = HOBOHeaderTag.FindTagInList("TAG_USB_PID", headerTagDesc, 0);
                // A USB PID tag settles the choice: a USB model gives the USB reader, and any
                // other PID gives the BLE reader.
                if (usbPidTag != null)
                {
                    // Has USB PID = USB logger
                    if (UtilityMethods.IsUSBLogger((short)UtilityMethods.GetModelNumberFromPIDInt(usbPidTag.GetBytesAsUnsignedInt16())))
                        return new USBHOBOHeaderTag();
                    else
                        return new BLEHOBOHeaderTag();
                }
 
                // Check for serial logger-specific identifiers
                var serialParser = new SerialHOBOHeaderTag();
                // The header is parsed again with the serial reader because the product part tag
                // is looked up in the serial reader's tag list.
                var serialHeaderTagDesc = serialParser.GetHeaderTagList(fileData, startIndex);
                var serialProductTag = HOBOHeaderTag.FindTagInList("TAG_PRODUCT_PART", serialHeaderTagDesc, 0);
                // Only a product part starting with "H21" marks a serial file; anything else keeps
                // the generic reader.
                if (serialProductTag != null && serialProductTag.GetBytesAsString().StartsWith("H21"))
                {
                    // It's a serial logger - return serial parser
                    return serialParser;
 
                }
                // If we can't determine logger type from header, return base parser
                else
                {
                    return baseParser;
                }
            }
            catch (Exception ex)
            {
                // If parsing fails, log the error and default to base parser
                var logger = NorsaFen.Current.GetInstance<ILogger>("");
                logger.Error($"HOBOHeaderTagFactory.CreateLoggerSpecificHoboHeaderTag: Failed to detect logger type, falling back to base parser. Exception: {ex}");
                return new HOBOHeaderTag();
            }
        }
 
        /// <summary>
        /// Creates the header tag for cases where we need logger type but don't have file data
        /// </summary>
        public static HOBOHeaderTag CreateLoggerSpecificHeaderTagForConstruction(short modelNumber)
        {
            // Without file data, the model number alone decides, and every non-USB model is
            // treated as BLE.
            if (UtilityMethods.IsUSBLogger(modelNumber))
            {
                return new USBHOBOHeaderTag();
            }
            else
            {
                return new BLEHOBOHeaderTag();
            }
        }
 
    }
}
