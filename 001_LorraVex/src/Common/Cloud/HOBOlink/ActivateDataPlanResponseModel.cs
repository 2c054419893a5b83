using Newtonsoft.Json;

namespace LorraVex.Common.Cloud.HOBOlink
{
    /// <summary>
    /// The model object returned from the "Activate Data Plan" POST request sent to HOBOlink
    /// cloud
    /// </summary>
    public class ActivateDataPlanResponseModel
    {
        /// <summary>
        /// True if successful, false if failed
        /// </summary>
        [JsonProperty("success")]
        public bool Success { get; set; }

        /// <summary>
        /// Subscribed data plan details
        /// </summary>
        [JsonProperty("subscribedDataPlanInfo")]
        public DataPlan SubscribedDataPlanInfo { get; set; }
    }
}
