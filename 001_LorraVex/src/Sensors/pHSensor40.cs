/*
 * Reports pH for a sensor with type code 0x40. The raw-word overloads reinterpret a word's bits as
 * a single-precision float. The calibrated overload turns a temperature and a millivolt reading
 * into pH around a neutral point of 7, using the class constants. SI and US conversion both
 * delegate to Unit with true.
 */
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Utilities;
using System;
using System.Text;
using Units_Enum = LorraVex.Utilities.Units;

namespace LorraVex.Sensors
{
    public class pHSensor40: DeviceSensors, ISensorInterface
    {
        private readonly double Proportionality = -1;
        private readonly double Faraday = 96485;
        private readonly double A = 2.303;
        private readonly double Avagadros = 8.314;
        private readonly double Kelvin = 273.16;
        private readonly double VtomV = 1000;
        private readonly double CenterPt = 7.0;

        public pHSensor40() : base(null, 2, 0x40)
        {
            DisplayPattern = "###.##";
            Units = "pH";
            USUnits = "pH";
            SIUnits = "pH";
            SensorName = "pH";
            Unit = Units_Enum.pH;
        }

        public pHSensor40(ILogger logger, int decimalPlaces) : base(logger, decimalPlaces, 0x40)
        {
            DisplayPattern = "###.##";
            Units = "pH";
            USUnits = "pH";
            SIUnits = "pH";
            SensorName = "pH";
            Unit = Units_Enum.pH;
        }
        public override DeviceSensors Clone()
        {
            // Copies this instance's Unit in the initializer, before CloneData copies the shared
            // state.
            var pH40NewInstance = new pHSensor40()
            {
                Unit = this.Unit
            };
        CloneData(pH40NewInstance);
            return pH40NewInstance;
        }
        public override double ConvertToSIUnits(double inputValue)
        {
            return Unit.ToSI(inputValue, true);
        }

        public override double ConvertToUSUnits(double inputValue)
        {
            return Unit.ToUS(inputValue, true);
        }

        public override double Xfer(int[] rawData, bool convertUnits)
        {
            return BitConverter.ToSingle(BitConverter.GetBytes(rawData[0]), 0);
        }

        public override double Xfer(double[] realData, DynamicProperty calibration)
        {
            dynamic cal = calibration;
            double temp = realData[0];
            double mV = realData[1];
            // First subtracts cal.offset and then divides by cal.slope, since the 10000 factors
            // cancel. Offset and slope are resolved at run time through dynamic. A zero slope
            // gives an infinite or NaN result.
            mV += -cal.offset;
            mV *= 10000.0 / (cal.slope * 10000.0);
            // For example, with temp 25, zero offset and slope 1, 59.16 mV gives 59.16 × -1 ×
            // 96485 / 2.303 / 8.314 / 298.16 / 1000 + 7, about 6.00.
            return (((mV * Proportionality * Faraday / A / Avagadros) / (temp + Kelvin)) / VtomV) + CenterPt;
        }
        public override double Xfer(int[] rawData)
        {
            // The int[] overload does not read convertUnits, so passing false changes nothing.
            return Xfer(rawData, false);
        }

        public override double Xfer(int rawData, double avgValue)
        {
            return BitConverter.ToSingle(BitConverter.GetBytes(rawData), 0);
        }
    }
}
