/*
 * Internal gateway connection test result; PENDING is 0, so a field of this type starts as
 * PENDING.
 */
namespace LorraVex.Devices.Configuration.Gateway;

internal enum ConnectionTestResult
{
    PENDING,
    SUCCESS,
    FAILURE
}
