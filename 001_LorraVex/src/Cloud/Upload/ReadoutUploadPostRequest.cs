using Newtonsoft.Json;
using LorraVex.Devices.Properties;
using LorraVex.Utilities;
using System;
using System.Collections.Generic;

namespace LorraVex.Cloud.Upload
{
    /// <summary>
    /// Two posts are equal when their LoggerId strings match. Sets and dictionaries of posts
    /// therefore hold at most one post per logger. The data source name, channels and events play
    /// no part in equality.
    /// </summary>
    public class ReadoutUploadPostRequest
    {
        /// <summary>
        /// SHOULD NEVER BE SERIALIZED (or doesn't seem to be)
        /// Only here for convenience so we can pass a full post to a request
        /// without having to pull the Logger id out of the file in a sub-class
        /// </summary>
        [JsonIgnore]
        public string LoggerId { get; set; }

        /// <summary>
        /// The Data Source Name (as shown on HOBOlink settings) to upload to.
        /// Defaults to "HOBOconnect".
        /// </summary>
        [PropertyDictName(PropertyName = "DataSourceName")]
        public string data_source_name { get; set; } = "HOBOconnect";

        public List<ReadoutUploadChannelData> channels { get; set; }

        public List<ReadoutUploadEvent> events { get; set; }

        public override bool Equals(object obj)
        {
            ReadoutUploadPostRequest otherPost = obj != null ? obj as ReadoutUploadPostRequest : null;
            if (otherPost == null)
            {
                return false;
            }

            // This is an ordinal comparison. Two posts that both have a null LoggerId compare
            // equal.
            return string.Equals(LoggerId, otherPost.LoggerId);
        }

        public override int GetHashCode()
        {
            // Null and empty ids both hash to 0. This keeps posts that compare equal hashing
            // alike, as Equals and GetHashCode must.
            if(!string.IsNullOrEmpty(LoggerId))
            {
                return LoggerId.GetHashCode();
            }

            return 0;
        }
    }
}
