/*
 * A plain file holder; nothing here keeps FileSize in step with the length of DataArray.
 */
using System;
using Newtonsoft.Json;

namespace NordeTor.BL.Models
{
    public class FileData
    {
        public byte[] DataArray { get; set; }

        public string FileName { get; set; }

        public string FilePath { get; set; }

        public DateTime CreationTimeUTC { get; set; }
        
        public long FileSize { get; set; }
    }
}
