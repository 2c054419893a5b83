using LorraVex.Devices;
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using System;
using System.Linq;
using System.Reflection;

namespace LorraVex.Devices.Properties
{
    /// <summary>
    /// Fills an object from a device: every property tagged with PropertyDictName takes the value
    /// of its GetPropertyValue class when one is named, else the value of the device property of
    /// that name.
    /// </summary>
    public class DevicePropertyToObjectService<T> where T : new()
    {
        private readonly ILogger _logger;

        public DevicePropertyToObjectService(ILogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// A missing value, or one that does not convert to the property's type, leaves the
        /// property at its default.
        /// </summary>
        public T Convert(Device device)
        {
            var result = new T();
            Fill(result, device);
            return result;
        }

        /// <summary>
        /// An untagged property whose class has tagged properties of its own (the settings groups
        /// of a configuration) gets a new instance of that class, filled the same way.
        /// </summary>
        private void Fill(object target, Device device)
        {
            foreach (var propertyInfo in target.GetType().GetProperties().Where(p => p.CanWrite))
            {
                var attribute = propertyInfo.GetCustomAttribute<PropertyDictNameAttribute>();
                if (attribute == null)
                {
                    var groupType = propertyInfo.PropertyType;
                    if (groupType.IsClass && groupType.GetConstructor(Type.EmptyTypes) != null
                        && groupType.GetProperties().Any(p => p.GetCustomAttribute<PropertyDictNameAttribute>() != null))
                    {
                        var group = Activator.CreateInstance(groupType);
                        Fill(group, device);
                        propertyInfo.SetValue(target, group);
                    }
                    continue;
                }

                try
                {
                    var value = attribute.GetPropertyValue != null
                        ? ((IGetPropertyValue)Activator.CreateInstance(attribute.GetPropertyValue)).GetValue(device)
                        : GetDevicePropertyValue(device, attribute.PropertyName);
                    if (value == null)
                        continue;

                    var targetType = Nullable.GetUnderlyingType(propertyInfo.PropertyType) ?? propertyInfo.PropertyType;
                    propertyInfo.SetValue(target, targetType.IsInstanceOfType(value) ? value : System.Convert.ChangeType(value, targetType));
                }
                catch (Exception ex)
                {
                    _logger?.Debug($"DevicePropertyToObjectService.Convert: {propertyInfo.Name} not set, {ex.Message}");
                }
            }
        }

        private static object GetDevicePropertyValue(Device device, string propertyName)
        {
            var deviceProperty = string.IsNullOrEmpty(propertyName) ? null : device[propertyName];
            return deviceProperty?.GetType().GetProperty("Value")?.GetValue(deviceProperty);
        }
    }
}
