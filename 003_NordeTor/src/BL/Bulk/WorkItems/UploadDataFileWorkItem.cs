/*
 * Uploads one queued logger readout file to the cloud service as a background work item. RunAsync
 * reads the file from the readout upload queue folder and parses it. It then decides from the
 * logger type, the environment and the account or session state whether to upload. If it goes
 * ahead, it posts the device configuration and, when asked, drops readings inside the date range
 * the server reports for this logger. It then posts the rest in time-window chunks, each request
 * built by GenereateUploadReadoutPostRequest from GetChannelData and GetEventsData. A stored file
 * record, when one matches the path, has its upload status saved through
 * UpdateStatusOfDataFileInfo as the run moves along; progress goes out through one reused status
 * message, and a shared cancellation source is checked between steps, cancelled by Abort and
 * replaced by ReInitializeCancellationToken.
 */
using NordeTor.BL.Bulk.Exceptions;
using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using NordeTor.BL.Interfaces;
using NordeTor.UI.Models.Database;
using NordeTor.UI.Services.DatabaseService;
using LorraVex;
using LorraVex.Bulk;
using LorraVex.Bulk.Exceptions;
using LorraVex.Cloud;
using LorraVex.Cloud.Services;
using LorraVex.Cloud.Upload;
using LorraVex.Cloud.Upload.Configuration;
using LorraVex.Common;
using LorraVex.Common.HOBO;
using LorraVex.Devices;
using LorraVex.Devices.Properties;
using LorraVex.HOBO;
using LorraVex.Logs;
using LorraVex.Platform.Network;
using LorraVex.Sensors;
using LorraVex.Utilities;
using PubSub;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace NordeTor.BL.Bulk.WorkItems
{
    /// <summary>
    /// Holds what one upload run needs. All of it is fixed at construction except the preference
    /// fields, which the PreferenceChanged methods may overwrite at any time. RunAsync reads the
    /// chunk preferences once, just before its upload loop, and reads the duplicate filter
    /// preference inside FilterData.
    /// </summary>
    public class UploadDataFileWorkItem : BaseWorkItem
    {
        #region fields

        private readonly ILogger _logger;
        /// <summary>
        /// Path relative to the queue folder. RunAsync joins it with _readoutUploadQueueFolderName
        /// to read the file, and matches stored records whose file name occurs within it.
        /// </summary>
        private readonly string _filePath;
        private readonly string _userName;
        /// <summary>
        /// Used only by the Login call made when NorsaFen.Current.IsNghlEnvironment() is false.
        /// </summary>
        private readonly string _password;
        private bool _filterDuplicatePref;
        private bool _uploadInChunksPref;
        /// <summary>
        /// Batch size counted over all channels together; RunAsync divides it by the channel count,
        /// so 1000 over 4 channels gives 250 records per chunk.
        /// </summary>
        private int _uploadChunkSizePref;
        private bool _compressUploadDataPref;
        readonly string _appVersion;
        readonly string _buildNumber;
        /// <summary>
        /// Relative folder name put in front of _filePath both when reading the file and when
        /// building the path handed to _postUploadBlock.
        /// </summary>
        readonly string _readoutUploadQueueFolderName = ".ReadoutUploadQueue";
        private readonly IFileService _fileService;
        private readonly IAccountService _accountService;
        private readonly IHttpUploadReadoutService _httpUploadReadoutService;
        private readonly IHoboFileInfoService _hoboFileInfoService;
        /// <summary>
        /// Not readonly because ReInitializeCancellationToken swaps in a fresh source; RunAsync
        /// takes the token once at its start, so a swap only affects later runs.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        /// <summary>
        /// Receives the queued file's full path when the run is done with the file: after a
        /// successful upload, for USB and gateway loggers, and before the general catch rethrows.
        /// It may be null and is invoked with ?. each time.
        /// </summary>
        readonly Action<string> _postUploadBlock;
        #endregion

        #region ctor
        public UploadDataFileWorkItem(string filePath,
            string userName,
            string password,
            bool filterDuplicatePref,
            bool uploadInChunksPref,
            int uploadChunkSize,
            bool compressUploadDataPref,
            string appVersion,
            string buildNumber,
            IFileService fileService,
            IAccountService accountService,
            IHttpUploadReadoutService uploadReadoutService,
            IHoboFileInfoService hoboFileInfoService,
            CancellationTokenSource cancellationTokenSource,
            Action<string> postUploadBlock)
        {
            _logger = NorsaFen.Current.GetInstance<ILogger>();
            _filePath = filePath;
            _userName = userName;
            _password = password;
            _filterDuplicatePref = filterDuplicatePref;
            _uploadInChunksPref = uploadInChunksPref;
            _uploadChunkSizePref = uploadChunkSize;
            _compressUploadDataPref = compressUploadDataPref;

            _appVersion = appVersion;
            _buildNumber = buildNumber;
            _fileService = fileService;
            _accountService = accountService;
            _httpUploadReadoutService = uploadReadoutService;
            _hoboFileInfoService = hoboFileInfoService;
            _cancellationTokenSource = cancellationTokenSource;
            _postUploadBlock = postUploadBlock;
        }
        #endregion

        #region Overrides

        /// <summary>
        /// A single message object that PublishStatus overwrites and publishes again for every
        /// progress step, so all notifications from this work item carry the same instance.
        /// </summary>
        readonly ReadoutUploadStatusMessage _readoutUploadStatusMessage = new ReadoutUploadStatusMessage();
        public override Dictionary<string, object> GetSerializedObject()
        {
            // Nothing is serialized; the dictionary is always empty.
            return new Dictionary<string, object> { };
        }

        /// <summary>
        /// Every return in this method is null. Success shows up as a normal completion plus the
        /// post-upload callback. Failure shows up as a rethrown exception or, for some failures in
        /// the general catch, as a Retry status with a null return.
        /// </summary>
        public override async Task<object> RunAsync(object args)
        {
            #region Check preconditions
            // The stored record is looked up before the try block, so a failure while reading the
            // records is not handled by the status-setting catches below.
            List<HoboFileInfoModel> listHoboFiles = await _hoboFileInfoService.GetHoboFiles();
            // Takes the first stored record whose FileName occurs anywhere inside _filePath. A
            // null list or no match leaves dbHoboInfoFile null, and then every status update in
            // the run is skipped.
            HoboFileInfoModel dbHoboInfoFile = listHoboFiles?.FirstOrDefault(z => _filePath.Contains(z.FileName));
            if (dbHoboInfoFile != null)
            {
                // Later exits overwrite this with Success, Retry, Failed or Default, except the
                // USB-logger return, which leaves the record InProgress.
                await UpdateStatusOfDataFileInfo(dbHoboInfoFile, FileUploadStatus.InProgress);
            }
            try
            {
                _logger.Information("Work Item Execution started : " + Name);

                // The token is read once. Cancellation is only noticed at the explicit
                // ThrowIfCancellationRequested checks here and in the chunk builders, and it
                // surfaces as the OperationCanceledException handled below.
                var cancellationToken = _cancellationTokenSource.Token;

                cancellationToken.ThrowIfCancellationRequested();

                string fullPath = Path.Combine(_readoutUploadQueueFolderName, _filePath);
                var data = await _fileService.ReadFileAsync(fullPath);

                // Only the bare file name goes to the parser factory and ParseData, together with
                // the data that was read.
                var file = Path.GetFileName(fullPath);

                IHOBOParsedFile parsedData = null;

                try
                {
                    // Notifying start of processing of Readout
                    PublishStatus(ReadoutUploadStatus.Parsing, 0, 0);
                    // Parses with the US measurement system; a null result is turned into the same
                    // exception as a thrown parse error.
                    parsedData = await HOBOParserFactory.CreateParser(data, file)
                    .ParseData(data, MeasurementSystem.US, null, file);

                    if (parsedData == null)
                        throw new ParseFailedException($"parsing of the HOBOfile failed");
                }
                catch (Exception ex)
                {
                    // Any parse failure, including the null-result exception thrown just above,
                    // marks the record Failed and is rethrown as a new ParseFailedException. The
                    // general catch then handles it, and sets the status to Retry when a record
                    // exists and an account is present.
                    if (dbHoboInfoFile != null)
                    {
                        await UpdateStatusOfDataFileInfo(dbHoboInfoFile, FileUploadStatus.Failed);
                    }
                    _logger.Error($"Exception while parsing data file for work item -> {ex}");
                    throw new ParseFailedException($"parsing of the HOBOfile failed");
                }

                cancellationToken.ThrowIfCancellationRequested();

                var device = parsedData.Device;

                // USB loggers skip login, configuration and upload altogether: the file goes to
                // the post-upload callback and the run ends.
                if (UtilityMethods.IsUSBLogger(device.Properties.ModelNumber.Value))
                {
                    //Move the file to background processing directory
                    _postUploadBlock?.Invoke(fullPath);
                    return null;
                }

                // Outside the NGHL environment the credentials are checked by logging in. Inside
                // it, the device's organization and user IDs and the current session user decide
                // whether to go on.
                if (!NorsaFen.Current.IsNghlEnvironment())
                {
                    // Only an Invalid_Credentials result stops the run here; any other login
                    // result lets the upload continue.
                    if ((await _accountService.Login(_userName, _password)).Result == CloudConnectionStatus.Invalid_Credentials)
                    {
                        if (dbHoboInfoFile != null)
                        {
                            await UpdateStatusOfDataFileInfo(dbHoboInfoFile, FileUploadStatus.Retry);
                        }
                        throw new InvalidCredentialsException("Invalid credentials used for HOBO Upload");
                    }
                }
                else
                {
                    // The file carries no organization ID, so one is looked for among the current
                    // session user's organizations by the device serial number.
                    if (string.IsNullOrWhiteSpace(device.Properties.HlOrganizationID.Value))
                    {
                        // The first organization that lists a device with this serial wins; the
                        // same search is run a second time to fetch that organization.
                        if (GalraLio.Session.CurrentNghlUser.Organizations.Exists(x => x.Devices.Exists(y => y.SerialNumber == device.Properties.SerialNumber.Value)))
                        {
                            var org = GalraLio.Session.CurrentNghlUser.Organizations.First(x => x.Devices.Exists(y => y.SerialNumber == device.Properties.SerialNumber.Value));
                            Guid organizationId = org.Uuid;
                            if (dbHoboInfoFile == null)
                            {
                                // With no stored record, a new one is built under the work item's
                                // Name and the session user and organization; the status update
                                // below saves it.
                                dbHoboInfoFile = new HoboFileInfoModel()
                                {
                                    FileName = Name,
                                    UserId = GalraLio.Session.CurrentNghlUser.Uuid,
                                    OrganizationId = organizationId,
                                    SerialNumber = device.Properties.SerialNumber.Value
                                };
                            }
                            else
                            {
                                dbHoboInfoFile.UserId = GalraLio.Session.CurrentNghlUser.Uuid;
                                dbHoboInfoFile.OrganizationId = organizationId;
                            }
                            await UpdateStatusOfDataFileInfo(dbHoboInfoFile, FileUploadStatus.InProgress);
                        }
                        else
                        {
                            //group id not available in db as well as from parsed xml.
                            if (!NorsaFen.IsInAdminMode)
                            {
                                // skip with defult status i.e ready for upload. When user selects to upload next time, let it follow the flow.
                                if (dbHoboInfoFile != null)
                                {
                                    // Reached only outside admin mode, when no organization was
                                    // found. The file goes back to Default and the run ends
                                    // without an error. In admin mode the code falls through to
                                    // the gateway check and uploads with no organization.
                                    await UpdateStatusOfDataFileInfo(dbHoboInfoFile, FileUploadStatus.Default);
                                }
                                return null;
                            }
                        }
                    }

                    else if (!string.IsNullOrWhiteSpace(device.Properties.HlUserID.Value))
                    {
                        // A file that names a user but has an organization ID needs a signed-in
                        // session user. Without one, the record is set to Retry and the run ends
                        // without an error.
                        if (GalraLio.Session.CurrentNghlUser == null)
                        {
                            if (dbHoboInfoFile != null)
                            {
                                await UpdateStatusOfDataFileInfo(dbHoboInfoFile, FileUploadStatus.Retry);
                            }
                            return null;
                        }
                    }

                    // This check, like the organization checks, runs only in the NGHL environment.
                    // Gateway loggers are handed to the post-upload callback and reset to Default
                    // instead of being uploaded.
                    if (device.Properties.IsGatewayLogger.Value)
                    {
                        // The File is configured to be uploaded via Gateway,
                        // skip this file and continue
                        _logger.Debug($"File {_filePath}, is not uploaded because that data is configured to be uploaded by Gateway.");
                        _postUploadBlock?.Invoke(fullPath);
                        if (dbHoboInfoFile != null)
                        {
                            await UpdateStatusOfDataFileInfo(dbHoboInfoFile, FileUploadStatus.Default);
                        }
                        return null;
                    }
                }

                cancellationToken.ThrowIfCancellationRequested();

                // Notifying the completition of Readout.
                PublishStatus(ReadoutUploadStatus.Completed, 0, 0);
                // Device configuration is posted before any readings; the parsed device is cast to
                // the concrete Device type that UploadConfiguration takes.
                await UploadConfiguration(device as Device);

                cancellationToken.ThrowIfCancellationRequested();

                // FilterData returns (succeeded, status code, file). When the range query fails,
                // ProcessResult throws, so the run never goes on with the null file returned in
                // that case.
                var filteredResult = await FilterData(parsedData);

                if (!filteredResult.Item1)
                    ProcessResult(new Tuple<bool, int>(filteredResult.Item1, filteredResult.Item2));

                cancellationToken.ThrowIfCancellationRequested();

                // From here on parsedData is the file FilterData returned; readings are replaced
                // inside the same object, not copied to a new file.
                parsedData = filteredResult.Item3;

                if (NoDataToUpload(parsedData))
                {
                    // A file with no readings left, either because all were already on the server
                    // or because it had none, counts as uploaded. The record is set to Success,
                    // and the general catch then hands the file to the callback and rethrows,
                    // unless the account is null.
                    if (dbHoboInfoFile != null)
                    {
                        await UpdateStatusOfDataFileInfo(dbHoboInfoFile, FileUploadStatus.Success);
                    }
                    throw new NoDataToUploadException("There is no data logged in the sensor to upload");
                }

                // availableRecords is the larger of the first sensor channel's reading count and
                // the total of all event readings; 500 sensor readings and 620 events give 620.
                // Only the first non-event channel is counted, and a file with no non-event
                // channel throws InvalidOperationException here.
                int availableRecords = parsedData.Channels.First(c => c.SensorType != SensorType.Event).Readings.Count();
                int eventAvailableRecords = parsedData.Channels.Where(c => c.SensorType == SensorType.Event).SelectMany(x => x.Readings).Count();
                if (eventAvailableRecords > availableRecords)
                    availableRecords = eventAvailableRecords;

                // Without chunking, one window covers every record.
                int chunkSize = availableRecords; //1 sensor records and its corresponding event records per chunk

                if (_uploadInChunksPref)
                {
                    int channelCount = parsedData.Channels.Count();
                    // Integer division, and event channels count toward channelCount: a preference
                    // of 1000 with 4 channels gives 250 records per chunk.
                    chunkSize = _uploadChunkSizePref / channelCount; //chunk size is maintained as per sensor records only
                }
                // currentIndex points both into the first sensor channel's readings and into the
                // flattened event readings. The index only picks boundary times; the request
                // builders then select readings by time, not by index.
                var currentIndex = 0;
                // The token is refreshed once for the file; a chunk refused again after it fails
                // the run.
                var isTokenRefreshed = false;

                // Runs while any channel still has readings and the index is inside
                // availableRecords; 600 records in chunks of 250 run at indexes 0, 250 and 500.
                while (parsedData.Channels.Any(c => c.Readings.Any()) && currentIndex <= availableRecords - 1)
                {
                    var eventReadingIsOutOfRange = false;
                    var channelReadingIsOutOfRange = false;

                    DateTime fromDateTime;
                    //check sensor readings
                    try
                    {
                        // The window starts at the sensor reading at currentIndex. Indexing past
                        // the end throws ArgumentOutOfRangeException, and the event reading at the
                        // same flat index is used instead.
                        fromDateTime = parsedData.Channels.First(c => c.SensorType != SensorType.Event).Readings[currentIndex].Time;
                    }
                    catch (ArgumentOutOfRangeException ex)
                    {
                        _logger.Verbose("Data readings are not there for this index");
                        // Because availableRecords is the larger of the two counts, an index past
                        // the sensor readings always lies within the event readings. Those are
                        // flattened in event-channel order, not sorted by time.
                        fromDateTime = parsedData.Channels.Where(c => c.SensorType == SensorType.Event).SelectMany(x => x.Readings).ElementAt(currentIndex).Time;
                        eventReadingIsOutOfRange = true;
                    }
                    //check event readings
                    if (!eventReadingIsOutOfRange)
                    {
                        try
                        {
                            // When both streams have a reading at this index, the earlier of the
                            // two times starts the window.
                            var compareTime = parsedData.Channels.Where(c => c.SensorType == SensorType.Event).SelectMany(x => x.Readings).ElementAt(currentIndex).Time;
                            if (fromDateTime > compareTime)
                            { //take earlier one
                                fromDateTime = compareTime;
                            }
                        }
                        catch (ArgumentOutOfRangeException ex)
                        {
                            _logger.Verbose("Events are not there for this index of FromDate");
                        }
                    }

                    // Last index of the chunk: currentIndex 250 with a chunk of 250 gives 499.
                    var newIndex = currentIndex + chunkSize - 1;
                    DateTime tillDateTime;

                    // The end index lies inside the data, so the window ends at the later of the
                    // sensor and event times found at newIndex. The event lookup again always
                    // succeeds when the sensor one fails.
                    if (availableRecords > newIndex)
                    {
                        try
                        {
                            tillDateTime = parsedData.Channels.First(c => c.SensorType != SensorType.Event).Readings[newIndex].Time;
                        }
                        catch (ArgumentOutOfRangeException ex)
                        {
                            _logger.Verbose("Data readings are not there for this index of TillDate");
                            tillDateTime = parsedData.Channels.Where(c => c.SensorType == SensorType.Event).SelectMany(x => x.Readings).ElementAt(newIndex).Time;
                            channelReadingIsOutOfRange = true;
                        }
                        // if data time exist then check event till date time
                        if (!channelReadingIsOutOfRange)
                        {
                            try
                            {
                                var compareTime = parsedData.Channels.Where(c => c.SensorType == SensorType.Event).SelectMany(x => x.Readings).ElementAt(newIndex).Time;
                                if (tillDateTime < compareTime) // take later one
                                {
                                    tillDateTime = compareTime;
                                }
                            }
                            catch (ArgumentOutOfRangeException ex)
                            {
                                _logger.Verbose("Events are not there for this index of TillDate");
                                var compareTime = parsedData.Channels.First(c => c.SensorType != SensorType.Event).Readings[newIndex].Time;
                                if (tillDateTime < compareTime) // take later one
                                {
                                    tillDateTime = compareTime;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Final short chunk, such as index 500 of 600 with a chunk of 250. The
                        // window runs to the later of the last sensor time and the last event in
                        // flattened order; a stream with no readings adds DateTime.MinValue.
                        ObservableRangeCollection<IReading> sensorReadings = parsedData.Channels.First(c => c.SensorType != SensorType.Event).Readings;
                        tillDateTime = sensorReadings.Any() ? sensorReadings.Last().Time : DateTime.MinValue;

                        IEnumerable<IReading> allEventReadings = parsedData.Channels.Where(c => c.SensorType == SensorType.Event).SelectMany(x => x.Readings);
                        var lastEReading = allEventReadings.Any() ? allEventReadings.Last().Time : DateTime.MinValue;
                        if (tillDateTime < lastEReading)
                        {
                            tillDateTime = lastEReading;
                        }
                    }

                    // The progress value published next is the record count at the end of this
                    // chunk, capped at availableRecords: 250, 500 and then 600 for 600 records in
                    // chunks of 250.
                    _logger.Verbose($"Available : {availableRecords}, chunkSize(records): {chunkSize}, currentIndex : {currentIndex}, fromDate : {fromDateTime} - ToDate: {tillDateTime}");

                    // Notifying the Uploading of Currently Readout chunk.
                    PublishStatus(ReadoutUploadStatus.Uploading, availableRecords, availableRecords > newIndex ? currentIndex + chunkSize : availableRecords);

                    _logger.Verbose($"Upload From Date: {fromDateTime}, TillDate: {tillDateTime}");

                    // Builds a request holding the readings whose times fall in the window, with
                    // both ends included; the token lets the builders stop between channels.
                    var req = GenereateUploadReadoutPostRequest(parsedData, fromDateTime, tillDateTime, cancellationToken);

                    cancellationToken.ThrowIfCancellationRequested();

                    // Notifying the Uploading of Currently Readout chunk. - Preparing to POST
                    PublishStatus(ReadoutUploadStatus.Uploading, availableRecords, availableRecords > newIndex ? currentIndex + chunkSize : availableRecords);

                    // Item1 reports success and Item2 carries the HTTP status code that the
                    // refresh logic and ProcessResult switch on.
                    Tuple<bool, int> result = await _httpUploadReadoutService.Upload(req, _accountService, false);

                    if (!result.Item1)
                    {
                        _logger.Verbose($"FAILED for {result.Item2} fromDate : {fromDateTime} - ToDate: {tillDateTime}");

                        // un-authorized error
                        // retry once after refreshing token
                        if (result.Item2 == 401 && !isTokenRefreshed)
                        {
                            // The flag is set before the refresh, so a second 401 in this run, on
                            // any chunk, goes straight to ProcessResult.
                            isTokenRefreshed = true;
                            // Notifying the Uploading of Currently Readout chunk. - Retrying
                            PublishStatus(ReadoutUploadStatus.RefreshingToken, availableRecords, availableRecords > newIndex ? currentIndex + chunkSize : availableRecords);

                            var refreshTokenResult = await _accountService.RefreshToken();

                            //Continue to process this chunk, if the token is successfully refreshed
                            _logger.Verbose($"Token Refreshed {refreshTokenResult.Result}");
                            // A refresh that fails because the server is down or hit an unexpected
                            // error, or that reports invalid credentials, sets the record to Retry
                            // and throws the matching exception, which the catches below log and
                            // rethrow.
                            if (refreshTokenResult.Result == CloudConnectionStatus.ServerdownWhileRefreshtokenLogin ||
                                refreshTokenResult.Result == CloudConnectionStatus.UnexpectedWhileRefreshtokenLogin)
                            {
                                if (dbHoboInfoFile != null)
                                {
                                    await UpdateStatusOfDataFileInfo(dbHoboInfoFile, FileUploadStatus.Retry);
                                }
                                throw new WebServiceUnavailableException("Web service is unavailable");
                            }
                            if (refreshTokenResult.Result == CloudConnectionStatus.Invalid_Credentials)
                            {
                                if (dbHoboInfoFile != null)
                                {
                                    await UpdateStatusOfDataFileInfo(dbHoboInfoFile, FileUploadStatus.Retry);
                                }
                                throw new InvalidCredentialsException("Invalid credentials used for HOBO Upload");
                            }
                            if (refreshTokenResult.Result == CloudConnectionStatus.LoggedIn || refreshTokenResult.Result == CloudConnectionStatus.Unknown)
                            {
                                // A refreshed token (or an Unknown refresh result) restarts the loop
                                // without advancing currentIndex, so the same from/till window is
                                // rebuilt and posted once more.
                                continue;
                            }
                        }
                        // Reached for every non-401 failure, for a 401 after the token was already
                        // refreshed, and for a refresh that ended with a status not handled above;
                        // ProcessResult turns the status into one of the exceptions caught at the
                        // end of RunAsync.
                        ProcessResult(new Tuple<bool, int>(result.Item1, result.Item2));
                    }

                    _logger.Verbose($"Completed for fromDate : {fromDateTime} - ToDate: {tillDateTime}");
                    // Moves on by one chunk; after the last chunk currentIndex passes
                    // availableRecords - 1 and the loop ends.
                    currentIndex += chunkSize;
                    cancellationToken.ThrowIfCancellationRequested();
                }

                _logger.Information("Work Item Execution completed : " + Name);
                if (dbHoboInfoFile != null)
                {
                    // Success is saved before the file is handed to the post-upload callback.
                    await UpdateStatusOfDataFileInfo(dbHoboInfoFile, FileUploadStatus.Success);
                }
                _postUploadBlock?.Invoke(fullPath);
            }
            catch (UploadFailedException ex)
            {
                // Each of these specific catches sets Retry when a record exists, logs, and
                // rethrows, so the caller still sees the failure and the file stays queued for a
                // later cycle.
                if (dbHoboInfoFile != null)
                {
                    await UpdateStatusOfDataFileInfo(dbHoboInfoFile, FileUploadStatus.Retry);
                }
                _logger.Error($"Work Item Execution Failed : {Name} : UploadFailedException : {ex}");
                throw;
            }
            catch (ServerErrorException svrErrEx)
            {
                if (dbHoboInfoFile != null)
                {
                    await UpdateStatusOfDataFileInfo(dbHoboInfoFile, FileUploadStatus.Retry);
                }
                _logger.Error($"Work Item Execution Failed : {Name} : ServerErrorException : {svrErrEx}");
                throw;
            }
            catch (ServerBusyException serverex)
            {
                if (dbHoboInfoFile != null)
                {
                    await UpdateStatusOfDataFileInfo(dbHoboInfoFile, FileUploadStatus.Retry);
                }
                _logger.Error($"Work Item Execution Failed : {Name} : ServerBusyException : {serverex}");
                throw;
            }
            catch (InvalidCredentialsException iex)
            {
                if (dbHoboInfoFile != null)
                {
                    await UpdateStatusOfDataFileInfo(dbHoboInfoFile, FileUploadStatus.Retry);
                }
                _logger.Error($"Work Item Execution Failed : {Name} : InvalidCredentialsException : {iex}");
                throw;
            }
            catch (WebServiceUnavailableException e)
            {
                if (dbHoboInfoFile != null)
                {
                    await UpdateStatusOfDataFileInfo(dbHoboInfoFile, FileUploadStatus.Retry);
                }
                _logger.Error($"Work Item Execution Failed : {Name} : WebServiceUnavailableException : {e}");
                throw;
            }
            catch (OperationCanceledException)
            {
                if (dbHoboInfoFile != null)
                {
                    await UpdateStatusOfDataFileInfo(dbHoboInfoFile, FileUploadStatus.Retry);
                }
                _logger.Error("Work Item Execution Failed : " + Name + " : OperationCanceledException ");
                throw;
            }
            catch (System.Net.Http.HttpRequestException)
            {
                if (dbHoboInfoFile != null)
                {
                    await UpdateStatusOfDataFileInfo(dbHoboInfoFile, FileUploadStatus.Retry);
                }
                _logger.Error($"Work Item Execution Failed : " + Name + " : HttpRequestException (Internet connectivity gone) ");
                throw;
            }
            catch (System.Net.WebException webex)
            {
                if (dbHoboInfoFile != null)
                {
                    await UpdateStatusOfDataFileInfo(dbHoboInfoFile, FileUploadStatus.Retry);
                }
                _logger.Error($"Work Item Execution Failed : {Name} :{webex}");
                throw;
            }
            catch (Exception e)
            {
                // With no account on _accountService, any remaining failure is marked Retry,
                // logged and swallowed with a null return. This check comes first, so it also
                // catches NoDataToUploadException and overrides the Success status set for it.
                if (e != null && _accountService.Account == null)
                {
                    // queue the file for background job
                    if (dbHoboInfoFile != null)
                    {
                        await UpdateStatusOfDataFileInfo(dbHoboInfoFile, FileUploadStatus.Retry);
                    }
                    _logger.Error($"Work Item Execution Failed : {Name} : {e} ");
                    return null;
                }

                // When a stored record exists, remaining failures other than
                // NoDataToUploadException are marked Retry and swallowed; ParseFailedException
                // ends up here too.
                if (e.GetType() != typeof(NoDataToUploadException) && dbHoboInfoFile != null)
                {
                    // if some failures occurs other than no data, file would be retrt and would be picked in upload in next job cycle
                    await UpdateStatusOfDataFileInfo(dbHoboInfoFile, FileUploadStatus.Retry);
                    _logger.Error($"Work Item Execution Failed : {Name} : {e} ");
                    return null;
                }

                // Reached for NoDataToUploadException, or for any failure with no stored record:
                // the queued file goes to the post-upload callback and the exception is rethrown.
                var argumentExceptionFilePath = Path.Combine(_readoutUploadQueueFolderName, _filePath);
                _postUploadBlock?.Invoke(argumentExceptionFilePath);
                throw;
            }
            #endregion
            return null;
        }

        /// <summary>
        /// Sets the status on the given model in place and saves it; a model created in RunAsync is
        /// added by this same call.
        /// </summary>
        private async Task UpdateStatusOfDataFileInfo(HoboFileInfoModel dbHoboInfoFile, FileUploadStatus fileUploadStatus)
        {
            dbHoboInfoFile.FileUploadStatus = fileUploadStatus;
            await _hoboFileInfoService.AddOrUpdateDataFile(dbHoboInfoFile);
        }

        public override void Abort()
        {
            base.Abort();
            // Cancelling the current source makes RunAsync throw OperationCanceledException at its
            // next check, which marks the record Retry and rethrows.
            _cancellationTokenSource.Cancel();
        }

        public override void ReInitializeCancellationToken()
        {
            base.ReInitializeCancellationToken();
            // Supplies a fresh, uncancelled source so the item can run again after Abort.
            _cancellationTokenSource = new CancellationTokenSource();
        }

        public override void TakeDown()
        {

        }
        #endregion

        public void CompressUploadDataPreferenceChanged(bool val)
        {
            _compressUploadDataPref = val;
        }

        public void UploadDataInChunksPreferenceChanged(bool val)
        {
            // Takes effect in a run that has not yet reached the upload loop, where the flag is
            // read once.
            this._uploadInChunksPref = val;
        }

        public void UploadChunkSizePreferenceChanged(int val)
        {
            // Read once before the upload loop, and divided there by the channel count.
            this._uploadChunkSizePref = val;
        }

        public void FilterDuplicateDataPreferenceChanged(bool val)
        {
            // Read inside FilterData, so it applies to any run that has not yet reached the
            // filtering step.
            this._filterDuplicatePref = val;
        }

        /// <summary>
        /// Always throws. 404 and 503 become WebServiceUnavailableException, 509 becomes
        /// ServerBusyException, and any other code becomes UploadFailedException naming the enum
        /// value, so 500 reads InternalServerError. RunAsync catches each one, sets Retry and
        /// rethrows.
        /// </summary>
        private void ProcessResult(Tuple<bool, int> result)
        {
            _logger.Information($"UploadReadoutData: Failed to upload readout, adding it to background");

            switch (result.Item2)
            {
                case (int)System.Net.HttpStatusCode.NotFound:
                case (int)System.Net.HttpStatusCode.ServiceUnavailable:
                    throw new WebServiceUnavailableException("Web service Down HOBOLink");
                case 509:
                    throw new ServerBusyException("Upload failed with status Server busy");
                default:
                    throw new UploadFailedException($"Upload failed with Status code {Enum.ToObject(typeof(System.Net.HttpStatusCode), result.Item2)}.");
            }
        }

        /// <summary>
        /// Converts the device properties into a configuration request, stamps it with a launch
        /// agent string and posts it with the model number as text.
        /// </summary>
        private async Task UploadConfiguration(Device device)
        {
            IConfigurationUploadService confService = NorsaFen.Current.GetInstance<IConfigurationUploadService>();
            ILogger logger = NorsaFen.Current.Logger;
            short modelNumber = device.Properties.ModelNumber.Value;

            var _configurationPostRequest = new LorraVex.Devices.Properties.DevicePropertyToObjectService<ConfigurationPostRequest>(logger).Convert(device);

            var os = NorsaFen.Current.GetOSName();
            var osVersion = NorsaFen.Current.GetOSVersion();
            var app = NorsaFen.Current.AppName;
            // Format is app-version build:number-os_osVersion; app X, version 2.1, build 40, os
            // Android and version 13 give X-2.1 build:40-Android_13.
            var launchAgent = $"{app}-{this._appVersion} build:{this._buildNumber}-{os}_{osVersion}";
            _configurationPostRequest.launch_agent = launchAgent;
            await confService.UploadConfiguration(_configurationPostRequest, modelNumber.ToString(), _accountService);
        }
        /// <summary>
        /// Returns (succeeded, status code, file). With filtering off, nothing is queried and the
        /// default response is used; when the query fails, false comes back with the code and a
        /// null file.
        /// </summary>
        private async Task<Tuple<bool, int, HOBOParsedFile>> FilterData(IHOBOParsedFile parsedData)
        {
            // int.Parse throws FormatException for a serial number that is not a plain integer,
            // and that failure reaches RunAsync's general catch.
            int serialNumber = int.Parse(parsedData.Device.Properties.SerialNumber.Value);
            IDeviceProperty<DateTime> datetimeProperty = parsedData.Device.Properties.StartTime;
            string deviceConfigTimeZoneId = parsedData.Device.Property<string>("StartTZString").Value;
            ITimeZoneService timeZoneService = NorsaFen.Current.GetInstance<ITimeZoneService>();
            TimeZoneInfo configTimeZone = timeZoneService.GetTimeZoneInfoById(deviceConfigTimeZoneId);

            //default values for response
            MinMaxPostResponse responseToProcess = MinMaxPostResponse.GetDefaults();

            if (_filterDuplicatePref)
            {
                PublishStatus(ReadoutUploadStatus.Filtering, 0, 0);
                // Asks the server which date range it already holds for this logger and start
                // time; any status other than 200 ends filtering with a false result.
                var result = await _httpUploadReadoutService.GetDateRangeForDataUpload(datetimeProperty.ToString().FormatToHOBOLinkDate(), serialNumber, _accountService);
                if (result.Item2 != (int)System.Net.HttpStatusCode.OK)
                    return new Tuple<bool, int, HOBOParsedFile>(false, result.Item2, null);
                // assign result to models
                responseToProcess = result.Item3;
            }

            // A NewLogger response, or filtering switched off, leaves every reading untouched.
            if (!responseToProcess.NewLogger && _filterDuplicatePref)
            {
                // Server dates are taken as UTC and converted into the device's configured zone,
                // which is the zone the reading times are compared in. SpecifyKind Unspecified is
                // needed because TimeZoneInfo.ConvertTime throws when a Local or Utc value does
                // not match the source zone.
                var minDate = TimeZoneInfo.ConvertTime(DateTime.SpecifyKind(responseToProcess.DataMinDate.Value, DateTimeKind.Unspecified), TimeZoneInfo.Utc, configTimeZone);
                var maxDate = TimeZoneInfo.ConvertTime(DateTime.SpecifyKind(responseToProcess.DataMaxDate.Value, DateTimeKind.Unspecified), TimeZoneInfo.Utc, configTimeZone);

                // Keeps only readings outside [minDate, maxDate], with both ends dropped: with
                // 10:00 to 12:00 held, 09:00 and 12:30 stay while 11:00 and 12:00 go. Each
                // channel's Readings collection is replaced, in parallel, on the same parsed file.
                Parallel.ForEach(parsedData.Channels, channel =>
                {
                    (channel as ParsedChannel).Readings = new ObservableRangeCollection<IReading>(channel.Readings.Where(d => d.Time < minDate || d.Time > maxDate));
                });

            }

            // Success returns 204 with the same parsed file cast to HOBOParsedFile.
            return new Tuple<bool, int, HOBOParsedFile>(true, (int)System.Net.HttpStatusCode.NoContent, parsedData as HOBOParsedFile);
        }

        private bool NoDataToUpload(IHOBOParsedFile parsedData)
        {
            var readinds = parsedData.Channels.SelectMany(s => s.Readings)?.ToList();
            // True when no channel, event channels included, holds any reading.
            return (readinds == null || !(readinds.Count > 0));
        }

        private ReadoutUploadPostRequest GenereateUploadReadoutPostRequest(IHOBOParsedFile parsedData, DateTime fromDate, DateTime tillDate, CancellationToken cancellationToken)
        {
            // One request per window: the logger serial, the sensor channel data and the event
            // data, all cut to the same from/till window.
            ReadoutUploadPostRequest uploadReadoutModel = new ReadoutUploadPostRequest
            {
                LoggerId = parsedData.Device.Properties.SerialNumber.Value,
                channels = GetChannelData(parsedData, fromDate, tillDate, cancellationToken),
                events = GetEventsData(parsedData, fromDate, tillDate, cancellationToken)
            };
            return uploadReadoutModel;
        }

        /// <summary>
        /// Builds one entry per configured, non-event sensor channel, holding its readings in the
        /// window converted to UTC.
        /// </summary>
        private List<ReadoutUploadChannelData> GetChannelData(IHOBOParsedFile parsedData, DateTime fromDate, DateTime tillDate, CancellationToken cancellationToken)
        {
            var channels = parsedData.Channels;
            List<ReadoutUploadChannelData> ChannelResult = new List<ReadoutUploadChannelData>();

            string deviceConfigTimeZoneId = parsedData.Device.Property<string>("StartTZString").Value;
            ITimeZoneService timeZoneService = NorsaFen.Current.GetInstance<ITimeZoneService>();
            TimeZoneInfo configTimeZoneInfo = timeZoneService.GetTimeZoneInfoById(deviceConfigTimeZoneId);

            foreach (var sensor in channels.Where(x => x.SensorType != SensorType.Event))
            {
                // Check if channel is part of current configuration
                var chan = parsedData.Device.Properties.ChannelBy((byte)sensor.Ordinal)?.Value;

                // Sensors whose ordinal has no channel in the device configuration are skipped.
                if (chan != null)
                {
                    short SID = chan.SensorSpec.SID;
                    int dataCatagory = (int)(sensor.DataCatagory);
                    // Calls the local function declared just below; C# allows a local function to
                    // be used before its declaration.
                    var sensorDataList = channel(sensor);
                    var isCustomScaling = chan.IsCustomScaling;

                    List<ReadoutUploadSensorData> channel(IParsedChannel channel)
                    {
                        List<ReadoutUploadSensorData> resultChannelObject = new List<ReadoutUploadSensorData>();

                        // Both window ends are inclusive and NaN values are dropped. Times are
                        // converted from the configured zone to UTC with the same Unspecified-kind
                        // step as FilterData.
                        foreach (IReading reading in channel.Readings.Where(d => d.Time >= fromDate && d.Time <= tillDate))
                        {
                            if (!double.IsNaN(reading.Value))
                            {
                                var TimeDate = TimeZoneInfo.ConvertTime(DateTime.SpecifyKind(reading.Time, DateTimeKind.Unspecified), configTimeZoneInfo, TimeZoneInfo.Utc);
                                ReadoutUploadSensorData newSensorRecord = new ReadoutUploadSensorData
                                {
                                    datetime = TimeDate.ToString(),
                                    value = reading.Value
                                };
                                resultChannelObject.Add(newSensorRecord);
                            }
                        }
                        return resultChannelObject;
                    }

                    // A channel is sent only when its measurement type is known and is not Motion,
                    // its sensor spec has a product code, and the window left it at least one
                    // reading.
                    string measureType = UtilityMethods.GetSensorMeasurementTypeAndProductTypeBySID(SID, chan.SensorSpec).Item1;
                    if (!string.IsNullOrEmpty(measureType))
                    {
                        // Not uploading data for motion sensor
                        if (measureType != ((MeasurementType)MeasurementType.Motion).ToString())
                        {
                            if (!string.IsNullOrEmpty(chan.SensorSpec.ProductCode))
                            {
                                // sensor_sn joins the serial number property's ToString result and
                                // the sensor ordinal with a hyphen; must_be_current is always
                                // false here.
                                ReadoutUploadChannelData channelObject = new ReadoutUploadChannelData
                                {
                                    configuration_date = parsedData.Device.Properties.StartTime.Value.ToString("yyyy-MM-dd HH:mm:ss"),
                                    logger_sn = parsedData.Device.Properties.SerialNumber.Value,
                                    measurement_type = measureType,
                                    must_be_current = false,
                                    data_type_id = dataCatagory,
                                    sensor_sn = parsedData.Device.Properties.SerialNumber?.ToString() + "-" + sensor.Ordinal.ToString(),
                                    sensor_data = sensorDataList,
                                    scaled_units = isCustomScaling ? sensor.AssociatedChannel.CustomUnit : null,
                                };

                                if (sensorDataList?.Count > 0)
                                {
                                    ChannelResult.Add(channelObject);
                                }
                                cancellationToken.ThrowIfCancellationRequested();
                            }
                        }
                    }
                }
            }

            //When we are going to filter based on date ranges, The Channel list was coming out of sync during the upload.
            //For Testing, for each upload request, setting the MUST_BE_CURRENT_CHANNEL = false serves as a workaround for this.
            //The downside is that we are going to upload a much larger channel list into SQL server for each logger

            if (ChannelResult.Count > 0)
            {
                // Logs the reading count of the first channel only.
                _logger.Verbose($"Records Selected {ChannelResult.FirstOrDefault().sensor_data.Count}");
            }
            return ChannelResult;
        }

        /// <summary>
        /// Gathers the window's event readings from all event channels into at most one event block
        /// per request.
        /// </summary>
        private List<ReadoutUploadEvent> GetEventsData(IHOBOParsedFile parsedData, DateTime fromDate, DateTime tillDate, CancellationToken cancellationToken)
        {
            List<ReadoutUploadEvent> EventsResult = new List<ReadoutUploadEvent>();
            var channels = parsedData.Channels;

            string deviceConfigTimeZoneId = parsedData.Device.Properties.StartTimezoneId.Value;
            ITimeZoneService timeZoneService = NorsaFen.Current.GetInstance<ITimeZoneService>();
            TimeZoneInfo configTimeZoneInfo = timeZoneService.GetTimeZoneInfoById(deviceConfigTimeZoneId);

            // Each point keeps the event code, sub-code, channel name and reading, because the
            // supported check and the field mapping below need all of them.
            var points = new List<Tuple<short, short, string, IReading>>();

            foreach (var channel in channels)
            {
                if (channel.SensorType == SensorType.Event)
                {
                    var eventPoints = channel.Readings;
                    var evCode = (short)channel.EventCode;
                    var evSubCode = (short)channel.SubEventCode;

                    for (var index = 0; index < eventPoints.Count; index++)
                    {
                        // Enumerate events which are from/to date interested
                        if (eventPoints[index].Time >= fromDate && eventPoints[index].Time <= tillDate)
                        {
                            points.Add(new Tuple<short, short, string, IReading>(evCode, evSubCode, channel.ChannelName, eventPoints[index]));
                        }
                    }
                }
            }

            cancellationToken.ThrowIfCancellationRequested();

            // Sorting by time puts events from different channels in time order. The query below
            // then drops code pairs unsupported for this model and fills message, value or both
            // according to the event definition. channel_number is set only for sub-codes 79 and
            // 80.
            points = points.OrderBy(s => s.Item4.Time).ToList();

            // This function defines what is supported and what is not.
            var returnList = (from point in points
                              where EventDefinitions.IsSupported(parsedData.Device.Properties.ModelNumber.Value, point.Item1, point.Item2)
                              let utcTime = TimeZoneInfo.ConvertTime(DateTime.SpecifyKind(point.Item4.Time, DateTimeKind.Unspecified), configTimeZoneInfo, TimeZoneInfo.Utc)
                              select new { point, utcTime, eventValueOrMsg = EventDefinitions.GetEventDataOrValue(parsedData.Device.Properties.ModelNumber.Value, point.Item1, point.Item2) }).Select(a => new ReadoutUploadEventData
                              {
                                  event_code = (int)a.point.Item1,
                                  //If Message event
                                  event_message = a.eventValueOrMsg == EventDataType.EventMessage || a.eventValueOrMsg == EventDataType.Both ? ((a.point.Item4 as IEventReading).StringValue) : null,
                                  event_sub_code = (int)a.point.Item2,
                                  event_time = a.utcTime.ToString(),
                                  channel_number = a.point.Item2.IsEqualsToAny<short>(new short[] { 79, 80 }) ? (int?)(a.point.Item4 as IEventReading).ChannelNum : null,
                                  event_value = (a.eventValueOrMsg == EventDataType.EventValue || a.eventValueOrMsg == EventDataType.Both) ? (a.point.Item4 as IEventReading).Value : null
                              }).ToList();

            // All supported events of the window go into a single ReadoutUploadEvent; with none,
            // the list stays empty and the request carries no events.
            if (returnList.Count > 0)
            {
                ReadoutUploadEvent eventObject = new ReadoutUploadEvent()
                {
                    configuration_date = parsedData.Device.Properties.StartTime.Value.ToString("yyyy-MM-dd HH:mm:ss"),
                    logger_sn = parsedData.Device.Properties.SerialNumber.Value,
                    must_be_current = false,
                    event_data = returnList
                };
                EventsResult.Add(eventObject);
            }

            cancellationToken.ThrowIfCancellationRequested();

            return EventsResult;
        }

        /// <summary>
        /// Overwrites the shared message's fields and publishes it, so every status shares one
        /// instance whose values change with each call.
        /// </summary>
        private void PublishStatus(ReadoutUploadStatus status, long availableRecords, long currentRecordSet)
        {
            _readoutUploadStatusMessage.ReadoutUploadStatus = status;
            _readoutUploadStatusMessage.TotalRecords = availableRecords;
            _readoutUploadStatusMessage.CurrentRecordSet = currentRecordSet;
            Messenger.Current.Publish<ReadoutUploadStatusMessage>(_readoutUploadStatusMessage);
        }
    }
}
