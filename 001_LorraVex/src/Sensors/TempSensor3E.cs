/*
 * Converts a 12-bit raw reading to temperature through the inherited TempC helper, rounds to the
 * configured decimal places and can convert the result to US units. It finds a raw count for a
 * given temperature by bisecting the range 0–4095 with repeated forward conversions.
 * ReverseXferFunction relies on the one-argument Xfer overload and assumes that the converted
 * value falls as the raw count rises. Clone starts from the parameterless constructor, and
 * CloneData then copies the state.
 */
using System;
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Utilities;
using LorraVex.Devices;

namespace LorraVex.Sensors
{
    public class TempSensor3E : DeviceSensors, ISensorInterface
    {
        readonly double FullRaw = Math.Pow(2, 12);
        readonly double[] ParamValues = { 10000, double.PositiveInfinity };

        public TempSensor3E()
            : base(null, 3, 62)
        {
            DisplayPattern = "###.##";
            Units = "°C";
            USUnits = "°F";
            SIUnits = "°C";
            Unit = LorraVex.Utilities.Units.Temperature;
        }
      
        public TempSensor3E(ILogger logger, int decimalPlaces)
        : base(logger, decimalPlaces, 62)
        {
            DisplayPattern = "###.##";
            Units = "°C";
            USUnits = "°F";
            SIUnits = "°C";
            Unit = LorraVex.Utilities.Units.Temperature;
        }

        public override DeviceSensors Clone()
        {
            var sensor = new TempSensor3E();
            CloneData(sensor);
            return sensor;
        }
       

        public override double Xfer(int[] rawData, bool convertUnits)
        {
            // Only rawData[0] is used. FullRaw and both ParamValues entries are passed to TempC,
            // and rounding happens before any unit conversion.
            var value = Math.Round(TempC(Convert.ToDouble(rawData[0]), FullRaw, ParamValues[0], ParamValues[1]), DecimalPlaces);

            if (convertUnits)
            {
                value = ConvertToUSUnits(value);
            }
            return value;
        }

        public override int ReverseXferFunction(double rawSensorValue)
        {
            int lowerBound = 0;
            int upperBound = (int)FullRaw - 1;
            int currentIndex = upperBound/2;
            // Any value outside 0–4095 works here. It only makes sure the loop runs on the first
            // pass.
            int lastIndex = 2000000;

            double tempValue;
            double roundedTempValue;
            // The target and each probed value are both rounded to three decimals, so a match can
            // be found despite floating-point noise.
            double roundedRawSensorValue = Math.Round(rawSensorValue*1000)/1000;
            
            int counter = 0;
            int maxCounter = (int)FullRaw - 1;
         
            // Example: the first probe is 2047. If its value is above the target, lowerBound
            // becomes 2047 and the next probe is (4095 − 2047) / 2 + 2047 = 3071.
            while (currentIndex != lastIndex)
            {
                // Caps the search at 4095 probes.
                if (counter >= maxCounter)
                {
                    // We cannot find our value
                    return -1;
                }

                lastIndex = currentIndex;
                tempValue = Xfer(currentIndex);
                roundedTempValue = Math.Round(tempValue*1000)/1000;

                if (roundedTempValue.Equals(roundedRawSensorValue))
                {
                    return currentIndex;
                }

                // A value above the target means the answer lies at higher raw counts, so the
                // lower bound moves up to the current probe.
                if (tempValue > rawSensorValue)
                {
                    lowerBound = currentIndex;
                    currentIndex = (upperBound - lowerBound) / 2 + lowerBound;
                }
                else
                {
                    upperBound = currentIndex;
                    currentIndex = (upperBound - lowerBound) / 2 + lowerBound;
                }

                counter++;

                // Once the midpoint stops moving, the bounds are adjacent. The last probed index
                // is then returned as the closest match, even without an exact hit.
                if (currentIndex == lastIndex)
                {
                    // So we appeared to have solved the index.  Good
                    return currentIndex;
                }
            }

            return -1;
        }


        public override double ConvertToUSUnits(double inputValue)
        {
            return ConvertTemperatureToUSUnits(inputValue);
        }

        public override double ConvertToSIUnits(double inputValue)
        {
            return ConvertTemperatureToSIUnits(inputValue);
        }

        public override bool UsesRealForLimits()
        {
            return true;
        }
    }
}
