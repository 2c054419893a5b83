// The namespace every part of the library resolves its services with, and the names that the
// implicit MAUI usings make ambiguous, each pointed at the type the code means.
global using LightInject;
global using Device = LorraVex.Devices.Device;
global using Preferences = NordeTor.UI.Utilities.Preferences;
global using IDeviceInfo = NordeTor.BL.Interfaces.IDeviceInfo;
global using DeviceType = LorraVex.Devices.Properties.DeviceType;
global using MenuItem = NordeTor.UI.Models.MenuItem;
global using Command = Microsoft.Maui.Controls.Command;
global using Platform = LorraVex.Platform.Platform;
global using Filter = NordeTor.BL.Models.Filter;
global using Trigger = LorraVex.Devices.Connection.Trigger;
global using ObservableObject = NordeTor.UI.Models.ObservableObject;
