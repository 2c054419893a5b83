/*
 * Pairs a display string with a property name; neither is validated here.
 */
namespace NordeTor.BL.Models
{
    public class OrderByMenuItem
    {
        public string DisplayString { get; set; }
        public string PropertyName { get; set; }
    }
}
