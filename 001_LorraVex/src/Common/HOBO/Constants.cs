namespace LorraVex.Common.HOBO
{
    /// <summary>
    /// Values of the data-assistant section of a USB header.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Energy transducer types, the first field of the kWh assistant parameters (see the
        /// Params text the kWh assistant writes: "0|...", "1|..." or "2|...").
        /// </summary>
        public const string WATT_NODE = "0";
        public const string VERIS = "1";
        public const string OTHER = "2";

        /// <summary>
        /// Observations of the derived data-assistant channels.
        /// </summary>
        public const string OBSERVATION_ENERGY = Definitions.DA_ENERGY;
        public const string OBSERVATION_AVERAGE_ENERGY = Definitions.DA_AVERAGEENERGY;
        public const string OBSERVATION_COST = Definitions.DA_COST;
        public const string OBSERVATION_PULSE_SCALING = Definitions.DA_PULSESCALING;

        /// <summary>
        /// Decimal places a pulse scaling factor is rounded to.
        /// </summary>
        public const int ROUND_OFF = 7;

        public const string Dot = ".";
    }
}
