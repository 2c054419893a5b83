using Newtonsoft.Json;

namespace LorraVex.Utilities
{
    /// <summary>
    /// An interface through which unit classes convert values between US and SI units.
    /// </summary>
    public interface IUnit
    {
        string UnitName { get; }

        string SIUnit { get; }

        string USUnit { get; }
        string LCDSIUnit { get; }

		string LCDUSUnit { get; }

		/// <summary>
		/// Rounds by default; pass false to keep full precision when chaining conversions.
		/// </summary>
		double ToUS(double inputValue, bool isRoundValue = true);

        double ToSI(double inputValue, bool isRoundValue = true);

        float LowConversionFactor { get; }

        float HighConversionFactor { get; }

        double FormatReading(double inputValue);

        string DisplayPattern { get; }
    }
}
