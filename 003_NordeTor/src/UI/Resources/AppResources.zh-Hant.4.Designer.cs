namespace NordeTor.UI.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class AppResources_zh_Hant {
        
        /// <summary>
        ///   Looks up a localized string similar to 由於活動啟動模式設定為功能登錄 ，所有日期範圍選項都無法選取。.
        /// </summary>
        public static string ErrorDateOptionCannotBeSelectedWhenlogger {
            get {
                return ResourceManager.GetString("ErrorDateOptionCannotBeSelectedWhenlogger", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 刪除檔案時發生錯誤。請重試.
        /// </summary>
        public static string ErrorDeletingShuttleFiles {
            get {
                return ResourceManager.GetString("ErrorDeletingShuttleFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device connection lost..
        /// </summary>
        public static string ErrorDeviceConnectionLost {
            get {
                return ResourceManager.GetString("ErrorDeviceConnectionLost", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 更新韌體期間中斷裝置.
        /// </summary>
        public static string ErrorDeviceDisconnectedWhileFirmwareUpdate {
            get {
                return ResourceManager.GetString("ErrorDeviceDisconnectedWhileFirmwareUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error enabling sensor..
        /// </summary>
        public static string ErrorEnableSensor {
            get {
                return ResourceManager.GetString("ErrorEnableSensor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 枚舉 HID 裝置清單失敗。代碼.
        /// </summary>
        public static string ErrorEnumeratingDeviceFailed {
            get {
                return ResourceManager.GetString("ErrorEnumeratingDeviceFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 配置 HID 裝置失敗..
        /// </summary>
        public static string ErrorErrorConfigureDevice {
            get {
                return ResourceManager.GetString("ErrorErrorConfigureDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 從記錄器 {0} 讀取標題時發生錯誤.
        /// </summary>
        public static string ErrorErrorReadingHeader {
            get {
                return ResourceManager.GetString("ErrorErrorReadingHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 讀取記錄器序列化時發生錯誤 {0}.
        /// </summary>
        public static string ErrorErrorReadingOutLogger {
            get {
                return ResourceManager.GetString("ErrorErrorReadingOutLogger", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error occurred while using Change Password option. Error Code: {0} Message: {1}.
        /// </summary>
        public static string ErrorErrorWhileChangingPassword {
            get {
                return ResourceManager.GetString("ErrorErrorWhileChangingPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 讀取數據時發生錯誤.
        /// </summary>
        public static string ErrorErrorWhileReadingData {
            get {
                return ResourceManager.GetString("ErrorErrorWhileReadingData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error occurred while performing Forgot Password. Error Code: {0} Message: {1}.
        /// </summary>
        public static string ErrorErrorWhileResettingPassword {
            get {
                return ResourceManager.GetString("ErrorErrorWhileResettingPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 匯出檔案失敗. 失敗檔案數量.
        /// </summary>
        public static string ErrorExportFailedMessage {
            get {
                return ResourceManager.GetString("ErrorExportFailedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 韌體更新失敗。無法開啟韌體檔案. 錯誤: .
        /// </summary>
        public static string ErrorFirmwareNotFound {
            get {
                return ResourceManager.GetString("ErrorFirmwareNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Firmware update was cancelled by the user..
        /// </summary>
        public static string ErrorFirmwareUpdateCancelled {
            get {
                return ResourceManager.GetString("ErrorFirmwareUpdateCancelled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 韌體更新失敗。發生錯誤. 錯誤類型 : .
        /// </summary>
        public static string ErrorFirmwareUpdateFailed {
            get {
                return ResourceManager.GetString("ErrorFirmwareUpdateFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fixed mode logging sampling interval valid values are x seconds, x minutes, x hours and x days. The sampling interval must be at least 2 seconds..
        /// </summary>
        public static string ErrorFixedLoggingModeSampling {
            get {
                return ResourceManager.GetString("ErrorFixedLoggingModeSampling", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error occured while configuring gateway. Error Code: {0} Message: {1}.
        /// </summary>
        public static string ErrorGatewayConfigurationFailed {
            get {
                return ResourceManager.GetString("ErrorGatewayConfigurationFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Internet connectivity not available..
        /// </summary>
        public static string ErrorInternetNotAvailable {
            get {
                return ResourceManager.GetString("ErrorInternetNotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 對不起，我們無法找到地址.
        /// </summary>
        public static string ErrorInvalidAddress {
            get {
                return ResourceManager.GetString("ErrorInvalidAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error occurred while performing reset password. Error Code: {0} Message: {1}.
        /// </summary>
        public static string ErrorInvalidCode {
            get {
                return ResourceManager.GetString("ErrorInvalidCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sorry, the email address and password you entered is invalid..
        /// </summary>
        public static string ErrorInvalidCredentials {
            get {
                return ResourceManager.GetString("ErrorInvalidCredentials", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 停止於時間的選擇日期必須至少比停止於時間 2 分鐘較晚.
        /// </summary>
        public static string ErrorInvalidStopAfterTime {
            get {
                return ResourceManager.GetString("ErrorInvalidStopAfterTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 網際網路協定位址無效。請輸入另一個網際網路協定位址。.
        /// </summary>
        public static string ErrorInvalidWIFICredentials {
            get {
                return ResourceManager.GetString("ErrorInvalidWIFICredentials", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 請輸入有效的 Wi-Fi 密碼. Wi-Fi 密碼必須至少為 8 個字元長度，最大值為 256 個字元.
        /// </summary>
        public static string ErrorInvalidWIFIPassword {
            get {
                return ResourceManager.GetString("ErrorInvalidWIFIPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 請輸入有效的 Wi-Fi SSID。SSID 必須至少為 1 個字元長度，最大值為 32 個字元.
        /// </summary>
        public static string ErrorInvalidWIFISSID {
            get {
                return ResourceManager.GetString("ErrorInvalidWIFISSID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VELRAVIK Cloud account is not setup.. Please login through Settings screen..  Also make sure that the Gateway outside network settings are configured..
        /// </summary>
        public static string ErrorVELRAVIKCloudAccountNotSetup {
            get {
                return ResourceManager.GetString("ErrorVELRAVIKCloudAccountNotSetup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 此記錄器尚未在 VELRAVIK Cloud 中設定或無法連絡 VELRAVIK 中繼站記錄器. 請確定此記錄器在 VELRAVIK Cloud 的 Shuttle 閘道設定中設為連接.
        /// </summary>
        public static string ErrorVELRAVIKCloudServicesUnavailable {
            get {
                return ResourceManager.GetString("ErrorVELRAVIKCloudServicesUnavailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 記錄開始時間或日期不可於停滯時間與日期之前.
        /// </summary>
        public static string ErrorLoggingStartPrecedeStop {
            get {
                return ResourceManager.GetString("ErrorLoggingStartPrecedeStop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 記錄開始時間或日期必須為目前時間.
        /// </summary>
        public static string ErrorLoggingStartTimeMustBeInFuture {
            get {
                return ResourceManager.GetString("ErrorLoggingStartTimeMustBeInFuture", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 記錄停止時間或日期必須為目前時間.
        /// </summary>
        public static string ErrorLoggingStopTimeMustBeInFuture {
            get {
                return ResourceManager.GetString("ErrorLoggingStopTimeMustBeInFuture", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 您選取的計數單位不受 Pulse V2 裝置支援。 請選擇“電子計數”或“機械計數”來啟動記錄器.
        /// </summary>
        public static string ErrorMessageForPulse {
            get {
                return ResourceManager.GetString("ErrorMessageForPulse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This feature is not supported on Stopped state WP Logger. Please start logging to proceed with downloading or viewing the data..
        /// </summary>
        public static string ErrorMessageForStoppedWaterLogger {
            get {
                return ResourceManager.GetString("ErrorMessageForStoppedWaterLogger", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 請按平均值時間入一個有效值.
        /// </summary>
        public static string ErrorMinimumTimeMessage {
            get {
                return ResourceManager.GetString("ErrorMinimumTimeMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 不能為空.
        /// </summary>
        public static string ErrorMsgForNullValue {
            get {
                return ResourceManager.GetString("ErrorMsgForNullValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 必須為大於 0.
        /// </summary>
        public static string ErrorMsgForValueLessThanZero {
            get {
                return ResourceManager.GetString("ErrorMsgForValueLessThanZero", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 不可被 0.
        /// </summary>
        public static string ErrorMsgForValueZero {
            get {
                return ResourceManager.GetString("ErrorMsgForValueZero", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error occured while obtaining host IP Addr. Check connectivity or Enter it Manually..
        /// </summary>
        public static string ErrorObtainingIPAddress {
            get {
                return ResourceManager.GetString("ErrorObtainingIPAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 剖析 CSV 發生錯誤.  表格為另一個程式保留.
        /// </summary>
        public static string ErrorParsingCSVMessage {
            get {
                return ResourceManager.GetString("ErrorParsingCSVMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CSV 錯誤.
        /// </summary>
        public static string ErrorParsingCSVTitle {
            get {
                return ResourceManager.GetString("ErrorParsingCSVTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 重設附加裝置失敗..
        /// </summary>
        public static string ErrorResettingAttachedDeviceFailed {
            get {
                return ResourceManager.GetString("ErrorResettingAttachedDeviceFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 重設校正時發生錯誤。請重新連線並再試一次.
        /// </summary>
        public static string ErrorResettingCalibration {
            get {
                return ResourceManager.GetString("ErrorResettingCalibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 請選取有效的資料檔.
        /// </summary>
        public static string ErrorSelectDataFile {
            get {
                return ResourceManager.GetString("ErrorSelectDataFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 校正中所需要的鹽度資料檔.  額外資料不一致.
        /// </summary>
        public static string ErrorSelectSalinityDataFile {
            get {
                return ResourceManager.GetString("ErrorSelectSalinityDataFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 請選取有效的感應器.
        /// </summary>
        public static string ErrorSelectValidSensor {
            get {
                return ResourceManager.GetString("ErrorSelectValidSensor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 感應器啟動失敗. 請重新連線感應器並再試一次.
        /// </summary>
        public static string ErrorSensorBootloadFailed {
            get {
                return ResourceManager.GetString("ErrorSensorBootloadFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 感應器韌體 CRC 檢查失敗. 請重新連線感應器並再試一次.
        /// </summary>
        public static string ErrorSensorFwCRCFailed {
            get {
                return ResourceManager.GetString("ErrorSensorFwCRCFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 感應器韌體上傳失敗. 請重新連線感應器並再試一次.
        /// </summary>
        public static string ErrorSensorFwImageUploadFailed {
            get {
                return ResourceManager.GetString("ErrorSensorFwImageUploadFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 感應器影像上傳失敗. 請重新連線感應器並再試一次.
        /// </summary>
        public static string ErrorSensorImageUploadFailed {
            get {
                return ResourceManager.GetString("ErrorSensorImageUploadFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 設定校正時發生錯誤。請重新連線並再試一次.
        /// </summary>
        public static string ErrorSettingCalibration {
            get {
                return ResourceManager.GetString("ErrorSettingCalibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 必須選取最少一個統計資料以供繼續記錄.
        /// </summary>
        public static string ErrorStatisticsShouldBeSelected {
            get {
                return ResourceManager.GetString("ErrorStatisticsShouldBeSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 統計資料:.記錄間隔應不少於 10 秒鐘或大於 10 秒鐘.
        /// </summary>
        public static string ErrorStatsLoggngIntGreaterEqual5 {
            get {
                return ResourceManager.GetString("ErrorStatsLoggngIntGreaterEqual5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 取樣間隔必須為記錄間隔的因數.
        /// </summary>
        public static string ErrorStatsSamplingIntMustBeFactorLoggingInt {
            get {
                return ResourceManager.GetString("ErrorStatsSamplingIntMustBeFactorLoggingInt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 取樣間隔必須小於記錄間隔.
        /// </summary>
        public static string ErrorStatsSamplingIntMustBeLessLoggingInt {
            get {
                return ResourceManager.GetString("ErrorStatsSamplingIntMustBeLessLoggingInt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 無法連線時間, 請於網路連線後重試.
        /// </summary>
        public static string ErrorUnableConnectTime {
            get {
                return ResourceManager.GetString("ErrorUnableConnectTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 我們現在無法服務您的請求。請稍後再試.
        /// </summary>
        public static string ErrorWebServicesDown {
            get {
                return ResourceManager.GetString("ErrorWebServicesDown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A failure was encountered when performing the 100% pH calibration request..
        /// </summary>
        public static string ErrorWhileDoing100PercentCalibrationMessage {
            get {
                return ResourceManager.GetString("ErrorWhileDoing100PercentCalibrationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 繞排.
        /// </summary>
        public static string ErrorWrapCannotBeSelected {
            get {
                return ResourceManager.GetString("ErrorWrapCannotBeSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 警報已清除.
        /// </summary>
        public static string EventAlarmCleared {
            get {
                return ResourceManager.GetString("EventAlarmCleared", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 警報已設定.
        /// </summary>
        public static string EventAlarmTripped {
            get {
                return ResourceManager.GetString("EventAlarmTripped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 具取捨.
        /// </summary>
        public static string EventDependent {
            get {
                return ResourceManager.GetString("EventDependent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 內部校準.
        /// </summary>
        public static string EventInternalCalibrationText {
            get {
                return ResourceManager.GetString("EventInternalCalibrationText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 電源不足.
        /// </summary>
        public static string EventLowPower {
            get {
                return ResourceManager.GetString("EventLowPower", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 警示計數.
        /// </summary>
        public static string EventNameAlarmCount {
            get {
                return ResourceManager.GetString("EventNameAlarmCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 電池弱.
        /// </summary>
        public static string EventNameBadBattery {
            get {
                return ResourceManager.GetString("EventNameBadBattery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to “電池資料”.
        /// </summary>
        public static string EventNameBatteryData {
            get {
                return ResourceManager.GetString("EventNameBatteryData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 行為結束.
        /// </summary>
        public static string EventNameBEHEnd {
            get {
                return ResourceManager.GetString("EventNameBEHEnd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 區塊數量.
        /// </summary>
        public static string EventNameBlockCount {
            get {
                return ResourceManager.GetString("EventNameBlockCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 按鈕 2 顯示.
        /// </summary>
        public static string EventNameButton2Down {
            get {
                return ResourceManager.GetString("EventNameButton2Down", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 按鈕 2 關閉.
        /// </summary>
        public static string EventNameButton2Up {
            get {
                return ResourceManager.GetString("EventNameButton2Up", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 按鈕顯示.
        /// </summary>
        public static string EventNameButtonDown {
            get {
                return ResourceManager.GetString("EventNameButtonDown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 按鈕關閉.
        /// </summary>
        public static string EventNameButtonUp {
            get {
                return ResourceManager.GetString("EventNameButtonUp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 校準失敗.
        /// </summary>
        public static string EventNameCalibrationFailure {
            get {
                return ResourceManager.GetString("EventNameCalibrationFailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 取消 pH 校準.
        /// </summary>
        public static string EventNameCancelpHCalibration {
            get {
                return ResourceManager.GetString("EventNameCancelpHCalibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 蓋帽逾期.
        /// </summary>
        public static string EventNameCapExpired {
            get {
                return ResourceManager.GetString("EventNameCapExpired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 通道 1 警報關閉.
        /// </summary>
        public static string EventNameChan1AlarmCleared {
            get {
                return ResourceManager.GetString("EventNameChan1AlarmCleared", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 通道 1 警報設定.
        /// </summary>
        public static string EventNameChan1AlarmTripped {
            get {
                return ResourceManager.GetString("EventNameChan1AlarmTripped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 通道 1 多頻道資料.
        /// </summary>
        public static string EventNameChan1BurstData {
            get {
                return ResourceManager.GetString("EventNameChan1BurstData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 通道 2 警報關閉.
        /// </summary>
        public static string EventNameChan2AlarmCleared {
            get {
                return ResourceManager.GetString("EventNameChan2AlarmCleared", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 通道 2 警報設定.
        /// </summary>
        public static string EventNameChan2AlarmTripped {
            get {
                return ResourceManager.GetString("EventNameChan2AlarmTripped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 通道 2 多頻道資料.
        /// </summary>
        public static string EventNameChan2BurstData {
            get {
                return ResourceManager.GetString("EventNameChan2BurstData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 通道 3 警報關閉.
        /// </summary>
        public static string EventNameChan3AlarmCleared {
            get {
                return ResourceManager.GetString("EventNameChan3AlarmCleared", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 通道 3 警報設定.
        /// </summary>
        public static string EventNameChan3AlarmTripped {
            get {
                return ResourceManager.GetString("EventNameChan3AlarmTripped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 通道 3 多頻道資料.
        /// </summary>
        public static string EventNameChan3BurstData {
            get {
                return ResourceManager.GetString("EventNameChan3BurstData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 通道 4 警報關閉.
        /// </summary>
        public static string EventNameChan4AlarmCleared {
            get {
                return ResourceManager.GetString("EventNameChan4AlarmCleared", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 通道 4 警報設定.
        /// </summary>
        public static string EventNameChan4AlarmTripped {
            get {
                return ResourceManager.GetString("EventNameChan4AlarmTripped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 通道 4 多頻道資料.
        /// </summary>
        public static string EventNameChan4BurstData {
            get {
                return ResourceManager.GetString("EventNameChan4BurstData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 警報關閉.
        /// </summary>
        public static string EventNameChanAlarmCleared {
            get {
                return ResourceManager.GetString("EventNameChanAlarmCleared", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 警報設定.
        /// </summary>
        public static string EventNameChanAlarmTripped {
            get {
                return ResourceManager.GetString("EventNameChanAlarmTripped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 多頻道資料.
        /// </summary>
        public static string EventNameChanBurstData {
            get {
                return ResourceManager.GetString("EventNameChanBurstData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 檢查遺漏.
        /// </summary>
        public static string EventNameCheckMissed {
            get {
                return ResourceManager.GetString("EventNameCheckMissed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 自訂事件.
        /// </summary>
        public static string EventNameCustomEvent {
            get {
                return ResourceManager.GetString("EventNameCustomEvent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 資料錯誤.
        /// </summary>
        public static string EventNameDataError {
            get {
                return ResourceManager.GetString("EventNameDataError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 數據事件.
        /// </summary>
        public static string EventNameDataEvent {
            get {
                return ResourceManager.GetString("EventNameDataEvent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 超出範圍數據.
        /// </summary>
        public static string EventNameDataOutsideRange {
            get {
                return ResourceManager.GetString("EventNameDataOutsideRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 資料逾時.
        /// </summary>
        public static string EventNameDataTimeout {
            get {
                return ResourceManager.GetString("EventNameDataTimeout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 結束猝發資料.
        /// </summary>
        public static string EventNameEndBurstData {
            get {
                return ResourceManager.GetString("EventNameEndBurstData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 檔案結束.
        /// </summary>
        public static string EventNameEndofFile {
            get {
                return ResourceManager.GetString("EventNameEndofFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 結束與值的 pH 校準.
        /// </summary>
        public static string EventNameEndpHCalibration {
            get {
                return ResourceManager.GetString("EventNameEndpHCalibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 事件按鈕顯示.
        /// </summary>
        public static string EventNameEventButtonDown {
            get {
                return ResourceManager.GetString("EventNameEventButtonDown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 事件按鈕關閉.
        /// </summary>
        public static string EventNameEventButtonUp {
            get {
                return ResourceManager.GetString("EventNameEventButtonUp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 事件主機連線.
        /// </summary>
        public static string EventNameEventHostConnect {
            get {
                return ResourceManager.GetString("EventNameEventHostConnect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 事件線 1 關閉.
        /// </summary>
        public static string EventNameEventLine1Close {
            get {
                return ResourceManager.GetString("EventNameEventLine1Close", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 事件線 1 開啟.
        /// </summary>
        public static string EventNameEventLine1Open {
            get {
                return ResourceManager.GetString("EventNameEventLine1Open", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 事件線 2 關閉.
        /// </summary>
        public static string EventNameEventLine2Close {
            get {
                return ResourceManager.GetString("EventNameEventLine2Close", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 事件線 2 開啟.
        /// </summary>
        public static string EventNameEventLine2Open {
            get {
                return ResourceManager.GetString("EventNameEventLine2Open", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 事件線 3 關閉.
        /// </summary>
        public static string EventNameEventLine3Close {
            get {
                return ResourceManager.GetString("EventNameEventLine3Close", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 事件線 3 開啟.
        /// </summary>
        public static string EventNameEventLine3Open {
            get {
                return ResourceManager.GetString("EventNameEventLine3Open", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 保留事件數據 2 數據.
        /// </summary>
        public static string EventNameEventReserved2 {
            get {
                return ResourceManager.GetString("EventNameEventReserved2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 保留事件數據 3 數據.
        /// </summary>
        public static string EventNameEventReserved3 {
            get {
                return ResourceManager.GetString("EventNameEventReserved3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 保留事件數據 4 數據.
        /// </summary>
        public static string EventNameEventReserved4 {
            get {
                return ResourceManager.GetString("EventNameEventReserved4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 保留事件數據 5 數據.
        /// </summary>
        public static string EventNameEventReserved5 {
            get {
                return ResourceManager.GetString("EventNameEventReserved5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 蓋帽逾期.
        /// </summary>
        public static string EventNameExpiredCap {
            get {
                return ResourceManager.GetString("EventNameExpiredCap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to “電池良好”.
        /// </summary>
        public static string EventNameGoodBattery {
            get {
                return ResourceManager.GetString("EventNameGoodBattery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 主機校準.
        /// </summary>
        public static string EventNameHostCalibration {
            get {
                return ResourceManager.GetString("EventNameHostCalibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 已連線至主機.
        /// </summary>
        public static string EventNameHostConnected {
            get {
                return ResourceManager.GetString("EventNameHostConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 内部校準.
        /// </summary>
        public static string EventNameInternalCalibration {
            get {
                return ResourceManager.GetString("EventNameInternalCalibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 線路遺失.
        /// </summary>
        public static string EventNameLineLoss {
            get {
                return ResourceManager.GetString("EventNameLineLoss", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 繼續線路.
        /// </summary>
        public static string EventNameLineResume {
            get {
                return ResourceManager.GetString("EventNameLineResume", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 已登錄.
        /// </summary>
        public static string EventNameLogged {
            get {
                return ResourceManager.GetString("EventNameLogged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 低電源警告.
        /// </summary>
        public static string EventNameLowPowerWarning {
            get {
                return ResourceManager.GetString("EventNameLowPowerWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 遺漏的蓋帽.
        /// </summary>
        public static string EventNameMissingCap {
            get {
                return ResourceManager.GetString("EventNameMissingCap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 馬達.
        /// </summary>
        public static string EventNameMotor {
            get {
                return ResourceManager.GetString("EventNameMotor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 新蓋子.
        /// </summary>
        public static string EventNameNewCap {
            get {
                return ResourceManager.GetString("EventNameNewCap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 新間隔.
        /// </summary>
        public static string EventNameNewInterval {
            get {
                return ResourceManager.GetString("EventNameNewInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 下次清除按鈕顯示.
        /// </summary>
        public static string EventNameNextClearButtonDown {
            get {
                return ResourceManager.GetString("EventNameNextClearButtonDown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 按下一次 清除按 鈕關閉.
        /// </summary>
        public static string EventNameNextClearButtonUp {
            get {
                return ResourceManager.GetString("EventNameNextClearButtonUp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 下個範例.
        /// </summary>
        public static string EventNameNextSample {
            get {
                return ResourceManager.GetString("EventNameNextSample", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to pH 校準緩衝.
        /// </summary>
        public static string EventNamepHCalibrationBuffers {
            get {
                return ResourceManager.GetString("EventNamepHCalibrationBuffers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to pH 校準時間.
        /// </summary>
        public static string EventNamepHCalibrationTime {
            get {
                return ResourceManager.GetString("EventNamepHCalibrationTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to pH 校準值.
        /// </summary>
        public static string EventNamepHCalibrationValues {
            get {
                return ResourceManager.GetString("EventNamepHCalibrationValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 已連接探針.
        /// </summary>
        public static string EventNameProbeAttached {
            get {
                return ResourceManager.GetString("EventNameProbeAttached", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 移除探針.
        /// </summary>
        public static string EventNameProbeRemoved {
            get {
                return ResourceManager.GetString("EventNameProbeRemoved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 參考級別.
        /// </summary>
        public static string EventNameReferenceLevel {
            get {
                return ResourceManager.GetString("EventNameReferenceLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 參考時間.
        /// </summary>
        public static string EventNameReferenceTime {
            get {
                return ResourceManager.GetString("EventNameReferenceTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 保留的 14 個事件.
        /// </summary>
        public static string EventNameReserved14 {
            get {
                return ResourceManager.GetString("EventNameReserved14", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 保留的 15 個事件.
        /// </summary>
        public static string EventNameReserved15 {
            get {
                return ResourceManager.GetString("EventNameReserved15", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 保留的 16 個事件.
        /// </summary>
        public static string EventNameReserved16 {
            get {
                return ResourceManager.GetString("EventNameReserved16", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 保留的 17 個事件.
        /// </summary>
        public static string EventNameReserved17 {
            get {
                return ResourceManager.GetString("EventNameReserved17", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 預留的 A 事件.
        /// </summary>
        public static string EventNameReservedA {
            get {
                return ResourceManager.GetString("EventNameReservedA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 已保留 B 事件.
        /// </summary>
        public static string EventNameReservedB {
            get {
                return ResourceManager.GetString("EventNameReservedB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 保留的 C 事件.
        /// </summary>
        public static string EventNameReservedC {
            get {
                return ResourceManager.GetString("EventNameReservedC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 保留的 D 事件.
        /// </summary>
        public static string EventNameReservedD {
            get {
                return ResourceManager.GetString("EventNameReservedD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 預留的 E 事件.
        /// </summary>
        public static string EventNameReservedE {
            get {
                return ResourceManager.GetString("EventNameReservedE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 安全關閉.
        /// </summary>
        public static string EventNameSafeShutdown {
            get {
                return ResourceManager.GetString("EventNameSafeShutdown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 低電量安全關機.
        /// </summary>
        public static string EventNameSafeShutdownLowBattery {
            get {
                return ResourceManager.GetString("EventNameSafeShutdownLowBattery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 感應器已插入.
        /// </summary>
        public static string EventNameSensorPlugged {
            get {
                return ResourceManager.GetString("EventNameSensorPlugged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 感應器拔除.
        /// </summary>
        public static string EventNameSensorUnplugged {
            get {
                return ResourceManager.GetString("EventNameSensorUnplugged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 開始.
        /// </summary>
        public static string EventNameStarted {
            get {
                return ResourceManager.GetString("EventNameStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 開始於偏移.
        /// </summary>
        public static string EventNameStartedOffset {
            get {
                return ResourceManager.GetString("EventNameStartedOffset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 開始 pH 校準.
        /// </summary>
        public static string EventNameStartpHCalibration {
            get {
                return ResourceManager.GetString("EventNameStartpHCalibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 開始/停止按鈕顯示.
        /// </summary>
        public static string EventNameStartStopButtonDown {
            get {
                return ResourceManager.GetString("EventNameStartStopButtonDown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 開始/停止按鈕關閉.
        /// </summary>
        public static string EventNameStartStopButtonUp {
            get {
                return ResourceManager.GetString("EventNameStartStopButtonUp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 已停止.
        /// </summary>
        public static string EventNameStopped {
            get {
                return ResourceManager.GetString("EventNameStopped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 未知的 1.
        /// </summary>
        public static string EventNameUnknown1 {
            get {
                return ResourceManager.GetString("EventNameUnknown1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 使用者事件.
        /// </summary>
        public static string EventNameUserEvent {
            get {
                return ResourceManager.GetString("EventNameUserEvent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 水密度.
        /// </summary>
        public static string EventNameWaterDensity {
            get {
                return ResourceManager.GetString("EventNameWaterDensity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 水檢測.
        /// </summary>
        public static string EventNameWaterDetect {
            get {
                return ResourceManager.GetString("EventNameWaterDetect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 雨刷阻塞.
        /// </summary>
        public static string EventNameWiperObstructed {
            get {
                return ResourceManager.GetString("EventNameWiperObstructed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 雨刷無障礙.
        /// </summary>
        public static string EventNameWiperUnobstructed {
            get {
                return ResourceManager.GetString("EventNameWiperUnobstructed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 感應器單位.
        /// </summary>
        public static string EventSensorUnits {
            get {
                return ResourceManager.GetString("EventSensorUnits", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 退出.
        /// </summary>
        public static string ExitButtonText {
            get {
                return ResourceManager.GetString("ExitButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 電池讀數.
        /// </summary>
        public static string ExportBatteryDataEventLabel {
            get {
                return ResourceManager.GetString("ExportBatteryDataEventLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 請選取資料匯出檔名.
        /// </summary>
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
        
        /// <summary>
        ///   Looks up a localized string similar to CSV 檔案.
        /// </summary>
        public static string ExportToCSV {
            get {
                return ResourceManager.GetString("ExportToCSV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hobo 檔案.
        /// </summary>
        public static string ExportToHOBOfile {
            get {
                return ResourceManager.GetString("ExportToHOBOfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PNG 檔案.
        /// </summary>
        public static string ExportToPNG {
            get {
                return ResourceManager.GetString("ExportToPNG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to XLSX 檔案.
        /// </summary>
        public static string ExportToXLSX {
            get {
                return ResourceManager.GetString("ExportToXLSX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 超出檔案大小.
        /// </summary>
        public static string ExportZipFileSizeExceededMessage {
            get {
                return ResourceManager.GetString("ExportZipFileSizeExceededMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to External.
        /// </summary>
        public static string ExternalLoggingType {
            get {
                return ResourceManager.GetString("ExternalLoggingType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FALSE.
        /// </summary>
        public static string FalseLabel {
            get {
                return ResourceManager.GetString("FalseLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 快速檔尚未設定.
        /// </summary>
        public static string FasterDownloadNotSupportedMessage {
            get {
                return ResourceManager.GetString("FasterDownloadNotSupportedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Faster 檔模式已關閉.
        /// </summary>
        public static string FasterDownloadNotSupportedTitle {
            get {
                return ResourceManager.GetString("FasterDownloadNotSupportedTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 最快取樣頻率.
        /// </summary>
        public static string FastestLoggingRateLabel {
            get {
                return ResourceManager.GetString("FastestLoggingRateLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fastest logging rate is {0} second.
        /// </summary>
        public static string FastestLoggingRateValueLabel {
            get {
                return ResourceManager.GetString("FastestLoggingRateValueLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 二月.
        /// </summary>
        public static string FebruaryMonthLabel {
            get {
                return ResourceManager.GetString("FebruaryMonthLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 從 Shuttle 開始.
        /// </summary>
        public static string FetchingfromShuttleStarted {
            get {
                return ResourceManager.GetString("FetchingfromShuttleStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 擷取 Shuttle 檔案.
        /// </summary>
        public static string FetchingShuttleFiles {
            get {
                return ResourceManager.GetString("FetchingShuttleFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 現場校準.
        /// </summary>
        public static string FieldCalibrationLabel {
            get {
                return ResourceManager.GetString("FieldCalibrationLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 現場容量.
        /// </summary>
        public static string FieldCapacityLabel {
            get {
                return ResourceManager.GetString("FieldCapacityLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 檔案移轉失敗. 檔案損壞\.
        /// </summary>
        public static string FileMigrationFailureMessage {
            get {
                return ResourceManager.GetString("FileMigrationFailureMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 檔案成功移轉.
        /// </summary>
        public static string FileMigrationSuccessMessage {
            get {
                return ResourceManager.GetString("FileMigrationSuccessMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 選取檔案.
        /// </summary>
        public static string FilePickerTitleDataAssistant {
            get {
                return ResourceManager.GetString("FilePickerTitleDataAssistant", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 檔案匯入.
        /// </summary>
        public static string FilesImportedText {
            get {
                return ResourceManager.GetString("FilesImportedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 檔案大小 .
        /// </summary>
        public static string FileSize {
            get {
                return ResourceManager.GetString("FileSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Shuttle_{0} 之 {1} 檔.
        /// </summary>
        public static string FilesOnShuttlexofyBanks {
            get {
                return ResourceManager.GetString("FilesOnShuttlexofyBanks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 韌體更新.
        /// </summary>
        public static string FirmwareUpdateLabel {
            get {
                return ResourceManager.GetString("FirmwareUpdateLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 從較早.
        /// </summary>
        public static string FromEarlierLabel {
            get {
                return ResourceManager.GetString("FromEarlierLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 完全擦除.
        /// </summary>
        public static string FullWipeText {
            get {
                return ResourceManager.GetString("FullWipeText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 增益調整.
        /// </summary>
        public static string GainAdjustmentLabel {
            get {
                return ResourceManager.GetString("GainAdjustmentLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 水準高度 0% 讀取.
        /// </summary>
        public static string Getting0SatReadingLoadingMessage {
            get {
                return ResourceManager.GetString("Getting0SatReadingLoadingMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 取得 100% 的值的讀數.
        /// </summary>
        public static string Getting100SatReadingLoadingMessage {
            get {
                return ResourceManager.GetString("Getting100SatReadingLoadingMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 取得現場校準 .
        /// </summary>
        public static string GetValueFromLoggerLabel {
            get {
                return ResourceManager.GetString("GetValueFromLoggerLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 設定群組.
        /// </summary>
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
        
        /// <summary>
        ///   Looks up a localized string similar to 設定排序.
        /// </summary>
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
        
        /// <summary>
        ///   Looks up a localized string similar to 幫助我們改善此應用程式.
        /// </summary>
        public static string HelpImproveTheApp {
            get {
                return ResourceManager.GetString("HelpImproveTheApp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 高, 警示類型.
        /// </summary>
        public static string HighAlarmTypeLabel {
            get {
                return ResourceManager.GetString("HighAlarmTypeLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 無法使用高警示選項.
        /// </summary>
        public static string HighAlarmValidationErrorMessage {
            get {
                return ResourceManager.GetString("HighAlarmValidationErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 高/低, 警示類型.
        /// </summary>
        public static string HighLowAlarmTypeLabel {
            get {
                return ResourceManager.GetString("HighLowAlarmTypeLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configuration file migration has been Completed, Please restart the app..
        /// </summary>
        public static string HLMigrationCompleteDevSettings {
            get {
                return ResourceManager.GetString("HLMigrationCompleteDevSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 主機校準.
        /// </summary>
        public static string HostCalibrationEventText {
            get {
                return ResourceManager.GetString("HostCalibrationEventText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 記錄器設定失敗。記錄器仍處於設定模式.
        /// </summary>
        public static string HostConfigurationErrorMessage {
            get {
                return ResourceManager.GetString("HostConfigurationErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 可照亮.
        /// </summary>
        public static string IlluminateDeviceLabel {
            get {
                return ResourceManager.GetString("IlluminateDeviceLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 記錄器照明.
        /// </summary>
        public static string IlluminateLoggerLabel {
            get {
                return ResourceManager.GetString("IlluminateLoggerLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 報告是否應該包含 PDF 資料？.
        /// </summary>
        public static string IncludePDFDataMessage {
            get {
                return ResourceManager.GetString("IncludePDFDataMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 增量.
        /// </summary>
        public static string Increment {
            get {
                return ResourceManager.GetString("Increment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Input not allowed to be empty string.
        /// </summary>
        public static string Inputcannotbeempty {
            get {
                return ResourceManager.GetString("Inputcannotbeempty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 內部.
        /// </summary>
        public static string InternalLoggingType {
            get {
                return ResourceManager.GetString("InternalLoggingType", resourceCulture);
            }
        }
    }
}
