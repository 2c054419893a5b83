using NordeTor.UI.Models.Options;
using NordeTor.UI.Utilities;

using NordeTor.UI.Converters;
using NordeTor.UI.Services.UIService;
using NordeTor.BL.Helpers;

using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;

using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

using NordeTor.UI.ViewModels;

namespace NordeTor.UI.ViewModels;

/// <summary>
/// View model for switching between organizations in the NGHL application.
/// </summary>
public class SwitchOrganizationViewModel : BaseViewModel
{
    #region Services

    /// <summary>
    /// Service for managing organization-related UI operations and data.
    /// </summary>
    private readonly IUserOrganizationUIService _userOrganizationUIService;

    #endregion Services

    #region Private Members

    private IOptionItem _selectedOption;

    private bool _isLoading;

    private ObservableCollection<IOptionItem> _organizations;

    #endregion Private Members

    #region Properties

    /// <summary>
    /// Gets or sets the currently selected organization option item.
    /// </summary>
    public IOptionItem SelectedOption
    {
        get => _selectedOption;
        set
        {
            _selectedOption = value;
            OnPropertyChanged(nameof(SelectedOption));
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the view model is currently loading data.
    /// </summary>
    public bool IsLoading
    {
        get => _isLoading;
        set
        {
            _isLoading = value;
            OnPropertyChanged(nameof(IsLoading));
        }
    }

    /// <summary>
    /// Gets or sets the collection of available organizations that can be selected.
    /// </summary>
    public ObservableCollection<IOptionItem> Organizations
    {
        get => _organizations;
        set
        {
            _organizations = value;
            OnPropertyChanged(nameof(Organizations));
        }
    }

    /// <summary>
    /// Gets or sets the command executed when saving the selected organization.
    /// </summary>
    public ICommand SaveCommand { get; set; }

    /// <summary>
    /// Gets or sets the command executed when an organization item is selected.
    /// </summary>
    public ICommand ItemSelected { get; set; }

    #endregion Properties

    #region Public Methods

    /// <summary>
    /// Initializes a new instance of the SwitchOrganizationViewModel class.
    /// </summary>
    /// <param name="userOrganizationUIService">The organization UI service for managing organization operations.</param>
    public SwitchOrganizationViewModel(IUserOrganizationUIService userOrganizationUIService)
    {
        _userOrganizationUIService = userOrganizationUIService;
        SaveCommand = new AsyncCommand(OnSave);
        ItemSelected = new Command<IOptionItem>(OnItemSelected);
    }

    /// <summary>
    /// Prepares the organization data for display by initializing the organization collection
    /// and loading the available organizations from the current user session.
    /// </summary>
    public void PrepareOrgData()
    {
        // The selection and list are cleared before reloading, so marks or a choice left over from
        // an earlier visit are never shown or saved.
        IsLoading = true;
        SelectedOption = null;
        Organizations = [];
        PrepareOptionInfo();
    }

    /// <summary>
    /// Saves the selected organization and navigates back.
    /// </summary>
    /// <returns>A task representing the asynchronous save operation.</returns>
    private async Task OnSave()
    {
        // The page is closed first and the switch runs afterwards, so the user is already back on
        // the previous screen while SwitchOrganization is awaited.
        await NavigationService.NavigateBack();
        if (Organizations != null)
        {
            // SelectedOption is still null here if no item was tapped since PrepareOrgData, and
            // that null is passed to the service.
            await _userOrganizationUIService.SwitchOrganization(SelectedOption);
        }
    }

    /// <summary>
    /// Handles the selection of an organization item by updating check visibility
    /// for all organizations and setting the selected option.
    /// </summary>
    /// <param name="selectedItem">The organization item that was selected.</param>
    private void OnItemSelected(IOptionItem selectedItem)
    {
        // A null item is ignored, so a cleared list selection leaves the current choice and checks
        // as they are.
        if (selectedItem != null)
        {
            Organizations.ForEach(x =>
            {
                // The comparison is by reference, so only the tapped instance is checked and all
                // others are unchecked.
                x.IsCheckVisible = x == selectedItem;
            });
            SelectedOption = selectedItem;
        }
    }

    /// <summary>
    /// Loads and prepares the available organizations from the current user session,
    /// converting them into option items with appropriate check visibility based on the current selection.
    /// </summary>
    public void PrepareOptionInfo()
    {
        // With a null or empty organization list this branch is skipped and Organizations stays
        // the empty collection set by PrepareOrgData, but loading is still turned off.
        if (GalraLio.Session.CurrentNghlUser.Organizations?.Count() > 0)
        {
            var organizationsWithCheck = new ObservableCollection<IOptionItem>();
            foreach (var item in GalraLio.Session.CurrentNghlUser.Organizations)
            {
                // Each option starts checked if it matches the stored current organization. On Mac
                // Catalyst the match is by Uuid against LorraVex.NorsaFen.NghlCurrentOrgUuid; on
                // every other platform it is by Name against SecureStorageUtility.NghlCurrentOrg,
                // so two organizations with the same name would both show as checked there.
                organizationsWithCheck.Add(new OptionItem
                {
                    IsCheckVisible = DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst ? item.Uuid == LorraVex.NorsaFen.NghlCurrentOrgUuid : item.Name == SecureStorageUtility.NghlCurrentOrg,
                    Option = item.Name,
                    OptionKey = item.Uuid.ToString(),
                    Value = item
                });
            }

            // The whole list is assigned at once instead of filling the bound collection item by
            // item, so the view is refreshed once.
            Organizations = new ObservableCollection<IOptionItem>(organizationsWithCheck);
            OnPropertyChanged(nameof(Organizations));
        }
        IsLoading = false;
        OnPropertyChanged(nameof(IsLoading));
    }

    #endregion Public Methods
}
