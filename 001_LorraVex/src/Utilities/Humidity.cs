namespace LorraVex.Utilities
{
    /// <summary>
    /// Humidity unit
    /// </summary>
    /// <seealso cref="LorraVex.Utilities.Unit" />
    class Humidity : Unit
    {
        /// <summary>
        /// shared reference
        /// </summary>
        private static IUnit _shared;

        /// <summary>
        /// Both systems use percent, so conversion only rounds the value.
        /// </summary>
        private Humidity()
        {
            UnitName = "RH";
            LowConversionFactor = 0.0F;
            HighConversionFactor = 1.0F;
            SIUnit = "%";
            USUnit = "%";
            LCDSIUnit = "%RH";
            LCDUSUnit = "%RH";
            this.DisplayPattern = "###.##";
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
                    _shared = new Humidity();
                }
                return _shared;
            }
        }
    }
}
