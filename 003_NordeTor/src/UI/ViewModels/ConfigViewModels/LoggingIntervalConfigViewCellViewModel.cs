/*
 * Lets the user choose the device's logging interval, held in the TimeSpan device property named
 * by the first entry of the config's "PropertyName" list. The options come from the config's
 * "SingleIntervalOptions" entries, and an entry with value 0 stands for a custom interval. Picking
 * an option, or a custom time through TimeUpdated, sets TimeInterval and calls SaveProperty.
 * SaveProperty validates, writes only a changed value, records an analytics event and publishes a
 * DeviceConfigurationValuesUpdatedMessage. UpdateStateEventStatus messages disable or re-enable
 * every option, and changes to the upload flag rebuild the option list. Takedown removes both
 * subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using LightInject;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Networking;
using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using NordeTor.UI.Models;
using NordeTor.UI.Models.Database;
using NordeTor.UI.Models.Options;
using NordeTor.UI.Resources;
using NordeTor.UI.Services.AnalyticsService;
using NordeTor.UI.Services.DatabaseService;
using NordeTor.UI.Utilities;
using LorraVex;
using LorraVex.Common;
using LorraVex.Devices.Properties;
using LorraVex.Utilities;

namespace NordeTor.UI.ViewModels.ConfigViewModels
{
	public class LoggingIntervalConfigViewCellViewModel : ConfigViewCellViewModel
	{
		/// <summary>
		/// Resolved from the container in the constructor; SaveProperty checks it for null before
		/// recording.
		/// </summary>
		private readonly AnalyticsDispatcher _analyticsDispatcher;
		private TimeSpan _maxTime;
		public ICommand ItemSelectedCommand { get; set; }
		public TimeSpan MaximumTime
		{
			get
			{
				return _maxTime;
			}
			set
			{
				SetProperty(ref _maxTime, value);
			}
		}

		private bool _isStateEventSelected;

		public bool IsStateEventSelected
		{
			get
			{
				return _isStateEventSelected;
			}
			set
			{
				SetProperty(ref _isStateEventSelected, value);
			}
		}

		/// <summary>
		/// Lower bound for the time picker, taken from config "Min" in seconds only when
		/// "IsRequired" is true, otherwise one second.
		/// </summary>
		private  TimeSpan _minTime;
		private readonly string propertyName;

		public TimeSpan MinimumTime
		{
			get
			{
				return _minTime;
			}
			set
			{
				SetProperty(ref _minTime, value);
			}
		}
		
		private bool isCustomizeSelected;

		public bool IsCustomizeSelected
		{
			get
			{
				return isCustomizeSelected;
			}
			set
			{
				SetProperty(ref isCustomizeSelected, value);
			}
		}

		private bool isCustomizeEnabled = true;

		public bool IsCustomizeEnabled
		{
			get
			{
				return isCustomizeEnabled;
			}
			set
			{
				SetProperty(ref isCustomizeEnabled, value);
			}
		}
		
		private TimeSpan _timeInterval;

		public TimeSpan TimeInterval
		{
			get
			{
				return _timeInterval;
			}
			set
			{
				SetProperty(ref _timeInterval, value);
			}
		}

		private ObservableCollection<IOptionItem> _options;

		public ObservableCollection<IOptionItem> Options
		{
			get
			{
				return _options;
			}
			set
			{
				SetProperty(ref _options, value);
			}
		}

		public LoggingIntervalConfigViewCellViewModel(Dictionary<string, object> config, List<IDeviceProperty> deviceProperties)
			: base(config, deviceProperties)
		{
			MaximumTime = new TimeSpan(18, 00, 0);
			// Min must parse as an int and IsRequired must be true: Min "60" with IsRequired true
			// gives 00:01:00, while Min "60" with IsRequired false falls back to one second.
			if (Config.ContainsKey("Min") && Int32.TryParse(Config["Min"].ToString(), out var min) && Config.ContainsKey("IsRequired") && (bool)Config["IsRequired"])
			{
				MinimumTime = TimeSpan.FromSeconds(min);
			}
			else
			{
				MinimumTime = TimeSpan.FromSeconds(1);
			}
				
			_analyticsDispatcher = Bootstrapper.Container.GetInstance<AnalyticsDispatcher>();
			// Config must hold a non-empty list under "PropertyName", because First throws on an
			// empty one.
			propertyName = ((List<object>)Config["PropertyName"]).First().ToString();
			ItemSelectedCommand = new Command<IOptionItem>(OptionSelected);
			// Must run before the options are built, because each option's check mark is set by
			// comparing its value with TimeInterval.
			SetDefaultValues();
			// Not awaited, so when a data plan lookup is needed, Options may be assigned after the
			// constructor returns.
			GetSingleIntervalOptions(config);
			Messenger.Current.Subscribe<UpdateStateEventStatus>(OnUpdateStateEventStatus);
			NotifyUIForUpdate();
		}

		private void OnUpdateStateEventStatus(UpdateStateEventStatus msg)
		{
			// While a state event is selected, every option and the customize entry are disabled,
			// and TimeInterval is re-read from the device. The option matching it gets the check
			// mark. With a device interval of 300 s and options 60, 300 and 0, the 300 option is
			// checked and customize is not.
			if (msg.IsStateEventSelected && Options != null)
			{
				IsCustomizeEnabled = false;
				var isCheckVisible = false;
				TimeInterval = ((IDeviceProperty<TimeSpan>)GalraLio.Session.ConnectedDevice.Device[propertyName]).Value;
				foreach (var option in Options)
				{
					option.OptionEnabled = false;
					option.IsCheckVisible = false;
					if ((double)option.Value == TimeInterval.TotalSeconds)
					{
						option.IsCheckVisible = true;
						isCheckVisible = true;
						IsCustomizeSelected = false;
					}
					// The value-0 option is marked as customize only when no option before it in
					// the list matched the interval.
					if((double)option.Value == 0 && !isCheckVisible) //Customize radio
					{
						option.IsCheckVisible = true;
						IsCustomizeSelected = true;
					}
				}
				// The summary is blank while a state event governs logging.
				ConfigurationValue = string.Empty;
			}
			else if (Options != null)
			{
				IsCustomizeEnabled = true;
				foreach (var option in Options)
				{					
					option.OptionEnabled = true;
				}
				// Re-enables every option and rebuilds the summary from the current TimeInterval
				// without reading the device again.
				ConfigurationValue = AppUtilities.ConstructSingleIntervalConfigValueString(TimeInterval);
			}

			IsStateEventSelected = msg.IsStateEventSelected;
		}

		public override void Takedown()
		{
			base.Takedown();
			// The null-conditional lets Takedown run after the device has disconnected.
			GalraLio.Session.ConnectedDevice?.Device.Properties.IsUploadDataEnabled?.Unsubscribe(HandleIsUploadEnabledChanged);
			Messenger.Current.Unsubscribe<UpdateStateEventStatus>(OnUpdateStateEventStatus);
		}
		
		internal void TimeUpdated(TimeSpan e)
		{
			// Builds the summary from the bound TimeInterval rather than from the argument.
			ConfigurationValue = AppUtilities.ConstructSingleIntervalConfigValueString(TimeInterval);
			SaveProperty();
		}

		public override void SetDefaultValues()
		{
			base.SetDefaultValues();
			var device = GalraLio.Session.ConnectedDevice.Device;			
			TimeInterval = ((IDeviceProperty<TimeSpan>)device[propertyName]).Value;
			if (!IsStateEventSelected)
			{
				ConfigurationValue = AppUtilities.ConstructSingleIntervalConfigValueString(TimeInterval);
			}
			else
			{
				ConfigurationValue = null;
			}
			// SetDefaultValues runs again on every refresh, so any earlier subscription is removed
			// before subscribing again, leaving a single one for Takedown to remove.
			GalraLio.Session.ConnectedDevice.Device.Properties.IsUploadDataEnabled?.Unsubscribe(HandleIsUploadEnabledChanged);
			GalraLio.Session.ConnectedDevice.Device.Properties.IsUploadDataEnabled?.Subscribe(HandleIsUploadEnabledChanged);
		}
		
		/// <summary>
		/// Replaces the whole Options collection rather than editing its items; as in the
		/// constructor, the rebuild is not awaited.
		/// </summary>
		private void HandleIsUploadEnabledChanged(DevicePropertyChangedMessage<bool> obj)
		{
			//Update the enable state of the single interval options
			GetSingleIntervalOptions(Config);
		}
		
		public override void SaveProperty()
		{
			try
			{
				if (Validate())
				{
					var device = GalraLio.Session.ConnectedDevice.Device;

					// Writing only a different value means reselecting the current interval
					// records no event and publishes nothing.
					if (!((IDeviceProperty<TimeSpan>)device[propertyName]).Value.Equals(TimeInterval))
					{
						((IDeviceProperty<TimeSpan>)device[propertyName]).Value = TimeInterval;

						// Called with no message, so SetDefaultValues re-reads the device and
						// refreshes the summary.
						UpdateValues();

						_analyticsDispatcher?.RecordEvent("Logging_Interval", new Dictionary<string, string>() { { "Scene", "Config" } });

						DeviceConfigurationValuesUpdatedMessage message = new DeviceConfigurationValuesUpdatedMessage("LoggingInterval");
						GalraLio.AppMessenger.Publish(message);
					}
				}
			}
			catch (Exception ex)
			{
				// Failures are logged with their stack trace and not rethrown.
				ApplicationLogger._LogError(this, "Error saving property: " + ex.StackTrace);
			}
		}

		public override bool Validate()
		{
			IsError = false;
			IsWarning = false;
			Warning = "";

			// Anything under one second is an error whatever the config says.
			if (TimeInterval.TotalSeconds < 1)
			{
				IsError = true;
			}
			else if (Config.ContainsKey("Min"))
			{
				// Min is in seconds. With Min 60 and an interval of 30 s, IsRequired true gives an
				// error that blocks the save, while false gives only a warning and the save goes
				// ahead.
				if (TimeInterval.TotalSeconds < int.Parse(Config["Min"].ToString()))
				{
					if (Config.ContainsKey("IsRequired") && (bool)Config["IsRequired"])
					{
						IsError = true;
						Error = String.Format(ResourceLoader.GetResource(Config["WarningInfo"].ToString(), null), Config["Min"]);
					}
					else
					{
						IsWarning = true;
						Warning = ResourceLoader.GetResource(Config["WarningInfo"].ToString(), null);
					}
				}
			}

			NotifyUIForUpdate();
			CompareErrorStateAndPublishMessage();
			return !IsError;
		}

		public override void UpdateValues(DeviceConfigurationValuesUpdatedMessage message = null)
		{
			if (UniqueStr != GalraLio.Session.ConnectedDevice.Device.Properties.ModelNumber.Value + "-" + GalraLio.Session.ConnectedDevice.Device.Properties.SerialNumber.Value)
			{
				return;
			}
			// Only keyless messages, or the keys "LoggingMode.AlarmMode" and
			// "StopType.MemoryOption", cause a reload.
			if (message != null && !NeedsUpdate(message.KeyChanged))
			{
				return;
			}
			SetDefaultValues();
		}

		private void OptionSelected(IOptionItem selectedItem)
		{
			// Value 0 only flags customize mode and leaves TimeInterval as it was, so the
			// following save writes nothing new.
			if ((double)selectedItem.Value == 0)
			{
				IsCustomizeSelected = true;
			}
			else
			{
				if (IsCustomizeSelected)
				{
					IsCustomizeSelected = false;
				}

				TimeInterval = TimeSpan.FromSeconds((double)selectedItem.Value);
			}
			
			SaveProperty();
		}
		
		private async Task GetSingleIntervalOptions(Dictionary<string, object> config)
		{
			var options = new ObservableCollection<IOptionItem>();
			
			var isUploadDataEnabled = GalraLio.Session.ConnectedDevice.Device.Properties.IsUploadDataEnabled?.Value;
			
			object listOption = config["SingleIntervalOptions"];

			bool isRadioChecked = false;
			DataPlanDetailModel dataPlanDetailModel = null;
			
			// The data plan is fetched only for NorsaFen.IsNghlUser and for models that are not
			// USB loggers; the organisation id is 0 when no organisation matches the current name.
			if (NorsaFen.IsNghlUser && !UtilityMethods.IsUSBLogger(GalraLio.Session.ConnectedDevice.Device.Properties.ModelNumber.Value))
			{
				IUserOrganizationsService userOrganizationsService = Bootstrapper.Container.GetInstance<IUserOrganizationsService>();
				dataPlanDetailModel = await userOrganizationsService.GetDeviceDataPlan(GalraLio.Session.ConnectedDevice.SerialNumber, GalraLio.Session.CurrentNghlUser.Organizations.FirstOrDefault(x => x.Name == SecureStorageUtility.NghlCurrentOrg)?.ID ?? 0);
			}
			
			foreach (object op in (List<object>)listOption)
			{
				var nameFromConfig = (string)((Dictionary<string, object>)op)["Name"];
				string optionString = ResourceLoader.GetResource(nameFromConfig);
				var devOnly = ((Dictionary<string, object>)op).TryGetValue("DevelopmentOption", out var value) && (bool)value;
				bool isCheckVisible = false;
				// Values are seconds, parsed from whatever object the config holds; text that is
				// not a number throws.
				var valueInSecond = Double.Parse(((Dictionary<string, object>)op)["Value"].ToString());
				
				
				if ((double)valueInSecond == TimeInterval.TotalSeconds)
				{
					isCheckVisible = true;
					isRadioChecked = true;
				}
				if( valueInSecond == 0 && !isRadioChecked)
				{
					isCheckVisible = true;
					IsCustomizeSelected = true;
				}
				
				// Development options are listed only while the preference is on, though a hidden
				// option that matches the interval still counts as checked.
				if (!devOnly || IsDevelopmentOptionTurnedOn())
				{
					// Enabled when upload is off or unknown, when there is no plan, for customize,
					// or when the value is at least the plan's fastest interval in minutes times
					// 60. A 5-minute plan with upload on disables 60 s and allows 600 s.
					options.Add(new OptionItem() { IsCheckVisible = isCheckVisible, Option = optionString, OptionKey = nameFromConfig, Value = valueInSecond, OptionEnabled = (isUploadDataEnabled == null || isUploadDataEnabled == false || dataPlanDetailModel == null || valueInSecond == 0 || valueInSecond >= dataPlanDetailModel.FastestLoggingIntervalInMinutes * 60)}); // Disable the single interval if the data plan is more restrictive than the interval value
				}
			}

			Options = options;
		}
    
    private bool IsDevelopmentOptionTurnedOn()
    {
      return Preferences.ShowDevelopmentConfigurationOptions;
    }
		
		private bool NeedsUpdate(string keyChanged)
		{
			// A null or empty key means an unkeyed refresh, which always reloads.
			if (string.IsNullOrEmpty(keyChanged))
			{
				return true;
			}
			if (keyChanged.Equals("LoggingMode.AlarmMode"))
			{
				return true;
			}
			if (keyChanged.Equals("StopType.MemoryOption"))
			{
				return true;
			}
			return false;
		}
	}
}
