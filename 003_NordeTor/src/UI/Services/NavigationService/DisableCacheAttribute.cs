using System;

namespace NordeTor.UI.Services.NavigationService
{
    /// <summary>
    /// Marks a page that the navigation service creates anew each time instead of keeping it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class DisableCacheAttribute : Attribute
    {
    }
}
