/*
 * Keeps a fixed, in-memory catalogue of sensor descriptions and answers lookups over it. The
 * static constructor fills one shared list of SensorSpec rows, then a small table that maps byte
 * codes to allowed SID sets. BySID and BySensorName scan that list from the front and return the
 * first match or null. GetListOfSupportedSensorsBySID filters the list through the table, or by
 * the rows' flags when the code is not in the table. SIDs repeat across rows, so list order
 * decides which row a SID resolves to. Equality between rows looks only at SID, SensorType and
 * MeasurementType.
 */
using System.Collections.Generic;
using System.Linq;
using LorraVex.Utilities;

namespace LorraVex.Sensors
{
    /// <summary>
    /// Each instance is one catalogue row, and the rows built by the static constructor are shared
    /// through SensorSpecs. Every caller of BySID or BySensorName therefore gets a reference to the
    /// same object, not a copy. Most properties have private setters, so they can only be assigned
    /// inside this class, which here means the object initializers in the table. SensorType and
    /// ProductCode have public setters and SensorRanges has an internal one. A change made through
    /// a returned reference is seen by every later lookup of that row, and a change to SensorType
    /// also changes how Equals treats the row.
    /// </summary>
    public class SensorSpec : ISensorSpec
    {
        /// <summary>
        /// Codes of the external pulse-input entries in the list below: raw pulse (Count, 168),
        /// pulse (State at 1 Hz, 169), TMinol130 water flow (170), real energy (171), reactive
        /// energy (172) and amp hours (173).
        /// </summary>
        public const short aRAW_PULSE = 168;
        /// <summary>
        /// Matches the SID of exactly one row: the unnamed State row with Frequency 1.0 and
        /// Units.Unknown, so BySID(aPULSE) always resolves to it. Like the other codes here it is a
        /// const, so its value is compiled into calling code, and reading it does not run the
        /// static constructor.
        /// </summary>
        public const short aPULSE = 169;
        /// <summary>
        /// The value 170 appears on one row only: SensorType.WaterFlow with Frequency .36667 and
        /// Units.Gallon. That row, like each row for codes 169 to 173, has MeasurementType.State
        /// and no SensorName. It is therefore left out of the fallback list built by
        /// GetListOfSupportedSensorsBySID, and BySensorName cannot find it with any non-empty name.
        /// </summary>
        public const short aTMINOL130 = 170;
        /// <summary>
        /// The value 171 appears on one row only: SensorType.Energy with Units.RealEnergy and
        /// Frequency 50. The same Frequency of 50 is also set on the 172 and 173 rows and on the
        /// DA_COST row, which carries SID 168. Frequency alone therefore does not identify a pulse
        /// row; the SID does.
        /// </summary>
        public const short aREAL_ENERGY = 171;
        /// <summary>
        /// The value 172 appears on one row only: SensorType.ReactiveEnergy with
        /// Units.ReactiveEnergy. Its single range has all four bounds at 0, as on every row from
        /// StateSensor through DA_PulseScaling, so range bounds give these rows no span at all.
        /// </summary>
        public const short aREACTIVE_ENERGY = 172;
        /// <summary>
        /// The value 173 appears on one row only: SensorType.ElectricCharge with Units.AmpHours.
        /// These codes are short so that they compare with SID and pass to BySID without a cast.
        /// GetListOfSupportedSensorsBySID takes a byte instead, so calling it with one of these
        /// constants needs an explicit cast to byte.
        /// </summary>
        public const short aAMP_HOURS = 173;

        /// <summary>
        /// The code a row is looked up by; it is not unique. For example, 34 is shared by
        /// TempSensor22 and TempSensor22_32bit, and 149 by four rows. The value 168 is used by the
        /// raw pulse row and the four DA_ rows. Rows that omit SID keep the default 0, which
        /// ConductivitySalinitySensor and the Unknown placeholder also set explicitly. Values run
        /// from 0 up to 30583, all within the range of short.
        /// </summary>
        public short SID { get; private set; }
        /// <summary>
        /// Has a public setter, unlike most properties here. Equals compares it, so TempSensor26
        /// and TemperatureThermocoupleSensorType, which share SID 38, are unequal because one is
        /// Temperature and the other Thermocouple. Assigning a new SensorType to a shared row
        /// changes that outcome for everyone holding the row.
        /// </summary>
        public SensorType SensorType { get; set; }
        /// <summary>
        /// Set to true only on rows with SIDs 33, 34, 144, 149 and 150, including every row that
        /// carries 149. All other rows either keep false or set it to false explicitly, as the
        /// water-content and thermistor rows do. Nothing in this class reads it.
        /// </summary>
        public bool IsInvertedRange { get; private set; } = false;
        /// <summary>
        /// True only on the four external DC voltage rows (SIDs 130, 132, 133 and 134) and on the
        /// 4-20 mA row (SID 143). All other rows keep the default false.
        /// </summary>
        public bool AllowsCustomScaling { get; private set; } = false;
        /// <summary>
        /// The name that BySensorName matches with ordinal, case-sensitive ==. The rows for SIDs
        /// 168 to 173, 175 and 253 omit it and keep the default. Several names equal the row's
        /// ProductCode, such as T-VER-PXU-L and T-CON-ACT-150. The setter is private and every
        /// value assigned here is a non-null string, so the property is never null, and
        /// BySensorName(null) finds nothing.
        /// </summary>
        public string SensorName { get; private set; } = string.Empty;
        /// <summary>
        /// Null on rows that never set it, for example the battery rows 127, 256 and 264 and
        /// DLISensorSpec. Empty on rows given a zero-length array: 253, 254, 255 and
        /// DewPointSensor60. Otherwise it holds one to seven ranges, seven being on the
        /// differential-pressure rows 182 to 184. Callers must handle both null and empty. The
        /// internal setter lets code in this assembly replace the array, and the array's elements
        /// stay writable.
        /// </summary>
        public ISensorRangeSpec[] SensorRanges { get; internal set; }
        /// <summary>
        /// The fallback branch of GetListOfSupportedSensorsBySID keeps only rows where this is
        /// true. The flag can differ between rows that share a code. For SID 149, "TMCx-HD
        /// (Temperature)" is external, while TempSensor95, TempSensor95_32bit and
        /// SoilTemperatureSensorSpec are not. BySID(149) returns the external row because it is
        /// listed first.
        /// </summary>
        public bool IsExternalSensor { get; private set; } = false;
        /// <summary>
        /// Taken from the shared Units members, and several rows share one. For example,
        /// Units.PARUnit is used by PARSensorSpec, UnderwaterPARSensorSpec, InAirPARSensorSpec and
        /// PhotosyntheticLightSmartSensor. DewPointSensor60 uses Units.Temperature even though its
        /// MeasurementType is DewPoint.
        /// </summary>
        public IUnit Unit { get; private set; }
        /// <summary>
        /// Rows that do not set it keep 2, as StateSensor and the other unnamed pulse rows do. Set
        /// values range from 0 (the rows for SIDs 0, 254 and 255) to 8 (SensorActiveEnergy).
        /// WindDirectionSmartSensor assigns (byte)1, which widens to the int 1.
        /// </summary>
        public int USPrecision { get; private set; } = 2; //value to round for US units in extended logger files
        /// <summary>
        /// Often equal to USPrecision, but not always. The pressure rows 42, 43 and 44 use 4 for US
        /// and 3 for SI. WaterDepthSensor2E uses 4 and 5. The air-velocity rows use 2 or 3 for US
        /// with 4 or 5 for SI, and LightSensor30 uses 1 and 2.
        /// </summary>
        public int SIPrecision { get; private set; } = 2; //value to round for SI units in extended logger files

        /// <summary>
        /// Separate from USPrecision, so the LCD precision and the file precision can differ. The
        /// SD- temperature rows use 3 for files and 2 here. Rows that set only the file precisions
        /// still show 2 here from the default; for example, SensorActiveEnergy has 8 for files and
        /// 2 here.
        /// </summary>
        public int LCDUSPrecision { get; private set; } = 2; //value to round for US units on the logger LCD.
        /// <summary>
        /// Set independently of LCDUSPrecision: LightSensor30 and LightSensor30_Analog use 1 for US
        /// but 0 here. The rows for SIDs 0 and 254 set their file precisions to 0 yet leave this at
        /// the default 2, while the Error row 255 sets it to 0.
        /// </summary>
        public int LCDSIPrecision { get; private set; } = 2; //value to round for SI units on the logger LCD.
        /// <summary>
        /// Has a public setter and is not unique. "MX-DP" is shared by
        /// DifferentialPressureSensor2A, WaterDepthSensor2E and the conductivity rows 227 and 228.
        /// "CX-TEMP-PRB-2" is shared by SIDs 69 and 80, and "MX-TEMP" by TempSensor21 and
        /// DewPointSensor60. Many rows leave it empty, including the battery rows, the PX rows and
        /// the thermocouple and internal thermistor rows with SID 38. No lookup in this class uses
        /// it.
        /// </summary>
        public string ProductCode { get; set; } = string.Empty;
        /// <summary>
        /// Defaults to Unknown; PulseSensor and LeafWetnessSmartSensor never set it, so they stay
        /// Unknown. The value feeds Equals and the fallback filter, which drops rows set to State.
        /// That filter leaves out every pulse row and SensorActiveEnergy, while Unknown rows such
        /// as 0, 253 and 254 pass.
        /// </summary>
        public MeasurementType MeasurementType { get; private set; } = MeasurementType.Unknown;
        /// <summary>
        /// Set only on the pulse rows: 1.0 on SIDs 168 and 169, .36667 on 170 and DA_PulseScaling,
        /// 50 on 171 to 173 and DA_COST, and an explicit 0.0 on 174 and 175. All other rows keep
        /// the default 0, so a 0 here does not by itself mark a row as non-pulse.
        /// </summary>
        public double Frequency { get; private set; }
        /// <summary>
        /// True only on the rows whose ProductCode starts with S-, such as S-BPB and S-RG. The
        /// fallback branch of GetListOfSupportedSensorsBySID drops these rows. Without that test
        /// PulseSensor would pass, since it is external and its MeasurementType stays Unknown
        /// rather than State.
        /// </summary>
        public bool HasRJ45Connector { get; private set; } = false;

        /// <summary>
        /// Two rows are equal when SID, SensorType and MeasurementType all match; name, ranges,
        /// precision and flags are ignored. TempSensor22 and TempSensor22_32bit are equal. So are
        /// AbsolutePressureSensor2B and its _32bit row, even though their ranges are 69 to 145 and
        /// 0 to 850. SoilTemperatureSensorSpec differs from TempSensor95 only through its
        /// SensorType and MeasurementType.
        /// </summary>
        public override bool Equals(object obj)
        {
            // The type pattern fails for null and for any object that is not a SensorSpec,
            // including other ISensorSpec implementations. Those objects compare unequal without
            // any property being read.
            if (!(obj is SensorSpec spec))
                return false;
            // SID is compared as a short and the two enums by value. A SensorType changed through
            // the public setter after construction changes the result.
            return SID == spec.SID &&
                SensorType == spec.SensorType &&
                MeasurementType == spec.MeasurementType;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Scans the shared list in table order and returns the first row whose name matches, or
        /// null when none does, so callers must check for null. The match is ordinal and
        /// case-sensitive, so "tempsensor21" does not find TempSensor21. The first call runs the
        /// static constructor, so the list is built before the scan starts.
        /// </summary>
        public static ISensorSpec BySensorName(string sensorName)
        {
            // FirstOrDefault stops at the first match, so only the earliest row with a given name
            // can be reached this way. The result is the shared instance itself.
            return SensorSpecs.FirstOrDefault(x => x.SensorName == sensorName);
        }

        /// <summary>
        /// Returns the first row with this SID, or null if none. Where SIDs repeat, only the
        /// earliest row can be reached. 43 gives AbsolutePressureSensor2B (69 to 145). 44 gives
        /// BarometricPressureSensor2C_32bit (66 to 107), because it is listed before
        /// BarometricPressureSensor2C. 168 gives the raw pulse Count row rather than a DA_ row. 0
        /// gives ConductivitySalinitySensor, ahead of the Unknown row and the rows that omit SID.
        /// </summary>
        public static ISensorSpec BySID(short sid)
        {
            // Both sides are short, so the comparison is direct. SIDs 266 and 268 return
            // PARSensorSpec and SolarRadiationSensorSpec, not the smart-sensor rows that reuse
            // those codes, because the smart-sensor rows come later in the list.
            return SensorSpecs.FirstOrDefault(c => c.SID == sid);
        }

        /// <summary>
        /// The backing list for every lookup. The static constructor builds it once, but the field
        /// is not readonly, so code in this assembly could replace it or add rows. Any such change
        /// shifts which row BySID and BySensorName return first.
        /// </summary>
        internal static List<ISensorSpec> SensorSpecs;
        /// <summary>
        /// Maps a byte code, stored as an int key, to the SIDs that code allows; only keys 133 and
        /// 143 exist. The arrays hold SIDs written in hex, and each row's SID is widened to int
        /// before being compared with them. For example, 0x8F is 143, the 4-20 mA row.
        /// </summary>
        internal static Dictionary<int, int[]> SupportedSensors;

        /// <summary>
        /// Returns a new list on each call, holding the shared row instances. A code present in
        /// SupportedSensors restricts the result to rows whose SID is in that code's array. Any
        /// other code yields the same flag-filtered set, whatever its value. Because the parameter
        /// is a byte, only codes 0 to 255 can be requested.
        /// </summary>
        internal static List<ISensorSpec> GetListOfSupportedSensorsBySID(byte sid)
        {
            // The byte widens to int for the key lookup. Codes 133 and 143 take the first branch.
            // Codes such as 149, 0 or 255 fall through to the flag filter, even though rows with
            // those SIDs exist.
            if (SupportedSensors.ContainsKey(sid))
            {
                // The result keeps table order rather than array order and includes every row that
                // carries a listed SID. Listed SIDs with no row are left out without notice. For
                // key 143 each of the six SIDs matches one row, giving 4-20 mA, T-CDI-5200-10S,
                // T-CDI-5400-20S, T-VER-971BP, T-VER-8044-100 and T-ION-TVOC. The dictionary is
                // indexed again for each row scanned.
                return SensorSpecs.Where(s => SupportedSensors[sid].Contains(s.SID)).ToList();
            }
            else
            {
                // Keeps rows that are flagged external, are not State and lack the RJ45 flag. That
                // admits the CT, voltage, air-velocity, pressure, TVOC, CABLE-CO2 and PX rows,
                // plus the placeholder rows 0, 253 and 254. It drops every pulse row, internal
                // rows such as TempSensor95, the Error row 255 (not flagged external) and all S-
                // rows.
                return SensorSpecs.Where(s => s.IsExternalSensor && s.MeasurementType != MeasurementType.State && s.HasRJ45Connector == false).ToList();
            }
        }

        /// <summary>
        /// A holder for one range of a row: four doubles plus a flag, all with public setters and
        /// no checks. Nothing here keeps low below high or keeps the alarm span inside the real
        /// span. Many rows hold all-zero ranges. The rows 0x7700 to 0x7705 pair an alarm span of 0
        /// to 0 with real spans such as 0 to 130.
        /// </summary>
        internal class SensorRangeSpec : ISensorRangeSpec
        {
            /// <summary>
            /// Equal to RealLow on most rows; no ordering between the two holds across rows.
            /// T-CDI-5200-10S pairs AlarmLow 1 with RealLow -50, and T-VER-971BP pairs -200 with
            /// -300. T-VER-8044-100 is the other way round: AlarmLow -20.79 is slightly below
            /// RealLow -20.785.
            /// </summary>
            public double AlarmLow { get; set; }
            /// <summary>
            /// Matches RealHigh on most rows. The exceptions include 4-20 mA (20.160 against
            /// 20.1613) and T-CON-ACT-150 (150 against 151.209675). On PX-Flow, AlarmHigh 141.7 is
            /// above RealHigh 138.6.
            /// </summary>
            public double AlarmHigh { get; set; }
            /// <summary>
            /// The water-content rows write their bounds as float literals cast to double. The
            /// stored value is therefore the float's nearest value widened to double, not the
            /// decimal shown. For example, (double)-0.1f is about -0.1000000015 and (double)0.8f is
            /// about 0.8000000119.
            /// </summary>
            public double RealLow { get; set; }
            /// <summary>
            /// On the differential-pressure rows 182 to 184, each RealHigh equals its AlarmHigh
            /// times 2.4884. For example, AlarmHigh 0.25 pairs with 0.6221, and AlarmHigh 10 with
            /// 24.884.
            /// </summary>
            public double RealHigh { get; set; }
            /// <summary>
            /// Set to true only on the seven ranges of each of the rows 182 to 184. The
            /// gauge-pressure rows 176 to 178 set it to false explicitly, and every other range
            /// keeps the default false.
            /// </summary>
            public bool IsUSUnits { get; set; }
        }

        /// <summary>
        /// Runs once, before the first instance is created outside this class or the first static
        /// member other than the consts is used. It builds SensorSpecs first, then
        /// SupportedSensors. Creating rows inside it does not run it again. If anything in it
        /// throws, every later use of the type raises a TypeInitializationException.
        /// </summary>
        static SensorSpec()
        {
            // The order of this initializer matters. BySID and BySensorName return the first
            // match, and the supported-sensor lists follow list order. Inserting a row ahead of
            // another with the same SID or name changes which one callers get. Rows that leave out
            // a property take the defaults declared above: SID 0, MeasurementType.Unknown,
            // SensorRanges null and all four precisions 2.
            SensorSpecs = new List<ISensorSpec>
            {
                new SensorSpec
                {
                    // The first row and the only one with SID 33, so BySID(33) returns it. All
                    // four of its precisions are set to 2, the same as the defaults, and it is one
                    // of the rows with IsInvertedRange set to true.
                    SID = 33,
                    SensorType = SensorType.Temperature,
                    SensorName = "TempSensor21",
                    USPrecision = 2,
                    SIPrecision = 2,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec
                        {
                            // The single range of this row. The alarm span is -20 to 70, while the
                            // real span starts slightly lower at -20.02, so the two spans differ
                            // by 0.02 at the low end only.
                            AlarmHigh = 70,
                            AlarmLow = -20,
                            RealHigh = 70,
                            RealLow = -20.02
                        }
                    },
                    ProductCode = "MX-TEMP",
                    MeasurementType = MeasurementType.Temperature,
                    IsInvertedRange = true,
                    Unit = Units.Temperature
                },
                new SensorSpec
                {
                    SID = 36,
                    SensorType = SensorType.Humidity,
                    SensorName = "RHSensor24",
                    USPrecision = 3,
                    SIPrecision = 3,
                    LCDUSPrecision = 3,
                    LCDSIPrecision = 3,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec {AlarmHigh = 100, AlarmLow = 0, RealHigh = 100, RealLow = 0}
                    },
                    ProductCode = "MX-RH",
                    MeasurementType = MeasurementType.RH,
                    Unit = Units.Humidity
                },
                new SensorSpec
                {
                    SID = 40,
                    SensorType = SensorType.CO2,
                    SensorName = "CO2Sensor28",
                    USPrecision = 1,
                    SIPrecision = 1,
                    LCDUSPrecision = 1,
                    LCDSIPrecision = 1,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec {AlarmHigh = 5000, AlarmLow = 0, RealHigh = 5000, RealLow = 0}
                    },
                    ProductCode = "MX-CO2",
                    MeasurementType = MeasurementType.CO2,
                    Unit = Units.CO2
                },
                new SensorSpec
                {
                    SID = 127,
                    SensorType = SensorType.Battery,
                    USPrecision = 2,
                    SIPrecision = 2,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    ProductCode = "",
                    MeasurementType = MeasurementType.Battery,
                    SensorName = "BatterySensorSpec",
                    Unit = Units.Unknown
                },
                new SensorSpec
                {
                    SID= 256,
                    SensorType = SensorType.Battery,
                    USPrecision = 2,
                    SIPrecision = 2,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    ProductCode = "",
                    MeasurementType = MeasurementType.Battery,
                    SensorName = "BatterySensorCTDSpec",
                    Unit = Units.Percentage
                },
                new SensorSpec
                {
                    SID= 264,
                    SensorType = SensorType.Battery,
                    USPrecision = 2,
                    SIPrecision = 2,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    ProductCode = "",
                    MeasurementType = MeasurementType.Battery,
                    SensorName = "BatteryVoltageSensorCTDSpec",
                    Unit = Units.Voltage
                },
                new SensorSpec
                {
                    SID = 266,
                    SensorType = SensorType.PhotosyntheticallyActiveRadiation,
                    USPrecision = 1,
                    SIPrecision = 1,
                    LCDUSPrecision = 1,
                    LCDSIPrecision = 1,
                    ProductCode = "MX-PAR",
                    MeasurementType = MeasurementType.PhotosyntheticallyActiveRadiation,
                    SensorName = "PARSensorSpec",
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmHigh = 3000, AlarmLow = 0, RealHigh = 3000, RealLow = 0}
                    },
                    Unit = Units.PARUnit
                },
                new SensorSpec
                {
                    SID = 270,
                    SensorType = SensorType.AccumulatedPAR,
                    USPrecision = 2,
                    SIPrecision = 2,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    ProductCode = "MX-APAR",
                    MeasurementType = MeasurementType.AccumulatedPAR,
                    SensorName = "AccumulatedPARSensorSpec",
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmHigh = 260, AlarmLow = 0, RealHigh = 260, RealLow = 0}
                    },
                    Unit = Units.AccumulatedPARUnit
                },
                new SensorSpec
                {
                    SID = 267,
                    SensorType = SensorType.DailyLightIntegral,
                    USPrecision = 2,
                    SIPrecision = 2,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    ProductCode = "MX-DLI",
                    MeasurementType = MeasurementType.DailyLightIntegral,
                    SensorName = "DLISensorSpec",
                    Unit = Units.DailyLightIntegralUnit
                },
                new SensorSpec
                {
                    SID = 268,
                    SensorType = SensorType.SolarRadiation,
                    USPrecision = 2,
                    SIPrecision = 2,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    ProductCode = "MX-SOL-RAD",
                    MeasurementType = MeasurementType.SolarRadiation,
                    SensorName = "SolarRadiationSensorSpec",
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmHigh = 1280, AlarmLow = 0, RealHigh = 1280, RealLow = 0}
                    },
                    Unit = Units.SolarRadiationUnit
                },
                new SensorSpec
                {
                    SID = 269,
                    SensorType = SensorType.VaporPressureDeficit,
                    USPrecision = 2,
                    SIPrecision = 2,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    ProductCode = "MX-VPD",
                    MeasurementType = MeasurementType.VaporPressureDeficit,
                    SensorName = "VaporPressureDeficitSensorSpec",
                    Unit = Units.VaporDeficitUnit
                },
                new SensorSpec
                {
                    SID = 271,
                    SensorType = SensorType.DailySolarIntegral,
                    USPrecision = 2,
                    SIPrecision = 2,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    ProductCode = "MX-DLI-SR",
                    MeasurementType = MeasurementType.DailySolarIntegral,
                    SensorName = "DailySolarIntegralSensorSpec",
                    Unit = Units.DailySolarIntegralUnit
                },
                new SensorSpec
                {
                    SID = 272,
                    SensorType = SensorType.AccumulatedSR,
                    USPrecision = 2,
                    SIPrecision = 2,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    ProductCode = "MX-ASR",
                    MeasurementType = MeasurementType.AccumulatedSR,
                    SensorName = "AccumulatedSRSensorSpec",
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmHigh = 111, AlarmLow = 0, RealHigh = 111, RealLow = 0}
                    },
                    Unit = Units.AccumulatedSRUnit
                },
                new SensorSpec
                {
                    SID = 273,
                    SensorType = SensorType.UnderwaterPAR,
                    USPrecision = 1,
                    SIPrecision = 1,
                    LCDUSPrecision = 1,
                    LCDSIPrecision = 1,
                    ProductCode = "MX-UW-PAR",
                    MeasurementType = MeasurementType.UnderwaterPAR,
                    SensorName = "UnderwaterPARSensorSpec",
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmHigh = 3000, AlarmLow = 0, RealHigh = 3000, RealLow = 0}
                    },
                    Unit = Units.PARUnit
                },
                new SensorSpec
                {
                    SID = 30583,
                    SensorType = SensorType.InAirPAR,
                    USPrecision = 1,
                    SIPrecision = 1,
                    LCDUSPrecision = 1,
                    LCDSIPrecision = 1,
                    ProductCode = "MX-IA-PAR",
                    MeasurementType = MeasurementType.InAirPAR,
                    SensorName = "InAirPARSensorSpec",
                    Unit = Units.PARUnit
                },
                new SensorSpec
                {
                    SID = 274,
                    SensorType = SensorType.UnderwaterDLI,
                    USPrecision = 2,
                    SIPrecision = 2,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    ProductCode = "MX-UW-DLI",
                    MeasurementType = MeasurementType.UnderwaterDLI,
                    SensorName = "UnderwaterDLISensorSpec",
                    Unit = Units.DailyLightIntegralUnit
                },
                new SensorSpec
                {
                    SID = 275,
                    SensorType = SensorType.UnderwaterAccumulatedPAR,
                    USPrecision = 2,
                    SIPrecision = 2,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    ProductCode = "MX-UW-APAR",
                    MeasurementType = MeasurementType.UnderwaterAccumulatedPAR,
                    SensorName = "UnderwaterAccumulatedPARSensorSpec",
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmHigh = 260, AlarmLow = 0, RealHigh = 260, RealLow = 0}
                    },
                    Unit = Units.AccumulatedPARUnit
                },
                new SensorSpec
                {
                    SID = 276,
                    SensorType = SensorType.Tilt,
                    USPrecision = 2,
                    SIPrecision = 2,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    ProductCode = "MX-UW-T",
                    MeasurementType = MeasurementType.Tilt,
                    SensorName = "UnderwaterTiltSensorSpec",
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmHigh = 180, AlarmLow = 0, RealHigh = 180, RealLow = 0}
                    },
                    Unit = Units.Tilt
                },
                new SensorSpec
                {
                    SID = 277,
                    SensorType = SensorType.TiltDirection,
                    USPrecision = 2,
                    SIPrecision = 2,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    ProductCode = "MX-UW-TD",
                    MeasurementType = MeasurementType.TiltDirection,
                    SensorName = "UnderwaterTiltDirectionSensorSpec",
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmHigh = 359, AlarmLow = 0, RealHigh = 359, RealLow = 0}
                    },
                    Unit = Units.Tilt
                },
                new SensorSpec
                {
                    SID = 42, SensorName = "DifferentialPressureSensor2A",
                    SensorType = SensorType.DifferentialPressure,
                    USPrecision = 4, SIPrecision = 3,
                    LCDUSPrecision = 4, LCDSIPrecision = 3,
                    SensorRanges = new ISensorRangeSpec[] { new SensorRangeSpec { AlarmHigh = 145, AlarmLow = 69, RealHigh = 145, RealLow = 69 } },
                    ProductCode = "MX-DP", MeasurementType = MeasurementType.DifferentialPressure,
                    Unit = Units.Pressure
                    
                },
                new SensorSpec
                {
                    SID = 43,
                    SensorName = "AbsolutePressureSensor2B",
                    SensorType = SensorType.AbsolutePressure,
                    USPrecision = 4, SIPrecision = 3,
                    LCDUSPrecision = 4, LCDSIPrecision = 3,
                    SensorRanges = new ISensorRangeSpec[] { new SensorRangeSpec { AlarmHigh = 145, AlarmLow = 69, RealHigh = 145, RealLow = 69  } },
                    ProductCode = "MX-AP", MeasurementType = MeasurementType.AbsolutePressure,
                    Unit = Units.Pressure
                },
                new SensorSpec
                {
                    SID = 43,
                    SensorName = "AbsolutePressureSensor2B_32bit",
                    SensorType = SensorType.AbsolutePressure,
                    USPrecision = 4, SIPrecision = 3,
                    LCDUSPrecision = 4, LCDSIPrecision = 3,
                    SensorRanges = new ISensorRangeSpec[] { new SensorRangeSpec { AlarmHigh = 850, AlarmLow = 0, RealHigh = 850, RealLow = 0  } },
                    ProductCode = "MX-AP", MeasurementType = MeasurementType.AbsolutePressure,
                    Unit = Units.Pressure
                },
                new SensorSpec
                {
                    SID = 44, SensorName = "BarometricPressureSensor2C_32bit",
                    SensorType = SensorType.BarometricPressure,
                    USPrecision = 4, SIPrecision = 3,
                    LCDUSPrecision = 4, LCDSIPrecision = 3,
                    SensorRanges = new ISensorRangeSpec[] { new SensorRangeSpec { AlarmHigh = 107, AlarmLow = 66, RealHigh = 107, RealLow = 66 } }, ProductCode = "MX800-BP",
                    MeasurementType = MeasurementType.BarometricPressure, Unit = Units.Pressure
                },
                new SensorSpec
                {
                    SID = 44, SensorName = "BarometricPressureSensor2C",
                    SensorType = SensorType.BarometricPressure,
                    USPrecision = 4, SIPrecision = 3,
                    LCDUSPrecision = 4, LCDSIPrecision = 3,
                    SensorRanges = new ISensorRangeSpec[] { new SensorRangeSpec { AlarmHigh = 145, AlarmLow = 69, RealHigh = 145, RealLow = 69 } }, ProductCode = "MX-BP",
                    MeasurementType = MeasurementType.BarometricPressure, Unit = Units.Pressure
                },
                new SensorSpec
                {
                    SID = 46, SensorName = "WaterDepthSensor2E",
                    SensorType = SensorType.WaterDepth,
                    USPrecision = 4, SIPrecision = 5,
                    LCDUSPrecision = 4, LCDSIPrecision = 5,
                    ProductCode = "MX-DP", MeasurementType = MeasurementType.WaterLevel, Unit = Units.WaterDepth, SensorRanges = new ISensorRangeSpec[] { new SensorRangeSpec { AlarmHigh = 79.5, AlarmLow = 0, RealHigh = 79.5, RealLow = 0 } }
                },
                new SensorSpec
                {
                    SID = 81, SensorName = "ConductivitySensor51",
                    SensorType = SensorType.Conductivity,
                    USPrecision = 4, SIPrecision = 5,
                    LCDUSPrecision = 4, LCDSIPrecision = 5,
                    ProductCode = "MX-EC", MeasurementType = MeasurementType.Conductivity, Unit = Units.Conductivity,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec {AlarmHigh = 100000, AlarmLow = 0, RealHigh = 100000, RealLow = 0},
                        new SensorRangeSpec {AlarmHigh = 20000, AlarmLow = 0, RealHigh = 20000, RealLow = 0}
                    }
                },
                new SensorSpec
                {
                    SID = 228, SensorName = "HighRangeConductivity",
                    SensorType = SensorType.HighRangeConductivity,
                    USPrecision = 1, SIPrecision = 1,
                    LCDUSPrecision = 1, LCDSIPrecision = 1,
                    ProductCode = "MX-DP", MeasurementType = MeasurementType.Conductivity, Unit = Units.Conductivity,
                    SensorRanges = new ISensorRangeSpec[] { new SensorRangeSpec { AlarmHigh = 100000, AlarmLow = 0, RealHigh = 100000, RealLow = 0 } }
                },
                new SensorSpec
                {
                    SID = 227, SensorName = "LowRangeConductivity",
                    SensorType = SensorType.LowRangeConductivity,
                    USPrecision = 1, SIPrecision = 1,
                    LCDUSPrecision = 1, LCDSIPrecision = 1,
                    ProductCode = "MX-DP", MeasurementType = MeasurementType.Conductivity, Unit = Units.Conductivity,
                    SensorRanges = new ISensorRangeSpec[] { new SensorRangeSpec { AlarmHigh = 100000, AlarmLow = 0, RealHigh = 100000, RealLow = 0 } }
                },
                new SensorSpec
                {
                    SID = 257, SensorName = "ElectricalConductivitySensor",
                    SensorType = SensorType.Conductivity,
                    USPrecision = 1, SIPrecision = 1,
                    LCDUSPrecision = 1, LCDSIPrecision = 1,
                    ProductCode = "W-EC", MeasurementType = MeasurementType.Conductivity, Unit = Units.Conductivity,
                    SensorRanges = new ISensorRangeSpec[] { new SensorRangeSpec { AlarmHigh = 100000, AlarmLow = 0, RealHigh = 100000, RealLow = 0 } }
                },
                new SensorSpec
                {
                    SID = 258, SensorName = "SpecificConductivitySensor",
                    SensorType = SensorType.SpecificConductivity,
                    USPrecision = 1, SIPrecision = 1,
                    LCDUSPrecision = 1, LCDSIPrecision = 1,
                    ProductCode = "W-SC", MeasurementType = MeasurementType.SpecificConductivity, Unit = Units.Conductivity,
                    SensorRanges = new ISensorRangeSpec[] { new SensorRangeSpec { AlarmHigh = 100000, AlarmLow = 0, RealHigh = 100000, RealLow = 0 } }
                },
                new SensorSpec
                {
                    SID = 259, SensorName = "PracticalSalinitySensor",
                    SensorType = SensorType.Salinity,
                    USPrecision = 2, SIPrecision = 2,
                    LCDUSPrecision = 2, LCDSIPrecision = 2,
                    ProductCode = "W-SAL", MeasurementType = MeasurementType.Salinity, Unit = Units.Salinity,
                    SensorRanges = new ISensorRangeSpec[] { new SensorRangeSpec { AlarmHigh = 42, AlarmLow = 0, RealHigh = 42, RealLow = 0 } }
                },
                new SensorSpec
                {
                    SID = 0, SensorName = "ConductivitySalinitySensor",
                    SensorType = SensorType.Salinity,
                    USPrecision = 4, SIPrecision = 4,
                    LCDUSPrecision = 2, LCDSIPrecision = 2,
                    ProductCode = "MX-SAL", MeasurementType = MeasurementType.Salinity, Unit = Units.ConductivitySalinity,
                    SensorRanges = new ISensorRangeSpec[] { new SensorRangeSpec { AlarmHigh = 42, AlarmLow = 0, RealHigh = 42, RealLow = 0 } }
                },
                new SensorSpec
                {
                    SID = 260, SensorName = "TotalDissolvableSolidsSensor",
                    SensorType = SensorType.TotalDissolvableSolids,
                    USPrecision = 2, SIPrecision = 2,
                    LCDUSPrecision = 2, LCDSIPrecision = 2,
                    ProductCode = "W-TDS", MeasurementType = MeasurementType.TotalDissolvableSolids, Unit = Units.TotalDissolvableSolids,
                    SensorRanges = new ISensorRangeSpec[] { new SensorRangeSpec { AlarmHigh = 100000, AlarmLow = 0, RealHigh = 100000, RealLow = 0 } }
                },
                new SensorSpec
                {
                    SID = 261, SensorName = "DissolvedOxygenSensor",
                    SensorType = SensorType.DissolvedOxygen,
                    USPrecision = 2, SIPrecision = 2,
                    LCDUSPrecision = 2, LCDSIPrecision = 2,
                    ProductCode = "W-SAL-ADJ-DO", MeasurementType = MeasurementType.DissolvedOxygen, Unit = Units.DissolvedOxygen,
                    SensorRanges = new ISensorRangeSpec[] { new SensorRangeSpec { AlarmHigh = 60, AlarmLow = 0, RealHigh = 60, RealLow = 0 } }
                },
                new SensorSpec
                {
                    SID = 262, SensorName = "PercentSaturationSensor",
                    SensorType = SensorType.PercentSaturation,
                    USPrecision = 2, SIPrecision = 2,
                    LCDUSPrecision = 2, LCDSIPrecision = 2,
                    ProductCode = "W-SAT-PCT", MeasurementType = MeasurementType.PercentSaturation, Unit = Units.PercentFieldCapacity,
                    SensorRanges = new ISensorRangeSpec[] { new SensorRangeSpec { AlarmHigh = 600, AlarmLow = 0, RealHigh = 600, RealLow = 0 } }
                },
                new SensorSpec
                {
                    SID = 263, SensorName = "DOFreshwaterSensor",
                    SensorType = SensorType.DOFreshwater,
                    USPrecision = 2, SIPrecision = 2,
                    LCDUSPrecision = 2, LCDSIPrecision = 2,
                    ProductCode = "W-FR-DO", MeasurementType = MeasurementType.DOFreshwater, Unit = Units.DissolvedOxygen,
                    SensorRanges = new ISensorRangeSpec[] { new SensorRangeSpec { AlarmHigh = 60, AlarmLow = 0, RealHigh = 60, RealLow = 0 } }
                },
                new SensorSpec
                {
                    SID = 34,
                    SensorType = SensorType.Temperature,
                    SensorName = "TempSensor22",
                    USPrecision = 2,
                    SIPrecision = 2,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmHigh = 50, AlarmLow = -20, RealHigh = 50, RealLow = -20}
                    },
                    ProductCode = "MX-WT",
                    MeasurementType = MeasurementType.Temperature,
                    Unit = Units.Temperature,
                    IsInvertedRange = true
                },
                new SensorSpec
                {
                    SID = 34,
                    SensorType = SensorType.Temperature,
                    SensorName = "TempSensor22_32bit",
                    USPrecision = 2,
                    SIPrecision = 2,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmHigh = 50, AlarmLow = -20, RealHigh = 50, RealLow = -20}
                    },
                    ProductCode = "MX-WT",
                    MeasurementType = MeasurementType.Temperature,
                    Unit = Units.Temperature,
                    IsInvertedRange = true
                },
                new SensorSpec
                {
                    SID = 48,
                    SensorType = SensorType.Light,
                    SensorName = "LightSensor30",
                    USPrecision = 1,
                    SIPrecision = 2,
                    LCDUSPrecision = 1,
                    LCDSIPrecision = 0,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmHigh = 130000, AlarmLow = 0, RealHigh = 130000, RealLow = 0}
                    },
                    ProductCode = "MX-AL",
                    MeasurementType = MeasurementType.LightIntensity,
                    Unit = Units.Light
                },
                new SensorSpec
                {
                    SID = 48,
                    SensorType = SensorType.Light,
                    SensorName = "LightSensor30_Analog",
                    USPrecision = 1,
                    SIPrecision = 2,
                    LCDUSPrecision = 1,
                    LCDSIPrecision = 0,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmHigh = 130000, AlarmLow = 0, RealHigh = 130000, RealLow = 0}
                    },
                    ProductCode = "MX-AL",
                    MeasurementType = MeasurementType.LightIntensity,
                    Unit = Units.Light
                },
                new SensorSpec
                {
                    SID = 63,
                    SensorType = SensorType.Millivolt,
                    SensorName = "MVSensor3F",
                    USPrecision = 2,
                    SIPrecision = 2,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmHigh = 350, AlarmLow = -350, RealLow = -350, RealHigh = 350}
                    },
                    ProductCode = "MX-MV",
                    MeasurementType = MeasurementType.Millivolts,
                    Unit = Units.Millivolts
                },
                new SensorSpec
                {
                    SID = 64,
                    SensorType = SensorType.pH,
                    SensorName = "pHSensor40",
                    USPrecision = 2,
                    SIPrecision = 2,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec { AlarmLow = 2, AlarmHigh = 12, RealLow = 2, RealHigh = 12 }
                    },
                    ProductCode = "MX-PH",
                    MeasurementType = MeasurementType.pH,
                    Unit = Units.pH
                },
                new SensorSpec
                {
                    SID = 35,
                    SensorType = SensorType.Temperature,
                    SensorName = "TempSensor23",
                    USPrecision = 2,
                    SIPrecision = 2,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec { AlarmLow = -40, AlarmHigh = 70, RealLow = -40, RealHigh = 70 }
                    },
                    ProductCode = "MX-TEMP-2",
                    MeasurementType = MeasurementType.Temperature,
                    Unit = Units.Temperature
                },
                new SensorSpec
                {
                    SID = 35,
                    SensorType = SensorType.Temperature,
                    SensorName = "TempSensor23_16",
                    USPrecision = 2,
                    SIPrecision = 2,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec { AlarmLow = -40, AlarmHigh = 70, RealLow = -40, RealHigh = 70 },
                        new SensorRangeSpec { AlarmLow = -40, AlarmHigh = 65, RealLow = -40, RealHigh = 65 }
                    },
                    ProductCode = "MX-TEMP-2",
                    MeasurementType = MeasurementType.Temperature,
                    Unit = Units.Temperature
                },
                new SensorSpec
                {
                    SID = 41,
                    SensorType = SensorType.Temperature,
                    SensorName = "TempSensor29",
                    USPrecision = 2,
                    SIPrecision = 2,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec { AlarmLow = -40, AlarmHigh = 100, RealLow = -40, RealHigh = 100 }
                    },
                    ProductCode = "MX-TEMP-3",
                    MeasurementType = MeasurementType.Temperature,
                    Unit = Units.Temperature
                },
                new SensorSpec
                {
                    SID = 50,
                    SensorType = SensorType.Temperature,
                    SensorName = "TempSensor32",
                    USPrecision = 2,
                    SIPrecision = 2,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec { AlarmLow = -20, AlarmHigh = 70, RealLow = -20, RealHigh = 70 }
                    },
                    ProductCode = "MX-TEMP-4",
                    MeasurementType = MeasurementType.Temperature,
                    Unit = Units.Temperature
                },
                new SensorSpec
                {
                    SID = 47,
                    SensorType = SensorType.Temperature,
                    SensorName = "TempSensor2F",
                    USPrecision = 2,
                    SIPrecision = 3,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 3,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec { AlarmLow = -40, AlarmHigh = 70, RealLow = -40, RealHigh = 70 },
                        new SensorRangeSpec { AlarmLow = -40, AlarmHigh = 100, RealLow = -40, RealHigh = 100 }
                    },
                    ProductCode = "MX-TEMP-5",
                    MeasurementType = MeasurementType.Temperature,
                    Unit = Units.Temperature
                },
                new SensorSpec
                {
                    SID = 62,
                    SensorType = SensorType.Temperature,
                    SensorName = "TempSensor3E",
                    USPrecision = 2,
                    SIPrecision = 2,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec { AlarmLow = -2, AlarmHigh = 50, RealLow = -2, RealHigh = 50 }
                    },
                    ProductCode = "MX-TEMP-6",
                    MeasurementType = MeasurementType.Temperature,
                    Unit = Units.Temperature

                },
                new SensorSpec
                {
                    SID = 45,
                    SensorType = SensorType.Humidity,
                    SensorName = "RHSensor2D",
                    USPrecision = 2,
                    SIPrecision = 2,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 100, RealLow = 0, RealHigh = 100}
                    },
                    ProductCode = "MX-RH-1",
                    MeasurementType = MeasurementType.RH,
                    Unit = Units.Humidity
                },
                new SensorSpec
                {
                    SID = 66,
                    SensorType = SensorType.Humidity,
                    SensorName = "RHSensor42",
                    USPrecision = 2,
                    SIPrecision = 2,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 100, RealLow = 0, RealHigh = 100}
                    },
                    ProductCode = "MX-RH-2",
                    MeasurementType = MeasurementType.RH,
                    Unit = Units.Humidity
                },
                new SensorSpec
                {
                    SID = 66,
                    SensorType = SensorType.Humidity,
                    SensorName = "RHSensor42_32bit",
                    USPrecision = 2,
                    SIPrecision = 2,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 100, RealLow = 0, RealHigh = 100}
                    },
                    ProductCode = "MX-RH-2",
                    MeasurementType = MeasurementType.RH,
                    Unit = Units.Humidity
                },
                new SensorSpec
                {
                    SID = 38,
                    SensorType = SensorType.Temperature,
                    USPrecision = 2,
                    SIPrecision = 2,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    SensorName= "TempSensor26",
                    ProductCode = "CX-TEMP-PRB-1",
                    MeasurementType = MeasurementType.Temperature,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec { AlarmLow = -40, AlarmHigh = 100, RealLow = -40, RealHigh = 100 }
                    },
                    Unit = Units.Temperature
                },
                new SensorSpec
                {
                    SID = 37,
                    SensorType = SensorType.Temperature,
                    SensorName = "TempSensor25",
                    USPrecision = 2,
                    SIPrecision = 2,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    ProductCode = "CX-TEMP-AMB-1",
                    MeasurementType = MeasurementType.Temperature,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec { AlarmLow = -30, AlarmHigh = 70, RealLow = -30, RealHigh = 70 }
                    },
                    Unit = Units.Temperature
                },
                new SensorSpec
                {
                    SID = 221, 
                    SensorType = SensorType.Temperature,
                    SensorName= "TempSensorDD",
                    USPrecision = 2,
                    SIPrecision = 2,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    ProductCode = "CX-TEMP-PRB-3",
                    MeasurementType = MeasurementType.Temperature,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec { AlarmLow = -95, AlarmHigh = 50, RealLow = -95, RealHigh = 50 }
                    },
                    Unit = Units.Temperature
                },
                new SensorSpec
                {
                    SID = 39,
                    SensorType = SensorType.Temperature,
                    USPrecision = 2,
                    SIPrecision = 2,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    SensorName= "TempSensor27",
                    ProductCode = "CX-TEMP-1",
                    MeasurementType = MeasurementType.Temperature,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec { AlarmLow = -10, AlarmHigh = 70, RealLow = -10, RealHigh = 70 }
                    },
                    Unit = Units.Temperature
                },
                new SensorSpec
                {
                    SID = 53,
                    SensorType = SensorType.Temperature,
                    USPrecision = 2,
                    SIPrecision = 2,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    SensorName= "TempSensor35",
                    ProductCode = "CX-TEMP-2",
                    MeasurementType = MeasurementType.Temperature,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec { AlarmLow = -30, AlarmHigh = 70, RealLow = -30, RealHigh = 70 }
                    },
                    Unit = Units.Temperature
                },
                new SensorSpec
                {
                    SID = 54,
                    SensorType = SensorType.Temperature,
                    SensorName= "TempSensor36",
                    USPrecision = 2,
                    SIPrecision = 2,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec { AlarmLow = -30, AlarmHigh = 70, RealLow = -30, RealHigh = 70 }
                    },
                    ProductCode = "MX-TEMP-1",
                    MeasurementType = MeasurementType.Temperature,
                    Unit = Units.Temperature
                },
                new SensorSpec
                {
                    SID = 80,
                    SensorType = SensorType.Temperature,
                    USPrecision = 2,
                    SIPrecision = 2,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    SensorName= "TempSensor50",
                    ProductCode = "CX-TEMP-PRB-2",
                    MeasurementType = MeasurementType.Temperature,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec { AlarmLow = -40, AlarmHigh = 100, RealLow = -40, RealHigh = 100 }
                    },
                    Unit = Units.Temperature
                },
                new SensorSpec
                {
                    SID = 69,
                    SensorType = SensorType.Temperature,
                    USPrecision = 2,
                    SIPrecision = 2,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    SensorName= "TempSensor45",
                    ProductCode = "CX-TEMP-PRB-2",
                    MeasurementType = MeasurementType.Temperature,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec { AlarmLow = -30, AlarmHigh = 70, RealLow = -30, RealHigh = 70 }
                    },
                    Unit = Units.Temperature
                },
                new SensorSpec
                {
                    SID = 149,
                    SensorType = SensorType.Temperature,
                    USPrecision = 3,
                    SIPrecision = 3,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = -40, AlarmHigh = 100, RealHigh = 100, RealLow = -40}
                    },
                    ProductCode = "SD-TEMP",
                    MeasurementType = MeasurementType.Temperature,
                    Unit = Units.Temperature,
                    IsExternalSensor = true,
                    SensorName = "TMCx-HD (Temperature)",
                    IsInvertedRange = true
                },
                new SensorSpec
                {
                    SID = 149,
                    SensorType = SensorType.Temperature,
                    USPrecision = 3,
                    SIPrecision = 3,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = -40, AlarmHigh = 100, RealHigh = 100, RealLow = -40}
                    },
                    ProductCode = "SD-TEMP",
                    MeasurementType = MeasurementType.Temperature,
                    Unit = Units.Temperature,
                    IsExternalSensor = false,
                    SensorName = "TempSensor95",
                    IsInvertedRange = true
                },
                new SensorSpec
                {
                    SID = 138,
                    SensorType = SensorType.ACCurrent,
                    USPrecision = 4,
                    SIPrecision = 4,
                    LCDUSPrecision = 4,
                    LCDSIPrecision = 4,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 20, RealLow = 0, RealHigh = 20}
                    },
                    ProductCode = "SD-CT-020",
                    MeasurementType = MeasurementType.AlternatingCurrent,
                    Unit = Units.ACCurrent,
                    SensorName = "20 Amp CT",
                    IsExternalSensor = true
                },
                new SensorSpec
                {
                    SID = 139,
                    SensorType = SensorType.ACCurrent,
                    USPrecision = 4,
                    SIPrecision = 4,
                    LCDUSPrecision = 4,
                    LCDSIPrecision = 4,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 50, RealLow = 0, RealHigh = 50}
                    },
                    ProductCode = "SD-CT-050",
                    MeasurementType = MeasurementType.AlternatingCurrent,
                    Unit = Units.ACCurrent,
                    IsExternalSensor = true,
                    SensorName = "50 Amp CT"
                },
                new SensorSpec
                {
                    SID = 140,
                    SensorType = SensorType.ACCurrent,
                    USPrecision = 3,
                    SIPrecision = 3,
                    LCDUSPrecision = 3,
                    LCDSIPrecision = 3,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 100, RealLow = 0, RealHigh = 100}
                    },
                    ProductCode = "SD-CT-100",
                    MeasurementType = MeasurementType.AlternatingCurrent,
                    Unit = Units.ACCurrent,
                    IsExternalSensor = true,
                    SensorName = "100 Amp CT"
                },
                new SensorSpec
                {
                    SID = 141,
                    SensorType = SensorType.ACCurrent,
                    USPrecision = 3,
                    SIPrecision = 3,
                    LCDUSPrecision = 3,
                    LCDSIPrecision = 3,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 200, RealLow = 0, RealHigh = 200}
                    },
                    ProductCode = "SD-CT-200",
                    MeasurementType = MeasurementType.AlternatingCurrent,
                    Unit = Units.ACCurrent,
                    IsExternalSensor = true,
                    SensorName = "200 Amp CT"
                },
                new SensorSpec
                {
                    SID = 142,
                    SensorType = SensorType.ACCurrent,
                    USPrecision = 3,
                    SIPrecision = 3,
                    LCDUSPrecision = 3,
                    LCDSIPrecision = 3,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 600, RealLow = 0, RealHigh = 600}
                    },
                    ProductCode = "SD-CT-600",
                    MeasurementType = MeasurementType.AlternatingCurrent,
                    Unit = Units.ACCurrent,
                    IsExternalSensor = true,
                    SensorName = "600 Amp CT"
                },
                new SensorSpec
                {
                    SID = 132,
                    AllowsCustomScaling = true,
                    SensorType = SensorType.Voltage,
                    USPrecision = 5,
                    SIPrecision = 5,
                    LCDUSPrecision = 5,
                    LCDSIPrecision = 5,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 2.5, RealLow = 0, RealHigh = 2.5}
                    },
                    ProductCode = "SD-VOLT-2.5",
                    MeasurementType = MeasurementType.Voltage,
                    Unit = Units.Voltage,
                    IsExternalSensor = true,
                    SensorName = "2.5 Volt DC"
                },
                new SensorSpec
                {
                    SID = 133,
                    AllowsCustomScaling = true,
                    SensorType = SensorType.Voltage,
                    USPrecision = 5,
                    SIPrecision = 5,
                    LCDUSPrecision = 5,
                    LCDSIPrecision = 5,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 5, RealLow = 0, RealHigh = 5}
                    },
                    ProductCode = "SD-VOLT-05",
                    MeasurementType = MeasurementType.Voltage,
                    Unit = Units.Voltage,
                    IsExternalSensor = true,
                    SensorName = "5 Volt DC"
                },
                new SensorSpec
                {
                    SID = 134,
                    AllowsCustomScaling = true,
                    SensorType = SensorType.Voltage,
                    USPrecision = 4,
                    SIPrecision = 4,
                    LCDUSPrecision = 4,
                    LCDSIPrecision = 4,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 10, RealLow = 0, RealHigh = 10}
                    },
                    ProductCode = "SD-VOLT-10",
                    MeasurementType = MeasurementType.Voltage,
                    Unit = Units.Voltage,
                    IsExternalSensor = true,
                    SensorName = "10 Volt DC"
                },
                new SensorSpec
                {
                    SID = 130,
                    AllowsCustomScaling = true,
                    SensorType = SensorType.Voltage,
                    USPrecision = 4,
                    SIPrecision = 4,
                    LCDUSPrecision = 4,
                    LCDSIPrecision = 4,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 24, RealHigh = 24, RealLow = 0}
                    },
                    ProductCode = "SD-VOLT-24",
                    MeasurementType = MeasurementType.Voltage,
                    Unit = Units.Voltage,
                    IsExternalSensor = true,
                    SensorName = "24 Volt DC"
                },
                new SensorSpec
                {
                    SID = 143,
                    AllowsCustomScaling = true,
                    SensorType = SensorType.ACCurrent,
                    USPrecision = 4,
                    SIPrecision = 4,
                    LCDUSPrecision = 4,
                    LCDSIPrecision = 4,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 20.160, RealLow = 0, RealHigh = 20.1613}
                    },
                    ProductCode = "SD-MA-420",
                    MeasurementType = MeasurementType.Current,
                    Unit = Units.ACCurrent,
                    IsExternalSensor = true,
                    SensorName = "4-20 mA"
                },
                new SensorSpec
                {
                    SID = 144,
                    SensorType = SensorType.Temperature,
                    USPrecision = 3,
                    SIPrecision = 3,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = -40, AlarmHigh = 100, RealHigh = 100, RealLow = -40}
                    },
                    ProductCode = "SD-TEMP-SS",
                    MeasurementType = MeasurementType.Temperature,
                    Unit = Units.Temperature,
                    IsExternalSensor = true,
                    SensorName = "TMC6-HC (Stainless Temp)",
                    IsInvertedRange = true
                },
                new SensorSpec
                {
                    SID = 150,
                    SensorType = SensorType.Temperature,
                    USPrecision = 3,
                    SIPrecision = 3,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = -40, AlarmHigh = 100, RealHigh = 100, RealLow = -40}
                    },
                    ProductCode = "SD-TEMP-P",
                    MeasurementType = MeasurementType.Temperature,
                    Unit = Units.Temperature,
                    IsExternalSensor = true,
                    SensorName = "TMC6-HE (Pipe Temp)",
                    IsInvertedRange = true
                },
                new SensorSpec
                {
                    SID = 0,
                    SensorType = SensorType.Unknown,
                    USPrecision = 0,
                    SIPrecision = 0,
                    IsExternalSensor = true,
                    SensorName = string.Empty,
                    MeasurementType = MeasurementType.Unknown,
                    Unit = Units.Unknown
                },
                new SensorSpec
                {
                    SID = 152,
                    SensorType = SensorType.Voltage,
                    USPrecision = 3,
                    SIPrecision = 3,
                    LCDUSPrecision = 3,
                    LCDSIPrecision = 3,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 150, RealLow = 0, RealHigh = 151.209675}
                    },
                    ProductCode = "T-CON-ACT-150",
                    MeasurementType = MeasurementType.Voltage,
                    Unit = Units.Voltage,
                    IsExternalSensor = true,
                    SensorName = "T-CON-ACT-150",
                },
                new SensorSpec
                {
                    SID = 153,
                    SensorType = SensorType.Voltage,
                    USPrecision = 3,
                    SIPrecision = 3,
                    LCDUSPrecision = 3,
                    LCDSIPrecision = 3,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 300, RealLow = 0, RealHigh = 302.41935}
                    },
                    ProductCode = "T-CON-ACT-300",
                    MeasurementType = MeasurementType.Voltage,
                    Unit = Units.Voltage,
                    IsExternalSensor = true,
                    SensorName = "T-CON-ACT-300"
                },
                new SensorSpec
                {
                    SID = 155,
                    SensorType = SensorType.AirVelocity,
                    USPrecision = 2,
                    SIPrecision = 5,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 5,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 5, RealLow = 0, RealHigh = 5}
                    },
                    ProductCode = "T-DCI-F900-S-O",
                    MeasurementType = MeasurementType.AirVelocity,
                    Unit = Units.AirVelocity,
                    SensorName = "T-DCI-F900-S-O",
                    IsExternalSensor = true
                },
                new SensorSpec
                {
                    SID = 156,
                    SensorType = SensorType.AirVelocity,
                    USPrecision = 2,
                    SIPrecision = 4,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 4,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmHigh = 10, AlarmLow = 0, RealHigh = 10, RealLow = 0 }
                    },
                    ProductCode = "T-DCI-F900-S-P",
                    MeasurementType = MeasurementType.AirVelocity,
                    Unit = Units.AirVelocity,
                    SensorName = "T-DCI-F900-S-P",
                    IsExternalSensor = true
                },
                new SensorSpec
                {
                    SID = 157,
                    SensorType = SensorType.AirVelocity,
                    USPrecision = 2,
                    SIPrecision = 5,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 5,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 5, RealLow = 0, RealHigh = 5}
                    },
                    ProductCode = "T-DCI-F900-L-O",
                    MeasurementType = MeasurementType.AirVelocity,
                    Unit = Units.AirVelocity,
                    SensorName = "T-DCI-F900-L-O",
                    IsExternalSensor = true
                },
                new SensorSpec
                {
                    SID = 158,
                    SensorType = SensorType.AirVelocity,
                    USPrecision = 2,
                    SIPrecision = 4,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 4,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 10, RealLow = 0, RealHigh = 10}
                    },
                    ProductCode = "T-DCI-F900-L-P",
                    MeasurementType = MeasurementType.AirVelocity,
                    Unit = Units.AirVelocity,
                    SensorName = "T-DCI-F900-L-P",
                    IsExternalSensor = true
                },

                new SensorSpec
                {
                    SID = 202,
                    SensorType = SensorType.AirVelocity,
                    USPrecision = 3,
                    SIPrecision = 5,
                    LCDUSPrecision = 3,
                    LCDSIPrecision = 5,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmHigh = 1, AlarmLow = 0, RealHigh = 1, RealLow = 0 }
                    },
                    ProductCode = "T-DCI-F300-1A3",
                    MeasurementType = MeasurementType.AirVelocity,
                    Unit = Units.AirVelocity,
                    SensorName = "T-DCI-F300-1A3",
                    IsExternalSensor = true
                },
                new SensorSpec
                {
                    SID = 203,
                    SensorType = SensorType.AirVelocity,
                    USPrecision = 2,
                    SIPrecision = 4,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 4,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 10, RealLow = 0, RealHigh = 10}
                    },
                    ProductCode = "T-DCI-F300-1B3",
                    MeasurementType = MeasurementType.AirVelocity,
                    Unit = Units.AirVelocity,
                    SensorName = "T-DCI-F300-1B3",
                    IsExternalSensor = true
                },
                new SensorSpec
                {
                    SID = 204,
                    SensorType = SensorType.AirVelocity,
                    USPrecision = 2,
                    SIPrecision = 4,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 4,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 20, RealLow = 0, RealHigh = 20}
                    },
                    ProductCode = "T-DCI-F300-1C3",
                    MeasurementType = MeasurementType.AirVelocity,
                    Unit = Units.AirVelocity,
                    SensorName = "T-DCI-F300-1C3",
                    IsExternalSensor = true
                },
                new SensorSpec
                {
                    SID = 205,
                    SensorType = SensorType.AirVelocity,
                    USPrecision = 3,
                    SIPrecision = 5,
                    LCDUSPrecision = 3,
                    LCDSIPrecision = 5,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 1, RealLow = 0, RealHigh = 1}
                    },
                    ProductCode = "T-DCI-F350-W5A3",
                    MeasurementType = MeasurementType.AirVelocity,
                    Unit = Units.AirVelocity,
                    SensorName = "T-DCI-F350-W5A3",
                    IsExternalSensor = true
                },
                new SensorSpec
                {
                    SID = 206,
                    SensorType = SensorType.AirVelocity,
                    USPrecision = 2,
                    SIPrecision = 4,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 4,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 10, RealLow = 0, RealHigh = 10}
                    },
                    ProductCode = "T-DCI-F350-W5B3",
                    MeasurementType = MeasurementType.AirVelocity,
                    Unit = Units.AirVelocity,
                    SensorName = "T-DCI-F350-W5B3",
                    IsExternalSensor = true
                },
                new SensorSpec
                {
                    SID = 207,
                    SensorType = SensorType.AirVelocity,
                    USPrecision = 2,
                    SIPrecision = 4,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 4,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 20, RealLow = 0, RealHigh = 20}
                    },
                    ProductCode = "T-DCI-F350-W5C3",
                    MeasurementType = MeasurementType.AirVelocity,
                    Unit = Units.AirVelocity,
                    SensorName = "T-DCI-F350-W5C3",
                    IsExternalSensor = true
                },
                new SensorSpec
                {
                    SID = 194,
                    SensorType = SensorType.CO2,
                    USPrecision = 2,
                    SIPrecision = 2,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 2500, RealLow = 0, RealHigh = 2500}
                    },
                    ProductCode = "CABLE-CO2",
                    MeasurementType = MeasurementType.CO2,
                    Unit = Units.CO2,
                    IsExternalSensor = true,
                    SensorName = "CABLE-CO2"
                },
                new SensorSpec
                {
                    SID = 162,
                    SensorType = SensorType.CompressedAirflow,
                    USPrecision = 3,
                    SIPrecision = 3,
                    LCDUSPrecision = 3,
                    LCDSIPrecision = 3,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = 1, AlarmHigh = 160, RealLow = -50, RealHigh = 202.016125}
                    },
                    ProductCode = "T-CDI-5200-10S",
                    MeasurementType = MeasurementType.CompressedAirflow,
                    Unit = Units.CompressedAirflow,
                    IsExternalSensor = true,
                    SensorName = "T-CDI-5200-10S"
                },
                new SensorSpec
                {
                    SID = 161,
                    SensorType = SensorType.CompressedAirflow,
                    USPrecision = 2,
                    SIPrecision = 2,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = 3, AlarmHigh = 350, RealLow = -150, RealHigh = 606.048375}
                    },
                    ProductCode = "T-CDI-5400-20S",
                    MeasurementType = MeasurementType.CompressedAirflow,
                    Unit = Units.CompressedAirflow,
                    IsExternalSensor = true,
                    SensorName = "T-CDI-5400-20S"
                },
                new SensorSpec
                {
                    SID = 166,
                    SensorType = SensorType.DCCurrent,
                    USPrecision = 3,
                    SIPrecision = 3,
                    LCDUSPrecision = 3,
                    LCDSIPrecision = 3,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = -200, AlarmHigh = 200, RealLow = -300, RealHigh = 204.03225}
                    },
                    ProductCode = "T-VER-971BP",
                    MeasurementType = MeasurementType.DirectCurrent,
                    Unit = Units.DCCurrent,
                    IsExternalSensor = true,
                    SensorName = "T-VER-971BP"
                },
                new SensorSpec
                {
                    SID = 165,
                    SensorType = SensorType.DCCurrent,
                    USPrecision = 4,
                    SIPrecision = 4,
                    LCDUSPrecision = 4,
                    LCDSIPrecision = 4,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 50, RealLow = 0, RealHigh = 50},
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 100, RealLow = 0, RealHigh = 100},
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 200, RealLow = 0, RealHigh = 200}
                    },
                    ProductCode = "T-VER-H970-200",
                    MeasurementType = MeasurementType.DirectCurrent,
                    Unit = Units.DCCurrent,
                    IsExternalSensor = true,
                    SensorName = "T-VER-H970-200"
                },
                new SensorSpec
                {
                    SID = 182,
                    SensorType = SensorType.DifferentialPressure,
                    USPrecision = 7,
                    SIPrecision = 6,
                    LCDUSPrecision = 7,
                    LCDSIPrecision = 6,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = .1, RealLow = 0, RealHigh = .24884, IsUSUnits = true},
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = .25, RealLow = 0, RealHigh = .6221, IsUSUnits = true},
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = .5, RealLow = 0, RealHigh = 1.2442, IsUSUnits = true},
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 1, RealLow = 0, RealHigh = 2.4884, IsUSUnits = true},
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 2.5, RealLow = 0, RealHigh = 6.221, IsUSUnits = true},
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 5, RealLow = 0, RealHigh = 12.442, IsUSUnits = true},
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 10, RealLow = 0, RealHigh = 24.884, IsUSUnits = true}
                    },
                    ProductCode = "T-VER-PXU-L",
                    MeasurementType = MeasurementType.DifferentialPressure,
                    Unit = Units.DifferentialPressure,
                    IsExternalSensor = true,
                    SensorName = "T-VER-PXU-L"
                },
                new SensorSpec
                {
                    SID = 183,
                    SensorType = SensorType.DifferentialPressure,
                    USPrecision = 7,
                    SIPrecision = 6,
                    LCDUSPrecision = 7,
                    LCDSIPrecision = 6,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = .1, RealLow = 0, RealHigh = .24884, IsUSUnits = true},
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = .25, RealLow = 0, RealHigh = .6221, IsUSUnits = true},
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = .5, RealLow = 0, RealHigh = 1.2442, IsUSUnits = true},
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 1, RealLow = 0, RealHigh = 2.4884, IsUSUnits = true},
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 2.5, RealLow = 0, RealHigh = 6.221, IsUSUnits = true},
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 5, RealLow = 0, RealHigh = 12.442, IsUSUnits = true},
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 10, RealLow = 0, RealHigh = 24.884, IsUSUnits = true}
                    },
                    ProductCode = "T-VER-PXU-X",
                    MeasurementType = MeasurementType.DifferentialPressure,
                    Unit = Units.DifferentialPressure,
                    IsExternalSensor = true,
                    SensorName = "T-VER-PXU-X"
                },
                new SensorSpec
                {
                    SID = 184,
                    SensorType = SensorType.DifferentialPressure,
                    USPrecision = 7,
                    SIPrecision = 6,
                    LCDUSPrecision = 7,
                    LCDSIPrecision = 6,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = .1, RealLow = 0, RealHigh = .24884, IsUSUnits = true},
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = .25, RealLow = 0, RealHigh = .6221, IsUSUnits = true},
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = .5, RealLow = 0, RealHigh = 1.2442, IsUSUnits = true},
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 1, RealLow = 0, RealHigh = 2.4884, IsUSUnits = true},
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 2.5, RealLow = 0, RealHigh = 6.221, IsUSUnits = true},
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 5, RealLow = 0, RealHigh = 12.442, IsUSUnits = true},
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 10, RealLow = 0, RealHigh = 24.884, IsUSUnits = true}
                    },
                    ProductCode = "T-VER-PX3UL",
                    MeasurementType = MeasurementType.DifferentialPressure,
                    Unit = Units.DifferentialPressure,
                    IsExternalSensor = true,
                    SensorName = "T-VER-PX3UL"
                },
                new SensorSpec
                {
                    SID = 176,
                    SensorType = SensorType.GaugePressure,
                    USPrecision = 3,
                    SIPrecision = 3,
                    LCDUSPrecision = 3,
                    LCDSIPrecision = 3,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 689.475729, RealLow = 0, RealHigh = 689.475729, IsUSUnits = false}
                    },
                    ProductCode = "T-ASH-G2-100",
                    MeasurementType = MeasurementType.GaugePressure,
                    Unit = Units.GaugePressure,
                    IsExternalSensor = true,
                    SensorName = "T-ASH-G2-100"
                },
                new SensorSpec
                {
                    SID = 177,
                    SensorType = SensorType.GaugePressure,
                    USPrecision = 3,
                    SIPrecision = 3,
                    LCDUSPrecision = 3,
                    LCDSIPrecision = 3,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 1378.951458, RealLow = 0, RealHigh = 1378.951458, IsUSUnits = false}
                    },
                    ProductCode = "T-ASH-G2-200",
                    MeasurementType = MeasurementType.GaugePressure,
                    Unit = Units.GaugePressure,
                    IsExternalSensor = true,
                    SensorName = "T-ASH-G2-200"
                },
                new SensorSpec
                {
                    SID = 178,
                    SensorType = SensorType.GaugePressure,
                    USPrecision = 3,
                    SIPrecision = 3,
                    LCDUSPrecision = 3,
                    LCDSIPrecision = 3,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 3447.378645, RealLow = 0, RealHigh = 3447.378645, IsUSUnits = false}
                    },
                    ProductCode = "T-ASH-G2-500",
                    MeasurementType = MeasurementType.GaugePressure,
                    Unit = Units.GaugePressure,
                    IsExternalSensor = true,
                    SensorName = "T-ASH-G2-500"
                },
                new SensorSpec
                {
                    SID = 208,
                    SensorType = SensorType.Power,
                    USPrecision = 3,
                    SIPrecision = 3,
                    LCDUSPrecision = 3,
                    LCDSIPrecision = 3,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = -20.79, AlarmHigh = 83.98, RealLow = -20.785, RealHigh = 83.9781031625}
                    },
                    ProductCode = "T-VER-8044-100",
                    MeasurementType = MeasurementType.Power,
                    Unit = Units.Power,
                    IsExternalSensor = true,
                    SensorName = "T-VER-8044-100"
                },
                new SensorSpec
                {
                    SID = 198,
                    SensorType = SensorType.VolatileOgranicCompound,
                    USPrecision = 4,
                    SIPrecision = 4,
                    LCDUSPrecision = 4,
                    LCDSIPrecision = 4,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 10, RealLow = -2.5, RealHigh = 10.10080625},
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 100, RealLow = -25, RealHigh = 101.0080625},
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 1000, RealLow = -250, RealHigh = 1010.080625}
                    },
                    ProductCode = "T-ION-TVOC",
                    MeasurementType = MeasurementType.VolatileOrganicCompound,
                    Unit = Units.VolatileOrganicCompound,
                    IsExternalSensor = true,
                    SensorName = "T-ION-TVOC"
                },
                new SensorSpec
                {
                    SID = 254,
                    SensorType = SensorType.Unknown,
                    USPrecision = 0,
                    SIPrecision = 0,
                    SensorName = "Not Connected",
                    IsExternalSensor = true,
                    SensorRanges = new ISensorRangeSpec[0],
                    MeasurementType = MeasurementType.Unknown,
                    Unit = Units.Unknown
                },
                new SensorSpec
                {
                    SID = 253,
                    SensorType = SensorType.Unknown,
                    USPrecision = 2,
                    SIPrecision = 2,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    IsExternalSensor = true,
                    SensorRanges = new ISensorRangeSpec[0],
                    MeasurementType = MeasurementType.Unknown,
                    Unit = Units.Unknown
                },
                new SensorSpec
                {
                    SID = 255,
                    SensorType = SensorType.Unknown,
                    USPrecision = 0,
                    SIPrecision = 0,
                    LCDUSPrecision = 0,
                    LCDSIPrecision = 0,
                    SensorName = "Error",
                    SensorRanges = new ISensorRangeSpec[0],
                    MeasurementType = MeasurementType.Unknown,
                    Unit = Units.Unknown
                },
                new SensorSpec
                {
                    SID = 96,
                    SensorType = SensorType.DewPoint,
                    USPrecision = 2,
                    SIPrecision = 2,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    SensorRanges = new ISensorRangeSpec[]
                    { },
                    ProductCode = "MX-TEMP",
                    MeasurementType = MeasurementType.DewPoint,
                    IsExternalSensor = false,
                    SensorName = "DewPointSensor60",
                    Unit = Units.Temperature
                },
                new SensorSpec
                {
                    SID = 85,
                    SensorType = SensorType.VolumetricWaterContent,
                    USPrecision = 3,
                    SIPrecision = 3,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    SensorRanges = new ISensorRangeSpec[]
                   {
                        new SensorRangeSpec
                        { AlarmLow = 0, AlarmHigh = (double)0.64f, RealLow = (double)-0.1f, RealHigh = (double)0.8f }, //VWCRange
                        new SensorRangeSpec
                        { AlarmLow = 0, AlarmHigh = (double)0.7f, RealLow = (double)-0.1f, RealHigh = (double)0.8f }  //DielectricRange
                   },
                    ProductCode = "MX-WC",
                    MeasurementType = MeasurementType.WaterContent,
                    IsExternalSensor = false,
                    SensorName = "VolumetricWaterContentSensor55",
                    IsInvertedRange = false,
                    Unit = Units.VolumetricWaterContent
                },
                new SensorSpec
                {
                    SID = 86,
                    SensorType = SensorType.ApperentDielectricPermittivity,
                    USPrecision = 3,
                    SIPrecision = 3,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    SensorRanges = new ISensorRangeSpec[]
                   {
                        new SensorRangeSpec { AlarmLow = 1, AlarmHigh = 80, RealLow = 1, RealHigh = 80 }
                   },
                    ProductCode = "MX-DEP",
                    MeasurementType = MeasurementType.DielectricPermittivity,
                    IsExternalSensor = false,
                    SensorName = "ApperentDielectricPermittivitySensor56",
                    IsInvertedRange = false,
                    Unit = Units.ApperentDielectricPermittivity
                },
                new SensorSpec
                {
                    SID = 87,
                    SensorType = SensorType.PercentFieldCapacity,
                    USPrecision = 1,
                    SIPrecision = 1,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec { AlarmLow = 0, AlarmHigh = 200, RealLow = 0, RealHigh = 200 }
                    },
                    ProductCode = "MX-PFC",
                    MeasurementType = MeasurementType.PercentOfFieldCapacity,
                    IsExternalSensor = false,
                    SensorName = "PercentFieldCapacitySensor57",
                    IsInvertedRange = false,
                    Unit = Units.PercentFieldCapacity
                },
                new SensorSpec
                {
                    SID = 149,
                    SensorType = SensorType.Temperature,
                    USPrecision = 3,
                    SIPrecision = 3,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = -40, AlarmHigh = 100, RealHigh = 100, RealLow = -40}
                    },
                    ProductCode = "SD-TEMP",
                    MeasurementType = MeasurementType.Temperature,
                    IsExternalSensor = false,
                    SensorName = "TempSensor95_32bit",
                    IsInvertedRange = true,
                    Unit = Units.Temperature
                },
                new SensorSpec
                {
                    SensorType = SensorType.Temperature,
                    USPrecision = 3,
                    SIPrecision = 3,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = -40, AlarmHigh = 125,RealHigh = 125, RealLow = -40}
                    },
                    ProductCode = "TMCX-HX",
                    MeasurementType = MeasurementType.Temperature,
                    IsExternalSensor = false,
                    SensorName = "TempSensorThermistor_12Bit",
                    IsInvertedRange = false,
                    Unit = Units.Temperature
                },
                new SensorSpec
                {
                    SensorType = SensorType.Battery,
                    USPrecision = 2,
                    SIPrecision = 2,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    ProductCode = "",
                    MeasurementType = MeasurementType.Battery,
                    SensorName = "BatterySensorZenerDiode",
                    Unit = Units.Unknown
                },
                new SensorSpec
                {
                    SID = 222,
                    SensorType = SensorType.PXPressure,
                    USPrecision = 1,
                    SIPrecision = 1,
                    LCDUSPrecision = 1,
                    LCDSIPrecision = 1,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = -0.7, AlarmHigh = 66.8, RealLow = -144.1, RealHigh = 125.1}
                    },
                    ProductCode = "",
                    MeasurementType = MeasurementType.PXPressure,
                    Unit = Units.PXPressure,
                    IsExternalSensor = true,
                    SensorName = "PX-Pressure"
                },
                new SensorSpec
                {
                    SID = 223,
                    SensorType = SensorType.PXFlowRate,
                    USPrecision = 1,
                    SIPrecision = 1,
                    LCDUSPrecision = 1,
                    LCDSIPrecision = 1,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = -82.2, AlarmHigh = 141.7, RealLow = -3894.8, RealHigh = 138.6}
                    },
                    ProductCode = "",
                    MeasurementType = MeasurementType.PXFlowRate,
                    Unit = Units.PXFlowRate,
                    IsExternalSensor = true,
                    SensorName = "PX-Flow"
                },
                new SensorSpec
                {
                    SID = 224,
                    SensorType = SensorType.PXRenalResistance,
                    USPrecision = 2,
                    SIPrecision = 2,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = 0.26, AlarmHigh = 7.33, RealLow = 0.18, RealHigh = 143.09}
                    },
                    ProductCode = "",
                    MeasurementType = MeasurementType.PXRenalResistance,
                    Unit = Units.PXRenalResistance,
                    IsExternalSensor = true,
                    SensorName = "PX-RR"
                },
		        new SensorSpec
                {
                    SensorName = "DOFreshwaterSensorU26",
                    SensorType = SensorType.DOFreshwater,
                    USPrecision = 2, SIPrecision = 2,
                    LCDUSPrecision = 2, LCDSIPrecision = 2,
                    ProductCode = "", MeasurementType = MeasurementType.DOFreshwater, Unit = Units.DissolvedOxygen,
                    SensorRanges = new ISensorRangeSpec[] { new SensorRangeSpec { AlarmHigh = 60, AlarmLow = 0, RealHigh = 60, RealLow = 0 } }
                },
                new SensorSpec
                {
                    SensorName = "StateSensor",
                    SID = 174,
                    SensorType = SensorType.State,
                    IsExternalSensor = true,
                    Frequency = 0.0,
                    MeasurementType = MeasurementType.State,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 0, RealLow = 0, RealHigh = 0}
                    },
                    Unit = Units.Unknown
                },
                new SensorSpec
                {
                    SID = 168,
                    SensorType = SensorType.Count,
                    IsExternalSensor = true,
                    Frequency = 1.0,
                    MeasurementType = MeasurementType.State,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 0, RealLow = 0, RealHigh = 0}
                    },
                    Unit = Units.RawPulse
                },
                new SensorSpec
                {
                    SID = 175,
                    SensorType = SensorType.State,
                    IsExternalSensor = true,
                    Frequency = 0.0,
                    MeasurementType = MeasurementType.State,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 0, RealLow = 0, RealHigh = 0}
                    },
                    Unit = Units.Unknown
                },
                new SensorSpec
                {
                    SID = 169,
                    SensorType = SensorType.State,
                    IsExternalSensor = true,
                    Frequency = 1.0,
                    MeasurementType = MeasurementType.State,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 0, RealLow = 0, RealHigh = 0}
                    },
                    Unit = Units.Unknown
                },
                new SensorSpec
                {
                    SID = 173,
                    SensorType = SensorType.ElectricCharge,
                    IsExternalSensor = true,
                    MeasurementType = MeasurementType.State,
                    Frequency = 50,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 0, RealLow = 0, RealHigh = 0}
                    },
                    Unit = Units.AmpHours
                },
                new SensorSpec
                {
                    SID = 172,
                    SensorType = SensorType.ReactiveEnergy,
                    IsExternalSensor = true,
                    MeasurementType = MeasurementType.State,
                    Frequency = 50,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 0, RealLow = 0, RealHigh = 0}
                    },
                    Unit = Units.ReactiveEnergy
                },
                new SensorSpec
                {
                    SID = 171,
                    SensorType = SensorType.Energy,
                    IsExternalSensor = true,
                    MeasurementType = MeasurementType.State,
                    Frequency = 50,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 0, RealLow = 0, RealHigh = 0}
                    },
                    Unit = Units.RealEnergy
                },
                new SensorSpec
                {
                    SID = 170,
                    SensorType = SensorType.WaterFlow,
                    IsExternalSensor = true,
                    MeasurementType = MeasurementType.State,
                    Frequency = .36667,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 0, RealLow = 0, RealHigh = 0}
                    },
                    Unit = Units.Gallon
                },
                new SensorSpec
                {
                    SensorName = "DA_Energy",
                    SID = 168,
                    USPrecision = 4,
                    SIPrecision = 4,
                    SensorType = SensorType.State,
                    IsExternalSensor = true,
                    MeasurementType = MeasurementType.State,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 0, RealLow = 0, RealHigh = 0}
                    },
                    Unit = Units.Energy
                },
                new SensorSpec
                {
                    SensorName = "DA_AverageEnergy",
                    SID = 168,
                    USPrecision = 4,
                    SIPrecision = 4,
                    SensorType = SensorType.State,
                    IsExternalSensor = true,
                    MeasurementType = MeasurementType.State,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 0, RealLow = 0, RealHigh = 0}
                    },
                    Unit = Units.Power
                },
                new SensorSpec
                {
                    SensorName = "DA_COST",
                    SID = 168,
                    USPrecision = 4,
                    SIPrecision = 4,
                    SensorType = SensorType.State,
                    IsExternalSensor = true,
                    MeasurementType = MeasurementType.State,
                    Frequency = 50,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 0, RealLow = 0, RealHigh = 0}
                    },
                    Unit = Units.Unknown
                },
                new SensorSpec
                {
                    SensorName = "DA_PulseScaling",
                    SID = 168,
                    USPrecision = 4,
                    SIPrecision = 4,
                    SensorType = SensorType.PulseScaling,
                    IsExternalSensor = true,
                    MeasurementType = MeasurementType.State,
                    Frequency = .36667,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = 0, AlarmHigh = 0, RealLow = 0, RealHigh = 0}
                    },
                    Unit = Units.Unknown
                },
                new SensorSpec
                {
                    SID = 149,
                    SensorType = SensorType.SoilTemperature,
                    USPrecision = 3,
                    SIPrecision = 3,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec{AlarmLow = -40, AlarmHigh = 100, RealHigh = 100, RealLow = -40},
                        new SensorRangeSpec{AlarmLow = -40, AlarmHigh = 60, RealHigh = 60, RealLow = -40},
                    },
                    ProductCode = "SD-TEMP-TS",
                    MeasurementType = MeasurementType.SoilTemperature,
                    IsExternalSensor = false,
                    SensorName = "SoilTemperatureSensorSpec",
                    IsInvertedRange = true,
                    Unit = Units.Temperature
                },
                new SensorSpec
                {
                    SID = 278,
                    SensorType = SensorType.VolumetricWaterContentMineral,
                    USPrecision = 3,
                    SIPrecision = 3,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    SensorRanges = new ISensorRangeSpec[]
                   {
                        new SensorRangeSpec
                        { AlarmLow = 0, AlarmHigh = (double)0.64f, RealLow = (double)-0.1f, RealHigh = (double)0.8f }
                   },
                    ProductCode = "MX-VWC-M",
                    MeasurementType = MeasurementType.VolumetricWaterContentMineral,
                    IsExternalSensor = false,
                    SensorName = "VWCMineralSensorSpec",
                    IsInvertedRange = false,
                    Unit = Units.VolumetricWaterContent
                },
                new SensorSpec
                {
                    SID = 279,
                    SensorType = SensorType.VolumetricWaterContentSoilless,
                    USPrecision = 3,
                    SIPrecision = 3,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    SensorRanges = new ISensorRangeSpec[]
                   {
                        new SensorRangeSpec
                        { AlarmLow = 0, AlarmHigh = (double)0.7f, RealLow = (double)-0.1f, RealHigh = (double)0.8f }
                   },
                    ProductCode = "MX-VWC-SL",
                    MeasurementType = MeasurementType.VolumetricWaterContentSoilless,
                    IsExternalSensor = false,
                    SensorName = "VWCSoilLessSensorSpec",
                    IsInvertedRange = false,
                    Unit = Units.VolumetricWaterContent
                },
                new SensorSpec
                {
                    SensorName = "SensorRMSVolts",
                    SID = (short)0x7700,
                    USPrecision = 2, SIPrecision = 2,
                    SensorType = SensorType.RMSVoltage,
                    IsExternalSensor = false,
                    MeasurementType = MeasurementType.Voltage,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec { AlarmLow = 0, AlarmHigh = 0, RealLow = 0.0, RealHigh = 130.0 }
                    },
                    Unit = Units.RMSVoltage
                },
                new SensorSpec
                {
                    SensorName = "SensorRMSCurrent",
                    SID = (short)0x7701,
                    USPrecision = 4, SIPrecision = 4,
                    SensorType = SensorType.RMSCurrent,
                    IsExternalSensor = false,
                    MeasurementType = MeasurementType.Current,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec { AlarmLow = 0, AlarmHigh = 0, RealLow = 0.0, RealHigh = 15.0 }
                    },
                    Unit = Units.RMSCurrent
                },
                new SensorSpec
                {
                    SensorName = "SensorActivePower",
                    SID = (short)0x7702,
                    USPrecision = 2, SIPrecision = 2,
                    SensorType = SensorType.ActivePower,
                    IsExternalSensor = false,
                    MeasurementType = MeasurementType.Power,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec { AlarmLow = 0, AlarmHigh = 0, RealLow = 0.0, RealHigh = 1800.0 }
                    },
                    Unit = Units.ActivePower
                },
                new SensorSpec
                {
                    SensorName = "SensorActiveEnergy",
                    SID = (short)0x7703,
                    USPrecision = 8, SIPrecision = 8,
                    SensorType = SensorType.ActiveEnergy,
                    IsExternalSensor = false,
                    MeasurementType = MeasurementType.State,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec { AlarmLow = 0, AlarmHigh = 0, RealLow = 0.0, RealHigh = 65.0 }
                    },
                    Unit = Units.ActiveEnergy
                },
                new SensorSpec
                {
                    SensorName = "SensorApparentPower",
                    SID = (short)0x7704,
                    USPrecision = 2, SIPrecision = 2,
                    SensorType = SensorType.ApparentPower,
                    IsExternalSensor = false,
                    MeasurementType = MeasurementType.Power,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec { AlarmLow = 0, AlarmHigh = 0, RealLow = 0.0, RealHigh = 1800.0 }
                    },
                    Unit = Units.ApparentPower
                },
                new SensorSpec
                {
                    SensorName = "SensorPowerFactor",
                    SID = (short)0x7705,
                    USPrecision = 2, SIPrecision = 2,
                    SensorType = SensorType.PowerFactor,
                    IsExternalSensor = false,
                    MeasurementType = MeasurementType.Power,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec { AlarmLow = 0, AlarmHigh = 0, RealLow = 0.0, RealHigh = 1.0 }
                    },
                    Unit = Units.PowerFactor
                },
                new SensorSpec
                {
                    SID = 38,
                    SensorType = SensorType.Thermocouple,
                    USPrecision = 2,
                    SIPrecision = 2,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    SensorName = "TemperatureThermocoupleSensorType",
                    ProductCode = "",
                    MeasurementType = MeasurementType.Thermocouple,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec { AlarmLow = -40, AlarmHigh = 100, RealLow = -40, RealHigh = 100 }
                    },
                    Unit = Units.Temperature
                },
                new SensorSpec
                {
                    SID = 38,
                    SensorType = SensorType.Temperature,
                    USPrecision = 2,
                    SIPrecision = 2,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    SensorName = "InternalThermistorSensorType",
                    ProductCode = "",
                    MeasurementType = MeasurementType.Temperature,
                    SensorRanges = new ISensorRangeSpec[]
                    {
                        new SensorRangeSpec { AlarmLow = -20, AlarmHigh = 70, RealLow = -20, RealHigh = 70 }
                    },
                    Unit = Units.Temperature
                },
                new SensorSpec
                {
                    SID = 44,
                    SensorName = "BarometricPressureSmartSensor",
                    SensorType = SensorType.BarometricPressure,
                    USPrecision = 3, SIPrecision = 3,
                    LCDUSPrecision = 3, LCDSIPrecision = 3,
                    ProductCode = "S-BPB", MeasurementType = MeasurementType.BarometricPressure, Unit = Units.BarometricPressure, IsExternalSensor = true, HasRJ45Connector = true,
                    SensorRanges = new ISensorRangeSpec[] { new SensorRangeSpec { AlarmHigh = 0, AlarmLow = 0, RealHigh = 0, RealLow = 0 } },

                },
                new SensorSpec
                {
                    SID = 266,
                    SensorType = SensorType.PhotosyntheticallyActiveRadiation,
                    USPrecision = 1,
                    SIPrecision = 1,
                    LCDUSPrecision = 1,
                    LCDSIPrecision = 1,
                    ProductCode = "S-LIA",
                    MeasurementType = MeasurementType.PhotosyntheticallyActiveRadiation,
                    SensorName = "PhotosyntheticLightSmartSensor",
                    Unit = Units.PARUnit,
                    IsExternalSensor = true, HasRJ45Connector = true,
                    SensorRanges = new ISensorRangeSpec[] { new SensorRangeSpec { AlarmHigh = 0, AlarmLow = 0, RealHigh = 0, RealLow = 0 } }, },
                new SensorSpec
                {
                    SID = 268,
                    SensorType = SensorType.SolarRadiation,
                    USPrecision = 1,
                    SIPrecision = 1,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    ProductCode = "S-LIB",
                    MeasurementType = MeasurementType.SolarRadiation,
                    SensorName = "SolarRadiationSmartSensor",
                    Unit = Units.SolarRadiationUnit,
                    IsExternalSensor = true, HasRJ45Connector = true,
                    SensorRanges = new ISensorRangeSpec[] { new SensorRangeSpec { AlarmHigh = 0, AlarmLow = 0, RealHigh = 0, RealLow = 0 } }, },
                new SensorSpec
                {
                    SID = (short)0x7706,
                    SensorType = SensorType.RainGauge,
                    USPrecision = 3,
                    SIPrecision = 2,
                    LCDUSPrecision = 3,
                    LCDSIPrecision = 2,
                    ProductCode = "S-RG",
                    MeasurementType = MeasurementType.Rainfall,
                    SensorName = "RainGaugeSmartSensor",
                    Unit = Units.Rainfall,
                    IsExternalSensor = true,
                    HasRJ45Connector = true,
                    SensorRanges = new ISensorRangeSpec[] { new SensorRangeSpec { AlarmHigh = 0, AlarmLow = 0, RealHigh = 0, RealLow = 0 } }, },
                new SensorSpec
                {
                    SID = (short)0x7707,
                    SensorType = SensorType.Temperature,
                    USPrecision = 3,
                    SIPrecision = 3,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    ProductCode = "S-T",
                    MeasurementType = MeasurementType.Temperature,
                    SensorName = "TemperatureSmartSensor",
                    Unit = Units.Temperature,
                    IsExternalSensor = true, HasRJ45Connector = true,
                    SensorRanges = new ISensorRangeSpec[] { new SensorRangeSpec { AlarmHigh = 0, AlarmLow = 0, RealHigh = 0, RealLow = 0 } }, },
                new SensorSpec
                {
                    SID = (short)0x7708,
                    SensorType = SensorType.Humidity,
                    USPrecision = 3,
                    SIPrecision = 3,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    ProductCode = "S-THC",
                    MeasurementType = MeasurementType.RH,
                    SensorName = "RelativeHumiditySmartSensor",
                    Unit = Units.Humidity,
                    IsExternalSensor = true, HasRJ45Connector = true,
                    SensorRanges = new ISensorRangeSpec[] { new SensorRangeSpec { AlarmHigh = 0, AlarmLow = 0, RealHigh = 0, RealLow = 0 } }, },
                new SensorSpec
                {
                    SID = 0x770D,
                    SensorType = SensorType.VolumetricWaterContent,
                    USPrecision = 4,
                    SIPrecision = 4,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    ProductCode = "S-SM",
                    MeasurementType = MeasurementType.WaterContent,
                    SensorName = "SoilMoistureSmartSensor",
                    Unit = Units.VolumetricWaterContent,
                    IsExternalSensor = true, HasRJ45Connector = true,
                    SensorRanges = new ISensorRangeSpec[] { new SensorRangeSpec { AlarmHigh = 0, AlarmLow = 0, RealHigh = 0, RealLow = 0 } }, },
                new SensorSpec
                {
                    SID = (short)0x7709,
                    SensorType = SensorType.WindSpeed,
                    USPrecision = 2,
                    SIPrecision = 2,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    ProductCode = "S-W",
                    MeasurementType = MeasurementType.WindSpeed,
                    SensorName = "WindSpeedSmartSensor",
                    Unit = Units.WindSpeed,
                    IsExternalSensor = true, HasRJ45Connector = true,
                    SensorRanges = new ISensorRangeSpec[] { new SensorRangeSpec { AlarmHigh = 0, AlarmLow = 0, RealHigh = 0, RealLow = 0 } }, },
                new SensorSpec
                {
                    SID = (short)0x770A,
                    SensorType = SensorType.WindDirection,
                    USPrecision = (byte)1,
                    SIPrecision = (byte)1,
                    LCDUSPrecision = 1,
                    LCDSIPrecision = 1,
                    ProductCode = "S-W",
                    MeasurementType = MeasurementType.WindDirection,
                    SensorName = "WindDirectionSmartSensor",
                    Unit = Units.WindDirection,
                    IsExternalSensor = true, HasRJ45Connector = true,
                    SensorRanges = new ISensorRangeSpec[] { new SensorRangeSpec { AlarmHigh = 0, AlarmLow = 0, RealHigh = 0, RealLow = 0 } },
                },
                new SensorSpec
                {
                    SID = (short)0x770B,
                    SensorType = SensorType.Pulse,
                    USPrecision = 2,
                    SIPrecision = 2,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    ProductCode = "S-U",
                    SensorName = "PulseSensor",
                    Unit = Units.RawPulse,
                    IsExternalSensor = true, HasRJ45Connector = true,
                    SensorRanges = new ISensorRangeSpec[] { new SensorRangeSpec { AlarmHigh = 0, AlarmLow = 0, RealHigh = 0, RealLow = 0 } },
                },

                new SensorSpec
                {
                    SID = (short)0x770C,
                    SensorType = SensorType.LeafWetness,
                    USPrecision = 2,
                    SIPrecision = 2,
                    LCDUSPrecision = 2,
                    LCDSIPrecision = 2,
                    ProductCode = "S-LWA",
                    SensorName = "LeafWetnessSmartSensor",
                    Unit = Units.Humidity,
                    IsExternalSensor = true, HasRJ45Connector = true,
                    SensorRanges = new ISensorRangeSpec[] { new SensorRangeSpec { AlarmHigh = 0, AlarmLow = 0, RealHigh = 0, RealLow = 0 } },
                }
            };
            
            // Built after SensorSpecs, though it does not read the list. Every SID in both arrays
            // has exactly one row, so key 133 yields 20 rows and key 143 yields 6. Key 133 is also
            // the SID of the 5 Volt DC row. Its array includes 0x85, which is 133, so that row
            // appears in its own list.
            SupportedSensors = new Dictionary<int, int[]>{
                { 133, new int[]{ 0x98, 0x99, 0x85, 0x9B, 0x9C, 0x9D, 0x9E, 0xCA, 0xCB, 0xCC, 0xCD, 0xCE, 0xCF, 0xA5, 0xB6, 0xB7, 0xB8, 0xB0, 0xB1, 0xB2 } },
                { 143, new int[]{ 0x8F, 0xA2, 0xA1, 0xA6, 0xD0, 0xC6 } }
            };
        }
    }
}
