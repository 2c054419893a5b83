/*
 * Gives every event name and every screen, report or measurement label a number in a single
 * int-backed enum. Event names take 0 to 83, and labels run from 84 to the last member at 468. No
 * member has an explicit value, so each number comes from declaration order alone, and the
 * trailing comments only record it. The type's default value is 0, EventNameEventButtonUp. An int
 * outside 0 to 468 cast to this type gives a value with no name.
 */
using System;
using System.Linq;

namespace LorraVex.Common
{
    /// <summary>
    /// Members carry no explicit values, so each one's number is its position in the list;
    /// inserting, removing or reordering any member shifts every later number.
    /// </summary>
    public enum ResourceKey
    {
        /// <summary>
        /// The trailing numbers record positions in the sequence; they hold only while no member
        /// above them is added or removed.
        /// </summary>
        EventNameEventButtonUp,				//	0.
        /// <summary>
        /// This member is 1. The member above it is 0, which is also what default(ResourceKey) and
        /// an unassigned field of this type hold.
        /// </summary>
        EventNameEventButtonDown,				//	1.
        /// <summary>
        /// Reserved2 to Reserved5 fill positions 2 to 5. Deleting any one of them would pull
        /// EventNameEventHostConnect below 6 and move every later member down with it.
        /// </summary>
        EventNameEventReserved2,				//	2.
        EventNameEventReserved3,				//	3.
        EventNameEventReserved4,				//	4.
        EventNameEventReserved5,				//	5.
        EventNameEventHostConnect,			//	6.
        EventNameEventExtLineEvt,				//	7.
        /// <summary>
        /// In the LineN open and close pairs, open is 6 + 2N and close is 7 + 2N. For N = 2 that
        /// gives 10 and 11, matching the trailing numbers.
        /// </summary>
        EventNameEventLine1Open,				//	8.
        EventNameEventLine1Close,				//	9.
        EventNameEventLine2Open,				//	10.
        EventNameEventLine2Close,				//	11.
        EventNameEventLine3Open,				//	12.
        EventNameEventLine3Close,				//	13.
        EventNameEndofFile,					//	14.
        EventNameHostConnected,				//	15.
        EventNameStarted,						//	16.
        EventNameStopped,						//	17.
        /// <summary>
        /// EventNameButtonUp (18) and EventNameButtonDown (19) are separate values from
        /// EventNameEventButtonUp (0) and EventNameEventButtonDown (1), not aliases of them. A
        /// switch on one pair does not match the other.
        /// </summary>
        EventNameButtonUp, 					//	18.
        EventNameButtonDown,					//	19.
        EventNameBadBattery,					//	20.
        EventNameGoodBattery,					//	21.
        EventNameSafeShutdownLowBattery,		//	22.
        EventNameButton2Up,					//	23.
        EventNameButton2Down,					//	24.
        /// <summary>
        /// ReservedA to ReservedE hold 25 to 29, so EventNameCustomEvent lands on 30 only while all
        /// five of them stay in place.
        /// </summary>
        EventNameReservedA,					//	25.
        EventNameReservedB,					//	26.
        EventNameReservedC,					//	27.
        EventNameReservedD,					//	28.
        EventNameReservedE,					//	29.
        EventNameCustomEvent,					//	30.
        EventNameNewInterval,					//	31.
        EventNameBlockCount,					//	32.
        EventNameAlarmCount,					//	33.
        EventNameBEHEnd,						//	34.
        /// <summary>
        /// Reserved14 to Reserved17 hold 35 to 38, which puts the first channel alarm at 39.
        /// </summary>
        EventNameReserved14,					//	35.
        EventNameReserved15,					//	36.
        EventNameReserved16,					//	37.
        EventNameReserved17,					//	38.
        /// <summary>
        /// Each ChanN pair lists tripped before cleared. Tripped is 37 + 2N and cleared is 38 + 2N;
        /// for N = 3 that gives 43 and 44.
        /// </summary>
        EventNameChan1AlarmTripped,			//	39.
        EventNameChan1AlarmCleared,			//	40.
        EventNameChan2AlarmTripped,			//	41.
        EventNameChan2AlarmCleared,			//	42.
        EventNameChan3AlarmTripped,			//	43.
        EventNameChan3AlarmCleared,			//	44.
        EventNameChan4AlarmTripped,			//	45.
        EventNameChan4AlarmCleared,			//	46.
        EventNameInternalCalibration,			//	47.
        EventNameHostCalibration,				//	48.
        EventNameCalibrationFailure,			//	49.
        EventNameDataEvent,					//	50.
        EventNameStartedOffset,				//	51.
        EventNameNextSample,					//	52.
        EventNameLineLoss,					//	53.
        EventNameLineResume,					//	54.
        EventNameReferenceLevel,				//	55.
        /// <summary>
        /// The number here ends in a comma, not a period, unlike its neighbours; the position is
        /// still 56.
        /// </summary>
        EventNameWaterDensity,				//	56,
        EventNameReferenceTime,				//	57.
        EventNameProbeRemoved,				//	58.
        EventNameProbeAttached,				//	59.
        EventNameCheckMissed,					//	60.
        EventNameWaterDetect,					//	61.
        /// <summary>
        /// The pH calibration events take 63 to 66. EventNamepHCalibrationTime and
        /// EventNamepHCalibrationBuffers are split off from them at 73 and 74, after the burst
        /// data.
        /// </summary>
        EventNameLowPowerWarning,				//	62.
        EventNameStartpHCalibration,			//	63.
        EventNameEndpHCalibration,			//	64.
        EventNameCancelpHCalibration,			//	65.
        EventNamepHCalibrationValues,			//	66.
        EventNameBatteryData,					//	67.
        /// <summary>
        /// Burst data for channel N is 67 + N, so channel 4 is 71, and EventNameEndBurstData
        /// follows directly at 72.
        /// </summary>
        EventNameChan1BurstData,				//	68.
        EventNameChan2BurstData,				//	69.
        EventNameChan3BurstData,				//	70.
        EventNameChan4BurstData,				//	71.
        EventNameEndBurstData,				//	72.
        EventNamepHCalibrationTime,			//	73.
        EventNamepHCalibrationBuffers,		//	74.
        /// <summary>
        /// EventNameSensorPlugged and EventNameSensorUnplugged are 75 and 76, distinct from
        /// EventNameProbeRemoved and EventNameProbeAttached at 58 and 59.
        /// </summary>
        EventNameSensorPlugged,				//	75.
        EventNameSensorUnplugged,				//	76.
        EventNameUserEvent,					//	77.
        EventNameLogged,						//	78.
        /// <summary>
        /// The start/stop and next/clear pairs put Down before Up, which reverses the Up-then-Down
        /// order of the earlier button pairs at 0, 18 and 23.
        /// </summary>
        EventNameStartStopButtonDown,			//	79.
        EventNameStartStopButtonUp, 			//	80.
        EventNameNextClearButtonDown, 		//	81.
        EventNameNextClearButtonUp, 			//	82.
        /// <summary>
        /// This member ends the event names; every entry after it is a screen or report label.
        /// </summary>
        EventLowPower,						//	83.

        #region UX RESOURCES
        /// <summary>
        /// Data and Info tabs (dropdown) used in data formatting
        /// </summary>

        LabelHOBOData,                      //  84.
        /// <summary>
        /// The label block follows EventLowPower with no gap and no explicit start value. Adding or
        /// removing any event member above it moves the first label off 84 and shifts every label
        /// after it.
        /// </summary>
        LabelEventsData,                    //  85.
        LabelDetails,                       //  86.
        LabelDaily,                         //  87.


        /// <summary>
        /// Data and Info tabs (summary) used in Setup Sheet
        /// </summary>
        LabelConfguredBy,                   //  88.
        LabelStartedBy,                     //  89.
        LabelCheckedBy,                     //  90.
        LabelDownloadedBy,                  //  91.

        LabelDailyMinimum,                  //  92.
        LabelDailyMaximum,                  //  93.
        LabelDailyAverage,                  //  94.

        MessageToknowMoreAboutOnsetProducts,//  95.
        CopyRightInformation,               //  96.


        /// <summary>
        /// Info menu titles
        /// </summary>
        TitleDevices,                       //  97.
        /// <summary>
        /// The trailing numbers from here on drop the final period, but they still count positions
        /// in the same sequence.
        /// </summary>
        TitleCalibrations,                  //  98
        TitleSeries,                        //  99

        /// <summary>
        /// Devices title strings
        /// </summary>
        TitleDeviceInfo,                    //  100
        TitleDeploymentInfo,                //  101
        TitleAlarmSettings,                 //  102
        TitleBurstSettings,                 //  103
        TitleSeriesStatistics,              //  104

        TitleProduct,                       //  105.
        TitleSerialNumber,                  //  106.
        TitleFirmwareVersion,               //  107.
        TitleManufacturer,                  //  108.
        TitleDeviceMemory,                  //  109.
        TitleHeaderCreated,                 //  110.
        TitleName,                          //  111.
        TitleLocation,                      //  112.
        TitleGroupName,                     //  113.
        TitleDeploymentNumber,              //  114.
        TitleWrapEnabled,                   //  115.
        TitleConfigureDate,                 //  116.
        TitleLoggingInterval,               //  117.
        TitleAudibleAlarms,                 //  118.
        TitleShowLED,                       //  119.
        TitleBluetoothAlwaysOn,             //  120.
        TitleUploadDataVia,                 //  121.


        /// <summary>
        /// Calibrations titles
        /// </summary>
        TitleCalibrationPoint,              //  122
        TitleReferenceWaterLevel,           //  123
        TitleReferenceTime,                 //  124
        /// <summary>
        /// TitleWaterDensity is 125. It is a different value from EventNameWaterDensity at 56 and
        /// from TitleWaterDensityDerived at 166.
        /// </summary>
        TitleWaterDensity,                  //  125


        /// <summary>
        /// Series
        /// </summary>
        TitleSamples,                       //  126
        TitleMax,                           //  127
        TitleMin,                           //  128
        TitleAvg,                           //  129
        TitleStdDev,                        //  130
        TitleFirstSampleTime,               //  131
        TitleLastSampleTime,                //  132

        TitleAlarmDuration,             //  133
        TitleSensorAlarmMode,           //  134
        TitleHighAlarmValue,            //  135
        TitleLowAlarmValue,             //  136
        TitleHighBurstValue,            //  137
        TitleLowBurstValue,            //  138
        TitleSensorsInLimits,           //  139
        TitleAlarmButtonPressed,        //  140
        TitleLoggerReconfigured,        //  141
        TitleMaintainVisualAlarmsUntil, //  142

        /// <summary>
        /// Pause Options Screen
        /// </summary>
        TitleLoggingMode,               //  143
        TitleNeverWrapWhenFull,         //  144
        TitleOnButtonPush,              //  145
        TitlePauseOnButtonPush,         //  146
        TitleAllowButtonRestart,        //  147
        TitleAfter,                     //  148
        TitleOnDateTime,                //  149
        TitleStopLogging,               //  150
        TitleStartLogging,              //  151
        TitleNowCurrentTimeAbove,       //  152
        TitleOnNextLoggingInterval,     //  153
        TitleStartAfterSeconds,         //  154
        TitleDate,                      //  155

        TitleWhenMemoryFills,           //  156
        TitleFixedNormal,               //  157

        /// <summary>
        /// TitleMaximum, TitleMinimum and TitleAverage (158 to 160) are distinct from TitleMax,
        /// TitleMin and TitleAvg at 127 to 129.
        /// </summary>
        TitleMaximum,                   //  158
        TitleMinimum,                   //  159
        TitleAverage,                   //  160
        TitleStandardDeviation,         //  161
        Titlesecond,                    //  162

        TitleBurstLoggingMode,     //  163
        TitleStatsOnly,                  //  164

        TitleCalibration,	                //165
        TitleWaterDensityDerived,           //166

        /// <summary>
        /// The trailing numbers stop after this member; later positions follow on implicitly from
        /// 167.
        /// </summary>
        TitleShowLCD,                       //	167

        /// <summary>
        /// Untagged positions continue counting from 167, so this member is 168 and TitleWrapCount
        /// is 169.
        /// </summary>
        TitleSamplingInterval,

        TitleWrapCount,

        /// DashBoard Strings
        TextInterval,

        /// <summary>
        /// TextInterval is 170, and the dashboard texts run through TextNotConfigured at 176.
        /// </summary>
        TextSample,

        TextSamples,

        TextSeries,

        TextSlope,

        TextOffset,

        TextNotConfigured,

        /// <summary>
        /// The first run of measurement types covers 177 to 197, ending at MeasurementTypeDewPoint.
        /// The measurement types further down do not continue this run.
        /// </summary>
        MeasurementTypeTemperature,
        MeasurementTypeRH,
        MeasurementTypeCO2,
        MeasurementTypeDiffPressure,
        /// <summary>
        /// MeasurementTypeDiffPressure (180) and MeasurementTypeDifferentialPressure (181) are two
        /// distinct values, so a switch or dictionary keyed on one of them treats the other as a
        /// different key.
        /// </summary>
        MeasurementTypeDifferentialPressure,
        MeasurementTypeAbsolutePressure,
        MeasurementTypeBarometricPressure,
        MeasurementTypeWaterLevel,
        MeasurementTypeLightIntensity,
        MeasurementTypeMillivolts,
        MeasurementTypepH,
        MeasurementTypeACCurrent,
        MeasurementTypeDCCurrent,
        MeasurementTypeVoltage,
        MeasurementTypeCurrent,
        MeasurementTypeAirVelocity,
        MeasurementTypeCompressedAirflow,
        MeasurementTypeGaugePressure,
        MeasurementTypePower,
        MeasurementTypeVolatileOrganicCompound,
        MeasurementTypeDewPoint,

        /// <summary>
        /// The units take 198 to 221 and end with MeasurementUnitUnknown.
        /// </summary>
        MeasurementUnitTemp,
        MeasurementUnitRH,
        MeasurementUnitPressure,
        MeasurementUnitBattery,
        MeasurementUnitCO,
        MeasurementUnitCO2,
        MeasurementUnitLight,
        MeasurementUnitSignal,
        MeasurementUnitEvent,
        MeasurementUnitMemory,
        MeasurementUnitACCurrent,
        MeasurementUnitVoltage,
        MeasurementUnitAirVelocity,
        MeasurementUnitCompressedAirflow,
        MeasurementUnitDifferentialPressure,
        MeasurementUnitGaugePressure,
        MeasurementUnitPower,
        MeasurementUnitVolatileOrganiccompound,
        MeasurementUnitDCCurrent,
        MeasurementUnitDewPoint,
        MeasurementUnitMillivolts,
        MeasurementUnitpH,
        MeasurementUnitDepth,
        MeasurementUnitUnknown,

        /// <summary>
        /// ButtonNameNo is 222 and ButtonNameYes is 223. The run then continues through the
        /// water-detect pair, which ends at 229.
        /// </summary>
        ButtonNameNo,
        ButtonNameYes,

        LabelOn,
        LabelOff,

        MessageReadingOut,
        MessageForceReadingOut,

        WaterDetectIn,
        WaterDetectOut,



        /// <summary>
        /// These follow the water-detect labels in declaration order, not the earlier measurement
        /// types, so their numbers come after those labels.
        /// </summary>
        MeasurementTypeConductivity,
        /// <summary>
        /// Each type and its unit sit on adjacent numbers, after MeasurementTypeConductivity at
        /// 230. Volumetric water content is 231 and 232, permittivity 233 and 234, and field
        /// capacity 235 and 236.
        /// </summary>
        MeasurementTypeVolumetricWaterContent,
        MeasurementUnitVolumetricWaterContent,
        MeasurementTypeApperentDielectricPermittivity,
        MeasurementUnitApperentDielectricPermittivity,
        MeasurementTypePercentFieldCapacity,
        MeasurementUnitPercentFieldCapacity,

        ///alarm strings
        LabelTemp,
        LabelRH,
        LabelProbe,
        LabelAmbient,
        LabelAlarmOutOfRange,
        LabelAlarmTripped,
        LabelAlarmCleared,
        LabelAlarmInRange,

        ///report strings
        TitleUserId,
        TitleIndex,
        TitleTime,
        TitleReadings,

        LabelConnected,

        SensorNameTemp,
        SensorNameRH,

        HighAlarmTypeLabel,
        HighLowAlarmTypeLabel,
        LowAlarmTypeLabel,
        ProbeAlarmTypeLabel,

        /// <summary>
        /// PDF Table Data
        /// </summary>
        PDFTableDateTimeLabel,
        PDFTableEventLabel,
        PDFTableUserLabel,
        PDFTableLatLabel,
        PDFTableLongLabel,
        PDFTableAlarmTypeLabel,
        PDFTableDurationLabel,
        PDFTableMinMaxLabel,
        PDFTableOutRangeLabel,
        PDFTableInRangeLabel,
        PDFTableAmbientLabel,

        /// <summary>
        /// PDF Table Statistics
        /// </summary>
        PDFFirstSampleLabel,
        PDFCumulativeLabel,
        PDFConsecutiveLabel,
        PDFAlarmLabel,
        PDFNoAlarmLabel,
        PDFAlarmStateYes,
        PDFAlarmStateNo,
        PDFTableMeanAvgLabel,
        PDFStatisticsTitle,
        PDFTableStdDevLabel,
        PDFTableMinimumLabel,
        PDFTableMaximumLabel,
        PDFTableMeanKineticTempLabel,
        PDFTableStatisticsLabel,

        /// <summary>
        /// PDF Report Title
        /// </summary>
        PDFAuditReportTitle,
        PDFDailyStatsTitle,
        PDFAlarmReportTitle,
        PDFStartDateAlarmLabel,
        PDFEndDateAlarmLabel,

        /// <summary>
        /// Human readable version of StopStart event while uploading from device.
        /// </summary>
        LabelEventConfigured,
        LabelEventDownloaded,
        LabelEventStarted,
        LabelEventChecked,

        LocationDisabledLabel,
        LocationNotAvailableLabel,

        LabelAccount,
        ProbeNote,

        /// <summary>
        /// EventNameSafeShutdown is 294 and sits among the app labels, far from
        /// EventNameSafeShutdownLowBattery at 22. The two are distinct values.
        /// </summary>
        EventNameSafeShutdown,
        AppInfoTitle,
        AppNameTitle,
        AppVersionTitle,
        AppName,

        PDFHumidityAlarmReportTitle,
        PDFTemperatureAlarmReportTitle,

        /// <summary>
        /// Config Options Soil Types
        /// </summary>
        ConfigOptionSoilTypeMineral,
        ConfigOptionSoilTypeSoilLess,
        ConfigOptionSoilTypeDEPermittivity,
        ConfigNameFieldCapacity,
        ConfigNameSoilType,
        ConfigNameFieldCapacityEnabled,
        FieldCapacityLabel,
        TitlePauseOptions,
        LabelNoneSelected,
        LabelHour,
        LabelMinutes,
        LabelSeconds,
        LabelNone,
        /// <summary>
        /// This member is 314. Its name matches System.DateTime, but outside the enum it is only
        /// reached as ResourceKey.DateTime, so the two do not clash.
        /// </summary>
        DateTime,

        /// <summary>
        /// Points Cal Strings
        /// </summary>
        ConfigMeasuredConductivity,
        ConfigRefConductivity,
        ConfigTemperature,

        /// <summary>
        /// Logging
        /// </summary>
        LoggingIndefinitelyLabel,
        PauseIntervalLabel,
        RepeatIntervalLabel,
        SamplesNotMatchinggDurationError,

        //Conductivity
        MeasurementTypeSpecificConductivity,
        MeasurementUnitSpecificConductivity,
        /// <summary>
        /// Type and unit alternate here. Specific conductivity is 322 and 323, practical salinity
        /// is 324 and 325, and dissolvable solids are 326 and 327.
        /// </summary>
        MeasurementTypePracticalSalinity,
        MeasurementUnitPracticalSalinity,
        MeasurementTypeTotalDissolvableSolids,
        MeasurementUnitTotalDissolvableSolids,

        /// <summary>
        /// These channel alarm names have no channel number, unlike the per-channel names 39 to 46,
        /// and come much later in the sequence.
        /// </summary>
        EventNameChanAlarmTripped,
        EventNameChanAlarmCleared,
        /// <summary>
        /// The channel-less tripped, cleared and burst names take 328, 329 and 330. The per-channel
        /// formulas above never produce these numbers.
        /// </summary>
        EventNameChanBurstData,

        MeasurementTypeDissolvedOxygen,
        MeasurementUnitDissolvedOxygen,
        MeasurementTypePercentSaturation,
        MeasurementUnitPercentSaturation,
        MeasurementTypeDOFreshwater,
        MeasurementUnitDOFreshwater,

        AbbvrDOFreshwater,

        /// <summary>
        /// Baro measurements
        /// </summary>
        MeasurementTypePXPressure,
        /// <summary>
        /// The PX type and unit pairs take 338 to 343, with the pressure type first at 338.
        /// </summary>
        MeasurementUnitPXPressure,
        MeasurementTypePXFlowRate,
        MeasurementUnitPXFlowRate,
        MeasurementTypePXRenalResistance,
        MeasurementUnitPXRenalResistance,

        ChannelParameters,
        CompensationLinearValue,
        TempCompensationMode,
        LableNonLinear,
        LabelLinear,

        ConfigNameTDSConstantSettings,
        ConfigCalibrationPoint,
        ConfigSpecificConductance,
        ConductivityCalibrationDate,
        LabelFreshWaterAdjustedForTemp,
        LabelFreshWater,
        LabelSaltWater,
        LabelBrackishWater,

        ConfigNameSalinitySettings,

        DataSourceSubSection,
        DataSourceSectionKey,

        EventNameCapExpired,

        SNText,
        DOCalDateTitle,
        /// <summary>
        /// Identifiers cannot start with a digit, so _100PctSatTitle and _0PctSatTitle carry a
        /// leading underscore; they are 363 and 364.
        /// </summary>
        _100PctSatTitle,
        _0PctSatTitle,
        LabelCalibrationPoint,
        MeasuredDissolvedOxygenTitle,
        ConfigReferenceDissolvedOxygen,
        ConfigMeasuredDissolvedOxygen,
        LabelSlope,
        LabelOffset,

        DOConcentrationCalTitle,
        DOPctSaturationCalTitle,

        NonZeroCalibrationPointTitle,
        ZeroCalibrationPointTitle,

        ConfigOptionUsingCoupler,

        /// <summary>
        /// These sensor event names sit far from the event block at the top, so their numeric
        /// values are not contiguous with it.
        /// </summary>
        EventNameUnknown1,
        /// <summary>
        /// This run takes 376 to 382, from EventNameUnknown1 through EventNameDataError.
        /// </summary>
        EventNameNewCap,
        EventNameExpiredCap,
        EventNameMissingCap,
        EventNameDataTimeout,
        EventNameDataOutsideRange,
        EventNameDataError,

        MeasurementTypeLowRange,
        MeasurementTypeHighRange,

        LabelNever,
        CalibrationLastCompletedOnLabel,

        GainAdjustmentLabel,
        OffsetAdjustmentLabel,

        MeasurementTypeDailyLightIntegral,

        MeasurementTypeVaporPressureDeficit,
        MeasurementTypePhotosyntheticallyActiveRadiation,
        MeasurementTypeSolarRadiation,
        MeasurementTypeAccumulatedPAR,
        UserCalibrationFactor,
        CalibrationFactor,
        CalibrationDate,
        VelravikCalibrationconstant,

        CDFromCertificate,
        SNFromCertificate,
        ConfigOptionStopOnButtonPush,
        MeasurementTypeAccumulatedSR,
        MeasurementTypeDailySolarIntegral,
        VelravikCalibrationConstantFactoryCalib,
        CalibrationConstantLabel,
        EventInternalCalibrationText,

        EventNameMotor,

        MeasurementTypeEnergy,
        MeasurementTypeWaterFlow,

        MeasurementCount,
        MeasurementTypeElectricCharge,
        MeasurementTypeReactiveEnergy,

        LightOnAndOccupiedText,
        LightOnAndUnoccupiedText,
        LightOffAndOccupiedText,
        LightOffAndUnoccupiedText,

        MeasurementTypeUnderwaterPAR,
        MeasurementTypeUnderwaterDLI,
        MeasurementTypeUnderwaterAccumulatedPAR,

        MeasurementTypeTilt,
        MeasurementTypeTiltDirection,

        /// <summary>
        /// This run takes 421 to 435 and ends at kWhPulse. Names here keep their own casing, so kWh
        /// (430) and KwhAssistant (434) are separate members.
        /// </summary>
        WattNode,
        Veris,
        ConfigOptioncustom,
        Amps,
        CTSize,
        EnergyTransducer,
        ScalingFactor,
        WhPulse,
        UsageCost,
        kWh,
        AbbvrCount,
        PulseScalingAssistant,
        Parameters,
        KwhAssistant,
        kWhPulse,

        LabelMiliSeconds,
        HostCalibrationEventText,
        TotalTime,
        PercentTime,
        NumberOfTransitionsTo,
        TrueLabel,
        FalseLabel,
        EventDependent,


        MeasurementTypeInAirPAR,
        MeasurementTypeSoilTemperature,
        MeasurementTypeVolumetricWaterContentMineral,
        MeasurementTypeVolumetricWaterContentSoilless,

        MeasurementTypePowerFactor,
        MeasurementTypeRMSVoltage,
        MeasurementTypeRMSCurrent,
        MeasurementTypeActivePower,
        MeasurementTypeActiveEnergy,
        MeasurementTypeApparentPower,

        PreCalConductivityLabel,
        NominalConductanceLabel,
        NominalConductivityLabel,
        CalculatedConductanceLabel,
        MeasurementTypeThermocouple,

        EventNameWiperObstructed,
        /// <summary>
        /// The wiper pair is 459 and 460.
        /// </summary>
        EventNameWiperUnobstructed,


        SensorInfo,
        Label,
        ScalingInfo,
        AlarmsLabel,
        LabelSensors,
        ConfigNameTimeZone,
        /// <summary>
        /// Status is 467, so LabelDay closes the list at 468. The enum therefore holds 469 named
        /// values, 0 to 468, with no gaps.
        /// </summary>
        Status,
        /// <summary>
        /// This is the last member and so holds the highest value; a new member added after it
        /// changes no existing number.
        /// </summary>
        LabelDay
        #endregion
    }
}
