/*
 * Eight conductivity calibration point slots, numbered 0 to 7, the same numbers CalibrationState
 * gives CAL_0 to CAL_7.
 */
namespace LorraVex.Devices.Calibration.Conductivity
{
    public enum CalibrationPointType
    {
        POINT_TYPE_0 = 0,
        POINT_TYPE_1 = 1,
        POINT_TYPE_2 = 2,
        POINT_TYPE_3 = 3,
        POINT_TYPE_4 = 4,
        POINT_TYPE_5 = 5,
        POINT_TYPE_6 = 6,
        POINT_TYPE_7 = 7
    }
}
