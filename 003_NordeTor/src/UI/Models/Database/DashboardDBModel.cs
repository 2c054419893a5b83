/*
 * Saved dashboard row. DashboardId is stored separately from the ID key, and Widgets holds the
 * widget data as a string.
 */
using SQLite;

namespace NordeTor.UI.Models.Database
{
    public class DashboardDBModel : BaseEntityModel
    {
        public string DashboardName
        {
            get;set;
        }

        public int DashboardId
        {
            get; set;
        }

        public string Widgets
        {
            get; set;
        }
    }
}
