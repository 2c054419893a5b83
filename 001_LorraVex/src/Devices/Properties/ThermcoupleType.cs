/*
 * Thermocouple types: K, J, S and T take 0 to 3, then the values jump, so E is 9, N is 10, R is 11
 * and B is 12.
 */
namespace LorraVex.Devices.Properties;
#pragma warning disable SA1602 // Enumeration items should be documented
public enum ThermcoupleType
{
    Type_K,
    Type_J,
    Type_S,
    Type_T,
    Type_E = 9,
    Type_N,
    Type_R,
    Type_B
}
#pragma warning restore SA1602 // Enumeration items should be documented
