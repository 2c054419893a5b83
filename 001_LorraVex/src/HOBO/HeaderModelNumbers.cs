namespace LorraVex.HOBO
{
    /// <summary>
    /// Model numbers that the header code singles out. No file of the project gives them; they
    /// are assigned here, apart from every model code in Definitions.
    /// </summary>
    public enum DeviceModels : short
    {
        /// <summary>
        /// A data logger without the logging-mode, alarm, statistics, config-lock, upload and
        /// organization options.
        /// </summary>
        S_TMC_M003 = 0x0F01,
    }

    /// <summary>
    /// Model types whose logging interval is read from the plain interval tag.
    /// </summary>
    public enum ModelType : short
    {
        UserPlug8 = 0x0F02,
    }
}
