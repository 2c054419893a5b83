namespace LorraVex.HOBO
{
    /// <summary>
    /// Various statuses of the XLS export progress
    /// </summary>
    public enum ExportStatus
    {
        /// <summary>
        /// The members are listed in declaration order, so each one's underlying integer follows
        /// that order. Inserting a member shifts every later value.
        /// </summary>
        INITIALISING,
        WRITING_COLUMN,
        FORMATING,
        WRITING_ROW,
        WRITING_PAGE,
        SAVING,
        COMPLETED,
        COMPILING_DATA,
        // The export failed. No file gives its value: the next one is assigned.
        Failed
    }
}
