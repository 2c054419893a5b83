/*
 * Byte-backed multi-rate logging types with values fixed at 0 to 3.
 */
namespace LorraVex.Devices.Properties;

public enum MBUSMultiRateLoggingType : byte
{
    Default = 0,
    Logging = 1,
    Pause = 2,
    Repeat = 3
}
