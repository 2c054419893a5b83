/*
 * Carries a channel ordinal in a LorraVexMessege; the ordinal is fixed when the message is
 * constructed.
 */
using LorraVex.Common;

namespace LorraVex.Sensors
{
    public class ChannelParameterSetMessage : LorraVexMessege
    {
        public int Ordinal { get; private set; }

        public ChannelParameterSetMessage(int ordinal)
        {
            this.Ordinal = ordinal;
        }
    }
}
