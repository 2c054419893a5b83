// Stand-in for the spreadsheet library's Syncfusion.Drawing.Color (not served by any registry
// here), written from its caller: XlsxFileFormatter colours alarmed readings with Color.Red.
namespace Syncfusion.Drawing
{
    /// <summary>
    /// An ARGB colour.
    /// </summary>
    public readonly struct Color
    {
        internal Color(byte a, byte r, byte g, byte b)
        {
            A = a;
            R = r;
            G = g;
            B = b;
        }

        public byte A { get; }

        public byte R { get; }

        public byte G { get; }

        public byte B { get; }

        public static Color Red => new Color(255, 255, 0, 0);
    }
}
