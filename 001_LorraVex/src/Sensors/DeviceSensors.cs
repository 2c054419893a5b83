using System;
using System.Reflection;
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Sensors
{
    /// <summary>
    /// Base for all sensors: it holds display and unit text and defines the raw-to-value transfer
    /// that each sensor overrides.
    /// </summary>
    public abstract class DeviceSensors : ISensorInterface 
    {
        public const String DEGREES = "°";
        public const String SQUARED = "²";
        public const String SUB2 = "₂";

        /// <summary>
        /// The name given to the sensor.
        /// </summary>
        public String SensorName;

        /// <summary>
        /// The fomat string used to display the reading. (Example "###.#").
        /// </summary>
        public String DisplayPattern;

        /// <summary>
        /// Helps with logging.
        /// </summary>
        protected ILogger _logger;

        /// <summary>
        /// Number of decimal places used for the display of sensor data.
        /// </summary>
        protected int DecimalPlaces;

        /// <summary>
        /// Abstract function mean to be overidden in all the derived classes to do create and return a clone.
        /// </summary>
        /// <returns>The clone</returns>
        public abstract DeviceSensors Clone();

        /// <summary>
        /// Function to translate the raw data into readable format.
        /// </summary>
        /// <param name="rawData">array of raw values depends on the sensor. </param>
        /// <param name="convertUnits">if true converts the units of the value.</param>
        /// <returns>the calibrated and converted value</returns>
        public abstract double Xfer(int[] rawData, bool convertUnits);

        /// <summary>
        /// The Units in the into us units.
        /// </summary>
        public string USUnits { get; protected set; }

        /// <summary>
        /// The units inot SI NUits
        /// </summary>
        public string SIUnits { get; protected set; }

        /// <summary>
        /// A unit object that handles converting the units.
        /// </summary>
        public LorraVex.Utilities.IUnit Unit { get; protected set; }

        /// <summary>
        /// Returns the SI unit for LCD.
        /// </summary>
        public virtual string LCDSIUnits
        {
            get { return Unit.LCDSIUnit; }
        }

        /// <summary>
        /// Returns the US unit for LCD.
        /// </summary>
        public virtual string LCDUSUnits
        {
            get { return Unit.LCDUSUnit; }
        }

        /// <summary>
        /// Returns the high conversion factor.
        /// </summary>
        public virtual float HighConversionFactor
        {
            get { return Unit.HighConversionFactor; }
        }

        /// <summary>
        /// Returns the low converstion facotr.
        /// </summary>
        public virtual float LowConversionFactor
        {
            get { return Unit.LowConversionFactor; }
        }

        /// <summary>
        /// Get us the high limit of the real value of the sensor.
        /// </summary>
        public virtual double RealHigh
        {
            // Uses only the first range of the sensor spec looked up by SID through the current
            // session. That spec must exist and have at least one range.
            get { return NorsaFen.Current.GetSensorSpecBySID(this.SID).SensorRanges[0].RealHigh; }
        }

        /// <summary>
        /// Gets us the low limit for the reail value of the senosr.
        /// </summary>
        public virtual double RealLow
        {
            get { return NorsaFen.Current.GetSensorSpecBySID(this.SID).SensorRanges[0].RealLow; }
        }

        /// <summary>
        /// Sensors that uses the real for communicating this will return true. 
        /// For CO2 we now have to look at the unscaled value as the High and low alarm are in unscaled space
        /// For Temperature they are still in real space. So The CO2 has to over ride this to return false.
        /// </summary>
        /// <returns>true if this sensor uses real for alarms.</returns>
        public virtual bool UsesRealForLimits()
        {
            return true;
        }

        /// <summary>
        /// Rounds and formats by the number of characters after the dot. "###.##" gives two fixed
        /// decimals, so 3.14159 becomes "3.14" and 2 becomes "2.00". A pattern without a dot, or
        /// with nothing after the dot such as "##0.", rounds to a whole number. Two or more dots,
        /// or a null or empty pattern, fall back to the culture's default text.
        /// </summary>
        public static string FormatReading(double Value, string DisplayPattern)
        {
            String retDisplaySting = "";

            if ((DisplayPattern != null) && (DisplayPattern.Length > 0))
            {
                string[] s = DisplayPattern.Split('.');

                if (s.Length == 1)
                {
                    double newValue = Math.Round(Value, 0);
                    retDisplaySting = String.Format("{0:0.}", newValue);
                }
                else if (s.Length == 2)
                {
                    int decimalPlaces = s[1].Length;
                    double newValue = Math.Round(Value, decimalPlaces);
                    // '#' would drop trailing zeros, so it is swapped for '0' to always show the
                    // full number of decimals.
                    s[1] = s[1].Replace('#', '0');
                    retDisplaySting = String.Format("{0:0." + s[1] + "}", newValue);
                }
                else
                {
                    // format not supported
                    retDisplaySting = Value.ToString();
                }
            }
            else
            {
                retDisplaySting = Value.ToString();
            }

            return retDisplaySting;
        }

        /// <summary>
        /// base class constructor
        /// </summary>
        /// <param name="logger"></param>
        public DeviceSensors(ILogger logger, byte sid)
        {
            // With no logger given, one is resolved from the current session, so a session must
            // already exist.
            this._logger = logger;

            if( this._logger == null)
            {
                this._logger = NorsaFen.Current.GetInstance<ILogger>();
            }

            this.DecimalPlaces = 2;
            this.DisplayPattern = "##0.##";
            this.Units = "";

            SID = sid;
        }

        /// <summary>
        /// Builds the pattern from the place count. For example, 2 places gives "##0.##" and 0
        /// places gives "##0.".
        /// </summary>
        public DeviceSensors(ILogger logger, int places, byte sid)
        {
            this._logger = logger;

            if( this._logger == null)
            {
                this._logger = NorsaFen.Current.GetInstance<ILogger>();
            }
            
            this.DecimalPlaces = places;

            this.DisplayPattern = "##0.";
            for (int i = 0; i < places; i++)
            {
                this.DisplayPattern += "#";
            }

            this.Units = "";

            SID = sid;
        }

        /// <summary>
        /// Copies only the fields held in this base class. Subclasses copy their own fields
        /// themselves.
        /// </summary>
        public void CloneData(DeviceSensors clone)
        {
            clone.SID = this.SID;
            clone.SensorName = this.SensorName;
            clone.DisplayPattern = this.DisplayPattern;
            clone.Units = this.Units;
            clone._logger = _logger;
            clone.DecimalPlaces = this.DecimalPlaces;
            clone.SIUnits = SIUnits;
            clone.USUnits = USUnits;
        }

        /// <summary>
        /// Holds the string of unit e.g., lux, Kppd, etc.
        /// </summary>
        public String Units { get; set; }

        /// <summary>
        /// Holds the SID od teh sensor if any./
        /// </summary>
        public byte SID { get; protected set; }

        public void SetILogger(ILogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// The class name is resolved inside the LorraVex.Sensors namespace of this assembly. It
        /// returns null when no type matches. Activator throws if the type has no public
        /// parameterless constructor.
        /// </summary>
        public static object CreateSensorInstance(string className)
        {
            var assembly = typeof(DeviceSensors).GetTypeInfo().Assembly;
            String fullClassName = "LorraVex.Sensors." + className;
            Type type = assembly.GetType(fullClassName);

            if ( type != null)
            {
                return Activator.CreateInstance(type);
            }
            return null;
        }

        public virtual double Xfer(int[] rawData)
        {
            return Xfer(rawData, false);
        }

        public virtual double Xfer(double[] rawData, DynamicProperty calibration)
        {
            return 0.0;
        }

        /// <summary>
        /// Returns the distance, in converted units, between the raw reading and the average. The
        /// average is first mapped back to raw, and the raw difference is then run through Xfer.
        /// </summary>
        public virtual double Xfer(int rawData, double avgValue)
        {
            int val = this.ReverseXferFunction(avgValue);
            double avgUnits = avgValue;
            int compare = val - rawData;
            double conv = this.Xfer(compare);
            return Math.Abs(conv);
        }

        public virtual double Xfer(int rawData)
        {
            return Xfer(new[] { rawData }, false);
        }

        public virtual double Xfer(int rawData, bool convertUnits)
        {
            return Xfer(new[] { rawData }, convertUnits);
        }

        public virtual double ConvertToUSUnits(double inputValue)
        {
            return inputValue;
        }

        public virtual double ConvertToSIUnits(double inputValue)
        {
            return inputValue;
        }

        public double ConvertTemperatureToUSUnits(double inputValue)
        {
            return (inputValue * (9.0 / 5.0)) + 32.0;
        }

        public double ConvertTemperatureToSIUnits(double inputValue)
        {
            return (inputValue - 32.0) * (5.0 / 9.0);
        }

        protected internal static double TempC(double raw, double fullRaw, double RB, double RM)
        {
            // The 0.5 shift keeps raw above zero, so R stays positive and Log10 is defined. Raw
            // must stay below fullRaw - 0.5, or the divider formula divides by zero or gives a
            // negative R.
            raw += 0.5; // make sure that nothing can ever be zero
            double R;
            // An infinite RM means a plain divider against RB. Otherwise the fixed 10 kΩ network
            // scales raw between the RB2 and RT voltage fractions.
            if (double.IsPositiveInfinity(RM))
                R = (RB * raw) / (fullRaw - raw);
            else
            {
                double RS = 10000.0;
                double RT = (RS + RM) / (2 * RS + RM);
                double RB2 = RS / (2 * RS + RM);
                double V = RB2 + (RT - RB2) * raw / fullRaw;
                R = RB * V / (1 - V);
            }
            double Z = Math.Log10(R);
            // Temperature in °C as a fourth-order polynomial in log10 of the resistance.
            return
                560.112
                    - 267.344 * Z
                    + 51.576 * Z * Z
                    - 5.539 * Z * Z * Z
                    + 0.24814 * Z * Z * Z * Z;
        }

        /// <summary>
        /// By default the value is truncated toward zero to an int. Sensors with a real transfer
        /// curve override this to invert it.
        /// </summary>
        public virtual int ReverseXferFunction(double rawSensorValue)
        {
            return (int)rawSensorValue;
        }

        public virtual double Xfer(int value, double tempC, float[] coeffArray)
        {
            return 0.0;
        }

        /// <summary>
        /// xfer algorithm of the sensor
        /// </summary>
        /// <param name="value">Value used to determine sensor units</param>
        /// <param name="tempC">Temperature in Celcius</param>
        /// <param name="coeffArray">Contains all curve fit coefficients needed for sensors: A1, A2, A3, B1, B2, C2, D1, D2</param>
        /// <returns>The sensor xfer value</returns>
        internal virtual double Xfer(int value, double tempC, float[] coeffArray, int avgRawValue)
        {
            return 0.0;
        }
    }
}
