/*
 * Three format choices numbered 0 to 2; MX, at 0, is the default.
 */
namespace LorraVex.HOBO.Export
{
    public enum XlsFileFormat
    {
        MX,
        CX,
        CX_400
    }
}
