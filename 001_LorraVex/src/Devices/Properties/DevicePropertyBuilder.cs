using System.Numerics;
using LorraVex.Sensors;

namespace LorraVex.Devices.Properties;

/// <summary>
/// Creates device properties, either typed by the value or by a <see cref="PropertyValueType"/>
/// read from a header tag or a metadata file.
/// </summary>
public static class DevicePropertyBuilder
{
    /// <summary>
    /// CLR type held for each value type that has a fixed one; the others take the type of the value.
    /// </summary>
    private static readonly Dictionary<PropertyValueType, Type> ValueTypes = new Dictionary<PropertyValueType, Type>
    {
        { PropertyValueType.Byte, typeof(byte) },
        { PropertyValueType.SByte, typeof(sbyte) },
        { PropertyValueType.Int16, typeof(short) },
        { PropertyValueType.UInt16, typeof(ushort) },
        { PropertyValueType.UInt32, typeof(uint) },
        { PropertyValueType.UInt64, typeof(ulong) },
        { PropertyValueType.Int32, typeof(int) },
        { PropertyValueType.Int64, typeof(long) },
        { PropertyValueType.String, typeof(string) },
        { PropertyValueType.DateTime, typeof(DateTime) },
        { PropertyValueType.TimeSpan, typeof(TimeSpan) },
        { PropertyValueType.Boolean, typeof(bool) },
        { PropertyValueType.Double, typeof(double) },
        { PropertyValueType.Float64, typeof(double) },
        { PropertyValueType.Float32, typeof(float) },
        { PropertyValueType.ByteStream, typeof(byte[]) },
        { PropertyValueType.StringArray, typeof(string[]) },
        { PropertyValueType.Int16Array, typeof(short[]) },
        { PropertyValueType.Int32Array, typeof(int[]) },
        { PropertyValueType.FloatArray, typeof(float[]) },
        { PropertyValueType.PHCalibration, typeof(IpHCalibrationArray) },
        { PropertyValueType.LoggingIntervals, typeof(IMultiRateLoggingIntervalArray) },
        { PropertyValueType.ConductivityCalibration, typeof(IConductivityCalibrationArray) },
        { PropertyValueType.Channel, typeof(IChannel) },
        { PropertyValueType.SensorPort, typeof(ISensorPort) },
        { PropertyValueType.DateOnly, typeof(DateOnly) },
        { PropertyValueType.Vector2, typeof(Vector2) },
    };

    /// <summary>
    /// Builds a property whose value type follows T.
    /// </summary>
    public static DeviceProperty<T> Build<T>(string propertyName, T value, PropertyType propertyType = PropertyType.Configurable, bool isRealTime = false, bool isMinimal = false)
    {
        return new DeviceProperty<T>(propertyName, value, ValueTypeOf(typeof(T)), propertyType, isRealTime, isMinimal);
    }

    /// <summary>
    /// Builds a property of the given value type; the value is converted to it.
    /// </summary>
    public static DeviceProperty Build(string propertyName, object value, PropertyValueType propertyValueType, PropertyType propertyType = PropertyType.Configurable, bool isRealTime = false, bool isMinimal = false)
    {
        if (!ValueTypes.TryGetValue(propertyValueType, out var type))
        {
            type = value?.GetType() ?? typeof(object);
        }

        var propertyClass = typeof(DeviceProperty<>).MakeGenericType(type);
        return (DeviceProperty)Activator.CreateInstance(propertyClass, propertyName, DeviceProperty.ConvertValue(value, type), propertyValueType, propertyType, isRealTime, isMinimal);
    }

    private static PropertyValueType ValueTypeOf(Type type)
    {
        if (type.IsEnum)
        {
            return PropertyValueType.Enum;
        }

        foreach (var entry in ValueTypes)
        {
            // Double is listed before Float64; a double property is a Float64 one, as in the
            // metadata files.
            if (entry.Key != PropertyValueType.Double && entry.Value.IsAssignableFrom(type))
            {
                return entry.Key;
            }
        }

        return typeof(IDictionary<string, object>).IsAssignableFrom(type) ? PropertyValueType.Dictionary : PropertyValueType.Unknown;
    }
}
