using System;
using System.Linq;

namespace LorraVex.Devices
{
    /// <summary>
    /// This class represeents the memory of a device.
    /// </summary>
    public class DeviceMemory
    {
        uint HeaderSize;
        uint DataMemorySize;
        byte[] DeviceHeader;
        byte[] DeviceDataMemory;

        public DeviceMemory()
        {
            // Default layout is a 0x20000-byte (128 KiB) image whose first 0x1000 (4 KiB) bytes
            // are the header, so the data area is 0x1F000 bytes.
            HeaderSize = 0x00001000;
            DataMemorySize = 0x00020000 - HeaderSize;
            Empty();
        }

        /// <summary>
        /// dataMemorySize is the total image size including the header; the header is subtracted,
        /// so it must be at least headerSize or the uint subtraction wraps to a huge value.
        /// </summary>
        public DeviceMemory(uint headerSize, uint dataMemorySize)
        {
            HeaderSize = headerSize;
            DataMemorySize = dataMemorySize - headerSize;
            Empty();
        }

        #region Properties
        /// <summary>
        /// Check if the header of the memory is available or not.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is hedder available; otherwise, <c>false</c>.
        /// </value>
        public bool IsHeaderAvailable
        {
            get
            {
                return DeviceHeader != null;
            }
        }

        /// <summary>
        /// Check if the data memory of the memory is available or not.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is data available; otherwise, <c>false</c>.
        /// </value>
        public bool IsDataAvailable
        {
            get
            {
                return DeviceDataMemory != null;
            }
        }

        #endregion //Properties

        #region Methods

        public void Empty()
        {
            DeviceHeader = null;
            DeviceDataMemory = null;
        }

        /// <summary>
        /// Store the new Header to the memory.
        /// </summary>
        /// <param name="byHeaderData">Header.</param>
        public void StoreNewHeader(byte[] byHeaderData)
        {
            // The header is always headerSize bytes, pre-filled with 0xFF so bytes past the
            // supplied data read as 0xFF; a longer input makes the copy throw.
            DeviceHeader = Enumerable.Repeat((byte)0xFF, (int)HeaderSize).ToArray(); ;
            Array.ConstrainedCopy(byHeaderData, 0, DeviceHeader, 0, byHeaderData.Length);
        }

        /// <summary>
        /// Stores the new data.
        /// </summary>
        /// <param name="byData">By data.</param>
        public void StoreNewData(byte[] byData)
        {
            // Data memory takes the length of whatever is passed, unlike the header, which is
            // fixed size.
            DeviceDataMemory = new byte[byData.Length];
            Array.ConstrainedCopy(byData, 0, DeviceDataMemory, 0, byData.Length);
        }

        /// <summary>
        /// Store the new memory
        /// </summary>
        /// <param name="byData">Header followed by data.</param>
        public void StoreMemoryImage(byte[] byData)
        {
            // header may be sent as 4k worth of memory. 
            byte[] byTmpData = new byte[HeaderSize];
            // The input must hold at least headerSize bytes or this copy throws.
            Array.Copy(byData, 0, byTmpData, 0, HeaderSize);
            StoreNewHeader(byTmpData);

            var offset = HeaderSize;
            // Copies only what the image holds, capped at the data area size; e.g. a 0x11000-byte
            // image with a 0x1000 header copies 0x10000 bytes.
            var blockSize = (byData.Length - HeaderSize) <= DataMemorySize ? (byData.Length - HeaderSize) : DataMemorySize;
            // The stored data area is always DataMemorySize bytes, so an image shorter than the
            // full size leaves trailing zeros.
            byTmpData = new byte[DataMemorySize];
            Array.Copy(byData, offset, byTmpData, 0, blockSize);
            StoreNewData(byTmpData);

        }

        /// <summary>
        /// Gets the header data.
        /// </summary>
        /// <returns>The header memory.</returns>
        public byte[] GetHeaderData()
        {
            // Returns the stored array itself, so changes made by the caller change this memory.
            return DeviceHeader;
        }

        /// <summary>
        /// Gets the device data.
        /// </summary>
        /// <returns>The memory memory.</returns>
        public byte[] GetDeviceData()
        {
            return DeviceDataMemory;
        }

        /// <summary>
        /// Gets the header and device data.
        /// example. 1MB of data and 4k worth of header.It will return the header of 4k + dataMemory 1 MB. 
        /// It removes the part header out of the dataMemory.
        /// </summary>
        /// <returns>The header and device data.</returns>
        public byte[] GetHeaderAndDeviceData(int startOfData = 0)
        {
            if (DeviceHeader != null && DeviceDataMemory != null)
            {
                // A non-zero startOfData permanently truncates the stored header to that many
                // bytes, and later calls see the shorter header.
                if (startOfData != 0)
                {
                    DeviceHeader = DeviceHeader.Take(startOfData).ToArray();
                }

                byte[] ba = new byte[DeviceHeader.Length + DeviceDataMemory.Length];
                Array.Copy(DeviceHeader, 0, ba, 0, DeviceHeader.Length);
                Array.Copy(DeviceDataMemory, 0, ba, DeviceHeader.Length, DeviceDataMemory.Length);
                return ba;
            }

            // Returns null unless both header and data have been stored.
            return null;
        }

        #endregion
    }
}
