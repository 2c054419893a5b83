/*
 * Resolves a sensor's transfer function (its Xfer object) from the shared static TransferFunctions
 * list, and copies that record's measurement type, units, product name and product code onto the
 * sensor. FillSensorXferAndMeasurementData tries three steps in order. First an analog match by
 * voltage range or current mode, then a product code plus a measurement type id taken from the
 * serial number, and last a factory lookup for OBUS and SCRIPT types; otherwise it throws. Each
 * Xfer is created with Activator.CreateInstance from the type stored on the record, with
 * parameters parsed from the record's values for OBUS and LINEAR. TryGetDewPointXfer and
 * GetProductCode let callers use the same lookups and product-code rules.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorraVex.HoboTalk;
using LorraVex.Models.RxOffloader;
using LorraVex.Sensors.Xfer.RXXfer;
using LorraVex.Sensors.Xfer.RXXfer.Data;
using LorraVex.Sensors.Xfers;

namespace LorraVex.Utilities;

public partial class RxTransferFunctionUtility
{
    /// <summary>
    /// Every lookup in this class reads this list. GetTransferFunctionByID uses First, so an id
    /// that is not in the list throws InvalidOperationException instead of returning null.
    /// </summary>
    private static readonly List<RxTransferFunctionModel> TransferFunctions;

    public static void FillSensorXferAndMeasurementData(RxSensorInfoModel sensor)
    {
        var analogTransferFunction = GetAnalogTransferFunction(sensor);

        // ProductCode is only filled on the fallback path. When the analog match succeeds the
        // method returns before it is read, so the empty string never reaches a lookup there.
        var ProductCode = "";
        var MeasurementTypeId = -1;

        if (analogTransferFunction == null)
        {
            BuildMeasurementTypeAndProductCode(sensor, ref ProductCode, ref MeasurementTypeId);

            analogTransferFunction =
                GetTransferFunctionByProductCodeAndMeasurementType(ProductCode, MeasurementTypeId);
        }

        if (analogTransferFunction != null)
        {
            // A measurement type the sensor already has is kept. An unrecognised string maps to
            // null, which leaves it unset.
            if (!sensor.MeasurementType.HasValue) // SBS3 is behind the times, we'll take measurement type as we can get it
            {
                sensor.MeasurementType = GetMeasurementTypeEnumFromString(analogTransferFunction
                    .MeasurementType); // can leave this implicit, may not have a sensible value
            }
            
            IXfer Xfer = null;

            // Types not listed here, such as UNKNOWN, leave Xfer null, and the sensor then gets a
            // null Xfer while its other fields are still copied.
            switch (analogTransferFunction.TransferTypeId)
            {
                case TransferFunctionType.OBUS:
                    var xdss = XferDataSmartSensor.Parse(analogTransferFunction.TransferFunctionValues, 0);
                    // The record's Xfer type must derive from SmartSensorXfer, or this cast throws
                    // InvalidCastException.
                    var XferSmartSensor = (SmartSensorXfer)Activator.CreateInstance(analogTransferFunction.Xfer);

                    XferSmartSensor.setParameters(xdss);
                    Xfer = XferSmartSensor;
                    break;
                case TransferFunctionType.SCRIPT:
                    Xfer = (IXfer)Activator.CreateInstance(analogTransferFunction.Xfer);
                    break;
                case TransferFunctionType.LINEAR:
                    var xd = XferData.Build(analogTransferFunction.TransferFunctionValues);
                    var XferLinear = (LinearSensorXfer)Activator.CreateInstance(analogTransferFunction.Xfer);
                    XferLinear.setParameters(xd);
                    Xfer = XferLinear;
                    break;
                case TransferFunctionType.STRING:
                    Xfer = (IXfer)Activator.CreateInstance(analogTransferFunction.Xfer);
                    break;
            }

            sensor.Xfer = Xfer;

            sensor.MeasurementTypeString = analogTransferFunction.MeasurementType;
            sensor.DataUnits = analogTransferFunction.UnitSI;
            sensor.Name = analogTransferFunction.Product;
            sensor.ProductCode = analogTransferFunction.ProductCode;
            return;
        }

        // Reaching here means the product-code lookup returned null. That lookup returns its only
        // match when exactly one record has the code, so candidates now holds either zero records
        // or two or more, none of them with the parsed measurement type id.
        var candidates = GetTransferFunctionByProductCode(ProductCode);

        var type = TransferFunctionType.UNKNOWN;

        // OBUS sensors are forced onto the OBUS path even when no candidate exists; the factory
        // then picks the record.
        if (sensor.SensorType == SensorType.ObusSensor)
        {
            type = TransferFunctionType.OBUS;
        }
        else if (candidates.Count > 0)
        {
            type = candidates[0].TransferTypeId;
        }

        // Only OBUS and SCRIPT are handled here. For example, a non-OBUS sensor with no
        // candidates, or whose first candidate is LINEAR, throws.
        switch (type)
        {
            case TransferFunctionType.OBUS:
            case TransferFunctionType.SCRIPT:
                XferDataSmartSensor xds = null;
                // The factory both returns the chosen record and fills xds through the ref
                // argument; xds is then passed to setParameters.
                analogTransferFunction =
                    RXXferFunctionFactorySmartSensor.GetDatabaseTransferFunction(sensor, ProductCode, candidates,
                        ref xds);

                // Both OBUS and SCRIPT records are cast to SmartSensorXfer here, unlike the
                // earlier SCRIPT case, which only needs IXfer.
                var Xfer = (SmartSensorXfer)Activator.CreateInstance(analogTransferFunction.Xfer);
                Xfer.setParameters(xds);
                sensor.Xfer = Xfer;
                sensor.MeasurementTypeString = analogTransferFunction.MeasurementType;
                sensor.DataUnits = analogTransferFunction.UnitSI;
                sensor.Name = analogTransferFunction.Product;
                sensor.ProductCode = analogTransferFunction.ProductCode;
                break;

            default:
                throw new Exception(
                    $"Transfer function type {type} not supported for Product code {ProductCode}");
        }
    }

    /// <summary>
    /// The match ignores surrounding spaces and letter case, so " Dew Point " becomes "dew point"
    /// and maps to TEMP_MEASUREMENT. Several names share one enum value. Some names map explicitly
    /// to UNKNOWN, while any unlisted name returns null.
    /// </summary>
    private static SensorDtoMeasurementType? GetMeasurementTypeEnumFromString(string measurement_type)
    {
        if (string.IsNullOrWhiteSpace(measurement_type))
        {
            return null;
        }

        return measurement_type.Trim().ToLowerInvariant() switch
        {
            "temperature"               => SensorDtoMeasurementType.TEMP_MEASUREMENT,
            "rh"                        => SensorDtoMeasurementType.RH_MEASUREMENT,
            "co2"                       => SensorDtoMeasurementType.CO2_MEASUREMENT,
            "pressure"                  => SensorDtoMeasurementType.PRESSURE_MEASUREMENT,
            "barometric pressure"       => SensorDtoMeasurementType.PRESSURE_MEASUREMENT,
            "diff pressure"             => SensorDtoMeasurementType.DIFF_PRESS_MEASUREMENT,
            "differential pressure"     => SensorDtoMeasurementType.DIFF_PRESS_MEASUREMENT,
            "gauge pressure"            => SensorDtoMeasurementType.GAUGE_PRESSURE_MEASUREMENT,
            "air velocity"              => SensorDtoMeasurementType.WIND_SPEED_MEASUREMENT,
            "wind speed"                => SensorDtoMeasurementType.WIND_SPEED_MEASUREMENT,
            "wind direction"            => SensorDtoMeasurementType.WIND_DIR_MEASUREMENT,
            "gust speed"                => SensorDtoMeasurementType.GUST_SPEED_MEASUREMENT,
            "solar radiation"           => SensorDtoMeasurementType.SOLAR_RAD_MEASUREMENT,
            "rain"                      => SensorDtoMeasurementType.RAIN_MEASUREMENT,
            "par"                       => SensorDtoMeasurementType.PAR_MEASUREMENT,
            "water content"             => SensorDtoMeasurementType.WATER_CONT_MEASUREMENT,
            "wetness"                   => SensorDtoMeasurementType.WETNESS_MEASUREMENT,
            "counts"                    => SensorDtoMeasurementType.COUNTS_MEASUREMENT,
            "water level"               => SensorDtoMeasurementType.WATER_COLUMN_MEASUREMENT,
            "water pressure"            => SensorDtoMeasurementType.WATER_COLUMN_MEASUREMENT,
            "water temperature"         => SensorDtoMeasurementType.TEMP_MEASUREMENT,
            "power"                     => SensorDtoMeasurementType.POWER_MEASUREMENT,
            "current"                   => SensorDtoMeasurementType.CURRENT_MEASUREMENT,
            "dc current"                => SensorDtoMeasurementType.CURRENT_MEASUREMENT,
            "voltage"                   => SensorDtoMeasurementType.VOLTAGE_MEASUREMENT,
            "voltage rms"               => SensorDtoMeasurementType.VOLTAGE_MEASUREMENT,
            "battery"                   => SensorDtoMeasurementType.BATT_MEASUREMENT,
            "battery level"             => SensorDtoMeasurementType.BATT_MEASUREMENT,
            "compressed air flow"       => SensorDtoMeasurementType.COMPRESSED_AIR_FLOW_MEASUREMENT,
            "volatile organic compound" => SensorDtoMeasurementType.VOC_MEASUREMENT,
            "dew point"                 => SensorDtoMeasurementType.TEMP_MEASUREMENT,
            "electrical conductivity"   => SensorDtoMeasurementType.UNKNOWN,
            "millivolts"                => SensorDtoMeasurementType.VOLTAGE_MEASUREMENT,
            "percent on"                => SensorDtoMeasurementType.UNKNOWN,
            "sensor depth"              => SensorDtoMeasurementType.WATER_COLUMN_MEASUREMENT,
            "time on"                   => SensorDtoMeasurementType.UNKNOWN,
            "water flow"                => SensorDtoMeasurementType.WATER_COLUMN_MEASUREMENT,
            "water potential"           => SensorDtoMeasurementType.WATER_COLUMN_MEASUREMENT,

            _ => null
        };
    }

    /// <summary>
    /// Only enabled analog sensors can match; every other sensor returns null so the caller falls
    /// back to the product-code lookup.
    /// </summary>
    private static RxTransferFunctionModel GetAnalogTransferFunction(RxSensorInfoModel sensor)
    {
        // Each nominal maximum is the range's top voltage scaled by 1.026140374. For example,
        // 33 × 1.026140374 = 33.86263234 for the 0_33 entry.
        var AnalogXferFunctons = new Dictionary<AnalogTransferFunctions, double>
        {
            { AnalogTransferFunctions.RAW_VOLTAGE_0_2_5, 2.565350935 },
            { AnalogTransferFunctions.RAW_VOLTAGE_0_5, 5.13070187 },
            { AnalogTransferFunctions.RAW_VOLTAGE_0_10, 10.26140374 },
            { AnalogTransferFunctions.RAW_VOLTAGE_0_20, 20.52280748 },
            { AnalogTransferFunctions.RAW_VOLTAGE_0_33, 33.86263234 }
        };

        // Apply the transfer function if it is an analog sensor
        if (sensor.SensorType is SensorType.AnalogSensor && sensor.Enabled)
        {
            // Any mode other than VOLTAGE goes straight to the fixed record id 224, with no range
            // check.
            if (sensor.AnalogSensorMode == SensorDtoAnalogSensorMode.VOLTAGE)
            {
                foreach (var function in AnalogXferFunctons)
                {
                    // Each window is the nominal maximum ±0.1, and the windows are far apart, so
                    // at most one matches. For example, 5.1 lies inside 5.0307..5.2307 and selects
                    // RAW_VOLTAGE_0_5, whose enum value is used as the record id. A maximum
                    // outside every window returns null.
                    if (sensor.AnalogSensorMaxValue > function.Value - 0.1 &&
                        sensor.AnalogSensorMaxValue < function.Value + 0.1)
                    {
                        var xferFunction = GetTransferFunctionByID((int)function.Key);

                        return xferFunction;
                    }
                }
            }
            else
            {
                return GetTransferFunctionByID(224);
            }
        }

        return null;
    }

    private static RxTransferFunctionModel GetTransferFunctionByID(int Id)
    {
        return TransferFunctions.First(tf => tf.Id == Id);
    }

    /// <summary>
    /// This is an exact, case-sensitive comparison, and it returns an empty list when no record
    /// matches.
    /// </summary>
    private static List<RxTransferFunctionModel> GetTransferFunctionByProductCode(string ProductCode)
    {
        return TransferFunctions.Where(tf => tf.ProductCode == ProductCode).ToList();
    }

    private static RxTransferFunctionModel GetTransferFunctionByProductCodeAndMeasurementType(string ProductCode,
        int MeasurementTypeId)
    {
        // Look for a transfer function that matches the Product code alone - usually there is only 1 transfer function that matches this and it is the one we want
        var tfs = GetTransferFunctionByProductCode(ProductCode);
        
        // With zero or several matches the measurement type id decides. If no id was parsed it is
        // -1, and then only a record with -1 stored would match.
        if (tfs.Count == 1)
        {
            return tfs[0];
        }
        
        // Look for combination of Product Code/Measurement type in the transfer function list
        return TransferFunctions.FirstOrDefault(tf =>
            tf.MeasurementTypeId == MeasurementTypeId &&
            tf.ProductCode == ProductCode);
    }

    // =============================================================================== XE Compatability

    /// <summary>
    /// Try to get a Transfer Function for the measurement type of dew point from the database.
    /// </summary>
    /// <param name="productCode"> Productcode to search for.</param>
    /// <param name="xfer"> The transfer function assocaited with that measurement.</param>
    /// <param name="unitSI"> The units of the measurement.</param>
    /// <param name="subIndex"> OBUS only, otherwise it is left as -1 </param>
    /// <returns></returns>
    public static bool TryGetDewPointXfer(string productCode, out IXfer xfer, out string unitSI, out int subIndex)
    {
        // The out values are set before the search, so a false return leaves the callers with
        // null, null and -1.
        xfer = null;
        unitSI = null;
        subIndex = -1;

        // The comparison with "Dew Point" is exact and case-sensitive, unlike the case-insensitive
        // mapping in GetMeasurementTypeEnumFromString.
        var tf = TransferFunctions.FirstOrDefault(tf =>
            tf.ProductCode == productCode && tf.MeasurementType == "Dew Point");

        
        if (tf == null)
        {
            return false;
        }

        xfer    = (IXfer)Activator.CreateInstance(tf.Xfer);
        unitSI  = tf.UnitSI;
        // A record with no MeasurementTypeId reports -1, the same value used when nothing is
        // found.
        subIndex = tf.MeasurementTypeId ?? -1;
        
        return true;
    }
    
    /// <summary>
    /// The model number is wrapped in a temporary sensor so the same rules apply. A null model
    /// becomes empty, and the empty serial means a battery model resolves to plain "RX2100
    /// BATTERY".
    /// </summary>
    public static string GetProductCode(string modelNumber)
    {
        return BuildProductCode(new RxSensorInfoModel { ModelNumber = modelNumber ?? string.Empty, SerialNumber = string.Empty });
    }

    private static void BuildMeasurementTypeAndProductCode(RxSensorInfoModel sensorInfo, ref string ProductCode,
        ref int MeasurementTypeId)
    {
        MeasurementTypeId = -1; // Start by assuming No Measurement Type

        // Some Product numbers have the model number as
        // EG: RX2100 BATTERY  - in this case need to find the position of P or S in the serial number to determine the ProductCode
        //     RX2100 BATTERY P    Primary Battery
        //     RX2100 BATTERY S    Secondary Battery

        ProductCode = BuildProductCode(sensorInfo);

        // The measurement type id is the text after the first '-' in the serial number. For
        // example, "12345-3" gives 3.
        var measurementStart = sensorInfo.SerialNumber.IndexOf('-');

        // This guard skips serials with no dash or nothing after it, such as "123-", which keep
        // -1. A non-numeric suffix such as "123-P" makes int.TryParse set the id to 0, not -1.
        if (measurementStart >= 0 && measurementStart + 1 < sensorInfo.SerialNumber.Length)
        {
            int.TryParse(sensorInfo.SerialNumber.Substring(measurementStart + 1), out MeasurementTypeId);
        }
    }

    /// <summary>
    /// Battery models pick a variant from the serial suffix. Models containing a dash after the
    /// first character keep only their first two dash-separated fields. The model "S-FS-TRMSA", and
    /// any model with no dash or a leading dash, is returned unchanged.
    /// </summary>
    private static string BuildProductCode(RxSensorInfoModel sensor)
    {
        // Battery is special, has no measurement type
        if (sensor.ModelNumber.Equals("RX2100 BATTERY", StringComparison.OrdinalIgnoreCase))
        {
            // For example, serial "998-P" gives "RX2100 BATTERY PRIMARY". A serial with neither
            // suffix falls through to the plain battery code.
            if (sensor.SerialNumber.EndsWith("-P"))
            {
                return "RX2100 BATTERY PRIMARY";
            }
            if (sensor.SerialNumber.EndsWith("-S"))
            {
                return "RX2100 BATTERY SECONDARY";
            }

            return "RX2100 BATTERY";
        }
        
        if (!sensor.ModelNumber.Equals("S-FS-TRMSA", StringComparison.OrdinalIgnoreCase)
            && sensor.ModelNumber.IndexOf("-") > 0)
        {
            // Only the first two fields are kept, so "ABC-DEF-GHI" becomes "ABC-DEF" and "ABC-DEF"
            // stays as it is.
            var fields = sensor.ModelNumber.Split('-');
            var productCode = sensor.ModelNumber;
            if (fields != null && fields.Length >= 1)
            {
                productCode = fields[0];
                if(fields.Length > 1) 
                {
                    productCode = $"{productCode}-{fields[1]}";
                }
            }
            
            // XE uses a generic analog type for all of its analog sensors (hilo inputs notwithstanding)
            if (sensor.SensorType == SensorType.AnalogSensor && productCode.Contains("CVIAMODEL"))
            {
                // The check is case-sensitive and runs only for analog sensors, so a non-analog
                // sensor with the same model keeps its split product code.
                return "EXT-ANALOG";
            }
            
            return productCode;
        }

        return sensor.ModelNumber;
    }
}
