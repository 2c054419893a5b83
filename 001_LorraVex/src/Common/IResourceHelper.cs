/*
 * Declares localized string lookup, where the culture is optional and defaults to null, and the US
 * or SI measurement system choice, with US as 0.
 */
namespace LorraVex.Common
{
    using System.Globalization;

    public interface IResourceService
    {
        string GetResourceString(string resourceKey, CultureInfo cultureInfo = null);
    }

    public enum MeasurementSystem
    {
        US = 0,
        SI = 1
    }
}
