/*
 * Keeps a shared bulk operation queue of upload work items. It adds items with retry rules
 * attached, and it starts, holds off or aborts the queue's execution. It also relays the queue's
 * and the items' events to its own subscribers. Both Add overloads reject duplicates and hook each
 * item's status event before handing the item to the queue. A held-off run is restarted from the
 * completion handler, while other endings are forwarded. The queue can be saved to a file in the
 * background and later rebuilt by the work item factory, but only while no run is in progress.
 */
using NordeTor.BL.Bulk.Exceptions;
using NordeTor.BL.Bulk.FailurePolicies;
using NordeTor.BL.Bulk.WorkItems;
using NordeTor.BL.FailurePolicies;
using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using NordeTor.BL.Messages;
using LorraVex;
using LorraVex.Bulk;
using LorraVex.Bulk.Exceptions;
using LorraVex.Logs;
using LorraVex.Platform.Network;
using LorraVex.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace NordeTor.BL.Services
{
	public class BulkUploadService : IBulkUploadService, IBulkOperationService
    {

        #region PRIVATE VARIABLES
        /// <summary>
        /// File name handed to the serialization service in the constructor, so every save and
        /// restore of the queue uses this one file.
        /// </summary>
        private readonly string SerializeFileName = "upload.bin";

        private readonly IBulkOperationQueue _bulkUploadQueue;
        private readonly ILogger _logger;
        private readonly IWorkItemSerialization _workItemSerialization;
        private readonly IWorkItemFactory _workItemFactory;
        /// <summary>
        /// Replaced whenever this service starts a run, so Abort and HoldOffQueueExecution cancel
        /// the token of the most recent run started here.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        private readonly IFileService _fileService;
        private readonly IAppSettings _appSettings;
        /// <summary>
        /// Folder whose file names are matched against restored item names; a restored item with no
        /// matching file is aborted instead of resumed.
        /// </summary>
        private readonly string _readoutUploadQueueFolderName = ".ReadoutUploadQueue";

        /// <summary>
        /// Guards the snapshots of queue items taken by the duplicate check and by GetWorkItem.
        /// </summary>
        protected readonly object _lockIsWorkItemExistsInQueue = new object();
        /// <summary>
        /// Makes background saves run one at a time, so two SerializeQueue calls never write the
        /// file at once.
        /// </summary>
        protected readonly object _lockSerializeFileWriteOperation = new object();
        private readonly ILocationService _locationService;
        #endregion

        #region EVENTS
        /// <summary>
        /// Raised for any status change of an item added through this service, relayed from the
        /// item's own event with the item's sender.
        /// </summary>
        public event EventHandler<WorkItemStatus> StatusChanged;
        public event EventHandler<BulkOperationQueueStatus> ExecutionCompleted;
        public event EventHandler<IWorkItem> WorkItemDequeued;

        #endregion

        #region PROPERTIES
        public int Count
        {
            get { return _bulkUploadQueue.Count; }
        }

        public bool UploadIsInProgress
        {
            get
            {
                return _bulkUploadQueue.IsExecutionStarted;
            }
        }

        public bool SaveToDisk { get; set; }
        #endregion


        #region CONSTRUCTOR

        public BulkUploadService(IFileService fileService, IAppSettings appSettings, IWorkItemSerialization workItemSerialization, IWorkItemFactory workItemFactory, ILocationService locationService)
        {
            _fileService = fileService;
            _appSettings = appSettings;
            _locationService = locationService;

            _workItemSerialization = workItemSerialization;
            // Set before any save or restore can run, so both go through SerializeFileName.
            _workItemSerialization.SetWorkItemSerializationFileName(SerializeFileName);

            _workItemFactory = workItemFactory;

            // The queue comes from the app session rather than the constructor, and its two events
            // are wired once here for the life of this service.
            _bulkUploadQueue = NordeTor.BL.Helpers.AppSession.Current.GetSdkServiceInstance<IBulkOperationQueue>();
            _bulkUploadQueue.ExecutionCompleted += BulkUploadQueue_ExecutionCompleted;
            _bulkUploadQueue.WorkItemDequeued += BulkUploadQueue_WorkItemDequeued;

            _cancellationTokenSource = new CancellationTokenSource();
            _logger = NordeTor.BL.Helpers.AppSession.Current.GetSdkServiceInstance<ILogger>();
        }

        #endregion

        #region PRIVATE METHODS

        private void BulkUploadQueue_WorkItemDequeued(object sender, IWorkItem e)
        {
            _logger.Information("Bulk Upload Item Dequeued : " + e.Name);
            WorkItemDequeued?.Invoke(sender, e);
        }

        /// <summary>
        /// Starts a new run only when none is running and items remain; otherwise it tells
        /// subscribers the queue stays held off, which ends the restart loop begun by the
        /// completion handler.
        /// </summary>
        private void RestartQueueExecution()
        {
            if (!_bulkUploadQueue.IsExecutionStarted && _bulkUploadQueue.Count > 0)
            {
                // A fresh source is needed because HoldOffQueueExecution may already have
                // cancelled the old one, and a cancelled source stays cancelled.
                _cancellationTokenSource = new CancellationTokenSource();
                // Not awaited, so the completion handler returns while the new run goes on.
                _bulkUploadQueue.ExecuteAsync(_cancellationTokenSource.Token);
            }
            else
            {
                ExecutionCompleted?.Invoke(_bulkUploadQueue, BulkOperationQueueStatus.HoldOffed);
            }
        }

        private void BulkUploadQueue_ExecutionCompleted(object sender, BulkOperationQueueStatus bulkOperationQueueStatus)
        {
            _logger.Information($"Bulk Upload Execution {bulkOperationQueueStatus}");

            // A held-off run is restarted right away, so any items still queued carry on without a
            // caller having to start them; any other end of a run is handed on to subscribers.
            if (bulkOperationQueueStatus == BulkOperationQueueStatus.HoldOffed)
            {
                RestartQueueExecution();
            }
            else
            {
                ExecutionCompleted?.Invoke(sender, bulkOperationQueueStatus);
            }
        }

        private void AddWorkItemToBulkUploadQueue(IWorkItem workItem)
        {
            // Removing before adding leaves exactly one subscription even when the same item is
            // added twice, so StatusChanged fires once per change.
            workItem.WorkItemStatusChanged -= WorkItem_WorkItemStatusChanged;
            workItem.WorkItemStatusChanged += WorkItem_WorkItemStatusChanged;
            _bulkUploadQueue.Add(workItem);
            ApplicationLogger._LogInfo(this, "Item added to queue.", nameof(AddWorkItemToBulkUploadQueue));
        }

        /// <summary>
        /// Replaces any rules the item had with a single rule that sends the two network exception
        /// types to an InternetFailurePolicy.
        /// </summary>
        private void AddInternetFailurePolicy(IWorkItem workItem)
        {
            workItem.FailurePolicies = new List<FailurePolicyRule>()
            {
                new FailurePolicyRule { ExceptionTypes = new List<Type>() {typeof(NetworkFailedException), typeof(NetworkTypeMismatchException)}, Policy = new InternetFailurePolicy(3000, _appSettings)}
            };
        }

        /// <summary>
        /// Matches by substring: a queued item named "abc.dat" counts as present for the path
        /// "/queue/abc.dat", since the whole path is searched for each item name.
        /// </summary>
        private bool IsUploadWorkItemAlreadyExists(string path)
        {
            lock (_lockIsWorkItemExistsInQueue)
            {
                IEnumerable<IWorkItem> _bulkOperationQueue = _bulkUploadQueue.GetAllWorkItems();

                if (_bulkOperationQueue is null || !_bulkOperationQueue.Any())
                    return false;

                return _bulkOperationQueue.Any(c => path.Contains(c.Name));
            }
        }

        private bool IsWorkItemAlreadyExists(string name)
        {
            return GetWorkItem(name) != null;
        }

        #endregion

        #region PUBLIC METHODS

        /// <summary>
        /// Returns false without adding when the path already contains a queued item's name;
        /// otherwise it builds an upload item from the path and credentials, gives it the network
        /// retry rule and queues it.
        /// </summary>
        public bool Add(string path, long readoutStartTime, string username, string password)
        {
            ApplicationLogger._LogInfo(this, "File Is Added To Upload Queue: " + path, nameof(Add));

            if (IsUploadWorkItemAlreadyExists(path))
                return false;

            UploadWorkItem item = new UploadWorkItem(path, username, password, readoutStartTime, _fileService, _appSettings, _locationService);

            AddInternetFailurePolicy(item);

            AddWorkItemToBulkUploadQueue(item);

            return true;
        }

        /// <summary>
        /// Returns false for a duplicate name. The server and credential retry policies are added
        /// only when NorsaFen.IsNghlUser is false; otherwise the item keeps the policies it
        /// came with.
        /// </summary>
        public bool Add(IWorkItem item)
        {
            ApplicationLogger._LogInfo(this, "File Is Added To Upload Queue: " + item.Name, nameof(Add));

            if (IsWorkItemAlreadyExists(item.Name))
                return false;

            if (!LorraVex.NorsaFen.IsNghlUser)
            {
                AddVariousFailurePolicies(item);
            }

            AddWorkItemToBulkUploadQueue(item);

            return true;
        }

        /// <summary>
        /// Replaces the item's rules with three, each sending its exception types to an
        /// UploadDataFileFailurePolicy with its own count; an exception type not listed falls under
        /// none of them.
        /// </summary>
        private void AddVariousFailurePolicies(IWorkItem workItem)
        {
            workItem.FailurePolicies = new List<FailurePolicyRule>()
            {
                new FailurePolicyRule()
                {
                    ExceptionTypes = new List<Type>()
                    {
                        typeof(WebServiceUnavailableException),
                        typeof(InvalidCredentialsException)
                    },
                    Policy = new UploadDataFileFailurePolicy(5)
                },

                new FailurePolicyRule()
                {
                    ExceptionTypes = new List<Type>()
                    {
                        typeof(ServerBusyException),
                        typeof(ServerErrorException)
                    },
                    Policy = new UploadDataFileFailurePolicy(15)
                },

                new FailurePolicyRule()
                {
                    ExceptionTypes = new List<Type>()
                    {
                        typeof(UploadFailedException)
                    },
                    Policy = new UploadDataFileFailurePolicy(1)
                }
            };
        }


        private void WorkItem_WorkItemStatusChanged(object sender, WorkItemStatus e)
        {
            StatusChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Aborts each item from a snapshot list, then cancels the current run's token; items added
        /// after the snapshot is taken are not aborted.
        /// </summary>
        public void Abort()
        {
            IEnumerable<IWorkItem> l_WorkItems = GetAllWorkItems();

            for (int l_WorkItemIndex = 0; l_WorkItemIndex < (l_WorkItems.Count()); l_WorkItemIndex++)
            {
                l_WorkItems.ElementAt(l_WorkItemIndex).Abort();
            }

            _cancellationTokenSource.Cancel();
        }

        /// <summary>
        /// Copies to a list so callers can iterate it while the queue changes.
        /// </summary>
        public IEnumerable<IWorkItem> GetAllWorkItems()
        {
            return _bulkUploadQueue.GetAllWorkItems().ToList();
        }

        /// <summary>
        /// Aborts every queued item but leaves the cancellation token alone, so unlike Abort it
        /// does not cancel the run itself.
        /// </summary>
        public void ResetUploadQueue()
        {
            ApplicationLogger._LogInfo(this, "BulkUploadService : ResetUploadQueue() - Cancelling all the uploads in queue.", nameof(ResetUploadQueue));
            _bulkUploadQueue.GetAllWorkItems().ToList().ForEach(x => { x.Abort(); });
        }


        /// <summary>
        /// Returns at once, because the snapshot and the write happen on a pool thread. SaveToDisk
        /// is read inside the lock, so a save that runs while it is false writes nothing.
        /// </summary>
        public void SerializeQueue()
        {
            Task.Run(() =>
            {
                lock (_lockSerializeFileWriteOperation)
                {
                    if (SaveToDisk)
                    {
                        // Each item's serialized form must be a string-to-object dictionary, or
                        // the cast fails inside the task.
                        List<Dictionary<string, object>> serializedQueue = GetAllWorkItems().ToList().Select(c => (Dictionary<string, object>)c.GetSerializedObject()).ToList();
                        _workItemSerialization.SerializeQueue(serializedQueue);
                    }
                }
            });
        }

        /// <summary>
        /// Does nothing while a run is in progress, so restored items are never mixed into a
        /// running queue.
        /// </summary>
        public async Task DeserializeQueueAsync()
        {
            if (_bulkUploadQueue.IsExecutionStarted)
                return;

            ApplicationLogger._LogInfo(this, "Desrializing Queue Started", nameof(DeserializeQueueAsync));
            IEnumerable<Dictionary<string, object>> serializedQueue = _workItemSerialization.DeserializeQueue();

            if (serializedQueue != null && serializedQueue.Any())
            {
                ApplicationLogger._LogInfo(this, $"Desrialized Work Item Count is :{serializedQueue.Count()}", nameof(DeserializeQueueAsync));
                // The factory is given the shared queue; the loop below then reads back every item
                // it holds, including any already there.
                _workItemFactory.Build(_bulkUploadQueue, serializedQueue);
                var workItems = GetAllWorkItems().ToList();
                foreach (IWorkItem workItem in workItems)
                {
                    // Every item is announced for the file list, even one that is aborted just
                    // below.
                    GalraLio.AppMessenger.Publish(new AddNewQueuedFileToListMessage(workItem.Name));

                    // An item is resumed only when some file in the upload folder has its name
                    // inside its path; otherwise it is aborted and gets no status relay.
                    if (!_fileService.GetAllFiles(_readoutUploadQueueFolderName).Any(x => x.Contains(workItem.Name)))
                    {
                        workItem.Abort();
                    }
                    else
                    {
                        workItem.WorkItemStatusChanged += WorkItem_WorkItemStatusChanged;
                    }
                }

                // Awaited here, unlike in StartExecution, so this call finishes only when the run
                // ends; the current source is used without being replaced.
                await _bulkUploadQueue.ExecuteAsync(_cancellationTokenSource.Token);
            }
        }

        /// <summary>
        /// Uses the same condition as RestartQueueExecution, but the new source and the run are set
        /// up on a pool thread, and the call returns at once.
        /// </summary>
        public void StartExecution()
        {
            if (!_bulkUploadQueue.IsExecutionStarted && _bulkUploadQueue.Count > 0)
            {
                Task.Run(() =>
                {
                    _cancellationTokenSource = new CancellationTokenSource();
                    _bulkUploadQueue.ExecuteAsync(_cancellationTokenSource.Token);
                });
            }
        }

        /// <summary>
        /// Tells the queue to hold off, then cancels the current run's token; if the queue then
        /// reports HoldOffed, the completion handler restarts it while items remain.
        /// </summary>
        public void HoldOffQueueExecution()
        {
            _bulkUploadQueue.HoldOffQueueExecution();
            _cancellationTokenSource.Cancel();
        }

        /// <summary>
        /// Matches the exact name, unlike the path check used by the first Add overload; returns
        /// null when the queue is empty or holds no such name.
        /// </summary>
        public IWorkItem GetWorkItem(string name)
        {
            lock (_lockIsWorkItemExistsInQueue)
            {
                IEnumerable<IWorkItem> _bulkOperationQueue = _bulkUploadQueue.GetAllWorkItems();

                if (_bulkOperationQueue is null || !_bulkOperationQueue.Any())
                    return null;

                return _bulkOperationQueue.FirstOrDefault(c => c.Name == name);
            }
        }
    }
    #endregion
}
