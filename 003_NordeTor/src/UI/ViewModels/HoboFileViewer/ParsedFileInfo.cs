/*
 * Pairs a settable byte array with a settable integer count of selected units.
 */
namespace NordeTor.UI.ViewModels.HoboFileViewer
{
    public class ParsedFileInfo
    {
        public byte[] Bytes { get; set; }
        public int SelectedUnits { get; set; }
    }
}
