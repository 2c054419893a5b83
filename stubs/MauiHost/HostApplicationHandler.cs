// Stands in for the Windows platform's application handler: it holds the app's MauiContext, as the
// Windows one does, so that an animation of a view without a handler of its own (a page's
// summary sliding in as the page appears) finds the app's animation manager through the
// application instead of throwing.
using Microsoft.Maui;
using Microsoft.Maui.Handlers;

namespace MauiHost
{
    /// <summary>
    /// The application's handler on this host; it maps nothing, as there is no platform
    /// application to update.
    /// </summary>
    sealed class HostApplicationHandler : ElementHandler<IApplication, object>
    {
        public HostApplicationHandler() : base(new PropertyMapper<IApplication, HostApplicationHandler>())
        {
        }

        protected override object CreatePlatformElement()
        {
            return new object();
        }
    }
}
