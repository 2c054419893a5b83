/*
 * Runs one bulk-queue work item and retries it for as long as it fails with NetworkFailedException
 * or NetworkTypeMismatchException. Before every attempt the worker thread may block on a
 * ManualResetEvent. OnInternetStateChanged ends that block and is driven by ConnectivityChanged
 * and by a WifiOnly settings message; a logout or release message from GalraLio.AppMessenger ends
 * it unconditionally. The policy returns null, so the outcome shows only in the work item's
 * CurrentStatus.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using NordeTor.BL.Bulk.Exceptions;
using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using NordeTor.BL.Messages;
using LorraVex;
using LorraVex.Bulk;
using LorraVex.Bulk.FailurePolicies;
using LorraVex.Platform.Network;

namespace NordeTor.BL.FailurePolicies
{
    public class InternetFailurePolicy : BaseFailurePolicy
    {
        readonly int _millisecondsDelay;
        readonly IAppSettings _appSettings;

        ManualResetEvent _mrse;
        /// <summary>
        /// Shared by the waiting thread and the handlers; OnInternetStateChanged releases only
        /// while it is true, and every release path clears it.
        /// </summary>
        bool _isWaitingForInternet;

        /// <summary>
        /// Needs "MillisecondsDelay" convertible to int and an "AppSettings" entry; a missing key
        /// throws KeyNotFoundException, and a value of the wrong type leaves _appSettings null
        /// through the as cast.
        /// </summary>
        public InternetFailurePolicy(Dictionary<string, object> info)
            : this(Convert.ToInt32(info["MillisecondsDelay"]), info["AppSettings"] as IAppSettings)
        {
        }

        public InternetFailurePolicy(int millisecondsDelay, IAppSettings appSettings)
        {
            _appSettings = appSettings;
            _millisecondsDelay = millisecondsDelay;

            GalraLio.AppMessenger.Unsubscribe<ApplicationSettingsChangedMessage>(HandleSettingChangedEvent);
            GalraLio.AppMessenger.Subscribe<ApplicationSettingsChangedMessage>(HandleSettingChangedEvent);
            GalraLio.AppMessenger.Unsubscribe<UserLoggedOutMessage>(HandleUserLoggedOutEvent);
            GalraLio.AppMessenger.Subscribe<UserLoggedOutMessage>(HandleUserLoggedOutEvent);
            GalraLio.AppMessenger.Unsubscribe<ReleaseManualResetEventThreadMessage>(HandleReleaseManualResetEventThreadMessage);
            GalraLio.AppMessenger.Subscribe<ReleaseManualResetEventThreadMessage>(HandleReleaseManualResetEventThreadMessage);
        }

        /// <summary>
        /// Releases any current wait whatever Operation it names; the attempt then goes on to the
        /// delay and RunAsync even if still offline.
        /// </summary>
        void HandleReleaseManualResetEventThreadMessage(ReleaseManualResetEventThreadMessage obj)
        {
            _isWaitingForInternet = false;
            if (_mrse != null)
                _mrse.Set();
        }

        void HandleUserLoggedOutEvent(UserLoggedOutMessage userLoggedOutMessage)
        {
            _isWaitingForInternet = false;
            if (_mrse != null)
                _mrse.Set();
        }

        public async override Task<object> ExecutePolicyAsync(IBulkOperationQueue queue, IWorkItem workItem, object args)
        {
            var isFailedDueToNetwork = true;

            while (isFailedDueToNetwork)
            {
                try
                {
                    await ExecuteWorkItemAsync(workItem, args).ConfigureAwait(false);
                    isFailedDueToNetwork = false;
                }
                catch (NetworkFailedException e)
                {
                    // isFailedDueToNetwork stays true here, so the loop retries, going through the
                    // connectivity wait and the delay again.
                    this._LogInfo("Workitem Execution Failed Due To Network: " + e.Message);
                }
                catch (NetworkTypeMismatchException)
                {
                    this._LogInfo("Workitem Execution Failed Due Network Type Mismatch");
                }
                catch (System.Exception e)
                {
                    // Any other exception, OperationCanceledException included, ends the loop
                    // without being rethrown.
                    this._LogInfo($"Workitem Execution Failed: {e.GetType()}");
                    isFailedDueToNetwork = false;
                }
            }

            return null;
        }

        async Task<object> ExecuteWorkItemAsync(IWorkItem workItem, object args)
        {
            this._LogInfo("Executing For Internet Failure Policy: " + workItem.Name);

            // WaitOne blocks whichever thread is running this method; it does not yield the way an
            // await would.
            WaitForInternetIfInActive();
            // Applies before every attempt, the first included: with a delay of 2000, a retry
            // starts at least two seconds after the previous failure or wait.
            await Task.Delay(_millisecondsDelay);

            workItem.CurrentStatus = WorkItemStatus.Running;

            try
            {
                // Each catch records a status and rethrows. Cancellation gives Canceled, either
                // network exception gives Error, and anything else gives Faulted;
                // ExecutePolicyAsync then retries or stops by exception type.
                await (Task<object>)workItem.RunAsync(args);
                workItem.CurrentStatus = WorkItemStatus.RanToCompletion;
            }
            catch (System.OperationCanceledException e)
            {
                workItem.CurrentStatus = WorkItemStatus.Canceled;
                this._LogError("Retry Cancelled For : " + workItem.Name);
                this._LogError(e.Message);
                throw e;
            }
            catch (NetworkFailedException e)
            {
                workItem.CurrentStatus = WorkItemStatus.Error;
                this._LogError("Network Failed Exception : " + workItem.Name);
                throw e;
            }
            catch (NetworkTypeMismatchException e)
            {
                workItem.CurrentStatus = WorkItemStatus.Error;
                this._LogError("Network Type Mismatch Exception : " + workItem.Name);
                throw e;
            }
            catch (System.Exception e)
            {
                workItem.CurrentStatus = WorkItemStatus.Faulted;
                this._LogError("Retry Failed For : " + workItem.Name);
                this._LogError(e.Message);
                throw e;
            }

            return null;
        }

        /// <summary>
        /// Only the delay is written, so rebuilding through the dictionary constructor needs an
        /// "AppSettings" entry added, or the indexer throws.
        /// </summary>
        public override Dictionary<string, object> GetSerializedObject()
        {
            return new Dictionary<string, object>()
            {
                { "MillisecondsDelay" , _millisecondsDelay },
            };
        }

        void HandleSettingChangedEvent(ApplicationSettingsChangedMessage settingsChangedMessage)
        {
            // Re-runs the release check; for example, turning Wi-Fi-only off while waiting on a
            // cellular-only connection releases the wait, provided _appSettings already reports
            // the change.
            if (settingsChangedMessage.ChangedProperty == "WifiOnly")
            {
                this.OnInternetStateChanged(this, true);
            }
        }

        protected void WaitForInternetIfInActive()
        {
            // A fresh, unsignaled event is created on each call, so a Set from an earlier wait
            // does not let this one pass.
            _mrse = new ManualResetEvent(false);

            INetworkService networkService = NorsaFen.Current.GetInstance<INetworkService>("");

            // Waits when offline, or when Wi-Fi-only is on and the connection is cellular-only;
            // the connectivity handler then decides whether to release.
            if (!networkService.HasNetworkAccess() || (_appSettings.IsWifiOnlySettingEnabled && networkService.IsCellularOnly()))
            {
                this._LogInfo("Thread exection stoped to wait for internet");
                networkService.ConnectivityChanged += OnInternetStateChanged;
                _isWaitingForInternet = true;
                _mrse.WaitOne();
                string message = $"Waiting For Internet : HasNetworkAccess = {networkService.HasNetworkAccess()}";
                System.Console.WriteLine(message);
            }
        }

        void OnInternetStateChanged(object sender, bool e)
        {
            // The bool argument is ignored, and connectivity is queried again from the network
            // service each time.
            INetworkService networkService = NorsaFen.Current.GetInstance<INetworkService>("");
            System.Console.WriteLine($"Intenet State: {networkService.HasNetworkAccess()} \tIsWifiNetwork: {!networkService.IsCellularOnly()}");

            if (networkService.HasNetworkAccess() && _isWaitingForInternet)
            {
                // Releases when Wi-Fi-only is off, or when it is on and the connection is not
                // cellular-only; cellular-only access with Wi-Fi-only on keeps waiting.
                if ((_appSettings.IsWifiOnlySettingEnabled && !networkService.IsCellularOnly())
                    || !_appSettings.IsWifiOnlySettingEnabled)
                {
                    this._LogInfo("Reset thread exection stoped for internet");
                    _isWaitingForInternet = false;
                    networkService.ConnectivityChanged -= OnInternetStateChanged;
                    if (_mrse != null)
                        _mrse.Set();
                }
            }
        }
    }
}
