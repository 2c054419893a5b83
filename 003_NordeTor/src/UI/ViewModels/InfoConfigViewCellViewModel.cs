/*
 * Read-only configuration cell: it shows the name and value set at construction, saving and
 * updating do nothing, and Validate always passes.
 */
using NordeTor.BL.Messages;
using LorraVex.Devices.Properties;

namespace NordeTor.UI.ViewModels
{
    public class InfoConfigViewCellViewModel : ConfigViewCellViewModel
    {
        public InfoConfigViewCellViewModel(Dictionary<string, object> config,
        List<IDeviceProperty> deviceProperties)
        : base(config, deviceProperties)
        {
            SetDefaultValues();
        }

        public override void SaveProperty()
        {
        }

        public override bool Validate()
        {
            return true;
        }

        public override void UpdateValues(DeviceConfigurationValuesUpdatedMessage? message = null)
        {

        }
    }
}
