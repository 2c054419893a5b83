/*
 * Holds the lines of a CSV file read for import, together with its file name and the sensor type
 * of its data, all set once in the constructor.
 */
using LorraVex.Sensors;

namespace NordeTor.UI.ViewModels.DataAssistants
{
    public class ImportCSVFileInfo
    {
        public ImportCSVFileInfo(string[] allLines, string fileName, SensorType importDataType)
        {
            this.AllLines = allLines;
            this.FileName = fileName;
            this.ImportDataType = importDataType;
        }

        public string[] AllLines { get; private set; }

        public string FileName { get; private set; }

        public SensorType ImportDataType { get; private set; }
    }
}
