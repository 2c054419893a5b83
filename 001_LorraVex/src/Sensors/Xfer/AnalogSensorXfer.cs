/*
 * Converts between raw readings on a 0–65535 scale and real values for analog sensors picked by a
 * short SID. Each constructor and UpdateSensor run SetupSensor, which derives the sensor type and
 * unit, the transfer type, the real and raw bounds and then the forward and reverse coefficients,
 * all held in instance fields. DataRawToReal and DataRealToRaw dispatch on the transfer type to a
 * linear polynomial, a thermistor curve or a packed light formula. Because every conversion reads
 * those fields, UpdateSensor swaps out the whole state that later conversions use.
 */
using LightInject; //dependency injection container
using LorraVex;
using LorraVex.Logs;
using LorraVex.Sensors;
using LorraVex.Sensors.Xfers;
using LorraVex.Utilities;
using System;
using System.Linq;

namespace LorraVex.Sensors.Xfer {
    public class AnalogSensorXFer : BaseXfer {
        /// <summary>
        /// Selects the sensor type, the transfer type, the spec row used for bounds and the
        /// fixed-coefficient branches.
        /// </summary>
        private short _SID;
        /// <summary>
        /// Index into the SensorRanges of the spec matched by _SID.
        /// </summary>
        private int _selectedRangeIndex;
        /// <summary>
        /// Pipe-separated custom scaling as unit|customLow|customHigh|scaledLow|scaledHigh; it is
        /// parsed only by SetupSensor.
        /// </summary>
        private string _paramString;
        private readonly ILogger _logger;
        /// <summary>
        /// When set, its scaled values replace the spec's real bounds and its custom values shift
        /// the raw bounds.
        /// </summary>
        private CustomScalingParam _customScalingParam;
        private SensorType _sensorType;
        /// <summary>
        /// Coefficients ordered by power, so real = c[0] + c[1]·raw + c[2]·raw² and so on;
        /// _reverseCoeff has the same layout for real to raw.
        /// </summary>
        private double[] _forwardCoeff;
        private double[] _reverseCoeff;
        private IUnit _unit;
        private TransferType _tranferType;

        /// <summary>
        /// Default raw span used when no custom scaling applies.
        /// </summary>
        private const double SENSOR_RAW_LOW = 0;
        private const double SENSOR_RAW_HIGH = 65535;
        private double _sensorRealHigh;
        private double _sensorRealLow;
        private double _sensorRawHigh;
        private double _sensorRawLow;
        /// <summary>
        /// Both Calculat methods write _slope and _intercept, and the reverse one runs second, so
        /// after SetupSensor they hold the reverse pair.
        /// </summary>
        private double _slope;
        private double _intercept;

        /// <summary>
        /// Returns the field's array itself, so a caller that changes its elements changes later
        /// conversions.
        /// </summary>
        public double[] ForwardCoeffients { get { return _forwardCoeff; } }
        public double[] ReverseCoeffients { get { return _reverseCoeff; } }
        public TransferType TransferType { get { return _tranferType; } }

        
        //Constructors    
        
        public AnalogSensorXFer(short sid, int selectedRangeIndex = 0,
            string paramString = null) {
            this._SID = sid;
            this._selectedRangeIndex = selectedRangeIndex;
            this._paramString = paramString;
            // The logger is assigned before SetupSensor because SetupSensor writes debug lines
            // through it.
            this._logger = NorsaFen.Current.Logger;
            SetupSensor();
        }

        /// <summary>
        /// Takes a ready CustomScalingParam; _paramString stays null, so SetupSensor keeps this
        /// object as it is.
        /// </summary>
        public AnalogSensorXFer(short sid, int selectedRangeIndex = 0, CustomScalingParam customScalingParam = null) {
            this._SID = sid;
            this._selectedRangeIndex = selectedRangeIndex;
            this._customScalingParam = customScalingParam;
            this._logger = NorsaFen.Current.Logger;
            SetupSensor();
        }

        public void UpdateSensor(short sid, int selectedRangeIndex = 0, string paramString = null) {
            this._SID = sid;
            this._selectedRangeIndex = selectedRangeIndex;
            // Clears any earlier custom scaling so that only the new paramString can supply one.
            this._customScalingParam = null;
            this._paramString = paramString;
            SetupSensor();
        }

        
        //SetSateParams methods

        private void SetupSensor() {
            // Type must come first: AssociateUnits switches on _sensorType.
            AssociateType();
            AssociateUnits();            

            // For these three SIDs only type and unit are set; the transfer type, bounds and
            // coefficients keep their previous values after UpdateSensor, or stay unset on a new
            // instance.
            if (_SID == 0xff || _SID == 0xfD || _SID == 0xfe) {
                //do nothing.
                return;
            }

            //Load custom scaling info outside of control updating SetStateParams
            if (!string.IsNullOrEmpty(_paramString)) {
                var parts = this._paramString.Split('|');
                // Only exactly five fields are accepted; for example "U|4|20|0|100" gives custom
                // 4..20 and scaled 0..100, while any other count leaves the spec's bounds in use.
                if (parts.Count() == 5) {
                    this._customScalingParam = new CustomScalingParam {
                        Unit = parts[0],
                        UserCustomRealLow = UtilityMethods.GetCorrectDoubleValueForString(parts[1]),
                        UserCustomRealHigh = UtilityMethods.GetCorrectDoubleValueForString(parts[2]),
                        UserScaledRealLow = UtilityMethods.GetCorrectDoubleValueForString(parts[3]),
                        UserScaledRealHigh = UtilityMethods.GetCorrectDoubleValueForString(parts[4]),
                    };
                }
            }
            // Transfer type is settled first because the coefficient methods return a single zero
            // unless it is Polynomial, and the bounds must be set before the coefficients are
            // computed from them.
            EvaluateTransferType();
            EvaluateRealHigh();
            EvaluateRealLow();
            EvaluateRawHigh();
            EvaluateRawLow();

            switch (_SID) {
                case 0xde: //8.5mm Dynamic Pressure Sensor
                    // These three SIDs get fixed quadratic arrays (constant, linear, square) that
                    // ForwardCoeffients exposes; _reverseCoeff is not assigned here, and
                    // DataRawToReal evaluates these SIDs through the Px methods.
                    _forwardCoeff = new double[] { -143.74000549316400, 4.01007104665041E-03, 1.29239507984380E-09 };
                    break;
                case 0xdf: //8.5mm Dynamic Pressure Sensor
                    _forwardCoeff = new double[] { -4914.7998046875, 2.37060353159904E-01, -2.77848198493302E-06 };
                    break;
                case 0xe0: //8.5mm Dynamic Pressure Sensor
                    _forwardCoeff = new double[] { 150.839996337891, -0.00669069960713386, 7.43232675404215E-08 };
                    break;
                default:
                    // Every other SID gets the linear pair built from the bounds just evaluated.
                    _forwardCoeff = CalculatForwardCoefficients();
                    _reverseCoeff = CalculatReverseCoefficients();
                    break;
            }
            _logger.Debug($"DynamicSensor.SetupSensor: Associated Type = {_sensorType}, Units = {_unit} "
                 + $"scaledHigh = {_sensorRealHigh}, scaledLow = {_sensorRealLow} rawHigh = {_sensorRawHigh}, rawLow = {_sensorRawLow}");
        }

       

        /// <summary>
        /// 0x30 maps to Light and 0x90, 0x95 and 0x96 map to TempCurve; any other SID, unknown ones
        /// included, is treated as Polynomial.
        /// </summary>
        private void EvaluateTransferType() {
            switch (this._SID) {
                case 0x30:
                    _tranferType = TransferType.Light;
                    break;
                case 0x90:
                case 0x95:
                case 0x96:
                    _tranferType = TransferType.TempCurve;
                    break;
                default:
                    _tranferType = TransferType.Polynomial;
                    break;
            }
        }

        /// <summary>
        /// SIDs not listed fall to Unknown, which AssociateUnits then turns into Units.Unknown.
        /// </summary>
        private void AssociateType() {
            switch (_SID) {
                case 0x8a:                    
                case 0x8b:
                case 0x8c:
                case 0x8d:
                case 0x8e:  
                    _sensorType = SensorType.ACCurrent;
                    break;
                case 0x82:                    
                case 0x84:
                case 0x85:
                case 0x86:
                    _sensorType = SensorType.Voltage;
                    break;
                case 0x8f: //143
                    _sensorType = SensorType.ACCurrent;
                    break;
                case 0x24: //36
                case 0x2D: //45
                case 0x42: //66
                    _sensorType = SensorType.Humidity;
                    break;
                case 0x30: //48
                    _sensorType = SensorType.Light;
                    break;
                //SensorType.Temperature
                case 0x21: //33
                case 0x22: //34
                case 0x23: //35
                case 0x29: //41
                case 0x2F: //47
                case 0x32: //50
                case 0x36: //54
                case 0x3E: //62
                case 0x90: //144
                case 0x95: //149
                case 0x96: //150
                    _sensorType = SensorType.Temperature;
                    break;
                case 0x98: //152
                case 0x99: //153
                    _sensorType = SensorType.Voltage;
                    break;
                case 0x9b: //155
                case 0x9c: //156
                case 0x9d: //157
                case 0x9e: //158
                case 0xca: //202
                case 0xcb: //203
                case 0xcc: //204
                case 0xcd: //205
                case 0xce: //206
                case 0xcf: //207
                    _sensorType = SensorType.AirVelocity;
                    break;
                case 0x28: //40 
                case 0xc2: //194
                    _sensorType = SensorType.CO2;
                    break;
                case 0xA1: //161
                case 0xA2: //162
                    _sensorType = SensorType.CompressedAirflow;
                    break;
                case 0xA5: //165
                case 0xA6: //166
                    _sensorType = SensorType.DCCurrent;
                    break;
                case 0xB6: //182
                case 0xB7: //183
                case 0xB8: //184
                    _sensorType = SensorType.DifferentialPressure;
                    break;
                case 0xB0: //176
                case 0xB1: //177
                case 0xB2: //178
                    _sensorType = SensorType.GaugePressure;
                    break;
                case 0xD0: //208
                    _sensorType = SensorType.Power;
                    break;
                case 0xC6: //198
                    _sensorType = SensorType.VolatileOgranicCompound;
                    break;
                case 0xDE:
                    _sensorType = SensorType.PXPressure;
                    break;
                case 0xDF:
                    _sensorType = SensorType.PXFlowRate;
                    break;
                case 0xE0:
                    _sensorType = SensorType.PXRenalResistance;
                    break;
                default:
                    _sensorType = SensorType.Unknown;
                    break;
            }
        }

        private void AssociateUnits() {
            switch (this._sensorType) {
                case SensorType.Temperature:
                    _unit = LorraVex.Utilities.Units.Temperature;
                    break;
                case SensorType.Humidity:
                    _unit = LorraVex.Utilities.Units.Humidity;
                    break;
                case SensorType.Pressure:
                case SensorType.BarometricPressure:
                case SensorType.AbsolutePressure:
                    _unit = LorraVex.Utilities.Units.Pressure;
                    break;
                case SensorType.CO2:
                    _unit = LorraVex.Utilities.Units.CO2;
                    break;
                case SensorType.Light:
                    _unit = LorraVex.Utilities.Units.Light;
                    break;
                case SensorType.DCCurrent:
                    _unit = LorraVex.Utilities.Units.DCCurrent;
                    break;
                case SensorType.ACCurrent:
                    _unit = LorraVex.Utilities.Units.ACCurrent;
                    break;
                case SensorType.Voltage:
                    _unit = LorraVex.Utilities.Units.Voltage;
                    break;
                case SensorType.AirVelocity:
                    _unit = LorraVex.Utilities.Units.AirVelocity;
                    break;
                case SensorType.CompressedAirflow:
                    _unit = LorraVex.Utilities.Units.CompressedAirflow;
                    break;
                case SensorType.DifferentialPressure:
                    _unit = LorraVex.Utilities.Units.DifferentialPressure;
                    break;
                case SensorType.GaugePressure:
                    _unit = LorraVex.Utilities.Units.GaugePressure;
                    break;
                case SensorType.Power:
                    _unit = LorraVex.Utilities.Units.Power;
                    break;
                case SensorType.VolatileOgranicCompound:
                    _unit = LorraVex.Utilities.Units.VolatileOrganicCompound;
                    break;
                case SensorType.PXPressure:
                    _unit = LorraVex.Utilities.Units.PXPressure;
                    break;
                case SensorType.PXFlowRate:
                    _unit = LorraVex.Utilities.Units.PXFlowRate;
                    break;
                case SensorType.PXRenalResistance:
                    _unit = LorraVex.Utilities.Units.PXRenalResistance;
                    break;
                default:
                    _unit = LorraVex.Utilities.Units.Unknown;
                    break;
            }
        }

        /// <summary>
        /// Enumerable.First throws InvalidOperationException when no spec carries _SID, and
        /// _selectedRangeIndex must be a valid index into that spec's SensorRanges. Each Evaluate
        /// method that needs the spec repeats the lookup.
        /// </summary>
        private ISensorRangeSpec GetSensorRangeBySID() {
            //lookup the sensor spec
            var ss = SensorSpec.SensorSpecs.First(s => s.SID == _SID);
            //take the preselected index
            var sr = ss.SensorRanges[_selectedRangeIndex];
            
            return sr;
        }

        /// <summary>
        /// Custom scaling wins outright; otherwise the spec range's RealHigh is used.
        /// </summary>
        private void EvaluateRealHigh() {
            if (_customScalingParam != null) {
                _sensorRealHigh = _customScalingParam.UserScaledRealHigh;
            } else {
                var sr = GetSensorRangeBySID();
                _sensorRealHigh = sr.RealHigh;
            }            
        }

        private void EvaluateRealLow() {
            if (_customScalingParam != null) {
                _sensorRealLow = _customScalingParam.UserScaledRealLow;
            } else { 
                var sr = GetSensorRangeBySID();
                _sensorRealLow = sr.RealLow;
            }                    
        }

        private void EvaluateRawLow() {
            // The raw low moves only when the scaled low is a number; it is computed from the
            // custom low rather than the scaled one.
            if (_customScalingParam != null && !double.IsNaN(_customScalingParam.UserScaledRealLow)) {
                var sr = GetSensorRangeBySID();
                var fullRaw = SENSOR_RAW_HIGH;
                _sensorRawLow = 0 + _customScalingParam.UserCustomRealLow * fullRaw / sr.AlarmHigh;
            } else {
                _sensorRawLow = SENSOR_RAW_LOW;
            }
        }

        private void EvaluateRawHigh() {
            if (_customScalingParam != null && !double.IsNaN(_customScalingParam.UserScaledRealHigh)) {
                var sr = GetSensorRangeBySID();
                var fullRaw = SENSOR_RAW_HIGH;
                _sensorRawHigh = 0 + _customScalingParam.UserCustomRealHigh * fullRaw / sr.AlarmHigh;
            } else {
                _sensorRawHigh = SENSOR_RAW_HIGH;
            }
        }

        /// <summary>
        /// Builds the straight line through (rawLow, realLow) and (rawHigh, realHigh). For example,
        /// with raw 0..65535 and real −40..100, the slope is 140/65535 ≈ 0.002136 and the intercept
        /// is −40, so a raw reading of 32768 gives about 30.
        /// </summary>
        public double[] CalculatForwardCoefficients() {
            if (_tranferType != TransferType.Polynomial)
                return new double[1];
            // Equal raw bounds give a division by zero, which in double arithmetic yields infinity
            // or NaN rather than an exception.
            this._slope = (_sensorRealHigh - _sensorRealLow) / (_sensorRawHigh - _sensorRawLow);
            this._intercept = _sensorRealLow - _slope * _sensorRawLow;
            _logger.Debug($"DynamicSensor.CalculateForwardCoefficients: HighReal : {_sensorRealHigh}, LowReal : {_sensorRealLow}, " + 
                $"HighRaw : {_sensorRawHigh}, LowRaw : {_sensorRawLow}, Intercept : {_intercept}, Slope : {_slope}");
            return new double[] { _intercept, _slope };
        }


        /// <summary>
        /// Inverts the same line, giving raw = intercept + slope·real. With real −40..100 this is a
        /// slope of 65535/140 ≈ 468.1 and an intercept of 18725, so a real value of 30 maps back to
        /// about 32768.
        /// </summary>
        public double[] CalculatReverseCoefficients() {
            //Get Raw from real - applying custom scaling
            if (_tranferType != TransferType.Polynomial)
                return new double[1];
            this._slope = (_sensorRawHigh - _sensorRawLow) / (_sensorRealHigh - _sensorRealLow);
            this._intercept = _sensorRawLow - _sensorRealLow * _slope;
            return new double[] { _intercept, _slope };
        }     
       

        /// <summary>
        /// The three Px SIDs use their dedicated quadratics; any other SID evaluates _forwardCoeff
        /// as a power series in the raw value.
        /// </summary>
        private double PolynomialXfer(int rawValue) {            
            double realValue = 0;
            switch (_SID) {
                case 0xde:
                    realValue = PxPressurePolynomialXfer(rawValue);
                    break;
                case 0xdf:
                    realValue = PxFlowRatePolynomialXfer(rawValue);
                    break;
                case 0xe0:
                    realValue = PxRenalResistancePolynomialXfer(rawValue);
                    break;
                default:
                    var exponent = 0;
                    foreach (var c in _forwardCoeff) {
                        // Zero terms are skipped, so the single-zero array of a non-polynomial
                        // transfer yields 0.
                        if (c != 0)
                            realValue += c * Math.Pow(rawValue, exponent);
                        exponent++;
                    }
                    break;
            }  
            return realValue;
        }
        
        /// <summary>
        /// Thermistor curve: the raw reading gives a resistance against a fixed 10 kΩ divider, and
        /// 1/(a + b·lnR + c·(lnR)³) in the Steinhart–Hart form gives kelvin, which is then shifted
        /// to Celsius.
        /// </summary>
        private double TempCurveXfer(int rawValue) {
            var a = 1.02618067755298E-03;
            var b = 2.39666246466716E-04;
            var c = 1.54558443560888E-07;
            var tKelvin = 273.16;
            var rFixed = 1.0e+04;
            var fullRaw = Math.Pow(2,16) - 1;            
            // Adding 0.5 takes the middle of the raw count's step.
            double rv = rawValue + 0.5;

            // For example, raw 32767 gives rv 32767.5 and R = 10000, so lnR ≈ 9.2103, the
            // denominator is about 3.3543e-3, and the result is about 298.12 − 273.16 ≈ 24.96. A
            // raw value of 65535 or more makes R negative, and Math.Log then returns NaN.
            rv = rv / (fullRaw - rv) * rFixed;
            var logRv = Math.Log(rv);
            var realValue = 1 / (a + (b * logRv)
                + (c * Math.Pow(logRv, 3)))
                - tKelvin;
            return realValue;
        }

        /// <summary>
        /// The top 4 bits of the low 16 are a power-of-two exponent and the low 12 bits are a
        /// mantissa; higher bits are masked away. For example, 0x2100 gives m = 2 and mantissa 256,
        /// so 0.01·4·256 = 10.24.
        /// </summary>
        private double LightXfer(int rawSensorValue) {
            double m = (0xF000 & rawSensorValue) >> 12;
            double brightnessValue = 0x0FFF & rawSensorValue;
            double realValue = 0.01 * Math.Pow(2, m) * brightnessValue;
            return realValue;
        }

        /// <summary>
        /// Evaluates _reverseCoeff as a power series in the real value, then truncates.
        /// </summary>
        private int PolynomialReverseXfer(double realValue) {
            var coeffs = _reverseCoeff;
            double rawValue = 0;

            var exponent = 0;

            // The three Px SIDs never get reverse coefficients in SetupSensor, so they return 0
            // here.
            if (_reverseCoeff == null) {
                if (_SID == 0xde || _SID == 0xdf || _SID == 0xe0) {
                    return (int)rawValue;
                }
            }

            foreach (var c in coeffs) {
                if (c != 0)
                    rawValue += c * Math.Pow(realValue, exponent);
                exponent++;
            }
            // The cast truncates toward zero, so 32767.9 becomes 32767.
            return (int)rawValue;
        }
        
        /// <summary>
        /// Inverts TempCurveXfer by solving c·x³ + b·x + (a − 1/T) = 0 for x = lnR with Cardano's
        /// formula.
        /// </summary>
        private int TempCurveReverseXfer(double realValue) {
            var A = 1.02618067755298E-03;
            var B = 2.39666246466716E-04;
            var C = 1.54558443560888E-07;
            var tKelvin = 273.16;
            var rFixed = 1.0e+04;
            var fullRaw = Math.Pow(2, 16) - 1;

            var realK = realValue + tKelvin;
            // This is half of (A − 1/T)/C, the constant term of the monic cubic.
            var a = (A - 1 / realK) / (2 * C);
            var b = B / (3 * C);
            // This is (p/3)³, where p = B/C; B and C are positive, so the square root on the next
            // line is at least |a| and both cube roots take non-negative arguments.
            b = Math.Pow(b, 3);
            var aSquared = Math.Pow(a, 2);
            var bPlusaSq = Math.Pow(b + aSquared, 0.5);
            b = Math.Pow(bPlusaSq - a, 1.0 / 3.0);
            aSquared = Math.Pow(bPlusaSq + a, 1.0 / 3.0);
            // x = ∛(s − q/2) − ∛(s + q/2), and exp(x) is the resistance.
            var bestimate = Math.Exp(b - aSquared);
            // Reverses the divider: rv = fullRaw·R/(rFixed + R).
            var fRaw = fullRaw * bestimate / (rFixed + bestimate);
            // Removes the 0.5 that TempCurveXfer adds, then truncates on the cast.
            var rawValue = fRaw - 0.5;
            return (int)rawValue;
        }
        
        
        /// <summary>
        /// Scales the raw value by a fixed factor, then applies a quadratic; the flow and
        /// resistance methods below differ only in their coefficients.
        /// </summary>
        private double PxPressurePolynomialXfer(double rawValue) {
            var c2 = 0.8881;
            var c1 = 105.12;
            var c0 = -143.74;

            var fFxPa = 3.8148E-05;
            var raw = rawValue * fFxPa;
            var realValue = c2 * Math.Pow(raw, 2) +
                            c1 * raw + c0;
            return realValue;
        }

        private double PxFlowRatePolynomialXfer(double rawValue) {
            var c2 =-1909.3;
            var c1 = 6214.3;
            var c0 = -4914.8;
            var fFxPa = 3.8148E-05;
            var raw = rawValue * fFxPa;
            var realValue = c2 * Math.Pow(raw, 2) +
                            c1 * raw + c0;
            return realValue;
        }

        private double PxRenalResistancePolynomialXfer(double rawValue) {
            var c2 = 51.073;
            var c1 = -175.39;
            var c0 = 150.84;
            var fFxPa = 3.8148E-05;
            var raw = rawValue * fFxPa;
            var realValue = c2 * Math.Pow(raw, 2) +
                            c1 * raw + c0;
            return realValue;
        }

        public override double AdvRawToReal(int raw, params object[] arguments) {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Transfer types other than the three handled fall to the default and return 0.
        /// </summary>
        public override double DataRawToReal(int raw, params object[] arguments) {
            double realValue = 0;
            switch (_tranferType) {
                case TransferType.Polynomial:
                    realValue = PolynomialXfer(raw);
                    break;
                case TransferType.Light:
                    realValue = LightXfer(raw);
                    break;
                case TransferType.TempCurve:
                    realValue = TempCurveXfer(raw);
                    break;
                default:
                    break;
            }        
            return realValue;
        }
        /// <summary>
        /// Light has no reverse formula, so it returns 0 through the default case.
        /// </summary>
        public override int DataRealToRaw(double real, params object[] arguments) {
            switch (_tranferType) {
                case TransferType.TempCurve:
                    return TempCurveReverseXfer(real);
                case TransferType.Polynomial:
                    return PolynomialReverseXfer(real);
                default:
                    return 0;
            }
        }
        
    }

}
