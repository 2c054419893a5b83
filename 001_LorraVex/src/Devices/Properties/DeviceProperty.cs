using System.Collections;
using System.Globalization;

namespace LorraVex.Devices.Properties;

/// <summary>
/// Base of every device property, so that code which does not know the value type can still
/// update a property from the device side.
/// </summary>
public abstract class DeviceProperty : IDeviceProperty
{
    protected DeviceProperty(string propertyName, PropertyValueType propertyValueType, PropertyType propertyType, bool isRealTime, bool isMinimal)
    {
        PropertyName = propertyName;
        PropertyValueType = propertyValueType;
        PropertyType = propertyType;
        IsRealTime = isRealTime;
        IsMinimal = isMinimal;
    }

    public string PropertyName { get; }

    public PropertyType PropertyType { get; }

    public PropertyValueType PropertyValueType { get; }

    public abstract bool IsModified { get; }

    public bool IsRealTime { get; }

    public bool IsMinimal { get; }

    public abstract void Commit();

    public abstract void Revert();

    public abstract bool HasUserUpdated();

    public abstract object Clone();

    /// <summary>
    /// Sets a value read from the device as both the committed and the edited value, so the
    /// property does not count as modified.
    /// </summary>
    /// <param name="value">The new value; converted to the value type of the property.</param>
    /// <param name="notify">When true, subscribers are told about the change.</param>
    internal abstract void UpdateValueInternally(object value, bool notify = true);

    /// <summary>
    /// Drops every subscriber, used when the property is removed from the device.
    /// </summary>
    internal abstract void RemoveSubscription();

    /// <summary>
    /// Converts a value read from a header, an advertisement or a metadata file to the given type.
    /// An empty string stands for no value (a property made before its tag's value is read) and
    /// gives the type's default, as null does.
    /// </summary>
    internal static object ConvertValue(object value, Type type)
    {
        if (value == null || (value is string text && text.Length == 0 && type != typeof(string)))
        {
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }

        if (type.IsInstanceOfType(value))
        {
            return value;
        }

        if (type.IsEnum)
        {
            return value is string name
                ? Enum.Parse(type, name, true)
                : Enum.ToObject(type, Convert.ToInt64(value, CultureInfo.InvariantCulture));
        }

        if (type == typeof(TimeSpan))
        {
            return value is string span
                ? TimeSpan.Parse(span, CultureInfo.InvariantCulture)
                : TimeSpan.FromSeconds(Convert.ToDouble(value, CultureInfo.InvariantCulture));
        }

        if (type.IsArray && value is IEnumerable items && value is not string)
        {
            var elementType = type.GetElementType();
            var list = items.Cast<object>().Select(item => ConvertValue(item, elementType)).ToArray();
            var array = Array.CreateInstance(elementType, list.Length);
            Array.Copy(list, array, list.Length);
            return array;
        }

        return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }
}

/// <summary>
/// A device property holding a committed value and an edited value of type T.
/// </summary>
/// <typeparam name="T">Type of the value.</typeparam>
public class DeviceProperty<T> : DeviceProperty, IDeviceProperty<T>
{
    private List<Action<DevicePropertyChangedMessage<T>>> _subscribers = new List<Action<DevicePropertyChangedMessage<T>>>();
    private bool _hasUserUpdated;
    private T _edited;

    public DeviceProperty(string propertyName, T value, PropertyValueType propertyValueType, PropertyType propertyType, bool isRealTime, bool isMinimal)
        : base(propertyName, propertyValueType, propertyType, isRealTime, isMinimal)
    {
        Commited = value;
        _edited = value;
    }

    public T Commited { get; private set; }

    public T Edited => _edited;

    /// <summary>
    /// Reads and edits the pending value; a change is kept until Commit or Revert.
    /// </summary>
    public T Value
    {
        get => _edited;
        set
        {
            _edited = value;
            _hasUserUpdated = true;
            Notify();
        }
    }

    public override bool IsModified => !EqualityComparer<T>.Default.Equals(Commited, _edited);

    public override void Commit()
    {
        Commited = _edited;
        _hasUserUpdated = false;
    }

    public override void Revert()
    {
        var isModified = IsModified;
        _edited = Commited;
        _hasUserUpdated = false;

        if (isModified)
        {
            Notify();
        }
    }

    public override bool HasUserUpdated() => _hasUserUpdated;

    public void Subscribe(Action<DevicePropertyChangedMessage<T>> action)
    {
        lock (_subscribers)
        {
            if (!_subscribers.Contains(action))
            {
                _subscribers.Add(action);
            }
        }
    }

    public void Unsubscribe(Action<DevicePropertyChangedMessage<T>> action)
    {
        lock (_subscribers)
        {
            _subscribers.Remove(action);
        }
    }

    /// <summary>
    /// The copy has no subscribers, and values that can be cloned (channels, arrays, calibrations)
    /// are cloned, so editing the copy leaves the original unchanged.
    /// </summary>
    public override object Clone()
    {
        var clone = (DeviceProperty<T>)MemberwiseClone();
        clone._subscribers = new List<Action<DevicePropertyChangedMessage<T>>>();
        clone.Commited = Commited is ICloneable commited ? (T)commited.Clone() : Commited;
        clone._edited = ReferenceEquals(_edited, Commited)
            ? clone.Commited
            : _edited is ICloneable edited ? (T)edited.Clone() : _edited;
        return clone;
    }

    internal override void UpdateValueInternally(object value, bool notify = true)
    {
        var newValue = (T)ConvertValue(value, typeof(T));
        Commited = newValue;
        _edited = newValue;

        if (notify)
        {
            Notify();
        }
    }

    internal override void RemoveSubscription()
    {
        lock (_subscribers)
        {
            _subscribers.Clear();
        }
    }

    public override string ToString() => _edited?.ToString() ?? string.Empty;

    private void Notify()
    {
        Action<DevicePropertyChangedMessage<T>>[] subscribers;
        lock (_subscribers)
        {
            subscribers = _subscribers.ToArray();
        }

        if (subscribers.Length == 0)
        {
            return;
        }

        var message = new DevicePropertyChangedMessage<T>(this);
        foreach (var subscriber in subscribers)
        {
            subscriber(message);
        }
    }
}
