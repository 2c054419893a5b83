/*
 * Computes a new gain and offset for a DO sensor in two steps and stores them in device EEPROM
 * through USB commands. Each step first loads the stored EEPROM calibration if it is not yet read,
 * then takes a reading with NEWREAD. It undoes the logger's own calibration to get a raw value and
 * reapplies the EEPROM calibration. Perform100SaturationDOCalibration must run before
 * Perform0SaturationCalibration, because the 0% step reuses the saturation value and the
 * calibrated 100% reading left in fields. WriteCalibrationAsync range-checks the result and writes
 * it with a UTC timestamp in four-byte blocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using LorraVex.Common;
using LorraVex.Commands;
using LorraVex.Commands.USBCommands;
using LorraVex.Logs;
using LorraVex.Sensors;
using LorraVex.Utilities;

namespace LorraVex.Devices.Calibration.DO
{
    public class U26DoCalibrationProcess
    {
private readonly Device telnotroDevice;
private readonly ILogger _logger;

/// <summary>
/// The calibration the logger applied to the readings it reports, used here only to reverse that
/// calibration.
/// </summary>
private float _loggerGain;
private float _loggerOffset;

/// <summary>
/// A value of -1 marks values not yet read from EEPROM, and both calibration steps load them on
/// demand.
/// </summary>
private float _eepromGain;
private float _eepromOffset;

/// <summary>
/// Each stays -1 until the matching step has run.
/// </summary>
private double _do100Sat;
private double _do100Val;
private double _do0Val;

public float Gain { get; private set; }
public float Offset { get; private set; }

public double DO100Sat => _do100Sat;

public double DO100Val => _do100Val;

public double DO0Val => _do0Val;

private bool _isNormalReadingsRunning;
private CancellationTokenSource _cancellationTokenSource;
/// <summary>
/// Each EEWRITE command carries this many bytes, so the 16-byte record takes four commands.
/// </summary>
private const int EEPROM_WRITE_BLOCK_SIZE = 4;

public U26DoCalibrationProcess(Device device, ILogger logger)
{
    this.telnotroDevice = device;
    this._logger = logger;


    if (device.Properties.EEPROMData?.Value != null)
    {
        // The first two floats of channel 0's calibration bytes are the logger gain and offset.
        // Without EEPROM data, the identity calibration of 1 and 0 is assumed.
        var calibValues = UtilityMethods.ToFloatArray(device.Properties.EEPROMData.Value.Channels[0].ChannelCalib);
        _loggerGain = calibValues[0];
        _loggerOffset = calibValues[1];
    }
    else
    {
        _loggerGain = 1.0f;
        _loggerOffset = 0.0f;
    }

    _eepromGain = -1.0f;
    _eepromOffset = -1.0f;

    _do0Val = _do100Sat = _do100Val = -1;
}

public async System.Threading.Tasks.Task<bool> Perform100SaturationDOCalibration(float baroPressure, float elevation)
{
    // A failed read leaves the sentinel in place, so the step returns false instead of using -1 as
    // a gain.
    if (this._eepromGain == -1.0f || this._eepromOffset == -1.0f)
    {
        await ReadCalibrationDataFromEEPromAsync();

        if (this._eepromGain == -1.0f || this._eepromOffset == -1.0f)
            return false;
    }


    var pressureatm = this.CalculateBaroPressureInAtm(baroPressure);
    // Pressure is converted from kPa to atmospheres and then lowered by the elevation correction.
    pressureatm -= this.CalculateBaroHeightAdjustment(elevation);

    _logger.Debug($"Baro pressure value in ATM {pressureatm}. Baro in kpa {baroPressure}. Elevation in meters {elevation}");

    var measureData = await GetMeasurementAsync();
    if (measureData == null) return false;

    // Item1 is the DO reading and Item2 is the temperature.
    _do100Val = measureData.Item1;

    _logger.Debug($"DO 100% reading got from NewRead {_do100Val}");


    //Reverse the values to get uncalibrated value 
    var unCalc100Raw = this.UnCalibrateValue(_do100Val, _loggerGain, _loggerOffset);

    // -1 also serves as the zero-gain failure value, so a computed value of exactly -1 ends the
    // step too.
    if (unCalc100Raw == -1)
        return false;

    _logger.Debug($"Uncalibrated reading 100% {unCalc100Raw}");


    //for calculation we need calibrated logger raw value. 100% calibration is the first.
    _do100Val = this.CalibrateValue(unCalc100Raw, _eepromGain, _eepromOffset);

    if (_do100Val == -1)
        return false;

    _logger.Debug($"Calibrated reading 100% {_do100Val}");


    // A salinity factor of 1.0 leaves the computed saturation unscaled.
    _do100Sat = this.CalculateDO100PercentSaturation(measureData.Item2, pressureatm, 1.0);

    _logger.Debug($"100% saturated value {_do100Sat}");

    // A do0 of -1 selects the single-point form, gain = (sat − previous offset) / raw. The offset
    // is then kept unchanged.
    Gain = (float)this.CalculateGain(_do100Sat, unCalc100Raw, -1, _eepromOffset);

    // For example, saturation 8.5, previous offset 0.2 and raw 8.0 give gain (8.5 − 0.2) / 8.0 =
    // 1.0375, and 8.0 × 1.0375 + 0.2 = 8.5.
    _logger.Debug($"100% Gain {Gain}");


    Offset = (float)this.CalculateOffset(-1, Gain, _eepromOffset);

    _logger.Debug($"100% Offset {Offset}");

    return true;
}

/// <summary>
/// Depends on _do100Sat and _do100Val from Perform100SaturationDOCalibration; if that step has not
/// run, both are still -1.
/// </summary>
public async System.Threading.Tasks.Task<bool> Perform0SaturationCalibration()
{
    if (this._eepromGain == -1.0f || this._eepromOffset == -1.0)
    {
        await ReadCalibrationDataFromEEPromAsync();

        if (this._eepromGain == -1.0f || this._eepromOffset == -1.0f)
            return false;
    }

    var measureData = await GetMeasurementAsync();

    if (measureData == null)
        return false;

    this._do0Val = measureData.Item1;

    _logger.Debug($"DO 0% reading got from NewRead {_do0Val}");

    //Reverse the values to get uncalibrated value 
    var unCalcRaw = this.UnCalibrateValue(_do0Val, _loggerGain, _loggerOffset);

    if (unCalcRaw == -1)
        return false;

    _logger.Debug($"Uncalibrated reading 0% {unCalcRaw}");

    //for calculation we need calibrated logger raw value.
    this._do0Val = this.CalibrateValue(unCalcRaw, _eepromGain, _eepromOffset);

    if (this._do0Val == -1)
        return false;

    _logger.Debug($"Calibrated reading 0% {_do0Val}");

    //for calculation we need calibrated logger raw value.
    var unCalcDO100 = this.UnCalibrateValue(_do100Val, _eepromGain, _eepromOffset);

    // Undoes the EEPROM calibration applied in the 100% step. With EEPROM gain 1.1 and offset 0.2,
    // a stored 9.0 returns to raw 8.0.
    _logger.Debug($"Uncalibrated reading 100% from 0% {unCalcDO100}");

    // Two-point gain = sat / (raw100 − raw0). A zero span yields 0, which the write range check
    // then rejects.
    Gain = (float)this.CalculateGain(_do100Sat, unCalcDO100, unCalcRaw, _eepromOffset);

    // For example, saturation 8.5, raw100 8.0 and raw0 0.5 give gain 8.5 / 7.5 ≈ 1.1333.
    _logger.Debug($"0% Gain {Gain}");

    // An offset of −gain × raw0 maps raw0 to 0. With gain 1.1333 and raw0 0.5 it is about −0.5667,
    // and raw100 8.0 then maps to 8.5.
    Offset = (float)this.CalculateOffset(unCalcRaw, Gain, _eepromOffset);

    _logger.Debug($"0% Offset {Offset}");

    return true;
}

public async System.Threading.Tasks.Task<bool> WriteCalibrationAsync(float gain, float offset)
{
    // A gain outside 0.5–1.5 or an offset outside −1 to 1 is refused before anything is written.
    if (gain < 0.5 || gain > 1.5 || offset < -1 || offset > 1)
    {
        return false;
    }

    // Record layout: bytes 0–7 hold the timestamp, bytes 8–11 the gain and bytes 12–15 the offset.
    var calibData = new byte[16];

    //take UTC time
    var time = DateTime.UtcNow;

    //Add time 
    Array.Copy(UtilityMethods.ConvertDateTimeToByteArray(time),
        0,
        calibData,
        0,
        8);

    //Add Gain and Offset
    var gainData = UtilityMethods.ConvertFloatToBytes(gain);
    var offsetData = UtilityMethods.ConvertFloatToBytes(offset);


    Array.Copy(gainData, 0, calibData, 8, 4);
    Array.Copy(offsetData, 0, calibData, 12, 4);

    _logger.Debug(@"Writing data in EEPRom Calibration data => " + BitConverter.ToString(calibData).Replace('-', ' '));

    // Runs four passes, sending buffer offsets 0, 4, 8 and 12 with position arguments 12, 16, 20
    // and 24.
    for (int iBlocks = calibData.Length / EEPROM_WRITE_BLOCK_SIZE,
        iLoop = 0,
        iDtfp = 12,
        iBufPtr = 0;
        iLoop < iBlocks;
        iLoop++,
        iDtfp += EEPROM_WRITE_BLOCK_SIZE,
        iBufPtr += EEPROM_WRITE_BLOCK_SIZE)
    {
        var eeWriteCommand = new CommandEEWRITE(_logger, iDtfp, calibData, iBufPtr, EEPROM_WRITE_BLOCK_SIZE);


        var eeWriteCommandResponse =
            await telnotroDevice.ExecuteCommand(eeWriteCommand, CancellationToken.None);

        // Stops at the first failing block; blocks already written are left as they are.
        if (eeWriteCommandResponse.CommandStatus != STATUS_CODES.STATUS_OK)
        {
            _logger.Debug($"EEWrite command Failed. at loop no:{iLoop}. Status of command {eeWriteCommandResponse.CommandStatus}");
            //return failed
            return false;
        }
    }

    _logger.Debug("Calibration data written successfully.");

    return true;
}

public async System.Threading.Tasks.Task<byte[]> ReadCalibrationDataFromEEPromAsync()
{
    _logger.Debug($"Reading calibration info from EERead for U26");

    var eeReadCommand = new CommandEEREAD(_logger, 0);

    var eeReadCommandResponse = await telnotroDevice.ExecuteCommand(eeReadCommand, CancellationToken.None);

    if (eeReadCommandResponse.CommandStatus == STATUS_CODES.STATUS_OK)
    {
        // Bytes 20–27 of the response are parsed as the EEPROM gain and offset.
        var calibData = UtilityMethods.ToFloatArray(eeReadCommandResponse.ResponseData
            .Skip(20)
            .Take(2 * sizeof(float))
            .ToArray());

        _eepromGain = calibData[0];
        _eepromOffset = calibData[1];

        _logger.Information($"Calibration read from EEPRom Gain => {_eepromGain}, Offset => {_eepromOffset}");

        // Returns the 16 bytes starting at offset 12; the calibration steps here ignore this value
        // and check the fields instead.
        return eeReadCommandResponse.ResponseData
            .Skip(12)
            .Take(sizeof(double) * 2)
            .ToArray();
    }

    _logger.Debug("EERead command failed.");

    // On failure, the gain and offset fields keep their earlier values.
    return null;
}

private async System.Threading.Tasks.Task<Tuple<double, double>> GetMeasurementAsync()
{
    _logger.Debug("Getting DO reading from logger");

    // The EEPROM gain and offset are passed along with the read command.
    var data = new CommandNEWREAD(_logger, 0x0929, new List<float[]> { new[] { _eepromGain, _eepromOffset } });

    var newReadResponse = await telnotroDevice.ExecuteCommand(data, CancellationToken.None);

    if (newReadResponse.CommandStatus == STATUS_CODES.STATUS_OK)
    {
        // The values come from the command object's ParameterDetails after it has run, DO first
        // and then temperature.
        return new Tuple<double, double>(
            (double)data.ParameterDetails[SensorType.DOFreshwater],
            (double)data.ParameterDetails[SensorType.Temperature]);
    }



    _logger.Debug("NewRead command Failed");

    return null;
}


private double UnCalibrateValue(double calibratedValue, double gain, double offset)
{
    // A zero gain would divide by zero, so -1 is returned as a failure marker.
    if (gain == 0)
    {
        return -1;
    }

    // Inverse of CalibrateValue, for example (9.0 − 0.2) / 1.1 = 8.0.
    return ((calibratedValue - offset) / gain);
}

private double CalibrateValue(double rawValue, double gain, double offset)
{
    if (gain == 0)
    {
        return -1;
    }

    return ((rawValue * gain) + offset);
}

private double CalculateGain(double do100SatValue, double do100Value, double do0Value, double previousOffset)
{
    if (do0Value == -1)
    {
        return ((do100SatValue - previousOffset) / do100Value);
    }
    else if (do100Value == do0Value)
    {
        return 0;
    }
    else
    {
        return (do100SatValue / (do100Value - do0Value));
    }
}

private double CalculateOffset(double do0Value, double gain, double previousOffset)
{
    if (do0Value == -1)
    {
        return (previousOffset);
    }
    else
    {
        return (-1.0 * gain * do0Value);
    }
}

private double CalculateBaroPressureInAtm(double pressureInKpa)
{
    // Converts kPa to atmospheres, so 101.325 kPa gives about 1.0.
    return (pressureInKpa * 0.009869233);
}

private double CalculateBaroHeightAdjustment(double elevation)
{
    // Returns exactly 0 at elevation 0; the formula's constant term alone would give about
    // −0.000157.
    if (elevation == 0)
    {
        return 0;
    }

    return ((0.0 - (0.000004100537295944691 * elevation * elevation)) +
            0.09022309712074634 * elevation - 0.1190476190476189) * 0.0013157895568;
}

private double CalculateDO100PercentSaturation(double temperatureC, double pressureAtm, double salinityCorrection)
{
    // The exponential terms use kelvin, while the part4 correction uses Celsius.
    double temperatureK = temperatureC + 273.15;

    double part1 = Math.Exp((0.0 - 0.58958100) + (326.785 / temperatureK) - (45284.1 / (temperatureK * temperatureK)));
    double part2 = Math.Exp(
        11.8571 -
        (3840.7 / temperatureK) -
        (216961 / (temperatureK * temperatureK)));

    double part3 = Math.Exp(3.71814 + (5596.17 / temperatureK) - (1049668.0 / (temperatureK * temperatureK)));
    const double molecularWeight = 18.0152;

    double part4 = 0.000975 - (0.00001426 * temperatureC) + (0.00000006436 * temperatureC * temperatureC);

    // The result scales linearly with salinityCorrection.
    return (3.19988e+07 * (part1 *
        ((0.20946 * (pressureAtm - part2)) * (1.0 - (part4 * pressureAtm))) /
        (part3 * molecularWeight)) *
        salinityCorrection);
}
    }
}
