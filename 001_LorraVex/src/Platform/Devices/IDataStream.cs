namespace LorraVex.Platform.Devices;

using LorraVex.Commands;
using LorraVex.Devices;
using LorraVex.Devices.Connection;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// All device I/O goes through one stream per connected device, the one returned by
/// IDeviceService.Connect.
/// </summary>
public interface IDataStream
{
    /// <summary>
    /// T must match the runtime type the stream stores for the requested raw property.
    /// </summary>
    Task<T> GetDeviceRawProperty<T>(IDevice device, DeviceRawProperty rawProperty);
    /// <summary>
    /// The token allows a command still waiting for its response to be abandoned.
    /// </summary>
    Task<ICommandResponse> ExecuteCommand(IDevice device, IDeviceCommand command, CancellationToken token);

    /// <summary>
    /// Returns the MTU (maximum transmission unit after the protocol overhead has been deducted)
    /// </summary>
    int GetMtu();
}
