/*
 * Holds a reusable MAUI ContentView with a Type string and flags that mark whether it is in use;
 * IsValid starts true.
 */
using System;

namespace NordeTor.UI.Models
{
    public class CachedView
    {
        public Microsoft.Maui.Controls.ContentView View
        {
            get; set;
        }

        public string Type
        {
            get; set;
        }

        public bool IsBeingUsed
        {
            get; set;
        }

        public bool IsValid { get; set; } = true;

    }
}
