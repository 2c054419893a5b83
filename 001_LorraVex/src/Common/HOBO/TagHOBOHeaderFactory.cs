/*
 * Chooses the header implementation for a device from its model number. Supported or recognised
 * USB models get USBTagHOBOHeader, and every other model gets BLETagHOBOHeader. The device and the
 * logger are required, and the choice is logged.
 */
using LorraVex.Devices;
using LorraVex.Devices.Properties;
using LorraVex.HOBO;
using LorraVex.Logs;
using LorraVex.Utilities;
using System;

namespace LorraVex.Common.HOBO
{
    public class TagHOBOHeaderFactory
    {
        public static TagHOBOHeader Create(Device onsetDevice, IDeviceProperties properties, ILogger logger)
        {
            if (onsetDevice == null)
            {
                throw new ArgumentNullException(nameof(onsetDevice));
            }

            if (logger == null)
            {
                throw new ArgumentNullException(nameof(logger));
            }

            // The model comes from the device's own properties; the properties argument is only
            // handed to the header being created.
            short model = onsetDevice.Properties.ModelNumber.Value;

            if (UtilityMethods.SupportedUSBDevice(model) || UtilityMethods.IsUSBLogger(model))
            {
                logger.Debug($"TagHOBOHeaderFactory: Creating USBTagHOBOHeader for model {UtilityMethods.ModelNameFromNumber(model)} ({model})");
                return new USBTagHOBOHeader(onsetDevice, properties, logger);
            }

            logger.Debug($"TagHOBOHeaderFactory: Creating BLETagHOBOHeader for model {UtilityMethods.ModelNameFromNumber(model)} ({model})");
            return new BLETagHOBOHeader(onsetDevice, properties, logger);
        }
    }
}
