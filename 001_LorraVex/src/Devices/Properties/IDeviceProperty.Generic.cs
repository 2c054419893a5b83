namespace LorraVex.Devices.Properties;

/// <summary>
/// Represenst an Device Property.
/// </summary>
public interface IDeviceProperty<T> : IDeviceProperty
{
    /// <summary>
    /// Commited holds the last accepted value, and Edited holds the pending change until Commit or
    /// Revert.
    /// </summary>
    T Commited { get; }

    T Edited { get; }

    T Value { get; set; }

    /// <summary>
    /// Subscribe to receive notifications when Value changes.
    /// </summary>
    /// <param name="action">The action to be invoked when the Value changes.</param>
    void Subscribe(Action<DevicePropertyChangedMessage<T>> action);

    /// <summary>
    /// Unsubscribe to notifications when Value changes.
    /// </summary>
    /// <param name="action">The action that was subscribed before.</param>
    void Unsubscribe(Action<DevicePropertyChangedMessage<T>> action);
}
