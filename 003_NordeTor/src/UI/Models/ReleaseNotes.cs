/*
 * Release note entry with a formatted description and an expanded flag.
 */
namespace NordeTor.UI.Models
{
    public class ReleaseNotes
    {
        public string Title { get; set; }
        public FormattedString Description { get; set; }

        public bool IsExpanded { get; set; }
    }
}
