/*
 * Attribute with three settable values: a property name, a type and a flag.
 */
using System;

namespace LorraVex.Devices.Properties
{
    public class PropertyDictNameAttribute : Attribute
    {
        public string? PropertyName { get; set; }
        public Type? GetPropertyValue { get;set; }
        public bool IsDifferentBehaviour { get; set; }
    }
}
