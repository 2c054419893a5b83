/*
 * Reads and sets the culture used for localisation.
 */
using System.Globalization;

namespace NordeTor.UI.Interfaces
{
    public interface ILocalize
    {
        CultureInfo GetCurrentCultureInfo();
        void SetLocale(CultureInfo ci);
    }
}
