/*
 * Holds one table entry: a setting's UInt16 ID, value type, and name key.
 */
using System;

namespace LorraVex.Utilities
{
    public class ParameterMetadata
    {
        public UInt16 ID { get; set; }
        public ParameterType ParameterType { get; set; }
        public string ParameterKey { get; set; }
    }
}
