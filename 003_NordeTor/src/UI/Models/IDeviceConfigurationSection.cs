/*
 * One configuration section: a command parameter, a header, selection, visibility and error flags,
 * and an ordering number.
 */
namespace NordeTor.UI.Models
{
    public interface IDeviceConfigurationSection
    {
        string CommandParam { get; set; }
        string SectionHeader { get; set; }
        bool IsSelected { get; set; }
        bool IsVisible { get; set; }
        bool IsError { get; set; }
        int Ordinal { get; set; }
    }
}
