using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using LorraVex.Commands;
using LorraVex.Devices.Properties;
using LorraVex.Utilities;

namespace LorraVex.DevTools;

/// <summary>
/// The commands DevTools can send by name, e.g. "PAGELOGGER" or "SETSAMP 600". The table is built
/// once from the device commands in LorraVex.Commands: the key is the class name without its
/// "Command" prefix, the value the class and the arguments its constructor takes after the logger.
/// </summary>
public static class CommandTable
{
    /// <summary>
    /// Names the executer treats specially.
    /// </summary>
    public static class CommandNames
    {
        /// <summary>
        /// Built from the device's channels and model number instead of typed arguments.
        /// </summary>
        public const string NEWREAD64 = "NEWREAD64";

        /// <summary>
        /// Waits the given number of milliseconds, e.g. "SLEEP 5000".
        /// </summary>
        public const string DELAY = "DELAY";
        public const string SLEEP = "SLEEP";
    }

    /// <summary>
    /// One constructor argument: its name, how its text is parsed and, for enums, its type.
    /// </summary>
    public class Argument
    {
        public string Name { get; set; }

        public PropertyValueType DataType { get; set; }

        public Type Type { get; set; }
    }

    private static Dictionary<string, Tuple<Type, List<Argument>>> _commandMapping;

    /// <summary>
    /// Command name to command class and arguments. A command without arguments has a null list;
    /// every command with arguments has a static ParameterInfo method describing them.
    /// </summary>
    public static Dictionary<string, Tuple<Type, List<Argument>>> CommandMapping => _commandMapping ??= BuildCommandMapping();

    /// <summary>
    /// Text shown for an argument's type.
    /// </summary>
    public static string ConvertTagTypeToString(PropertyValueType dataType)
    {
        return UtilityMethods.GetParameterTypeInfo(dataType);
    }

    private static Dictionary<string, Tuple<Type, List<Argument>>> BuildCommandMapping()
    {
        var mapping = new Dictionary<string, Tuple<Type, List<Argument>>>
        {
            { CommandNames.DELAY, new Tuple<Type, List<Argument>>(null, null) },
            { CommandNames.SLEEP, new Tuple<Type, List<Argument>>(null, null) },
            { CommandNames.NEWREAD64, new Tuple<Type, List<Argument>>(typeof(CommandNEWREAD64), null) },
        };

        var commandTypes = typeof(DeviceCommand).Assembly.GetTypes()
            .Where(t => t.Namespace == typeof(DeviceCommand).Namespace
                        && t.IsClass && !t.IsAbstract
                        && typeof(DeviceCommand).IsAssignableFrom(t)
                        && t.Name.StartsWith("Command"))
            .OrderBy(t => t.Name);

        foreach (var commandType in commandTypes)
        {
            var name = commandType.Name.Substring("Command".Length);
            if (name.Length == 0 || mapping.ContainsKey(name))
            {
                continue;
            }

            // The constructor with the most arguments that can all be typed in as text.
            List<Argument> arguments = null;
            foreach (var constructor in commandType.GetConstructors())
            {
                var parameters = constructor.GetParameters();
                if (parameters.Length == 0 || parameters[0].ParameterType != typeof(Logs.ILogger))
                {
                    continue;
                }

                var candidate = new List<Argument>();
                foreach (var parameter in parameters.Skip(1))
                {
                    var dataType = GetDataType(parameter.ParameterType);
                    if (dataType == PropertyValueType.Unknown)
                    {
                        candidate = null;
                        break;
                    }
                    candidate.Add(new Argument { Name = parameter.Name, DataType = dataType, Type = parameter.ParameterType });
                }

                if (candidate != null && (arguments == null || candidate.Count > arguments.Count))
                {
                    arguments = candidate;
                }
            }

            if (arguments == null)
            {
                continue;
            }

            if (arguments.Count == 0)
            {
                mapping.Add(name, new Tuple<Type, List<Argument>>(commandType, null));
            }
            else if (commandType.GetMethod("ParameterInfo", BindingFlags.Public | BindingFlags.Static) != null)
            {
                mapping.Add(name, new Tuple<Type, List<Argument>>(commandType, arguments));
            }
        }

        return mapping;
    }

    /// <summary>
    /// How the executer parses an argument of this type; Unknown when it cannot be typed in.
    /// </summary>
    private static PropertyValueType GetDataType(Type type)
    {
        if (type.IsEnum) return PropertyValueType.Enum;
        if (type == typeof(byte)) return PropertyValueType.Byte;
        if (type == typeof(sbyte)) return PropertyValueType.SByte;
        if (type == typeof(short)) return PropertyValueType.Int16;
        if (type == typeof(ushort)) return PropertyValueType.UInt16;
        if (type == typeof(int)) return PropertyValueType.Int32;
        if (type == typeof(uint)) return PropertyValueType.UInt32;
        if (type == typeof(long)) return PropertyValueType.Int64;
        if (type == typeof(ulong)) return PropertyValueType.UInt64;
        if (type == typeof(string)) return PropertyValueType.String;
        if (type == typeof(byte[])) return PropertyValueType.ByteStream;
        if (type == typeof(bool)) return PropertyValueType.Boolean;
        if (type == typeof(float)) return PropertyValueType.Float32;
        if (type == typeof(double)) return PropertyValueType.Float64;
        if (type == typeof(DateTime)) return PropertyValueType.DateTime;
        if (type == typeof(int[])) return PropertyValueType.Int32Array;
        return PropertyValueType.Unknown;
    }
}
