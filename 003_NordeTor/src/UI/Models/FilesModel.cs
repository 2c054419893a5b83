/*
 * Option list entry for a file that adds an organization, a tap command and a status. It inherits
 * selection state, text and equality by Option from OptionItem. Status and StatusColor raise
 * change events, while the command and organization are plain properties.
 */
using CommunityToolkit.Maui.Core.Extensions;
using Microsoft.Maui.Graphics;
using NordeTor.UI.Models.Options;
using NordeTor.UI.Resources;
using LorraVex;
using System.Windows.Input;

namespace NordeTor.UI.Models
{
    public class FilesModel : OptionItem
    {
        public ICommand OptionTappedCommand { get; set; }

        public string Organization { get; set; }



        /// <summary>
        /// Starts transparent, so no status colour shows until one is assigned.
        /// </summary>
        Color _statusColor = Colors.Transparent;


        string _status;
        public string Status
        {
            get
            {
                return _status;
            }

            set
            {
                SetProperty(ref _status, value);
            }
        }

        public Color StatusColor
        {
            get
            {
                return _statusColor;
            }

            set
            {
                SetProperty(ref _statusColor, value);
            }
        }
    }
}
