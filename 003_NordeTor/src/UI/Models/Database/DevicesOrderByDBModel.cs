/*
 * Stored sort choice for the device list: the display text, the property name to order by, and
 * IsExclusive and IsSelected flags.
 */
using SQLite;

namespace NordeTor.UI.Models.Database
{
    public class DevicesOrderByDBModel : BaseEntityModel
    {
        public string DisplayString
        {
            get; set;
        }


        public string PropertyName
        {
            get; set;
        }

        public bool IsExclusive
        {
            get;set;
        }

        public bool IsSelected
        {
            get;set;
        }
    }
}
