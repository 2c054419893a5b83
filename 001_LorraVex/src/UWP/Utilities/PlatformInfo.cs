/*
 * Reports platform details to the shared code: the platform is fixed as UWP, the idiom maps MAUI's
 * DeviceInfo.Idiom onto the app's Idiom enum, and the system version comes straight from
 * DeviceInfo.Version. Each property reads these afresh on every access.
 */
using Microsoft.Maui.Devices;
using LorraVex.Platform;
using PlatformId = LorraVex.Platform.Platform;

namespace LorraVex.UWP.Utilities
{
    public class PlatformInfo : IPlatformInfo
    {
        private PlatformId GetCurrentPlatform()
        {
            return PlatformId.UWP;
        }

        private Idiom GetCurrentIdiom()
        {
            if (DeviceInfo.Idiom == DeviceIdiom.Phone)
            {
                return Idiom.Phone;
            }
            else if (DeviceInfo.Idiom == DeviceIdiom.Desktop)
            {
                return Idiom.Desktop;
            }
            else if (DeviceInfo.Idiom == DeviceIdiom.Tablet)
            {
                return Idiom.Tablet;
            }
            else
            {
                // Any other MAUI idiom, such as TV or Watch, maps to Unknown.
                return Idiom.Unknown;
            }
        }

        public PlatformId CurrentPlatform
        {
            get { return GetCurrentPlatform(); }
        }

        public Idiom CurrentIdiom
        {
            get { return GetCurrentIdiom(); }
        }

        public Version SystemVersion
        {
            get { return DeviceInfo.Version; }
        }
    }


}
