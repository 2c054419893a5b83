/*
 * Carries a parsed HOBO file together with the chosen sensor option. HOBOParsedFile and
 * BaseFileName are required, so object initializers must set them. SelectedOrdinal is a byte,
 * which limits it to 0–255.
 */
using LorraVex.Common.Enums;
using LorraVex.HOBO;

namespace NordeTor.UI.Models
{
    public class SensorSelectionInfo
    {
        public required IHOBOParsedFile HOBOParsedFile
        {
            get;
            set;
        }

        public MultipleSensorType MultipleSensorType
        {
            get;
            set;
        }


        public string SelectedOption
        {
            get;
            set;
        }

        public byte SelectedOrdinal
        {
            get;
            set;
        }

        public required string BaseFileName
        {
            get;
            set;
        }
    }
}
