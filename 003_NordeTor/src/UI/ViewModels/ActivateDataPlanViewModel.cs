using NordeTor.UI.Services.UIService;
using NordeTor.UI.Constants;
using NordeTor.UI.Interfaces;
using NordeTor.UI.Resources;
using LorraVex.Devices;
using System.Windows.Input;
using AsyncCommand = NordeTor.UI.Utilities.AsyncCommand;
using Microsoft.Maui.Devices;

#if ANDROID
    using DevicePlatform = Microsoft.Maui.Devices.DevicePlatform;
#endif

namespace NordeTor.UI.ViewModels
{
    using Command = NordeTor.UI.Utilities.Command;

    public class ActivateDataPlanViewModel :BaseViewModel
    {
        public IDevice SelectedDevice { get; set; } 
        private string _couponCode;
        public string CouponCode
        {
            get=> _couponCode;
            set => SetProperty(ref _couponCode, value);  
        }

        public bool IsFromBulkConfig { get; set; }

        private string _selectedOption;
        private bool _shouldShowNewPlanPurchaseView;

        public string SelectedOption
        {
            get => _selectedOption;
            set => SetProperty(ref _selectedOption, value);
        }

        public bool ShouldShowNewPlanPurchaseView
        {
            get => _shouldShowNewPlanPurchaseView;
            set => SetProperty(ref _shouldShowNewPlanPurchaseView, value);
        }
        public ICommand ActivateDataPlanCommand { get; set; }
        public ICommand CancelCommand { get; set; }
        public ICommand PurchaseHoboLinkDataPlan { get; set; }
        public readonly IKeyboardService  KeyboardService;

        private readonly IUserOrganizationUIService _userOrganizationUIService;
        private readonly IPlatformService _platformService;

        public ActivateDataPlanViewModel(IPlatformService platformService, IKeyboardService keyboardService)
        {
            ActivateDataPlanCommand = new AsyncCommand(OnActivateDataPlanClicked);
            CancelCommand = new AsyncCommand(OnCancelClicked);
            PurchaseHoboLinkDataPlan = new AsyncCommand(OnPurchaseHobolinkDataPlanClicked);
            KeyboardService = keyboardService;
            _userOrganizationUIService = Utilities.Bootstrapper.Container.GetInstance<IUserOrganizationUIService>();
            _platformService = platformService;
        }

        private async Task OnPurchaseHobolinkDataPlanClicked()
        {
          await  _platformService.OpenUriAsync("https://www.vendor.example/products/software/mx-data-plans");
        }

        private async Task OnCancelClicked()
        {
            if(DeviceInfo.Current.Platform == DevicePlatform.WinUI || DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst || (IsFromBulkConfig && DeviceInfo.Platform == DevicePlatform.iOS))
            {
                await DialogService.Hide();
            }
            else
            {
                await NavigationService.RemoveModalPageAsync();
            }
        }

        private async Task OnActivateDataPlanClicked()
        {
            if (!ShouldShowNewPlanPurchaseView)
            {
                SelectedOption = ""; // initializing selection value 
                if (string.IsNullOrEmpty(CouponCode))
                {
                    CouponCode = "";
                    await DialogService.ShowMessage(AppResources.TitleError, AppResources.MessageNoCouponCodeSupplied, "", AppResources.ButtonOK);
                    return;
                }
            }
            else
            {
                if (string.IsNullOrEmpty(SelectedOption))
                {
                    await DialogService.ShowMessage(AppResources.TitleError, AppResources.MessageNoOptionSelected, "", AppResources.ButtonOK);
                    return;
                }
                if(SelectedOption.Equals("Coupon") && string.IsNullOrEmpty(CouponCode))
                {
                    CouponCode = "";
                    await DialogService.ShowMessage(AppResources.TitleError, AppResources.MessageNoCouponCodeSupplied, "", AppResources.ButtonOK);
                    return;
                }
                if(!SelectedOption.Equals("Coupon"))
                {
                    CouponCode = "";
                }
            }
            
            if (DeviceInfo.Current.Platform == DevicePlatform.WinUI || DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst || (IsFromBulkConfig && DeviceInfo.Platform == DevicePlatform.iOS))
            {
                await DialogService.Hide();
            }
            else
            {
                await NavigationService.RemoveModalPageAsync();
            }
            string productCode = "";
            if(!string.IsNullOrEmpty(SelectedOption))
            {
                productCode = SelectedOption.Equals("Coupon") ? "" : SelectedOption;
            }

            await _userOrganizationUIService.ActivateDataPlanForDevice(SelectedDevice, CouponCode, productCode, IsFromBulkConfig);
        }
    }
}
