using Newtonsoft.Json;

namespace LorraVex.Common.Cloud.HOBOlink
{
    /// <summary>
    /// This model holds the migration status reply. A missing JSON field leaves its flag at false.
    /// </summary>
    public class NGHLMigrationStatusModel
    {
        // This indicates if NGHL is enabled
        [JsonProperty("isNGHLLaunched")]
        public bool IsNGHLLaunched { get; set; }

        // This indicates if NGHL migration is complete
        [JsonProperty("isMigrationComplete")]
        public bool IsMigrationComplete { get; set; }
    }
}
