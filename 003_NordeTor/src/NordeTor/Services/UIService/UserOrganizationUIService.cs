/*
 * Drives the HOBOlink organization and data-plan screens: it activates a device data plan from a
 * coupon code or plan type, switches the user's current organization, opens the organization
 * picker and reads the user's permissions. Activation runs from ActivateDataPlanForDevice into
 * ActivateDataPlan, which stores the plan through SaveDataPlanActivationInformationInLocalDb on
 * success and sends a bad request to HandleServerErrors. That handler can register the device with
 * the backend and then call ActivateDataPlan again. The indeterminate loader shown by a public
 * entry point is hidden again in most branches, usually followed by a message dialog. Organization
 * switching keeps secure storage, NorsaFen's static org fields, Preferences.LastOnlineNGHLOrgUUID
 * and the login service's selected org in step through SetCurrentOrgDetails.
 */
using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using NordeTor.UI.Models.Database;
using NordeTor.UI.Models.Options;
using NordeTor.UI.Resources;
using NordeTor.UI.Services;
using NordeTor.UI.Services.DatabaseService;
using NordeTor.UI.Services.LoginService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels;
using LorraVex;
using LorraVex.Abstractions.Cloud;
using LorraVex.Cloud;
using LorraVex.Cloud.HOBOlink;
using LorraVex.Cloud.Services;
using LorraVex.Cloud.Upload;
using LorraVex.Cloud.Upload.Configuration;
using LorraVex.Common.Cloud.HOBOlink;
using LorraVex.Devices;
using LorraVex.Devices.Properties;
using LorraVex.Platform.Network;
using System.Text.Json;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Microsoft.Maui;
using System.Collections.Concurrent;
using Newtonsoft.Json;

namespace NordeTor.UI.Services.UIService
{
    /// <summary>	
    /// UI service for the HOBOlink user's organizations and device data plans.	
    /// </summary>	
    public class UserOrganizationUIService : IUserOrganizationUIService
    {
        #region Properties

        /// <summary>
        /// Login service whose SelectedOrg is updated on the main thread whenever the current
        /// organization changes.
        /// </summary>
        private readonly HobolinkLoginService _hoboLinkLoginService;

        /// <summary>
        /// Local store of device data plans; it is written after a successful activation and then
        /// read back so the saved record can be published.
        /// </summary>
        private readonly IUserOrganizationsService _userOrganizationsService;

        /// <summary>
        /// Used only by SwitchOrganization to choose between the cloud switch and the offline
        /// switch.
        /// </summary>
        readonly INetworkService _networkService;

        /// <summary>
        /// Cloud API for data plan activation, organization switching and user permissions.
        /// </summary>
        readonly IOrganisationService _organizationService;

        /// <summary>
        /// HOBOlink account from the cloud manager; it receives the new token after an organization
        /// switch and is passed along to device registration.
        /// </summary>
        readonly IAccountService _accountService;

        /// <summary>
        /// Used only to register a device when activation reports that the device is unknown.
        /// </summary>
        private readonly IConfigurationUploadService _configurationUploadService;

        // Used to determine the flow of configuration, whether from the configuration list or data plan page
        // if the flow is from the configuration list, then publish a message for a particular configuration
        private bool IsFromBulkConfig { get; set; }

        #endregion Properties

        #region Constructors	

        /// <summary>	
        /// Initializes a new instance of the <see cref="UserOrganizationUIService"/> class.	
        /// </summary>	
        public UserOrganizationUIService(HobolinkLoginService hoboLinkLoginService, IUserOrganizationsService userOrganizationsService)
        {
            // The login services arrive through the constructor, while the cloud services below
            // are resolved from NorsaFen.Current at construction time, so that container must be
            // ready before this class is built.
            _hoboLinkLoginService = hoboLinkLoginService;

            _userOrganizationsService = userOrganizationsService;

            _networkService = NorsaFen.Current.GetInstance<INetworkService>();
            _organizationService = NorsaFen.Current.GetInstance<IOrganisationService>();
            _accountService = NorsaFen.Current.CloudManager.HOBOlink;
            _configurationUploadService = NorsaFen.Current.GetInstance<IConfigurationUploadService>();
        }

        #endregion Constructors

        #region Methods

        // Registers Device with backend: 
        // 1. Secure room challenge-response
        // 2. Push HOBOlink tunnel
        // This needs to only be completed once for all configuration flow
        // Moving this here for MX3001 mobile end-to-end flow (data plan activation).
        private async Task<CloudResult> RegisterDeviceWithBackEnd(IDevice device)
        {
            // Sends the serial number, the model number as text and the formatted revision
            // together with the HOBOlink account service; the caller treats LoggedIn as success
            // and inspects a BadRequest ServiceError otherwise.
            return await _configurationUploadService.RegisterDevice(device.Properties.SerialNumber.Value, device.Properties.ModelNumber.Value.ToString(), device.FormattedRevision(), _accountService);
        }

        private async Task SaveDataPlanActivationInformationInLocalDb(string serialNumber, CloudResult activationResult)
        {
            // Only an ActivateDataPlanResponseModel payload is saved; any other parsed object
            // skips the save, the messages and the dialogs, leaving only the log line at the end,
            // and no dialog call is made here in that case.
            if (activationResult.ParsedObject is ActivateDataPlanResponseModel dataPlanResponse)
            {
                // The connected device is read with a null-conditional, so a missing session
                // device still records the event with the plan's product code.
                BaseViewModel.RecordMixpanelEvent("HC_Activate_Data_Plan", "Configuration", BaseViewModel.GetDeviceAnalyticsProperties(GalraLio.Session.ConnectedDevice?.Device, ("dataPlan", (object)dataPlanResponse.SubscribedDataPlanInfo.ProductCode)));

                ApplicationLogger._LogInfo(this, "Saving the data plan in DB");

                await _userOrganizationsService.AddDataPlanForDevice(serialNumber, dataPlanResponse);

                // Reads the plan back for the current organization, found by matching the stored
                // org name against the session user's organizations; First throws
                // InvalidOperationException if no organization has that name.
                var savedDataPlanInfo = await _userOrganizationsService.GetDeviceDataPlan(serialNumber, GalraLio.Session.CurrentNghlUser.Organizations.First(x => x.Name == SecureStorageUtility.NghlCurrentOrg).ID);

                ApplicationLogger._LogInfo(this, "Got the data plan from the DB");

                // Publishes the saved plan as JSON under the IsGatewayLogger key, with
                // IsDeviceActivation set to true, so subscribers can refresh configuration values.
                GalraLio.AppMessenger.Publish(new DeviceConfigurationValuesUpdatedMessage("IsGatewayLogger",
                           new Dictionary<string, object>()
                                   {
                                       { "IsDeviceActivation", true },
                                       { "DataPlan", Newtonsoft.Json.JsonConvert.SerializeObject(savedDataPlanInfo)},
                                   }));

                // Set by ActivateDataPlanForDevice; only the configuration-list flow gets the
                // per-device DataPlanActivatedMessage carrying the serial number and saved plan.
                if (IsFromBulkConfig == true)
                {
                    GalraLio.AppMessenger.Publish(new DataPlanActivatedMessage(true, serialNumber, savedDataPlanInfo));
                }

                // The loader is hidden before the success message, and ShowMessage is given no
                // callback here.
                await BaseViewModel.DialogService.Hide();

                await BaseViewModel.DialogService.ShowMessage(AppResources.TitleInformation, AppResources.MessageDataPlanActivatedSuccessfully, string.Empty, AppResources.ButtonNameOk, null);
            }

            // Runs on both paths and logs an empty tail when the parsed object is null.
            ApplicationLogger._LogInfo(this, "Did we get the correct ParsedObject?" + activationResult.ParsedObject?.ToString());
        }

        private async Task ActivateDataPlan(IDevice device, string couponCode, string dataPlanType)
        {
            ApplicationLogger._LogInfo(this, "Activating a Data Plan with Coupon code " + couponCode + " OR Data plan type: " + dataPlanType);

            // Either couponCode or dataPlanType may carry the request; both go to the cloud call
            // unchanged.
            var activationResult = await _organizationService.ActivateDataPlanForDeviceUsingCouponCode(device.Properties.SerialNumber.Value, couponCode, dataPlanType);

            // LoggedIn is the success status for every cloud call in this class.
            if (activationResult.Result == CloudConnectionStatus.LoggedIn)
            {
                ApplicationLogger._LogInfo(this, "Data Plan activated successfully. Saving Data Plan in DB. " + activationResult);

                await SaveDataPlanActivationInformationInLocalDb(device.Properties.SerialNumber.Value, activationResult);
            }
            else
            {
                // Handling error scenarios where the Data Plan activation failed
                if (activationResult.Result == CloudConnectionStatus.BadRequest && activationResult.ParsedObject is ServiceError serviceError)
                {
                    // Only a BadRequest whose body parsed as a ServiceError gets code-specific
                    // handling; every other failure shows the generic activation error below.
                    ApplicationLogger._LogInfo(this, "Handling Server errors");

                    await HandleServerErrors(device, couponCode, dataPlanType, serviceError);
                }
                else
                {
                    // To prevent the Hide dialog from running before the dialog has time to show on Android. 
                    // https://learn.microsoft.com/en-us/dotnet/maui/fundamentals/dialogs?tabs=android
                    if (DeviceInfo.Platform == DevicePlatform.Android)
                    {
                        // On platforms other than Android the message is shown directly, and in
                        // both cases the OK callback hides the dialog.
                        await BaseViewModel.DialogService.Hide();
                    }

                    await BaseViewModel.DialogService.ShowMessage(AppResources.TitleError, AppResources.MessageErrorDataPlanActivation, string.Empty, AppResources.ButtonNameOk, async () =>
                    {
                        await BaseViewModel.DialogService.Hide();
                    });
                }
            }
        }

        /// <summary>
        /// Maps a ServiceError to a dialog. Only Error VAL-034 is inspected further, by exact
        /// Message text: the device-not-found text triggers registration and a new activation
        /// attempt, the two coupon texts get their own localized messages, and any other VAL-034
        /// message is shown as the server sent it. Other error codes get the generic activation
        /// error.
        /// </summary>
        private async Task HandleServerErrors(IDevice device, string couponCode, string dataPlanType, ServiceError serviceError)
        {
            if (serviceError.Error == "VAL-034")
            {
                if (serviceError.Message == "MX Device not found, please check the serial number.")
                {
                    ApplicationLogger._LogInfo(this, "Registering the device");

                    // On successful registration the whole activation is run again through
                    // ActivateDataPlan, which reaches this handler anew if the server answers with
                    // the same error.
                    var deviceRegisterResult = await RegisterDeviceWithBackEnd(device);

                    ApplicationLogger._LogInfo(this, $"Device registration response {deviceRegisterResult.Result}");

                    if (deviceRegisterResult.Result == CloudConnectionStatus.LoggedIn)
                    {
                        ApplicationLogger._LogInfo(this, "Again calling method to activate data plan");

                        await ActivateDataPlan(device, couponCode, dataPlanType);
                    }
                    else
                    {
                        // A VAL-034 registration error whose message contains the
                        // other-organisation text gets its own message; any other registration
                        // failure falls back to the generic activation error.
                        if (deviceRegisterResult.Result == CloudConnectionStatus.BadRequest && deviceRegisterResult.ParsedObject is ServiceError reRegisterServeeError
                            && reRegisterServeeError.Error == "VAL-034" 
                            && reRegisterServeeError.Message.Contains("Device is already part of another organisation"))
                        {
                            // To prevent the Hide dialog from running before the dialog has time to show on Android. 
                            // https://learn.microsoft.com/en-us/dotnet/maui/fundamentals/dialogs?tabs=android
                            if (DeviceInfo.Platform == DevicePlatform.Android)
                            {
                                await BaseViewModel.DialogService.Hide();
                            }

                            await BaseViewModel.DialogService.ShowMessage(AppResources.TitleError, AppResources.MessageErrorDataPlanDeviceRegisteredWithAnotherOrg, string.Empty, AppResources.ButtonNameOk, async () =>
                            {
                                await BaseViewModel.DialogService.Hide();
                            });
                        }
                        else
                        {
                            // To prevent the Hide dialog from running before the dialog has time to show on Android. 
                            // https://learn.microsoft.com/en-us/dotnet/maui/fundamentals/dialogs?tabs=android
                            if (DeviceInfo.Platform == DevicePlatform.Android)
                            {
                                await BaseViewModel.DialogService.Hide();
                            }

                            await BaseViewModel.DialogService.ShowMessage(AppResources.TitleError, AppResources.MessageErrorDataPlanActivation, string.Empty, AppResources.ButtonNameOk, async () =>
                            {
                                await BaseViewModel.DialogService.Hide();
                            });
                        }
                    }
                }
                else if (serviceError.Message == "Coupon is already applied.")
                {
                    // To prevent the Hide dialog from running before the dialog has time to show on Android. 
                    // https://learn.microsoft.com/en-us/dotnet/maui/fundamentals/dialogs?tabs=android
                    if (DeviceInfo.Platform == DevicePlatform.Android)
                    {
                        await BaseViewModel.DialogService.Hide();
                    }

                    await BaseViewModel.DialogService.ShowMessage(AppResources.TitleError, AppResources.MessageErrorCouponAlreadyApplied, string.Empty, AppResources.ButtonNameOk, async () =>
                    {
                        await BaseViewModel.DialogService.Hide();
                    });
                }
                else if (serviceError.Message == "Coupon code is not valid")
                {
                    // To prevent the Hide dialog from running before the dialog has time to show on Android. 
                    // https://learn.microsoft.com/en-us/dotnet/maui/fundamentals/dialogs?tabs=android
                    if (DeviceInfo.Platform == DevicePlatform.Android)
                    {
                        await BaseViewModel.DialogService.Hide();
                    }

                    await BaseViewModel.DialogService.ShowMessage(AppResources.TitleError, AppResources.MessageErrorInvalidCouponCode, string.Empty, AppResources.ButtonNameOk, async () =>
                    {
                        await BaseViewModel.DialogService.Hide();
                    });
                }
                else
                {
                    // To prevent the Hide dialog from running before the dialog has time to show on Android. 
                    // https://learn.microsoft.com/en-us/dotnet/maui/fundamentals/dialogs?tabs=android
                    if (DeviceInfo.Platform == DevicePlatform.Android)
                    {
                        await BaseViewModel.DialogService.Hide();
                    }

                    // The server's own message text is displayed here, since no localized string
                    // covers this case.
                    await BaseViewModel.DialogService.ShowMessage(AppResources.TitleError, serviceError.Message, string.Empty, AppResources.ButtonNameOk, async () =>
                    {
                        await BaseViewModel.DialogService.Hide();
                    });
                }
            }
            else
            {
                // To prevent the Hide dialog from running before the dialog has time to show on Android. 
                // https://learn.microsoft.com/en-us/dotnet/maui/fundamentals/dialogs?tabs=android
                if (DeviceInfo.Platform == DevicePlatform.Android)
                {
                    await BaseViewModel.DialogService.Hide();
                }

                // Error codes other than VAL-034 all end in the generic activation error.
                await BaseViewModel.DialogService.ShowMessage(AppResources.TitleError, AppResources.MessageErrorDataPlanActivation, string.Empty, AppResources.ButtonNameOk, async () =>
                {
                    await BaseViewModel.DialogService.Hide();
                });
            }
        }

        public async Task ShowOrganizationPopup()
        {
            // Opens the SwitchOrganizationPopup route as a popup rather than a full page.
            await BaseViewModel.NavigationService.NavigateToAsync("SwitchOrganizationPopup", NavigationService.DisplayType.Popup);
        }

        public async Task SwitchOrganization(IOptionItem selectedOrg)
        {
            // A null selection, or one whose key equals the stored current org UUID, returns
            // before any loader is shown, so there is nothing to hide; a null OptionKey is
            // compared as an empty string.
            if (selectedOrg == null)
            {
                return;
            }

            // Check existing org is not same as selected.
            string newOrg = selectedOrg.OptionKey != null ? selectedOrg.OptionKey.ToString() : string.Empty;
            if (SecureStorageUtility.NghlCurrentOrgUuid == newOrg)
            {
                return;
            }

            // Switching Organization
            ApplicationLogger._LogInfo(this, "Switching Organization from " + SecureStorageUtility.NghlCurrentOrg + " to " + selectedOrg.Option);
            // From here each path that goes on to switch or fail hides this loader:
            // SetCurrentOrgDetails hides it on success, and the error branch hides it before its
            // alert.
            await BaseViewModel.DialogService.ShowInderminate(AppResources.TitleInformation, AppResources.MessageSwitchingOrganization, string.Empty, null);

            // Check internet connection
            bool isReachable = _networkService.ConnectionProfiles.Any();
            // Reachability is probed only when at least one connection profile exists; with no
            // profile the switch goes straight to the offline path without a network call.
            if (isReachable)
            {
                isReachable = await _networkService.IsReachable("https://www.google.com", 5000);
            }

            // Check whether application is offline or online.
            if (isReachable)
            {
                // Check whether the organization which is being switched to is not same as token organization
                // then also verify that last online org not updated to new org.
                // Second part of condition can be true during bootup when Token org is same as LastOnlineNGHLOrgUUID but new org user selects is different.
                if (!string.IsNullOrWhiteSpace(Preferences.LastOnlineNGHLOrgUUID))
                {
                    // Example: token org A, LastOnlineNGHLOrgUUID B, user picks B; the cloud
                    // already holds B, so only local details are updated and the method returns,
                    // skipping the analytics event at the end.
                    if (!NorsaFen.NghlCurrentOrgUuid.ToString().Equals(Preferences.LastOnlineNGHLOrgUUID)
                        && newOrg == Preferences.LastOnlineNGHLOrgUUID)
                    {
                        await SetCurrentOrgDetails(selectedOrg.Option, newOrg, selectedOrg.Value);
                        return;
                    }
                }

                // Switch org in cloud
                CloudResult switchOrgResult = await _organizationService.SwitchOrganisation(string.IsNullOrWhiteSpace(Preferences.LastOnlineNGHLOrgUUID) ? NorsaFen.NghlCurrentOrgUuid : Guid.Parse(Preferences.LastOnlineNGHLOrgUUID), Guid.Parse(newOrg));

                // Check whether operation was successful
                if (switchOrgResult.Result == CloudConnectionStatus.LoggedIn && switchOrgResult.ParsedObject is Dictionary<string, string> toke)
                {
                    // Update new token received from Switch organization API.
                    HOBOlinkAccount account = new HOBOlinkAccount(Guid.Parse(SecureStorageUtility.NghlUuid), SecureStorageUtility.NghlFirstName, SecureStorageUtility.NghlLastName, SecureStorageUtility.NghlCurrentOrg, toke["token"], Guid.Empty, false);
                    // The new token goes both to the account service for later cloud calls and to
                    // secure storage; the account is built while the stored current org name still
                    // holds the old org, because SetCurrentOrgDetails runs only afterwards.
                    _accountService.SetAccountDetails(account);
                    SecureStorageUtility.NghlAccessToken = toke["token"];

                    await SetCurrentOrgDetails(selectedOrg.Option, newOrg, selectedOrg.Value);
                    // Written after SetCurrentOrgDetails has parsed newOrg into
                    // NorsaFen.NghlCurrentOrgUuid, so the preference holds the org the cloud
                    // switched to; the next online switch uses it as the source org.
                    Preferences.LastOnlineNGHLOrgUUID = NorsaFen.NghlCurrentOrgUuid.ToString();
                }
                else
                {
                    // Stop loader
                    await BaseViewModel.DialogService.Hide();

                    // Show error alert
                    await BaseViewModel.DialogService.ShowMessage(AppResources.TitleError, AppResources.MessageErrorSwitchingOrganization, string.Empty, AppResources.ButtonNameOk, async () =>
                    {
                        // On failure no local org state changes, so the previous organization
                        // stays current.
                        await BaseViewModel.DialogService.Hide();
                    });
                }
            }
            else
            {
                // Offline, only local state changes; LastOnlineNGHLOrgUUID is left alone, so a
                // later online switch names the org the cloud last knew as its source.
                ApplicationLogger._LogInfo(this, "Switching Organization in Ofline mode");
                await SetCurrentOrgDetails(selectedOrg.Option, newOrg, selectedOrg.Value);
            }

            // Reached by the offline path, the cloud success path and the cloud failure path, but
            // not by the early returns.
            BaseViewModel.RecordMixpanelEvent("HC_Switch_Org", "Devices");
        }

        private async Task SetCurrentOrgDetails(string orgName, string orgUUID, object orgObject)
        {
            // orgUUID must parse as a Guid and orgObject must be an OrganizationModel; otherwise
            // Guid.Parse or the cast throws after the name and UUID are already written to secure
            // storage.
            SecureStorageUtility.NghlCurrentOrg = orgName;
            SecureStorageUtility.NghlCurrentOrgUuid = orgUUID;
            NorsaFen.NghlCurrentOrgUuid = Guid.Parse(orgUUID);
            OrganizationModel selectedOrg = (OrganizationModel)orgObject;
            // Pass key, gateway token and the purchase flag of the chosen organization are copied
            // to NorsaFen statics for use elsewhere.
            NorsaFen.CurrentNghlOrgPassKey = selectedOrg.PassKey;
            NorsaFen.CurrentNghlOrgGatewayToken = selectedOrg.GatewayToken;
            NorsaFen.AllowPurchaseFromHcForCurrentOrg = selectedOrg.AllowPurchaseFromHc;
            // BeginInvokeOnMainThread queues the assignment without waiting, so it may run after
            // the dialog below is hidden.
            MainThread.BeginInvokeOnMainThread(delegate { _hoboLinkLoginService.SelectedOrg = orgName; });
            await BaseViewModel.DialogService.Hide();
        }

        public async Task ActivateDataPlanForDevice(IDevice device, string couponCode, string dataPlanType, bool _isFromBulkConfig = false)
        {
            ApplicationLogger._LogInfo(this, "Activating data plan for the device " + device.Properties.SerialNumber.Value);

            // Stored for SaveDataPlanActivationInformationInLocalDb to read; overlapping
            // activations on one instance would share this single value.
            IsFromBulkConfig = _isFromBulkConfig;

            // Show a loader:
            await BaseViewModel.DialogService.ShowInderminate(AppResources.TitleInformation, string.Format(AppResources.MessageactivatingDataPlan, device.Properties.SerialNumber.Value), string.Empty, null);

            // Awaits the whole chain, including any device registration and repeated activation,
            // before the bulk-config message below.
            await ActivateDataPlan(device, couponCode, dataPlanType);

            // Loader: Close the data plan activation popup after finished the configuration in android
            if (DeviceInfo.Current.Platform == DevicePlatform.Android & _isFromBulkConfig)
            {
                // Sent only on Android in the configuration-list flow, telling listeners to close
                // the data plan popup; other cases send nothing.
                GalraLio.AppMessenger.Publish(new DataPlanPopupOpenFromBulkConfig(false));
            }
        }

        public async Task<string[]> GetUserPermissions()
        {
            ApplicationLogger._LogInfo(this, "Checking permissions for the user");

            // Any status other than LoggedIn yields an empty array rather than null, so callers
            // can test membership without a null check.
            var userPermissionsResult = await _organizationService.GetUserPermissions();

            if (userPermissionsResult.Result == CloudConnectionStatus.LoggedIn)
            {
                ApplicationLogger._LogInfo(this, "Permission found");

                // The direct cast throws InvalidCastException if a LoggedIn result carries a
                // parsed object of another type.
                return ((UserPermissionsResponseModel)userPermissionsResult.ParsedObject).Permissions;
            }

            ApplicationLogger._LogInfo(this, "Permission NOT found");

            return Array.Empty<string>();
        }

        #endregion Methods
    }
}
