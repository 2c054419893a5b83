namespace LorraVex.Utilities
{
    /// <summary>
    /// Unit codes stored with the reference water level: 0 for meters, 1 for feet.
    /// </summary>
    public static class ConversionConstants
    {
        public const byte WL_Meters = 0;
    }
}
