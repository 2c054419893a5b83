namespace NordeTor.UI.Resources
{
    public partial class AppResources_zh_CN
    {
        /// <summary>
        ///   查找类似 已成功重置校准。 的本地化字符串。
        /// </summary>
        public static string MessageResetCalibrationSuccess
        {
            get
            {
                return ResourceManager.GetString("MessageResetCalibrationSuccess", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 重置附加设备。 的本地化字符串。
        /// </summary>
        public static string MessageResettingAttachedDevice
        {
            get
            {
                return ResourceManager.GetString("MessageResettingAttachedDevice", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 正在重置记录器 的本地化字符串。
        /// </summary>
        public static string MessageResettingLogger
        {
            get
            {
                return ResourceManager.GetString("MessageResettingLogger", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 正在重置密码 的本地化字符串。
        /// </summary>
        public static string MessageResettingPassword
        {
            get
            {
                return ResourceManager.GetString("MessageResettingPassword", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 正在重置统计信息 的本地化字符串。
        /// </summary>
        public static string MessageResettingStats
        {
            get
            {
                return ResourceManager.GetString("MessageResettingStats", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 重启应用程序以使用远程BLE实现 的本地化字符串。
        /// </summary>
        public static string MessageRestartAppForRemoteBle
        {
            get
            {
                return ResourceManager.GetString("MessageRestartAppForRemoteBle", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 重新启动应用程序以使用模拟 BLE 实现。 的本地化字符串。
        /// </summary>
        public static string MessageRestartAppToUseMockBleImplementation
        {
            get
            {
                return ResourceManager.GetString("MessageRestartAppToUseMockBleImplementation", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 此后重试登录 的本地化字符串。
        /// </summary>
        public static string MessageRetryLoginIn
        {
            get
            {
                return ResourceManager.GetString("MessageRetryLoginIn", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 请冲洗电极 的本地化字符串。
        /// </summary>
        public static string MessageRinseElectrode
        {
            get
            {
                return ResourceManager.GetString("MessageRinseElectrode", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 正在保存校准 的本地化字符串。
        /// </summary>
        public static string MessageSavingCalibration
        {
            get
            {
                return ResourceManager.GetString("MessageSavingCalibration", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 正在保存校准点 的本地化字符串。
        /// </summary>
        public static string MessageSavingCalibrationPoint
        {
            get
            {
                return ResourceManager.GetString("MessageSavingCalibrationPoint", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 正在保存文件 的本地化字符串。
        /// </summary>
        public static string MessageSavingFile
        {
            get
            {
                return ResourceManager.GetString("MessageSavingFile", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 正在扫描所有设备。 的本地化字符串。
        /// </summary>
        public static string MessageScanningForAllDevice
        {
            get
            {
                return ResourceManager.GetString("MessageScanningForAllDevice", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 正在扫描网关。 的本地化字符串。
        /// </summary>
        public static string MessageScanningForOnsetGateway
        {
            get
            {
                return ResourceManager.GetString("MessageScanningForOnsetGateway", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 正在扫描网关和记录器 的本地化字符串。
        /// </summary>
        public static string MessageScanningForOnsetGatewayAndLogger
        {
            get
            {
                return ResourceManager.GetString("MessageScanningForOnsetGatewayAndLogger", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 正在寻找记录器 的本地化字符串。
        /// </summary>
        public static string MessageScanningForOnsetLogger
        {
            get
            {
                return ResourceManager.GetString("MessageScanningForOnsetLogger", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 正在扫描 USB 登录器。 的本地化字符串。
        /// </summary>
        public static string MessageScanningForUsbLoggers
        {
            get
            {
                return ResourceManager.GetString("MessageScanningForUsbLoggers", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 此更改将于Android 11+生效,之前的应用程序需要重新安装才能清除文件访问。 的本地化字符串。
        /// </summary>
        public static string MessageScopeStorageChange
        {
            get
            {
                return ResourceManager.GetString("MessageScopeStorageChange", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 搜索 的本地化字符串。
        /// </summary>
        public static string MessageSearch
        {
            get
            {
                return ResourceManager.GetString("MessageSearch", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 传感器正在进行MCU引导加载程序 的本地化字符串。
        /// </summary>
        public static string MessageSensorBootloading
        {
            get
            {
                return ResourceManager.GetString("MessageSensorBootloading", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 传感器被禁用。 的本地化字符串。
        /// </summary>
        public static string MessageSensorDisabled
        {
            get
            {
                return ResourceManager.GetString("MessageSensorDisabled", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 固件升级已完成 的本地化字符串。
        /// </summary>
        public static string MessageSensorFWUpdateComplete
        {
            get
            {
                return ResourceManager.GetString("MessageSensorFWUpdateComplete", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 正在完成校准 的本地化字符串。
        /// </summary>
        public static string MessageSettingCalibration
        {
            get
            {
                return ResourceManager.GetString("MessageSettingCalibration", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 正在设置密码 的本地化字符串。
        /// </summary>
        public static string MessageSettingPassword
        {
            get
            {
                return ResourceManager.GetString("MessageSettingPassword", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 设置已保存。 的本地化字符串。
        /// </summary>
        public static string MessageSettingsSaved
        {
            get
            {
                return ResourceManager.GetString("MessageSettingsSaved", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 请确保记录器已注册 EU 帐户并已与 VELRAVIK Cloud 帐户配对。 的本地化字符串。
        /// </summary>
        public static string MessageSetupVELRAVIKCloudAccount
        {
            get
            {
                return ResourceManager.GetString("MessageSetupVELRAVIKCloudAccount", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 您愿意分享日志吗？ 的本地化字符串。
        /// </summary>
        public static string MessageShareLogsWithOnset
        {
            get
            {
                return ResourceManager.GetString("MessageShareLogsWithOnset", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 您愿意分享日志吗？ 的本地化字符串。
        /// </summary>
        public static string MessageShareLogsWithOnsetMac
        {
            get
            {
                return ResourceManager.GetString("MessageShareLogsWithOnsetMac", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 与 技术支持公司 分享。 的本地化字符串。
        /// </summary>
        public static string MessageShareWithTechnicalSupport
        {
            get
            {
                return ResourceManager.GetString("MessageShareWithTechnicalSupport", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 共享诊断和用户体验 的本地化字符串。
        /// </summary>
        public static string MessageSharingDiagnosticsUserExperience
        {
            get
            {
                return ResourceManager.GetString("MessageSharingDiagnosticsUserExperience", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 开始固件更新 的本地化字符串。
        /// </summary>
        public static string MessageStartFirmwareUpdate
        {
            get
            {
                return ResourceManager.GetString("MessageStartFirmwareUpdate", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 正在启动固件更新 的本地化字符串。
        /// </summary>
        public static string MessageStartingFirmwareUpdate
        {
            get
            {
                return ResourceManager.GetString("MessageStartingFirmwareUpdate", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 正在启动 Shuttle 操作 的本地化字符串。
        /// </summary>
        public static string MessageStartingShuttle
        {
            get
            {
                return ResourceManager.GetString("MessageStartingShuttle", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 当所有文件都被读出时，Shuttle 操作会自动启动。 的本地化字符串。
        /// </summary>
        public static string MessageStartShuttleWhenFilesAreReadout
        {
            get
            {
                return ResourceManager.GetString("MessageStartShuttleWhenFilesAreReadout", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 统计 的本地化字符串。
        /// </summary>
        public static string MessageStatistics
        {
            get
            {
                return ResourceManager.GetString("MessageStatistics", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 仅统计模式下不允许 的本地化字符串。
        /// </summary>
        public static string MessageStatsOnlyNotAllowed
        {
            get
            {
                return ResourceManager.GetString("MessageStatsOnlyNotAllowed", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 无法停止记录 的本地化字符串。
        /// </summary>
        public static string MessageStopLoggingFailed
        {
            get
            {
                return ResourceManager.GetString("MessageStopLoggingFailed", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 正在停止传感器 的本地化字符串。
        /// </summary>
        public static string MessageStoppingLogger
        {
            get
            {
                return ResourceManager.GetString("MessageStoppingLogger", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 校准完成！ 的本地化字符串。
        /// </summary>
        public static string MessageSuccessCalibrationCompleted
        {
            get
            {
                return ResourceManager.GetString("MessageSuccessCalibrationCompleted", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 正在更改组织 的本地化字符串。
        /// </summary>
        public static string MessageSwitchingOrganization
        {
            get
            {
                return ResourceManager.GetString("MessageSwitchingOrganization", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 已标记所选标记。 的本地化字符串。
        /// </summary>
        public static string MessageTagSelectedTag
        {
            get
            {
                return ResourceManager.GetString("MessageTagSelectedTag", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 轻击取消 的本地化字符串。
        /// </summary>
        public static string MessageTapToCancel
        {
            get
            {
                return ResourceManager.GetString("MessageTapToCancel", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 轻击继续 的本地化字符串。
        /// </summary>
        public static string MessageTapToContinue
        {
            get
            {
                return ResourceManager.GetString("MessageTapToContinue", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 轻击以查看更多详细信息 的本地化字符串。
        /// </summary>
        public static string MessageTapToViewDetails
        {
            get
            {
                return ResourceManager.GetString("MessageTapToViewDetails", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 记录器包含 的本地化字符串。
        /// </summary>
        public static string MessageTheLoggerContains
        {
            get
            {
                return ResourceManager.GetString("MessageTheLoggerContains", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 连接是多余的或过时的，系统很久没有收到连接成功的通知。无论如何，连接请求完成将不再等待。 的本地化字符串。
        /// </summary>
        public static string MessageTimedOutCloseConnection
        {
            get
            {
                return ResourceManager.GetString("MessageTimedOutCloseConnection", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 账户凭证无效 的本地化字符串。
        /// </summary>
        public static string MessageTitleInvalidCredentialsAppStart
        {
            get
            {
                return ResourceManager.GetString("MessageTitleInvalidCredentialsAppStart", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 超时关闭连接 的本地化字符串。
        /// </summary>
        public static string MessageTitleTimedOutCloseConnection
        {
            get
            {
                return ResourceManager.GetString("MessageTitleTimedOutCloseConnection", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 了解更多关于我们的产品 的本地化字符串。
        /// </summary>
        public static string MessageToknowMoreAboutOnsetProducts
        {
            get
            {
                return ResourceManager.GetString("MessageToknowMoreAboutOnsetProducts", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 当传感器超出配置阈值时触发警报 的本地化字符串。
        /// </summary>
        public static string MessageTRaiseAlarmWhenSensorOutOfRange
        {
            get
            {
                return ResourceManager.GetString("MessageTRaiseAlarmWhenSensorOutOfRange", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 请注意，在管理区域下更新默认配置文件 的本地化字符串。
        /// </summary>
        public static string MessageUpdateDefaultProfile
        {
            get
            {
                return ResourceManager.GetString("MessageUpdateDefaultProfile", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 提醒：低电量时无法设置水位限制值 的本地化字符串。
        /// </summary>
        public static string MessageUpdateWaterLevelLowBattery
        {
            get
            {
                return ResourceManager.GetString("MessageUpdateWaterLevelLowBattery", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 提醒：要配置水位限制并启用预测性报警，还需要配置液体的密度。 的本地化字符串。
        /// </summary>
        public static string MessageUpdateWaterLevelNotice
        {
            get
            {
                return ResourceManager.GetString("MessageUpdateWaterLevelNotice", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 正在升级 固件 的本地化字符串。
        /// </summary>
        public static string MessageUpdatingFirmware
        {
            get
            {
                return ResourceManager.GetString("MessageUpdatingFirmware", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 正在更新固件... 数据传输和传感器初始化可能需要长达 15 分钟的时间。 的本地化字符串。
        /// </summary>
        public static string MessageUpdatingFirmwareMayTakeFewMinutes
        {
            get
            {
                return ResourceManager.GetString("MessageUpdatingFirmwareMayTakeFewMinutes", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 正在更新图表 的本地化字符串。
        /// </summary>
        public static string MessageUpdatingGraph
        {
            get
            {
                return ResourceManager.GetString("MessageUpdatingGraph", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 上传失败，因为标头已损坏。 的本地化字符串。
        /// </summary>
        public static string MessageUploadedCorruptHeader
        {
            get
            {
                return ResourceManager.GetString("MessageUploadedCorruptHeader", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 上传失败，因为凭证无效。 的本地化字符串。
        /// </summary>
        public static string MessageUploadFailedInvalidCredentials
        {
            get
            {
                return ResourceManager.GetString("MessageUploadFailedInvalidCredentials", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 上传失败 - 凭证无效 的本地化字符串。
        /// </summary>
        public static string MessageUploadFailedInvalidCredentialsTitle
        {
            get
            {
                return ResourceManager.GetString("MessageUploadFailedInvalidCredentialsTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 正在更新记录器配置 的本地化字符串。
        /// </summary>
        public static string MessageUploadingConfiguration
        {
            get
            {
                return ResourceManager.GetString("MessageUploadingConfiguration", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 上传失败，因为标头已损坏。 的本地化字符串。
        /// </summary>
        public static string MessageUploadingCorruptHeader
        {
            get
            {
                return ResourceManager.GetString("MessageUploadingCorruptHeader", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 上传制造标头 的本地化字符串。
        /// </summary>
        public static string MessageUploadingManifactureHeader
        {
            get
            {
                return ResourceManager.GetString("MessageUploadingManifactureHeader", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 正在上传传感器固件映像 的本地化字符串。
        /// </summary>
        public static string MessageUploadingSensorFWImage
        {
            get
            {
                return ResourceManager.GetString("MessageUploadingSensorFWImage", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 由于凭据无效，上传失败 的本地化字符串。
        /// </summary>
        public static string MessageUploadReadoutFailedInvalidCredentials
        {
            get
            {
                return ResourceManager.GetString("MessageUploadReadoutFailedInvalidCredentials", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 记录器由 USB 供电 的本地化字符串。
        /// </summary>
        public static string MessageUSBPowered
        {
            get
            {
                return ResourceManager.GetString("MessageUSBPowered", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 仅在主机已连接时才启动 USB 会话。 的本地化字符串。
        /// </summary>
        public static string MessageUSBSession
        {
            get
            {
                return ResourceManager.GetString("MessageUSBSession", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 用户名和密码 的本地化字符串。
        /// </summary>
        public static string MessageUsernameAndPassword
        {
            get
            {
                return ResourceManager.GetString("MessageUsernameAndPassword", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 不允许用户名和密码为空 的本地化字符串。
        /// </summary>
        public static string MessageUserNamePasswordBlank
        {
            get
            {
                return ResourceManager.GetString("MessageUserNamePasswordBlank", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 正在验证 的本地化字符串。
        /// </summary>
        public static string MessageValidating
        {
            get
            {
                return ResourceManager.GetString("MessageValidating", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 未选择突发的有效传感器。 的本地化字符串。
        /// </summary>
        public static string MessageValidSensorNotSelectedForBurst
        {
            get
            {
                return ResourceManager.GetString("MessageValidSensorNotSelectedForBurst", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 未选择固定记录的有效传感器。 的本地化字符串。
        /// </summary>
        public static string MessageValidSensorNotSelectedForFixed
        {
            get
            {
                return ResourceManager.GetString("MessageValidSensorNotSelectedForFixed", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 正在核实您的账户 的本地化字符串。
        /// </summary>
        public static string MessageVerifyingAccount
        {
            get
            {
                return ResourceManager.GetString("MessageVerifyingAccount", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 请验证您 7310 上是否有活动的以太网连接。 的本地化字符串。
        /// </summary>
        public static string MessageVerifyingEthernetConnection
        {
            get
            {
                return ResourceManager.GetString("MessageVerifyingEthernetConnection", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 正在等待网络状态重新启动...  的本地化字符串。
        /// </summary>
        public static string MessageWaitingForNetwork
        {
            get
            {
                return ResourceManager.GetString("MessageWaitingForNetwork", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 WaterDensity 是自水温得出的，间隔为 15 秒。 的本地化字符串。
        /// </summary>
        public static string MessageWaterDensityDerivedError
        {
            get
            {
                return ResourceManager.GetString("MessageWaterDensityDerivedError", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 水深传感器未连接 的本地化字符串。
        /// </summary>
        public static string MessageWaterDepthSensorDisconnected
        {
            get
            {
                return ResourceManager.GetString("MessageWaterDepthSensorDisconnected", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 水位高于基准点。 的本地化字符串。
        /// </summary>
        public static string MessageWaterLevelAboveReferencePoint
        {
            get
            {
                return ResourceManager.GetString("MessageWaterLevelAboveReferencePoint", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 水位低于基准点 的本地化字符串。
        /// </summary>
        public static string MessageWaterLevelBelowReferencePoint
        {
            get
            {
                return ResourceManager.GetString("MessageWaterLevelBelowReferencePoint", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 警报限制配置： 的本地化字符串。
        /// </summary>
        public static string MessageWaterLevelChangeLimitsConfig
        {
            get
            {
                return ResourceManager.GetString("MessageWaterLevelChangeLimitsConfig", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 设置变化率报警限制 的本地化字符串。
        /// </summary>
        public static string MessageWaterLevelChangeLimitsIntro
        {
            get
            {
                return ResourceManager.GetString("MessageWaterLevelChangeLimitsIntro", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 已更新测量的变化率警报限制。 的本地化字符串。
        /// </summary>
        public static string MessageWaterLevelChangeLimitsUpdate
        {
            get
            {
                return ResourceManager.GetString("MessageWaterLevelChangeLimitsUpdate", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 参考水位警报已更改 的本地化字符串。
        /// </summary>
        public static string MessageWaterRefAlarmsChanged
        {
            get
            {
                return ResourceManager.GetString("MessageWaterRefAlarmsChanged", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 需要水温计。 的本地化字符串。
        /// </summary>
        public static string MessageWaterTempRequired
        {
            get
            {
                return ResourceManager.GetString("MessageWaterTempRequired", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 BLE 信号强度较弱 的本地化字符串。
        /// </summary>
        public static string MessageWeakBLESignalStrength
        {
            get
            {
                return ResourceManager.GetString("MessageWeakBLESignalStrength", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 记录器电池电量弱 的本地化字符串。
        /// </summary>
        public static string MessageWeakLoggerBattery
        {
            get
            {
                return ResourceManager.GetString("MessageWeakLoggerBattery", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 移动电池电量弱 的本地化字符串。
        /// </summary>
        public static string MessageWeakMobileBattery
        {
            get
            {
                return ResourceManager.GetString("MessageWeakMobileBattery", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Wi-Fi信号强度弱 的本地化字符串。
        /// </summary>
        public static string MessageWeakWiFiSignaleStrength
        {
            get
            {
                return ResourceManager.GetString("MessageWeakWiFiSignaleStrength", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 欢迎 的本地化字符串。
        /// </summary>
        public static string MessageWelcome
        {
            get
            {
                return ResourceManager.GetString("MessageWelcome", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Wi-Fi 配置已取消，因为配置过程被您中断了。 的本地化字符串。
        /// </summary>
        public static string MessageWifiConfigCancelled
        {
            get
            {
                return ResourceManager.GetString("MessageWifiConfigCancelled", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 无法获取 Wi-Fi IP 地址 的本地化字符串。
        /// </summary>
        public static string MessageWifiIpAddressCouldNotbeObtained
        {
            get
            {
                return ResourceManager.GetString("MessageWifiIpAddressCouldNotbeObtained", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 因为 Wi-Fi 测试连接已被您中断，所以已被取消。 的本地化字符串。
        /// </summary>
        public static string MessageWifiTestConnectionCancelled
        {
            get
            {
                return ResourceManager.GetString("MessageWifiTestConnectionCancelled", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 雨刷配置成功 的本地化字符串。
        /// </summary>
        public static string MessageWiperConfiguredSuccessfully
        {
            get
            {
                return ResourceManager.GetString("MessageWiperConfiguredSuccessfully", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 雨刷开始擦拭 的本地化字符串。
        /// </summary>
        public static string MessageWiperStartedWiping
        {
            get
            {
                return ResourceManager.GetString("MessageWiperStartedWiping", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 雨刷停止擦拭 的本地化字符串。
        /// </summary>
        public static string MessageWiperStoppedWiping
        {
            get
            {
                return ResourceManager.GetString("MessageWiperStoppedWiping", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 写入列 的本地化字符串。
        /// </summary>
        public static string MessageWritingColumn
        {
            get
            {
                return ResourceManager.GetString("MessageWritingColumn", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 正在编写数据 的本地化字符串。
        /// </summary>
        public static string MessageWritingData
        {
            get
            {
                return ResourceManager.GetString("MessageWritingData", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 写入行 的本地化字符串。
        /// </summary>
        public static string MessageWritingRow
        {
            get
            {
                return ResourceManager.GetString("MessageWritingRow", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 需要互联网连接 的本地化字符串。
        /// </summary>
        public static string MessgeInternetConnectivityRequired
        {
            get
            {
                return ResourceManager.GetString("MessgeInternetConnectivityRequired", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 分钟 的本地化字符串。
        /// </summary>
        public static string Min
        {
            get
            {
                return ResourceManager.GetString("Min", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 突发间隔应长于 2 秒 的本地化字符串。
        /// </summary>
        public static string MinBurstIntervalError
        {
            get
            {
                return ResourceManager.GetString("MinBurstIntervalError", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 记录间隔应该大于 1 秒 的本地化字符串。
        /// </summary>
        public static string MinLoggingIntervalError
        {
            get
            {
                return ResourceManager.GetString("MinLoggingIntervalError", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 分钟 的本地化字符串。
        /// </summary>
        public static string Mins
        {
            get
            {
                return ResourceManager.GetString("Mins", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 最小灵敏度 的本地化字符串。
        /// </summary>
        public static string MinSensitivity
        {
            get
            {
                return ResourceManager.GetString("MinSensitivity", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Modbus 模块 的本地化字符串。
        /// </summary>
        public static string ModbusModule
        {
            get
            {
                return ResourceManager.GetString("ModbusModule", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 模块 的本地化字符串。
        /// </summary>
        public static string Module
        {
            get
            {
                return ResourceManager.GetString("Module", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 正在保存参考水位... 的本地化字符串。
        /// </summary>
        public static string MsgSavingRefWaterLevel
        {
            get
            {
                return ResourceManager.GetString("MsgSavingRefWaterLevel", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 未提供 Wi-Fi 凭证，但网络类型设置为 Wi-Fi。 的本地化字符串。
        /// </summary>
        public static string NetworkTypeMismatchStatus
        {
            get
            {
                return ResourceManager.GetString("NetworkTypeMismatchStatus", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 新的增益调整 的本地化字符串。
        /// </summary>
        public static string NewGainAdjustmentLabel
        {
            get
            {
                return ResourceManager.GetString("NewGainAdjustmentLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 新的偏移调整 的本地化字符串。
        /// </summary>
        public static string NewOffsetAdjustmentLabel
        {
            get
            {
                return ResourceManager.GetString("NewOffsetAdjustmentLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 仅当关闭电源时，才能应用网关配置。 的本地化字符串。
        /// </summary>
        public static string NghlGatewayConfigurationWarningMessage
        {
            get
            {
                return ResourceManager.GetString("NghlGatewayConfigurationWarningMessage", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 在向导过程中，网关将自动关闭。 的本地化字符串。
        /// </summary>
        public static string NghlGatewayWarningMessage
        {
            get
            {
                return ResourceManager.GetString("NghlGatewayWarningMessage", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 如果只想启动设备设置，请关闭向导。 的本地化字符串。
        /// </summary>
        public static string NghlLaunchDevSettings
        {
            get
            {
                return ResourceManager.GetString("NghlLaunchDevSettings", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 迁移完成。准备分配设备。 的本地化字符串。
        /// </summary>
        public static string NghlMigrationCompleteMessage
        {
            get
            {
                return ResourceManager.GetString("NghlMigrationCompleteMessage", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 正在迁移数据。这可能需要几分钟才能完成。请耐心等待。 的本地化字符串。
        /// </summary>
        public static string NghlMigrationInProgressMessage
        {
            get
            {
                return ResourceManager.GetString("NghlMigrationInProgressMessage", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 警告：控制帽子未安装 的本地化字符串。
        /// </summary>
        public static string NoCapInstalledWarning
        {
            get
            {
                return ResourceManager.GetString("NoCapInstalledWarning", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 没有可用的派生系列 的本地化字符串。
        /// </summary>
        public static string NoDerivedSeries
        {
            get
            {
                return ResourceManager.GetString("NoDerivedSeries", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Shuttle 上没有可用的文件 的本地化字符串。
        /// </summary>
        public static string NoFilesAvailableOnShuttle
        {
            get
            {
                return ResourceManager.GetString("NoFilesAvailableOnShuttle", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 未选择测量的校准点 的本地化字符串。
        /// </summary>
        public static string NoMeasuredCalibrationPointsSelected
        {
            get
            {
                return ResourceManager.GetString("NoMeasuredCalibrationPointsSelected", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 标称电导 的本地化字符串。
        /// </summary>
        public static string NominalConductanceLabel
        {
            get
            {
                return ResourceManager.GetString("NominalConductanceLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 标称电导率 的本地化字符串。
        /// </summary>
        public static string NominalConductivityLabel
        {
            get
            {
                return ResourceManager.GetString("NominalConductivityLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 根据EN 27888进行非线性天然水补偿 的本地化字符串。
        /// </summary>
        public static string NonlinearNaturalWaterCompensationperEN27888
        {
            get
            {
                return ResourceManager.GetString("NonlinearNaturalWaterCompensationperEN27888", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 基于PSS78的非线性海水补偿 的本地化字符串。
        /// </summary>
        public static string NonlinearSeaWaterCompensationbasedonPSS78
        {
            get
            {
                return ResourceManager.GetString("NonlinearSeaWaterCompensationbasedonPSS78", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 带变量名 的本地化字符串。
        /// </summary>
        public static string NonZeroCalibrationPointTitle
        {
            get
            {
                return ResourceManager.GetString("NonZeroCalibrationPointTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 带变量名 的本地化字符串。
        /// </summary>
        public static string NonZeroCalibrationPointValueError
        {
            get
            {
                return ResourceManager.GetString("NonZeroCalibrationPointValueError", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 示例数量： 的本地化字符串。
        /// </summary>
        public static string NoOfSamplesInfoLabel
        {
            get
            {
                return ResourceManager.GetString("NoOfSamplesInfoLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 没有传感器信息。请稍等片刻，然后重试。 的本地化字符串。
        /// </summary>
        public static string NoSensorMessage
        {
            get
            {
                return ResourceManager.GetString("NoSensorMessage", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 警报 的本地化字符串。
        /// </summary>
        public static string NoSensorTitle
        {
            get
            {
                return ResourceManager.GetString("NoSensorTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 未下载 的本地化字符串。
        /// </summary>
        public static string NotDownloaded
        {
            get
            {
                return ResourceManager.GetString("NotDownloaded", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 未提供温度 - %SAT Assistant 错误 的本地化字符串。
        /// </summary>
        public static string NoTempErrorApplyingPctSatAssistant
        {
            get
            {
                return ResourceManager.GetString("NoTempErrorApplyingPctSatAssistant", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 状态未初始化 的本地化字符串。
        /// </summary>
        public static string NotInitialized
        {
            get
            {
                return ResourceManager.GetString("NotInitialized", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 不是现在 的本地化字符串。
        /// </summary>
        public static string NotNow
        {
            get
            {
                return ResourceManager.GetString("NotNow", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 十一月 的本地化字符串。
        /// </summary>
        public static string NovemberMonthLabel
        {
            get
            {
                return ResourceManager.GetString("NovemberMonthLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 转换数量到 的本地化字符串。
        /// </summary>
        public static string NumberOfTransitionsTo
        {
            get
            {
                return ResourceManager.GetString("NumberOfTransitionsTo", resourceCulture);
            }
        }

        public static string ObusModule
        {
            get
            {
                return ResourceManager.GetString("ObusModule", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 十月 的本地化字符串。
        /// </summary>
        public static string OctoberMonthLabel
        {
            get
            {
                return ResourceManager.GetString("OctoberMonthLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 关 的本地化字符串。
        /// </summary>
        public static string Off
        {
            get
            {
                return ResourceManager.GetString("Off", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 新偏移调整 = 可编辑 + 当前偏移调整 的本地化字符串。
        /// </summary>
        public static string OffsetAdjustmentLabel
        {
            get
            {
                return ResourceManager.GetString("OffsetAdjustmentLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 找到旧版校准；为传感器 {0} 创建新的校准文件。继续前请更新固件。 的本地化字符串。
        /// </summary>
        public static string OldCalibrationFoundMessage
        {
            get
            {
                return ResourceManager.GetString("OldCalibrationFoundMessage", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 打开 的本地化字符串。
        /// </summary>
        public static string On
        {
            get
            {
                return ResourceManager.GetString("On", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 接收广告 的本地化字符串。
        /// </summary>
        public static string Option_Advertisement_Received
        {
            get
            {
                return ResourceManager.GetString("Option_Advertisement_Received", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 发现时间 的本地化字符串。
        /// </summary>
        public static string Option_DiscoveryTime
        {
            get
            {
                return ResourceManager.GetString("Option_DiscoveryTime", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 组 的本地化字符串。
        /// </summary>
        public static string Option_Group
        {
            get
            {
                return ResourceManager.GetString("Option_Group", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 模型 的本地化字符串。
        /// </summary>
        public static string Option_Model
        {
            get
            {
                return ResourceManager.GetString("Option_Model", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 姓名 的本地化字符串。
        /// </summary>
        public static string Option_Name
        {
            get
            {
                return ResourceManager.GetString("Option_Name", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 序列号： 的本地化字符串。
        /// </summary>
        public static string Option_SerialNumber
        {
            get
            {
                return ResourceManager.GetString("Option_SerialNumber", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 其他 的本地化字符串。
        /// </summary>
        public static string Other
        {
            get
            {
                return ResourceManager.GetString("Other", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 该值将自动计算 的本地化字符串。
        /// </summary>
        public static string OtherManualInputLabel
        {
            get
            {
                return ResourceManager.GetString("OtherManualInputLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 输出系列 的本地化字符串。
        /// </summary>
        public static string OutputSeries
        {
            get
            {
                return ResourceManager.GetString("OutputSeries", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 参数 的本地化字符串。
        /// </summary>
        public static string Parameters
        {
            get
            {
                return ResourceManager.GetString("Parameters", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 停车位置 1 必须在 0 到 179 度之间 且不等于停车位置 2。 的本地化字符串。
        /// </summary>
        public static string ParkPosition1ErrorMessage
        {
            get
            {
                return ResourceManager.GetString("ParkPosition1ErrorMessage", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 停车位置 1（度） 的本地化字符串。
        /// </summary>
        public static string ParkPosition1Text
        {
            get
            {
                return ResourceManager.GetString("ParkPosition1Text", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 停车位置 2 必须在 0 到 179 度之间 且不能等于停车位置 1 的本地化字符串。
        /// </summary>
        public static string ParkPosition2ErrorMessage
        {
            get
            {
                return ResourceManager.GetString("ParkPosition2ErrorMessage", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 停车位置 2（度） 的本地化字符串。
        /// </summary>
        public static string ParkPosition2Text
        {
            get
            {
                return ResourceManager.GetString("ParkPosition2Text", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 解析校准 CSV 文件 的本地化字符串。
        /// </summary>
        public static string ParseCSVFileTitle
        {
            get
            {
                return ResourceManager.GetString("ParseCSVFileTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 启动记录后，无法停止或启动，密码恢复到英语。 的本地化字符串。
        /// </summary>
        public static string PasswordNote
        {
            get
            {
                return ResourceManager.GetString("PasswordNote", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 使用密码保护以将记录器配置更改锁定在 FDCAP 记录器和应用程序上 的本地化字符串。
        /// </summary>
        public static string PasswordProtectConfigLabel
        {
            get
            {
                return ResourceManager.GetString("PasswordProtectConfigLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 拉链条 的本地化字符串。
        /// </summary>
        public static string PauseIntervalLabel
        {
            get
            {
                return ResourceManager.GetString("PauseIntervalLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 警报 的本地化字符串。
        /// </summary>
        public static string PDFAlarmLabel
        {
            get
            {
                return ResourceManager.GetString("PDFAlarmLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 警报概要 的本地化字符串。
        /// </summary>
        public static string PDFAlarmReportTitle
        {
            get
            {
                return ResourceManager.GetString("PDFAlarmReportTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 不 的本地化字符串。
        /// </summary>
        public static string PDFAlarmStateNo
        {
            get
            {
                return ResourceManager.GetString("PDFAlarmStateNo", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 是 的本地化字符串。
        /// </summary>
        public static string PDFAlarmStateYes
        {
            get
            {
                return ResourceManager.GetString("PDFAlarmStateYes", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 审计报告 的本地化字符串。
        /// </summary>
        public static string PDFAuditReportTitle
        {
            get
            {
                return ResourceManager.GetString("PDFAuditReportTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 连续样本 的本地化字符串。
        /// </summary>
        public static string PDFConsecutiveLabel
        {
            get
            {
                return ResourceManager.GetString("PDFConsecutiveLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 已标记样本 的本地化字符串。
        /// </summary>
        public static string PDFCumulativeLabel
        {
            get
            {
                return ResourceManager.GetString("PDFCumulativeLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 每日统计 的本地化字符串。
        /// </summary>
        public static string PDFDailyStatsTitle
        {
            get
            {
                return ResourceManager.GetString("PDFDailyStatsTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 结束日期 的本地化字符串。
        /// </summary>
        public static string PDFEndDateAlarmLabel
        {
            get
            {
                return ResourceManager.GetString("PDFEndDateAlarmLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 第一个样品： 的本地化字符串。
        /// </summary>
        public static string PDFFirstSampleLabel
        {
            get
            {
                return ResourceManager.GetString("PDFFirstSampleLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 温度警报报告 的本地化字符串。
        /// </summary>
        public static string PDFHumidityAlarmReportTitle
        {
            get
            {
                return ResourceManager.GetString("PDFHumidityAlarmReportTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 无安全带 的本地化字符串。
        /// </summary>
        public static string PDFNoAlarmLabel
        {
            get
            {
                return ResourceManager.GetString("PDFNoAlarmLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 开始日期 的本地化字符串。
        /// </summary>
        public static string PDFStartDateAlarmLabel
        {
            get
            {
                return ResourceManager.GetString("PDFStartDateAlarmLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 统计 的本地化字符串。
        /// </summary>
        public static string PDFStatisticsTitle
        {
            get
            {
                return ResourceManager.GetString("PDFStatisticsTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 警报类型 的本地化字符串。
        /// </summary>
        public static string PDFTableAlarmTypeLabel
        {
            get
            {
                return ResourceManager.GetString("PDFTableAlarmTypeLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 温湿度 的本地化字符串。
        /// </summary>
        public static string PDFTableAmbientLabel
        {
            get
            {
                return ResourceManager.GetString("PDFTableAmbientLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 日期时间 的本地化字符串。
        /// </summary>
        public static string PDFTableDateTimeLabel
        {
            get
            {
                return ResourceManager.GetString("PDFTableDateTimeLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 持续时间 的本地化字符串。
        /// </summary>
        public static string PDFTableDurationLabel
        {
            get
            {
                return ResourceManager.GetString("PDFTableDurationLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 活动 的本地化字符串。
        /// </summary>
        public static string PDFTableEventLabel
        {
            get
            {
                return ResourceManager.GetString("PDFTableEventLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 射程 的本地化字符串。
        /// </summary>
        public static string PDFTableInRangeLabel
        {
            get
            {
                return ResourceManager.GetString("PDFTableInRangeLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 纬度 的本地化字符串。
        /// </summary>
        public static string PDFTableLatLabel
        {
            get
            {
                return ResourceManager.GetString("PDFTableLatLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 经度 的本地化字符串。
        /// </summary>
        public static string PDFTableLongLabel
        {
            get
            {
                return ResourceManager.GetString("PDFTableLongLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 最大值 的本地化字符串。
        /// </summary>
        public static string PDFTableMaximumLabel
        {
            get
            {
                return ResourceManager.GetString("PDFTableMaximumLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 平均值 的本地化字符串。
        /// </summary>
        public static string PDFTableMeanAvgLabel
        {
            get
            {
                return ResourceManager.GetString("PDFTableMeanAvgLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 动能温度平均值 的本地化字符串。
        /// </summary>
        public static string PDFTableMeanKineticTempLabel
        {
            get
            {
                return ResourceManager.GetString("PDFTableMeanKineticTempLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 最小值 的本地化字符串。
        /// </summary>
        public static string PDFTableMinimumLabel
        {
            get
            {
                return ResourceManager.GetString("PDFTableMinimumLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 最小最大 的本地化字符串。
        /// </summary>
        public static string PDFTableMinMaxLabel
        {
            get
            {
                return ResourceManager.GetString("PDFTableMinMaxLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 超出范围 的本地化字符串。
        /// </summary>
        public static string PDFTableOutRangeLabel
        {
            get
            {
                return ResourceManager.GetString("PDFTableOutRangeLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 统计 的本地化字符串。
        /// </summary>
        public static string PDFTableStatisticsLabel
        {
            get
            {
                return ResourceManager.GetString("PDFTableStatisticsLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 标准差 的本地化字符串。
        /// </summary>
        public static string PDFTableStdDevLabel
        {
            get
            {
                return ResourceManager.GetString("PDFTableStdDevLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 用户 的本地化字符串。
        /// </summary>
        public static string PDFTableUserLabel
        {
            get
            {
                return ResourceManager.GetString("PDFTableUserLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 温度警报报告 的本地化字符串。
        /// </summary>
        public static string PDFTemperatureAlarmReportTitle
        {
            get
            {
                return ResourceManager.GetString("PDFTemperatureAlarmReportTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 0% 饱和度测量 的本地化字符串。
        /// </summary>
        public static string Percent0SaturationMeasuredLabel
        {
            get
            {
                return ResourceManager.GetString("Percent0SaturationMeasuredLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 0% 饱和度结果： 的本地化字符串。
        /// </summary>
        public static string Percent0SaturationResultLabel
        {
            get
            {
                return ResourceManager.GetString("Percent0SaturationResultLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 100% 饱和度计算 的本地化字符串。
        /// </summary>
        public static string Percent100SaturationCalculatedLabel
        {
            get
            {
                return ResourceManager.GetString("Percent100SaturationCalculatedLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 100% 饱和度已测量 的本地化字符串。
        /// </summary>
        public static string Percent100SaturationMeasuredLabel
        {
            get
            {
                return ResourceManager.GetString("Percent100SaturationMeasuredLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 100% 饱和度结果： 的本地化字符串。
        /// </summary>
        public static string Percent100SaturationResultLabel
        {
            get
            {
                return ResourceManager.GetString("Percent100SaturationResultLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 百分比时间 的本地化字符串。
        /// </summary>
        public static string PercentTime
        {
            get
            {
                return ResourceManager.GetString("PercentTime", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 未选择有效的选取器 的本地化字符串。
        /// </summary>
        public static string PickerSelectionErrorMessage
        {
            get
            {
                return ResourceManager.GetString("PickerSelectionErrorMessage", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 将记录仪放在 0% 饱和度环境中，然后单击“测量 0% 饱和度”按钮进行下一步。 的本地化字符串。
        /// </summary>
        public static string PlaceLoggerIn0SaturedEnvironmentMessage
        {
            get
            {
                return ResourceManager.GetString("PlaceLoggerIn0SaturedEnvironmentMessage", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 将记录仪放入 100% 浸泡环境中，然后单击“测量 100% 浸泡”按钮进行下一步。 的本地化字符串。
        /// </summary>
        public static string PlaceLoggerIn100SaturedEnvironmentMessage
        {
            get
            {
                return ResourceManager.GetString("PlaceLoggerIn100SaturedEnvironmentMessage", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 计划名称： 的本地化字符串。
        /// </summary>
        public static string PlanNameLabel
        {
            get
            {
                return ResourceManager.GetString("PlanNameLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 请输入值 的本地化字符串。
        /// </summary>
        public static string PleaseEnterValue
        {
            get
            {
                return ResourceManager.GetString("PleaseEnterValue", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 校准前电导率 的本地化字符串。
        /// </summary>
        public static string PreCalConductivityLabel
        {
            get
            {
                return ResourceManager.GetString("PreCalConductivityLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 探针警报类型 (C/F) 的本地化字符串。
        /// </summary>
        public static string ProbeAlarmTypeLabel
        {
            get
            {
                return ResourceManager.GetString("ProbeAlarmTypeLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 测试用探针无需校准。 的本地化字符串。
        /// </summary>
        public static string ProbeNote
        {
            get
            {
                return ResourceManager.GetString("ProbeNote", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 继续校准 按钮 的本地化字符串。
        /// </summary>
        public static string ProceedToCalButton
        {
            get
            {
                return ResourceManager.GetString("ProceedToCalButton", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 电导率/电阻率至盐度转换 的本地化字符串。
        /// </summary>
        public static string PSCompensationAssistanLabel
        {
            get
            {
                return ResourceManager.GetString("PSCompensationAssistanLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 PSU（警报限制） 的本地化字符串。
        /// </summary>
        public static string PSUText
        {
            get
            {
                return ResourceManager.GetString("PSUText", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 脉冲范围 的本地化字符串。
        /// </summary>
        public static string PulseRange
        {
            get
            {
                return ResourceManager.GetString("PulseRange", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 脉冲调整 的本地化字符串。
        /// </summary>
        public static string PulseScalingAssistant
        {
            get
            {
                return ResourceManager.GetString("PulseScalingAssistant", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 将脉冲数据辅助计算的附加偏移量应用为脉冲缩放（偏移量） 的本地化字符串。
        /// </summary>
        public static string PulseScalingDataAssistantAppliedMessage
        {
            get
            {
                return ResourceManager.GetString("PulseScalingDataAssistantAppliedMessage", resourceCulture);
            }
        }
    }
}
