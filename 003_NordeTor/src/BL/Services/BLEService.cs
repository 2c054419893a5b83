/*
 * Mirrors the platform Bluetooth LE state. CurrentState is seeded from IBLEInfo at construction
 * and replaced on each BLEStateChangeMessage, which is logged and republished to the app messenger
 * as a true/false BluetoothStateChangedMessage.
 */
using NordeTor.BL.Interfaces;
using System;
using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using LorraVex.Platform.BLE;
using LorraVex.Platform.Devices.BLE;
using LorraVex;

namespace NordeTor.BL.Services
{
    public class BLEService : IBLEService
    {
        private IBLEInfo _bleInfo;

        public BLEState CurrentState { get; private set; }

        public BLEService()
        {
            _bleInfo = NorsaFen.Current.GetInstance<IBLEInfo>();
            CurrentState = _bleInfo.CurrentState;
            LorraVex.NorsaFen.Current.Subscribe<BLEStateChangeMessage>(OnBleStateChanged);
        }

        private void OnBleStateChanged(BLEStateChangeMessage obj)
        {
            ApplicationLogger._LogInfo(this, $"New Ble State: {obj.State}");
            CurrentState = obj.State;
            // The republished flag is true only for BLEState.Active, and every other state maps to
            // false.
            GalraLio.AppMessenger.Publish<NordeTor.BL.Messages.BluetoothStateChangedMessage>(new NordeTor.BL.Messages.BluetoothStateChangedMessage(CurrentState == BLEState.Active));
        }
    }
}
