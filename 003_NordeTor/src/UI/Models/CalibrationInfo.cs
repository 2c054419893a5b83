/*
 * Observable state for calibration screens. CalibrationInfo carries what every calibration entry
 * shows: title, index, temperature text, reading status, visibility flags and reading count.
 * ConductivityCalibrationInfo adds conductivity reference and result fields, and
 * DOConcentrationCalibrationInfo adds salinity and DO fields. Every setter goes through the base
 * SetProperty, so PropertyChanged is raised only when the new value differs from the stored one,
 * and exceptions thrown by handlers are swallowed there. Display text fields start as "--" until a
 * value is written into them, while numeric inputs start at zero.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using LorraVex;
using LorraVex.Devices;
using LorraVex.Devices.Calibration;
using System;

namespace NordeTor.UI.Models
{
    public class CalibrationInfo : ObservableObject
    {
        /// <summary>
        /// Each instance gets a fresh Guid when it is constructed, so two entries created for the
        /// same calibration have different ids unless Id is assigned.
        /// </summary>
        Guid _id = Guid.NewGuid();
        public Guid Id
        {
            get
            {
                return _id;
            }

            set
            {
                SetProperty(ref _id, value);
            }
        }

        string _title;
        public string Title
        {
            get
            {
                return _title;
            }

            set
            {
                SetProperty(ref _title, value);
            }
        }
        int _index;
        public int Index
        {
            get
            {
                return _index;
            }
            set
            {
                SetProperty(ref _index, value);
            }
        }

        /// <summary>
        /// Temperature is kept as display text rather than a number; "--" shows until a formatted
        /// reading is assigned.
        /// </summary>
        string _temperature = "--";
        public string Temperature
        {
            get
            {
                return _temperature;
            }

            set
            {
                SetProperty(ref _temperature, value);
            }
        }

        /// <summary>
        /// Starts at the enum's default (zero) value until a status is assigned.
        /// </summary>
        ReadingStatus _currentReadingStatus_reading;

        public ReadingStatus CurrentReadingStatus
        {
            get
            {
                return _currentReadingStatus_reading;
            }
            set
            {
                SetProperty(ref _currentReadingStatus_reading, value);
            }
        }

        bool _isInstructionVisible;
        public bool IsInstructionVisible
        {
            get
            {
                return _isInstructionVisible;
            }
            set
            {
                SetProperty(ref _isInstructionVisible, value);
            }
        }
        bool _isCalibrationSummary;
        public bool IsCalibrationSummary
        {
            get
            {
                return _isCalibrationSummary;
            }

            set
            {
                SetProperty(ref _isCalibrationSummary, value);
            }
        }

        bool _isCalibrated;

        public bool IsCalibrated
        {
            get
            {
                return _isCalibrated;
            }

            set
            {
                SetProperty(ref _isCalibrated, value);
            }
        }

        /// <summary>
        /// Delete starts visible; callers hide it per entry by setting false.
        /// </summary>
        bool _isDeleteVisible = true;
        public bool IsDeleteVisible
        {
            get
            {
                return _isDeleteVisible;
            }
            set
            {
                SetProperty(ref _isDeleteVisible, value);
            }
        }



        /// <summary>
        /// Count of readings for this entry. Bindings must use the NumberOfReadigs name exactly as
        /// it is spelled here.
        /// </summary>
        int _numberOfReadigs;
        public int NumberOfReadigs
        {
            get
            {
                return _numberOfReadigs;
            }

            set
            {
                SetProperty(ref _numberOfReadigs, value);
            }
        }
    }

    /// <summary>
    /// Conductivity variant. It keeps the numeric inputs (ScReferenceValue, EcReferenceValue,
    /// TempCoefficient, SolutionIndex) separate from the string fields that show calibrated
    /// results, and each of those string fields starts as "--".
    /// </summary>
    public class ConductivityCalibrationInfo : CalibrationInfo
    {
        /// <summary>
        /// Pre-filled with 1.91 for a new entry instead of zero. TempCoefficientErrorMessage starts
        /// null.
        /// </summary>
        float _tempCoefficient = 1.91f;
        public float TempCoefficient
        {
            get
            {
                return _tempCoefficient;
            }
            set
            {
                SetProperty(ref _tempCoefficient, value);
            }
        }

        /// <summary>
        /// Reference conductivity input starts enabled, and ShowRefConductivityErrorMessage starts
        /// false, so no error shows until code sets it.
        /// </summary>
        bool _isRefConductivityEnabled = true;
        public bool IsRefConductivityEnabled
        {
            get
            {
                return _isRefConductivityEnabled;
            }

            set
            {
                SetProperty(ref _isRefConductivityEnabled, value);
            }
        }

        bool _showRefConductivityErrorMessage;

        public bool ShowRefConductivityErrorMessage
        {
            get
            {
                return _showRefConductivityErrorMessage;
            }
            set
            {
                SetProperty(ref _showRefConductivityErrorMessage, value);
            }
        }

        string _tempCoefficientErrorMessage;
        public string TempCoefficientErrorMessage
        {
            get
            {
                return _tempCoefficientErrorMessage;
            }
            set
            {
                SetProperty(ref _tempCoefficientErrorMessage, value);
            }
        }

        string _scCalibratedValue = "--";
        public string ScCalibratedValue
        {
            get
            {
                return _scCalibratedValue;
            }

            set
            {
                SetProperty(ref _scCalibratedValue, value);
            }

        }

        /// <summary>
        /// These reference values are doubles that start at 0, not "--" like the display strings,
        /// so code reading them gets 0 until a value is entered.
        /// </summary>
        double _scReferenceValue;
        public double ScReferenceValue
        {
            get
            {
                return _scReferenceValue;
            }

            set
            {
                SetProperty(ref _scReferenceValue, value);
            }

        }

        double _ecReferenceValue;
        public double EcReferenceValue
        {
            get
            {
                return _ecReferenceValue;
            }

            set
            {
                SetProperty(ref _ecReferenceValue, value);
            }

        }



        string _ecConductivityFactoryCal = "--";
        public string EcConductivityFactoryCal
        {
            get
            {
                return _ecConductivityFactoryCal;
            }

            set
            {
                SetProperty(ref _ecConductivityFactoryCal, value);
            }
        }

        string _ecConductivityUserCal = "--";
        public string EcConductivityUserCal
        {
            get
            {
                return _ecConductivityUserCal;
            }

            set
            {
                SetProperty(ref _ecConductivityUserCal, value);
            }
        }


        string _scConductivityUserCal = "--";
        public string ScConductivityUserCal
        {
            get
            {
                return _scConductivityUserCal;
            }

            set
            {
                SetProperty(ref _scConductivityUserCal, value);
            }
        }


        /// <summary>
        /// Starts at 0 and is stored separately from the inherited Index.
        /// </summary>
        int _solutionIndex;
        public int SolutionIndex
        {
            get
            {
                return _solutionIndex;
            }

            set
            {
                SetProperty(ref _solutionIndex, value);
            }
        }



    }

    /// <summary>
    /// DO variant. Editing starts enabled, Salinity and RefDO start at 0, their error messages
    /// start empty, and MeasuredDO shows "--" until a measurement is written.
    /// </summary>
    public class DOConcentrationCalibrationInfo : CalibrationInfo
    {
        bool _isEditing = true;
        public bool IsEditing
        {
            get
            {
                return _isEditing;
            }

            set
            {
                SetProperty(ref _isEditing, value); ;
            }
        }

        /// <summary>
        /// Salinity and RefDO are floats, so SetProperty compares them by exact float equality;
        /// assigning 7.5f again when 7.5f is stored raises no event.
        /// </summary>
        float _salinity;
        public float Salinity
        {
            get
            {
                return _salinity;
            }

            set
            {
                SetProperty(ref _salinity, value);
            }
        }
        /// <summary>
        /// Error texts start empty rather than null.
        /// </summary>
        string _salinityErrorMessage = string.Empty;
        public string SalinityErrorMessage
        {
            get
            {
                return _salinityErrorMessage;
            }

            set
            {
                SetProperty(ref _salinityErrorMessage, value);
            }

        }


        float _refDO;
        public float RefDO
        {
            get
            {
                return _refDO;
            }

            set
            {
                SetProperty(ref _refDO, value);
            }
        }

        string _refDOErrorMessage = string.Empty;
        public string RefDOErrorMessage
        {
            get
            {
                return _refDOErrorMessage;
            }

            set
            {
                SetProperty(ref _refDOErrorMessage, value);
            }

        }

        /// <summary>
        /// MeasuredDO is text like the other display fields, so the measured number must be
        /// formatted before it is assigned here.
        /// </summary>
        string _measuredDO = "--";

        public string MeasuredDO
        {
            get
            {
                return _measuredDO;
            }

            set
            {
                SetProperty(ref _measuredDO, value);
            }

        }
    }
}
