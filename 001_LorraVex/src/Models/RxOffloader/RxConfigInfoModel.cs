/*
 * Plain settable model for one component's configuration record: UIDs, version, model and serial
 * strings, time, type and status. It also has a static helper that turns a HoboTalk
 * ComponentStatus into the ConfigDtoStatus stored here.
 */
using LorraVex.HoboTalk;
using System;

namespace LorraVex.Models.RxOffloader
{
    public class RxConfigInfoModel
    {
        public uint Uid { get; set; }
        public uint ParentUID { get; set; }
        public uint ConfigVersion { get; set; }
        public string ComponentModelNumber { get; set; }
        public string ComponentSerialNumber { get; set; }
        public DateTime Time { get; set; }
        public ComponentType ComponentType { get; set; }
        public ConfigDtoStatus ComponentStatus { get; set; }

        /// <summary>
        /// Maps each of the seven named ComponentStatus members to the ConfigDtoStatus member with
        /// the same name in upper case. For example, Present becomes PRESENT and Unconfigured
        /// becomes UNCONFIGURED.
        /// </summary>
        public static ConfigDtoStatus getStatus(LorraVex.HoboTalk.ComponentStatus inputStatus)
        {
            // UNKNOWN is only a starting value here; every switch branch assigns a value again
            // before the return.
            ConfigDtoStatus convertedStatus = ConfigDtoStatus.UNKNOWN;

            switch (inputStatus)
            {
                case LorraVex.HoboTalk.ComponentStatus.Deleted:
                    convertedStatus = ConfigDtoStatus.DELETED;
                    break;
                case LorraVex.HoboTalk.ComponentStatus.Error:
                    convertedStatus = ConfigDtoStatus.ERROR;
                    break;
                case LorraVex.HoboTalk.ComponentStatus.Future:
                    convertedStatus = ConfigDtoStatus.FUTURE;
                    break;
                case LorraVex.HoboTalk.ComponentStatus.Initializing:
                    convertedStatus = ConfigDtoStatus.INITIALIZING;
                    break;
                case LorraVex.HoboTalk.ComponentStatus.Missing:
                    convertedStatus = ConfigDtoStatus.MISSING;
                    break;
                case LorraVex.HoboTalk.ComponentStatus.Present:
                    convertedStatus = ConfigDtoStatus.PRESENT;
                    break;
                case LorraVex.HoboTalk.ComponentStatus.Unconfigured:
                    convertedStatus = ConfigDtoStatus.UNCONFIGURED;
                    break;
                // Any input without its own case, including a numeric value cast to the enum that
                // matches no named member, becomes UNKNOWN and does not throw.
                default:
                    convertedStatus = ConfigDtoStatus.UNKNOWN;
                    break;
            }

            return convertedStatus;
        }
    }
}
