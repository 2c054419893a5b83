/*
 * Base for failure policies that can hold a subclass until Bluetooth reports Active, and that
 * cancel a shared token source on Abort. WaitForBlueoothIfInActive subscribes to BLE state
 * messages and blocks on a ManualResetEvent, and OnBleStateChanged sets that event when an Active
 * state arrives while a wait is pending.
 */
using LorraVex.Platform.Devices.BLE;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace LorraVex.Bulk.FailurePolicies
{
    public abstract class BaseFailurePolicy : IFailurePolicy
    {
        private ManualResetEvent _mrse;
        private bool _isWaitingForBluetooth;
        protected CancellationTokenSource _cancellationTokenSource;

        public abstract Task<object> ExecutePolicyAsync(IBulkOperationQueue queue, IWorkItem workItem, object args);
        public abstract Dictionary<string, object> GetSerializedObject();

        /// <summary>
        /// Only an Active state releases the wait; any other state leaves the caller blocked.
        /// </summary>
        private void OnBleStateChanged(Platform.BLE.BLEStateChangeMessage obj)
        {
            if (obj.State == BLEState.Active)
            {
                if(this._isWaitingForBluetooth)
                {
                    _isWaitingForBluetooth = false;
                    if(_mrse != null)
                    {
                        _mrse.Set();
                    }
                }
            }
        }

        /// <summary>
        /// Blocks the calling thread synchronously, even inside an async policy, until the event is
        /// set; if Bluetooth is already Active it returns at once.
        /// </summary>
        protected void WaitForBlueoothIfInActive()
        {
            _mrse = new ManualResetEvent(false);
            var bleInfo = NorsaFen.Current.GetInstance<IBLEInfo>();
            if(bleInfo.CurrentState != BLEState.Active)
            {
                NorsaFen.Current.Subscribe<Platform.BLE.BLEStateChangeMessage>(OnBleStateChanged);
                _isWaitingForBluetooth = true;
                _mrse.WaitOne();
                Console.WriteLine($"Waiting For Bluetooth {bleInfo.CurrentState}");
            }            
        }

        /// <summary>
        /// Does nothing unless a subclass has assigned _cancellationTokenSource.
        /// </summary>
        public virtual void Abort()
        {
            _cancellationTokenSource?.Cancel();
        }
    }
}
