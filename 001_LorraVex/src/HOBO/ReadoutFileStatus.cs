namespace LorraVex.HOBO
{
    /// <summary>
    /// Various statuses of the Readout or .prx file build progress
    /// </summary>
    public enum ReadoutFileStatus
    {
        /// <summary>
        /// UNKNOWN is the first member, so it is the default value of this enum.
        /// </summary>
        UNKNOWN,
        INITIALIZING,
        PARSINGEVENT,
        PARSINGCHANNEL,
        BUILDINGCHARTDATAFOREVENTS,
        BUILDINGCHARTDATAFORCHANNEL,
        FINALISING,
        COMPLETED,
    }
}
