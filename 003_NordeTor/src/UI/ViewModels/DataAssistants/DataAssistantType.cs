/*
 * Enumerations that name external sources, file kinds and assistant variants; each list's values
 * run from zero in declaration order.
 */
namespace NordeTor.UI.ViewModels.DataAssistants
{
    public enum ExternalSourceType
    {
        Salinity, Barometric, PercentSaturation, AdjustedDO, SpecificConductance
    }
    public enum FileType
    {
        Default, Baro, Salinity, SpecificConductance
    }
    public enum DataAssistantType
    {
        WaterLevelAssistant,
        DOPctSatAssistantForBaro, 
        DOPctSatAssistantForSalinity, 
        DOPctSatAssistantForSpecificConductance
    }
}
