/*
 * Keeps the configuration upload queue as a single nullable text column, ConfigQueueItems.
 */
using SQLiteNetExtensions.Attributes;

namespace NordeTor.UI.Models.Database
{
    public class ConfigUploadQueueDBModel : BaseEntityModel
    {
        public string? ConfigQueueItems
        {
            get; set;
        }
    }
}
