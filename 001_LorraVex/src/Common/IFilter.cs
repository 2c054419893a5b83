/*
 * Holds a filter value in string, double and integer form. The interface does not say which form
 * an implementer reads.
 */
namespace LorraVex.Common
{
    using LorraVex.Common.Utilities;

    [ReviewLater("Check is still needed after cleanup")]
    public interface IFilter
    {
        string FilterStringValue { get; set; }

        double FilterDoubleValue { get; set; }

        int FilterIntegerValue { get; set; }
    }
}
