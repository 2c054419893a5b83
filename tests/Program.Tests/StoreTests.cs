/*
 * Writes the same serial number twice through the known devices service. Exactly one record must
 * remain, carrying the second write's name, favourite flag and group. The group is added first, so
 * "Field A" exists before a device names it.
 */
using LightInject;
using NordeTor.UI.Models;
using NordeTor.UI.Services.DatabaseService;
using NordeTor.UI.Utilities;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The SQLite store the app keeps its known devices, groups and files in.
    /// </summary>
    public class StoreTests
    {
        [Fact]
        public async Task KnownDeviceIsUpdatedInPlaceBySerialNumberAndKeepsItsGroup()
        {
            await AppStart.MainPageAsync();
            var knownDevices = Bootstrapper.Container.GetInstance<IKnownDevicesService>();
            await Bootstrapper.Container.GetInstance<IDeviceGroupsService>().AddOrUpdateGroupAsync("Field A");

            Assert.True(await knownDevices.UpdateKnownDeviceAsync(new KnownDevice { SerialNumber = "T-STORE-1", Name = "Tank" }));
            // Both writes must report true, and the second changes three fields at once.
            Assert.True(await knownDevices.UpdateKnownDeviceAsync(new KnownDevice { SerialNumber = "T-STORE-1", Name = "Pond", IsFavourites = true, GroupName = "Field A" }));

            // Assert.Single with a filter fails if the serial is stored twice, which tells an
            // in-place update from an insert.
            var stored = Assert.Single(await knownDevices.GetKnownDevicesAsync(), d => d.SerialNumber == "T-STORE-1");
            Assert.Equal("Pond", stored.Name);
            Assert.True(stored.IsFavourites);
            Assert.Equal("Field A", stored.GroupName);
        }
    }
}
