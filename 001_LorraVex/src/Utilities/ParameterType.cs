/*
 * Byte codes, 0x01 through 0x05, that tag a parameter's value type.
 */
using System;

namespace LorraVex.Utilities
{
	public enum ParameterType : byte
	{
		UInt32 = 0x01,
        Int32 = 0x02,
		Float = 0x03,
		Double = 0x04,
		Boolean = 0x05
	}
}
