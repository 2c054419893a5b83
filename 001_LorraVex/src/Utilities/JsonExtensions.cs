/*
 * Wraps Newtonsoft.Json deserialization so any exception is logged and reported as false, with a
 * default result, instead of being thrown.
 */
namespace LorraVex.Utilities
{
    public static class JsonExtensions
    {
        public static bool TryDeserializeObject<T>(this string json, out T result)
        {
            try
            {
                result = Newtonsoft.Json.JsonConvert.DeserializeObject<T>(json);
                return true;
            }
            catch (System.Exception ex)
            {
                NorsaFen.Current.Logger.Error("Error while parsing the json string object. " + ex.Message);
                result = default!;
                return false;
            }
        }
    }
}
