namespace LorraVex.Constants
{
    /// <summary>
    /// The temperature compensation types as the configuration upload names them.
    /// </summary>
    public static class TempCompensationMode
    {
        public const string LINEAR = "LINEAR";

        public const string NON_LINEAR = "NON_LINEAR";
    }
}
