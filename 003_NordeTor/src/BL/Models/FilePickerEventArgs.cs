/*
 * Event arguments for a picked file; each constructor fills what it is given and leaves the rest
 * null.
 */
using System;

namespace NordeTor.BL.Models
{
    public class FilePickerEventArgs : EventArgs
    {
        public byte[] FileBytes { get; set; }
        public string FileName { get; set; }

        public FilePickerEventArgs()
        {
        }

        /// <summary>
        /// FileName stays null with this constructor.
        /// </summary>
        public FilePickerEventArgs(byte[] fileBytes)
        {
            FileBytes = fileBytes;
        }

        public FilePickerEventArgs(byte[] fileBytes, string fileName)
        {
            FileBytes = fileBytes;
            FileName = fileName;
        }
    }
}
