/*
 * Calibration filter: all, automatic or manual.
 */
namespace NordeTor.UI.Models.Database.Enums
{
    public enum CalibrationType
    {
        All,
        Auto,
        Manual
    }
}
