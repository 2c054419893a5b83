using SQLite;

namespace NordeTor.UI.Models.Database
{
    /// <summary>
    /// Base for the database models; sqlite-net fills the auto-increment ID key when a row is
    /// inserted.
    /// </summary>
    public  class BaseEntityModel
    {
        /// <summary>
        /// Database primary key
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public long ID
        {
            get;
            set;
        }
    }
}
