using System.Reflection;

using LorraVex.Utilities;

namespace NordeTor.UI.Utilities;

public static class MetadataExtractor
{
    /// <summary>
    /// This method returns a dictionary of categories ("General, "Sensor", etc.) and their corresponding actions
    /// </summary>
    /// <param name="modelNumber">The model number</param>
    /// <returns>Dictionary containing categories and actions</returns>
    public static Dictionary<string, object> GetCategories(string modelNumber)
    {
        // compiled JSON options files as embedded resources
        Assembly assembly = Assembly.Load(new AssemblyName("NordeTor"));

        var jsonDictionaryData = String.Empty;

        // Convert.ToInt32 throws on a non-numeric or out-of-range model number and turns null into
        // 0. Any model the check rejects loads DevLogger.json instead.
        if (UtilityMethods.SupportedModelNumber(Convert.ToInt32(modelNumber)))
        {
            jsonDictionaryData = ResourceLoader.GetEmbeddedResourceString(assembly, $"{modelNumber}.json");
        }
        else
        {
            jsonDictionaryData = ResourceLoader.GetEmbeddedResourceString(assembly, "DevLogger.json");
        }

        return UtilityMethods.ParseDictionary(jsonDictionaryData);
    }

    public static Dictionary<string, object> GetSensor(string sensor)
    {
        // The sensor name is used directly as the resource file name, with no fallback file.
        return UtilityMethods.ParseDictionary(ResourceLoader.GetEmbeddedResourceString(Assembly.Load(new AssemblyName("NordeTor")), $"{sensor}.json"));
    }
}
