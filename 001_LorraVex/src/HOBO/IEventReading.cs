using LorraVex.Common.Enums;
using LorraVex.Sensors;

namespace LorraVex.HOBO
{
    /// <summary>
    /// Event reading that represents an event in a HOBO file. 
    /// </summary>
    public interface IEventReading : IReading
    {

        /// <summary>
        /// Nullable, because an event need not belong to a channel.
        /// </summary>
        IChannel? AssociatedChannel { get; } 
        
        string StringValue { get; }

        /// <summary>
        /// EventCode and SubCode are unsigned, so they are never negative.
        /// </summary>
        uint EventCode { get; }

        uint SubCode { get; }

        /// <summary>
        /// Signed channel number, kept apart from AssociatedChannel, which may be null.
        /// </summary>
        int ChannelNum { get; }        
    }
}
