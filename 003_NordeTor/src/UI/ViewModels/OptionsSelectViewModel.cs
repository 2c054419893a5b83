/*
 * Shows one device setting as a list of checkable options and writes the user's choice back to the
 * connected device. The constructor reads flags from the config dictionary, wires the three
 * commands, builds the options and derives the displayed ConfigurationValue. Selecting, adding or
 * deleting an option each end in SaveProperty, which writes the checked option according to
 * _propertyName and then refreshes the display through UpdateValues. UpdateValues does nothing
 * unless the cell's UniqueStr matches the connected device's model and serial, and for change
 * messages it asks NeedsUpdate. Group names are the one list loaded from, and saved to, the
 * device-group service rather than taken from config.
 */
using LightInject;
using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using NordeTor.UI.Converters;
using NordeTor.UI.Controls;
using NordeTor.UI.MarkupExtensions;
using NordeTor.UI.Resources;
using NordeTor.UI.Models.Options;
using NordeTor.UI.Services.AnalyticsService;
using NordeTor.UI.Services.DatabaseService;
using NordeTor.UI.Utilities;
using LorraVex.Devices;
using LorraVex.Devices.Configuration;
using LorraVex.Sensors;
using LorraVex.Utilities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using LorraVex.Devices.Properties;

namespace NordeTor.UI.ViewModels
{
    public class OptionsSelectViewModel : ConfigViewCellViewModel
    {
        /// <summary>
        /// Both services are resolved from the container once per instance, by field initializers
        /// that run before any constructor code.
        /// </summary>
        private readonly AnalyticsDispatcher _analyticsDispatcher = Bootstrapper.Container.GetInstance<AnalyticsDispatcher>();

        private readonly IDeviceGroupsService _deviceGroupService = Bootstrapper.Container.GetInstance<IDeviceGroupsService>();

        /// <summary>
        /// Set once in the constructor; every method branches on it, with "GroupName" and
        /// "StopType.ButtonOption" handled specially and any other name treated as a plain value
        /// list.
        /// </summary>
        private readonly string _propertyName;

        string _newValueText;

        bool _isNewEntryAllowed;

        bool _isMultiSelectAllowed;

        bool _isEditable;

        /// <summary>
        /// NeedsUpdate reads this field directly, bypassing the Options property.
        /// </summary>
        ObservableCollection<IOptionItem> _options;

        /// <summary>
        /// Get or set the new value text
        /// </summary>
        public string NewValueText
        {
            get
            {
                return _newValueText;
            }

            set
            {
                SetProperty(ref _newValueText, value);
            }
        }

        /// <summary>
        /// IsNewEntryAllowed property
        /// </summary>
        /// <value>The is new entry allowed.</value>
        public bool IsNewEntryAllowed
        {
            get
            {
                return _isNewEntryAllowed;
            }

            set
            {
                SetProperty(ref _isNewEntryAllowed, value);
            }
        }

        /// <summary>
        /// Is multi select allowed
        /// </summary>
        public bool IsMultiSelectAllowed
        {
            get => _isMultiSelectAllowed;
            set => SetProperty(ref _isMultiSelectAllowed, value);
        }

        /// <summary>
        /// Property to indicate if the item is editable
        /// </summary>

        public bool IsEditable
        {
            get
            {
                return _isEditable;
            }

            set { SetProperty(ref _isEditable, value); }
        }

        /// <summary>
        /// Defaults to true and changes only when the config contains an IsMandatory key.
        /// </summary>
        bool _isMandatory = true;
        public bool IsMandatory
        {
            get => _isMandatory;
            set => SetProperty(ref _isMandatory, value);
        }

        /// <summary>
        /// Get or set the options
        /// </summary>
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

        /// <summary>
        /// Item selected command
        /// </summary>
        /// <value>The item selected command.</value>
        public ICommand ItemSelectedCommand
        {
            get;
            set;
        }
        /// <summary>
        /// Item deleted command
        /// </summary>
        /// <value>The item deleted command.</value>
        public ICommand ItemDeletedCommand
        {
            get;
            set;
        }
        
        public ICommand AddCommand
        {
            get;
            set;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="config"></param>
        /// <param name="deviceProperties"></param>
        public OptionsSelectViewModel(Dictionary<string, object> config, List<IDeviceProperty> deviceProperties) : base(config, deviceProperties)
        {
            // PropertyName must be a List<object> and only its first element is used.
            // AllowNewEntries and AllowMultipleSelect are required keys, so a missing one throws,
            // while IsEditable and IsMandatory are optional.
            _propertyName = ((List<object>)config["PropertyName"]).First().ToString();
            IsNewEntryAllowed = (bool)config["AllowNewEntries"];

            if (config.Keys.Contains("IsEditable"))
            {
                IsEditable = (bool)config["IsEditable"];
            }
            if (config.Keys.Contains("IsMandatory"))
            {
                IsMandatory = (bool)config["IsMandatory"];
            }
            IsMultiSelectAllowed = (bool)config["AllowMultipleSelect"];

            // A single-select list marks each config-built option as exclusive, so checking one
            // option is meant to clear the others.
            bool isExclusive = !IsMultiSelectAllowed;

            ItemDeletedCommand = new AsyncCommand<IOptionItem>(ItemDeleted);
            ItemSelectedCommand = new AsyncCommand<IOptionItem>(OptionSelected);
            AddCommand = new AsyncCommand<string>(OptionAdded);
            // Options must be built before SetDefaultValues, because SetValuesFromUI reads
            // Options, including Options[0] for the stop-type list.
            ConstructOptions(config, isExclusive);

            SetDefaultValues();

        }

        /// <summary>
        /// Runs the base defaults first, then derives ConfigurationValue from whichever options are
        /// currently checked.
        /// </summary>
        public override void SetDefaultValues()
        {
            base.SetDefaultValues();
            SetValuesFromUI();
        }

        /// <summary>
        /// Validate always returns true, so the write always happens. UpdateValues and
        /// NotifyUIForUpdate sit outside that block and would still run if validation ever failed.
        /// </summary>
        public override void SaveProperty()
        {
            if (Validate()) // is valid
            {
                IDevice device = GalraLio.Session.ConnectedDevice.Device;

                // The group name is the first checked option's value. With nothing checked
                // it is set to an empty string.
                if (_propertyName == "GroupName")
                {
                    if (Options.Any(x => x.IsCheckVisible))
                    {
                        device.Properties.GroupName.Value = Options.First(x => x.IsCheckVisible).Value.ToString();
                    }
                    else
                    {
                        device.Properties.GroupName.Value = string.Empty;
                    }
                }
                else if (_propertyName == "StopType.ButtonOption")
                {
                    // The first option always drives StopOnButtonPush and the second drives
                    // RestartOnButtonPush, so the order of the config list matters.
                    if (Options.Any())
                    {
                        device.Properties.StopOnButtonPush.Value = Options[0].IsCheckVisible;
                    }
                    if (Options.Count > 1)
                    {
                        device.Properties.RestartOnButtonPush.Value = Options[1].IsCheckVisible;
                    }
                }
                else if (Options.Any(o => o.IsCheckVisible))
                {
                    var deviceProperty = device[_propertyName];

                    switch (deviceProperty.PropertyValueType)
                    {
                        case PropertyValueType.SByte:
                            ((IDeviceProperty<sbyte>)deviceProperty).Value = sbyte.Parse(Options.First(s => s.IsCheckVisible).Value.ToString());
                            break;
                        case PropertyValueType.Byte:
                            ((IDeviceProperty<byte>)deviceProperty).Value = byte.Parse(Options.First(s => s.IsCheckVisible).Value.ToString());
                            break;
                        case PropertyValueType.Int32:
                            ((IDeviceProperty<int>)deviceProperty).Value = int.Parse(Options.First(s => s.IsCheckVisible).Value.ToString());
                            break;
                        case PropertyValueType.Enum:
                            // SetPropertyValue handles only SoilType, so with any other enum
                            // property name this call leaves the device unchanged.
                            SetPropertyValue(device, _propertyName, Options.First(s => s.IsCheckVisible).Value.ToString());
                            break;
                    }
                }

                if (_propertyName.Equals("PowerSavingMode"))
                {
                    RecordEvent("Water_Detect_Power_Save");
                }

                if (_propertyName == "SoilType")
                {
                    // First throws here if no soil option is checked, so this relies on the soil
                    // list always having one checked entry.
                    GalraLio.AppMessenger.Publish(new DeviceConfigurationValuesUpdatedMessage(_propertyName, Options.First(s => s.IsCheckVisible).Value.ToString()));
                }
            }

            UpdateValues();

            NotifyUIForUpdate();
        }

        public override bool Validate()
        {
            return true;
        }

        /// <summary>
        /// The guard compares against "model-serial", for example "M1-123", so a cell built for
        /// another device ignores updates. A null message, as passed from SaveProperty, skips
        /// NeedsUpdate and always refreshes.
        /// </summary>
        public override void UpdateValues(DeviceConfigurationValuesUpdatedMessage message = null)
        {
            if (UniqueStr != $"{GalraLio.Session.ConnectedDevice.Device.Properties.ModelNumber.Value}-{GalraLio.Session.ConnectedDevice.Device.Properties.SerialNumber.Value}")
                return;
            
            if(message != null)
            {
                if (!NeedsUpdate(message.KeyChanged)) { return; }
            }

            SetValuesFromUI();
        }

        /// <summary>
        /// Deletes the group
        /// </summary>
        /// <param name="obj">An Option object.</param>
        private async Task ItemDeleted(IOptionItem obj)
        {
            string deviceSerialNumber = GalraLio.Session.ConnectedDevice.Device.Properties.SerialNumber.Value;
            bool? success = await _deviceGroupService.DeleteDeviceGroupAsync((string)obj.Value, deviceSerialNumber);

            if (success != null && (bool)success)
            {
                Options.Remove(obj);
                SaveProperty();
            }
            else
            {
                await DialogService.ShowMessage(AppResources.DeleteGroupHeader, AppResources.DeleteGroupMessage, "", AppResources.ButtonNameOk);
            }

        }

        /// <summary>
        /// Adds group to list and saves lists.
        /// </summary>
        /// <param name="obj">The group name entered.</param>
        private async Task OptionAdded(string obj)
        {
            if(Options == null)
            {
                Options = new ObservableCollection<IOptionItem>();
            }
            var newGroupName = obj;
            if(newGroupName == null)
                return;


            newGroupName = newGroupName.Trim();

            var duplicate = Options.Select(s => s.Value).Contains(newGroupName);
            if (newGroupName.Length == 0 || duplicate)
            {
                await DialogService.ShowMessage(AppResources.TitleDuplicateGroupName, AppResources.MessageDuplicateGroupName, string.Empty, AppResources.ButtonOK);
                return;
            }

            // Every existing option is unchecked first, so SaveProperty finds the new group as the
            // first checked option and stores it on the device. Only then is the group added to
            // the service and the entry box cleared.
            Options.ForEach(s => s.IsCheckVisible = false);
            Options.Add(new OptionItem
            {
                IsCheckVisible = true,
                Option = newGroupName,
                OptionKey = newGroupName,
                Value = newGroupName,
                AllowsContextActions = true
            });
        
            SaveProperty();

            await _deviceGroupService.AddOrUpdateGroupAsync(newGroupName);
            NewValueText = string.Empty;

            RecordEvent("Created_Group");
        }

        /// <summary>
        /// For the stop-type list, the second option (restart) cannot stay checked without the
        /// first. If both are checked and the first is unchecked, the second is cleared too. If the
        /// second is checked while the first is off, the first is checked as well. SaveProperty
        /// then recomputes ConfigurationValue from the final state.
        /// </summary>
        private async Task OptionSelected(IOptionItem currentItem)
        {
            if (_propertyName == "StopType.ButtonOption")
            {
                RecordEvent("Start_Option");

                ConfigurationValue = "";
                if (Options[0].IsCheckVisible)
                {
                    ConfigurationValue = Options[0].Option;
                }
                if (Options.Count > 1)
                {
                    // if check1 was unchecked and check2 was the one unchecked then we still need to check check1
                    if (currentItem == Options[0] && !Options[0].IsCheckVisible && Options[1].IsCheckVisible)
                    {
                        Options[1].IsCheckVisible = false;
                    }
                    else if (currentItem == Options[1] && !Options[0].IsCheckVisible && Options[1].IsCheckVisible)
                    {
                        Options[0].IsCheckVisible = true;
                    }
                    if (Options[1].IsCheckVisible)
                    {
                        ConfigurationValue = Options[0].Option + ", " + Options[1].Option;
                    }
                }
            }
            else if (_propertyName == "PowerSavingMode")
            {
                // The checked option's Value must be a string holding an sbyte. The value 1 shows
                // a warning before the setting is saved.
                sbyte powerSavingModeid = sbyte.Parse((string)Options.First(o => o.IsCheckVisible).Value);
                if (powerSavingModeid == 1)
                {
                    await DialogService.ShowMessage(ConfigurationName, AppResources.WarningPowerSavingModeOn, string.Empty, AppResources.ButtonOK);
                }

            }

            SaveProperty();
        }

        /// <summary>
        /// The options are built into a local collection and assigned once at the end, so the bound
        /// list is replaced in a single change.
        /// </summary>
        void ConstructOptions(Dictionary<string, object> config, bool isExclusive)
        {

            IDevice device = GalraLio.Session.ConnectedDevice.Device;
            ObservableCollection<IOptionItem> options = new ObservableCollection<IOptionItem>();

            // A stored SoilType of No is changed on the device to Mineral before the list is
            // built.
            if (_propertyName == "SoilType" && device.Properties.SoilType.Value == SoilType.No)
                device.Properties.SoilType.Value = SoilType.Mineral; 

            if (_propertyName == "GroupName")
            {
                // The "None" entry has an empty Value and no context actions, so it cannot be
                // deleted like a real group.
                ConfigurationValue = DeviceProperties.Count > 0 ? DeviceProperties[0].ToString() : string.Empty;
                options.Add(new OptionItem
                {
                    IsCheckVisible = false,
                    Option = AppResources.LabelNone,
                    OptionKey = "LabelNone",
                    Value = "",
                    IsExclusive = true,
                    AllowsContextActions = false
                });

                var groupNames = new List<string>();
                // The service call runs on the thread pool and the caller blocks until it
                // finishes, so the groups exist before the constructor returns. A failure would
                // surface from Wait as an AggregateException.
                Task.Run(async () =>
                {
                    groupNames = await _deviceGroupService.GetAllDeviceGroupsAsync();
                }).Wait();

                foreach (var groupName in groupNames)
                {
                    // Blank names are skipped. A group is checked when it equals the device's
                    // current group name.
                    if (!string.IsNullOrWhiteSpace(groupName))
                    {
                        options.Add(new OptionItem
                        {
                            IsCheckVisible = device.Properties.GroupName.Value == (groupName),
                            OptionKey = groupName,
                            Option = groupName,
                            Value = groupName,
                            AllowsContextActions = true
                        });
                    }
                }
            }
            else if (_propertyName == "StopType.ButtonOption")
            {
                // j tracks position. Index 0 reads StopOnButtonPush, and every later index reads
                // RestartOnButtonPush.
                int j = 0;
                foreach (Dictionary<string, object> optionsConfig in (List<object>)config[_propertyName])
                {
                    var optionKeyResourceName = optionsConfig["Name"] as string;
                    var optionName = ResourceLoader.GetResource(optionKeyResourceName);
                    string optionValue = optionsConfig["Value"].ToString();

                    options.Add(new OptionItem
                    {
                        IsCheckVisible = j == 0 ? device.Properties.StopOnButtonPush.Value : device.Properties.RestartOnButtonPush.Value,
                        Option = optionName,
                        OptionKey = optionKeyResourceName,
                        IsExclusive = isExclusive,
                        Value = optionValue
                    });
                    j++;
                }
            }
            else
            {
                // Each config entry is a dictionary with a resource key under "Name" and a value
                // under "Value". An option is checked when the first device property's text equals
                // that value, so a property value of 2 checks the option whose value is "2".
                // DeviceProperties must not be empty here.
                foreach (Dictionary<string, object> optionsConfig in (List<object>)config[_propertyName])
                {
                    var optionKeyResourceName = optionsConfig["Name"] as string;
                    var optionName = ResourceLoader.GetResource(optionKeyResourceName);
                    string optionValue = optionsConfig["Value"].ToString();

                    options.Add(new OptionItem
                    {
                        IsCheckVisible = DeviceProperties[0].ToString() == optionValue, 
                        Option = optionName,
                        OptionKey = optionKeyResourceName,
                        IsExclusive = isExclusive,
                        Value = optionValue
                    });
                }
            }
            Options = options;
        }

        /// <summary>
        /// A null or empty key always refreshes. IsGatewayLogger matters only for PowerSavingMode,
        /// and LoggingMode only for MaintainVisualAlarm. Every other key, including IsGatewayLogger
        /// for other properties, returns false.
        /// </summary>
        private bool NeedsUpdate(string keyChanged)
        {
            if (string.IsNullOrEmpty(keyChanged))
            { return true; }

            if (keyChanged.Equals("IsGatewayLogger") && _propertyName.Equals("PowerSavingMode"))
            {
                bool isGatewayLogger = 
                    Convert.ToBoolean(GalraLio.Session.ConnectedDevice.Device["IsGatewayLogger"].ToString());

                // A gateway logger locks this control, and a non-gateway logger unlocks it.
                IsControlEnableForEditing = IsEnabled = !isGatewayLogger;

                if (isGatewayLogger)
                {
                    _options.ForEach(o => o.IsCheckVisible = false);
                    // Each Value is parsed as int until one equals 0, so the list must contain an
                    // option with value 0. That option is forced on and written to the device as
                    // an int.
                    Options.First(o => int.Parse(o.Value.ToString()) == 0).IsCheckVisible = true;

                    ((IDeviceProperty<int>)GalraLio.Session.ConnectedDevice.Device[_propertyName]).Value = int.Parse(Options.First(s => s.IsCheckVisible).Value.ToString());
                }

                return true;
            }
            else if (keyChanged == "LoggingMode")
            {
                if (_propertyName == "MaintainVisualAlarm")
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The SoilType text is converted to the enum and written to the device. For new soil
        /// moisture loggers with any type other than NoPlot, the SoilMoistureRes3 channel is made
        /// dependent on one other channel: the one whose sensor type number is 62 for Mineral and
        /// 63 otherwise. Each First throws if its channel is missing.
        /// </summary>
        private void SetPropertyValue(IDevice device, string propertyName, string selectedOption)
        {
            if (propertyName == "SoilType")
            {
                var soilType = EnumHelper.ToEnum<SoilType>(selectedOption);
                ((IDeviceProperty<SoilType>)device[propertyName]).Value = soilType;

                if (soilType != SoilType.NoPlot && device.Properties.ModelNumber.Value.IsNewSoilMoistureLogger())
                {
                    var resInput1 = device.Properties.Channels
                        .First(x =>
                            (int)x.Value.SensorSpec.SensorType ==
                            (soilType == SoilType.Mineral 
                                ? 62
                                : 63)
                        ).Value;

                    (device.Properties.Channels.First(x =>
                        x.Value.SensorSpec.SensorType == SensorType.SoilMoistureRes3).Value as Channel).DependentOn = new int[] { resInput1.ChannelId };
                }
            }
        }

        /// <summary>
        /// For the stop-type list the text is "", the first option's name, or both names joined, so
        /// with options A and B checked it reads "A, B". For other lists it is the first checked
        /// option's name, and it is left unchanged when nothing is checked.
        /// </summary>
        private void SetValuesFromUI()
        {
            var device = GalraLio.Session.ConnectedDevice.Device;
            if (_propertyName == "StopType.ButtonOption")
            {
                ConfigurationValue = "";
                if (Options[0].IsCheckVisible)
                {
                    ConfigurationValue = Options[0].Option;
                }
                if (Options.Count > 1 && Options[1].IsCheckVisible)
                {
                    ConfigurationValue = Options[0].Option + ", " + Options[1].Option;
                }
            }
            else
            {
                if (Options.Any(x => x.IsCheckVisible))
                {
                    ConfigurationValue = Options.First(x => x.IsCheckVisible).Option;
                }

                // MaintainVisualAlarm can be edited only while the device's logging mode is Burst,
                // and is locked in every other mode.
                if (_propertyName == "MaintainVisualAlarm")
                {
                    if (device.Properties.LoggingMode.Value == LoggingMode.Burst) //burst mode only can be set
                    {
                        IsControlEnableForEditing = IsEnabled = true;
                    }
                    else
                    {
                        IsControlEnableForEditing = IsEnabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Every event is tagged with Scene set to Config. The null-conditional call skips
        /// recording when no dispatcher was resolved.
        /// </summary>
        private void RecordEvent(string eventName)
        {
            var eventInfo = new Dictionary<string, string>
            {
                { "Scene", "Config" }
            };

            _analyticsDispatcher?.RecordEvent(eventName, eventInfo);
        }
    }
}
