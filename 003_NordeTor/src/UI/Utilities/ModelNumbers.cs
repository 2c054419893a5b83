/*
 * Gathers every device model number the UI compares in one static class. Because the members are
 * const, their values are copied into calling code at compile time, so changing one means
 * rebuilding every caller. They can also be used as case labels in a switch.
 */
using LorraVex.Common;

namespace NordeTor.UI.Utilities
{
    /// <summary>
    /// Model numbers the UI tells devices apart by. Models the SDK has a code for take it from
    /// <see cref="Definitions"/>. The SDK has no code for the others; they get distinct negative
    /// values, which no logger reports, so they never match a connected device.
    /// </summary>
    public static class ModelNumbers
    {
        /// <summary>
        /// An SDK-backed constant is only as distinct as the Definitions code it takes; two names
        /// mapped to one code would compare equal.
        /// </summary>
        public const short HOBO_MX1101 = Definitions.MX1101;
        public const short HOBO_MX1104 = Definitions.MX1104;
        public const short HOBO_MX2202 = Definitions.MX2202;
        /// <summary>
        /// Only the A variant has an SDK code; HOBO_MX2302G and MX2302_Par below have negative
        /// values, so a connected device never matches them by code.
        /// </summary>
        public const short HOBO_MX2302A = Definitions.MX2302A;
        public const short HOBO_MX2306 = Definitions.MX2306;
        /// <summary>
        /// The UI name and the Definitions member differ here. Comparisons use only the value, so
        /// this constant equals Definitions.HOBOWiper wherever it is tested.
        /// </summary>
        public const short HOBO_MX4001 = Definitions.HOBOWiper;
        public const short HOBO_UX90_001 = Definitions.UX90_001;
        public const short HOBO_UX90_006 = Definitions.UX90_006;
        /// <summary>
        /// The _DM suffix exists only in the UI name; the value is Definitions.UX120_018 unchanged.
        /// </summary>
        public const short HOBO_UX120_018_DM = Definitions.UX120_018;

        // These names carry their model number.
        public const short HOBOware_8193 = 8193;
        /// <summary>
        /// Both this value and 8193 are positive literals and are not taken from Definitions.
        /// </summary>
        public const short WaterSense_9222 = 9222;

        /// <summary>
        /// The negative values start at -1 and count down by one with no gaps or repeats through
        /// -60. A new model without an SDK code should take -61 so it stays distinct from every
        /// other entry.
        /// </summary>
        public const short HOBO_MX2302G = -1;
        public const short HOBO_MX2314 = -2;
        public const short HOBO_MX2315 = -3;
        public const short HOBO_MX2317 = -4;
        public const short HOBO_MX2318 = -5;
        public const short HOBO_MX2341 = -6;
        public const short HOBO_MX2342 = -7;
        public const short HOBO_MX2344 = -8;
        public const short HOBO_MX2345 = -9;
        public const short HOBO_MX2346 = -10;
        public const short HOBO_MX2347 = -11;
        public const short HOBO_MX2348 = -12;
        public const short HOBO_MX2508 = -13;
        public const short HOBO_MX2711 = -14;
        public const short HOBO_MX2712 = -15;
        public const short HOBO_MX2743 = -16;
        public const short HOBO_U30_4001 = -17;
        public const short HOBO_U30_4002 = -18;
        public const short HOBO_U30_4003 = -19;
        public const short HOBO_U30_4011 = -20;
        public const short HOBO_U30_4012 = -21;
        public const short HOBO_U30_4031 = -22;
        public const short HOBO_U30_4032 = -23;
        public const short HOBO_U30_4033 = -24;
        public const short HOBO_U30_6CX = -25;
        public const short HOBO_U30_6MX = -26;
        public const short HOBO_U30_6XX = -27;
        public const short HOBO_U30_8CX = -28;
        public const short HOBO_U30_8MX = -29;
        public const short HOBO_U30_8XX = -30;
        public const short HOBO_U30_CEL = -31;
        public const short HOBO_U30_ETH = -32;
        public const short HOBO_U30_GSM = -33;
        public const short HOBO_U30_NRC = -34;
        public const short HOBO_U30_REP = -35;
        public const short HOBO_U30_RSN = -36;
        public const short HOBO_U30_WEA = -37;
        public const short HOBO_U30_WIF = -38;
        public const short HOBO_UA002_08 = -39;
        public const short HOBO_UA002_64 = -40;
        public const short HOBO_UX120_006M = -41;
        public const short HOBO_UX120_006S = -42;
        public const short HOBO_UX120_014M = -43;
        public const short HOBO_UX120_014S = -44;
        public const short HOBO_UX120_034 = -45;
        public const short HOBO_UX121_001M = -46;
        public const short HOBO_UX90_003 = -47;
        /// <summary>
        /// From here on the names drop the HOBO_ prefix, but they continue the same negative
        /// sequence.
        /// </summary>
        public const short RXW_100 = -48;
        public const short ClimateViz_Par = -49;
        public const short ClimateViz_Solar = -50;
        public const short LaunchPad_PAR = -51;
        public const short LaunchPad_Solar = -52;
        public const short MX2302_Par = -53;
        public const short PulseLogger = -54;
        public const short HydraBactsense = -55;
        public const short PARDefender = -56;
        public const short PhotoLinkPAR = -57;
        public const short PhotoLinkSolar = -58;
        public const short SRDefender = -59;
        /// <summary>
        /// -60 is the lowest value in use; a short reaches down to -32768, so the sequence has
        /// plenty of room left.
        /// </summary>
        public const short UwPARTempU26_P501 = -60;
    }
}
