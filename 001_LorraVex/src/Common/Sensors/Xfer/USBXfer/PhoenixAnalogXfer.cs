/*
 * Converts raw counts to real values in two modes, each set up by its own constructor. Built from
 * a sensor ID, it maps that ID to a unit and a TransferType, and DataRawToReal then scales the
 * count by a range-table entry or passes it through. Built from a transfer type, a logging
 * interval and scaling models, it uses KeepAliveDataRawToReal to turn the first double of an
 * argument array into energy, average energy, cost or scaled pulses. Each constructor sets only
 * the fields its own mode reads.
 */
using LorraVex.Logs;
using LorraVex.Sensors;
using LorraVex.Sensors.Xfer;
using LorraVex.Sensors.Xfers;
using LorraVex.Utilities;
using System;
using LorraVex.Common.Devices.Properties;

namespace LorraVex.Common.Sensors.Xfer.USBXfer
{
	public class PhoenixAnalogXfer : BaseXfer
	{
		private short _SID;
		/// <summary>
		/// Multipliers per range, picked by _selectedRangeIndex; only indexes 0 to 4 exist, and any
		/// other index throws IndexOutOfRangeException when a count is converted.
		/// </summary>
		private double[] AmpHoursRange = { 0.001, 0.01, 0.1, 1, 10 };
		private double[] ReactiveEnergyRange = { 1, 10, 100, 1000, 10000 };
		private double[] RealEnergyRange = { 1, 10, 100, 1000, 10000 };
		private int _selectedRangeIndex;
		private string _paramString;
		private readonly ILogger _logger;
		private IUnit _unit;
		private SensorType _sensorType;
		private TransferType _tranferType;
		private readonly TimeSpan _loggingInterval;
		private readonly KwhScalingAssistantModel _kwhScalingAssistantModel;
		private readonly PulseScalingAssistantModel _pulseScalingAssistantModel;
		
		/// <summary>
		/// Both the unit and the transfer type come from sid, so this constructor needs no
		/// TransferType argument.
		/// </summary>
		public PhoenixAnalogXfer(short sid, int selectedRangeIndex = 0, string paramString = null)
			: base()
		{
			_SID = sid;
			_selectedRangeIndex = selectedRangeIndex;
			_paramString = paramString;
			_logger = NorsaFen.Current.Logger;

			SetupSensor();
		}

		/// <summary>
		/// Constructor called if we need to calculate energy
		/// </summary>
		/// <param name="transferType"></param>
		/// <param name="kwhScalingAssistantModel"></param>
		/// <param name="loggingInterval"></param>
		public PhoenixAnalogXfer(TransferType transferType, TimeSpan loggingInterval,
			KwhScalingAssistantModel kwhScalingAssistantModel = null,
			PulseScalingAssistantModel pulseScalingAssistantModel = null)
		{
			// Nothing here calls SetupSensor; the given transfer type is used directly by
			// KeepAliveDataRawToReal.
			_tranferType = transferType;
			_loggingInterval = loggingInterval;
			_kwhScalingAssistantModel = kwhScalingAssistantModel;
			_pulseScalingAssistantModel = pulseScalingAssistantModel;
		}

		private void SetupSensor()
		{
			AssociateUnits();
			EvaluateTransferType();

			_logger.Debug($"DynamicSensor.SetupSensor: Associated Type = {_sensorType}, Units = {_unit} ");
		}

		public override double KeepAliveDataRawToReal(int rawValue, params object[] arguments)
		{
			// Without arguments the raw int is returned unchanged; otherwise arguments[0] must be
			// a double[] with at least one element, or the cast or index throws.
			if (arguments != null && arguments.Length > 0)
			{
				var rawData = ((double[])arguments[0])[0];

				double realvalue = 0.0;

				switch (_tranferType)
				{
					case TransferType.Pulse:
						realvalue = rawData;
						break;
					case TransferType.Energy:
						realvalue = EnergyXfer(rawData);
						break;
					case TransferType.AverageEnergy:
						realvalue = AverageEnergyXfer(rawData);
						break;
					case TransferType.Cost:
						realvalue = CostXfer(rawData);
						break;
					case TransferType.PulseScaling:
						realvalue = PulseScalingXfer(rawData);
						break;
				}
				return realvalue;
			}

			return rawValue;
		}

		private double EnergyXfer(double raw)
		{
			// Requires the kWh model; with the default null it throws NullReferenceException.
			return Math.Round((_kwhScalingAssistantModel.LcdScale * raw), 4);
		}

		private double AverageEnergyXfer(double raw)
		{
			// Divides by the interval in hours: with a 15-minute interval (0.25 h), LcdScale*raw =
			// 2 gives 8. A zero interval yields infinity or NaN through double division instead of
			// an exception.
			return Math.Round((_kwhScalingAssistantModel.LcdScale * raw) / (_loggingInterval.TotalSeconds / 3600), 4);
		}

		private double CostXfer(double raw)
		{
			// UsageCost is parsed with float.Parse under the current culture and throws
			// FormatException if it is not a number; the product is then divided by the stepper
			// value.
			return Math.Round((_kwhScalingAssistantModel.LcdScale * raw * float.Parse(_kwhScalingAssistantModel.UsageCost))
			                  / _kwhScalingAssistantModel.UsageCostStepperValue, 4);
		}
		
		private double PulseScalingXfer(double raw)
		{
			// ScaledData is parsed and divided by the stepper value to give a per-pulse factor:
			// ScaledData "10" with stepper 4 and raw 3 gives 7.5.
			return Math.Round(
				(double.Parse(_pulseScalingAssistantModel.ScaledData) / _pulseScalingAssistantModel.PulseScalingStepperValue) * raw,
				4);
		}

		/// <summary>
		/// Raw to Real conversion method
		/// </summary>
		/// <param name="raw">Raw instrument value</param>
		/// <returns>Converted string value</returns>
		public override double DataRawToReal(int raw, params object[] arguments)
		{
			double value = 0;
			// Only the transfer types set from a sensor ID are handled; Unknown and the energy and
			// cost types give 0.
			switch (_tranferType)
			{
				case TransferType.AmpHours:
					value = AmpHoursXfer(raw);
					break;
				case TransferType.RealEnergy:
					value = RealEnergyXfer(raw);
					break;
				case TransferType.ReactiveEnergy:
					value = ReactiveEnergyXfer(raw);
					break;
				case TransferType.Gallon:
					value = raw;
					break;
				case TransferType.Pulse:
					value = raw;
					break;
			}
			return value;
		}

		private double AmpHoursXfer(int rawValue)
		{
			// With range index 2 the factor is 0.1, so a raw 50 gives 5.
			return (rawValue * AmpHoursRange[_selectedRangeIndex]);
		}

		private double RealEnergyXfer(int rawValue)
		{
			return (rawValue * RealEnergyRange[_selectedRangeIndex]);
		}

		private double ReactiveEnergyXfer(int rawValue)
		{
			return (rawValue * ReactiveEnergyRange[_selectedRangeIndex]);
		}

		private void EvaluateTransferType()
		{
			// Must map each ID the same way as AssociateUnits so the unit matches the conversion;
			// an ID not listed gives Unknown, which makes DataRawToReal return 0.
			switch (_SID)
			{
				case 168:
					_tranferType = TransferType.Pulse;
					break;

				case 170:
					_tranferType = TransferType.Gallon;
					break;

				case 173:
					_tranferType = TransferType.AmpHours;
					break;

				case 172:
					_tranferType = TransferType.ReactiveEnergy;
					break;

				case 171:
					_tranferType = TransferType.RealEnergy;
					break;

				default:
					_tranferType = TransferType.Unknown;
					break;
			}
		}

		private void AssociateUnits()
		{
			switch (_SID)
			{
				case 168:
					_unit = Units.RawPulse;
					break;

				case 170:
					_unit = Units.Gallon;
					break;

				case 173:
					_unit = Units.AmpHours;
					break;

				case 172:
					_unit = Units.ReactiveEnergy;
					break;

				case 171:
					_unit = Units.RealEnergy;
					break;

				default:
					_unit = Units.Unknown;
					break;
			}
		}
	}
}
