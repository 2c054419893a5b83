/*
 * Defines the measurement units as single shared instances derived from Unit. Each class's private
 * constructor sets the unit's name, its SI and US labels, short LCD labels, a display pattern and
 * two conversion factors. Each class's Shared property builds the instance on first read and
 * returns it afterwards. The public Units class holds these instances as IUnit fields, so callers
 * reach the internal classes only through the interface. WaterDepth, WaterDensity,
 * TotalDissolvableSolids, Rainfall and WindSpeed scale the input in their overrides before handing
 * it to the base ToSI or ToUS, while Conductivity's ToUS returns its input untouched.
 */
namespace LorraVex.Utilities
{
  internal class Percentage : Unit
  {
    /// <summary>
    /// Holds the single instance; it stays null until Shared is first read, and every unit class
    /// below keeps one such field of its own.
    /// </summary>
    private static IUnit _shared;
    private Percentage()
    {
      UnitName = "Percentage";
      LowConversionFactor = 0.0f;
      HighConversionFactor = 1f;
      SIUnit = "%";
      USUnit = "%";
      LCDSIUnit = SIUnit;
      LCDUSUnit = USUnit;
      // "###" has no fractional placeholders, whereas the other units here carry two to eight
      // after the point.
      DisplayPattern = "###";
    }

    /// <summary>
    /// The constructor is private, so this getter is the only way to get an instance: the first
    /// read creates it, and every later read returns that same object.
    /// </summary>
    public static IUnit Shared
    {
      get
      {
        if (_shared == null)
        {
          _shared = new Percentage();
        }

        return _shared;
      }
    }
    
  }

  /// <summary>
  /// Backs the Units.Unknown entry: it has no unit symbol in either system and uses a two-decimal
  /// pattern.
  /// </summary>
  internal class Unknown : Unit
  {
    private static IUnit _shared;
    private Unknown()
    {
      UnitName = "Unknown";
      LowConversionFactor = 0.0f;
      HighConversionFactor = 1f;
      SIUnit = "";
      USUnit = "";
      LCDSIUnit = SIUnit;
      LCDUSUnit = USUnit;
      DisplayPattern = "###.##";
    }

    public static IUnit Shared
    {
      get
      {
        if (_shared == null)
        {
          _shared = new Unknown();
        }

        return _shared;
      }
    }
  }

  /// <summary>
  /// Unit for WaterDepth
  /// </summary>
  internal class WaterDepth : Unit
  {
    private static IUnit _shared;
    /// <summary>
    /// 0.3048 is the exact feet-to-metres factor, while meterToFt is a rounded reciprocal, so a
    /// round trip drifts slightly: 1 ft becomes 0.3048 m, and 0.3048 × 3.28084 gives 1.000000032
    /// ft.
    /// </summary>
    private const double ftToMeter = 0.3048;
    private const double meterToFt = 3.28084;

    private WaterDepth()
    {
      UnitName = "WaterDepth";
      LowConversionFactor = 32f;
      HighConversionFactor = 1.8f;
      SIUnit = "m";
      USUnit = "ft";
      DisplayPattern = "###.####";
      // Unlike SIUnit and USUnit, both LCD labels keep a trailing space.
      LCDSIUnit = "m ";
      LCDUSUnit = "ft ";
    }

    public static IUnit Shared
    {
      get
      {
        if (_shared == null)
        {
          _shared = new WaterDepth();
        }

        return _shared;
      }
    }

    /// <summary>
    /// Expects feet and converts to metres before the base method runs, so base.ToSI sees metres:
    /// 10 ft becomes 10 × 0.3048 = 3.048.
    /// </summary>
    public override double ToSI(double inputValue, bool isRoundValue = true)
    {
      // This exact value is handed back unscaled, and the base method never runs for it. The test
      // is exact double equality, so a value that is only near it is converted like any other.
      if (inputValue == -888.888)
      {
        return -888.888;
      }

      // Whether the result is rounded is left entirely to the base method through isRoundValue.
      return base.ToSI(inputValue * ftToMeter, isRoundValue);
    }

    /// <summary>
    /// Expects metres and converts to feet before the base method runs: 2 m becomes 2 × 3.28084 =
    /// 6.56168.
    /// </summary>
    public override double ToUS(double inputValue, bool isRoundValue = true)
    {
      // Same pass-through as in ToSI, so this value comes back unchanged in both directions.
      if (inputValue == -888.888)
      {
        return -888.888;
      }

      return base.ToUS(inputValue * meterToFt, isRoundValue);
    }
  }

  /// <summary>
  /// Unit for WaterDensity
  /// </summary>
  public class WaterDensity : Unit
  {
    /// <summary>
    /// This class is public while the others here are internal, yet Units still exposes it only as
    /// IUnit.
    /// </summary>
    private static IUnit _shared;

    //KgM3 to Ftlb3
    private const double KGM3_TO_FTLB3 = 0.0624279606;
    //Ftlb3 to KgM3
    private const double LBFT3_TO_KGM3 = 16.018463374;

    /// <summary>
    /// The two constants are reciprocals: 16.018463374 × 0.0624279606 comes to about 1, so
    /// converting one way and back returns close to the starting value.
    /// </summary>
    private WaterDensity()
    {
      UnitName = "WaterDensity";
      LowConversionFactor = 32f;
      HighConversionFactor = 1.8f;
      SIUnit = "kg/m³";
      USUnit = "lb/ft³";
      DisplayPattern = "###.####";
      LCDSIUnit = "KGM";
      LCDUSUnit = "LBFT";
    }

    public static IUnit Shared
    {
      get
      {
        if (_shared == null)
        {
          _shared = new WaterDensity();
        }

        return _shared;
      }
    }

    /// <summary>
    /// Takes lb/ft³ and scales it to kg/m³ before base.ToSI: 62.4 × 16.018463374 ≈ 999.552.
    /// </summary>
    public override double ToSI(double inputValue, bool isRoundValue = true)
    {
      return base.ToSI(inputValue * LBFT3_TO_KGM3, isRoundValue);
    }

    /// <summary>
    /// Takes kg/m³ and scales it to lb/ft³ before base.ToUS: 1000 × 0.0624279606 = 62.4279606.
    /// </summary>
    public override double ToUS(double inputValue, bool isRoundValue = true)
    {
      return base.ToUS(inputValue * KGM3_TO_FTLB3, isRoundValue);
    }
  }

  //ConductivityUnit
  internal class Conductivity : Unit
  {
    private static IUnit _shared;
    private Conductivity()
    {
      UnitName = "Conductivity";
      // Both factors are 1 here, while most units in this file use 0 and 1.
      LowConversionFactor = 1f;
      HighConversionFactor = 1f;
      SIUnit = "µS/cm";
      USUnit = "µS/cm";
      DisplayPattern = "###.##";
      LCDSIUnit = "USCM";
      LCDUSUnit = "USCM";
    }

    public static IUnit Shared
    {
      get
      {
        if (_shared == null)
        {
          _shared = new Conductivity();
        }

        return _shared;
      }
    }

    /// <summary>
    /// Returns the input as it is without calling base.ToUS, so isRoundValue has no effect and no
    /// rounding happens. ToSI is not overridden, so it keeps the inherited behaviour.
    /// </summary>
    public override double ToUS(double inputValue, bool isRoundValue = true)
    {
      return inputValue;
    }
  }

  /// <summary>
  /// The name is used exactly as spelled; the unit has the same label in both systems and adds no
  /// conversion of its own.
  /// </summary>
  internal class ApperentDielectricPermittivity : Unit
  {
    private static IUnit _shared;
    private ApperentDielectricPermittivity()
    {
      UnitName = "ApperentDielectricPermittivity";
      LowConversionFactor = 0.0f;
      HighConversionFactor = 1f;
      SIUnit = "Ea";
      USUnit = "Ea";
      LCDSIUnit = SIUnit;
      LCDUSUnit = USUnit;
      DisplayPattern = "###.##";
    }

    public static IUnit Shared
    {
      get
      {
        if (_shared == null)
        {
          _shared = new ApperentDielectricPermittivity();
        }

        return _shared;
      }
    }
  }

  /// <summary>
  /// Shares the "%" label with Percentage but uses a two-decimal pattern where Percentage uses
  /// none.
  /// </summary>
  internal class PercentFieldCapacity : Unit
  {
    private static IUnit _shared;
    private PercentFieldCapacity()
    {
      UnitName = "PercentFieldCapacity";
      LowConversionFactor = 0.0f;
      HighConversionFactor = 1f;
      SIUnit = "%";
      USUnit = "%";
      LCDSIUnit = SIUnit;
      LCDUSUnit = USUnit;
      DisplayPattern = "###.##";
    }

    public static IUnit Shared
    {
      get
      {
        if (_shared == null)
        {
          _shared = new PercentFieldCapacity();
        }

        return _shared;
      }
    }
  }

  /// <summary>
  /// The SI and US labels differ (PSU and ppt), but the class overrides neither conversion, so
  /// switching systems changes only the label plus whatever the inherited methods do.
  /// </summary>
  internal class Salinity : Unit
  {
    private static IUnit _shared;
    private Salinity()
    {
      UnitName = "Salinity";
      LowConversionFactor = 0.0f;
      HighConversionFactor = 1f;
      SIUnit = "PSU";
      USUnit = "ppt";
      LCDSIUnit = SIUnit;
      LCDUSUnit = USUnit;
      DisplayPattern = "###.####";
    }

    public static IUnit Shared
    {
      get
      {
        if (_shared == null)
        {
          _shared = new Salinity();
        }

        return _shared;
      }
    }
  }

  /// <summary>
  /// Uses ppt in both systems and four decimals, so in US mode its label matches Salinity's.
  /// </summary>
  internal class ConductivitySalinity : Unit
  {
    private static IUnit _shared;
    private ConductivitySalinity()
    {
      UnitName = "ConductivitySalinity";
      LowConversionFactor = 0.0f;
      HighConversionFactor = 1f;
      SIUnit = "ppt";
      USUnit = "ppt";
      LCDSIUnit = SIUnit;
      LCDUSUnit = USUnit;
      DisplayPattern = "###.####";
    }

    public static IUnit Shared
    {
      get
      {
        if (_shared == null)
        {
          _shared = new ConductivitySalinity();
        }

        return _shared;
      }
    }
  }


  internal class TotalDissolvableSolids : Unit
  {
    private static IUnit _shared;
    /// <summary>
    /// This factor is a float, so it is widened to double with float precision before each division
    /// or multiplication below.
    /// </summary>
    private readonly float _conversionFactor = 1.001142f;

    private TotalDissolvableSolids()
    {
      UnitName = "TotalDissolvableSolids";
      LowConversionFactor = 0.0f;
      HighConversionFactor = 1f;
      SIUnit = "mg/L";
      USUnit = "ppm";
      LCDSIUnit = SIUnit;
      LCDUSUnit = USUnit;
      DisplayPattern = "###.###";
    }

    /// <summary>
    /// Divides to undo ToUS: 100.1142 becomes 100.1142 / 1.001142 ≈ 100 before base.ToSI.
    /// </summary>
    public override double ToSI(double inputValue, bool isRoundValue = true)
    {
      inputValue = (inputValue / _conversionFactor);
      return base.ToSI(inputValue, isRoundValue);
    }

    /// <summary>
    /// Multiplies by the same factor that ToSI divides by: 100 becomes about 100.1142.
    /// </summary>
    public override double ToUS(double inputValue, bool isRoundValue = true)
    {
      inputValue = (inputValue * _conversionFactor);
      return base.ToUS(inputValue, isRoundValue);
    }


    public static IUnit Shared
    {
      get
      {
        if (_shared == null)
        {
          _shared = new TotalDissolvableSolids();
        }

        return _shared;
      }
    }
  }

  /// <summary>
  /// Same mg/L label in both systems, with three decimals.
  /// </summary>
  internal class DissolvedOxygen : Unit
  {
    private static IUnit _shared;
    private DissolvedOxygen()
    {
      UnitName = "DissolvedOxygen";
      LowConversionFactor = 0.0f;
      HighConversionFactor = 1f;
      SIUnit = "mg/L";
      USUnit = "mg/L";
      LCDSIUnit = SIUnit;
      LCDUSUnit = USUnit;
      DisplayPattern = "###.###";
    }

    public static IUnit Shared
    {
      get
      {
        if (_shared == null)
        {
          _shared = new DissolvedOxygen();
        }

        return _shared;
      }
    }
  }

  /// <summary>
  /// The three PX units use the same label in both systems and have LCD labels shorter than their
  /// display labels.
  /// </summary>
  internal class PXPressure : Unit
  {
    private static IUnit _shared;
    private PXPressure()
    {
      UnitName = "PXPressure";
      LowConversionFactor = 0.0f;
      HighConversionFactor = 1f;
      SIUnit = "mm/Hg";
      USUnit = "mm/Hg";
      LCDSIUnit = "mmh";
      LCDUSUnit = "mmh";
      DisplayPattern = "###.#";
    }

    public static IUnit Shared
    {
      get
      {
        if (_shared == null)
        {
          _shared = new PXPressure();
        }

        return _shared;
      }
    }
  }

  internal class PXFlowRate : Unit
  {
    private static IUnit _shared;
    private PXFlowRate()
    {
      UnitName = "PXFlowRate";
      LowConversionFactor = 0.0f;
      HighConversionFactor = 1f;
      SIUnit = "mL/min";
      USUnit = "mL/min";
      LCDSIUnit = "Flo";
      LCDUSUnit = "Flo";
      DisplayPattern = "###.#";
    }

    public static IUnit Shared
    {
      get
      {
        if (_shared == null)
        {
          _shared = new PXFlowRate();
        }

        return _shared;
      }
    }
  }

  internal class PXRenalResistance : Unit
  {
    private static IUnit _shared;
    private PXRenalResistance()
    {
      UnitName = "PXRenalResistance";
      LowConversionFactor = 0.0f;
      HighConversionFactor = 1f;
      SIUnit = "Pressure/Flow";
      USUnit = "Pressure/Flow";
      LCDSIUnit = "RR";
      LCDUSUnit = "RR";
      DisplayPattern = "###.##";
    }

    public static IUnit Shared
    {
      get
      {
        if (_shared == null)
        {
          _shared = new PXRenalResistance();
        }

        return _shared;
      }
    }
  }

  /// <summary>
  /// UnitName is the long name, while the class and the LCD label use the short form.
  /// </summary>
  internal class PARUnit : Unit
  {
    private static IUnit _shared;
    private PARUnit()
    {
      UnitName = "PhotosyntheticallyActiveRadiation";
      LowConversionFactor = 0.0f;
      HighConversionFactor = 1f;
      SIUnit = "μmol/m²/s";
      USUnit = "μmol/m²/s";
      LCDSIUnit = "PAR";
      LCDUSUnit = "PAR";
      DisplayPattern = "###.#";
    }

    public static IUnit Shared
    {
      get
      {
        if (_shared == null)
        {
          _shared = new PARUnit();
        }

        return _shared;
      }
    }
  }

  internal class AccumulatedPARUnit : Unit
  {
    private static IUnit _shared;
    private AccumulatedPARUnit()
    {
      UnitName = "AccumulatedPAR";
      LowConversionFactor = 0.0f;
      HighConversionFactor = 1f;
      SIUnit = "mol/m²";
      USUnit = "mol/m²";
      LCDSIUnit = "AccPAR";
      LCDUSUnit = "AccPAR";
      DisplayPattern = "###.##";
    }

    public static IUnit Shared
    {
      get
      {
        if (_shared == null)
        {
          _shared = new AccumulatedPARUnit();
        }

        return _shared;
      }
    }
  }

  /// <summary>
  /// UnitName is "VaporPressureDeficit", which differs from the class name.
  /// </summary>
  internal class VaporDeficitUnit : Unit
  {
    private static IUnit _shared;
    private VaporDeficitUnit()
    {
      UnitName = "VaporPressureDeficit";
      LowConversionFactor = 0.0f;
      HighConversionFactor = 1f;
      SIUnit = "kPa";
      USUnit = "kPa";
      LCDSIUnit = "VPD";
      LCDUSUnit = "VPD";
      DisplayPattern = "###.##";
    }

    public static IUnit Shared
    {
      get
      {
        if (_shared == null)
        {
          _shared = new VaporDeficitUnit();
        }

        return _shared;
      }
    }
  }

  /// <summary>
  /// Shares the per-day pattern of DailySolarIntegralUnit, with its own mol/m²/day label and "DLI"
  /// on the LCD.
  /// </summary>
  internal class DailyLightIntegralUnit : Unit
  {
    private static IUnit _shared;
    private DailyLightIntegralUnit()
    {
      UnitName = "DailyLightIntegral";
      LowConversionFactor = 0.0f;
      HighConversionFactor = 1f;
      SIUnit = "mol/m²/day";
      USUnit = "mol/m²/day";
      LCDSIUnit = "DLI";
      LCDUSUnit = "DLI";
      DisplayPattern = "###.##";
    }

    public static IUnit Shared
    {
      get
      {
        if (_shared == null)
        {
          _shared = new DailyLightIntegralUnit();
        }

        return _shared;
      }
    }
  }

  internal class SolarRadiationUnit : Unit
  {
    private static IUnit _shared;
    private SolarRadiationUnit()
    {
      UnitName = "SolarRadiation";
      LowConversionFactor = 0.0f;
      HighConversionFactor = 1f;
      SIUnit = "W/m²";
      USUnit = "W/m²";
      LCDSIUnit = "SR";
      LCDUSUnit = "SR";
      DisplayPattern = "###.##";
    }

    public static IUnit Shared
    {
      get
      {
        if (_shared == null)
        {
          _shared = new SolarRadiationUnit();
        }

        return _shared;
      }
    }
  }

  internal class AccumulatedSRUnit : Unit
  {
    private static IUnit _shared;
    private AccumulatedSRUnit()
    {
      UnitName = "AccumulatedSR";
      LowConversionFactor = 0.0f;
      HighConversionFactor = 1f;
      SIUnit = "MJ/m²";
      USUnit = "MJ/m²";
      LCDSIUnit = "AccSR";
      LCDUSUnit = "AccSR";
      DisplayPattern = "###.##";
    }

    public static IUnit Shared
    {
      get
      {
        if (_shared == null)
        {
          _shared = new AccumulatedSRUnit();
        }

        return _shared;
      }
    }
  }

  internal class DailySolarIntegralUnit : Unit
  {
    private static IUnit _shared;
    private DailySolarIntegralUnit()
    {
      UnitName = "DailySolarIntegral";
      LowConversionFactor = 0.0f;
      HighConversionFactor = 1f;
      SIUnit = "MJ/m²/day";
      USUnit = "MJ/m²/day";
      LCDSIUnit = "DSI";
      LCDUSUnit = "DSI";
      DisplayPattern = "###.##";
    }

    public static IUnit Shared
    {
      get
      {
        if (_shared == null)
        {
          _shared = new DailySolarIntegralUnit();
        }

        return _shared;
      }
    }
  }

  /// <summary>
  /// UnitName here is the symbol "kWh" itself, as it is for AmpHours, ReactiveEnergy, RealEnergy,
  /// Gallon and RawPulse.
  /// </summary>
  internal class Energy : Unit
  {
    private static IUnit _shared;
    private Energy()
    {
      UnitName = "kWh";
      LowConversionFactor = 0.0f;
      HighConversionFactor = 1f;
      SIUnit = "kWh";
      USUnit = "kWh";
      LCDSIUnit = "kWh";
      LCDUSUnit = "kWh";
      DisplayPattern = "###.##";
    }

    public static IUnit Shared
    {
      get
      {
        if (_shared == null)
        {
          _shared = new Energy();
        }

        return _shared;
      }
    }
  }

  internal class AmpHours : Unit
  {
    private static IUnit _shared;
    private AmpHours()
    {
      UnitName = "Ah";
      LowConversionFactor = 0.0f;
      HighConversionFactor = 1f;
      SIUnit = "Ah";
      USUnit = "Ah";
      LCDSIUnit = "Ah";
      LCDUSUnit = "Ah";
      DisplayPattern = "###.##";
    }

    public static IUnit Shared
    {
      get
      {
        if (_shared == null)
        {
          _shared = new AmpHours();
        }

        return _shared;
      }
    }
  }

  /// <summary>
  /// Counts use "#" as name and label, but "CTS" on the LCD.
  /// </summary>
  internal class RawPulse : Unit
  {
    private static IUnit _shared;
    private RawPulse()
    {
      UnitName = "#";
      LowConversionFactor = 0.0f;
      HighConversionFactor = 1f;
      SIUnit = "#";
      USUnit = "#";
      LCDSIUnit = "CTS";
      LCDUSUnit = "CTS";
      DisplayPattern = "###.##";
    }

    public static IUnit Shared
    {
      get
      {
        if (_shared == null)
        {
          _shared = new RawPulse();
        }

        return _shared;
      }
    }
  }

  internal class ReactiveEnergy : Unit
  {
    private static IUnit _shared;
    private ReactiveEnergy()
    {
      UnitName = "VARh";
      LowConversionFactor = 0.0f;
      HighConversionFactor = 1f;
      SIUnit = "VARh";
      USUnit = "VARh";
      LCDSIUnit = "VARh";
      LCDUSUnit = "VARh";
      DisplayPattern = "###.##";
    }

    public static IUnit Shared
    {
      get
      {
        if (_shared == null)
        {
          _shared = new ReactiveEnergy();
        }

        return _shared;
      }
    }
  }

  /// <summary>
  /// UnitName "Wh" is also used by ActiveEnergy, so the two units can't be told apart by name; only
  /// their display patterns differ.
  /// </summary>
  internal class RealEnergy : Unit
  {
    private static IUnit _shared;
    private RealEnergy()
    {
      UnitName = "Wh";
      LowConversionFactor = 0.0f;
      HighConversionFactor = 1f;
      SIUnit = "Wh";
      USUnit = "Wh";
      LCDSIUnit = "Wh";
      LCDUSUnit = "Wh";
      DisplayPattern = "###.##";
    }

    public static IUnit Shared
    {
      get
      {
        if (_shared == null)
        {
          _shared = new RealEnergy();
        }

        return _shared;
      }
    }
  }

  /// <summary>
  /// Gallons are labelled the same in both systems and have no conversion override.
  /// </summary>
  internal class Gallon : Unit
  {
    private static IUnit _shared;
    private Gallon()
    {
      UnitName = "gal";
      LowConversionFactor = 0.0f;
      HighConversionFactor = 1f;
      SIUnit = "gal";
      USUnit = "gal";
      LCDSIUnit = "gal";
      LCDUSUnit = "gal";
      DisplayPattern = "###.##";
    }

    public static IUnit Shared
    {
      get
      {
        if (_shared == null)
        {
          _shared = new Gallon();
        }

        return _shared;
      }
    }
  }

  /// <summary>
  /// Unit for Tilt
  /// </summary>
  internal class Tilt : Unit
  {
    private static IUnit _shared;
    private Tilt()
    {
      UnitName = "Tilt";
      // Both factors are 1, as in Conductivity, and the LCD labels carry a trailing space like
      // WaterDepth's.
      LowConversionFactor = 1f;
      HighConversionFactor = 1f;
      SIUnit = "°";
      USUnit = "°";
      DisplayPattern = "###.##";
      LCDSIUnit = "° ";
      LCDUSUnit = "° ";
    }

    public static IUnit Shared
    {
      get
      {
        if (_shared == null)
        {
          _shared = new Tilt();
        }

        return _shared;
      }
    }
  }

  /// <summary>
  /// Unit for ActivePower
  /// </summary>
  internal class ActivePower : Unit
  {
    private static IUnit _shared;

    private ActivePower()
    {
      // The only UnitName here that contains a space.
      UnitName = "Active Power";
      LowConversionFactor = 0.0f;
      HighConversionFactor = 1f;
      SIUnit = "W";
      USUnit = "W";
      LCDSIUnit = SIUnit;
      LCDUSUnit = USUnit;
      DisplayPattern = "###.##";
    }

    public static IUnit Shared
    {
      get
      {
        if (_shared == null)
        {
          _shared = new ActivePower();
        }

        return _shared;
      }
    }
  }

  //RMSVoltage
  internal class RMSVoltage : Unit
  {
    private static IUnit _shared;

    private RMSVoltage()
    {
      UnitName = "RMSVoltage";
      LowConversionFactor = 0.0f;
      HighConversionFactor = 1f;
      SIUnit = "V";
      USUnit = "V";
      LCDSIUnit = SIUnit;
      LCDUSUnit = USUnit;
      DisplayPattern = "###.##";
    }

    public static IUnit Shared
    {
      get
      {
        if (_shared == null)
        {
          _shared = new RMSVoltage();
        }

        return _shared;
      }
    }
  }

  //RMSCurrent
  internal class RMSCurrent : Unit
  {
    private static IUnit _shared;

    private RMSCurrent()
    {
      UnitName = "RMSCurrent";
      LowConversionFactor = 0.0f;
      HighConversionFactor = 1f;
      SIUnit = "A";
      USUnit = "A";
      LCDSIUnit = SIUnit;
      LCDUSUnit = USUnit;
      // Current is shown with four decimals, while RMSVoltage uses two.
      DisplayPattern = "###.####";
    }

    public static IUnit Shared
    {
      get
      {
        if (_shared == null)
        {
          _shared = new RMSCurrent();
        }

        return _shared;
      }
    }
  }

  //Rainfall
  internal class Rainfall : Unit
  {
    private static IUnit _shared;

    private Rainfall()
    {
      UnitName = "Rainfall";
      LowConversionFactor = 0.0f;
      HighConversionFactor = 1f;
      SIUnit = "mm";
      USUnit = "in";
      LCDSIUnit = SIUnit;
      LCDUSUnit = USUnit;
      DisplayPattern = "###.##";
    }

    public static IUnit Shared
    {
      get
      {
        if (_shared == null)
        {
          _shared = new Rainfall();
        }

        return _shared;
      }
    }

    /// <summary>
    /// Converts millimetres to inches by dividing by 25.4: 50.8 mm becomes 2 in. ToSI is not
    /// overridden, so nothing here multiplies inches back to millimetres.
    /// </summary>
    public override double ToUS(double inputValue, bool isRoundValue = true)
    {
      double tempValue = inputValue / 25.4;
      return base.ToUS(tempValue, isRoundValue);
    }
  }

  //WindSpeed
  internal class WindSpeed : Unit
  {
    private static IUnit _shared;

    private WindSpeed()
    {
      UnitName = "WindSpeed";
      LowConversionFactor = 0.0f;
      HighConversionFactor = 1f;
      SIUnit = "m/s";
      USUnit = "mph";
      LCDSIUnit = SIUnit;
      LCDUSUnit = USUnit;
      DisplayPattern = "###.##";
    }

    public static IUnit Shared
    {
      get
      {
        if (_shared == null)
        {
          _shared = new WindSpeed();
        }

        return _shared;
      }
    }

    /// <summary>
    /// Converts m/s to mph by dividing by 0.44704, the metres per second in one mph: 4.4704 m/s
    /// becomes 10 mph. ToSI keeps the inherited behaviour.
    /// </summary>
    public override double ToUS(double inputValue, bool isRoundValue = true)
    {
      double tempValue = inputValue / 0.44704;
      return base.ToUS(tempValue, isRoundValue);
    }
  }

  //WindDirection
  internal class WindDirection : Unit
  {
    private static IUnit _shared;

    private WindDirection()
    {
      UnitName = "WindDirection";
      LowConversionFactor = 0.0f;
      HighConversionFactor = 1f;
      // The labels differ between radians and degrees, but the class has no conversion override,
      // so only the label switches here.
      SIUnit = "rad";
      USUnit = "°";
      LCDSIUnit = SIUnit;
      LCDUSUnit = USUnit;
      DisplayPattern = "###.##";
    }

    public static IUnit Shared
    {
      get
      {
        if (_shared == null)
        {
          _shared = new WindDirection();
        }

        return _shared;
      }
    }
  }

  internal class ActiveEnergy : Unit
  {
    private static IUnit _shared;
    private ActiveEnergy()
    {
      UnitName = "Wh";
      LowConversionFactor = 0.0f;
      HighConversionFactor = 1f;
      SIUnit = "Wh";
      USUnit = "Wh";
      LCDSIUnit = "Wh";
      LCDUSUnit = "Wh";
      // Allows eight fractional digits, against two for RealEnergy, which has the same name.
      DisplayPattern = "###.########";
    }

    public static IUnit Shared
    {
      get
      {
        if (_shared == null)
        {
          _shared = new ActiveEnergy();
        }

        return _shared;
      }
    }
  }

  /// <summary>
  /// Helper class for units - WaterDepth, pH, Millivolts and other rarely included but pre-supported
  /// units are organized as static fields here.
  /// For loggers that advertise a unit, that normally uses the SI unit, feel free to build a new unit
  /// and add it to Units class as readonly field to make it accessible to customers. 
  /// </summary>
  public static class Units
  {
    /// <summary>
    /// Values of the app's unit preference, numbered as MeasurementSystem and SDKUnits (US 0,
    /// SI 1). Standard is the US system.
    /// </summary>
    public const int US = (int)LorraVex.Common.MeasurementSystem.US;
    /// <summary>
    /// These are const values, so their numbers are compiled into any code that reads them.
    /// </summary>
    public const int SI = (int)LorraVex.Common.MeasurementSystem.SI;
    /// <summary>
    /// Standard is simply US under another name.
    /// </summary>
    public const int Standard = US;

    /// <summary>
    /// Static field initializers run in textual order when Units is first initialized, and each
    /// reads a class's Shared property. This creates all the instances at that point, so Units.X
    /// and X.Shared are the same object.
    /// </summary>
    public static readonly IUnit Temperature = LorraVex.Utilities.Temperature.Shared;
    public static readonly IUnit Humidity = LorraVex.Utilities.Humidity.Shared;
    public static readonly IUnit Pressure = LorraVex.Utilities.Pressure.Shared;
    public static readonly IUnit CO2 = LorraVex.Utilities.CO2.Shared;
    public static readonly IUnit Light = LorraVex.Utilities.Light.Shared;
    public static readonly IUnit ACCurrent = LorraVex.Utilities.ACCurrent.Shared;
    public static readonly IUnit DCCurrent = LorraVex.Utilities.DCCurrent.Shared;
    public static readonly IUnit Voltage = LorraVex.Utilities.Voltage.Shared;
    public static readonly IUnit AirVelocity = LorraVex.Utilities.AirVelocity.Shared;
    public static readonly IUnit CompressedAirflow = LorraVex.Utilities.CompressedAirflow.Shared;
    public static readonly IUnit DifferentialPressure = LorraVex.Utilities.DifferentialPressure.Shared;
    public static readonly IUnit GaugePressure = LorraVex.Utilities.GaugePressure.Shared;
    public static readonly IUnit Power = LorraVex.Utilities.Power.Shared;
    public static readonly IUnit VolatileOrganicCompound = LorraVex.Utilities.VolatileOrganicCompound.Shared;
    public static readonly IUnit Millivolts = LorraVex.Utilities.Millivolts.Shared;
    public static readonly IUnit pH = LorraVex.Utilities.pH.Shared;
    /// <summary>
    /// The name is qualified in full because, inside Units, a bare WaterDepth would resolve to this
    /// field rather than the class; the same holds for every field named after its class.
    /// </summary>
    public static readonly IUnit WaterDepth = LorraVex.Utilities.WaterDepth.Shared;
    public static readonly IUnit WaterDensity = LorraVex.Utilities.WaterDensity.Shared;
    public static readonly IUnit Conductivity = LorraVex.Utilities.Conductivity.Shared;
    public static readonly IUnit BarometricPressure = LorraVex.Utilities.BarometricPressure.Shared;
    public static readonly IUnit VolumetricWaterContent = LorraVex.Utilities.VolumetricWaterContent.Shared;
    public static readonly IUnit ApperentDielectricPermittivity = LorraVex.Utilities.ApperentDielectricPermittivity.Shared;
    public static readonly IUnit PercentFieldCapacity = LorraVex.Utilities.PercentFieldCapacity.Shared;
    public static readonly IUnit Salinity = LorraVex.Utilities.Salinity.Shared;
    public static readonly IUnit ConductivitySalinity = LorraVex.Utilities.ConductivitySalinity.Shared;
    public static readonly IUnit TotalDissolvableSolids = LorraVex.Utilities.TotalDissolvableSolids.Shared;
    public static readonly IUnit DissolvedOxygen = LorraVex.Utilities.DissolvedOxygen.Shared;
    /// <summary>
    /// Field order sets only the order in which instances are built, not their values, since each
    /// Shared creates its own instance on demand.
    /// </summary>
    public static readonly IUnit Percentage = LorraVex.Utilities.Percentage.Shared;
    public static readonly IUnit PXPressure = LorraVex.Utilities.PXPressure.Shared;
    public static readonly IUnit PXFlowRate = LorraVex.Utilities.PXFlowRate.Shared;
    public static readonly IUnit PXRenalResistance = LorraVex.Utilities.PXRenalResistance.Shared;
    public static readonly IUnit PARUnit = LorraVex.Utilities.PARUnit.Shared;
    public static readonly IUnit AccumulatedPARUnit = LorraVex.Utilities.AccumulatedPARUnit.Shared;
    public static readonly IUnit VaporDeficitUnit = LorraVex.Utilities.VaporDeficitUnit.Shared;
    public static readonly IUnit DailyLightIntegralUnit = LorraVex.Utilities.DailyLightIntegralUnit.Shared;
    public static readonly IUnit SolarRadiationUnit = LorraVex.Utilities.SolarRadiationUnit.Shared;
    public static readonly IUnit AccumulatedSRUnit = LorraVex.Utilities.AccumulatedSRUnit.Shared;
    public static readonly IUnit DailySolarIntegralUnit = LorraVex.Utilities.DailySolarIntegralUnit.Shared;
    public static readonly IUnit Energy = LorraVex.Utilities.Energy.Shared;
    public static readonly IUnit RawPulse = LorraVex.Utilities.RawPulse.Shared;
    public static readonly IUnit AmpHours = LorraVex.Utilities.AmpHours.Shared;
    public static readonly IUnit ReactiveEnergy = LorraVex.Utilities.ReactiveEnergy.Shared;
    /// <summary>
    /// RealEnergy and ActiveEnergy are different objects even though both report UnitName "Wh".
    /// </summary>
    public static readonly IUnit RealEnergy = LorraVex.Utilities.RealEnergy.Shared;
    public static readonly IUnit Gallon = LorraVex.Utilities.Gallon.Shared;
    public static readonly IUnit Tilt = LorraVex.Utilities.Tilt.Shared;
    public static readonly IUnit ActivePower = LorraVex.Utilities.ActivePower.Shared;
    public static readonly IUnit ApparentPower = LorraVex.Utilities.ApparentPower.Shared;
    public static readonly IUnit PowerFactor = LorraVex.Utilities.PowerFactor.Shared;
    public static readonly IUnit RMSVoltage = LorraVex.Utilities.RMSVoltage.Shared;
    public static readonly IUnit RMSCurrent = LorraVex.Utilities.RMSCurrent.Shared;
    /// <summary>
    /// Through this field, Rainfall's divide-by-25.4 ToUS becomes what callers get in US mode.
    /// </summary>
    public static readonly IUnit Rainfall = LorraVex.Utilities.Rainfall.Shared;
    public static readonly IUnit WindSpeed = LorraVex.Utilities.WindSpeed.Shared;
    public static readonly IUnit WindDirection = LorraVex.Utilities.WindDirection.Shared;
    public static readonly IUnit ActiveEnergy = LorraVex.Utilities.ActiveEnergy.Shared;
    /// <summary>
    /// Unknown comes last among the fields, and so is the last instance built when Units is
    /// initialized.
    /// </summary>
    public static readonly IUnit Unknown = LorraVex.Utilities.Unknown.Shared;
  }
}
