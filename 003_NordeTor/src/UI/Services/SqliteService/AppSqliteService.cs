/*
 * Manages the app's local SQLite database: it creates every table, migrates the stored schema
 * version, drops tables or deletes the database file, seeds one default logger profile per
 * supported model number, and copies a connected device's live settings back into the stored
 * profile for its model. Seeding runs top down from LoggerProfileSeedAsync, which inserts the
 * profile row first and then its channel, logging option, logging mode and interval rows, all
 * keyed by the new profile ID. UpdateDefaultProfileData later loads that same profile graph
 * through GetProfileData, overwrites it from the device's properties, deletes child rows it
 * replaces, and saves the graph with its children. Tables must exist before seeding or updating.
 * Most public methods catch exceptions, log them and report failure through a false result instead
 * of throwing.
 */
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using NordeTor.BL.Helpers;
using NordeTor.UI.Models.Database;
using NordeTor.UI.Interfaces;
using NordeTor.UI.Models.Database.Enums;
using LorraVex;
using LorraVex.Common;
using LorraVex.Devices;
using LorraVex.Devices.Configuration;
using LorraVex.Devices.Properties;
using LorraVex.Sensors;
using LorraVex.Utilities;
using SQLite;

namespace NordeTor.UI.Services.SqliteService
{
    /// <summary>
    /// Holds no state of its own beyond the injected dependencies and one static serializer
    /// setting, so everything it reads or writes lives in the database.
    /// </summary>
    public class AppSqliteService : IAppSqliteService
    {
        /// <summary>
        /// Supplies both the shared async connection used by most methods and the file path that
        /// PerformDBMigration opens a second, synchronous connection on.
        /// </summary>
        private readonly ISqliteConnectionProvider _sqliteConnectionProvider;
        /// <summary>
        /// Only DeleteDatabase uses this, to find the folder that holds the database file.
        /// </summary>
        private readonly IPlatformService _platformService;
        /// <summary>
        /// Each repository wraps one table model; the profile, channel, alarm, scaling, CO2
        /// calibration and logging repositories do the reads, inserts and deletes below.
        /// </summary>
        private readonly ISqliteRepository<GroupsDBModel> _groupsRepository;
        private readonly ISqliteRepository<KnownDevicesDBModel> _knownDeviceRepository;
        private readonly ISqliteRepository<DevicesOrderByDBModel> _devicesOrderByRepository;
        private readonly ISqliteRepository<DevicesFilterByDBModel> _devicesFilterByRepository;
        private readonly ISqliteRepository<DashboardDBModel> _dashboardRepository;
        private readonly ISqliteRepository<ConfigUploadQueueDBModel> _configUplodQueueRepository;
        private readonly ISqliteRepository<AlarmModel> _alarmRepository;
        private readonly ISqliteRepository<CO2CalibrationModel> _cO2CalibrationRepository;
        private readonly ISqliteRepository<ChannelDetailsModel> _channelDetailsRepository;
        private readonly ISqliteRepository<FixedLoggingModeStatisticsModel> _fixedLoggingModeStatisticsRepository;
        private readonly ISqliteRepository<LoggingIntervalModel> _loggingIntervalRepository;
        private readonly ISqliteRepository<LoggingModeModel> _loggingModeRepository;
        private readonly ISqliteRepository<LoggingOptionsModel> _loggingOptionsRepository;
        private readonly ISqliteRepository<ProfileInfoModel> _profileInfoRepository;
        private readonly ISqliteRepository<ScalingInfoModel> _scalingInfoRepository;
        private readonly ISqliteRepository<MixpanelEventModel> _mixpanelEventRepository;

        /// <summary>
        /// Only stores the injected dependencies; no database work happens until a method is
        /// called, so construction succeeds even before any table exists.
        /// </summary>
        public AppSqliteService(ISqliteConnectionProvider sqliteConnectionProvider,
                                IPlatformService platformService,
                                ISqliteRepository<GroupsDBModel> groupsRepository,
                                ISqliteRepository<KnownDevicesDBModel> knownDeviceRepository,
                                ISqliteRepository<DevicesOrderByDBModel> devicesOrderByRepository,
                                ISqliteRepository<DevicesFilterByDBModel> devicesFilterByRepository,
                                ISqliteRepository<DashboardDBModel> dashboardRepository,
                                ISqliteRepository<ConfigUploadQueueDBModel> configUploadQueueRepository,
                                ISqliteRepository<AlarmModel> alarmRepository,
                                ISqliteRepository<CO2CalibrationModel> cO2CalibrationRepository,
                                ISqliteRepository<ChannelDetailsModel> channelDetailsRepository,
                                ISqliteRepository<FixedLoggingModeStatisticsModel> fixedLoggingModeStatisticsRepository,
                                ISqliteRepository<LoggingIntervalModel> loggingIntervalRepository,
                                ISqliteRepository<LoggingModeModel> loggingModeRepository,
                                ISqliteRepository<LoggingOptionsModel> loggingOptionsRepository,
                                ISqliteRepository<ProfileInfoModel> profileInfoRepository,
                                ISqliteRepository<ScalingInfoModel> scalingInfoRepository,
                                ISqliteRepository<MixpanelEventModel> mixpanelEventRepository)
        {
            _sqliteConnectionProvider = sqliteConnectionProvider;
            _platformService = platformService;
            _groupsRepository = groupsRepository;
            _knownDeviceRepository = knownDeviceRepository;
            _devicesOrderByRepository = devicesOrderByRepository;
            _devicesFilterByRepository = devicesFilterByRepository;
            _dashboardRepository = dashboardRepository;
            _configUplodQueueRepository = configUploadQueueRepository;
            _alarmRepository = alarmRepository;
            _cO2CalibrationRepository = cO2CalibrationRepository;
            _channelDetailsRepository = channelDetailsRepository;
            _fixedLoggingModeStatisticsRepository = fixedLoggingModeStatisticsRepository;
            _loggingIntervalRepository = loggingIntervalRepository;
            _loggingModeRepository = loggingModeRepository;
            _loggingOptionsRepository = loggingOptionsRepository;
            _profileInfoRepository = profileInfoRepository;
            _scalingInfoRepository = scalingInfoRepository;
            _mixpanelEventRepository = mixpanelEventRepository;
        }

        /// <summary>
        /// Creates each table model in turn on the shared async connection and returns true only
        /// when every call succeeds.
        /// </summary>
        public async Task<bool> CreateTables()
        {
            var IsTableCreated = false;
            try
            {
                ApplicationLogger._LogInfo(this, "Initializing Database", nameof(CreateTables));

                // With sqlite-net, CreateTableAsync creates a missing table and adds columns a
                // model has gained, leaving existing rows in place, so this can run against a
                // database that already has data.
                var db = _sqliteConnectionProvider.SqliteAsyncConnection;
                await db.CreateTableAsync<GroupsDBModel>();
                await db.CreateTableAsync<KnownDevicesDBModel>();
                await db.CreateTableAsync<DevicesOrderByDBModel>();
                await db.CreateTableAsync<DevicesFilterByDBModel>();
                await db.CreateTableAsync<DashboardDBModel>();
                await db.CreateTableAsync<ConfigUploadQueueDBModel>();
                await db.CreateTableAsync<AlarmModel>();
                await db.CreateTableAsync<CO2CalibrationModel>();
                await db.CreateTableAsync<ChannelDetailsModel>();
                await db.CreateTableAsync<FixedLoggingModeStatisticsModel>();
                await db.CreateTableAsync<LoggingIntervalModel>();
                await db.CreateTableAsync<LoggingModeModel>();
                await db.CreateTableAsync<LoggingOptionsModel>();
                await db.CreateTableAsync<ProfileInfoModel>();
                await db.CreateTableAsync<ScalingInfoModel>();
                await db.CreateTableAsync<UserModel>();
                await db.CreateTableAsync<OrganizationModel>();
                await db.CreateTableAsync<DataPlanDetailModel>();
                await db.CreateTableAsync<UserOrganizationModel>();
                await db.CreateTableAsync<DeviceModel>();
                await db.CreateTableAsync<ConductivityCalibrationModel>();
                await db.CreateTableAsync<ConductivityCalibrationPointInfoModel>();
                await db.CreateTableAsync<HoboFileInfoModel>();
                await db.CreateTableAsync<MixpanelEventModel>();

                ApplicationLogger._LogInfo(this, "Database Initilization Completed", nameof(CreateTables));
                // Set only after the last CreateTableAsync returns; a failure midway leaves the
                // tables created so far in place and the method returns false.
                IsTableCreated = true;
            }
            catch (Exception ex)
            {
                // The exception is logged with its message only and not rethrown, so callers must
                // check the returned flag to know whether the schema is complete.
                ApplicationLogger._LogError(this, "Error occured while Local Db Initialization: " + ex.Message, "", nameof(CreateTables));
            }

            return IsTableCreated;
        }

        /// <summary>
        /// Drops one table by name, doubling any embedded double quote so the name stays a single
        /// quoted identifier; a name such as my"table is written as "my""table".
        /// </summary>
        public async Task<bool> DropTable(string tableName)
        {
            try
            {
                // ExecuteAsync returns the count of rows changed, and a DROP changes none, so any
                // statement that runs without error yields true, including one on a table that
                // does not exist thanks to IF EXISTS.
                return await _sqliteConnectionProvider.SqliteAsyncConnection.ExecuteAsync($"DROP TABLE IF EXISTS \"{tableName?.Replace("\"", "\"\"")}\"") == 0;
            }
            catch (Exception ex)
            {
                // Any error is logged and turned into false instead of being thrown to the caller.
                ApplicationLogger._LogError(this, ex.Message, "", nameof(DropTable));
                return false;
            }
        }

        /// <summary>
        /// Closes the shared async connection first so no open handle refers to the file, then
        /// deletes the database file under the platform's storage folder.
        /// </summary>
        public async Task<bool> DeleteDatabase()
        {

            try
            {
                await _sqliteConnectionProvider.SqliteAsyncConnection.CloseAsync();
                // The database file name comes from a service resolved through the static
                // NorsaFen.Current locator, not from the connection provider, and is combined with
                // the platform folder.
                INordeTorService onsetService = NorsaFen.Current.GetInstance<INordeTorService>();
                string appDataPath = Path.Combine(_platformService.GetPathForStoringDatabase(), onsetService.LocalDatabaseName);

                // A missing file is not an error: the method still returns true, so callers cannot
                // tell whether anything was actually deleted.
                if (File.Exists(appDataPath))
                {
                    ApplicationLogger._LogInfo(this, $"Database file exists", nameof(DeleteDatabase));
                    File.Delete(appDataPath);
                    ApplicationLogger._LogInfo(this, $"Database file deleted", nameof(DeleteDatabase));
                }
                return true;
            }
            catch (Exception ex)
            {
                // Failures from closing or deleting are logged and reported as false; if the close
                // succeeded and the delete failed, the connection is already closed at this point.
                ApplicationLogger._LogError(this, ex.Message, "", nameof(DeleteDatabase));
                return false;
            }
        }

        /// <summary>
        /// Runs profile seeding and reports whether it finished without an exception. It writes
        /// into the profile and child tables, so CreateTables must have run first. Seeding only
        /// adds models that are missing, so repeated calls add nothing once every model has a
        /// profile.
        /// </summary>
        public async Task<bool> SeedData()
        {
            var IsDataSeeded = false;
            try
            {
                await LoggerProfileSeedAsync();
                IsDataSeeded = true;

                ApplicationLogger._LogInfo(this, "Initial Data Seeding is Completed.", nameof(SeedData));
            }
            catch (Exception ex)
            {
                // Failures go through the info log, with message and stack trace, and the method
                // returns false rather than throwing.
                ApplicationLogger._LogInfo(this, "Error occured while Migrating to Local DB. " + ex.Message + " \n " + ex.StackTrace, nameof(SeedData));
            }
            return IsDataSeeded;
        }

        /// <summary>
        /// Json.NET setting that writes $id and $ref markers, so an object referenced more than
        /// once, or inside a cycle, is serialized once and restored as one shared instance.
        /// </summary>
        private static JsonSerializerSettings _dashboardSerializationSetting = new JsonSerializerSettings
        {
            PreserveReferencesHandling = PreserveReferencesHandling.Objects
        };

        /// <summary>
        /// Copies a device's current configuration into the stored profile for its model number and
        /// saves the whole graph. If no profile matches, nothing is written and no error is logged.
        /// </summary>
        public async Task UpdateDefaultProfileData(IDevice device)
        {
            try
            {
                // GetProfileData can redirect the model number to another model's profile, so two
                // models can end up updating the same stored row.
                var piModel = await GetProfileData(device.Properties.ModelNumber.Value);
                if (piModel != null)
                {
                    piModel.ProfileName = device.Properties.Description.Value;
                    // The upload option depends only on the gateway flag: true selects the connect
                    // option, false selects Local.
                    piModel.UploadOptionType = device.Properties.IsGatewayLogger.Value ? UploadOptionType.HOBOConnect : UploadOptionType.Local;
                    // The byte stored under MaintainVisualAlarm is cast straight to the enum; a
                    // device without that property makes the as-cast null and the catch at the end
                    // logs the failure.
                    piModel.VisualAlarmsUntilType = (VisualAlarmsUntilType)(device["MaintainVisualAlarm"] as IDeviceProperty<byte>).Value;
                    var channelDetails = piModel.Channels;
                    // Device channels are walked in ordinal order; stored channels with no
                    // matching device channel keep their stored values.
                    foreach (var deviceChannel in UtilityMethods.GetOrderedChannelsByOrdinal(device.Properties.Channels))
                    {
                        // Models with dynamic ordinals match stored channels by sensor ID, because
                        // a sensor's ordinal can differ from the seeded one; other models match by
                        // ordinal. Example: a stored channel seeded as number 7 with sensor 86
                        // matches a device channel carrying sensor 86 even if the device reports
                        // it at ordinal 5.
                        var channelDetail = UtilityMethods.IsLoggerHasDynamicOrdinals(device.Properties.ModelNumber.Value) ?
                                            channelDetails.FirstOrDefault(x => x.SensorId == deviceChannel.SensorSpec.SID) :
                                            channelDetails.FirstOrDefault(x => x.ChannelNumber == deviceChannel.Ordinal);
                        if (channelDetail != null)
                        {
                            // Overwriting the number keeps the stored ordinal in step with the
                            // device, which matters when the match above was made by sensor ID; in
                            // the example the stored channel becomes number 5.
                            channelDetail.ChannelNumber = deviceChannel.Ordinal;
                            channelDetail.ChannelName = deviceChannel.ChannelName;
                            channelDetail.IsLoggingEnabled = deviceChannel.IsLoggingEnabled;
                            // An alarm row is kept only while at least one limit is enabled, and a
                            // disabled limit is stored as null rather than keeping its last value.
                            if (deviceChannel.HighAlarmEnabled || deviceChannel.LowAlarmEnabled)
                            {
                                var am = new AlarmModel
                                {
                                    TriggerType = deviceChannel.AlarmTrigger,
                                    ChannelDetailsId = channelDetail.ID,
                                    HighAlarmValue = (deviceChannel.HighAlarmEnabled) ? deviceChannel.HighAlarm : default(double?),
                                    LowAlarmValue = (deviceChannel.LowAlarmEnabled) ? deviceChannel.LowAlarm : default(double?),
                                    DurationTime = deviceChannel.AlarmRaiseAfterTime.TotalSeconds,
                                    HighAlarmEnabled = deviceChannel.HighAlarmEnabled,
                                    LowAlarmEnabled = deviceChannel.LowAlarmEnabled
                                };
                                // Reusing the existing alarm's ID lets the save update that row
                                // instead of adding a second alarm for the same channel.
                                if (channelDetail.Alarm != null)
                                {
                                    am.ID = channelDetail.Alarm.ID;
                                }
                                channelDetail.Alarm = am;
                            }
                            else
                            {
                                if (channelDetail.Alarm != null)
                                {
                                    // The alarm row is deleted at once, before the final save, so
                                    // it stays deleted even if a later step throws.
                                    await _alarmRepository.DeleteRecord(channelDetail.Alarm);
                                    channelDetail.Alarm = null;
                                }
                            }

                            // CO2 channels rebuild their calibration record while keeping the
                            // stored record's ID; this reads channelDetail.CO2Calibration.ID, so
                            // the stored channel must already carry a calibration record, as
                            // seeding gives the third channel of 9219.
                            if (deviceChannel.SensorSpec.SensorType == SensorType.CO2)
                            {
                                var co2CalModel = new CO2CalibrationModel
                                {
                                    ID = channelDetail.CO2Calibration.ID,
                                    ChannelDetailsId = channelDetail.ID,
                                    IsAltitudeCompansationEnabled = (deviceChannel as CO2Channel).UseAltituteCompansation,
                                    AltitudeValue = (deviceChannel as CO2Channel).AltitudeValue,
                                    AltitudeUnitsInMetric = (deviceChannel as CO2Channel).AltitudeUnitsInMetric,
                                };
                                // Both flags give All, only manual gives Manual, only auto gives
                                // Auto; with neither set the property keeps the enum's default
                                // value.
                                if ((deviceChannel as CO2Channel).UseManualCalibration && (deviceChannel as CO2Channel).UseAutoCalibration)
                                {
                                    co2CalModel.CalibrationType = CalibrationType.All;
                                }
                                else if ((deviceChannel as CO2Channel).UseManualCalibration)
                                {
                                    co2CalModel.CalibrationType = CalibrationType.Manual;
                                }
                                else if ((deviceChannel as CO2Channel).UseAutoCalibration)
                                {
                                    co2CalModel.CalibrationType = CalibrationType.Auto;
                                }
                                channelDetail.CO2Calibration = co2CalModel;
                            }

                            // The old scaling row is deleted now and replaced below by a new model
                            // that carries no ID, so the save writes a fresh scaling row rather
                            // than updating the old one.
                            if (channelDetail.ScalingInfo != null)
                            {
                                await _scalingInfoRepository.DeleteRecord(channelDetail.ScalingInfo);
                            }
                            channelDetail.SensorId = deviceChannel.SensorSpec.SID;

                            var scalingInfoModel = new ScalingInfoModel { ChannelDetailsId = channelDetail.ID };
                            // Custom scaling values are copied only when the sensor allows them
                            // and otherwise stay at their defaults, while the range index is
                            // copied for every sensor.
                            if (deviceChannel.SensorSpec.AllowsCustomScaling)
                            {
                                scalingInfoModel.UserScaledHigh = deviceChannel.UserScaledHigh;
                                scalingInfoModel.UserScaledLow = deviceChannel.UserScaledLow;
                                scalingInfoModel.UserRealHigh = deviceChannel.UserRealHigh;
                                scalingInfoModel.UserRealLow = deviceChannel.UserRealLow;
                                scalingInfoModel.SeriesName = deviceChannel.SeriesName;
                                scalingInfoModel.CustomUnit = deviceChannel.CustomUnit;
                            }
                            scalingInfoModel.SensorRangeIndex = deviceChannel.ScalingRange;
                            channelDetail.ScalingInfo = scalingInfoModel;
                        }
                    }

                    // Each stored logging option is filled according to its type; device
                    // properties that are null are skipped, so the stored value stays.
                    foreach (var loggingOption in piModel.LoggingOptions)
                    {
                        if (loggingOption.LoggingOptionType == LoggingOptionType.Start)
                        {
                            if (device.Properties.StartType != null)
                            {
                                loggingOption.StartTypeValue = device.Properties.StartType.Value;
                            }

                            if (device.Properties.StartOnDate != null)
                            {
                                loggingOption.OnDateTime = device.Properties.StartOnDate.Value;
                            }
                        }
                        else if (loggingOption.LoggingOptionType == LoggingOptionType.Stop)
                        {
                            if (device.Properties.StopOnTimeType != null)
                            {
                                loggingOption.StopOnTimeValue = device.Properties.StopOnTimeType.Value;
                            }
                            if (device.Properties.StopOnMemoryType != null)
                            {
                                loggingOption.StopOnMemoryValue = device.Properties.StopOnMemoryType.Value;
                            }

                            if (device.Properties.StopOnTimeOnDate != null)
                            {
                                loggingOption.OnDateTime = device.Properties.StopOnTimeOnDate.Value;
                            }

                            if (device.Properties.StopOnTimeAfterDelay != null)
                            {
                                loggingOption.AfterDelay = device.Properties.StopOnTimeAfterDelay.Value.TotalSeconds;
                            }
                        }
                        else
                        {
                            // Any option that is neither Start nor Stop, which in seeded data is
                            // the Pause row, takes both button flags; these two properties are
                            // read directly, so a device lacking them fails the whole update
                            // through the catch below.
                            loggingOption.PauseOnButtonPush = device.Properties.StopOnButtonPush.Value;
                            loggingOption.AllowButtonRestart = device.Properties.RestartOnButtonPush.Value;
                        }
                    }


                    // The profile must already have a logging mode row, which seeding creates for
                    // each profile.
                    var lm = piModel.LoggingMode;
                    lm.ModeType = device.Properties.LoggingMode.Value;
                    // Burst mode stores the burst interval and leaves the four stats flags as
                    // stored; other modes with stats enabled store the stats sample interval and
                    // all four flags; otherwise the interval becomes 0 and all four flags false.
                    // Example: a 30 second burst interval stores 30.
                    if (lm.ModeType == LoggingMode.Burst)
                    {
                        lm.TimeInterval = device.Properties.BurstLoggingInterval.Value.TotalSeconds;
                    }
                    else if (device.Properties.IsStatsLoggingEnabled.Value)
                    {
                        lm.TimeInterval = device.Properties.FixedStatsSampleInterval.Value.TotalSeconds;
                        lm.LogStatsAvg = device.Properties.LogStatsAvg.Value;
                        lm.LogStatsMax = device.Properties.LogStatsMax.Value;
                        lm.LogStatsMin = device.Properties.LogStatsMin.Value;
                        lm.LogStatsStdDev = device.Properties.LogStatsStdDev.Value;
                    }
                    else
                    {
                        lm.TimeInterval = 0;
                        lm.LogStatsMin = lm.LogStatsStdDev = lm.LogStatsMax = lm.LogStatsAvg = false;
                    }
                    // Devices without a SendLocation property store false instead of failing.
                    piModel.CaptureLocationData = device.Properties.SendLocation?.Value ?? false;
                    // Intervals are rebuilt before FillProfileInfo and the save, so the saved
                    // graph carries the new interval list.
                    piModel.LoggingIntervals = await UpdateLoggingIntervals(device, piModel);
                    FillProfileInfo(piModel, device);
                    // Saves the profile together with the child objects changed above, passing
                    // true just as GetProfileData does when it loads the graph.
                    await _profileInfoRepository.AddOrUpdateRecordWithChildren(piModel, true);
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged with its stack trace and swallowed; callers get no
                // signal that the update failed, and rows already deleted above stay deleted.
                ApplicationLogger._LogError(this, $"Error while updating profile data {ex.Message}. Stacktrace {ex.StackTrace}", "", nameof(UpdateDefaultProfileData));
            }

        }
        /// <summary>
        /// Returns the stored profile for a model number, or null if none exists. Models 8966 and
        /// 8967 have no seeded profile of their own and reuse the 8961 and 8962 profiles; for
        /// example, 8967 returns the profile whose ModelNumber is 8962.
        /// </summary>
        public async Task<ProfileInfoModel> GetProfileData(short modelNumber)
        {
            // Every profile is loaded with its children and filtered in memory, so each call reads
            // the whole profile graph even though only one profile is returned.
            var profile = await _profileInfoRepository.GetAllRecordsWithChildren(true);
            ProfileInfoModel profileModel;
            if (modelNumber == 8966)
            {
                profileModel = profile.FirstOrDefault(x => x.ModelNumber == 8961);
            }
            else if (modelNumber == 8967)
            {
                profileModel = profile.FirstOrDefault(x => x.ModelNumber == 8962);
            }
            else
            {
                profileModel = profile.FirstOrDefault(x => x.ModelNumber == modelNumber);
            }


            return profileModel;
        }

        /// <summary>
        /// Sets model-specific display, alarm, Bluetooth and soil fields on the profile from device
        /// properties; a model number with no case leaves the profile untouched.
        /// </summary>
        private void FillProfileInfo(ProfileInfoModel profileInfoModel, IDevice device)
        {
            switch (device.Properties.ModelNumber.Value)
            {
                // These models store StealthMode into IsShowLCD as read, and AudibleAlarms into
                // IsAudibleAlarmOn; both lookups fail through the caller's catch if the property
                // is absent.
                case 9218:
                case 9219:
                    profileInfoModel.IsShowLCD = (device["StealthMode"] as IDeviceProperty<bool>).Value;
                    profileInfoModel.IsAudibleAlarmOn = (device["AudibleAlarms"] as IDeviceProperty<bool>).Value;
                    break;
                // Same as the previous group, plus the Bluetooth flag when the device exposes
                // PowerSaveBLEMode.
                case 4356:
                case 4357:
                    profileInfoModel.IsShowLCD = (device["StealthMode"] as IDeviceProperty<bool>).Value;
                    profileInfoModel.IsAudibleAlarmOn = (device["AudibleAlarms"] as IDeviceProperty<bool>).Value;
                    if (device.Properties.PowerSaveBLEMode != null)
                    {
                        profileInfoModel.IsBluetoothAlwaysOn = device.Properties.PowerSaveBLEMode.Value;
                    }

                    break;
                // These models store StealthMode in IsShowLED, and the Bluetooth flag only when
                // PowerSaveBLEMode is present.
                case 8705:
                case 8706:
                case 8961:
                case 8962:
                case 8963:
                case 8964:
                case 8965:
                case 8966:
                case 8967:
                case 8970:
                case 8971:
                case 9472:
                case 9476:
                    profileInfoModel.IsShowLED = (device["StealthMode"] as IDeviceProperty<bool>).Value;
                    if (device.Properties.PowerSaveBLEMode != null)
                    {
                        profileInfoModel.IsBluetoothAlwaysOn = device.Properties.PowerSaveBLEMode.Value;
                    }

                    break;
                // These models report a numeric PowerSavingMode instead of the Bluetooth boolean,
                // and it selects two flags at once.
                case 2502:
                case 8707:
                case 8708:
                case 8709:
                    profileInfoModel.IsShowLED = (device["StealthMode"] as IDeviceProperty<bool>).Value;
                    if (device.Properties["PowerSavingMode"] != null)
                    {
                        // The property's text form is parsed as an integer, so text that is not a
                        // number throws and ends the whole update in the caller's catch. Mode 0
                        // clears both flags, 1 sets only IsBluetoothAlwaysOn, 2 sets only
                        // IsWaterDetectBleOn, and any other value leaves both as stored.
                        var mode = int.Parse(device["PowerSavingMode"].ToString());
                        if (mode == 0)
                        {
                            profileInfoModel.IsBluetoothAlwaysOn = false;
                            profileInfoModel.IsWaterDetectBleOn = false;
                        }
                        else if (mode == 1)
                        {
                            profileInfoModel.IsBluetoothAlwaysOn = true;
                            profileInfoModel.IsWaterDetectBleOn = false;
                        }
                        else if (mode == 2)
                        {
                            profileInfoModel.IsBluetoothAlwaysOn = false;
                            profileInfoModel.IsWaterDetectBleOn = true;
                        }
                    }

                    break;
                // Soil models always read SoilType and StealthMode, and read field capacity, its
                // percent switch and the Bluetooth flag only when each is present.
                case 8968:
                case 8969:
                case 8972:
                case 8973:
                case 8974:
                    profileInfoModel.SoilType = device.Properties.SoilType.Value;
                    if (device.Properties.FieldCapacity != null)
                    {
                        profileInfoModel.FieldCapacityValue = device.Properties.FieldCapacity.Value;
                    }
                    if (device.Properties.IsPercentFieldCapacityEnabled != null)
                    {
                        profileInfoModel.IsPercentFieldCapacityEnabled = device.Properties.IsPercentFieldCapacityEnabled.Value;
                    }
                    profileInfoModel.IsShowLED = (device["StealthMode"] as IDeviceProperty<bool>).Value;
                    if (device.Properties.PowerSaveBLEMode != null)
                    {
                        profileInfoModel.IsBluetoothAlwaysOn = device.Properties.PowerSaveBLEMode.Value;
                    }

                    break;
                // 9222 has no stealth or soil type handling; only the optional field capacity
                // values and Bluetooth flag are copied.
                case 9222:
                    if (device.Properties.FieldCapacity != null)
                    {
                        profileInfoModel.FieldCapacityValue = device.Properties.FieldCapacity.Value;
                    }
                    if (device.Properties.IsPercentFieldCapacityEnabled != null)
                    {
                        profileInfoModel.IsPercentFieldCapacityEnabled = device.Properties.IsPercentFieldCapacityEnabled.Value;
                    }

                    if (device.Properties.PowerSaveBLEMode != null)
                    {
                        profileInfoModel.IsBluetoothAlwaysOn = device.Properties.PowerSaveBLEMode.Value;
                    }

                    break;
            }
        }

        /// <summary>
        /// Builds the replacement interval list for the profile; the caller assigns it to the
        /// profile and saves it with the rest of the graph.
        /// </summary>
        private async Task<List<LoggingIntervalModel>> UpdateLoggingIntervals(IDevice device, ProfileInfoModel profileData)
        {
            var loggingIntervals = new List<LoggingIntervalModel>();
            // Multi-rate devices replace every stored interval: the old rows are deleted now, and
            // the new models carry no ID, so the save inserts them.
            if (UtilityMethods.HasMultipleLoggingIntervals(device))
            {
                // Sequence numbers restart at 1 and follow the device's list order; three device
                // intervals of 60, 300 and 600 seconds become SequenceId 1, 2 and 3 with those
                // LoggingInterval values.
                int multiRateSeq = 1;
                foreach (var mr in profileData.LoggingIntervals)
                {
                    await _loggingIntervalRepository.DeleteRecord(mr);
                }

                foreach (var li in device.Properties.MultiRateLoggingIntervals.Value)
                {
                    var logInterval = new LoggingIntervalModel
                    {
                        NumberOfSamples = li.Points,
                        LoggingInterval = li.Interval.TotalSeconds,
                        ProfileId = profileData.ID,
                        SequenceId = multiRateSeq,
                        LoggingIntervalType = LoggingIntervalType.Multiple,
                    };

                    // For every model but 9222, each interval is cast to
                    // MBUSMultiRateLoggingInterval to copy its interval type, so the device list
                    // for those models must hold that type or the cast throws.
                    if (device.Properties.ModelNumber.Value != 9222)
                    {
                        logInterval.MultiRateLoggingType = ((MBUSMultiRateLoggingInterval)li).IntervalType;
                    }

                    loggingIntervals.Add(logInterval);
                    multiRateSeq++;
                }
            }
            else
            {
                // Single-interval devices overwrite the first stored interval by reusing its ID,
                // so the profile must already hold at least one interval row, which
                // LoggingIntervalSeedAsync provides; an empty list throws on the index.
                // NumberOfSamples, SequenceId and the interval type are not set here and take
                // their defaults.
                var li = new LoggingIntervalModel
                {
                    LoggingInterval = device.Properties.LoggingInterval.Value.TotalSeconds,
                    ProfileId = profileData.ID,
                    ID = profileData.LoggingIntervals[0].ID,
                };
                loggingIntervals.Add(li);
            }

            return loggingIntervals;
        }


        /// <summary>
        /// Adds a default profile and its child rows for each supported model number that has no
        /// profile yet; existing profiles are not touched.
        /// </summary>
        private async Task LoggerProfileSeedAsync()
        {
            // Supported model numbers for seeding; 8966 and 8967 are absent because GetProfileData
            // maps them to the 8961 and 8962 profiles.
            var loggerTypes = new List<short>
            {
                9476,
                9218,
                9219,
                4356,
                4357,
                9222,
                8705,
                8706,
                8707,
                8708,
                8709,
                8961,
                8962,
                8963,
                8964,
                8965,
                8968,
                8969,
                9472,
                8970,
                8971,
                2502,
                8974,
                8972,
                8973
            };
            var existingProfiles = await _profileInfoRepository.GetAllRecords();
            // Except drops every model that already has a profile and also removes duplicates, so
            // a profile is never seeded twice; if only 9476 and 9218 exist, the other 23 models
            // are seeded.
            var missingLoggerTypes = loggerTypes.Except(existingProfiles.Select(x => x.ModelNumber));
            foreach (var type in missingLoggerTypes)
            {
                var piModel = new ProfileInfoModel();
                // Every seeded profile starts with the connect upload option; soil moisture models
                // also start with Mineral soil.
                piModel.UploadOptionType = UploadOptionType.HOBOConnect;
                piModel.ModelNumber = type;
                if (UtilityMethods.IsSoilMoisture(type) || UtilityMethods.IsNewSoilMoistureLogger(type))
                {
                    piModel.SoilType = SoilType.Mineral;
                }

                // The profile is inserted first and its ID is then read from piModel.ID, so every
                // child seed below links to this row. The children are written one call at a time,
                // and because an existing profile is skipped on later runs, children missing after
                // a failure here are not added again.
                await _profileInfoRepository.AddRecord(piModel);
                await ChannelDetailsSeedAsync(piModel.ID, type);
                await LoggingOptionsSeedAsync(piModel.ID, type);
                await LoggingModeSeedAsync(piModel.ID);
                await LoggingIntervalSeedAsync(piModel.ID, type);
            }
        }

        /// <summary>
        /// Returns the stored IsUpdateProfile flag, or false when no profile matches; database
        /// errors are not caught here and reach the caller.
        /// </summary>
        public async Task<bool> GetIsUpdateProfileTrue(short modelNumber)
        {
            var profileInfoModel = await GetProfileData(modelNumber);
            return profileInfoModel != null ? profileInfoModel.IsUpdateProfile : false;
        }

        /// <summary>
        /// Stores the flag on the model's profile and updates only that row. A missing profile
        /// throws on the assignment, which is caught, logged and returned as false.
        /// </summary>
        public async Task<bool> SaveIsUpdateProfileTrue(short modelNumber, bool isUpdateProfile)
        {
            try
            {
                var profileInfoModel = await GetProfileData(modelNumber);

                profileInfoModel.IsUpdateProfile = isUpdateProfile;
                await _profileInfoRepository.UpdateRecord(profileInfoModel);
                return true;
            }
            catch (Exception ex)
            {
                ApplicationLogger._LogError(this, $"Error while saving IsUpdateProfile {ex.Message}. Stacktrace {ex.StackTrace}", "", nameof(SaveIsUpdateProfileTrue));
                return false;
            }

        }

        /// <summary>
        /// Inserts the fixed channel list for one model; each entry is an ordinal starting at 1, a
        /// sensor ID and whether logging is on. A model with no case gets no channels, though every
        /// model in the seed list has one.
        /// </summary>
        private async Task ChannelDetailsSeedAsync(long id, short modelNumber)
        {
            switch (modelNumber)
            {
                case 4356:
                    // Four channels, each ordinal with its own sensor ID.
                    for (int i = 1; i <= 4; i++)
                    {
                        Int16 sensorId = 0;
                        switch (i)
                        {
                            case 1:
                                sensorId = 254;
                                break;
                            case 2:
                                sensorId = 149;
                                break;
                            case 3:
                                sensorId = 66;
                                break;
                            case 4:
                                sensorId = 48;
                                break;
                        }
                        await ChannelMetaDeatSeedAsync(id, i, sensorId, true);
                    }

                    break;
                case 4357:
                    for (int i = 1; i <= 4; i++)
                    {
                        // All four 4357 channels share one sensor ID and differ only in ordinal.
                        await ChannelMetaDeatSeedAsync(id, i, 254, true);
                    }

                    break;
                case 8705:
                    await ChannelMetaDeatSeedAsync(id, 1, 50, true);
                    break;
                case 8706:
                    for (int i = 1; i <= 2; i++)
                    {
                        Int16 sensorId = 0;
                        switch (i)
                        {
                            case 1:
                                sensorId = 50;
                                break;
                            case 2:
                                sensorId = 48;
                                break;
                        }
                        await ChannelMetaDeatSeedAsync(id, i, sensorId, true);
                    }

                    break;
                case 8707:
                case 8708:
                    await ChannelMetaDeatSeedAsync(id, 1, 47, true);
                    break;
                case 8709:
                    for (int i = 1; i <= 2; i++)
                    {
                        await ChannelMetaDeatSeedAsync(id, i, 47, true);
                    }

                    break;
                case 8961:
                case 8962:
                    // 8961 and 8962 share one two-channel layout.
                    for (int i = 1; i <= 2; i++)
                    {
                        Int16 sensorId = 0;
                        switch (i)
                        {
                            case 1:
                                sensorId = 35;
                                break;
                            case 2:
                                sensorId = 45;
                                break;
                        }
                        await ChannelMetaDeatSeedAsync(id, i, sensorId, true);
                    }

                    break;
                // The second channel is seeded with logging disabled, as it is for 8969 below.
                case 8968:
                    for (int i = 1; i <= 2; i++)
                    {
                        Int16 sensorId = 0;
                        var isLoggingEnabled = true;
                        switch (i)
                        {
                            case 1:
                                sensorId = 85;
                                break;
                            case 2:
                                sensorId = 86;
                                isLoggingEnabled = false;
                                break;
                        }
                        await ChannelMetaDeatSeedAsync(id, i, sensorId, isLoggingEnabled);
                    }

                    break;
                case 8969:
                    for (int i = 1; i <= 3; i++)
                    {
                        Int16 sensorId = 0;
                        var isLoggingEnabled = true;
                        switch (i)
                        {
                            case 1:
                                sensorId = 85;
                                break;
                            case 2:
                                sensorId = 86;
                                isLoggingEnabled = false;
                                break;
                            case 3:
                                sensorId = 149;
                                break;
                        }
                        await ChannelMetaDeatSeedAsync(id, i, sensorId, isLoggingEnabled);
                    }

                    break;
                case 9218:
                    for (int i = 1; i <= 2; i++)
                    {
                        Int16 sensorId = 0;
                        switch (i)
                        {
                            case 1:
                                sensorId = 33;
                                break;
                            case 2:
                                sensorId = 36;
                                break;
                        }
                        await ChannelMetaDeatSeedAsync(id, i, sensorId, true);
                    }

                    break;
                case 9219:
                    for (int i = 1; i <= 3; i++)
                    {
                        Int16 sensorId = 0;
                        switch (i)
                        {
                            case 1:
                                sensorId = 33;
                                break;
                            case 2:
                                sensorId = 36;
                                break;
                            case 3:
                                sensorId = 40;
                                break;
                        }
                        // Only the third 9219 channel gets a CO2 calibration row, linked by the
                        // channel ID returned from the insert; UpdateDefaultProfileData later
                        // reads that row's ID when it rebuilds CO2 calibration.
                        var channelDetailsId = await ChannelMetaDeatSeedAsync(id, i, sensorId, true);
                        if (i == 3)
                        {
                            await CO2CalibarationSeedAsync(channelDetailsId!.Value);
                        }
                    }

                    break;
                case 9222:
                    for (int i = 1; i <= 3; i++)
                    {
                        Int16 sensorId = 0;
                        switch (i)
                        {
                            case 1:
                                sensorId = 42;
                                break;
                            case 2:
                                sensorId = 43;
                                break;
                            case 3:
                                sensorId = 34;
                                break;
                        }
                        await ChannelMetaDeatSeedAsync(id, i, sensorId, true);
                    }

                    break;
                case 9472:
                    for (int i = 1; i <= 3; i++)
                    {
                        Int16 sensorId = 0;
                        switch (i)
                        {
                            case 1:
                                sensorId = 62;
                                break;
                            case 2:
                                // continue skips the insert for ordinal 2, so 9472 gets channels 1
                                // and 3 only, with no channel numbered 2.
                                continue;
                            case 3:
                                sensorId = 64;
                                break;
                        }
                        await ChannelMetaDeatSeedAsync(id, i, sensorId, true);
                    }

                    break;
                case 9476:
                    await ChannelMetaDeatSeedAsync(id, 1, 54, true);
                    break;
                case 8963:
                    for (int i = 1; i <= 2; i++)
                    {
                        await ChannelMetaDeatSeedAsync(id, i, 41, true);
                    }

                    break;
                case 8964:
                    await ChannelMetaDeatSeedAsync(id, 1, 41, true);
                    break;
                case 8965:
                    await ChannelMetaDeatSeedAsync(id, 1, 35, true);
                    break;
                case 8970:
                    // 8970 and 8971 share the sensors for ordinals 1, 2 and 7 and differ in the
                    // rest.
                    for (int i = 1; i <= 7; i++)
                    {
                        Int16 sensorId = 0;
                        switch (i)
                        {
                            case 1:
                                sensorId = 35;
                                break;
                            case 2:
                                sensorId = 66;
                                break;
                            case 3:
                                sensorId = 266;
                                break;
                            case 4:
                                sensorId = 270;
                                break;
                            case 5:
                                sensorId = 269;
                                break;
                            case 6:
                                sensorId = 267;
                                break;
                            case 7:
                                sensorId = 96;
                                break;
                        }
                        await ChannelMetaDeatSeedAsync(id, i, sensorId, true);
                    }
                    break;
                case 8971:
                    for (int i = 1; i <= 7; i++)
                    {
                        Int16 sensorId = 0;
                        switch (i)
                        {
                            case 1:
                                sensorId = 35;
                                break;
                            case 2:
                                sensorId = 66;
                                break;
                            case 3:
                                sensorId = 268;
                                break;
                            case 4:
                                sensorId = 272;
                                break;
                            case 5:
                                sensorId = 271;
                                break;
                            case 6:
                                sensorId = 269;
                                break;
                            case 7:
                                sensorId = 96;
                                break;
                        }

                        await ChannelMetaDeatSeedAsync(id, i, sensorId, true);
                    }
                    break;
                case 2502:
                    for (int i = 1; i <= 6; i++)
                    {
                        Int16 sensorId = 0;
                        switch (i)
                        {
                            case 1:
                                sensorId = 273;
                                break;
                            case 2:
                                sensorId = 30583;
                                break;
                            case 3:
                                sensorId = 35;
                                break;
                            case 4:
                                sensorId = 275;
                                break;
                            case 5:
                                sensorId = 274;
                                break;
                            case 6:
                                sensorId = 276;
                                break;
                        }
                        await ChannelMetaDeatSeedAsync(id, i, sensorId, true);
                    }

                    break;
                // Ordinals 7 and 9 are seeded with logging off.
                case 8974:
                    for (int i = 1; i <= 9; i++)
                    {
                        Int16 sensorId = 0;
                        var isLoggingEnabled = true;
                        switch (i)
                        {
                            case 1:
                                sensorId = 35;
                                break;
                            case 2:
                                sensorId = 66;
                                break;
                            case 3:
                                sensorId = 81;
                                break;
                            case 4:
                                sensorId = 149;
                                break;
                            case 5:
                                sensorId = 269;
                                break;
                            case 6:
                                sensorId = 96;
                                break;
                            case 7:
                                sensorId = 86;
                                isLoggingEnabled = false;
                                break;
                            case 8:
                                sensorId = 278;
                                break;
                            case 9:
                                sensorId = 279;
                                isLoggingEnabled = false;
                                break;
                        }
                        await ChannelMetaDeatSeedAsync(id, i, sensorId, isLoggingEnabled);
                    }

                    break;
                // 8972 and 8973 repeat the nine 8974 channels and add three more with their own
                // sensors for ordinals 10 to 12; PerformDBMigration removes duplicate channel rows
                // for exactly these two models.
                case 8972:
                    for (int i = 1; i <= 12; i++)
                    {
                        Int16 sensorId = 0;
                        var isLoggingEnabled = true;
                        switch (i)
                        {
                            case 1:
                                sensorId = 35;
                                break;
                            case 2:
                                sensorId = 66;
                                break;
                            case 3:
                                sensorId = 81;
                                break;
                            case 4:
                                sensorId = 149;
                                break;
                            case 5:
                                sensorId = 269;
                                break;
                            case 6:
                                sensorId = 96;
                                break;
                            case 7:
                                sensorId = 86;
                                isLoggingEnabled = false;
                                break;
                            case 8:
                                sensorId = 278;
                                break;
                            case 9:
                                sensorId = 279;
                                isLoggingEnabled = false;
                                break;
                            case 10:
                                sensorId = 266;
                                break;
                            case 11:
                                sensorId = 270;
                                break;
                            case 12:
                                sensorId = 267;
                                break;
                        }
                        await ChannelMetaDeatSeedAsync(id, i, sensorId, isLoggingEnabled);
                    }

                    break;
                case 8973:
                    for (int i = 1; i <= 12; i++)
                    {
                        Int16 sensorId = 0;
                        var isLoggingEnabled = true;
                        switch (i)
                        {
                            case 1:
                                sensorId = 35;
                                break;
                            case 2:
                                sensorId = 66;
                                break;
                            case 3:
                                sensorId = 81;
                                break;
                            case 4:
                                sensorId = 149;
                                break;
                            case 5:
                                sensorId = 269;
                                break;
                            case 6:
                                sensorId = 96;
                                break;
                            case 7:
                                sensorId = 86;
                                isLoggingEnabled = false;
                                break;
                            case 8:
                                sensorId = 278;
                                break;
                            case 9:
                                sensorId = 279;
                                isLoggingEnabled = false;
                                break;
                            case 10:
                                sensorId = 268;
                                break;
                            case 11:
                                sensorId = 272;
                                break;
                            case 12:
                                sensorId = 271;
                                break;
                        }
                        await ChannelMetaDeatSeedAsync(id, i, sensorId, isLoggingEnabled);
                    }

                    break;
            }
        }

        /// <summary>
        /// Inserts one channel row for the profile and returns its ID; the ID is read after
        /// AddRecord, so it relies on the insert filling it in.
        /// </summary>
        private async Task<long?> ChannelMetaDeatSeedAsync(long id, int ordinalNumber, Int16 sensorId, bool isLoggingEnabled = true)
        {
            var channelDetails = new ChannelDetailsModel();
            channelDetails.ProfileId = id;
            channelDetails.IsLoggingEnabled = isLoggingEnabled;
            channelDetails.ChannelNumber = ordinalNumber;
            channelDetails.SensorId = sensorId;
            await _channelDetailsRepository.AddRecord(channelDetails);

            return channelDetails.ID;
        }

        /// <summary>
        /// Seeds a Start row set to start now and a Stop row that never stops on time or memory.
        /// 9222 gets no Pause row, so for its profiles the button push branch in
        /// UpdateDefaultProfileData has no row to fill.
        /// </summary>
        private async Task LoggingOptionsSeedAsync(long id, short modelNumber)
        {
            var loggingOption = new LoggingOptionsModel
            {
                ProfileId = id,
                LoggingOptionType = LoggingOptionType.Start,
                StartTypeValue = StartType.Now
            };
            await _loggingOptionsRepository.AddRecord(loggingOption);

            var stopLoggingOption = new LoggingOptionsModel
            {
                ProfileId = id,
                LoggingOptionType = LoggingOptionType.Stop,
                StopOnMemoryValue = MemoryStopType.Never,
                StopOnTimeValue = TimeStopType.Never
            };
            await _loggingOptionsRepository.AddRecord(stopLoggingOption);

            if (modelNumber != 9222)
            {
                var pauseLoggingOption = new LoggingOptionsModel
                {
                    ProfileId = id,
                    LoggingOptionType = LoggingOptionType.Pause
                };
                await _loggingOptionsRepository.AddRecord(pauseLoggingOption);
            }
        }

        /// <summary>
        /// Every profile starts in Fixed logging mode; UpdateDefaultProfileData assumes this row
        /// exists when it reads piModel.LoggingMode.
        /// </summary>
        private async Task LoggingModeSeedAsync(long id)
        {
            var loggingMode = new LoggingModeModel
            {
                ProfileId = id,
                ModeType = LoggingMode.Fixed,
            };
            await _loggingModeRepository.AddRecord(loggingMode);
        }

        /// <summary>
        /// Seeds one interval of 60 seconds, one minute in seconds, with zero samples; multi-rate
        /// models mark it as sequence 1 of type Multiple.
        /// </summary>
        private async Task LoggingIntervalSeedAsync(long id, short modelNumber)
        {
            var li = new LoggingIntervalModel
            {
                ProfileId = id,
                NumberOfSamples = 0,
                LoggingInterval = TimeSpan.FromMinutes(1).TotalSeconds,
            };

            // Uses the model-number overload, while UpdateLoggingIntervals uses the device
            // overload, since seeding has only the model number.
            if (UtilityMethods.HasMultipleLoggingIntervals(modelNumber))
            {
                li.SequenceId = 1;
                li.LoggingIntervalType = LoggingIntervalType.Multiple;
            }

            await _loggingIntervalRepository.AddRecord(li);
        }

        /// <summary>
        /// Seeds auto calibration at altitude 0 with non-metric altitude units for the given
        /// channel.
        /// </summary>
        private async Task CO2CalibarationSeedAsync(long channelId)
        {
            var co2Cal = new CO2CalibrationModel
            {
                ChannelDetailsId = channelId,
                AltitudeUnitsInMetric = false,
                AltitudeValue = (float)0,
                CalibrationType = CalibrationType.Auto
            };

            await _cO2CalibrationRepository.AddRecord(co2Cal);
        }

        public async Task<bool> PerformDBMigration()
        {
            try
            {
                var dbConnection = _sqliteConnectionProvider.SqliteAsyncConnection;
                // A separate synchronous connection is built from the provider's database path
                // with DateTime values stored as ticks, and it is disposed when the using block
                // ends.
                var conn = new SQLiteConnectionString(_sqliteConnectionProvider.DatabasePath, true, "<sqlite-encryption-key>");

                using (var con = new SQLiteConnection(conn))
                {
                    // A new SQLite database reports user_version 0, so a fresh install also runs
                    // the step for 0, which then finds nothing to delete.
                    var dbVersion = con.ExecuteScalar<int>("PRAGMA user_version");
                    // When adding a migration, raise this value and add a case for the previous
                    // version; each step must raise user_version by exactly one so the loop ends.
                    int currentVersion = 1;
                    // Example: version 0 runs the delete, sets user_version to 1, and the loop
                    // ends; version 1 skips the loop; version 2 reaches default and throws.
                    while (dbVersion != currentVersion)
                    {
                        switch (dbVersion)
                        {
                            // The delete keeps, for each profile and sensor pair, the channel row
                            // with the lowest ROWID and removes the rest, but only for profiles of
                            // models 8972 and 8973. Example: rows 10 and 25 for the same profile
                            // and sensor leave only row 10.
                            case 0:
                                // Need to delete the duplicate channel records caused by a bug
                                await dbConnection.ExecuteAsync(@"DELETE FROM ChannelDetailsModel WHERE ProfileId IN (SELECT ID FROM ProfileInfoModel WHERE ModelNumber IN (8972,8973)) AND ROWID NOT IN (  SELECT MIN(ROWID) FROM ChannelDetailsModel GROUP BY ProfileId, SensorId);");
                                // The delete runs on the async connection while the version is
                                // written through the synchronous one; the version is raised only
                                // after the delete completes, so a failed delete leaves the
                                // version at 0 and the step runs again next time.
                                con.Execute($"PRAGMA user_version = {dbVersion + 1}");
                                dbVersion++;
                                break;
                            default:
                                // An unknown version, including one newer than currentVersion,
                                // throws and is turned into false by the catch below.
                                throw new Exception($"Unrecognized DB version {dbVersion}");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The full exception text, including its stack trace, is passed as the log detail.
                ApplicationLogger._LogError(this, $"Error while doing the DB migration", $"{ex.ToString()}", nameof(PerformDBMigration));
                return false;
            }

            return true;
        }
    }
}
