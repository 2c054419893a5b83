/*
 * Builds a PASSKEYSET request holding a mode flag followed by the passkey bytes. Any non-OK reply
 * other than a lost connection is mapped to an authentication failure.
 */
using LorraVex.Common;
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands
{
	/// <summary>
	/// The passkey command
	/// </summary>
	public class CommandPASSKEY : BleCommand
	{
		public CommandPASSKEY(ILogger logger, byte[] passkeyBytes, bool isAuthentication = true, bool useNewAuthMethod = false)
		: base(logger, SystemClusterIds.SECURITY_ID, SecuritySubCommands.PASSKEYSET)
		{
			CommandName = "CommandPASSKEY";

			// The length is three bytes plus the passkey plus one, and the new method drops one.
			// An 8-byte passkey gives 12, or 11 with useNewAuthMethod.
			int numberOfArgBytes = 3 + passkeyBytes.Length + 1;
			if (useNewAuthMethod)
			{
				numberOfArgBytes -= 1;
			}
			CommandBytes = InitializeCommandBytes(numberOfArgBytes);
			CommandBytes[3] = CommandByte;
			CommandBytes[4] = SubCommandByte;

			// useNewAuthMethod takes precedence, so mode 2 is sent whatever isAuthentication says.
			if (useNewAuthMethod)
			{
				CommandBytes[5] = 2; // Authentication with Security Key
			}
			else if (isAuthentication)
			{
				CommandBytes[5] = 1; // Authentication
			}
			else
			{
				CommandBytes[5] = 0; //Let's assume a disable authentication
			}

			// Copy the Passkey string over
			// It starts at index 6 so it directly follows the set/disable flag
			System.Array.ConstrainedCopy(passkeyBytes, 0, CommandBytes, 6, passkeyBytes.Length);
		}

		public override bool ProcessCommandResults(ICommandResponse commandResponse)
		{
			// Every path returns true, so callers must read CommandStatus to learn the outcome. A
			// lost connection keeps its own status rather than becoming an authentication failure.
			if ((commandResponse as CommandResponse).CommandStatus == STATUS_CODES.STATUS_DEVICE_CONNECTION_LOST)
			{
				return true;
			}
			else if ((commandResponse as CommandResponse).CommandStatus != STATUS_CODES.STATUS_OK)
			{
				(commandResponse as CommandResponse).CommandStatus = STATUS_CODES.STATUS_AUTHENTICATION_FAILED;
			}

			return true;
		}

		public static string ParameterInfo()
		{
			return $"passkeyBytes: [{UtilityMethods.GetParameterTypeInfo(PropertyValueType.ByteStream)}]\n isAuthentication: [{UtilityMethods.GetParameterTypeInfo(PropertyValueType.Boolean)}]";
		}
	}
}
