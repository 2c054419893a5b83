using LorraVex.Common;

namespace LorraVex.Devices.Properties
{
    #region messages
    /// <summary>
    /// A messege used to notify the value has been changed
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class DevicePropertyChangedMessage<T> : LorraVexMessege
    {
        /// <summary>
        /// Property which has been changed.
        /// </summary>
        public IDeviceProperty<T> Property { get; private set; }

        /// <summary>
        /// Initialize the messege with the changed property.
        /// </summary>
        /// <param name="property"></param>
        public DevicePropertyChangedMessage(IDeviceProperty<T> property) => Property = property;
    }
    #endregion
}
