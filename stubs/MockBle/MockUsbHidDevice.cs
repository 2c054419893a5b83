// Device stand-in (MockBle): the HID device that a simulated USB logger shows the host.
using System;
using HidSharp;

namespace MockBle
{
    /// <summary>
    /// The HID device of a simulated USB logger, as the USB scanner hands it to the USB
    /// advertisement dispatcher: its serial number (which becomes the device address) and its
    /// device path, which carries the vendor and product ids the way a Windows device instance
    /// path does (HID#VID_0F1B&amp;PID_xxxx#serial#{guid}). It is never opened: the mock USB data
    /// stream carries the commands to the logger.
    /// </summary>
    public class MockUsbHidDevice : HidDevice
    {
        private const int VendorId = 0x0F1B;
        private const string HidInterfaceClass = "{4d1e55b2-f16f-11cf-88cb-001111000030}";

        private readonly string _serialNumber;
        private readonly int _productId;

        public MockUsbHidDevice(string serialNumber, short modelNumber)
        {
            _serialNumber = serialNumber;
            _productId = modelNumber;
            DevicePath = $@"\\?\HID#VID_{VendorId:X4}&PID_{_productId:X4}#{serialNumber}#{HidInterfaceClass}";
        }

        public override string DevicePath { get; }

        public override int ProductID => _productId;

        public override int VendorID => VendorId;

        public override int ReleaseNumberBcd => 0x0100;

        public override string GetSerialNumber(GetStringFlags flags) => _serialNumber;

        public override string GetFriendlyName() => DevicePath;

        public override string GetFileSystemName() => DevicePath;

        public override int GetMaxInputReportLength() => 65;

        public override int GetMaxOutputReportLength() => 65;

        public override int GetMaxFeatureReportLength() => 9;

        protected override DeviceStream OpenDeviceDirectly(OpenConfiguration openConfig)
        {
            throw new NotSupportedException("A simulated USB logger is reached through the mock USB data stream");
        }
    }
}
