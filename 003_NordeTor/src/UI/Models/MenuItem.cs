/*
 * Plain menu entry with an optional title, icon and command. IsEnabled starts true, and no value
 * here raises change events.
 */
using System.Windows.Input;

namespace NordeTor.UI.Models
{
    public class MenuItem
    {     
        public string? Title
        {
            get;
            set;
        }

        public string? Icon
        {
            get;
            set;
        }

        public bool IsEnabled
        {
            get;
            set;
        } = true;

        public ICommand? Command
        {
            get;
            set;
        }
    }
}
