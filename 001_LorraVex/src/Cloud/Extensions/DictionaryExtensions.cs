/*
 * Reads a dictionary entry as a string.
 */
using System.Collections.Generic;

namespace LorraVex.Cloud.Extensions;

public static class DictionaryExtensions
{
    public static string? GetParsedValue(this Dictionary<string, object?> keyValuePairs, string key)
    {
        // TryGetValue leaves value null for a missing key, so the check below covers both a
        // missing key and a stored null.
        keyValuePairs.TryGetValue(key, out object? value);
        if (value == null)
            return null;

        return value.ToString();
    }
}
