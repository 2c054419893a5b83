/*
 * Declares a sensor configuration's lifecycle: state updates with a message, save and cancel
 * handlers, defaults, sensor selection, teardown and validation, plus a change event that carries
 * the configuration.
 */
using System;
using NordeTor.BL.Interfaces;

namespace NordeTor.UI.ViewModels.ConfigViewModels
{
    public interface ISensorConfiguration
    {
        bool IsEnabled { get; }

        string ConfigMessage { get; }

        event EventHandler<ISensorConfiguration> SensorConfigurationChanged;

        #region DeviceService Value
        IDeviceService DeviceService { get; }
        #endregion

        void UpdateValues();

        void UpdateState(bool isEnabled, string message);

        void Takedown();

        void CancelTapped();

        void SaveTapped();

        void SetDefaultValues();

        void UpdateSensor(short sid);

        #region Validation
        /// <summary>
        /// Returns a pass flag paired with a string, while ValidateUI returns a plain bool.
        /// </summary>
        Tuple<bool, string> Validate();
        bool ValidateUI();
        #endregion
    }
}
