/*
 * Remembered device row with a name, a favourite flag and an optional group id.
 */
namespace NordeTor.UI.Models.Database
{
    public class KnownDevicesDBModel : BaseEntityModel
    {
        public string Name
        {
            get;set;
        }

        /// <summary>
        /// Unique index on this column: inserting a second row with the same serial number fails
        /// instead of creating a duplicate.
        /// </summary>
        [SQLite.Unique]
        public string SerialNumber
        {
            get;set;
        }

        public bool IsFavourites
        {
            get;set;
        }

        public long? GroupID
        {
            get; set;
        }
    }
}
