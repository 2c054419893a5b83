/*
 * Exposes two commands to a contact view. One dials the phone number held in the app resources
 * through the dialer service. The other opens the website address from the resources through the
 * platform service. Because both values come from AppResources, changing them needs no change
 * here.
 */
using NordeTor.UI.Interfaces;
using NordeTor.UI.Resources;
using NordeTor.UI.Utilities;
using System.Windows.Input;

namespace NordeTor.UI.ViewModels;

using Command = NordeTor.UI.Utilities.Command;

public class ContactInformationViewModel : BaseViewModel
{
    private readonly IPhoneDialerService _phoneDialerService;
    private readonly IPlatformService _platformService;

    public ICommand OpenPhoneDialer { get; set; }
    public ICommand OpenCompanyWebsite { get; set; }

    public ContactInformationViewModel(IPhoneDialerService phoneDialerService, IPlatformService platformService)
    {
        _phoneDialerService = phoneDialerService;
        _platformService = platformService;

        OpenPhoneDialer = new Command(ExecutePhoneDialer);
        OpenCompanyWebsite = new AsyncCommand(ExecuteOpenWebsite);
    }

    private async Task ExecuteOpenWebsite()
    {
        await _platformService.OpenUriAsync(AppResources.LabelWebsite);
    }

    private void ExecutePhoneDialer(object obj)
    {
        _phoneDialerService.DialNumber(AppResources.LabelCallNumber);
    }
}
