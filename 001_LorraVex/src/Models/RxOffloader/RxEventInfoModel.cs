/*
 * Plain settable model holding one event's type code, time and UID.
 */
using System;

namespace LorraVex.Models.RxOffloader
{
    public class RxEventInfoModel
    {
        public uint EventType { get; set; }
        public DateTime Time { get; set; }
        public uint UId { get; set; }
    }
}
