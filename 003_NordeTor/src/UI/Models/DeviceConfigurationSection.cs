/*
 * Observable entry for one section of the device configuration screen, exposed through
 * IDeviceConfigurationSection. CommandParam, SectionHeader and the IsSelected, IsVisible and
 * IsError flags go through SetProperty, so bound views refresh on each real change. Ordinal is a
 * plain auto-property and raises no event.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using NordeTor.UI.Models;


namespace NordeTor.UI.Models
{
    /// <summary>
    /// Model that represents the section on a Device Configuration screen
    /// </summary>
    public class DeviceConfigurationSection : ObservableObject, IDeviceConfigurationSection
    {
        string _commandParam;
        public string CommandParam
        {
            get
            {
                return _commandParam;
            }
            set
            {
                SetProperty(ref _commandParam, value);
            }
        }



        string _sectionHeader;
        public string SectionHeader
        {
            get
            {
                return _sectionHeader;
            }

            set
            {
                SetProperty(ref _sectionHeader, value);
            }
        }


        bool _isSelected;
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }

            set
            {
                SetProperty(ref _isSelected, value);
            }
        }

        /// <summary>
        /// IsVisible starts false, so a new section stays hidden until code sets it to true.
        /// </summary>
        bool _isVisible;
        public bool IsVisible
        {
            get
            {
                return _isVisible;
            }

            set
            {
                SetProperty(ref _isVisible, value);
            }

        }

        bool _isError;

        /// <summary>
        /// Flag to indicate the error section on the Configure Tab.
        /// </summary>
        public bool IsError
        {
            get
            {
                return _isError;
            }
            set
            {
                SetProperty(ref _isError, value);
            }
        }

        /// <summary>
        /// Ordinal for sorting 
        /// </summary>
        public int Ordinal
        {
            // Changing Ordinal after a list is built raises no change event, so any sorting by it
            // has to be redone by the caller.
            get;
            set;
        }


    }
}
