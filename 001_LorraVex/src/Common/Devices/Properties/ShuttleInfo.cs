/*
 * Holds a shuttle's info as a single byte array, with a Clone that shares the array and an Equals
 * built on that reference.
 */
using LorraVex.Abstractions.Devices.Properties;

namespace LorraVex.Common.Devices.Properties
{
    /// <inheritdoc cref="IShuttleInfo"/>
    public class ShuttleInfo : IShuttleInfo
    {
        /// <inheritdoc/>
        public byte[] ShuttleInfoStream { get; set; }

        /// <inheritdoc/>
        public object Clone()
        {
            return new ShuttleInfo()
            {
                ShuttleInfoStream = this.ShuttleInfoStream
            };
        }

        /// <inheritdoc/>
        public bool Equals(IShuttleInfo other)
        {
            // Array == compares references, not bytes, so two separate arrays with the same
            // content are unequal, while a clone equals its source because it holds the same
            // array.
            return this.ShuttleInfoStream == other.ShuttleInfoStream;
        }

        /// <inheritdoc/>
        public override bool Equals(object obj)
        {
            if (obj is ShuttleInfo other)
                return this.Equals(other);
            return false;
        }
    }
}
