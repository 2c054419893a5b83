namespace LorraVex.HOBO.Export
{
    public enum CellStyle
    {
        /// <summary>
        /// Default is 0, so this style applies when none is specified.
        /// </summary>
        Default, // the underlying object handles formatting itself
        DateTimeFormat // set cell number format to some kind of date/time format
    }
    
}
