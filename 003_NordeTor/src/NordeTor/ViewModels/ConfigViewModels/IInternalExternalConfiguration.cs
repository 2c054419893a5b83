/*
 * View-model contract for one sensor channel's settings, held as editable strings plus a channel
 * id. It has a command for value updates and a callback that receives the changed configuration.
 */
using System.Windows.Input;

namespace NordeTor.UI.ViewModels.ConfigViewModels
{
    public interface IInternalExternalConfiguration
    {
        string SensorName { get; set; }
        string SensorChannel { get; set; }
        int ChannelId { get; set; }
        string StateLoggingTypeValue { get; set; }
        string MeasurementValue { get; set; }
        string LabelValue { get; set; }
        string StateDescriptionLoggingTypeValue { get; set; }
        ICommand InternalExternalValueUpdatedCommand { get; }
        /// <summary>
        /// The callback is passed the changed instance itself.
        /// </summary>
        Action<IInternalExternalConfiguration> InternalExternalConfigurationChanged { get; set; }
    }
}
