/*
 * Saves an object to a file as JSON text and loads it back with Newtonsoft.Json; T must have a
 * parameterless constructor.
 */
using System.IO;
using Newtonsoft.Json;

namespace LorraVex.Utilities
{
    public static class JsonSerialization
    {
        public static void WriteToJsonFile<T>(string filePath, T objectToWrite, bool append = false)
            where T : new()
        {
            TextWriter? writer = null;
            try
            {
                var contentsToWriteToFile = JsonConvert.SerializeObject(objectToWrite);
                // With append true the JSON goes after whatever the file already holds, so two
                // writes leave two JSON values back to back in one file.
                writer = new StreamWriter(filePath, append);
                writer.Write(contentsToWriteToFile);
            }
            finally
            {
                // Closing in finally releases the file even when serialization or writing throws.
                if (writer != null) writer.Close();
            }
        }


        public static T ReadFromJsonFile<T>(string filePath)
            where T : new()
        {

            TextReader? reader = null;
            try
            {
                reader = new StreamReader(filePath);
                var fileContents = reader.ReadToEnd();
                return JsonConvert.DeserializeObject<T>(fileContents)!;
            }
            finally
            {
                reader?.Close();
            }
        }

    }
}
