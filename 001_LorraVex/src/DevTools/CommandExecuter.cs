/*
 * Turns text lines into device commands and runs them, one awaited after another. ExecuteScript
 * splits a script into lines and hands each line to ExecuteCommand. ExecuteCommand looks up the
 * first token in CommandTable.CommandMapping, converts the other tokens with GetArgumentValue
 * using the mapped field descriptions, builds the command by reflection and awaits
 * device.ExecuteCommand. The optional beforeAction runs just before a command is sent or a delay
 * starts, and afterAction runs once each line is finished, so a caller can show progress.
 */
using System;
using LorraVex.Commands;
using LorraVex.Devices;
using System.Threading.Tasks;
using LorraVex.Sensors;
using System.Globalization;
using System.Linq;
using LorraVex.Utilities;

namespace LorraVex.DevTools;

/// <summary>
///  Generic, dynamic command exection.  Is used by DevTools.
/// </summary>
public class CommandExecuter
{
    /// <summary>
    /// Execute a command that is not typed e.g not a generic DeviceCommand
    /// </summary>
    /// <returns></returns>
    public static Task<(DeviceCommand Command, CommandResponse Response, string rawCommand)> ExecuteCommand(Device device, string commandString, Action<(DeviceCommand? Command, string rawCommand)>? beforeAction = null)
    {
        return Task.Run(async () =>
        {
            // Tokens are split on single spaces: the first token is the command key and the rest
            // are positional arguments.
            string[] cmdParts = commandString.Split(' ');
            string key = cmdParts[0];

            if (CommandTable.CommandMapping.ContainsKey(key))
            {
                // DELAY and SLEEP take effect only if they are in the mapping, because this check
                // sits inside the ContainsKey branch; they wait without sending anything to the
                // device.
                if (key.Equals("DELAY") || key.Equals("SLEEP"))
                {
                    // Cmd + delay (milliseconds) e.g SLEEP 5000
                    int delayMs = int.Parse(cmdParts[1]);
                    //flush
                    beforeAction?.Invoke((null, commandString));
                    await Task.Delay(delayMs);
                    // Command and response are null, and the raw line is returned so afterAction
                    // can show which delay ran.
                    return (null, null, commandString);
                }

                object[] args;
                // NEWREAD64 ignores any typed arguments. Its constructor gets the logger, every
                // channel value on the device and the model number.
                if (key.Equals(CommandTable.CommandNames.NEWREAD64))
                {
                    // get all channels connected to device...
                    var channels = device.Properties.Channels.Select(c => c.Value).ToList();

                    args = new object[] { NorsaFen.Current.Logger, channels, device.Properties.ModelNumber.Value };

                }
                else
                {
                    var commandValues = cmdParts.Skip(1).ToArray();
                    var fieldInfo = CommandTable.CommandMapping[key].Item2;

                    // A null field list gives a constructor that takes only the logger.
                    int fieldSize = fieldInfo == null ? 0 : fieldInfo.Count;

                    // Slot 0 always holds the logger, so each field sits one place later than its
                    // token, e.g. "KEY 5 true" with two fields gives args [Logger, 5, true].
                    args = new object[fieldSize + 1];

                    args[0] = NorsaFen.Current.Logger;

                    if (fieldInfo != null && fieldSize > 0)
                    {
                        for (int index = 0; index < fieldInfo.Count; index++)
                        {
                            var f = fieldInfo[index];
                            // If there are fewer tokens than fields, commandValues[index] throws
                            // IndexOutOfRangeException. Extra tokens are ignored.
                            var value = GetArgumentValue(f.DataType, commandValues[index], f.Type);
                            args[index + 1] = value;
                        }
                    }
                }

                // Item1 of the mapping is the command type. Activator picks the constructor that
                // matches the runtime types of args.
                var commandInstance = Activator.CreateInstance(CommandTable.CommandMapping[key].Item1, args);

                //flush
                beforeAction?.Invoke((commandInstance as DeviceCommand, ""));
                var response = await device.ExecuteCommand(commandInstance as DeviceCommand);
                return (commandInstance as DeviceCommand, response, "");
            }

            // A key that is not in the mapping gives all nulls. ExecuteScript still passes this
            // result to afterAction.
            return (null, null, null);
        });
    }


    /// <summary>
    /// Execute a given script e.g Groups / Collections of commands 
    /// Delays can be added by proceeding a command e.g SLEEP 10
    /// </summary>
    /// <param name="device"></param>
    /// <param name="script"></param>
    /// <param name="beforeAction"></param>
    /// <param name="afterAction"></param>
    /// <returns></returns>
    public static Task<bool> ExecuteScript(Device device,
                                            string script,
                                            Action<(DeviceCommand? Command, string rawCommand)>? beforeAction = null,
                                            Action<(DeviceCommand Command, CommandResponse Response, string rawCommand)>? afterAction = null)
    {
        return Task.Run(async () =>
        {
            string[] scripts = script.Split('\n');

            foreach (string commandString in scripts)
            {
                (DeviceCommand Command, CommandResponse Response, string rawCommand) cmdResponse = await ExecuteCommand(device,
                                                                                                                         commandString,
                                                                                                                         beforeAction);
                //Flush
                afterAction?.Invoke((cmdResponse));


            }
            
            // Returns true once every line has run. An exception from any line faults the task,
            // and the lines after it are skipped.
            return true;
            
        });
    }

    /// <summary>
    /// Parse commmand argument using the string value.
    /// Allows to generate dynamic commands during runtime.
    /// </summary>
    /// <param name="typeName"></param>
    /// <param name="value"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public static object GetArgumentValue(Devices.Properties.PropertyValueType typeName, string value, Type type)
    {
        // A PropertyValueType that no case handles falls through and returns null.
        object element = null;

        switch (typeName)
        {
            case Devices.Properties.PropertyValueType.Byte:
                element = Convert.ToByte(value);
                break;
            case Devices.Properties.PropertyValueType.SByte:
                element = Convert.ToSByte(value);
                break;
            case Devices.Properties.PropertyValueType.Int16:
                element = Convert.ToInt16(value);
                break;
            case Devices.Properties.PropertyValueType.UInt16:
                element = Convert.ToUInt16(value);
                break;
            case Devices.Properties.PropertyValueType.Int32:
                element = Convert.ToInt32(value);
                break;
            case Devices.Properties.PropertyValueType.UInt32:
                element = Convert.ToUInt32(value);
                break;
            case Devices.Properties.PropertyValueType.Int64:
                element = Convert.ToInt64(value);
                break;
            case Devices.Properties.PropertyValueType.UInt64:
                element = Convert.ToUInt64(value);
                break;
            case Devices.Properties.PropertyValueType.String:
                element = value.ToString();
                break;
            case Devices.Properties.PropertyValueType.ByteStream:
                element = value.HexStringToByteArray();
                break;
            case Devices.Properties.PropertyValueType.Boolean:
                // Convert.ToBoolean accepts only "true" or "false", in any case. A value such as
                // "1" throws FormatException.
                element = Convert.ToBoolean(value);
                break;
            case Devices.Properties.PropertyValueType.Float32:
                // The invariant culture makes "1.5" parse the same on every machine, with a dot as
                // the decimal separator.
                element = float.Parse(value, CultureInfo.InvariantCulture.NumberFormat);
                break;
            case Devices.Properties.PropertyValueType.Float64:
                element = double.Parse(value, CultureInfo.InvariantCulture.NumberFormat);
                break;
            case Devices.Properties.PropertyValueType.Enum:
                bool intVal = int.TryParse(value, out int res);
                // A numeric token goes through Enum.ToObject, which does not check that the value
                // is defined. A name is lowered and then title-cased, e.g. "CELSIUS" becomes
                // "Celsius", before Enum.Parse looks it up.
                var valueStrN = CultureInfo.InvariantCulture.TextInfo.ToTitleCase(value.ToLower());
                element = intVal ? Enum.ToObject(type, res) : Enum.Parse(type, valueStrN);

                break;
            case Devices.Properties.PropertyValueType.DateTime:
                // Only month-first dates in the form two-digit month, two-digit day and four-digit
                // year are accepted. Any other form throws FormatException.
                element = DateTime.ParseExact(value, "MM/dd/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None);
                break;
            case Devices.Properties.PropertyValueType.Int32Array:
                // A comma-separated list such as "1,2,3" becomes int[] {1, 2, 3}. The list cannot
                // contain spaces, because spaces already split the arguments.
                element = Array.ConvertAll(value.Split(','), int.Parse);
                break;
        }

        return element;
    }
}
