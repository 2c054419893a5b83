namespace NordeTor.UI.Resources {
    public partial class AppResources_es {

        public static string ErrorDateOptionCannotBeSelectedWhenlogger {
            get {
                return ResourceManager.GetString("ErrorDateOptionCannotBeSelectedWhenlogger", resourceCulture);
            }
        }
        
        public static string ErrorDeletingShuttleFiles {
            get {
                return ResourceManager.GetString("ErrorDeletingShuttleFiles", resourceCulture);
            }
        }

        public static string ErrorDeviceConnectionLost {
            get {
                return ResourceManager.GetString("ErrorDeviceConnectionLost", resourceCulture);
            }
        }

        public static string ErrorDeviceDisconnectedWhileFirmwareUpdate {
            get {
                return ResourceManager.GetString("ErrorDeviceDisconnectedWhileFirmwareUpdate", resourceCulture);
            }
        }

        public static string ErrorEnableSensor {
            get {
                return ResourceManager.GetString("ErrorEnableSensor", resourceCulture);
            }
        }

        public static string ErrorEnumeratingDeviceFailed {
            get {
                return ResourceManager.GetString("ErrorEnumeratingDeviceFailed", resourceCulture);
            }
        }

        public static string ErrorErrorConfigureDevice {
            get {
                return ResourceManager.GetString("ErrorErrorConfigureDevice", resourceCulture);
            }
        }
        
        public static string ErrorErrorReadingHeader {
            get {
                return ResourceManager.GetString("ErrorErrorReadingHeader", resourceCulture);
            }
        }

        public static string ErrorErrorReadingOutLogger {
            get {
                return ResourceManager.GetString("ErrorErrorReadingOutLogger", resourceCulture);
            }
        }
        
        public static string ErrorErrorWhileChangingPassword {
            get {
                return ResourceManager.GetString("ErrorErrorWhileChangingPassword", resourceCulture);
            }
        }
        
        public static string ErrorErrorWhileReadingData {
            get {
                return ResourceManager.GetString("ErrorErrorWhileReadingData", resourceCulture);
            }
        }
        
        public static string ErrorErrorWhileResettingPassword {
            get {
                return ResourceManager.GetString("ErrorErrorWhileResettingPassword", resourceCulture);
            }
        }

        public static string ErrorExportFailedMessage {
            get {
                return ResourceManager.GetString("ErrorExportFailedMessage", resourceCulture);
            }
        }
        
        public static string ErrorFirmwareNotFound {
            get {
                return ResourceManager.GetString("ErrorFirmwareNotFound", resourceCulture);
            }
        }
        
        public static string ErrorFirmwareUpdateCancelled {
            get {
                return ResourceManager.GetString("ErrorFirmwareUpdateCancelled", resourceCulture);
            }
        }
        
        public static string ErrorFirmwareUpdateFailed {
            get {
                return ResourceManager.GetString("ErrorFirmwareUpdateFailed", resourceCulture);
            }
        }
        
        public static string ErrorFixedLoggingModeSampling {
            get {
                return ResourceManager.GetString("ErrorFixedLoggingModeSampling", resourceCulture);
            }
        }
        
        public static string ErrorGatewayConfigurationFailed {
            get {
                return ResourceManager.GetString("ErrorGatewayConfigurationFailed", resourceCulture);
            }
        }
        
        public static string ErrorInternetNotAvailable {
            get {
                return ResourceManager.GetString("ErrorInternetNotAvailable", resourceCulture);
            }
        }
        
        public static string ErrorInvalidAddress {
            get {
                return ResourceManager.GetString("ErrorInvalidAddress", resourceCulture);
            }
        }
        
        public static string ErrorInvalidCode {
            get {
                return ResourceManager.GetString("ErrorInvalidCode", resourceCulture);
            }
        }
        
        public static string ErrorInvalidCredentials {
            get {
                return ResourceManager.GetString("ErrorInvalidCredentials", resourceCulture);
            }
        }
        
        public static string ErrorInvalidStopAfterTime {
            get {
                return ResourceManager.GetString("ErrorInvalidStopAfterTime", resourceCulture);
            }
        }
        
        public static string ErrorInvalidWIFICredentials {
            get {
                return ResourceManager.GetString("ErrorInvalidWIFICredentials", resourceCulture);
            }
        }
        
        public static string ErrorInvalidWIFIPassword {
            get {
                return ResourceManager.GetString("ErrorInvalidWIFIPassword", resourceCulture);
            }
        }
        
        public static string ErrorInvalidWIFISSID {
            get {
                return ResourceManager.GetString("ErrorInvalidWIFISSID", resourceCulture);
            }
        }
        
        public static string ErrorVELRAVIKCloudAccountNotSetup {
            get {
                return ResourceManager.GetString("ErrorVELRAVIKCloudAccountNotSetup", resourceCulture);
            }
        }
        
        public static string ErrorVELRAVIKCloudServicesUnavailable {
            get {
                return ResourceManager.GetString("ErrorVELRAVIKCloudServicesUnavailable", resourceCulture);
            }
        }
        
        public static string ErrorLoggingStartPrecedeStop {
            get {
                return ResourceManager.GetString("ErrorLoggingStartPrecedeStop", resourceCulture);
            }
        }
        
        public static string ErrorLoggingStartTimeMustBeInFuture {
            get {
                return ResourceManager.GetString("ErrorLoggingStartTimeMustBeInFuture", resourceCulture);
            }
        }
        
        public static string ErrorLoggingStopTimeMustBeInFuture {
            get {
                return ResourceManager.GetString("ErrorLoggingStopTimeMustBeInFuture", resourceCulture);
            }
        }
        
        public static string ErrorMessageForPulse {
            get {
                return ResourceManager.GetString("ErrorMessageForPulse", resourceCulture);
            }
        }
        
        public static string ErrorMessageForStoppedWaterLogger {
            get {
                return ResourceManager.GetString("ErrorMessageForStoppedWaterLogger", resourceCulture);
            }
        }
        
        public static string ErrorMinimumTimeMessage {
            get {
                return ResourceManager.GetString("ErrorMinimumTimeMessage", resourceCulture);
            }
        }

        public static string ErrorMsgForNullValue {
            get {
                return ResourceManager.GetString("ErrorMsgForNullValue", resourceCulture);
            }
        }

        public static string ErrorMsgForValueLessThanZero {
            get {
                return ResourceManager.GetString("ErrorMsgForValueLessThanZero", resourceCulture);
            }
        }

        public static string ErrorMsgForValueZero {
            get {
                return ResourceManager.GetString("ErrorMsgForValueZero", resourceCulture);
            }
        }

        public static string ErrorObtainingIPAddress {
            get {
                return ResourceManager.GetString("ErrorObtainingIPAddress", resourceCulture);
            }
        }
        
        public static string ErrorParsingCSVMessage {
            get {
                return ResourceManager.GetString("ErrorParsingCSVMessage", resourceCulture);
            }
        }
        
        public static string ErrorParsingCSVTitle {
            get {
                return ResourceManager.GetString("ErrorParsingCSVTitle", resourceCulture);
            }
        }
        
        public static string ErrorResettingAttachedDeviceFailed {
            get {
                return ResourceManager.GetString("ErrorResettingAttachedDeviceFailed", resourceCulture);
            }
        }
        
        public static string ErrorResettingCalibration {
            get {
                return ResourceManager.GetString("ErrorResettingCalibration", resourceCulture);
            }
        }
        
        public static string ErrorSelectDataFile {
            get {
                return ResourceManager.GetString("ErrorSelectDataFile", resourceCulture);
            }
        }
        
        public static string ErrorSelectSalinityDataFile {
            get {
                return ResourceManager.GetString("ErrorSelectSalinityDataFile", resourceCulture);
            }
        }
        
        public static string ErrorSelectValidSensor {
            get {
                return ResourceManager.GetString("ErrorSelectValidSensor", resourceCulture);
            }
        }
        
        public static string ErrorSensorBootloadFailed {
            get {
                return ResourceManager.GetString("ErrorSensorBootloadFailed", resourceCulture);
            }
        }
        
        public static string ErrorSensorFwCRCFailed {
            get {
                return ResourceManager.GetString("ErrorSensorFwCRCFailed", resourceCulture);
            }
        }
        
        public static string ErrorSensorFwImageUploadFailed {
            get {
                return ResourceManager.GetString("ErrorSensorFwImageUploadFailed", resourceCulture);
            }
        }
        
        public static string ErrorSensorImageUploadFailed {
            get {
                return ResourceManager.GetString("ErrorSensorImageUploadFailed", resourceCulture);
            }
        }
        
        public static string ErrorSettingCalibration {
            get {
                return ResourceManager.GetString("ErrorSettingCalibration", resourceCulture);
            }
        }
        
        public static string ErrorStatisticsShouldBeSelected {
            get {
                return ResourceManager.GetString("ErrorStatisticsShouldBeSelected", resourceCulture);
            }
        }
        
        public static string ErrorStatsLoggngIntGreaterEqual5 {
            get {
                return ResourceManager.GetString("ErrorStatsLoggngIntGreaterEqual5", resourceCulture);
            }
        }
        
        public static string ErrorStatsSamplingIntMustBeFactorLoggingInt {
            get {
                return ResourceManager.GetString("ErrorStatsSamplingIntMustBeFactorLoggingInt", resourceCulture);
            }
        }
        
        public static string ErrorStatsSamplingIntMustBeLessLoggingInt {
            get {
                return ResourceManager.GetString("ErrorStatsSamplingIntMustBeLessLoggingInt", resourceCulture);
            }
        }
        
        public static string ErrorUnableConnectTime {
            get {
                return ResourceManager.GetString("ErrorUnableConnectTime", resourceCulture);
            }
        }
        
        public static string ErrorWebServicesDown {
            get {
                return ResourceManager.GetString("ErrorWebServicesDown", resourceCulture);
            }
        }
        
        public static string ErrorWhileDoing100PercentCalibrationMessage {
            get {
                return ResourceManager.GetString("ErrorWhileDoing100PercentCalibrationMessage", resourceCulture);
            }
        }
        
        public static string ErrorWrapCannotBeSelected {
            get {
                return ResourceManager.GetString("ErrorWrapCannotBeSelected", resourceCulture);
            }
        }
        
        public static string EventAlarmCleared {
            get {
                return ResourceManager.GetString("EventAlarmCleared", resourceCulture);
            }
        }
        
        public static string EventAlarmTripped {
            get {
                return ResourceManager.GetString("EventAlarmTripped", resourceCulture);
            }
        }
        
        public static string EventDependent {
            get {
                return ResourceManager.GetString("EventDependent", resourceCulture);
            }
        }
        
        public static string EventInternalCalibrationText {
            get {
                return ResourceManager.GetString("EventInternalCalibrationText", resourceCulture);
            }
        }
        
        public static string EventLowPower {
            get {
                return ResourceManager.GetString("EventLowPower", resourceCulture);
            }
        }
        
        public static string EventNameAlarmCount {
            get {
                return ResourceManager.GetString("EventNameAlarmCount", resourceCulture);
            }
        }
        
        public static string EventNameBadBattery {
            get {
                return ResourceManager.GetString("EventNameBadBattery", resourceCulture);
            }
        }
        
        public static string EventNameBatteryData {
            get {
                return ResourceManager.GetString("EventNameBatteryData", resourceCulture);
            }
        }
        
        public static string EventNameBEHEnd {
            get {
                return ResourceManager.GetString("EventNameBEHEnd", resourceCulture);
            }
        }
        
        public static string EventNameBlockCount {
            get {
                return ResourceManager.GetString("EventNameBlockCount", resourceCulture);
            }
        }
        
        public static string EventNameButton2Down {
            get {
                return ResourceManager.GetString("EventNameButton2Down", resourceCulture);
            }
        }
        
        public static string EventNameButton2Up {
            get {
                return ResourceManager.GetString("EventNameButton2Up", resourceCulture);
            }
        }
        
        public static string EventNameButtonDown {
            get {
                return ResourceManager.GetString("EventNameButtonDown", resourceCulture);
            }
        }
        
        public static string EventNameButtonUp {
            get {
                return ResourceManager.GetString("EventNameButtonUp", resourceCulture);
            }
        }
        
        public static string EventNameCalibrationFailure {
            get {
                return ResourceManager.GetString("EventNameCalibrationFailure", resourceCulture);
            }
        }
        
        public static string EventNameCancelpHCalibration {
            get {
                return ResourceManager.GetString("EventNameCancelpHCalibration", resourceCulture);
            }
        }
        
        public static string EventNameCapExpired {
            get {
                return ResourceManager.GetString("EventNameCapExpired", resourceCulture);
            }
        }
        
        public static string EventNameChan1AlarmCleared {
            get {
                return ResourceManager.GetString("EventNameChan1AlarmCleared", resourceCulture);
            }
        }
        
        public static string EventNameChan1AlarmTripped {
            get {
                return ResourceManager.GetString("EventNameChan1AlarmTripped", resourceCulture);
            }
        }
        
        public static string EventNameChan1BurstData {
            get {
                return ResourceManager.GetString("EventNameChan1BurstData", resourceCulture);
            }
        }
        
        public static string EventNameChan2AlarmCleared {
            get {
                return ResourceManager.GetString("EventNameChan2AlarmCleared", resourceCulture);
            }
        }
        
        public static string EventNameChan2AlarmTripped {
            get {
                return ResourceManager.GetString("EventNameChan2AlarmTripped", resourceCulture);
            }
        }
        
        public static string EventNameChan2BurstData {
            get {
                return ResourceManager.GetString("EventNameChan2BurstData", resourceCulture);
            }
        }
        
        public static string EventNameChan3AlarmCleared {
            get {
                return ResourceManager.GetString("EventNameChan3AlarmCleared", resourceCulture);
            }
        }
        
        public static string EventNameChan3AlarmTripped {
            get {
                return ResourceManager.GetString("EventNameChan3AlarmTripped", resourceCulture);
            }
        }
        
        public static string EventNameChan3BurstData {
            get {
                return ResourceManager.GetString("EventNameChan3BurstData", resourceCulture);
            }
        }
        
        public static string EventNameChan4AlarmCleared {
            get {
                return ResourceManager.GetString("EventNameChan4AlarmCleared", resourceCulture);
            }
        }
        
        public static string EventNameChan4AlarmTripped {
            get {
                return ResourceManager.GetString("EventNameChan4AlarmTripped", resourceCulture);
            }
        }
        
        public static string EventNameChan4BurstData {
            get {
                return ResourceManager.GetString("EventNameChan4BurstData", resourceCulture);
            }
        }
        
        public static string EventNameChanAlarmCleared {
            get {
                return ResourceManager.GetString("EventNameChanAlarmCleared", resourceCulture);
            }
        }
        
        public static string EventNameChanAlarmTripped {
            get {
                return ResourceManager.GetString("EventNameChanAlarmTripped", resourceCulture);
            }
        }
        
        public static string EventNameChanBurstData {
            get {
                return ResourceManager.GetString("EventNameChanBurstData", resourceCulture);
            }
        }
        
        public static string EventNameCheckMissed {
            get {
                return ResourceManager.GetString("EventNameCheckMissed", resourceCulture);
            }
        }
        
        public static string EventNameCustomEvent {
            get {
                return ResourceManager.GetString("EventNameCustomEvent", resourceCulture);
            }
        }

        public static string EventNameDataError {
            get {
                return ResourceManager.GetString("EventNameDataError", resourceCulture);
            }
        }
        
        public static string EventNameDataEvent {
            get {
                return ResourceManager.GetString("EventNameDataEvent", resourceCulture);
            }
        }
        
        public static string EventNameDataOutsideRange {
            get {
                return ResourceManager.GetString("EventNameDataOutsideRange", resourceCulture);
            }
        }

        public static string EventNameDataTimeout {
            get {
                return ResourceManager.GetString("EventNameDataTimeout", resourceCulture);
            }
        }

        public static string EventNameEndBurstData {
            get {
                return ResourceManager.GetString("EventNameEndBurstData", resourceCulture);
            }
        }
        
        public static string EventNameEndofFile {
            get {
                return ResourceManager.GetString("EventNameEndofFile", resourceCulture);
            }
        }
        
        public static string EventNameEndpHCalibration {
            get {
                return ResourceManager.GetString("EventNameEndpHCalibration", resourceCulture);
            }
        }
        
        public static string EventNameEventButtonDown {
            get {
                return ResourceManager.GetString("EventNameEventButtonDown", resourceCulture);
            }
        }
        
        public static string EventNameEventButtonUp {
            get {
                return ResourceManager.GetString("EventNameEventButtonUp", resourceCulture);
            }
        }
        
        public static string EventNameEventHostConnect {
            get {
                return ResourceManager.GetString("EventNameEventHostConnect", resourceCulture);
            }
        }
        
        public static string EventNameEventLine1Close {
            get {
                return ResourceManager.GetString("EventNameEventLine1Close", resourceCulture);
            }
        }
        
        public static string EventNameEventLine1Open {
            get {
                return ResourceManager.GetString("EventNameEventLine1Open", resourceCulture);
            }
        }
        
        public static string EventNameEventLine2Close {
            get {
                return ResourceManager.GetString("EventNameEventLine2Close", resourceCulture);
            }
        }
        
        public static string EventNameEventLine2Open {
            get {
                return ResourceManager.GetString("EventNameEventLine2Open", resourceCulture);
            }
        }
        
        public static string EventNameEventLine3Close {
            get {
                return ResourceManager.GetString("EventNameEventLine3Close", resourceCulture);
            }
        }
        
        public static string EventNameEventLine3Open {
            get {
                return ResourceManager.GetString("EventNameEventLine3Open", resourceCulture);
            }
        }
        
        public static string EventNameEventReserved2 {
            get {
                return ResourceManager.GetString("EventNameEventReserved2", resourceCulture);
            }
        }
        
        public static string EventNameEventReserved3 {
            get {
                return ResourceManager.GetString("EventNameEventReserved3", resourceCulture);
            }
        }
        
        public static string EventNameEventReserved4 {
            get {
                return ResourceManager.GetString("EventNameEventReserved4", resourceCulture);
            }
        }
        
        public static string EventNameEventReserved5 {
            get {
                return ResourceManager.GetString("EventNameEventReserved5", resourceCulture);
            }
        }
        
        public static string EventNameExpiredCap {
            get {
                return ResourceManager.GetString("EventNameExpiredCap", resourceCulture);
            }
        }
        
        public static string EventNameGoodBattery {
            get {
                return ResourceManager.GetString("EventNameGoodBattery", resourceCulture);
            }
        }
        
        public static string EventNameHostCalibration {
            get {
                return ResourceManager.GetString("EventNameHostCalibration", resourceCulture);
            }
        }
        
        public static string EventNameHostConnected {
            get {
                return ResourceManager.GetString("EventNameHostConnected", resourceCulture);
            }
        }
        
        public static string EventNameInternalCalibration {
            get {
                return ResourceManager.GetString("EventNameInternalCalibration", resourceCulture);
            }
        }
        
        public static string EventNameLineLoss {
            get {
                return ResourceManager.GetString("EventNameLineLoss", resourceCulture);
            }
        }
        
        public static string EventNameLineResume {
            get {
                return ResourceManager.GetString("EventNameLineResume", resourceCulture);
            }
        }
        
        public static string EventNameLogged {
            get {
                return ResourceManager.GetString("EventNameLogged", resourceCulture);
            }
        }
        
        public static string EventNameLowPowerWarning {
            get {
                return ResourceManager.GetString("EventNameLowPowerWarning", resourceCulture);
            }
        }
        
        public static string EventNameMissingCap {
            get {
                return ResourceManager.GetString("EventNameMissingCap", resourceCulture);
            }
        }
        
        public static string EventNameMotor {
            get {
                return ResourceManager.GetString("EventNameMotor", resourceCulture);
            }
        }
        
        public static string EventNameNewCap {
            get {
                return ResourceManager.GetString("EventNameNewCap", resourceCulture);
            }
        }
        
        public static string EventNameNewInterval {
            get {
                return ResourceManager.GetString("EventNameNewInterval", resourceCulture);
            }
        }
        
        public static string EventNameNextClearButtonDown {
            get {
                return ResourceManager.GetString("EventNameNextClearButtonDown", resourceCulture);
            }
        }
        
        public static string EventNameNextClearButtonUp {
            get {
                return ResourceManager.GetString("EventNameNextClearButtonUp", resourceCulture);
            }
        }
        
        public static string EventNameNextSample {
            get {
                return ResourceManager.GetString("EventNameNextSample", resourceCulture);
            }
        }
        
        public static string EventNamepHCalibrationBuffers {
            get {
                return ResourceManager.GetString("EventNamepHCalibrationBuffers", resourceCulture);
            }
        }
        
        public static string EventNamepHCalibrationTime {
            get {
                return ResourceManager.GetString("EventNamepHCalibrationTime", resourceCulture);
            }
        }
        
        public static string EventNamepHCalibrationValues {
            get {
                return ResourceManager.GetString("EventNamepHCalibrationValues", resourceCulture);
            }
        }
        
        public static string EventNameProbeAttached {
            get {
                return ResourceManager.GetString("EventNameProbeAttached", resourceCulture);
            }
        }
        
        public static string EventNameProbeRemoved {
            get {
                return ResourceManager.GetString("EventNameProbeRemoved", resourceCulture);
            }
        }
        
        public static string EventNameReferenceLevel {
            get {
                return ResourceManager.GetString("EventNameReferenceLevel", resourceCulture);
            }
        }
        
        public static string EventNameReferenceTime {
            get {
                return ResourceManager.GetString("EventNameReferenceTime", resourceCulture);
            }
        }
        
        public static string EventNameReserved14 {
            get {
                return ResourceManager.GetString("EventNameReserved14", resourceCulture);
            }
        }
        
        public static string EventNameReserved15 {
            get {
                return ResourceManager.GetString("EventNameReserved15", resourceCulture);
            }
        }
        
        public static string EventNameReserved16 {
            get {
                return ResourceManager.GetString("EventNameReserved16", resourceCulture);
            }
        }
        
        public static string EventNameReserved17 {
            get {
                return ResourceManager.GetString("EventNameReserved17", resourceCulture);
            }
        }
        
        public static string EventNameReservedA {
            get {
                return ResourceManager.GetString("EventNameReservedA", resourceCulture);
            }
        }
        
        public static string EventNameReservedB {
            get {
                return ResourceManager.GetString("EventNameReservedB", resourceCulture);
            }
        }
        
        public static string EventNameReservedC {
            get {
                return ResourceManager.GetString("EventNameReservedC", resourceCulture);
            }
        }
        
        public static string EventNameReservedD {
            get {
                return ResourceManager.GetString("EventNameReservedD", resourceCulture);
            }
        }
        
        public static string EventNameReservedE {
            get {
                return ResourceManager.GetString("EventNameReservedE", resourceCulture);
            }
        }
        
        public static string EventNameSafeShutdown {
            get {
                return ResourceManager.GetString("EventNameSafeShutdown", resourceCulture);
            }
        }
        
        public static string EventNameSafeShutdownLowBattery {
            get {
                return ResourceManager.GetString("EventNameSafeShutdownLowBattery", resourceCulture);
            }
        }
        
        public static string EventNameSensorPlugged {
            get {
                return ResourceManager.GetString("EventNameSensorPlugged", resourceCulture);
            }
        }
        
        public static string EventNameSensorUnplugged {
            get {
                return ResourceManager.GetString("EventNameSensorUnplugged", resourceCulture);
            }
        }
        
        public static string EventNameStarted {
            get {
                return ResourceManager.GetString("EventNameStarted", resourceCulture);
            }
        }
        
        public static string EventNameStartedOffset {
            get {
                return ResourceManager.GetString("EventNameStartedOffset", resourceCulture);
            }
        }
        
        public static string EventNameStartpHCalibration {
            get {
                return ResourceManager.GetString("EventNameStartpHCalibration", resourceCulture);
            }
        }
        
        public static string EventNameStartStopButtonDown {
            get {
                return ResourceManager.GetString("EventNameStartStopButtonDown", resourceCulture);
            }
        }
        
        public static string EventNameStartStopButtonUp {
            get {
                return ResourceManager.GetString("EventNameStartStopButtonUp", resourceCulture);
            }
        }
        
        public static string EventNameStopped {
            get {
                return ResourceManager.GetString("EventNameStopped", resourceCulture);
            }
        }
        
        public static string EventNameUnknown1 {
            get {
                return ResourceManager.GetString("EventNameUnknown1", resourceCulture);
            }
        }
        
        public static string EventNameUserEvent {
            get {
                return ResourceManager.GetString("EventNameUserEvent", resourceCulture);
            }
        }
        
        public static string EventNameWaterDensity {
            get {
                return ResourceManager.GetString("EventNameWaterDensity", resourceCulture);
            }
        }
        
        public static string EventNameWaterDetect {
            get {
                return ResourceManager.GetString("EventNameWaterDetect", resourceCulture);
            }
        }
        
        public static string EventNameWiperObstructed {
            get {
                return ResourceManager.GetString("EventNameWiperObstructed", resourceCulture);
            }
        }
        
        public static string EventNameWiperUnobstructed {
            get {
                return ResourceManager.GetString("EventNameWiperUnobstructed", resourceCulture);
            }
        }
        
        public static string EventSensorUnits {
            get {
                return ResourceManager.GetString("EventSensorUnits", resourceCulture);
            }
        }
        
        public static string ExitButtonText {
            get {
                return ResourceManager.GetString("ExitButtonText", resourceCulture);
            }
        }
        
        public static string ExportBatteryDataEventLabel {
            get {
                return ResourceManager.GetString("ExportBatteryDataEventLabel", resourceCulture);
            }
        }
        
        public static string ExportNameErrorMessage {
            get {
                return ResourceManager.GetString("ExportNameErrorMessage", resourceCulture);
            }
        }
        
        public static string ExportNameLabel {
            get {
                return ResourceManager.GetString("ExportNameLabel", resourceCulture);
            }
        }
        
        public static string ExportToCSV {
            get {
                return ResourceManager.GetString("ExportToCSV", resourceCulture);
            }
        }
        
        public static string ExportToHOBOfile {
            get {
                return ResourceManager.GetString("ExportToHOBOfile", resourceCulture);
            }
        }
        
        public static string ExportToPNG {
            get {
                return ResourceManager.GetString("ExportToPNG", resourceCulture);
            }
        }
        
        public static string ExportToXLSX {
            get {
                return ResourceManager.GetString("ExportToXLSX", resourceCulture);
            }
        }

        public static string ExportZipFileSizeExceededMessage {
            get {
                return ResourceManager.GetString("ExportZipFileSizeExceededMessage", resourceCulture);
            }
        }
        
        public static string ExternalLoggingType {
            get {
                return ResourceManager.GetString("ExternalLoggingType", resourceCulture);
            }
        }
        
        public static string FalseLabel {
            get {
                return ResourceManager.GetString("FalseLabel", resourceCulture);
            }
        }
        
        public static string FasterDownloadNotSupportedMessage {
            get {
                return ResourceManager.GetString("FasterDownloadNotSupportedMessage", resourceCulture);
            }
        }
        
        public static string FasterDownloadNotSupportedTitle {
            get {
                return ResourceManager.GetString("FasterDownloadNotSupportedTitle", resourceCulture);
            }
        }
        
        public static string FastestLoggingRateLabel {
            get {
                return ResourceManager.GetString("FastestLoggingRateLabel", resourceCulture);
            }
        }
        
        public static string FastestLoggingRateValueLabel {
            get {
                return ResourceManager.GetString("FastestLoggingRateValueLabel", resourceCulture);
            }
        }
        
        public static string FebruaryMonthLabel {
            get {
                return ResourceManager.GetString("FebruaryMonthLabel", resourceCulture);
            }
        }
        
        public static string FetchingfromShuttleStarted {
            get {
                return ResourceManager.GetString("FetchingfromShuttleStarted", resourceCulture);
            }
        }
        
        public static string FetchingShuttleFiles {
            get {
                return ResourceManager.GetString("FetchingShuttleFiles", resourceCulture);
            }
        }
        
        public static string FieldCalibrationLabel {
            get {
                return ResourceManager.GetString("FieldCalibrationLabel", resourceCulture);
            }
        }
        
        public static string FieldCapacityLabel {
            get {
                return ResourceManager.GetString("FieldCapacityLabel", resourceCulture);
            }
        }
        
        public static string FileMigrationFailureMessage {
            get {
                return ResourceManager.GetString("FileMigrationFailureMessage", resourceCulture);
            }
        }
        
        public static string FileMigrationSuccessMessage {
            get {
                return ResourceManager.GetString("FileMigrationSuccessMessage", resourceCulture);
            }
        }
        
        public static string FilePickerTitleDataAssistant {
            get {
                return ResourceManager.GetString("FilePickerTitleDataAssistant", resourceCulture);
            }
        }
        
        public static string FilesImportedText {
            get {
                return ResourceManager.GetString("FilesImportedText", resourceCulture);
            }
        }
        
        public static string FileSize {
            get {
                return ResourceManager.GetString("FileSize", resourceCulture);
            }
        }
        
        public static string FilesOnShuttlexofyBanks {
            get {
                return ResourceManager.GetString("FilesOnShuttlexofyBanks", resourceCulture);
            }
        }
        
        public static string FirmwareUpdateLabel {
            get {
                return ResourceManager.GetString("FirmwareUpdateLabel", resourceCulture);
            }
        }
        
        public static string FromEarlierLabel {
            get {
                return ResourceManager.GetString("FromEarlierLabel", resourceCulture);
            }
        }
        
        public static string FullWipeText {
            get {
                return ResourceManager.GetString("FullWipeText", resourceCulture);
            }
        }
        
        public static string GainAdjustmentLabel {
            get {
                return ResourceManager.GetString("GainAdjustmentLabel", resourceCulture);
            }
        }
        
        public static string Getting0SatReadingLoadingMessage {
            get {
                return ResourceManager.GetString("Getting0SatReadingLoadingMessage", resourceCulture);
            }
        }
        
        public static string Getting100SatReadingLoadingMessage {
            get {
                return ResourceManager.GetString("Getting100SatReadingLoadingMessage", resourceCulture);
            }
        }
        
        public static string GetValueFromLoggerLabel {
            get {
                return ResourceManager.GetString("GetValueFromLoggerLabel", resourceCulture);
            }
        }
        
        public static string HeaderLabel_Groups {
            get {
                return ResourceManager.GetString("HeaderLabel_Groups", resourceCulture);
            }
        }
        
        public static string HeaderLabel_LoggingIntervalInfo {
            get {
                return ResourceManager.GetString("HeaderLabel_LoggingIntervalInfo", resourceCulture);
            }
        }
        
        public static string HeaderLabel_Sort {
            get {
                return ResourceManager.GetString("HeaderLabel_Sort", resourceCulture);
            }
        }
        
        public static string HeaderLabel_WaterLevelInfo {
            get {
                return ResourceManager.GetString("HeaderLabel_WaterLevelInfo", resourceCulture);
            }
        }
        
        public static string HelpImproveTheApp {
            get {
                return ResourceManager.GetString("HelpImproveTheApp", resourceCulture);
            }
        }
        
        public static string HighAlarmTypeLabel {
            get {
                return ResourceManager.GetString("HighAlarmTypeLabel", resourceCulture);
            }
        }
        
        public static string HighAlarmValidationErrorMessage {
            get {
                return ResourceManager.GetString("HighAlarmValidationErrorMessage", resourceCulture);
            }
        }
        
        public static string HighLowAlarmTypeLabel {
            get {
                return ResourceManager.GetString("HighLowAlarmTypeLabel", resourceCulture);
            }
        }
        
        public static string HLMigrationCompleteDevSettings {
            get {
                return ResourceManager.GetString("HLMigrationCompleteDevSettings", resourceCulture);
            }
        }
        
        public static string HostCalibrationEventText {
            get {
                return ResourceManager.GetString("HostCalibrationEventText", resourceCulture);
            }
        }
        
        public static string HostConfigurationErrorMessage {
            get {
                return ResourceManager.GetString("HostConfigurationErrorMessage", resourceCulture);
            }
        }
        
        public static string IlluminateDeviceLabel {
            get {
                return ResourceManager.GetString("IlluminateDeviceLabel", resourceCulture);
            }
        }
        
        public static string IlluminateLoggerLabel {
            get {
                return ResourceManager.GetString("IlluminateLoggerLabel", resourceCulture);
            }
        }
        
        public static string IncludePDFDataMessage {
            get {
                return ResourceManager.GetString("IncludePDFDataMessage", resourceCulture);
            }
        }
        
        public static string Increment {
            get {
                return ResourceManager.GetString("Increment", resourceCulture);
            }
        }
        
        public static string Inputcannotbeempty {
            get {
                return ResourceManager.GetString("Inputcannotbeempty", resourceCulture);
            }
        }
        
        public static string InternalLoggingType {
            get {
                return ResourceManager.GetString("InternalLoggingType", resourceCulture);
            }
        }
        
        public static string InternetNeededToActivateDataPlan {
            get {
                return ResourceManager.GetString("InternetNeededToActivateDataPlan", resourceCulture);
            }
        }
    }
}
