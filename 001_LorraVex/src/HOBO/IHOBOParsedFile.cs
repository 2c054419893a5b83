using LorraVex.Devices;
using LorraVex.Sensors;
using System.Collections.Generic;

namespace LorraVex.HOBO
{
    /// <summary>
    /// Result of IHOBOParser.ParseData. Both Device and Channels may be null.
    /// </summary>
    public interface IHOBOParsedFile
    {
        /// <summary>
        /// Device associated with a parsed file. 
        /// </summary>
        IDevice? Device { get; }


        /// <summary>
        /// Nullable list. Callers must check for null before iterating.
        /// </summary>
        List<IParsedChannel>? Channels { get; }


    }
}
