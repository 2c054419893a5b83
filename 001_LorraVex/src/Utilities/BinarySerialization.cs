using System.IO;
using System.Runtime.Serialization;

namespace LorraVex.Utilities
{
    /// <summary>
    /// Despite the name, this writes and reads XML through DataContractSerializer, so a file is
    /// only readable back as the same T.
    /// </summary>
    public static class BinarySerialization
    {
        /// <summary>
        /// Writes the given object instance to a binary file.
        /// <para>Object type (and all child types) must be decorated with the [DataContract] attribute.</para>
        /// <para>All the members of the object must also be declared with [DataMember] attribute.</para>
        /// </summary>
        public static void WriteToBinaryFile<T>(string filePath, T objectToWrite, bool append = false)
        {
            using Stream stream = File.Open(filePath, append ? FileMode.Append : FileMode.Create);
            DataContractSerializer bformatter = new DataContractSerializer(typeof(T));
            bformatter.WriteObject(stream, objectToWrite);
        }

        /// <summary>
        /// Reads an object instance from a binary file.
        /// </summary>
        public static T ReadFromBinaryFile<T>(string filePath)
        {
            using Stream stream = File.Open(filePath, FileMode.Open);
            DataContractSerializer bformatter = new DataContractSerializer(typeof(T));
            return (T)bformatter.ReadObject(stream)!;
        }
    }
}
