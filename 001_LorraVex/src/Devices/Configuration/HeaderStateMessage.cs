/*
 * Message subclass of LorraVexMessege that carries a settable HeaderState value.
 */
using LorraVex.Common;
using LorraVex.Devices.States;

namespace LorraVex.Devices.Configuration
{
    public class HeaderStateMessage : LorraVexMessege
    {
        public HeaderState State { get; set; }
        /// <summary>
        /// State stays at its type's default until assigned.
        /// </summary>
        public HeaderStateMessage() { }
    }
}
