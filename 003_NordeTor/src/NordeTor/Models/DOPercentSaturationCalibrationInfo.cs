/*
 * Adds bindable state on top of CalibrationInfo: an editing flag, a pressure value with its error
 * text, and a measured reading kept as display text.
 */
using NordeTor.UI.Models;

namespace NordeTor.UI.Models;

public class DOPercentSaturationCalibrationInfo : CalibrationInfo
{
    /// <summary>
    /// Defaults: editing starts on, there is no pressure error text, and the reading shows the
    /// placeholder "--" until set.
    /// </summary>
    private bool _isEditing = true;
    private string _pressureErrorMessage = string.Empty;
    private string _measuredDO = "--";

    #region Properties
    public bool IsEditing
    {
        get => _isEditing;
        set => SetProperty(ref _isEditing, value);
    }

    private float _pressure;

    public float Pressure
    {
        get => _pressure;
        set => SetProperty(ref _pressure, value);
    }

    public string PressureErrorMessage
    {
        get => _pressureErrorMessage;
        set => SetProperty(ref _pressureErrorMessage, value);
    }

    public string MeasuredDO
    {
        get => _measuredDO;
        set => SetProperty(ref _measuredDO, value);
    }
    #endregion Properties
}
