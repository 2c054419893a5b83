namespace LorraVex.HoboTalk
{
    /// <summary>
    /// One HoboTalk message. It holds the header addresses, the command and the argument bytes,
    /// along with validity checks for the header and CRC.
    /// </summary>
    public interface IHoboTalkPacket
    {

        /// <summary>
        /// Serializes the packet into the byte layout described by the Index enum.
        /// </summary>
        byte[] GetPacketBytes();

        /// <summary>
        ///  Is the packet header valid or what was sent.
        /// </summary>
        bool IsHeaderValid { get; }

        //Is the crc valid.
        bool IsCrcValid { get; }

        /// <summary>
        /// Must be interpreted together with DestinationAddress, because HTCommand values overlap
        /// between devices.
        /// </summary>
        HTCommand Command { get; set; }

        /// <summary>
        /// Source address we are sending from. Leave as default (1) unless we know otherise. 
        /// </summary>
        byte SourceAddress { get; set; }

        /// <summary>
        /// Destination address for the message packet. This is important to make sure we are sending to the correct module.
        /// </summary>
        byte DestinationAddress { get; set; }

        /// <summary>
        /// Arguments for what we want to do with the HoboTalk message.
        /// </summary>
        byte[] Arguments { get; set; }

    }
}
