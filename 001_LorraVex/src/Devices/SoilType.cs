namespace LorraVex.Devices
{
    /// <summary>
    /// Soil type for use with VWC
    /// </summary>
    public enum SoilType
    {
        /// <summary>
        /// Mineral VWC
        /// </summary>
        Mineral = 1,

        /// <summary>
        /// Soilless VWC
        /// </summary>
        Soilless,

        /// <summary>
        /// Implicitly 3, following Mineral = 1 and Soilless = 2. No member is 0, so the default
        /// value of this type names no soil.
        /// </summary>
        ApparentDielectricPermittivity,

        /// <summary>
        /// Both mineral and soilless media. No file gives its value: the next one is assigned.
        /// </summary>
        MineralAndPeat,

        /// <summary>
        /// The soil-sensor settings the UI shows or hides channels by (measurement, total water,
        /// plot and media choices). No file gives their values: the next ones are assigned.
        /// </summary>
        Moisture,
        Conductivity,
        Salinity,
        Temperature,
        STSMTotalWater,
        Vwc,
        No,
        NoPlot
    }
}
