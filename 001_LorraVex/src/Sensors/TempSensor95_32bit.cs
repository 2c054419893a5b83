/*
 * Reads a temperature that the device already delivers as a 32-bit float. Xfer reinterprets the
 * bytes of the first array element as a single-precision value, with no scaling and no unit
 * conversion. Conversion to US or SI units goes through the Unit object's ToUS and ToSI with the
 * flag set to true. The parameterless constructor uses one decimal place, and Clone builds from it
 * and copies state with CloneData.
 */
using System;
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Sensors
{
    public class TempSensor95_32bit : DeviceSensors, ISensorInterface
    {

        public TempSensor95_32bit()
            : base(null, 1, (byte)149)
        {
            this.DisplayPattern = "###.##";
            this.Units = "°C";
            this.USUnits = "°F";
            this.SIUnits = "°C";
            this.Unit = LorraVex.Utilities.Units.Temperature;
        }
         

        public TempSensor95_32bit(ILogger logger, int decimalPlaces)
		: base(logger, decimalPlaces, (byte)149)
		{
			this.DisplayPattern = "###.##";
			this.Units = "°C";
		    this.USUnits = "°F";
		    this.SIUnits = "°C";
			this.Unit = LorraVex.Utilities.Units.Temperature;
		}

        public override DeviceSensors Clone()
        {
            TempSensor95_32bit sensor = new TempSensor95_32bit();
            CloneData(sensor);
            return sensor;
        }
        
        public override double Xfer(int[] rawData, bool convertUnits)
        {
            float complement = BitConverter.ToSingle(BitConverter.GetBytes(rawData[0]), 0);
            return complement;
        }

        public override double ConvertToUSUnits(double inputValue)
        {
            return Unit.ToUS(inputValue, true);
        }

        public override double ConvertToSIUnits(double inputValue)
        {
            return Unit.ToSI(inputValue, true);
        }
    }
}
