using LorraVex;

namespace NordeTor.UI.Utilities
{
    /// <summary>
    /// Values of <see cref="Preferences.Units"/>, the unit system values are shown in. They are
    /// the SDK's unit values.
    /// </summary>
    public static class UnitSystem
    {
        public const int US = (int)SDKUnits.US;
        public const int SI = (int)SDKUnits.SI;
    }
}
