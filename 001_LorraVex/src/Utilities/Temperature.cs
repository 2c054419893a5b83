namespace LorraVex.Utilities
{
    /// <summary>
    /// Temerature unit
    /// </summary>
    /// <seealso cref="LorraVex.Utilities.Unit" />
    class Temperature : Unit
    {
        /// <summary>
        /// shared reference
        /// </summary>
        private static IUnit _shared;

        /// <summary>
        /// Initializes a new instance of the <see cref="Temperature"/> class.
        /// </summary>
        private Temperature()
        {
            UnitName = "Temp";
            LowConversionFactor = 32.0F;
            HighConversionFactor = 1.8F;
            SIUnit = "°C";
            USUnit = "°F";
            this.DisplayPattern = "###.##";
            LCDSIUnit = "°C ";
            LCDUSUnit = "°F ";
        }

        /// <summary>
        /// Gets the shared reference.
        /// </summary>
        /// <value>
        /// The shared reference.
        /// </value>
        public static IUnit Shared
        {
            get
            {
                if (_shared == null)
                {
                    _shared = new Temperature();
                }
                return _shared;
            }
        }

        /// <summary>
        /// Convert to SI unit.
        /// </summary>
        /// <param name="inputValue">The input value.</param>
        /// <param name="isRoundValue">if set to <c>true</c> value shld be round off.</param>
        /// <returns></returns>
        public override double ToSI(double inputValue, bool isRoundValue = true)
        {
            // -888.888 is passed through unconverted and unrounded.
            if (inputValue == -888.888)
            {
                return inputValue;
            }

            // For example, 212 becomes (212 - 32) * 5/9 = 100.
            return base.ToSI(((inputValue - this.LowConversionFactor) * 5.0 / 9.0), isRoundValue);
        }

        /// <summary>
        /// Convert to US unit.
        /// </summary>
        /// <param name="inputValue">The input value.</param>
        /// <param name="isRoundValue">if set to <c>true</c> [is round value].</param>
        /// <returns></returns>
        public override double ToUS(double inputValue, bool isRoundValue = true)
        {
            if (inputValue == -888.888)
            {
                return inputValue;
            }

            // For example, 100 becomes 100 * 9/5 + 32 = 212.
            return base.ToUS(inputValue * 9.0 / 5.0 + this.LowConversionFactor, isRoundValue);
        }
    }
}
