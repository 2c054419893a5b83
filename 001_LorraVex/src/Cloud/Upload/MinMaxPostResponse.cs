using Newtonsoft.Json;
using System;

namespace LorraVex.Cloud.Upload
{
    /// <summary>
    /// Range of the readings that the server already holds for a logger. A new logger has no
    /// readings on the server, so its dates are null.
    /// </summary>
    public class MinMaxPostResponse
    {
        [JsonProperty("new_logger")]
        public bool NewLogger { get; set; }

        [JsonProperty("data_min_date")]
        public DateTime? DataMinDate { get; set; }

        [JsonProperty("data_max_date")]
        public DateTime? DataMaxDate { get; set; }

        /// <summary>
        /// The values used when the server is not asked: a new logger, so nothing is filtered.
        /// </summary>
        public static MinMaxPostResponse GetDefaults()
        {
            return new MinMaxPostResponse { NewLogger = true };
        }
    }
}
