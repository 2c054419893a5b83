/*
 * Plain device record with a serial number, name, group name and favourite flag; none of these
 * raise change events.
 */
namespace NordeTor.UI.Models
{
    public class KnownDevice
    {
        public string SerialNumber
        {
            get;set;
        }

        public string Name
        {
            get;set;
        }

        public string GroupName
        {
            get;set;
        }

        public bool IsFavourites
        {
            get;set;
        }
    }
}
