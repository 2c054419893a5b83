/*
 * Reports volumetric water content that the device sends as a 32-bit float. Xfer takes the bytes
 * of the first array element and reinterprets them as a single-precision value without scaling.
 * The unit strings are identical in every system, and conversions are passed to the Unit object
 * with the flag set to true. The parameterless constructor uses one decimal place, and Clone
 * relies on it before CloneData copies state.
 */
using System;
using LorraVex.Logs;
using LorraVex.Sensors.Xfer;
using LorraVex.Utilities;

namespace LorraVex.Sensors
{
    public class VolumetricWaterContentSensor55 : DeviceSensors, ISensorInterface
    {
      
        public VolumetricWaterContentSensor55()
            : base(null, 1, (byte)85)
        {
            this.DisplayPattern = "###.##";
            this.Units = "m3/m3";
            this.USUnits = "m3/m3";
            this.SIUnits = "m3/m3";
            this.Unit = LorraVex.Utilities.Units.VolumetricWaterContent;
        }
        
        public VolumetricWaterContentSensor55(ILogger logger, int decimalPlaces)
		: base(logger, decimalPlaces, (byte)85)
		{
			this.DisplayPattern = "###.##";
			this.Units = "m3/m3";
			this.USUnits = "m3/m3";
			this.SIUnits = "m3/m3";
			this.Unit = LorraVex.Utilities.Units.VolumetricWaterContent;
		}

        public override DeviceSensors Clone()
        {
            VolumetricWaterContentSensor55 sensor = new VolumetricWaterContentSensor55();
            CloneData(sensor);
            return sensor;
        }

        public override double Xfer(int[] rawData, bool convertUnits)
        {
            double VWC = BitConverter.ToSingle(BitConverter.GetBytes(rawData[0]), 0);
            return VWC;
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
