using Newtonsoft.Json;

namespace LorraVex.Cloud.Upload
{
    /// <summary>
    /// A Service error as defined by the HOBOlink REST API docs
    /// </summary>
    public class ServiceError
    {
        /// <summary>
        /// The JSON names are set explicitly, so the C# property names can change without breaking
        /// how the error reply is read.
        /// </summary>
        [JsonProperty("error")]
        public string Error { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("error_description")]
        public string ErrorDescription { get; set; }
    };
}
