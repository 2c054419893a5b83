namespace LorraVex.Utilities
{
    /// <summary>
    /// Separator characters of the parameter texts kept in logger headers.
    /// </summary>
    public static class Separators
    {
        public const char Pipe = '|';
        public const char Dot = '.';
    }
}
