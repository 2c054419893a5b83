using LorraVex.Models.RxOffloader;

namespace LorraVex.Utilities;

/// <summary>
/// Holds the analog transfer function codes. The enum values are fixed numeric codes, not a
/// sequence, so each member must keep its assigned number.
/// </summary>
public partial class RxTransferFunctionUtility
{
    #region AnalogTransferFunctions

    /// <summary>
    /// Enum of Analog transfer Functions.
    /// </summary>
    public enum AnalogTransferFunctions
    {
        /// <summary>
        /// Transfer function represents 0-20 mA current.
        /// </summary>
        RAW_CURRENT_0_20 = 224,

        /// <summary>
        /// Transfer function represents 0-20 V Voltage.
        /// </summary>
        RAW_VOLTAGE_0_20 = 5,

        /// <summary>
        /// Transfer function represents 0-2.5 V Voltage.
        /// </summary>
        RAW_VOLTAGE_0_2_5 = 208,

        /// <summary>
        /// Transfer function represents 0-5 V Voltage.
        /// </summary>
        RAW_VOLTAGE_0_5 = 239,

        /// <summary>
        /// Transfer function represents 0-10m V Voltage.
        /// </summary>
        RAW_VOLTAGE_0_10 = 215,

        /// <summary>
        /// This member has no summary; its value 110 stands as given and must not be renumbered.
        /// </summary>
        RAW_VOLTAGE_0_33 = 110
    }
    #endregion
}
