/*
 * Mode of the sensor view: selecting a sensor or editing one.
 */
namespace NordeTor.UI.Enums
{
    public enum SensorSelectorViewType
    {
        SensorSelector,
        EditSensor
    }
}
