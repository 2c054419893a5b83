/*
 * Untyped view of one device property: its name, type, value kind and flags, plus Commit, Revert
 * and HasUserUpdated. IDeviceProperty<T> adds the typed values.
 */
namespace LorraVex.Devices.Properties;

/// <summary>
/// Represents an Device Property.
/// </summary>
public interface IDeviceProperty : ICloneable
{
    string PropertyName { get; }

    PropertyType PropertyType { get; }

    PropertyValueType PropertyValueType { get; }

    bool IsModified { get; }

    bool IsRealTime { get; }

    bool IsMinimal { get; }

    void Commit();

    void Revert();

    bool HasUserUpdated();
}
