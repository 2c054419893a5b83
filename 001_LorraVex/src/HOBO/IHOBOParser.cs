using LorraVex.Common;
using System.Threading.Tasks;

namespace LorraVex.HOBO
{
    /// <summary>
    /// Parser reads the hoboData byte[] and returns a parsedfile.
    /// </summary>
    public interface IHOBOParser
    {
        /// <summary>
        /// Asynchronously parses raw file bytes. The measurement system defaults to SI, no time
        /// zone conversion is applied unless parameters are given, and the file name defaults to
        /// empty.
        /// </summary>
        Task<IHOBOParsedFile> ParseData(byte[] hoboData, MeasurementSystem measurementSystem = MeasurementSystem.SI, 
            ITimezoneConversionParameters? timeZoneConversionParams = null, string fileName ="");

    }
}
