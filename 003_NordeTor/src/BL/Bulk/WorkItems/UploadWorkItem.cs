/*
 * Uploads one data payload as a bulk-queue work item. The payload is either passed in as bytes or
 * read from a file path on the first run. RunAsync then checks network access and the Wi-Fi-only
 * setting, runs an optional pre-upload callback, uploads through the upload service, and turns the
 * returned status into a result or an exception. Abort cancels the token used by the upload call
 * and by the cancellation checks. GetSerializedObject saves the path, credentials and readout
 * start time under the keys that the dictionary constructor reads back, so a queue can be rebuilt.
 */
using NordeTor.BL.Bulk.Exceptions;
using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using LorraVex;
using LorraVex.Bulk;
using LorraVex.Bulk.FailurePolicies;
using LorraVex.Cloud;
using LorraVex.Devices;
using LorraVex.Logs;
using LorraVex.Platform.Network;
using LorraVex.Utilities;
namespace NordeTor.BL.Bulk.WorkItems
{
    public enum UploadType { Configuration, Readout }
    public class UploadWorkItem : LorraVex.Bulk.BaseWorkItem
    {
        private long _uploadWorkitemId;//Unique parameter added to each workitem while adding to queue, in case more than one uploadworkitem is added for the same file.
        private readonly string _filePath;
        private readonly string _username;
        private readonly string _password;
        private readonly CancellationTokenSource _cancellationTokenSource;
        private readonly ILogger _logger;
        private readonly IUploadService _uploadService;
        private readonly string uploadWorkItemId;
        private readonly IAppSettings _appSettings;
        private readonly ILocationService _locationService;
        /// <summary>
        /// The event list and the trip list are passed unchanged to the upload call; either may be
        /// null.
        /// </summary>
        private List<EventInfo> _eventInfoList;
        private List<TripInfo> _tripInfoList;
        private string _fileName;
        private readonly UploadType _uploadType;
        private readonly ICloudManager _cloudManager;
        /// <summary>
        /// The payload. When it is null at run time it is loaded from _filePath, and once loaded it
        /// is kept, so a rerun skips the file read.
        /// </summary>
        public byte[] hoboData;
        /// <summary>
        /// Awaited with this item and the payload just before the upload, if it is set.
        /// </summary>
        private readonly Func<IWorkItem, byte[], Task> _preUploadBlock;
        /// <summary>
        /// Awaited only for the LoggedIn, HoboFileCorrupted and ServerBusy statuses. It receives
        /// the response, the entity id and the upload type.
        /// </summary>
        private readonly Func<IWorkItem, byte[], CloudResult, long, UploadType, Task> _postUploadBlock;
        public long ReadoutStartTime { get; }
        /// <summary>
        /// Used only when hoboData is null at run time; the byte-array constructor does not set it.
        /// </summary>
        public IFileService _fileService { get; set; }
        private readonly long _readoutTime;

        /// <summary>
        /// Rebuilds an item from the Parameters dictionary that GetSerializedObject writes.
        /// FilePath, Username, Password and ReadoutStartTime must be present or the indexer throws
        /// KeyNotFoundException. The three services fall back to the container when they are
        /// absent.
        /// </summary>
        public UploadWorkItem(Dictionary<string, object> info) : this(info["FilePath"] as string, info["Username"] as string, info["Password"] as string, Convert.ToInt64(info["ReadoutStartTime"]), GetOrResolve<IFileService>(info, "FileService"), GetOrResolve<IAppSettings>(info, "AppSettings"), GetOrResolve<ILocationService>(info, "LocationService"))
        {
        }

        /// <summary>
        /// Takes the entry under the key only if it exists and is a T. A missing key, a null value,
        /// or a value of another type resolves T from NorsaFen.Current instead.
        /// </summary>
        private static T GetOrResolve<T>(Dictionary<string, object> info, string key) where T : class
        {
            return info.TryGetValue(key, out var value) && value is T service ? service : NorsaFen.Current.GetInstance<T>();
        }

        /// <summary>
        /// Path-based form: no bytes are held yet, so RunAsync reads the file. The upload type
        /// stays at its default, Configuration, the entity id stays 0, and no callbacks are set.
        /// </summary>
        public UploadWorkItem(string filePath, string username, string password, long readoutStartTime, IFileService fileService, IAppSettings appSettings, ILocationService locationService)
        {
            // set the properties
            Name = System.IO.Path.GetFileName(filePath);
            _filePath = filePath;
            _username = username;
            _password = password;
            ReadoutStartTime = readoutStartTime;
            _cancellationTokenSource = new CancellationTokenSource();
            _logger = NorsaFen.Current.GetInstance<ILogger>();
            _uploadService = NorsaFen.Current.GetInstance<IUploadService>();
            _appSettings = appSettings;
            _fileService = fileService;
            _cloudManager = NorsaFen.Current.GetInstance<ICloudManager>();
        }

        /// <summary>
        /// In-memory form: the bytes are supplied, so _filePath is empty and no file is read. The
        /// caller provides the upload service, the entity id, and the optional lists and callbacks.
        /// </summary>
        public UploadWorkItem(byte[] data, string fileName, string username, string password, IAppSettings appSettings, IUploadService uploadService, long uploadWorkItemId, UploadType uploadType, List<EventInfo> eventInfoList = null, List<TripInfo> tripInfoList = null, Func<IWorkItem, byte[], Task> preUploadBlock = null, Func<IWorkItem, byte[], CloudResult, long, UploadType, Task> postUploadBlock = null)
        {
            hoboData = data;
            Name = fileName;
            _filePath = string.Empty;
            _username = username;
            _password = password;
            _cancellationTokenSource = new CancellationTokenSource();
            _logger = NorsaFen.Current.GetInstance<ILogger>();
            _uploadService = uploadService;
            _uploadWorkitemId = uploadWorkItemId;
            _appSettings = appSettings;
            _eventInfoList = eventInfoList;
            _tripInfoList = tripInfoList;
            _uploadType = uploadType;
            _preUploadBlock = preUploadBlock;
            _postUploadBlock = postUploadBlock;
        }
        public long UploadEntityId
        {
            get
            {
                // Returns the id given to the byte-array constructor; it is 0 for items built from
                // a path.
                return _uploadWorkitemId;
            }
        }
        public UploadType UploadType
        {
            get
            {
                return _uploadType;
            }
        }
        /// <summary>
        /// Runs in this order: cancellation check, data load, network checks, pre-upload callback,
        /// upload, then status handling. It returns the response only for LoggedIn.
        /// HoboFileCorrupted and ServerBusy throw after the post-upload callback has run, and any
        /// other status falls through and returns null.
        /// </summary>
        public override async Task<object> RunAsync(object args)
        {
            try
            {
                var cancellationToken = _cancellationTokenSource.Token;
                // Stops before any work if Abort has already run.
                cancellationToken.ThrowIfCancellationRequested();
                _logger.Information("Reading data from file to upload: " + _filePath);

                // Bytes from the byte-array constructor, or from an earlier run, skip the file
                // read.
                if (hoboData == null)
                {
                    hoboData = await _fileService.ReadFileAsync(_filePath);
                    if (hoboData == null)
                    {
                        // A null read counts as a failure. If cancellation was requested in the
                        // meantime, it is reported as a cancellation instead of a read failure.
                        if (cancellationToken.IsCancellationRequested)
                            cancellationToken.ThrowIfCancellationRequested();
                        else
                            throw new FileReadFailedException(_filePath);
                    }
                }

                // The network service is resolved on each run and is not stored.
                var net = NorsaFen.Current.GetInstance<INetworkService>();
                if (!net.HasNetworkAccess())
                {
                    throw new NetworkFailedException(_filePath);
                }

                // With the Wi-Fi-only setting on, a cellular-only connection stops the upload;
                // with the setting off, any connection is used.
                if (_appSettings.IsWifiOnlySettingEnabled)
                {
                    if (net.IsCellularOnly())
                        throw new NetworkTypeMismatchException(_filePath);
                }
                if (_preUploadBlock != null)
                {
                    await _preUploadBlock(this, hoboData);
                }

                var uploadResponse = await _uploadService.UploadHOBOData(Name, hoboData, _username, _password, cancellationToken, _eventInfoList, _tripInfoList);
                // Result is set before the switch, so it holds the response even when a case below
                // throws.
                Result = uploadResponse;
                _logger.Information($"File Upload Result For File {_filePath} : {uploadResponse.Result}");
                switch (uploadResponse.Result)
                {
                    case CloudConnectionStatus.LoggedIn:
                        if (_postUploadBlock != null)
                        {
                            await _postUploadBlock(this, hoboData, uploadResponse, _uploadWorkitemId, _uploadType);
                        }
                        return uploadResponse;
                    // The post-upload callback still runs for the two failing statuses before the
                    // exception, so it sees the failed response.
                    case CloudConnectionStatus.HoboFileCorrupted:
                        if (_postUploadBlock != null)
                        {
                            await _postUploadBlock(this, hoboData, uploadResponse, _uploadWorkitemId, _uploadType);
                        }
                        throw new UploadFailedException(_filePath);
                    case CloudConnectionStatus.ServerBusy:
                        if (_postUploadBlock != null)
                        {
                            await _postUploadBlock(this, hoboData, uploadResponse, _uploadWorkitemId, _uploadType);
                        }
                        throw new NetworkFailedException(_filePath);
                }
            }
            catch (UploadFailedException)
            {
                throw;
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (ServerErrorException)
            {
                throw;
            }
            catch (Exception e)
            {
                // Every other exception ends here: it is logged and the method returns null. This
                // includes the network, network-type and file-read exceptions thrown above.
                ApplicationLogger._LogError(e.ToString());
            }
            return null;
        }

        public override void TakeDown()
        {

        }

        /// <summary>
        /// Runs the base abort and then cancels the token. The readonly source is never replaced,
        /// so any later RunAsync stops at its first check.
        /// </summary>
        public override void Abort()
        {
            base.Abort();
            _cancellationTokenSource.Cancel();
        }
        /// <summary>
        /// The event and trip lists, callbacks, bytes, entity id and upload type are not saved.
        /// Type names this class, and FailurePolicies holds the base serialization of the attached
        /// policies. On any exception it logs the error and returns null.
        /// </summary>
        public override Dictionary<string, object> GetSerializedObject()
        {
            try
            {
                // get this workitem attributes as KeyValue pair
                Dictionary<string, object> parameters = new Dictionary<string, object>
                {
                    {"FilePath", _filePath },
                    {"Username", _username },
                    {"Password", _password },
                    {"ReadoutStartTime",ReadoutStartTime }
                };
                return new Dictionary<string, object>
                {
                    {"Type", "UploadWorkItem" },
                    {"Parameters", parameters },
                    {"FailurePolicies", SerializeFailurePolicies() }
                };
            }
            catch (Exception ex)
            {
                _logger.Error(ex.ToString());
            }
            return null;
        }
    }
}
