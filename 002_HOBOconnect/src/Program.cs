namespace HOBOconnect
{
    /// <summary>
    /// The start on this machine: the counterpart of the Windows head (src/WinUI/App.xaml.cs).
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
        }
    }
}
