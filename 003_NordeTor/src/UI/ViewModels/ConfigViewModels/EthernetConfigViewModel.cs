/*
 * Edits the connected device's Ethernet settings: the DHCP flag, the IP address, subnet mask and
 * router, and three DNS entries. The constructor wires the test command, sets its visibility, and
 * loads the values through SetDefaultValues and then UpdateValues. UpdateValues copies the device
 * properties into the bound fields, builds a DHCP enabled or disabled summary in
 * ConfigurationValue, and revalidates. SaveProperty writes the fields back only when Validate
 * passes. The test command shows an indeterminate dialog whose tap cancels a token source, then
 * publishes a GatewayNetworkSettingConfigurationStarted message carrying that dialog's id.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using NordeTor.UI.Models;
using NordeTor.UI.Resources;
using NordeTor.UI.Utilities;
using LorraVex;
using LorraVex.Devices;
using LorraVex.Devices.Properties;

namespace NordeTor.UI.ViewModels.ConfigViewModels
{
	public class EthernetConfigViewModel : ConfigViewCellViewModel
	{
		private bool _isDHCP;
		/// <summary>
		/// Shown from the device but never written back by SaveProperty.
		/// </summary>
		private string _macAddress;
		private string _ipAddress;
		private string _subnetMask;
		private string _router;
		private string _dnsMask1;
		private string _dnsMask2;
		private string _dnsMask3;
		private bool _isTestConnectionCommandVisible;

		public bool IsDHCP
		{
			get
			{
				return _isDHCP;
			}
			set
			{
				SetProperty(ref _isDHCP, value);
			}
		}

		public string MACAddress
		{
			get
			{
				return _macAddress;
			}
			set
			{
				SetProperty(ref _macAddress, value);
			}
		}

		public string IPAddress
		{
			get
			{
				return _ipAddress;
			}
			set
			{
				SetProperty(ref _ipAddress, value);
			}
		}

		public string SubnetMask
		{
			get
			{
				return _subnetMask;
			}
			set
			{
				SetProperty(ref _subnetMask, value);
			}
		}

		public string Router
		{
			get
			{
				return _router;
			}
			set
			{
				SetProperty(ref _router, value);
			}
		}

		public string DNSMask1
		{
			get
			{
				return _dnsMask1;
			}
			set
			{
				SetProperty(ref _dnsMask1, value);
			}
		}

		public string DNSMask2
		{
			get
			{
				return _dnsMask2;
			}
			set
			{
				SetProperty(ref _dnsMask2, value);
			}
		}

		public string DNSMask3
		{
			get
			{
				return _dnsMask3;
			}
			set
			{
				SetProperty(ref _dnsMask3, value);
			}
		}

		public ICommand TestEthernetConnectionCommand
		{
			get;
			set;
		}

		/// <summary>
		/// Bound visibility of the test button, set only through SetTestConnectionVisible.
		/// </summary>
		public bool IsTestConnectionCommandVisible
		{
			get
			{
				return _isTestConnectionCommandVisible;
			}
			set
			{
				SetProperty(ref _isTestConnectionCommandVisible, value);
			}
		}

		public EthernetConfigViewModel(Dictionary<string, object> config, List<IDeviceProperty> deviceProperties) : base(config, deviceProperties)
		{
			TestEthernetConnectionCommand = new AsyncCommand(HandleTestEthernetConnectionCommand);
			// Visibility is set before values load; it does not depend on them.
			SetTestConnectionVisible();
			SetDefaultValues();
		}

		public override void SetDefaultValues()
		{
			base.SetDefaultValues();
			// Calling with no message passes the keyed-message guard in UpdateValues, so every
			// field is reloaded.
			UpdateValues();
		}

		public bool ShouldShowTestConnection()
		{
			// Returns false in every case, so the test button stays hidden whenever
			// SetTestConnectionVisible runs.
			return false;
		}

		private async Task HandleTestEthernetConnectionCommand()
		{
			await TestEthernetConnection();
		}

		public void SetTestConnectionVisible()
		{
			IsTestConnectionCommandVisible = ShouldShowTestConnection();
		}

		public override bool Validate()
		{
			IsError = false;
			Error = "";

			// Address checks apply only when the device's selected network type is not DHCP and
			// the local DHCP switch is off; in every other case the cell ends with no error.
			if (GalraLio.Session.ConnectedDevice.Device.Properties.SelectedNetworkType.Value != GatewayNetworkType.DHCP)
			{
				if (!IsDHCP)
				{
					System.Net.IPAddress address;
					// IP address, subnet mask and router are required: empty or unparsable text
					// fails. For example, "abc" for the IP address gives the IP label followed by
					// the invalid-address text. Checks stop at the first failing field in the
					// order IP, subnet, router, then DNS 1 to 3.
					if (string.IsNullOrEmpty(this.IPAddress) || (this.IPAddress.Length > 0 && !System.Net.IPAddress.TryParse(this.IPAddress, out address)))
					{
						IsError = true;
						Error = $"{AppResources.LabelIPAddress} {AppResources.ErrorInvalidAddress}";
					}
					else if (string.IsNullOrEmpty(this.SubnetMask) || (this.SubnetMask.Length > 0 && !System.Net.IPAddress.TryParse(this.SubnetMask, out address)))
					{
						IsError = true;
						Error = AppResources.LabelSubnetMask + " " + AppResources.ErrorInvalidAddress;
					}
					else if (string.IsNullOrEmpty(this.Router) || (this.Router.Length > 0 && !System.Net.IPAddress.TryParse(this.Router, out address)))
					{
						IsError = true;
						Error = AppResources.LabelRouterAddress + " " + AppResources.ErrorInvalidAddress;
					}

					else if (DNSMask1.Length > 0 && !System.Net.IPAddress.TryParse(this.DNSMask1, out address))
					{
						// DNS entries are optional: empty text passes, and only non-empty text
						// must parse as an address.
						IsError = true;
						Error = AppResources.LabelDNSMask + "1 " + AppResources.ErrorInvalidAddress;
					}
					else if (DNSMask2.Length > 0 && !System.Net.IPAddress.TryParse(this.DNSMask2, out address))
					{
						IsError = true;
						Error = AppResources.LabelDNSMask + "2 " + AppResources.ErrorInvalidAddress;
					}
					else if (DNSMask3.Length > 0 && !System.Net.IPAddress.TryParse(this.DNSMask3, out address))
					{
						IsError = true;
						Error = AppResources.LabelDNSMask + "3 " + AppResources.ErrorInvalidAddress;
					}
				}
			}
			// Runs in every case, so the UI and the published error state follow each validation.
			NotifyUIForUpdate();
			CompareErrorStateAndPublishMessage();
			return !IsError;
		}

		public override void UpdateValues(DeviceConfigurationValuesUpdatedMessage message = null)
		{
			try
			{
				// Skips the reload when this cell's UniqueStr is not the connected device's model
				// and serial joined by "-"; a cell built for "M1-100" ignores a device reporting
				// "M1-200".
				if (UniqueStr != GalraLio.Session.ConnectedDevice.Device.Properties.ModelNumber.Value + "-" + GalraLio.Session.ConnectedDevice.Device.Properties.SerialNumber.Value)
				{
					return;
				}
				// Any message that names a changed key is ignored; only keyless messages or direct
				// calls reload the fields.
				if (message != null && !string.IsNullOrEmpty(message.KeyChanged))
				{
					return;
				}
				IDevice device = GalraLio.Session.ConnectedDevice.Device;
				IsDHCP = device.Properties.IsDHCPEnabled.Value;
				MACAddress = device.Properties.MACAddress.Value;
				IPAddress = device.Properties.IPAddress.Value;
				SubnetMask = device.Properties.SubnetMask.Value;
				Router = device.Properties.RouterAddress.Value;
				DNSMask1 = device.Properties.DNSMask1.Value;
				DNSMask2 = device.Properties.DNSMask2.Value;
				DNSMask3 = device.Properties.DNSMask3.Value;
				if (IsDHCP)
				{
					ConfigurationValue = AppResources.LabelDHCPEnabled;
				}
				else
				{
					ConfigurationValue = $"{AppResources.LabelDHCP} {AppResources.LabelDisabled}";
				}
				// Revalidates the freshly loaded values so the error display matches the device's
				// settings.
				Validate();
			}
			catch (Exception ex)
			{
				// Any exception is logged by its message and swallowed, leaving fields assigned
				// before the throw in place.
				ApplicationLogger._LogError(this, ex.Message);
			}
		}

		public override void SaveProperty()
		{
			// Nothing reaches the device unless every field passes Validate; a failure leaves the
			// device values unchanged.
			if (Validate())
			{
				IDevice device = GalraLio.Session.ConnectedDevice.Device;
				device.Properties.IsDHCPEnabled.Value = IsDHCP;
				device.Properties.IPAddress.Value = IPAddress;
				device.Properties.SubnetMask.Value = SubnetMask;
				device.Properties.RouterAddress.Value = Router;
				device.Properties.DNSMask1.Value = DNSMask1;
				device.Properties.DNSMask2.Value = DNSMask2;
				device.Properties.DNSMask3.Value = DNSMask3;
			}
		}

		private async Task TestEthernetConnection()
		{
			// The cancel delegate captures this variable, not its value, so a tap after the dialog
			// appears sends the id assigned below.
			Guid dialogId = Guid.Empty;
			CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
			_ = GalraLio.Session.ConnectedDevice.Device;

			Guid gUID = await BaseViewModel.DialogService.ShowInderminate("", AppResources.LabelTestingEthernetConnection, AppResources.MessageTapToCancel, delegate
			{
				// The guard means the abort message and Cancel happen only on the first tap; later
				// taps find cancellation already requested.
				if (cancellationTokenSource != null && !cancellationTokenSource.IsCancellationRequested)
				{
					DialogStateChangedMessage message = new DialogStateChangedMessage
					{
						Message = AppResources.MessageAbortingEthernetTestConnection,
						Description = "",
						IsInderminate = true,
						ID = dialogId
					};
					GalraLio.AppMessenger.Publish(message);
					cancellationTokenSource.Cancel();
				}
			});
			dialogId = gUID;

			// Announces the test start with the dialog id, so the dialog can be addressed by that
			// id.
			GalraLio.AppMessenger.Publish(new GatewayNetworkSettingConfigurationStarted(dialogId));
		}
	}
}
