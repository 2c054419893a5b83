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

        /// <summary>
        /// Models the supported-devices list leaves out (HX family) or marks as limited to a
        /// basic configuration (boxes). Assigned as the entry above.
        /// </summary>
        HX = 0x0F03,
        HX_DA = 0x0F04,
        HX_DA_LR = 0x0F05,
        BOX_HOBO = 0x0F06,
        BOX_ENERCO = 0x0F07,
    }

    /// <summary>
    /// Model types whose logging interval is read from the plain interval tag.
    /// </summary>
    public enum ModelType : short
    {
        UserPlug8 = 0x0F02,
    }
}
