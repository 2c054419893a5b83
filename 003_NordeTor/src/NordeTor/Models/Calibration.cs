/*
 * Bindable model for one pH calibration point: its index, temperature and millivolt readings held
 * as display strings, the buffer pH, the point's solution type and status, and whether the user
 * may step back. Every property except CalIndex raises change notifications through SetProperty,
 * so only CalIndex changes go unseen by bindings.
 */
using LorraVex.Common;
using LorraVex.Devices.Calibration.pH;

namespace NordeTor.UI.Models;

public class Calibration : ObservableObject
{
    public int CalIndex { get; set; }

    private string _tempC;
    public string TempC
    {
        get => _tempC;
        set => SetProperty(ref _tempC, value);
    }

    private string _mv;
    public string mV
    {
        get => _mv;
        set => SetProperty(ref _mv, value);
    }
    private double _bufferPH;
    public double BufferPH
    {
        get => _bufferPH;
        set => SetProperty(ref _bufferPH, value);
    }

    private pHSolution _calPointType;

    public pHSolution CalPointType
    {
        get => _calPointType;
        set => SetProperty(ref _calPointType, value);

    }
    private CalibrationPointStatus _calPointStatus;

    public CalibrationPointStatus CalPointStatus
    {
        get => _calPointStatus;
        set => SetProperty(ref _calPointStatus, value);
    }

    private bool _canGoBack;
    public bool CanGoBack
    {
        get => _canGoBack;
        set => SetProperty(ref _canGoBack, value);
    }
}
