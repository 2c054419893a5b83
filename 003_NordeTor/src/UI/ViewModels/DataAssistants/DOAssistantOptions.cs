namespace NordeTor.UI.ViewModels.DataAssistants;

/// <summary>
/// Where the salinity the DO assistant corrects for comes from; the value is the index of the
/// choice on screen.
/// </summary>
public enum SalinityInputOption
{
    SalinityValue,
    SpecificConductance
}

/// <summary>
/// How the field calibration points are given; the value is the index of the choice on screen.
/// </summary>
public enum FieldCalibrationChoiceType
{
    Percentage,
    Pressure
}

/// <summary>
/// Where the barometric pressure of a calibration point comes from; named after the label of the
/// choice.
/// </summary>
public enum BaroCalOption
{
    FromEarlierLabel,
    EnteredHereLabel
}
