/*
 * Looks up a resource by key in the first merged dictionary of the current application's
 * resources.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using System.Linq;

namespace LorraVex.Abstractions.Utilities;

public static class MauiUtilities
{
    public static object GetResource(string key)
    {
        return Application.Current.Resources.MergedDictionaries.FirstOrDefault()[key];
    }
}
