/*
 * Stored filter choice for the device list. FilterId and DisplayName identify it, and the
 * IsExclusive and IsSelected flags keep their last saved state.
 */
using System.ComponentModel;
using SQLite;

namespace NordeTor.UI.Models.Database
{
    public class DevicesFilterByDBModel : BaseEntityModel
    {
        public int FilterId
        {
            get; set;
        }

        public string DisplayName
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
