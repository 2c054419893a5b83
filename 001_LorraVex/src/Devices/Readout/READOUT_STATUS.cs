/*
 * Stages of a readout from PREPARING, which is 0, to COMPLETED, with CANCELLED and ERROR as the
 * other outcomes.
 */
namespace LorraVex.Devices.Readout;

public enum READOUT_STATUS
{
    PREPARING,
    READING,
    FINISHING,
    COMPLETED,
    CANCELLED,
    ERROR
}
