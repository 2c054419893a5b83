/*
 * Computes water depth from pressure. The raw word is reinterpreted as a 32-bit float pressure,
 * and the real-data Xfer divides that pressure, in US units, by water density and converts the
 * resulting height to meters; when no density is supplied, it is derived from temperature. The raw
 * error word becomes the -888.888 sentinel, which the real-data Xfer passes straight through, so
 * errors survive both stages. Helper methods convert reference levels and densities between unit
 * systems and return matching suffixes.
 */
using System;
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Utilities;
using LorraVex.Devices;


namespace LorraVex.Sensors
{
    public class WaterDepth2ESensor : DeviceSensors, ISensorInterface
    {

        /// <summary>
        /// This value is larger than int.MaxValue, so comparisons against int data use an unchecked
        /// cast to the same bit pattern.
        /// </summary>
        private const UInt32 kRAW_SENSOR_ERROR = 0xC45E3852;


        private static readonly ushort SensorBitSize = 14;
        private static readonly double FullRaw = Math.Pow(2, SensorBitSize);
        private static readonly double[] ParamValues = { 10000, double.PositiveInfinity };
        private static readonly double FEET_TO_METERS = .3048;
        /// <summary>
        /// Holds the same 0.3048 as FEET_TO_METERS. GetReferenceWaterLevelInFeets divides by it,
        /// which turns meters into feet.
        /// </summary>
        private static readonly double METERS_TO_FEET = .3048;
        private static readonly double PSI_TO_PSF = 144;
        private static readonly double KGM3_TO_FTLB3 = 0.0624279606;
        private static readonly double LBFT3_TO_KGM3 = 16.018463374;


        private DeviceSensors dependentPressureChannel;

        private double waterLevel;
        //Measured variables
        private double k;
        private double waterDepth;
        private double denisty;
        private double refWaterLevel;
        private double diffPressure;
        private double temp;
      
       

        public WaterDepth2ESensor()
            : base(null, 3, (byte)46)
        {
            this.DisplayPattern = "###.##";
            this.Units = "m";
            this.USUnits = "ft";
            this.SIUnits = "m";
            this.Unit = LorraVex.Utilities.Units.WaterDepth;
        }
         

        public WaterDepth2ESensor(ILogger logger, int decimalPlaces)
        : base(logger, decimalPlaces, (byte)46)
        {
            this.DisplayPattern = "###.##";
            this.Units = "m";
            this.USUnits = "ft";
            this.SIUnits = "m";
            this.Unit = LorraVex.Utilities.Units.WaterDepth;
        }

        public override DeviceSensors Clone()
        {
            WaterDepth2ESensor sensor = new WaterDepth2ESensor();
            CloneData(sensor);
            return sensor;
        }

        public override double ConvertToUSUnits(double inputValue)
        {
            return Unit.ToUS(inputValue, true);
        }

        public override double ConvertToSIUnits(double inputValue)
        {
            return Unit.ToSI(inputValue, true);
        }
        public override double Xfer(int[] rawData)
        {
            if (rawData[0] == unchecked((int)kRAW_SENSOR_ERROR))
            {
                return -888.888;
            }

            float complement = BitConverter.ToSingle(BitConverter.GetBytes(rawData[0]), 0);
            return complement;

        }
        public override double Xfer(double[] realData, LorraVex.Devices.Properties.DynamicProperty calibration)
        {

            // Matches the literal returned by the raw Xfer overloads exactly, so the error value
            // passes through unchanged.
            if (realData[0] == -888.888)
            {
                return -888.888;
            }

            double pressure;

            var temp = 0.0;

            double density; 

            //When two-element arrays have been passed no temperature is available
            //and a temperature of zero is used.
            //pressure, temp, density
            if (realData.Length == 2)
            {
                //convert passed pressure to US units
                pressure = LorraVex.Utilities.Units.Pressure.ToUS(realData[0], true);
                //density is in the second element
                density = realData[1];
            }
            else
            {
                //convert passed pressure to US units
                pressure = LorraVex.Utilities.Units.Pressure.ToUS(realData[0], true);
                //temperature is in the second element
                temp = realData[1];
                //density is in the third element
                density = realData[2];
                
            }


            // A density of 0 means none was supplied; it is replaced by the temperature-based
            // value before conversion to US units.
            density = this.CalculateWaterDensity(temp, density);

            // Pressure × 144 divided by density gives a height in feet, and × 0.3048 gives meters.
            // Example: 1 and 62.4 give 144 / 62.4 ≈ 2.308 ft ≈ 0.703 m. The result is also stored
            // in the waterDepth field.
            waterDepth = ((PSI_TO_PSF * pressure) / density) * FEET_TO_METERS;


            return waterDepth;

        }

        private double CalculateWaterDensity(double temp, double density)
        {
            if (density == 0.0)
            {
                // Temperature-only polynomial for water density. At temperature 0 it gives
                // 999.83952, and it is used only when the caller passes a density of 0.
                density = (999.83952 + (16.945176 * temp) - (0.0079870401 * Math.Pow(temp, 2)) - (0.000046170461 * Math.Pow(temp, 3)) + (0.00000010556302 * Math.Pow(temp, 4)) - (0.00000000028054253 * Math.Pow(temp, 5))) / (1 + (0.01689785 * temp));
            }
            return LorraVex.Utilities.Units.WaterDensity.ToUS(density, true);            
        }




        public override double Xfer(int[] rawData, bool convertUnits)
        {
            if (rawData[0] == unchecked((int)kRAW_SENSOR_ERROR))
            {
                return -888.888;
            }

           // Same reinterpretation as the single-argument overload. The convertUnits flag is not
           // consulted here.
           return BitConverter.ToSingle(BitConverter.GetBytes(rawData[0]), 0);
        }

        public float GetReferenceWaterLevelInFeets(float waterReferenceLevel)
        {
            // Dividing by 0.3048 turns meters into feet. Example: 1 m gives about 3.281 ft.
            return (float)(waterReferenceLevel / METERS_TO_FEET);
        }

        public float GetReferenceWaterLevelInMeters(float waterReferenceLevel)
        {
            return (float)(waterReferenceLevel * FEET_TO_METERS);
        }

        /// <summary>
        /// Multiplies by 16.018463374. Example: 62.4 lb/ft³ gives about 999.5 kg/m³, and
        /// GetWaterDensityInLbft3 reverses this within rounding.
        /// </summary>
        public float GetWaterDensityInKgM3(float waterDensity)
        {
            return (float)(waterDensity * LBFT3_TO_KGM3);
        }

        public float GetWaterDensityInLbft3(float waterDensity)
        {
            return (float)(waterDensity * KGM3_TO_FTLB3);
        }

        public String GetReferenceWaterLevelSuffix(bool isSI)
        {
            return !isSI ? "ft" : "m";
        }

        public String GetWaterDensitySuffix(bool isSI)
        {
            return !isSI ? "lb/ft³" : "kg/m³";
        }
    }
}
