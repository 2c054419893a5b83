using LorraVex.Common;
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands
{
	/// <summary>
	/// LCDLAUNCH command
	/// </summary>
	public class CommandLCDLAUNCH : BleCommand
	{
		/// <summary>
		/// Constructor of the LCD launch command.
		/// </summary>
		/// <param name="logger">logger</param>
		/// <param name="state">LCD state</param>
		public CommandLCDLAUNCH(ILogger logger, byte state)
		: base(logger, LCD.LCD_COMMAND, LCD.LCD_LAUNCH)
		{
			CommandName = "CommandLCDLAUNCH";
			int numberOfDataBytes = 8;
			CommandBytes = InitializeCommandBytes(numberOfDataBytes);
			CommandBytes[3] = CommandByte;
			CommandBytes[4] = SubCommandByte;
			// This is the only data byte; the rest of the 8-byte payload stays as initialised.
			CommandBytes[5] = state; //State 0 disables LCD 1 enables
		}

		public static string ParameterInfo()
		{
			return $"state: [{UtilityMethods.GetParameterTypeInfo(PropertyValueType.Byte)}]";
		}
	}
}
