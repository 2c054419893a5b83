namespace LorraVex.Firmware;
#pragma warning disable SA1602 // Enumeration items should be documented
/// <summary>
/// Only PIC is explicit at 0, and the radio variants follow as 1 to 3.
/// </summary>
public enum FirmwareType
{ PIC = 0,
  RadioV1,
  RadioV2,
  RadioSecure,
  // Firmware option of the device details menu. No file gives its value: the next one is
  // assigned.
  ND
}

#pragma warning restore SA1602 // Enumeration items should be documented
