/*
 * Unit of an option value: seconds, or Nil for none. Unit_Time_Seconds is 0 and so is the default
 * value.
 */
namespace LorraVex.Devices.Properties;
#pragma warning disable SA1602 // Enumeration items should be documented
public enum OptionUnit
{
    Unit_Time_Seconds,
    Nil
}
#pragma warning restore SA1602 // Enumeration items should be documented
