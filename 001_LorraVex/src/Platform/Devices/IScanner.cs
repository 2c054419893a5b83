/*
 * Starts scanning with a string filter, stops it, and reports whether it is scanning.
 */
namespace LorraVex.Platform.Devices;


public interface IScanner
{
    bool IsScanning { get; }
    void StartScanning(string filter);
    void StopScanning();
}
