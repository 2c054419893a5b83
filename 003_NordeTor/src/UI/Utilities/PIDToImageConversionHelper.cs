/*
 * Resolves a product id string to an image path under the Assets folder. The constructor fills an
 * id-to-file-name lookup, and the indexer combines "Assets" with the mapped name, or with
 * "onset_100.png" when the id is unknown. A single static instance is created when the type
 * initializes and is shared by callers.
 */
namespace NordeTor.UI.Utilities;

public class PIDToImageConversionHelper
{
    public static PIDToImageConversionHelper PIDToImageConversionInstance = new PIDToImageConversionHelper();

    /// <summary>
    /// Keys are matched as exact strings, so "09476" or " 9476" would not find the "9476" entry and
    /// would fall back to the default image.
    /// </summary>
    private Dictionary<string, string> PIDToImageDictionary;

    public PIDToImageConversionHelper()
    {
        PIDToImageDictionary = new Dictionary<string, string>();
        PIDToImageDictionary.Add("9476", "mx100.png");
        PIDToImageDictionary.Add("9218", "mx1101.png");
        PIDToImageDictionary.Add("9219", "mx1102.png");
        PIDToImageDictionary.Add("9222", "mx2001.png");
        PIDToImageDictionary.Add("9472", "mx2501.png");
        PIDToImageDictionary.Add("8705", "mx2201.png");
        PIDToImageDictionary.Add("8706", "mx2202.png");
        PIDToImageDictionary.Add("8707", "mx2203.png");
        PIDToImageDictionary.Add("8708", "mx2204.png");
        // Several ids share one image, for example 8961 and 8966 both give mx2301.png.
        // Dictionary.Add throws on a repeated key, so any new id must differ from every existing
        // one.
        PIDToImageDictionary.Add("8961", "mx2301.png");
        PIDToImageDictionary.Add("8966", "mx2301.png");
        PIDToImageDictionary.Add("8962", "mx2302.png");
        PIDToImageDictionary.Add("8967", "mx2302.png");
        PIDToImageDictionary.Add("8963", "mx2303.png");
        PIDToImageDictionary.Add("8964", "mx2304.png");
        PIDToImageDictionary.Add("8965", "mx2305.png");
        PIDToImageDictionary.Add("8968", "mx2306.png");
        PIDToImageDictionary.Add("8969", "mx2307.png");
        PIDToImageDictionary.Add("20481", "mxGateway.png");
        PIDToImageDictionary.Add("4356", "mx1104.png");
        PIDToImageDictionary.Add("4357", "mx1105.png");
        PIDToImageDictionary.Add("10240", "mx801.png");
        PIDToImageDictionary.Add("10241", "mx802.png");
        PIDToImageDictionary.Add("8970", "mx2308.png");
        PIDToImageDictionary.Add("8971", "mx2309.png");
        PIDToImageDictionary.Add("2502", "mx2502.png");
    }

    /// <summary>
    /// The returned value is typed as object but is always the combined path string. A null pid
    /// makes ContainsKey throw ArgumentNullException.
    /// </summary>
    public object this[string pid]
    {
        get {
            // This is the default when pid is not a key. For pid "1234" the result is "Assets"
            // joined with "onset_100.png" using the platform's path separator.
            string value = "onset_100.png";
            if(PIDToImageDictionary.ContainsKey(pid))
            {
                PIDToImageDictionary.TryGetValue(pid, out value);
            }
            return System.IO.Path.Combine("Assets", value);
        }
    }
}
