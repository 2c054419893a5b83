/*
 * Describes an alarm's settings for binding: whether the low and high alarms are enabled and
 * editable, a Min and Max range with a step size, the two alarm values and the sensor's labels.
 */
using System.Windows.Input;
using NordeTor.UI.Validation;

namespace NordeTor.UI.ViewModels.ConfigViewModels
{
    public interface IAlarmConfiguration
    {
        short SID { get; set; }
        bool IsEnabled { get; set; }
        bool IsLowAlarmEnabled { get; set; }
        bool IsHighAlarmEnabled { get; set; }
        bool IsLowAlarmEditable { get; set; }
        bool IsHighAlarmEditable { get; set; }
        double Min { get; set; }
        double Max { get; set; }
        double StepBy { get; set; }
        double LowAlarmValue { get; set; }
        double HighAlarmValue { get; set; }
        string SensorName { get; set; }
        string SensorChannel { get; set; }
        string Units { get; set; }
        int ChannelId { get; set; }
        ICommand AlarmValueUpdatedCommand { get; }
        /// <summary>
        /// This is a settable callback, not an event, so assigning it replaces any earlier handler;
        /// it receives the configuration.
        /// </summary>
        System.Action<IAlarmConfiguration> AlarmConfigurationChanged { get; set; }
    }
}
