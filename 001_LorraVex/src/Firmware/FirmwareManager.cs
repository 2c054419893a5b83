/*
 * Checks a cloud service for the newest radio, PIC and sensor firmware per logger model, decides
 * whether a device or its sensor needs an update, downloads images and drives the device through
 * the matching update sequence. FetchFirmwareInformation writes the latest versions into shared
 * LoggerCatalogue entries; the availability checks, version getters and download-based processes
 * read them later, and a missing entry counts as version 0. Each update process stops the device's
 * keep-alive and sensor-info operations, bootloads unless in recovery mode, then hands the image
 * to an operation singleton. Progress flows through PublishFirmewareUpdateMessage, which rewrites
 * and publishes one shared status message that the processes also return.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Maui.Networking;
using LorraVex.Cloud.HOBOlink;
using LorraVex.Cloud.Services;
using LorraVex.Common;
using LorraVex.Devices;
using LorraVex.Devices.Metadata;
using LorraVex.Devices.Properties;
using LorraVex.Firmware.Operations;
using LorraVex.Logs;
using LorraVex.Platform.Network;
using LorraVex.Sensors;
using LorraVex.Utilities;

namespace LorraVex.Firmware
{
    /// <summary>
    /// One instance holds a single status message and progress value shared by every process it
    /// runs, so two updates running at the same time on one manager would overwrite each other's
    /// published state on the same object.
    /// </summary>
    public class FirmwareManager : IFirmwareManager
    {
        /// <summary>
        /// Dependencies are assigned once in the constructor and never replaced; _webService
        /// performs the HTTP requests and _networkService the reachability probe that gates the
        /// version fetch.
        /// </summary>
        private readonly IWebService _webService;
        private readonly ILogger _logger;
        private readonly INetworkService _networkService;
        private readonly INordeTorService _nordeTorService;
        /// <summary>
        /// The one status object every publish mutates and every update process returns. Each
        /// PublishFirmewareUpdateMessage call overwrites all of its fields, so a caller keeping the
        /// returned reference sees whatever the most recent publish wrote, not a snapshot.
        /// </summary>
        private readonly FirmwareUpdateStatusMessage _firmwareUpdateMessage = new FirmwareUpdateStatusMessage();
        /// <summary>
        /// Last percentage handed to PublishFirmewareUpdateMessage; the PIC/radio V1 processes
        /// reset it to 0 at start and each publish copies it into the message.
        /// </summary>
        private float _progressPercentage;

        public FirmwareManager(IWebService webService, ILogger logger, INetworkService networkService, INordeTorService nordeTorService)
        {
            _webService = webService;
            _logger = logger;
            _networkService = networkService;
            _nordeTorService = nordeTorService;
        }

        #region IFirmwareManager

        /// <summary>
        /// Refreshes the catalogue's latest-version entries from the URL table held by the account
        /// service. Every exception, such as a missing URL key, a network error or a malformed
        /// product entry, is logged at debug level and swallowed, so the task always completes
        /// normally and the caller cannot tell whether the catalogue changed.
        /// </summary>
        public async Task FetchFirmwareInformation(IAccountService accountService)
        {
            var urlList = accountService.Urls;
            try
            {
                await FetchFirmwareVersionFromNghl(urlList);
            }
            catch (System.Exception ex)
            {
                _logger.Debug("FirmwareManager: FetchFirmwareInformation failed \n " + ex.ToString());
            }
        }

        /// <summary>
        /// Compares the catalogue's latest versions with the versions the device reports. The
        /// catalogue must already have been filled by FetchFirmwareInformation; before that the
        /// latest versions are null, GetFWVersion turns them into 0, and the result is false for
        /// any non-negative device version.
        /// </summary>
        public bool IsNewFirmwareAvailable(IDevice device)
        {
            bool isUpdateAvailable = false;

            try
            {
                // Gateways and the RX, Shuttle and USB device types are never offered an update
                // here, whatever the catalogue says.
                if (device.Properties.IsGateway.Value || device.Properties.DeviceType.Value.IsEqualsToAny(DeviceType.RX, DeviceType.Shuttle, DeviceType.USB))
                {
                    return isUpdateAvailable;
                }

                _logger.Information($"Device ModelNumber: {device.Properties.ModelNumber.Value}");
                _logger.Information($"Device RadioFirmwareVersion: {device.Properties.RadioFirmwareVersion?.Value}");
                _logger.Information($"Device PicFirmwareVersion: {device.Properties.PICFirmwareVersion?.Value}");

                // First throws when the model number is not in the catalogue; the catch below logs
                // it and the method returns false.
                var logger = LoggerCatalogue.Loggers.First(l => l.LoggerPID == device.Properties.ModelNumber.Value);

                if (logger.FirmwareType == "PIC_RADIO1")
                {
                    _logger.Information($"API Latest RadioFirmwareVersion: {logger.LatestRadioFirmwareVersion}");
                    _logger.Information($"API Latest PicFirmwareVersion: {logger.LatestPICFirmwareVersion}");

                    // Model 9219 compares only the radio component; every other PIC_RADIO1 model
                    // offers an update when either the radio or the PIC version is behind.
                    if (device.Properties.ModelNumber.Value == 9219)
                    {
                        // Example: catalogue radio version 12 and device radio version 10 gives 12
                        // > 10, so true; equal versions give false.
                        isUpdateAvailable = GetFWVersion(logger.LatestRadioFirmwareVersion) > device.Properties.RadioFirmwareVersion.Value;
                    }
                    else
                    {
                        // Either component being newer is enough, so a device with current radio
                        // firmware but an older PIC still reports an update.
                        isUpdateAvailable = GetFWVersion(logger.LatestRadioFirmwareVersion) > device.Properties.RadioFirmwareVersion.Value || GetFWVersion(logger.LatestPICFirmwareVersion) > device.Properties.PICFirmwareVersion.Value;
                    }
                }
                else
                {
                    // Other firmware types compare the latest radio version with the device's
                    // PICFirmwareVersion value, the same property the RADIO2 and RADIO_SECURE
                    // processes compare against.
                    isUpdateAvailable = GetFWVersion(logger.LatestRadioFirmwareVersion) > device.Properties.PICFirmwareVersion.Value;
                }

            }
            catch (System.Exception ex)
            {
                // Only the message is logged; since isUpdateAvailable is assigned only as the last
                // step of each branch, any exception leaves it false.
                _logger.Error(ex.Message);
            }
            // Reached by every path except the early exit above, including after a caught
            // exception.
            return isUpdateAvailable;
        }

        /// <summary>
        /// Decides whether a sensor on the given port has newer firmware in the catalogue. Unlike
        /// the device check this method has no try block, so a model missing from the catalogue
        /// throws InvalidOperationException from First to the caller.
        /// </summary>
        public bool IsNewSensorFirmwareAvailable(IDevice device, ISensorPort sensorPort)
        {
            // The MBUS test looks at any port of the device, not at the port passed in, so a
            // device with one MBUS port lets every port through this guard.
            if (device.Properties.IsGateway.Value || !device.Properties.SensorPorts.Any(s => s.Value.PortType == SensorPortType.MBUS))
                return false;

            // In the NGHL environment the catalogue is keyed by the sensor's own model number;
            // otherwise by the host device's model number.
            var logger = LoggerCatalogue.Loggers.First(l => l.LoggerPID == (NorsaFen.Current.IsNghlEnvironment()? sensorPort.ConnectedSensor.ModelNumber : device.Properties.ModelNumber.Value) );

            // Sensor model 12292 outside the NGHL environment reads the DO sensor version; every
            // other case reads the general sensor version. Example: non-NGHL, sensor 12292,
            // catalogue DO version 7, sensor FWVersion 5 gives 5 < 7, so true.
            var version = sensorPort.ConnectedSensor.ModelNumber == 12292 && !NorsaFen.Current.IsNghlEnvironment() ? GetFWVersion(logger.LatestDOSensorFirmwareVersion) : GetFWVersion(logger.LatestSensorFirmwareVersion);

            // A missing catalogue entry becomes 0 through GetFWVersion, so a sensor is offered an
            // update only when its reported version is strictly lower.
            if (sensorPort.ConnectedSensor.FWVersion < version)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Publishes DOWNLOADING_SENSOR_FW at 0 percent, downloads the sensor image for the device
        /// and sensor models, then passes it to the byte overload.
        /// </summary>
        public async Task UpdateSensorFirmWare(IDevice device, ISensorPort sensorPort, IAccountService accountService, CancellationToken cancellationToken)
        {
            PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_OK, "Downloading PIC", FIRMWARE_UPDATE_STATUS.DOWNLOADING_SENSOR_FW, 0f);
            // The download status is dropped by DownloadSensorFirmware, so a failed download
            // arrives here as a null or empty image and is still handed on.
            var fwImage = await DownloadSensorFirmware(device.Properties.ModelNumber.Value, sensorPort.ConnectedSensor.ModelNumber, accountService);
            await UpdateSensorFirmWare(device, sensorPort, fwImage, cancellationToken);

        }

        /// <summary>
        /// Delegates the whole transfer to the sensor operation singleton and gives it
        /// PublishFirmewareUpdateMessage as its progress callback, so sensor progress reaches
        /// subscribers through the same shared message.
        /// </summary>
        public async Task UpdateSensorFirmWare(IDevice device, ISensorPort sensorPort, byte[] fwImage, CancellationToken cancellationToken)
        {
            await SensorFirmwareUpdateOperation.Instance.UpdateSensorFirmware(device, sensorPort, fwImage, cancellationToken, PublishFirmewareUpdateMessage);
        }

        /// <summary>
        /// Chooses the update sequence from the FirmwareType string of the catalogue entry for
        /// modelNumber. First throws when the model is not catalogued; that exception is not caught
        /// here and reaches the caller.
        /// </summary>
        public async Task UpdateFirmWare(IDevice device, int modelNumber, IAccountService accountService, CancellationToken cancellationToken)
        {
            _logger.Debug("FirmwareManager.UpdateFirmware: Finding correct update process");
            var logger = LoggerCatalogue.Loggers.First(l => modelNumber == l.LoggerPID);
            // Matching is exact and case-sensitive; any other type string falls through the
            // switch, so nothing runs and no status message is published.
            switch (logger.FirmwareType)
            {
                case "PIC_RADIO1":
                    _logger.Debug("FirmwareManager.UpdateFirmware: Starting PIC_RADIO Firmware update");
                    // The PIC/radio V1 process receives modelNumber for its catalogue lookup,
                    // while the RADIO2 and RADIO_SECURE processes look the catalogue up by the
                    // device's own model number. The returned status message is discarded;
                    // progress is visible only through the published messages.
                    await PIC_RadioV1FirmwareUpdateProcess(device, modelNumber, accountService, cancellationToken);
                    break;
                case "RADIO2":
                    _logger.Debug("FirmwareManager.UpdateFirmware: Starting Radio 2 Firmware update");
                    await RadioV2FirmwareUpdateProcess(device, accountService, cancellationToken);
                    break;
                case "RADIO_SECURE":
                    _logger.Debug("FirmwareManager.UpdateFirmware: Starting Secure Radio Firmware update");
                    await RadioSecureFirmwareUpdateProcess(device, accountService, cancellationToken);
                    break;
            }
        }
 
        /// <summary>
        /// Flashes a caller-supplied image without any version check, catalogue lookup or download,
        /// choosing the sequence from the FirmwareType value.
        /// </summary>
        public async Task UpdateFirmWare(IDevice device, byte[] fwImage, FirmwareType firmwareType, CancellationToken cancellationToken)
        {
            switch (firmwareType)
            {
                // PIC and RadioV1 share one process; firmwareType tells it which slot the image
                // fills.
                case FirmwareType.PIC:
                case FirmwareType.RadioV1:

                    await PIC_RadioV1FirmwareUpdateProcess(device, fwImage, firmwareType, cancellationToken);
                    _logger.Debug("FirmwareManager.UpdateFirmware: Starting PIC_RADIO Firmware update");
                    break;
                case FirmwareType.RadioV2:
                    _logger.Debug("FirmwareManager.UpdateFirmware: Starting Radio 2 Firmware update");
                    await RadioV2FirmwareUpdateProcess(device, fwImage, cancellationToken);
                    break;
                case FirmwareType.RadioSecure:
                    _logger.Debug("FirmwareManager.UpdateFirmware: Starting Secure Radio Firmware update");
                    await RadioSecureFirmwareUpdateProcess(device, fwImage, cancellationToken);
                    break;
                // Unrecognised firmware types do nothing and publish nothing.
                default:
                    break;
            }
        }

        /// <summary>
        /// Central status reporter: logs the update, records the percentage, works out a
        /// sub-status, rewrites every field of the shared message and publishes it. The update
        /// operations receive this method as a callback, so all progress from them passes through
        /// here too.
        /// </summary>
        internal void PublishFirmewareUpdateMessage(IDevice device, STATUS_CODES status, string message, FIRMWARE_UPDATE_STATUS firmwareUpdateStatus, float percentage)
        {
            _logger.Debug($"Publish Fw Update Status => FW Update Status '{firmwareUpdateStatus}' message '{message}' percentage {percentage.ToString("0.00")} Status '{status}'");
            _progressPercentage = percentage;

            var subStatus = STATUS_CODES.STATUS_OK;

            // The device must be a LorraVex.Devices.Device; for any other implementation the
            // as-cast yields null and reading IsConnected throws NullReferenceException.
            if (!(device as LorraVex.Devices.Device).IsConnected)
                subStatus = STATUS_CODES.STATUS_DEVICE_CONNECTION_CLOSED;
            else if (Connectivity.Current.NetworkAccess != NetworkAccess.Internet && firmwareUpdateStatus == FIRMWARE_UPDATE_STATUS.DOWNLOAD_FAILED)
                subStatus = STATUS_CODES.STATUS_DEVICE_CONNECTION_CLOSED;

            // All five fields are overwritten on every call, so nothing from an earlier publish
            // survives except through these arguments.
            _firmwareUpdateMessage.FirmwareUpdateStatus = firmwareUpdateStatus;
            _firmwareUpdateMessage.Status = status;
            _firmwareUpdateMessage.SubStatus = subStatus;
            _firmwareUpdateMessage.Messege = message;
            _firmwareUpdateMessage.Percentage = _progressPercentage;
            // The same object reference goes to every publish, so a subscriber that keeps it
            // rather than copying its fields sees later updates overwrite it.
            Messenger.Current.Publish(_firmwareUpdateMessage);
        }

        /// <summary>
        /// Picks the catalogue name and firmware type for a sensor download. Example: NGHL
        /// environment with sensor 12292 uses the sensor's model name and type SENSOR; outside
        /// NGHL, sensor 12292 uses the device model name and type DO_SENSOR, and any other sensor
        /// uses the device model name and SENSOR.
        /// </summary>
        public async Task<byte[]> DownloadSensorFirmware(short model, short sensorModel, IAccountService accountService)
        {
            var isNghlEnv = NorsaFen.Current.IsNghlEnvironment();
            string loggerName = UtilityMethods.ModelNameFromNumber(isNghlEnv ? sensorModel : model);
            string fwType = "SENSOR";
            if (sensorModel == 12292 && !isNghlEnv)
                fwType = "DO_SENSOR";
            var result = await DownloadFirmware(loggerName, fwType, accountService);
            // Only the image is returned; the download status in Item1 is dropped, so callers get
            // null after a failed or offline download and an empty array after an exception.
            return result.Item2;
        }

        /// <summary>
        /// Returns the catalogue's latest radio version for the device's model, or 0 for gateways,
        /// for models not in the catalogue and for entries without radio version info.
        /// </summary>
        public ushort GetNewRadioFirmwareVersion(IDevice device)
        {
            if (device.Properties.IsGateway.Value)
                return 0;

            var logger = LoggerCatalogue.Loggers.FirstOrDefault(l => l.LoggerPID == device.Properties.ModelNumber.Value);
            if (logger != null)
                return GetFWVersion(logger.LatestRadioFirmwareVersion);
            return 0;
        }

        /// <summary>
        /// Same lookup for the PIC component: 0 for gateways, uncatalogued models and entries
        /// without PIC version info.
        /// </summary>
        public ushort GetNewPicFirmwareVersion(IDevice device)
        {
            if (device.Properties.IsGateway.Value)
                return 0;

            var logger = LoggerCatalogue.Loggers.FirstOrDefault(l => l.LoggerPID == device.Properties.ModelNumber.Value);
            if (logger != null)
                return GetFWVersion(logger.LatestPICFirmwareVersion);
            return 0;
        }

        #endregion

        #region Firmware download APIs
        /// <summary>
        /// Builds a request parameter set keyed loggerModel, type and oldVersion, with oldVersion
        /// always "0".
        /// </summary>
        private Dictionary<string, string> GetLoggerDictionary(string type, string model)
        {
            return new Dictionary<string, string>()
                {
                    {"loggerModel",model},
                    {"type",type},
                    {"oldVersion","0"},
                };
        }

        /// <summary>
        /// Requests the latest versions for every catalogued MX logger in one call and writes them
        /// back into the matching catalogue entries. Silent returns leave earlier values in place:
        /// no reachability, a non-OK response or an unparsable body all keep the catalogue as it
        /// was.
        /// </summary>
        private async Task FetchFirmwareVersionFromNghl(Dictionary<string, string> urlList)
        {
            // Only MX loggers take part, and entries named Unknown are left out of both the
            // request and the update loop.
            var filteredLoggers = LoggerCatalogue.Loggers.Where(x => x.DeviceType == "MX" && x.LoggerName.IsEqualsToAny("Unknown") == false).ToList();
            // Example: catalogue names A and B produce "A,B" for the request URL.
            string commaSeparatedLoggersName = string.Join(",", filteredLoggers.Select(x => x.LoggerName));
            bool all = false;
            // Probes a fixed public web host with 5000 passed as the limit before contacting the
            // firmware service; if it is unreachable the method returns without any request or log
            // entry.
            if (await _networkService.IsReachable("https://www.google.com", 5000))
            {
                // The URL template takes the comma-separated names as {0} and the all flag as {1};
                // the bool is formatted as "False". A missing GET_FIRMWARE_VERSION key throws
                // KeyNotFoundException, which FetchFirmwareInformation catches.
                var url = string.Format(urlList["GET_FIRMWARE_VERSION"], commaSeparatedLoggersName, all);
                _logger.Debug("FirmwareManager.FetchFirmwareInformation: NGHL URL : " + url);
                var response = await _webService.Receive<string>(url, RequestMethod.GET, "application/json", "", new Dictionary<string, string>()
                {
                    {"Bearer", HOBOlinkConstants.OPEN_API_ACCESS_TOKEN}
                });
                if (response.Status == HttpStatusCode.OK)
                {
                    _logger.Debug("FirmwareManager.FetchFirmwareInformation: Response : " + response.Content);
                    // A body that does not deserialize into a list of version models ends the
                    // refresh with the catalogue unchanged and nothing logged.
                    if (!response.Content.TryDeserializeObject(out List<FirmwareVersionsResponseModel> fwVersionModels))
                        return;

                    foreach (var logger in filteredLoggers)
                    {
                        var loggerName = logger.LoggerName;
                        // Matches the product code to the logger name with case-sensitive string
                        // equality; loggers with no matching product or with no component list
                        // keep their previous versions.
                        var modelDetails = fwVersionModels.FirstOrDefault(x => x.ProductCode.Equals(logger.LoggerName));
                        if (modelDetails != null && modelDetails.ComponentTypeList != null)
                        {
                            foreach (var fwModel in modelDetails.ComponentTypeList)
                            {
                                // The try wraps each component separately, so one bad entry is
                                // logged and skipped while the remaining components and loggers
                                // are still processed.
                                try
                                {
                                    switch (fwModel.ComponentType)
                                    {
                                        case "RADIO":
                                            // The first entry of VersionsList is taken as the
                                            // latest version; an empty list makes First throw,
                                            // which the per-component catch logs.
                                            var radioFwVersionlist = fwModel.VersionsList.First();
                                            // FirmwareVersion must be a decimal string that fits a
                                            // ushort: "312" becomes 312, while "v3" or "70000"
                                            // throws and leaves this component's old value in
                                            // place.
                                            logger.LatestRadioFirmwareVersion = new FirmwareVersionInfo(ushort.Parse(radioFwVersionlist.FirmwareVersion), radioFwVersionlist.Uuid);
                                            _logger.Debug($"Firmware Update Available For Logger : {loggerName}, RADIO: {logger.LatestRadioFirmwareVersion.Version} , UUID:  {logger.LatestRadioFirmwareVersion.UUID}");
                                            break;
                                        case "PIC":
                                            var picFwVersionlist = fwModel.VersionsList.First();
                                            logger.LatestPICFirmwareVersion = new FirmwareVersionInfo(ushort.Parse(picFwVersionlist.FirmwareVersion), picFwVersionlist.Uuid);
                                            _logger.Debug($"Firmware Update Available For Logger : {loggerName}, PIC: {logger.LatestPICFirmwareVersion.Version}, UUID: {logger.LatestPICFirmwareVersion.UUID}");
                                            break;
                                        case "SENSOR":
                                            var sensorFwVersionlist = fwModel.VersionsList.First();
                                            logger.LatestSensorFirmwareVersion = new FirmwareVersionInfo(ushort.Parse(sensorFwVersionlist.FirmwareVersion), sensorFwVersionlist.Uuid);
                                            _logger.Debug($"Firmware Update Available For Logger : {loggerName}, Sensor: {logger.LatestSensorFirmwareVersion.Version}, UUID: {logger.LatestSensorFirmwareVersion.UUID}");
                                            break;
                                        // Only RADIO, PIC and SENSOR component types are stored;
                                        // every other component type returned by the service is
                                        // ignored by this loop.
                                        default:
                                            break;
                                    }
                                }
                                catch (System.Exception e)
                                {
                                    _logger.Error("Error while saving fw version for " + loggerName + ". Error is " + e.StackTrace);
                                }
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Single entry point for image downloads; every download-based process and the sensor
        /// download go through it to the NGHL implementation below.
        /// </summary>
        private Task<Tuple<FIRMWARE_UPDATE_STATUS, byte[]>> DownloadFirmware(string model, string type, IAccountService accountService)
        {
            return DownloadFirmwareFromNGHL(model, type, accountService);
        }

        /// <summary>
        /// Downloads one image for a catalogue logger name and firmware type on a thread-pool task,
        /// returning a status together with the image bytes. It never throws: every failure becomes
        /// a status in Item1.
        /// </summary>
        private Task<Tuple<FIRMWARE_UPDATE_STATUS, byte[]>> DownloadFirmwareFromNGHL(string model, string type, IAccountService accountService)
        {
            return Task.Run(async () =>
             {
                 var urlList = accountService.Urls;
                 try
                 {
                     // No internet access returns INTERNET_NOT_AVAILABLE with a null image, before
                     // any catalogue lookup or request.
                     if (Connectivity.Current.NetworkAccess != NetworkAccess.Internet)
                         return new Tuple<FIRMWARE_UPDATE_STATUS, byte[]>(FIRMWARE_UPDATE_STATUS.INTERNET_NOT_AVAILABLE, null);

                     // Looks the entry up by logger name, not by model number; an unknown name
                     // makes First throw, which the catch turns into FIRMWARE_IMAGE_NOT_FOUND.
                     var logger = LorraVex.Devices.Metadata.LoggerCatalogue.Loggers.First(x => x.LoggerName == model);
                     var fwUUID = string.Empty;
                     // The type selects which catalogue version entry supplies the UUID; a type
                     // other than these four leaves fwUUID as the empty string.
                     switch (type)
                     {
                         case "SENSOR":
                             fwUUID = logger.LatestSensorFirmwareVersion?.UUID;
                             break;
                         case "DO_SENSOR":
                             fwUUID = logger.LatestDOSensorFirmwareVersion?.UUID;
                             break;
                         case "PIC":
                             fwUUID = logger.LatestPICFirmwareVersion?.UUID;
                             break;
                         case "RADIO":
                             fwUUID = logger.LatestRadioFirmwareVersion?.UUID;
                             break;
                     }

                     // A missing version entry yields a null UUID, which string.Format inserts as
                     // empty text, so the request is still sent with no identifier in the URL.
                     var url = string.Format(urlList["GET_FIRMWARE"], fwUUID);
                     _logger.Debug("FirmwareManager.DownloadFirmwareFromNGHL: for model " + model + " from NGHL URL: " + url);
                     var response = await _webService.ReceiveData(url, RequestMethod.GET, "application/octet-stream", "", new Dictionary<string, string>()
                     {
                        {"Bearer",HOBOlinkConstants.OPEN_API_ACCESS_TOKEN}
                     });
                     // HTTP 200 maps to DOWNLOAD_COMPLETE and any other code to DOWNLOAD_FAILED;
                     // the parsed body is returned either way, and callers check the status before
                     // using it.
                     return new Tuple<FIRMWARE_UPDATE_STATUS, byte[]>(response.Status == HttpStatusCode.OK ? FIRMWARE_UPDATE_STATUS.DOWNLOAD_COMPLETE : FIRMWARE_UPDATE_STATUS.DOWNLOAD_FAILED, response.ParsedObject);
                 }
                 catch (System.Exception ex)
                 {
                     _logger.Debug("FirmwareManager: DownloadFirmwareFromNGHL failed \n " + ex.ToString());
                     // Exceptions produce FIRMWARE_IMAGE_NOT_FOUND with an empty array rather than
                     // null, so callers must test both null and zero length.
                     return new Tuple<FIRMWARE_UPDATE_STATUS, byte[]>(FIRMWARE_UPDATE_STATUS.FIRMWARE_IMAGE_NOT_FOUND, new byte[] { });
                 }
             });
        }

        #endregion

        #region Firmware update process

        /// <summary>
        /// Full download-and-flash sequence for PIC_RADIO1 loggers. The order is: publish STARTED,
        /// decide which components need updating, check internet, download PIC then radio, stop
        /// background operations, flash PIC, bootload, flash radio, publish the final status. Every
        /// step before flashing can end early with a published status, and the finally block
        /// restarts background operations whenever the device is still connected.
        /// </summary>
        private async Task<FirmwareUpdateStatusMessage> PIC_RadioV1FirmwareUpdateProcess(IDevice device, int modelNumber, IAccountService accountService, CancellationToken cancellationToken)
        {
            try
            {
                // Resets the shared progress so this run's messages do not carry a percentage from
                // an earlier run.
                _progressPercentage = 0;
                PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_OK, "Firmware Update Started", FIRMWARE_UPDATE_STATUS.STARTED, 0f);

                var loggerInfo = LoggerCatalogue.Loggers.First(l => modelNumber == l.LoggerPID);

                // Recovery mode forces both flags true, except that model 9219 never forces the
                // PIC flag. Otherwise a flag is set only when the catalogue version is strictly
                // newer than the device's version.
                bool isPICUpdateAvailable = (device.Properties.ModelNumber.Value != 9219 && device.Properties.IsInRecoveryMode.Value) || GetFWVersion(loggerInfo.LatestPICFirmwareVersion) > device.Properties.PICFirmwareVersion.Value;
                bool isRadioUpdateAvailable = device.Properties.IsInRecoveryMode.Value || GetFWVersion(loggerInfo.LatestRadioFirmwareVersion) > device.Properties.RadioFirmwareVersion.Value;
                byte[] PIC_Firmware = null;
                byte[] RADIO1_Firmware = null;

                // When neither component needs flashing, FIRMWARE_UP_TO_DATE is published and the
                // method returns; the finally block still runs and starts the background
                // operations even though they were not stopped.
                if (!isRadioUpdateAvailable && !isPICUpdateAvailable)
                {
                    _logger.Debug("FirmwareManager.UpdateFirmware: Firmware uptodate");
                    PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_OK, "Firmware up to date.", FIRMWARE_UPDATE_STATUS.FIRMWARE_UP_TO_DATE, 5);
                    return _firmwareUpdateMessage;
                }
                _logger.Debug($"FirmwareManager.UpdateFirmware: PIC update avalable {isPICUpdateAvailable}, Radio Update available {isRadioUpdateAvailable}");
                // Cancellation is checked between stages, so a cancel request takes effect at the
                // next check and is reported through the OperationCanceledException catch.
                cancellationToken.ThrowIfCancellationRequested();

                // Internet access is checked once, before both downloads, and reports CANCELLED
                // with a network sub-status instead of attempting a download.
                if (Connectivity.Current.NetworkAccess != NetworkAccess.Internet)
                {
                    _logger.Debug("FirmwareManager.UpdateFirmware: Internet not connected. Aborting the process");
                    PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_NETWORK_CONNECTION_DISCONNECTED, "Not Connected to the interner", FIRMWARE_UPDATE_STATUS.CANCELLED, 5f);
                    return _firmwareUpdateMessage;
                }

                cancellationToken.ThrowIfCancellationRequested();
                // Uses the same three conditions as the PIC flash step below. In recovery mode, or
                // for model 9219, the PIC is neither downloaded nor flashed even though
                // isPICUpdateAvailable may be true; example: a non-9219 device in recovery mode
                // gets only the radio downloaded and flashed.
                if (isPICUpdateAvailable && !device.Properties.IsInRecoveryMode.Value && modelNumber != 9219)
                {
                    _logger.Debug("FirmwareManager.UpdateFirmware: Downloading PIC");
                    PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_OK, "Downloading PIC", FIRMWARE_UPDATE_STATUS.DOWNLOADING_PIC, 0);
                    var result = await DownloadFirmware(loggerInfo.LoggerName, "PIC", accountService);
                    _logger.Debug($"FirmwareManager.UpdateFirmware: Downloading PIC Result: {result.Item1}");
                    // Anything other than DOWNLOAD_COMPLETE is forwarded as the published status,
                    // such as INTERNET_NOT_AVAILABLE, DOWNLOAD_FAILED or FIRMWARE_IMAGE_NOT_FOUND.
                    if (result.Item1 != FIRMWARE_UPDATE_STATUS.DOWNLOAD_COMPLETE)
                    {
                        _logger.Debug("FirmwareManager.UpdateFirmware: PIC download not completed");
                        PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_COMMAND_FAILED, "PIC firmware download not completed", result.Item1, 5f);
                        return _firmwareUpdateMessage;
                    }
                    PIC_Firmware = result.Item2;
                    PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_OK, "PIC Download Complete", FIRMWARE_UPDATE_STATUS.DOWNLOADING_PIC, 5);
                    // A completed download with a null or empty body is still rejected before
                    // anything is written to the device.
                    if (PIC_Firmware == null || PIC_Firmware.Length == 0)
                    {
                        _logger.Debug("FirmwareManager.UpdateFirmware: PIC download failed");
                        PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_COMMAND_FAILED, "PIC firmware image not found", FIRMWARE_UPDATE_STATUS.FIRMWARE_IMAGE_NOT_FOUND, 5f);
                        return _firmwareUpdateMessage;
                    }
                }


                cancellationToken.ThrowIfCancellationRequested();
                // The radio download follows the PIC download, so a radio failure ends the run
                // after the PIC image was fetched but before anything was flashed.
                if (isRadioUpdateAvailable)
                {
                    _logger.Debug("FirmwareManager.UpdateFirmware: Downloading Radio");
                    PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_OK, "Downloading RADIO", FIRMWARE_UPDATE_STATUS.DOWNLOADING_RADIO, 0f);
                    var result = await DownloadFirmware(loggerInfo.LoggerName, "RADIO", accountService);
                    _logger.Debug($"FirmwareManager.UpdateFirmware: Downloading Radio Result: {result.Item1}");
                    if (result.Item1 != FIRMWARE_UPDATE_STATUS.DOWNLOAD_COMPLETE)
                    {
                        _logger.Debug("FirmwareManager.UpdateFirmware: Radio download not completed");
                        PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_COMMAND_FAILED, "Radio firmware download not completed", result.Item1, 5f);
                        return _firmwareUpdateMessage;
                    }
                    RADIO1_Firmware = result.Item2;
                    PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_OK, "RADIO Download Complete", FIRMWARE_UPDATE_STATUS.DOWNLOADING_RADIO, 5f);
                    if (RADIO1_Firmware == null || RADIO1_Firmware.Length == 0)
                    {
                        _logger.Debug("FirmwareManager.UpdateFirmware: Radio download failed");
                        PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_COMMAND_FAILED, "RADIO firmware image not found.", FIRMWARE_UPDATE_STATUS.FIRMWARE_IMAGE_NOT_FOUND, 5f);
                        return _firmwareUpdateMessage;
                    }
                }

                cancellationToken.ThrowIfCancellationRequested();

                // Background operations are stopped only after both images are in hand, so a
                // failed download leaves the device's keep-alive and sensor-info tasks running.
                if ((device as LorraVex.Devices.Device).KeepAliveOperation != null)
                {
                    _logger.Debug("FirmwareManager.UpdateFirmware: Stoppting Keep alive operation");
                    await (device as LorraVex.Devices.Device).KeepAliveOperation.StopTask();
                }
                if ((device as LorraVex.Devices.Device).SensorInfoOperation != null)
                {
                    _logger.Debug("FirmwareManager.UpdateFirmware: Stoppting SensorInfo operation");
                    await (device as LorraVex.Devices.Device).SensorInfoOperation.StopTask();
                }

                cancellationToken.ThrowIfCancellationRequested();
                // FIRMWARE_UP_TO_DATE is only a starting value; the variable later carries the
                // radio result too and decides the final published status.
                var updatePICResult = FIRMWARE_UPDATE_STATUS.FIRMWARE_UP_TO_DATE;
                //for radio and pic
                if (isPICUpdateAvailable && !device.Properties.IsInRecoveryMode.Value && modelNumber != 9219)
                {
                    // The PIC is flashed before the radio is bootloaded; any result other than
                    // COMPLETED_PIC ends the run without touching the radio.
                    updatePICResult = await PICUpdateOperation.Instance.UpdatePIC(device, PIC_Firmware, PublishFirmewareUpdateMessage);
                    _logger.Debug($"FirmwareManager.UpdateFirmware: Update PIC Result: {updatePICResult}");
                    if (updatePICResult != FIRMWARE_UPDATE_STATUS.COMPLETED_PIC)
                    {
                        _logger.Debug("FirmwareManager.UpdateFirmware: Update PIC failed");
                        PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_COMMAND_FAILED, "Firmware Update failed", updatePICResult, 0f);
                        return _firmwareUpdateMessage;
                    }
                    // Records the catalogue PIC version on the device right after a successful PIC
                    // flash, cast to short to fit the property.
                    device.Properties.PICFirmwareVersion.Value = (short)GetFWVersion(loggerInfo.LatestPICFirmwareVersion);
                }

                //bootload before Radio update
                if (isRadioUpdateAvailable && !device.Properties.IsInRecoveryMode.Value)
                {
                    // Switches the device into Nordic connection mode before the radio flash;
                    // skipped in recovery mode. A null device from the bootload is reported as
                    // DEVICE_DISCONNETED and ends the run.
                    _logger.Debug("FirmwareManager.UpdateFirmware: Bootloading for Radio Update");
                    PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_OK, "BOOTLOADING for Radio Update", FIRMWARE_UPDATE_STATUS.BOOTLOAD, 0f);
                    var bootLoadDevice = await BootloadOperation.Instance.BootloadDevice(device, DeviceConnectionMode.Nordic);
                    if (bootLoadDevice == null)
                    {
                        PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_COMMAND_FAILED, "Device Disconnected", FIRMWARE_UPDATE_STATUS.DEVICE_DISCONNETED, 0f);
                        return _firmwareUpdateMessage;
                    }
                }

                _logger.Debug("FirmwareManager.UpdateFirmware: Starting Radio Update");
                if (isRadioUpdateAvailable)
                {
                    // Both COMPLETED_RADIO and FIRMWARE_UPDATED_DEVICE_DISCONNETED count as
                    // success, since the device may drop its connection once the new radio
                    // firmware starts.
                    updatePICResult = await RadioV1UpdateOperation.Instance.UpdateRADIO(device, RADIO1_Firmware, PublishFirmewareUpdateMessage);
                    if (updatePICResult != FIRMWARE_UPDATE_STATUS.COMPLETED_RADIO && updatePICResult != FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATED_DEVICE_DISCONNETED)
                    {
                        _logger.Debug("FirmwareManager.UpdateFirmware: Radio update failed");
                        PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_COMMAND_FAILED, "Firmware Update failed", updatePICResult, 0f);
                        return _firmwareUpdateMessage;
                    }
                }
                // Final status: COMPLETED when the last step returned COMPLETED_PIC or
                // COMPLETED_RADIO, otherwise FIRMWARE_UPDATED_DEVICE_DISCONNETED. Example: PIC
                // flashed and no radio update gives COMPLETED_PIC, so COMPLETED; a radio result of
                // FIRMWARE_UPDATED_DEVICE_DISCONNETED is passed through unchanged.
                PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_OK, "Firmware Update Complete", updatePICResult == FIRMWARE_UPDATE_STATUS.COMPLETED_RADIO || updatePICResult == FIRMWARE_UPDATE_STATUS.COMPLETED_PIC ? FIRMWARE_UPDATE_STATUS.COMPLETED : FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATED_DEVICE_DISCONNETED, 0f);
                return _firmwareUpdateMessage;
            }
            catch (OperationCanceledException ocException)
            {
                // Direct cancellation from the token checks is reported as CANCELLED with a failed
                // command status.
                _logger.Error("FirmwareManager.PIC_RadioV1FirmwareUpdateProcess: Operation Cancelled. " + ocException.Message + " \n " + ocException.StackTrace);
                PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_COMMAND_FAILED, "Firmware Update cancelled by the user", FIRMWARE_UPDATE_STATUS.CANCELLED, 0f);
                return _firmwareUpdateMessage;
            }
            catch (System.Exception ex) when (ex.InnerException is OperationCanceledException)
            {
                // Cancellation wrapped as the inner exception of another exception is treated the
                // same as direct cancellation.
                _logger.Error("FirmwareManager.PIC_RadioV1FirmwareUpdateProcess: Operation Cancelled. " + ex.Message + " \n " + ex.StackTrace);
                PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_COMMAND_FAILED, "Firmware Update cancelled by the user", FIRMWARE_UPDATE_STATUS.CANCELLED, 0f);
                return _firmwareUpdateMessage;
            }
            catch (System.Exception ex)
            {
                // Any other exception becomes FIRMWARE_UPDATE_FAILED; the method always returns
                // the shared message rather than throwing.
                _logger.Debug("FirmwareManager: PIC_RadioV1FirmwareUpdateProcess failed \n " + ex.ToString());
                PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_COMMAND_FAILED, "Firmware Update failed", FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED, 0f);
                return _firmwareUpdateMessage;
            }
            finally
            {
                //Reset when the process is done - success or fail
                if ((device as LorraVex.Devices.Device).IsConnected)
                {
                    // Restarts keep-alive and then sensor-info on a task that is not awaited, so
                    // this method can return before they are running. It runs after every exit
                    // path, success or failure, but only while the device is still connected.
                    _logger.Debug("FirmwareManager.UpdateFirmware: Starting Keep alive");
                    Task.Run(async () =>
                    {
                        if ((device as LorraVex.Devices.Device).KeepAliveOperation != null)
                        {
                            await (device as LorraVex.Devices.Device).KeepAliveOperation.StartTask();
                        }
                        if ((device as LorraVex.Devices.Device).SensorInfoOperation != null)
                        {
                            await (device as LorraVex.Devices.Device).SensorInfoOperation.StartTask();
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Flashes a caller-supplied PIC or radio V1 image with the same stop, flash, bootload,
        /// flash and restart order as the download variant, but with no version comparison,
        /// internet check or download.
        /// </summary>
        private async Task<FirmwareUpdateStatusMessage> PIC_RadioV1FirmwareUpdateProcess(IDevice device, byte[] fwImage, FirmwareType firmwareType, CancellationToken cancellationToken)
        {
            try
            {
                _progressPercentage = 0;
                PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_OK, "Firmware Update Started", FIRMWARE_UPDATE_STATUS.STARTED, 0f);

                // The image fills exactly one slot; the other stays null, so only one component is
                // flashed per call.
                byte[] PIC_Firmware = firmwareType == FirmwareType.PIC ? fwImage : null;
                byte[] RADIO1_Firmware = firmwareType == FirmwareType.RadioV1 ? fwImage : null;



                // Checked once before stopping background operations and again before flashing,
                // mirroring the download variant.
                cancellationToken.ThrowIfCancellationRequested();

                // Background operations are stopped before any flashing, and the finally block
                // restarts them if the device is still connected.
                if ((device as LorraVex.Devices.Device).KeepAliveOperation != null)
                {
                    _logger.Debug("FirmwareManager.UpdateFirmware: Stoppting Keep alive operation");
                    await (device as LorraVex.Devices.Device).KeepAliveOperation.StopTask();
                }
                if ((device as LorraVex.Devices.Device).SensorInfoOperation != null)
                {
                    _logger.Debug("FirmwareManager.UpdateFirmware: Stoppting SensorInfo operation");
                    await (device as LorraVex.Devices.Device).SensorInfoOperation.StopTask();
                }

                cancellationToken.ThrowIfCancellationRequested();
                var updatePICResult = FIRMWARE_UPDATE_STATUS.FIRMWARE_UP_TO_DATE;
                //for radio and pic
                if (PIC_Firmware != null)
                {
                    // Unlike the download variant, a successful flash here does not write a new
                    // PICFirmwareVersion onto the device.
                    updatePICResult = await PICUpdateOperation.Instance.UpdatePIC(device, PIC_Firmware, PublishFirmewareUpdateMessage);
                    _logger.Debug($"FirmwareManager.UpdateFirmware: Update PIC Result: {updatePICResult}");
                    if (updatePICResult != FIRMWARE_UPDATE_STATUS.COMPLETED_PIC)
                    {
                        _logger.Debug("FirmwareManager.UpdateFirmware: Update PIC failed");
                        PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_COMMAND_FAILED, "Firmware Update failed", updatePICResult, 0f);
                        return _firmwareUpdateMessage;
                    }
                }

                //bootload before Radio update
                if (RADIO1_Firmware != null && !device.Properties.IsInRecoveryMode.Value)
                {
                    // Bootloads into Nordic mode before a radio flash unless the device is already
                    // in recovery mode; a null result ends the run as DEVICE_DISCONNETED.
                    _logger.Debug("FirmwareManager.UpdateFirmware: Bootloading for Radio Update");
                    PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_OK, "BOOTLOADING for Radio Update", FIRMWARE_UPDATE_STATUS.BOOTLOAD, 0f);
                    var bootLoadDevice = await BootloadOperation.Instance.BootloadDevice(device, DeviceConnectionMode.Nordic);
                    if (bootLoadDevice == null)
                    {
                        PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_COMMAND_FAILED, "Device Disconnected", FIRMWARE_UPDATE_STATUS.DEVICE_DISCONNETED, 0f);
                        return _firmwareUpdateMessage;
                    }
                }

                _logger.Debug("FirmwareManager.UpdateFirmware: Starting Radio Update");
                if (RADIO1_Firmware != null)
                {
                    // Radio success is either COMPLETED_RADIO or
                    // FIRMWARE_UPDATED_DEVICE_DISCONNETED; any other result is published as a
                    // failure.
                    updatePICResult = await RadioV1UpdateOperation.Instance.UpdateRADIO(device, RADIO1_Firmware, PublishFirmewareUpdateMessage);
                    if (updatePICResult != FIRMWARE_UPDATE_STATUS.COMPLETED_RADIO && updatePICResult != FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATED_DEVICE_DISCONNETED)
                    {
                        _logger.Debug("FirmwareManager.UpdateFirmware: Radio update failed");
                        PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_COMMAND_FAILED, "Firmware Update failed", updatePICResult, 0f);
                        return _firmwareUpdateMessage;
                    }
                }
                // Same mapping as the download variant: COMPLETED for COMPLETED_PIC or
                // COMPLETED_RADIO, otherwise FIRMWARE_UPDATED_DEVICE_DISCONNETED.
                PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_OK, "Firmware Update Complete", updatePICResult == FIRMWARE_UPDATE_STATUS.COMPLETED_RADIO || updatePICResult == FIRMWARE_UPDATE_STATUS.COMPLETED_PIC ? FIRMWARE_UPDATE_STATUS.COMPLETED : FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATED_DEVICE_DISCONNETED, 0f);
                return _firmwareUpdateMessage;
            }
            catch (OperationCanceledException ocException)
            {
                // The catch blocks match the download variant: direct or wrapped cancellation
                // becomes CANCELLED, and anything else becomes FIRMWARE_UPDATE_FAILED.
                _logger.Error("FirmwareManager.PIC_RadioV1FirmwareUpdateProcess: Operation Cancelled. " + ocException.Message + " \n " + ocException.StackTrace);
                PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_COMMAND_FAILED, "Firmware Update cancelled by the user", FIRMWARE_UPDATE_STATUS.CANCELLED, 0f);
                return _firmwareUpdateMessage;
            }
            catch (System.Exception ex) when (ex.InnerException is OperationCanceledException)
            {
                _logger.Error("FirmwareManager.PIC_RadioV1FirmwareUpdateProcess: Operation Cancelled. " + ex.Message + " \n " + ex.StackTrace);
                PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_COMMAND_FAILED, "Firmware Update cancelled by the user", FIRMWARE_UPDATE_STATUS.CANCELLED, 0f);
                return _firmwareUpdateMessage;
            }
            catch (System.Exception ex)
            {
                _logger.Debug("FirmwareManager: PIC_RadioV1FirmwareUpdateProcess failed \n " + ex.ToString());
                PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_COMMAND_FAILED, "Firmware Update failed", FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED, 0f);
                return _firmwareUpdateMessage;
            }
            finally
            {
                //Reset when the process is done - success or fail
                if ((device as LorraVex.Devices.Device).IsConnected)
                {
                    // Same background restart as the download variant: not awaited, and only when
                    // the device is still connected.
                    _logger.Debug("FirmwareManager.UpdateFirmware: Starting Keep alive");
                    Task.Run(async () =>
                    {
                        if ((device as LorraVex.Devices.Device).KeepAliveOperation != null)
                        {
                            await (device as LorraVex.Devices.Device).KeepAliveOperation.StartTask();
                        }
                        if ((device as LorraVex.Devices.Device).SensorInfoOperation != null)
                         {
                            await (device as LorraVex.Devices.Device).SensorInfoOperation.StartTask();
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Download-and-flash sequence for RADIO2 loggers, with a single radio component. The order
        /// is: version check, download, stop background operations, bootload unless in recovery
        /// mode, flash. The method has no finally block, so background operations it stops are not
        /// restarted by this method.
        /// </summary>
        private async Task<FirmwareUpdateStatusMessage> RadioV2FirmwareUpdateProcess(IDevice device, IAccountService accountService, CancellationToken cancellationToken)
        {
            try
            {
                // The catalogue entry is found by the device's model number; a missing entry
                // throws and is reported as FIRMWARE_UPDATE_FAILED by the general catch.
                var logger = LoggerCatalogue.Loggers.First(l => device.Properties.ModelNumber.Value == l.LoggerPID);
                // Recovery mode forces the update; otherwise the latest radio version must be
                // strictly greater than the device's PICFirmwareVersion value.
                bool isRadioUpdateAvailable = device.Properties.IsInRecoveryMode.Value || GetFWVersion(logger.LatestRadioFirmwareVersion) > device.Properties.PICFirmwareVersion.Value;
                byte[] RADIO2_Firmware = null;
                if (!isRadioUpdateAvailable)
                {
                    PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_OK, "Firmware up to date.", FIRMWARE_UPDATE_STATUS.FIRMWARE_UP_TO_DATE, 5);
                    return _firmwareUpdateMessage;
                }
                // This is the only cancellation check before the download starts.
                cancellationToken.ThrowIfCancellationRequested();

                if (isRadioUpdateAvailable)
                {
                    PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_OK, "Downloading RADIO", FIRMWARE_UPDATE_STATUS.DOWNLOADING_RADIO, 0f);
                    // Unlike the PIC/radio V1 process, no internet check runs here; an offline
                    // device gets INTERNET_NOT_AVAILABLE from the download and that status is
                    // published.
                    var result = await DownloadFirmware(logger.LoggerName, "RADIO", accountService);
                    if (result.Item1 != FIRMWARE_UPDATE_STATUS.DOWNLOAD_COMPLETE)
                    {
                        _logger.Debug("FirmwareManager.UpdateFirmware: Radio download not completed");
                        PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_COMMAND_FAILED, "Radio firmware download not completed", result.Item1, 5f);
                        return _firmwareUpdateMessage;
                    }
                    RADIO2_Firmware = result.Item2;
                    PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_OK, "RADIO Download Complete", FIRMWARE_UPDATE_STATUS.DOWNLOADING_RADIO, 5f);
                    if (RADIO2_Firmware == null || RADIO2_Firmware.Length == 0)
                    {
                        PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_COMMAND_FAILED, "RADIO firmware image not found.", FIRMWARE_UPDATE_STATUS.FIRMWARE_IMAGE_NOT_FOUND, 5f);
                        return _firmwareUpdateMessage;
                    }
                }

                // Stopped after the download succeeds, so download failures leave the background
                // operations running.
                if ((device as LorraVex.Devices.Device).KeepAliveOperation != null)
                {
                    await (device as LorraVex.Devices.Device).KeepAliveOperation.StopTask();
                }
                if ((device as LorraVex.Devices.Device).SensorInfoOperation != null)
                {
                    await (device as LorraVex.Devices.Device).SensorInfoOperation.StopTask();
                }
                // A cancel request seen here ends the run after background operations were stopped
                // but before the device is bootloaded.
                cancellationToken.ThrowIfCancellationRequested();


                // In recovery mode the bootload is skipped and the image goes straight to the
                // radio update operation.
                if (!device.Properties.IsInRecoveryMode.Value)
                {
                    PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_OK, "BOOTLOADING for Radio Update", FIRMWARE_UPDATE_STATUS.BOOTLOAD, 0f);
                    var bootLoadDevice = await BootloadOperation.Instance.BootloadDevice(device, DeviceConnectionMode.Nordic);
                    if (bootLoadDevice == null)
                    {
                        PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_COMMAND_FAILED, "Device Disconnected", FIRMWARE_UPDATE_STATUS.DEVICE_DISCONNETED, 0f);
                        return _firmwareUpdateMessage;
                    }
                }

                // The radio V2 operation reports its own progress through
                // PublishFirmewareUpdateMessage; its result decides the final status.
                var updatePICResult = await RadioV2UpdateOperation.Instance.UpdateRADIO(device, RADIO2_Firmware, PublishFirmewareUpdateMessage);
                switch (updatePICResult)
                {
                    case FIRMWARE_UPDATE_STATUS.COMPLETED_RADIO:
                    case FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATED_DEVICE_DISCONNETED:
                        // COMPLETED_RADIO becomes COMPLETED; FIRMWARE_UPDATED_DEVICE_DISCONNETED
                        // is published as it is, still with STATUS_OK.
                        PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_OK, "Firmware Update Complete", updatePICResult == FIRMWARE_UPDATE_STATUS.COMPLETED_RADIO ? FIRMWARE_UPDATE_STATUS.COMPLETED : FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATED_DEVICE_DISCONNETED, 0f);
                        return _firmwareUpdateMessage;
                    default:
                        _logger.Debug("FirmwareManager.RadioV2FirmwareUpdateProcess: Radio update failed");
                        // Any other operation result is passed through as the published status
                        // with a failed command status.
                        PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_COMMAND_FAILED, "Firmware Update failed", updatePICResult, 0f);
                        return _firmwareUpdateMessage;
                }
            }
            catch (OperationCanceledException ocException)
            {
                // Direct or wrapped cancellation becomes CANCELLED; any other exception becomes
                // FIRMWARE_UPDATE_FAILED, and the shared message is always returned.
                _logger.Error("FirmwareManager.RadioV2FirmwareUpdateProcess: Operation Cancelled. " + ocException.Message + " \n " + ocException.StackTrace);
                PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_COMMAND_FAILED, "Firmware Update cancelled by the user", FIRMWARE_UPDATE_STATUS.CANCELLED, 0f);
                return _firmwareUpdateMessage;
            }
            catch (System.Exception ex) when (ex.InnerException is OperationCanceledException)
            {
                _logger.Error("FirmwareManager.RadioV2FirmwareUpdateProcess: Operation Cancelled. " + ex.Message + " \n " + ex.StackTrace);
                PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_COMMAND_FAILED, "Firmware Update cancelled by the user", FIRMWARE_UPDATE_STATUS.CANCELLED, 0f);
                return _firmwareUpdateMessage;
            }
            catch (System.Exception ex)
            {
                _logger.Debug("FirmwareManager: RadioV2FirmwareUpdateProcess failed \n " + ex.ToString());
                PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_COMMAND_FAILED, "Firmware Update failed", FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED, 0f);
                return _firmwareUpdateMessage;
            }
        }

        /// <summary>
        /// Flashes a caller-supplied RADIO2 image: checks it, stops background operations,
        /// bootloads unless in recovery mode, then runs the radio V2 operation.
        /// </summary>
        private async Task<FirmwareUpdateStatusMessage> RadioV2FirmwareUpdateProcess(IDevice device, byte[] fwImage, CancellationToken cancellationToken)
        {
            try
            {
                byte[] RADIO2_Firmware = fwImage;
                // A null or empty image is rejected before any background operation is stopped, so
                // the device is left untouched.
                if (RADIO2_Firmware == null || RADIO2_Firmware.Length == 0)
                {
                    PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_COMMAND_FAILED, "RADIO firmware image not found.", FIRMWARE_UPDATE_STATUS.FIRMWARE_IMAGE_NOT_FOUND, 5f);
                    return _firmwareUpdateMessage;
                }

                if ((device as LorraVex.Devices.Device).KeepAliveOperation != null)
                {
                    await (device as LorraVex.Devices.Device).KeepAliveOperation.StopTask();
                }
                if ((device as LorraVex.Devices.Device).SensorInfoOperation != null)
                {
                    await (device as LorraVex.Devices.Device).SensorInfoOperation.StopTask();
                }
                // Cancellation is checked only after stopping the background operations, which
                // this method does not restart.
                cancellationToken.ThrowIfCancellationRequested();


                if (!device.Properties.IsInRecoveryMode.Value)
                {
                    PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_OK, "BOOTLOADING for Radio Update", FIRMWARE_UPDATE_STATUS.BOOTLOAD, 0f);
                    var bootLoadDevice = await BootloadOperation.Instance.BootloadDevice(device, DeviceConnectionMode.Nordic);
                    if (bootLoadDevice == null)
                    {
                        PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_COMMAND_FAILED, "Device Disconnected", FIRMWARE_UPDATE_STATUS.DEVICE_DISCONNETED, 0f);
                        return _firmwareUpdateMessage;
                    }
                }

                // Same result handling as the download variant: COMPLETED_RADIO or
                // FIRMWARE_UPDATED_DEVICE_DISCONNETED are success and anything else is published
                // as a failure.
                var updatePICResult = await RadioV2UpdateOperation.Instance.UpdateRADIO(device, RADIO2_Firmware, PublishFirmewareUpdateMessage);
                switch (updatePICResult)
                {
                    case FIRMWARE_UPDATE_STATUS.COMPLETED_RADIO:
                    case FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATED_DEVICE_DISCONNETED:
                        PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_OK, "Firmware Update Complete", updatePICResult == FIRMWARE_UPDATE_STATUS.COMPLETED_RADIO ? FIRMWARE_UPDATE_STATUS.COMPLETED : FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATED_DEVICE_DISCONNETED, 0f);
                        return _firmwareUpdateMessage;
                    default:
                        _logger.Debug("FirmwareManager.RadioV2FirmwareUpdateProcess: Radio update failed");
                        PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_COMMAND_FAILED, "Firmware Update failed", updatePICResult, 0f);
                        return _firmwareUpdateMessage;
                }
            }
            catch (OperationCanceledException ocException)
            {
                // Catch handling matches the download variant, with CANCELLED for direct or
                // wrapped cancellation.
                _logger.Error("FirmwareManager.RadioV2FirmwareUpdateProcess: Operation Cancelled. " + ocException.Message + " \n " + ocException.StackTrace);
                PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_COMMAND_FAILED, "Firmware Update cancelled by the user", FIRMWARE_UPDATE_STATUS.CANCELLED, 0f);
                return _firmwareUpdateMessage;
            }
            catch (System.Exception ex) when (ex.InnerException is OperationCanceledException)
            {
                _logger.Error("FirmwareManager.RadioV2FirmwareUpdateProcess: Operation Cancelled. " + ex.Message + " \n " + ex.StackTrace);
                PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_COMMAND_FAILED, "Firmware Update cancelled by the user", FIRMWARE_UPDATE_STATUS.CANCELLED, 0f);
                return _firmwareUpdateMessage;
            }
            catch (System.Exception ex)
            {
                _logger.Debug("FirmwareManager: RadioV2FirmwareUpdateProcess failed \n " + ex.ToString());
                PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_COMMAND_FAILED, "Firmware Update failed", FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED, 0f);
                return _firmwareUpdateMessage;
            }
        }

        //secure radio
        private async Task<FirmwareUpdateStatusMessage> RadioSecureFirmwareUpdateProcess(IDevice device, IAccountService accountService, CancellationToken cancellationToken)
        {
            // Download-and-flash sequence for RADIO_SECURE loggers; it follows the RADIO2 sequence
            // but flashes through the secure radio operation and adds cancellation checks after
            // the download and after the bootload.
            try
            {
                var logger = LoggerCatalogue.Loggers.First(l => device.Properties.ModelNumber.Value == l.LoggerPID);
                // Same rule as RADIO2: recovery mode forces the update, otherwise the latest radio
                // version must exceed the device's PICFirmwareVersion value.
                bool isRadioUpdateAvailable = device.Properties.IsInRecoveryMode.Value || GetFWVersion(logger.LatestRadioFirmwareVersion) > device.Properties.PICFirmwareVersion.Value;
                byte[] RADIOSECURE_Firmware = null;
                if (!isRadioUpdateAvailable)
                {
                    PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_OK, "Firmware up to date.", FIRMWARE_UPDATE_STATUS.FIRMWARE_UP_TO_DATE, 5);
                    return _firmwareUpdateMessage;
                }
                cancellationToken.ThrowIfCancellationRequested();

                if (isRadioUpdateAvailable)
                {
                    PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_OK, "Downloading RADIO", FIRMWARE_UPDATE_STATUS.DOWNLOADING_RADIO, 0f);
                    // Download failures are published with the status from the download, such as
                    // INTERNET_NOT_AVAILABLE or DOWNLOAD_FAILED, before anything on the device
                    // changes.
                    var result = await DownloadFirmware(logger.LoggerName, "RADIO", accountService);
                    if (result.Item1 != FIRMWARE_UPDATE_STATUS.DOWNLOAD_COMPLETE)
                    {
                        _logger.Debug("FirmwareManager.UpdateFirmware: Radio download not completed");
                        PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_COMMAND_FAILED, "Radio firmware download not completed", result.Item1, 5f);
                        return _firmwareUpdateMessage;
                    }
                    RADIOSECURE_Firmware = result.Item2;
                    PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_OK, "RADIO Download Complete", FIRMWARE_UPDATE_STATUS.DOWNLOADING_RADIO, 5f);
                    if (RADIOSECURE_Firmware == null || RADIOSECURE_Firmware.Length == 0)
                    {
                        PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_COMMAND_FAILED, "RADIO firmware image not found.", FIRMWARE_UPDATE_STATUS.FIRMWARE_IMAGE_NOT_FOUND, 5f);
                        return _firmwareUpdateMessage;
                    }
                }
                // An extra cancellation check sits between the download and stopping background
                // operations, so a cancel request here leaves the device's tasks running.
                cancellationToken.ThrowIfCancellationRequested();

                if ((device as LorraVex.Devices.Device).KeepAliveOperation != null)
                {
                    await (device as LorraVex.Devices.Device).KeepAliveOperation.StopTask();
                }
                if ((device as LorraVex.Devices.Device).SensorInfoOperation != null)
                {
                    await (device as LorraVex.Devices.Device).SensorInfoOperation.StopTask();
                }
                cancellationToken.ThrowIfCancellationRequested();

                if (!device.Properties.IsInRecoveryMode.Value)
                {
                    PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_OK, "BOOTLOADING for Radio Update", FIRMWARE_UPDATE_STATUS.BOOTLOAD, 0f);
                    var bootLoadDevice = await BootloadOperation.Instance.BootloadDevice(device, DeviceConnectionMode.Nordic);
                    if (bootLoadDevice == null)
                    {
                        PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_COMMAND_FAILED, "Device Disconnected", FIRMWARE_UPDATE_STATUS.DEVICE_DISCONNETED, 0f);
                        return _firmwareUpdateMessage;
                    }
                    // Checked again after a successful bootload, so a cancel request can still
                    // stop the run before the secure image is written.
                    cancellationToken.ThrowIfCancellationRequested();
                }

                // The secure radio operation receives the image and the shared progress callback;
                // its result decides the published final status.
                var updatePICResult = await SecureRadioUpdateOperation.Instance.UpdateSECURERADIO(device, RADIOSECURE_Firmware, PublishFirmewareUpdateMessage);
                switch (updatePICResult)
                {
                    case FIRMWARE_UPDATE_STATUS.COMPLETED_RADIO:
                    case FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATED_DEVICE_DISCONNETED:
                        // COMPLETED_RADIO becomes COMPLETED, and
                        // FIRMWARE_UPDATED_DEVICE_DISCONNETED is published unchanged with
                        // STATUS_OK.
                        PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_OK, "Firmware Update Complete", updatePICResult == FIRMWARE_UPDATE_STATUS.COMPLETED_RADIO ? FIRMWARE_UPDATE_STATUS.COMPLETED : FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATED_DEVICE_DISCONNETED, 0f);
                        return _firmwareUpdateMessage;
                    default:
                        _logger.Debug("FirmwareManager.RadioSecureFirmwareUpdateProcess: Radio update failed");
                        PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_COMMAND_FAILED, "Firmware Update failed", updatePICResult, 0f);
                        return _firmwareUpdateMessage;
                }
            }
            catch (OperationCanceledException ocException)
            {
                // Direct or wrapped cancellation becomes CANCELLED; other exceptions are published
                // with FIRMWARE_UPDATE_FAILED as the status.
                _logger.Error("FirmwareManager.RadioSecureFirmwareUpdateProcess: Operation Cancelled. " + ocException.Message + " \n " + ocException.StackTrace);
                PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_COMMAND_FAILED, "Firmware Update cancelled by the user", FIRMWARE_UPDATE_STATUS.CANCELLED, 0f);
                return _firmwareUpdateMessage;
            }
            catch (System.Exception ex) when (ex.InnerException is OperationCanceledException)
            {
                _logger.Error("FirmwareManager.RadioSecureFirmwareUpdateProcess: Operation Cancelled. " + ex.Message + " \n " + ex.StackTrace);
                PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_COMMAND_FAILED, "Firmware Update cancelled by the user", FIRMWARE_UPDATE_STATUS.CANCELLED, 0f);
                return _firmwareUpdateMessage;
            }
            catch (System.Exception ex)
            {
                _logger.Debug("FirmwareManager: RadioSecureFirmwareUpdateProcess failed \n " + ex.ToString());
                PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_COMMAND_FAILED, "Firmware Update cancelled by the user", FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED, 0f);
                return _firmwareUpdateMessage;
            }
        }

        /// <summary>
        /// Flashes a caller-supplied secure radio image with the same stop, bootload and flash
        /// order as the download variant, skipping the version check and download.
        /// </summary>
        private async Task<FirmwareUpdateStatusMessage> RadioSecureFirmwareUpdateProcess(IDevice device, byte[] fwImage, CancellationToken cancellationToken)
        {
            try
            {
                // Cancellation is checked at the start, again before and after stopping background
                // operations, and after the bootload.
                cancellationToken.ThrowIfCancellationRequested();

                byte[] RADIOSECURE_Firmware = fwImage;
                cancellationToken.ThrowIfCancellationRequested();

                if ((device as LorraVex.Devices.Device).KeepAliveOperation != null)
                {
                    await (device as LorraVex.Devices.Device).KeepAliveOperation.StopTask();
                }
                if ((device as LorraVex.Devices.Device).SensorInfoOperation != null)
                {
                    await (device as LorraVex.Devices.Device).SensorInfoOperation.StopTask();
                }
                cancellationToken.ThrowIfCancellationRequested();

                // In recovery mode the image goes straight to the secure radio operation without a
                // bootload.
                if (!device.Properties.IsInRecoveryMode.Value)
                {
                    PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_OK, "BOOTLOADING for Radio Update", FIRMWARE_UPDATE_STATUS.BOOTLOAD, 0f);
                    var bootLoadDevice = await BootloadOperation.Instance.BootloadDevice(device, DeviceConnectionMode.Nordic);
                    if (bootLoadDevice == null)
                    {
                        PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_COMMAND_FAILED, "Device Disconnected", FIRMWARE_UPDATE_STATUS.DEVICE_DISCONNETED, 0f);
                        return _firmwareUpdateMessage;
                    }
                    cancellationToken.ThrowIfCancellationRequested();
                }

                // Result handling matches the download variant: COMPLETED_RADIO and
                // FIRMWARE_UPDATED_DEVICE_DISCONNETED are success, anything else is a failure.
                var updatePICResult = await SecureRadioUpdateOperation.Instance.UpdateSECURERADIO(device, RADIOSECURE_Firmware, PublishFirmewareUpdateMessage);
                switch (updatePICResult)
                {
                    case FIRMWARE_UPDATE_STATUS.COMPLETED_RADIO:
                    case FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATED_DEVICE_DISCONNETED:
                        PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_OK, "Firmware Update Complete", updatePICResult == FIRMWARE_UPDATE_STATUS.COMPLETED_RADIO ? FIRMWARE_UPDATE_STATUS.COMPLETED : FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATED_DEVICE_DISCONNETED, 0f);
                        return _firmwareUpdateMessage;
                    default:
                        _logger.Debug("FirmwareManager.RadioSecureFirmwareUpdateProcess: Radio update failed");
                        PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_COMMAND_FAILED, "Firmware Update failed", updatePICResult, 0f);
                        return _firmwareUpdateMessage;
                }
            }
            catch (OperationCanceledException ocException)
            {
                // Direct or wrapped cancellation becomes CANCELLED, and any other exception is
                // published with FIRMWARE_UPDATE_FAILED as the status.
                _logger.Error("FirmwareManager.RadioSecureFirmwareUpdateProcess: Operation Cancelled. " + ocException.Message + " \n " + ocException.StackTrace);
                PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_COMMAND_FAILED, "Firmware Update cancelled by the user", FIRMWARE_UPDATE_STATUS.CANCELLED, 0f);
                return _firmwareUpdateMessage;
            }
            catch (System.Exception ex) when (ex.InnerException is OperationCanceledException)
            {
                _logger.Error("FirmwareManager.RadioSecureFirmwareUpdateProcess: Operation Cancelled. " + ex.Message + " \n " + ex.StackTrace);
                PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_COMMAND_FAILED, "Firmware Update cancelled by the user", FIRMWARE_UPDATE_STATUS.CANCELLED, 0f);
                return _firmwareUpdateMessage;
            }
            catch (System.Exception ex)
            {
                _logger.Debug("FirmwareManager: RadioSecureFirmwareUpdateProcess failed \n " + ex.ToString());
                PublishFirmewareUpdateMessage(device, STATUS_CODES.STATUS_COMMAND_FAILED, "Firmware Update cancelled by the user", FIRMWARE_UPDATE_STATUS.FIRMWARE_UPDATE_FAILED, 0f);
                return _firmwareUpdateMessage;
            }
        }

        /// <summary>
        /// Turns a possibly missing catalogue entry into a comparable number: null gives 0, so an
        /// uncatalogued component never looks newer than a device reporting 0 or more; an entry
        /// with Version 15 gives 15.
        /// </summary>
        private ushort GetFWVersion(FirmwareVersionInfo versionInfo)
        {
            return versionInfo != null ? versionInfo.Version : (ushort)0;
        }

        #endregion
    }
}
