/*
 * Defines a conductivity sensor in µS/cm whose raw reading holds the bits of a 32-bit float; unit
 * conversion goes through its Unit object.
 */
using System;
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Sensors
{
    public class ConductivitySensor51 :  DeviceSensors
    {
        /// <summary>
        /// From one decimal place the base builds the pattern "##0.#", which this constructor
        /// replaces with "###.##".
        /// </summary>
        public ConductivitySensor51() : base(null, (int)1, SENSOR_SID.ConductivitySensor51)
        {
            this.DisplayPattern = "###.##";
            this.Units = "µS/cm";
            this.USUnits = "µS/cm";
            this.SIUnits = "µS/cm";
            Unit = LorraVex.Utilities.Units.Conductivity;
        }

        public ConductivitySensor51(ILogger logger, int decimalPlaces) : base(logger, decimalPlaces, SENSOR_SID.ConductivitySensor51)
        {
            this.DisplayPattern = "###.##";
            this.Units = "µS/cm";
            this.USUnits = "µS/cm";
            this.SIUnits = "µS/cm";
            Unit = LorraVex.Utilities.Units.Conductivity;
        }

        /// <summary>
        /// Clones this sensor
        /// </summary>
        /// <returns>A cloned sensor</returns>
        public override DeviceSensors Clone()
        {
            ConductivitySensor51 cloned = new ConductivitySensor51();

            // clone the common fields.
            this.CloneData(cloned);

            return cloned;
        }


        public override double Xfer(int[] rawData, bool convertUnits)
        {
            // Reinterprets the int's bits as an IEEE 754 single, so raw 1065353216 (0x3F800000)
            // gives 1.0. GetBytes and ToSingle use the same byte order, so the bits pass through
            // unchanged; convertUnits is ignored.
            return System.BitConverter.ToSingle(System.BitConverter.GetBytes(rawData[0]), 0);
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
