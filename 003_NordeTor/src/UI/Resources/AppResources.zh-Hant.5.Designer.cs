namespace NordeTor.UI.Resources;

public partial class AppResources_zh_Hant
{

    /// <summary>
    ///  Looks up a localized string similar to Internet connection is needed for activating data plan.
    /// </summary>
    public static string InternetNeededToActivateDataPlan
    {
        get
        {
            return ResourceManager.GetString("InternetNeededToActivateDataPlan", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Internet not connected.
    /// </summary>
    public static string InternetNotConnectedTitle
    {
        get
        {
            return ResourceManager.GetString("InternetNotConnectedTitle", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Invalid Gain.
    /// </summary>
    public static string InvalidGainPopupTitle
    {
        get
        {
            return ResourceManager.GetString("InvalidGainPopupTitle", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Invalid input. Please enter a valid number..
    /// </summary>
    public static string InvalidinputPleaseenteravalidnumber
    {
        get
        {
            return ResourceManager.GetString("InvalidinputPleaseenteravalidnumber", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Invalid files were detected during the migration:.
    /// </summary>
    public static string InvalidMigrationFilesMessage
    {
        get
        {
            return ResourceManager.GetString("InvalidMigrationFilesMessage", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Invalid Offset.
    /// </summary>
    public static string InvalidOffsetPopupTitle
    {
        get
        {
            return ResourceManager.GetString("InvalidOffsetPopupTitle", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Invalid Password. Must be 8 characters, ASCII only, and only contain 0-9, a-z, ! ? - . _ @.
    /// </summary>
    public static string InvalidPasswordError
    {
        get
        {
            return ResourceManager.GetString("InvalidPasswordError", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Invalid time ({0}) set in the logger.
    /// </summary>
    public static string InvalidTimeMessage
    {
        get
        {
            return ResourceManager.GetString("InvalidTimeMessage", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Jan.
    /// </summary>
    public static string JanuaryMonthLabel
    {
        get
        {
            return ResourceManager.GetString("JanuaryMonthLabel", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Jul.
    /// </summary>
    public static string JulyMonthLabel
    {
        get
        {
            return ResourceManager.GetString("JulyMonthLabel", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Jun.
    /// </summary>
    public static string JuneMonthLabel
    {
        get
        {
            return ResourceManager.GetString("JuneMonthLabel", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to kWh.
    /// </summary>
    public static string kWh
    {
        get
        {
            return ResourceManager.GetString("kWh", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to kWh Assistant.
    /// </summary>
    public static string KwhAssistant
    {
        get
        {
            return ResourceManager.GetString("KwhAssistant", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to kWh Assistant &apos;{0}&apos; has been applied to the sensors. Please verify that the sensors have the correct settings..
    /// </summary>
    public static string kWhAssistantAppliedMessage
    {
        get
        {
            return ResourceManager.GetString("kWhAssistantAppliedMessage", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Data Assistant Applied.
    /// </summary>
    public static string kWhDataAssistantAppliedTitle
    {
        get
        {
            return ResourceManager.GetString("kWhDataAssistantAppliedTitle", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to kWh/pulse.
    /// </summary>
    public static string kWhPulse
    {
        get
        {
            return ResourceManager.GetString("kWhPulse", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to kWh Scaling Assistant.
    /// </summary>
    public static string KwhScalingAssistant
    {
        get
        {
            return ResourceManager.GetString("KwhScalingAssistant", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Label.
    /// </summary>
    public static string Label
    {
        get
        {
            return ResourceManager.GetString("Label", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Awaiting new button start.
    /// </summary>
    public static string Label_AWAITING_BUTTON_RESTART
    {
        get
        {
            return ResourceManager.GetString("Label_AWAITING_BUTTON_RESTART", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Awaiting button start.
    /// </summary>
    public static string Label_AWAITING_BUTTON_START
    {
        get
        {
            return ResourceManager.GetString("Label_AWAITING_BUTTON_START", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Awaiting coupler start.
    /// </summary>
    public static string Label_AWAITING_COUPLER_START
    {
        get
        {
            return ResourceManager.GetString("Label_AWAITING_COUPLER_START", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Awaiting delayed start.
    /// </summary>
    public static string Label_AWAITING_DELAYED_START
    {
        get
        {
            return ResourceManager.GetString("Label_AWAITING_DELAYED_START", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Configured.
    /// </summary>
    public static string Label_CONFIGURED
    {
        get
        {
            return ResourceManager.GetString("Label_CONFIGURED", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Configured logging.
    /// </summary>
    public static string Label_CONFIGURED_LOGGING
    {
        get
        {
            return ResourceManager.GetString("Label_CONFIGURED_LOGGING", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Gateway not configured.
    /// </summary>
    public static string Label_GATEWAY_NOT_CONFIGURED
    {
        get
        {
            return ResourceManager.GetString("Label_GATEWAY_NOT_CONFIGURED", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Gateway running.
    /// </summary>
    public static string Label_GATEWAY_RUNNING
    {
        get
        {
            return ResourceManager.GetString("Label_GATEWAY_RUNNING", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Gateway stopped.
    /// </summary>
    public static string Label_GATEWAY_STOPPED
    {
        get
        {
            return ResourceManager.GetString("Label_GATEWAY_STOPPED", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Logging.
    /// </summary>
    public static string Label_LOGGING
    {
        get
        {
            return ResourceManager.GetString("Label_LOGGING", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Stopped.
    /// </summary>
    public static string Label_STOPPED
    {
        get
        {
            return ResourceManager.GetString("Label_STOPPED", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Stopped device power reset.
    /// </summary>
    public static string Label_STOPPED_POWER_RESET
    {
        get
        {
            return ResourceManager.GetString("Label_STOPPED_POWER_RESET", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Wiping.
    /// </summary>
    public static string Label_WIPING
    {
        get
        {
            return ResourceManager.GetString("Label_WIPING", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Label {0}.
    /// </summary>
    public static string Label0
    {
        get
        {
            return ResourceManager.GetString("Label0", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Label {0}, {1}.
    /// </summary>
    public static string Label1
    {
        get
        {
            return ResourceManager.GetString("Label1", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Above Off Tag.
    /// </summary>
    public static string LabelAboveOffTag
    {
        get
        {
            return ResourceManager.GetString("LabelAboveOffTag", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Above Tag.
    /// </summary>
    public static string LabelAboveTag
    {
        get
        {
            return ResourceManager.GetString("LabelAboveTag", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Above (Unavailable).
    /// </summary>
    public static string LabelAboveUnavailable
    {
        get
        {
            return ResourceManager.GetString("LabelAboveUnavailable", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Account.
    /// </summary>
    public static string LabelAccount
    {
        get
        {
            return ResourceManager.GetString("LabelAccount", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Add Configuration.
    /// </summary>
    public static string LabelAddConfiguration
    {
        get
        {
            return ResourceManager.GetString("LabelAddConfiguration", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Add Configuration Group.
    /// </summary>
    public static string LabelAddConfigurationGroup
    {
        get
        {
            return ResourceManager.GetString("LabelAddConfigurationGroup", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Address.
    /// </summary>
    public static string LabelAddress
    {
        get
        {
            return ResourceManager.GetString("LabelAddress", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to City.
    /// </summary>
    public static string LabelAddressCity
    {
        get
        {
            return ResourceManager.GetString("LabelAddressCity", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to City, State ZIP.
    /// </summary>
    public static string LabelAddressCityStateZIP
    {
        get
        {
            return ResourceManager.GetString("LabelAddressCityStateZIP", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Address 1.
    /// </summary>
    public static string LabelAddressLineOne
    {
        get
        {
            return ResourceManager.GetString("LabelAddressLineOne", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to ZIP Code.
    /// </summary>
    public static string LabelAddressPostalCode
    {
        get
        {
            return ResourceManager.GetString("LabelAddressPostalCode", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to State.
    /// </summary>
    public static string LabelAddressState
    {
        get
        {
            return ResourceManager.GetString("LabelAddressState", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Add Widgets.
    /// </summary>
    public static string LabelAddWidgets
    {
        get
        {
            return ResourceManager.GetString("LabelAddWidgets", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to After.
    /// </summary>
    public static string LabelAfter
    {
        get
        {
            return ResourceManager.GetString("LabelAfter", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Alarm Cleared.
    /// </summary>
    public static string LabelAlarmCleared
    {
        get
        {
            return ResourceManager.GetString("LabelAlarmCleared", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Alarm In Range.
    /// </summary>
    public static string LabelAlarmInRange
    {
        get
        {
            return ResourceManager.GetString("LabelAlarmInRange", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Alarm Out Of Range.
    /// </summary>
    public static string LabelAlarmOutOfRange
    {
        get
        {
            return ResourceManager.GetString("LabelAlarmOutOfRange", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Alarm Range.
    /// </summary>
    public static string LabelAlarmRange
    {
        get
        {
            return ResourceManager.GetString("LabelAlarmRange", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Alarm Settings.
    /// </summary>
    public static string LabelAlarmSettings
    {
        get
        {
            return ResourceManager.GetString("LabelAlarmSettings", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Alarm Tripped.
    /// </summary>
    public static string LabelAlarmTripped
    {
        get
        {
            return ResourceManager.GetString("LabelAlarmTripped", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to All.
    /// </summary>
    public static string LabelAll
    {
        get
        {
            return ResourceManager.GetString("LabelAll", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to All Mode.
    /// </summary>
    public static string LabelAllMode
    {
        get
        {
            return ResourceManager.GetString("LabelAllMode", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Allow Connect to NGHL Logger.
    /// </summary>
    public static string LabelAllowConnectToNghlLogger
    {
        get
        {
            return ResourceManager.GetString("LabelAllowConnectToNghlLogger", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Allow NGHL Login.
    /// </summary>
    public static string LabelAllowNghlLogin
    {
        get
        {
            return ResourceManager.GetString("LabelAllowNghlLogin", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Altitude.
    /// </summary>
    public static string LabelAltitude
    {
        get
        {
            return ResourceManager.GetString("LabelAltitude", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Altitude Compensation.
    /// </summary>
    public static string LabelAltitudeCompensation
    {
        get
        {
            return ResourceManager.GetString("LabelAltitudeCompensation", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Ambient.
    /// </summary>
    public static string LabelAmbient
    {
        get
        {
            return ResourceManager.GetString("LabelAmbient", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Auto.
    /// </summary>
    public static string LabelAuto
    {
        get
        {
            return ResourceManager.GetString("LabelAuto", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Automatic.
    /// </summary>
    public static string LabelAutomatic
    {
        get
        {
            return ResourceManager.GetString("LabelAutomatic", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Automatic And Manual.
    /// </summary>
    public static string LabelAutomaticAndManual
    {
        get
        {
            return ResourceManager.GetString("LabelAutomaticAndManual", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Average.
    /// </summary>
    public static string LabelAverage
    {
        get
        {
            return ResourceManager.GetString("LabelAverage", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Awaiting Delayed Start.
    /// </summary>
    public static string LabelAwaitingDelayedStart
    {
        get
        {
            return ResourceManager.GetString("LabelAwaitingDelayedStart", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Basic Configuration.
    /// </summary>
    public static string LabelBasicConfiguration
    {
        get
        {
            return ResourceManager.GetString("LabelBasicConfiguration", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Batch Size.
    /// </summary>
    public static string LabelBatchSize
    {
        get
        {
            return ResourceManager.GetString("LabelBatchSize", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Battery Available.
    /// </summary>
    public static string LabelBatteryAvailable
    {
        get
        {
            return ResourceManager.GetString("LabelBatteryAvailable", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Below Off Tag.
    /// </summary>
    public static string LabelBelowOffTag
    {
        get
        {
            return ResourceManager.GetString("LabelBelowOffTag", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Below Tag.
    /// </summary>
    public static string LabelBelowTag
    {
        get
        {
            return ResourceManager.GetString("LabelBelowTag", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Below (Unavailable).
    /// </summary>
    public static string LabelBelowUnavailable
    {
        get
        {
            return ResourceManager.GetString("LabelBelowUnavailable", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to BLE/ Desktop.
    /// </summary>
    public static string LabelBLEDesktop
    {
        get
        {
            return ResourceManager.GetString("LabelBLEDesktop", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Brackish Water.
    /// </summary>
    public static string LabelBrackishWater
    {
        get
        {
            return ResourceManager.GetString("LabelBrackishWater", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Burst Logging Interval.
    /// </summary>
    public static string LabelBurstLoggingInterval
    {
        get
        {
            return ResourceManager.GetString("LabelBurstLoggingInterval", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Burst Mode Enabled.
    /// </summary>
    public static string LabelBurstModeEnabled
    {
        get
        {
            return ResourceManager.GetString("LabelBurstModeEnabled", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Burst Range.
    /// </summary>
    public static string LabelBurstRange
    {
        get
        {
            return ResourceManager.GetString("LabelBurstRange", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Calibration.
    /// </summary>
    public static string LabelCALIBRATION
    {
        get
        {
            return ResourceManager.GetString("LabelCALIBRATION", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Calibration Mode.
    /// </summary>
    public static string LabelCALIBRATIONMODE
    {
        get
        {
            return ResourceManager.GetString("LabelCALIBRATIONMODE", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Calibration Point.
    /// </summary>
    public static string LabelCalibrationPoint
    {
        get
        {
            return ResourceManager.GetString("LabelCalibrationPoint", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Call.
    /// </summary>
    public static string LabelCall
    {
        get
        {
            return ResourceManager.GetString("LabelCall", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Call Number.
    /// </summary>
    public static string LabelCallNumber
    {
        get
        {
            return ResourceManager.GetString("LabelCallNumber", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Cellular APN.
    /// </summary>
    public static string LabelCellularAPN
    {
        get
        {
            return ResourceManager.GetString("LabelCellularAPN", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Cellular Password.
    /// </summary>
    public static string LabelCellularPassword
    {
        get
        {
            return ResourceManager.GetString("LabelCellularPassword", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Cellular Phone Number.
    /// </summary>
    public static string LabelCellularPhoneNumber
    {
        get
        {
            return ResourceManager.GetString("LabelCellularPhoneNumber", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Cellular Settings.
    /// </summary>
    public static string LabelCellularSetting
    {
        get
        {
            return ResourceManager.GetString("LabelCellularSetting", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Cellular User Name.
    /// </summary>
    public static string LabelCellularUserName
    {
        get
        {
            return ResourceManager.GetString("LabelCellularUserName", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Change VELRAVIK Cloud Host.
    /// </summary>
    public static string LabelChangeVELRAVIKCloudHost
    {
        get
        {
            return ResourceManager.GetString("LabelChangeVELRAVIKCloudHost", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Channels.
    /// </summary>
    public static string LabelChannels
    {
        get
        {
            return ResourceManager.GetString("LabelChannels", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Loading channels....
    /// </summary>
    public static string LabelChannelsLoading
    {
        get
        {
            return ResourceManager.GetString("LabelChannelsLoading", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Checked by.
    /// </summary>
    public static string LabelCheckedBy
    {
        get
        {
            return ResourceManager.GetString("LabelCheckedBy", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Commands.
    /// </summary>
    public static string LabelCommands
    {
        get
        {
            return ResourceManager.GetString("LabelCommands", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Compress Upload Data.
    /// </summary>
    public static string LabelCompressUploadData
    {
        get
        {
            return ResourceManager.GetString("LabelCompressUploadData", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Configured By.
    /// </summary>
    public static string LabelConfguredBy
    {
        get
        {
            return ResourceManager.GetString("LabelConfguredBy", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Configuration Lock.
    /// </summary>
    public static string LabelConfigurationLock
    {
        get
        {
            return ResourceManager.GetString("LabelConfigurationLock", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Configuration Password.
    /// </summary>
    public static string LabelConfigurationPassword
    {
        get
        {
            return ResourceManager.GetString("LabelConfigurationPassword", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Configured.
    /// </summary>
    public static string LabelConfigured
    {
        get
        {
            return ResourceManager.GetString("LabelConfigured", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Configured Awaiting Button Start.
    /// </summary>
    public static string LabelConfiguredAwaitingButtonStart
    {
        get
        {
            return ResourceManager.GetString("LabelConfiguredAwaitingButtonStart", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Configured Awaiting Delayed Start.
    /// </summary>
    public static string LabelConfiguredAwaitingDelayedStart
    {
        get
        {
            return ResourceManager.GetString("LabelConfiguredAwaitingDelayedStart", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Configured Logging.
    /// </summary>
    public static string LabelConfiguredLogging
    {
        get
        {
            return ResourceManager.GetString("LabelConfiguredLogging", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Configured Stopped.
    /// </summary>
    public static string LabelConfiguredStopped
    {
        get
        {
            return ResourceManager.GetString("LabelConfiguredStopped", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Configured Stopped Power Reset.
    /// </summary>
    public static string LabelConfiguredStoppedPowerReset
    {
        get
        {
            return ResourceManager.GetString("LabelConfiguredStoppedPowerReset", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Connected.
    /// </summary>
    public static string LabelConnected
    {
        get
        {
            return ResourceManager.GetString("LabelConnected", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Connect HL Account.
    /// </summary>
    public static string LabelConnectHLAccount
    {
        get
        {
            return ResourceManager.GetString("LabelConnectHLAccount", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Cons Samples.
    /// </summary>
    public static string LabelConsSamples
    {
        get
        {
            return ResourceManager.GetString("LabelConsSamples", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Contact Information.
    /// </summary>
    public static string LabelContactInformation
    {
        get
        {
            return ResourceManager.GetString("LabelContactInformation", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Created On.
    /// </summary>
    public static string LabelCreatedOn
    {
        get
        {
            return ResourceManager.GetString("LabelCreatedOn", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Create A New Group.
    /// </summary>
    public static string LabelCreateNewGroup
    {
        get
        {
            return ResourceManager.GetString("LabelCreateNewGroup", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Create A New HOBOlink Account.
    /// </summary>
    public static string LabelCreateNewHLAccount
    {
        get
        {
            return ResourceManager.GetString("LabelCreateNewHLAccount", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to CSV.
    /// </summary>
    public static string LabelCSV
    {
        get
        {
            return ResourceManager.GetString("LabelCSV", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Cum Samples.
    /// </summary>
    public static string LabelCumSamples
    {
        get
        {
            return ResourceManager.GetString("LabelCumSamples", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Current Network.
    /// </summary>
    public static string LabelCurrentNetwork
    {
        get
        {
            return ResourceManager.GetString("LabelCurrentNetwork", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Current Org.
    /// </summary>
    public static string LabelCurrentOrg
    {
        get
        {
            return ResourceManager.GetString("LabelCurrentOrg", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Current Processing File.
    /// </summary>
    public static string LabelCurrentProcessingFile
    {
        get
        {
            return ResourceManager.GetString("LabelCurrentProcessingFile", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Current Reading (at logging interval).
    /// </summary>
    public static string LabelCurrentReadingAtLoggingInterval
    {
        get
        {
            return ResourceManager.GetString("LabelCurrentReadingAtLoggingInterval", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Current Uploading File.
    /// </summary>
    public static string LabelCurrentUploadingFile
    {
        get
        {
            return ResourceManager.GetString("LabelCurrentUploadingFile", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Custom Range.
    /// </summary>
    public static string LabelCustomRange
    {
        get
        {
            return ResourceManager.GetString("LabelCustomRange", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Custom URL.
    /// </summary>
    public static string LabelCustomUrl
    {
        get
        {
            return ResourceManager.GetString("LabelCustomUrl", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to CX Mode.
    /// </summary>
    public static string LabelCxMode
    {
        get
        {
            return ResourceManager.GetString("LabelCxMode", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Daily.
    /// </summary>
    public static string LabelDaily
    {
        get
        {
            return ResourceManager.GetString("LabelDaily", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Daily Average.
    /// </summary>
    public static string LabelDailyAverage
    {
        get
        {
            return ResourceManager.GetString("LabelDailyAverage", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Daily Maximum.
    /// </summary>
    public static string LabelDailyMaximum
    {
        get
        {
            return ResourceManager.GetString("LabelDailyMaximum", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Daily Minimum.
    /// </summary>
    public static string LabelDailyMinimum
    {
        get
        {
            return ResourceManager.GetString("LabelDailyMinimum", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Dark mode.
    /// </summary>
    public static string LabelDarkMode
    {
        get
        {
            return ResourceManager.GetString("LabelDarkMode", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Day.
    /// </summary>
    public static string LabelDay
    {
        get
        {
            return ResourceManager.GetString("LabelDay", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Days.
    /// </summary>
    public static string LabelDays
    {
        get
        {
            return ResourceManager.GetString("LabelDays", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Default Config Time Zone.
    /// </summary>
    public static string LabelDefaultConfigTimeZone
    {
        get
        {
            return ResourceManager.GetString("LabelDefaultConfigTimeZone", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Default Export Format.
    /// </summary>
    public static string LabelDefaultExportFormat
    {
        get
        {
            return ResourceManager.GetString("LabelDefaultExportFormat", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Delete.
    /// </summary>
    public static string LabelDelete
    {
        get
        {
            return ResourceManager.GetString("LabelDelete", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Deployment info will be stored along with the log file..
    /// </summary>
    public static string LabelDeploymentInfoForUSB
    {
        get
        {
            return ResourceManager.GetString("LabelDeploymentInfoForUSB", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Deployment Information.
    /// </summary>
    public static string LabelDeploymentInformation
    {
        get
        {
            return ResourceManager.GetString("LabelDeploymentInformation", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Details.
    /// </summary>
    public static string LabelDetails
    {
        get
        {
            return ResourceManager.GetString("LabelDetails", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Development.
    /// </summary>
    public static string LabelDevelopment
    {
        get
        {
            return ResourceManager.GetString("LabelDevelopment", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Development ReleaseCandidate.
    /// </summary>
    public static string LabelDevelopmentReleaseCandidate
    {
        get
        {
            return ResourceManager.GetString("LabelDevelopmentReleaseCandidate", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Dev / QA.
    /// </summary>
    public static string LabelDevQA
    {
        get
        {
            return ResourceManager.GetString("LabelDevQA", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to DHCP.
    /// </summary>
    public static string LabelDHCP
    {
        get
        {
            return ResourceManager.GetString("LabelDHCP", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to DHCP Enabled.
    /// </summary>
    public static string LabelDHCPEnabled
    {
        get
        {
            return ResourceManager.GetString("LabelDHCPEnabled", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Disabled.
    /// </summary>
    public static string LabelDisabled
    {
        get
        {
            return ResourceManager.GetString("LabelDisabled", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Disable Logging.
    /// </summary>
    public static string LabelDisableLogging
    {
        get
        {
            return ResourceManager.GetString("LabelDisableLogging", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Disable Logging.
    ///
    ///Are You Sure?.
    /// </summary>
    public static string LabelDisableLoggingQuestion
    {
        get
        {
            return ResourceManager.GetString("LabelDisableLoggingQuestion", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to DNS Mask.
    /// </summary>
    public static string LabelDNSMask
    {
        get
        {
            return ResourceManager.GetString("LabelDNSMask", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to DNS Mask (optional).
    /// </summary>
    public static string LabelDnsMaskOptional
    {
        get
        {
            return ResourceManager.GetString("LabelDnsMaskOptional", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Don&apos;t have a coupon code? Click here..
    /// </summary>
    public static string LabelDonothaveCouponCode
    {
        get
        {
            return ResourceManager.GetString("LabelDonothaveCouponCode", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Download.
    /// </summary>
    public static string LabelDownload
    {
        get
        {
            return ResourceManager.GetString("LabelDownload", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Downloaded by.
    /// </summary>
    public static string LabelDownloadedBy
    {
        get
        {
            return ResourceManager.GetString("LabelDownloadedBy", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to The logger status light is flashing. Are you sure you want to stop the logger now?.
    /// </summary>
    public static string LabelDoYouWantStopPauseLoggerMessage
    {
        get
        {
            return ResourceManager.GetString("LabelDoYouWantStopPauseLoggerMessage", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Duration.
    /// </summary>
    public static string LabelDuration
    {
        get
        {
            return ResourceManager.GetString("LabelDuration", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Enable Altitude Compensation.
    /// </summary>
    public static string LabelEnableAltitudeCompensation
    {
        get
        {
            return ResourceManager.GetString("LabelEnableAltitudeCompensation", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Enable Analytics.
    /// </summary>
    public static string LabelEnableAnalytics
    {
        get
        {
            return ResourceManager.GetString("LabelEnableAnalytics", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Enabled.
    /// </summary>
    public static string LabelEnabled
    {
        get
        {
            return ResourceManager.GetString("LabelEnabled", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Enable Logging.
    /// </summary>
    public static string LabelEnableLogging
    {
        get
        {
            return ResourceManager.GetString("LabelEnableLogging", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Enable Logging.
    ///
    ///Are You Sure?.
    /// </summary>
    public static string LabelEnableLoggingQuestion
    {
        get
        {
            return ResourceManager.GetString("LabelEnableLoggingQuestion", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Error found in Logger Configuration.
    /// </summary>
    public static string LabelErrorFoundInLoggerConfiguration
    {
        get
        {
            return ResourceManager.GetString("LabelErrorFoundInLoggerConfiguration", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Error: Logger data was corrupt. Please download again..
    /// </summary>
    public static string LabelErrorLoggerDataCorrupt
    {
        get
        {
            return ResourceManager.GetString("LabelErrorLoggerDataCorrupt", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Error testing Ethernet connection.
    /// </summary>
    public static string LabelErrorTestingEthernetConnection
    {
        get
        {
            return ResourceManager.GetString("LabelErrorTestingEthernetConnection", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Error testing WiFi connection.
    /// </summary>
    public static string LabelErrorTestingWifiConnection
    {
        get
        {
            return ResourceManager.GetString("LabelErrorTestingWifiConnection", resourceCulture);
        }
    }

    /// <summary>
    ///  Looks up a localized string similar to Ethernet.
    /// </summary>
    public static string LabelEthernet
    {
        get
        {
            return ResourceManager.GetString("LabelEthernet", resourceCulture);
        }
    }

    public static string LabelEthernetConfigurationError
    {
        get
        {
            return ResourceManager.GetString("LabelEthernetConfigurationError", resourceCulture);
        }
    }

    public static string LabelEthernetConnectionNotReachable
    {
        get
        {
            return ResourceManager.GetString("LabelEthernetConnectionNotReachable", resourceCulture);
        }
    }

    public static string LabelEthernetSetting
    {
        get
        {
            return ResourceManager.GetString("LabelEthernetSetting", resourceCulture);
        }
    }

    public static string LabelEthernetSettingSavedErrorTestingEthernetConnection
    {
        get
        {
            return ResourceManager.GetString("LabelEthernetSettingSavedErrorTestingEthernetConnection", resourceCulture);
        }
    }

    public static string LabelEventChecked
    {
        get
        {
            return ResourceManager.GetString("LabelEventChecked", resourceCulture);
        }
    }

    public static string LabelEventConfigured
    {
        get
        {
            return ResourceManager.GetString("LabelEventConfigured", resourceCulture);
        }
    }

    public static string LabelEventDownloaded
    {
        get
        {
            return ResourceManager.GetString("LabelEventDownloaded", resourceCulture);
        }
    }

    public static string LabelEventsData
    {
        get
        {
            return ResourceManager.GetString("LabelEventsData", resourceCulture);
        }
    }

    public static string LabelEventStarted
    {
        get
        {
            return ResourceManager.GetString("LabelEventStarted", resourceCulture);
        }
    }

    public static string LabelFavorite
    {
        get
        {
            return ResourceManager.GetString("LabelFavorite", resourceCulture);
        }
    }

    public static string LabelFax
    {
        get
        {
            return ResourceManager.GetString("LabelFax", resourceCulture);
        }
    }

    public static string LabelFaxNumber
    {
        get
        {
            return ResourceManager.GetString("LabelFaxNumber", resourceCulture);
        }
    }

    public static string LabelFaxNumberInfo
    {
        get
        {
            return ResourceManager.GetString("LabelFaxNumberInfo", resourceCulture);
        }
    }

    public static string Labelfeet
    {
        get
        {
            return ResourceManager.GetString("Labelfeet", resourceCulture);
        }
    }

    public static string LabelFilterDuplicateData
    {
        get
        {
            return ResourceManager.GetString("LabelFilterDuplicateData", resourceCulture);
        }
    }

    public static string LabelFirmwareUpdatePending
    {
        get
        {
            return ResourceManager.GetString("LabelFirmwareUpdatePending", resourceCulture);
        }
    }

    public static string LabelFixed
    {
        get
        {
            return ResourceManager.GetString("LabelFixed", resourceCulture);
        }
    }

    public static string LabelFormat
    {
        get
        {
            return ResourceManager.GetString("LabelFormat", resourceCulture);
        }
    }

    public static string LabelFreshWater
    {
        get
        {
            return ResourceManager.GetString("LabelFreshWater", resourceCulture);
        }
    }

    public static string LabelFreshWaterAdjustedForTemp
    {
        get
        {
            return ResourceManager.GetString("LabelFreshWaterAdjustedForTemp", resourceCulture);
        }
    }

    public static string LabelFWUpdateAvailable
    {
        get
        {
            return ResourceManager.GetString("LabelFWUpdateAvailable", resourceCulture);
        }
    }

    public static string LabelGatewayAddress
    {
        get
        {
            return ResourceManager.GetString("LabelGatewayAddress", resourceCulture);
        }
    }

    public static string LabelGatewayInfo
    {
        get
        {
            return ResourceManager.GetString("LabelGatewayInfo", resourceCulture);
        }
    }

    public static string LabelGateways
    {
        get
        {
            return ResourceManager.GetString("LabelGateways", resourceCulture);
        }
    }

    public static string LabelGraph
    {
        get
        {
            return ResourceManager.GetString("LabelGraph", resourceCulture);
        }
    }

    public static string LabelGroupName
    {
        get
        {
            return ResourceManager.GetString("LabelGroupName", resourceCulture);
        }
    }

    public static string LabelHideCharacters
    {
        get
        {
            return ResourceManager.GetString("LabelHideCharacters", resourceCulture);
        }
    }

    public static string LabelHigh
    {
        get
        {
            return ResourceManager.GetString("LabelHigh", resourceCulture);
        }
    }

    public static string LabelHOBO
    {
        get
        {
            return ResourceManager.GetString("LabelHOBO", resourceCulture);
        }
    }

    public static string LabelHOBOData
    {
        get
        {
            return ResourceManager.GetString("LabelHOBOData", resourceCulture);
        }
    }

    public static string LabelHostURL
    {
        get
        {
            return ResourceManager.GetString("LabelHostURL", resourceCulture);
        }
    }

    public static string LabelHour
    {
        get
        {
            return ResourceManager.GetString("LabelHour", resourceCulture);
        }
    }

    public static string LabelHours
    {
        get
        {
            return ResourceManager.GetString("LabelHours", resourceCulture);
        }
    }

    public static string LabelInactive
    {
        get
        {
            return ResourceManager.GetString("LabelInactive", resourceCulture);
        }
    }

    public static string LabelIPAddress
    {
        get
        {
            return ResourceManager.GetString("LabelIPAddress", resourceCulture);
        }
    }

    public static string LabelLinear
    {
        get
        {
            return ResourceManager.GetString("LabelLinear", resourceCulture);
        }
    }

    public static string LabelLoggerNotConfiguredForButtonRestart
    {
        get
        {
            return ResourceManager.GetString("LabelLoggerNotConfiguredForButtonRestart", resourceCulture);
        }
    }

    public static string LabelLoggers
    {
        get
        {
            return ResourceManager.GetString("LabelLoggers", resourceCulture);
        }
    }

    public static string LabelLoggerSetup
    {
        get
        {
            return ResourceManager.GetString("LabelLoggerSetup", resourceCulture);
        }
    }

    public static string LabelLoggersInRange
    {
        get
        {
            return ResourceManager.GetString("LabelLoggersInRange", resourceCulture);
        }
    }

    public static string LabelLogging
    {
        get
        {
            return ResourceManager.GetString("LabelLogging", resourceCulture);
        }
    }

    public static string LabelLoggingMode
    {
        get
        {
            return ResourceManager.GetString("LabelLoggingMode", resourceCulture);
        }
    }

    public static string LabelLow
    {
        get
        {
            return ResourceManager.GetString("LabelLow", resourceCulture);
        }
    }

    public static string LabelMACAddress
    {
        get
        {
            return ResourceManager.GetString("LabelMACAddress", resourceCulture);
        }
    }

    public static string LabelManual
    {
        get
        {
            return ResourceManager.GetString("LabelManual", resourceCulture);
        }
    }

    public static string LabelManualInput
    {
        get
        {
            return ResourceManager.GetString("LabelManualInput", resourceCulture);
        }
    }

    public static string LabelMaximum
    {
        get
        {
            return ResourceManager.GetString("LabelMaximum", resourceCulture);
        }
    }

    public static string LabelMemoryUnknown
    {
        get
        {
            return ResourceManager.GetString("LabelMemoryUnknown", resourceCulture);
        }
    }

    public static string LabelMemoryUsed
    {
        get
        {
            return ResourceManager.GetString("LabelMemoryUsed", resourceCulture);
        }
    }

    public static string LabelMemoryWrapping
    {
        get
        {
            return ResourceManager.GetString("LabelMemoryWrapping", resourceCulture);
        }
    }

    public static string Labelmeters
    {
        get
        {
            return ResourceManager.GetString("Labelmeters", resourceCulture);
        }
    }

    public static string LabelMigrateOldHoboFiles
    {
        get
        {
            return ResourceManager.GetString("LabelMigrateOldHoboFiles", resourceCulture);
        }
    }

    public static string LabelMiliSeconds
    {
        get
        {
            return ResourceManager.GetString("LabelMiliSeconds", resourceCulture);
        }
    }

    public static string LabelMinimum
    {
        get
        {
            return ResourceManager.GetString("LabelMinimum", resourceCulture);
        }
    }

    public static string LabelMinute
    {
        get
        {
            return ResourceManager.GetString("LabelMinute", resourceCulture);
        }
    }

    public static string LabelMinutes
    {
        get
        {
            return ResourceManager.GetString("LabelMinutes", resourceCulture);
        }
    }

    public static string LabelMxMode
    {
        get
        {
            return ResourceManager.GetString("LabelMxMode", resourceCulture);
        }
    }

    public static string LabelMyDevices
    {
        get
        {
            return ResourceManager.GetString("LabelMyDevices", resourceCulture);
        }
    }

    public static string LabelMyOrganisationDevices
    {
        get
        {
            return ResourceManager.GetString("LabelMyOrganisationDevices", resourceCulture);
        }
    }

    public static string LabelNetMask
    {
        get
        {
            return ResourceManager.GetString("LabelNetMask", resourceCulture);
        }
    }

    public static string LabelNetworkName
    {
        get
        {
            return ResourceManager.GetString("LabelNetworkName", resourceCulture);
        }
    }

    public static string LabelNetworkPassword
    {
        get
        {
            return ResourceManager.GetString("LabelNetworkPassword", resourceCulture);
        }
    }

    public static string LabelNetworkSettings
    {
        get
        {
            return ResourceManager.GetString("LabelNetworkSettings", resourceCulture);
        }
    }

    public static string LabelNever
    {
        get
        {
            return ResourceManager.GetString("LabelNever", resourceCulture);
        }
    }

    public static string LabelNGHLDev
    {
        get
        {
            return ResourceManager.GetString("LabelNGHLDev", resourceCulture);
        }
    }

    public static string LabelNGHLProduction
    {
        get
        {
            return ResourceManager.GetString("LabelNGHLProduction", resourceCulture);
        }
    }

    public static string LabelNGHLStaging
    {
        get
        {
            return ResourceManager.GetString("LabelNGHLStaging", resourceCulture);
        }
    }

    public static string LabelNoFileSelected
    {
        get
        {
            return ResourceManager.GetString("LabelNoFileSelected", resourceCulture);
        }
    }

    public static string LabelNone
    {
        get
        {
            return ResourceManager.GetString("LabelNone", resourceCulture);
        }
    }

    public static string LabelNoneSelected
    {
        get
        {
            return ResourceManager.GetString("LabelNoneSelected", resourceCulture);
        }
    }
}
