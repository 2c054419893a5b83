/*
 * Three placement values with implicit numbers: Left is 0, Center is 1 and Right is 2.
 */
namespace LorraVex.HOBO.Export
{
    public enum Alignment
    {
        Left,
        Center,
        Right
    }
}
