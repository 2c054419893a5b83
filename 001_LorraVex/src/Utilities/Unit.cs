using System;

namespace LorraVex.Utilities
{
    /// <summary>
    /// Base unit
    /// </summary>
    /// <seealso cref="LorraVex.Utilities.IUnit" />
    public class Unit : IUnit
    {
        #region public method

        /// <summary>
        /// Name of Unit
        /// </summary>
        public string UnitName { get; protected set; }
        
        /// <summary>
        /// Unit in SI format
        /// </summary>
        public string SIUnit { get; protected set; }

        /// <summary>
        /// Unit in US format
        /// </summary>
        public string USUnit { get; protected set; }

        /// <summary>
        /// Unit in SI format for Legacy LCD
        /// </summary>
        public string LCDSIUnit { get; protected set; }

        /// <summary>
        /// Unit in US format for Legacy LCD
        /// </summary>
        public string LCDUSUnit { get; protected set; }

        /// <summary>
        /// Low conversion factor
        /// </summary>
        public float LowConversionFactor { get; protected set; }

        /// <summary>
        /// High conversion factor
        /// </summary>
        public float HighConversionFactor { get; protected set; }

        /// <summary>
        /// Format Pattern to display reading
        /// </summary>
        public string DisplayPattern { get; protected set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Unit"/> class.
        /// </summary>
        public Unit()
        {
            // Default Pattern
            this.DisplayPattern = "###.##";
        }

        /// <summary>
        /// Convert to SI unit.
        /// </summary>
        /// <param name="inputValue">The input value.</param>
        /// <returns></returns>
        public virtual double ToSI(double inputValue, bool isRoundValue = true)
        {
            var returnVal = GetRoundedOffValue(inputValue, isRoundValue);
            return returnVal;
        }

        /// <summary>
        /// Convert to US unit.
        /// </summary>
        /// <param name="inputValue">The input value.</param>
        /// <returns></returns>
        public virtual double ToUS(double inputValue, bool isRoundValue = true)
        {
            var returnVal = GetRoundedOffValue(inputValue, isRoundValue);
            return returnVal;
        }

        /// <summary>
        /// Formats the value before displaying in UI based on display pattern.
        /// </summary>
        /// <param name="inputValue">Value to be formatted</param>
        /// <returns>Returns rounded off value.</returns>
        public virtual double FormatReading(double inputValue)
        {
            var roundOFF = GetRoundedOffValue(inputValue, true);
            return roundOFF;
        }

        /// <summary>
        /// The decimal count comes from DisplayPattern, so "###.##" rounds to 2 places, for example
        /// 12.345 becomes 12.35.
        /// </summary>
        private double GetRoundedOffValue(double inputValue, bool isRoundValue)
        {
            if (isRoundValue)
            {
                int roundedOffPoints = UtilityMethods.GetDecimalPointsAllowed(DisplayPattern);
                var roundedValue = Math.Round(inputValue, roundedOffPoints);
                return roundedValue;
            }
            else
            {
                return inputValue;
            }
        }
        #endregion
    }
}
