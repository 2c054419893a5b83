using System.Globalization;
using System.Reflection;
using System.Resources;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace NordeTor.UI.MarkupExtensions
{
    /// <summary>
    /// Text is the content property, so XAML can give the key without naming the property.
    /// </summary>
    [ContentProperty(nameof(Text))]
    public class TranslateExtension : IMarkupExtension
    {
        /// <summary>
        /// Never assigned, so it stays null and lookups use the current UI culture.
        /// </summary>
        private readonly CultureInfo ci;

        const string ResourceId = "NordeTor.NordeTor.Resources.AppResources";

        public TranslateExtension()
        {
        }

        public string Text { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Text == null)
                return "";

            // One shared ResourceManager is created on first use and reused by every instance.
            var translation = ResMgr.Value.GetString(Text, ci);
            if (translation == null)
            {
                // A missing key shows the raw key text instead of blank.
                translation = Text; // returns the key, which GETS DISPLAYED TO THE USER
            }

            return translation ?? "";
        }

        /// <summary>
        /// Looks a key up the same way the extension does, for code that builds its UI itself: the
        /// current UI culture's text, or the key when the resources have none.
        /// </summary>
        public static string GetValueFromDictionary(string key)
        {
            if (key == null)
                return "";

            return ResMgr.Value.GetString(key) ?? key;
        }

        private static readonly Lazy<ResourceManager> ResMgr = new Lazy<ResourceManager>(() =>
            new ResourceManager(ResourceId, typeof(TranslateExtension).GetTypeInfo().Assembly)
        );
    }
}
