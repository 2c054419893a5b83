namespace LorraVex.Devices
{
    /// <summary>
    /// Model numbers of loggers that callers treat specially.
    /// </summary>
    public static class LoggerModel
    {
        /// <summary>
        /// PAR and silicon radiation loggers, each with a backup model number, and the MX PAR
        /// logger; they carry user calibration factors and calibration constants.
        /// </summary>
        public const short PAR_LGR = 8970;
        public const short SILICON_RADIATION = 8971;
        public const short PAR_LGR_BACKUP = 8972;
        public const short SILICON_RADIATION_BACKUP = 8973;
        public const short MX_PAR_LGR = 2502;

        public const short HOBOware_8193 = 8193;
        public const short WaterSense_9222 = 9222;
    }
}
