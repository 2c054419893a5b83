/*
 * Carries one calibration channel as a group index plus a calibration byte array, with a shallow
 * Clone and a typed Equals that compares the bytes.
 */
using LorraVex.Abstractions.Devices.Properties;
using LorraVex.Common.Utilities;
using System;
using System.Linq;

namespace LorraVex.Common.Devices.Properties
{
    /// <inheritdoc cref="IEEPROMChannel"/>
    [ReviewLater("Rename this to follow pascal case for consistency")]
    public class EEPROMChannel : IEEPROMChannel
    {
        /// <inheritdoc cref="IEEPROMChannel.GroupIndex"/>
        public int GroupIndex { get; set; }

        /// <inheritdoc cref="IEEPROMChannel.ChannelCalib"/>
        public byte[] ChannelCalib { get; set; }

        /// <inheritdoc/>
        public object Clone()
        {
            // The new object gets the same array reference, so writing a byte through the clone
            // also changes the source.
            return new EEPROMChannel()
            {
                GroupIndex = this.GroupIndex,
                ChannelCalib = this.ChannelCalib
            };
        }

        /// <inheritdoc/>
        public bool Equals(IEEPROMChannel other)
        {
            // Arrays are compared by content, so two arrays with identical bytes count as equal.
            bool areEqual = this.GroupIndex == other.GroupIndex;
            // This passes at once when both references match, including when both are null. If
            // only one side is null the result is false, e.g. null against { 1 } gives false.
            areEqual = areEqual && (this.ChannelCalib == other.ChannelCalib
                || (this.ChannelCalib != null && other.ChannelCalib != null
                    && this.ChannelCalib.SequenceEqual(other.ChannelCalib)));
            return areEqual;
        }

        /// <inheritdoc/>
        public override bool Equals(object obj)
        {
            // Only EEPROMChannel instances reach the typed Equals; any other object, including
            // null, gives false.
            if (obj is EEPROMChannel other)
                return this.Equals(other);

            return false;
        }
    }
}
