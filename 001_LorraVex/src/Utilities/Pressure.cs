namespace LorraVex.Utilities
{
    /// <summary>
    /// Pressure unit
    /// </summary>
    /// <seealso cref="LorraVex.Utilities.Unit" />
    class Pressure : Unit
    {
        /// <summary>
        /// shared reference
        /// </summary>
        private static IUnit _shared;
        /// <summary>
        /// For example, 1 psi * 6.89475729 = 6.8948 kPa at four decimals, and 1 kPa * 0.14503774 =
        /// 0.145 psi.
        /// </summary>
        private const double psiToKPaConversion = 6.89475729;
        private const double kPaToPsiConversion = 0.14503774;

        /// <summary>
        /// Initializes a new instance of the <see cref="Pressure"/> class.
        /// </summary>
        private Pressure()
        {
            UnitName = "Pressure";
            LowConversionFactor = 0.0F;
            HighConversionFactor = 1.0F;
            SIUnit = "kPa";
            USUnit = "psi";
            LCDSIUnit = SIUnit;
            LCDUSUnit = USUnit;
            // The four-decimal pattern means both ToSI and ToUS round to 4 places.
            this.DisplayPattern = "###.####";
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
                    _shared = new Pressure();
                }
                return _shared;
            }
        }

        /// <summary>
        /// Convert to SI unit.
        /// </summary>
        /// <param name="inputValue">The input value.</param>
        /// <param name="isRoundValue">if set to <c>true</c> [is round value].</param>
        /// <returns></returns>
        public override double ToSI(double inputValue, bool isRoundValue = true)
        {
            // -888.888 is passed through unconverted.
            if (inputValue == -888.888)
            {
                return inputValue;
            }

            return base.ToSI(inputValue * psiToKPaConversion, isRoundValue);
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

            // This rounds through base.ToSI. Both base methods round the same way.
            return base.ToSI(inputValue * kPaToPsiConversion, isRoundValue);
        }
    }
}
