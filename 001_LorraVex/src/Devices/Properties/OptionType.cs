namespace LorraVex.Devices.Properties;

/// <summary>
/// Specifies the option type.
/// </summary>
public enum OptionType
{
    /// <summary>
    /// Any value equal to or greater than zero.
    /// </summary>
    Range,

    /// <summary>
    /// A discrete set of possible values and strings.
    /// For example, pulse duration in milliseconds [300, 500, 1000] for strings ["300 ms", "500 ms", "1 second"].
    /// </summary>
    MultipleChoices,

    /// <summary>
    /// A single acceptable value.
    /// </summary>
    Primitive
}
