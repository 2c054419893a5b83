/*
 * A lazily created app-wide singleton that holds the connected device and the current user, plus
 * thin pass-throughs to the NorsaFen.Current service locator.
 */
using System.Collections;
using LorraVex;
using NordeTor.UI.Models.Database;
using System.Collections.Generic;
using NordeTor.BL.Interfaces;

namespace NordeTor.BL.Helpers
{
    public class AppSession
    {
        static AppSession _current;
        public IDeviceInfo ConnectedDevice;

        public static AppSession Current
        {
            get
            {
                if (_current == null)
                {
                    _current = new AppSession();
                }

                return _current;
            }
        }
        public T GetSdkServiceInstance<T>(string serviceName = "")
        {
            // A null or empty name falls back to the unnamed lookup, which is the same call with
            // an empty name.
            if(!string.IsNullOrEmpty(serviceName))
                return NorsaFen.Current.GetInstance<T>(serviceName);
            
            return NorsaFen.Current.GetInstance<T>("");
        }

        public IEnumerable<T> GetSdkServiceInstances<T>()
        {
            return NorsaFen.Current.GetAllInstances<T>();
        }

        public UserModel CurrentNghlUser { get; set; }

        /// <summary>
        /// Private, so Current is the only way to obtain an instance.
        /// </summary>
        private AppSession()
        {
        }
    }
}
