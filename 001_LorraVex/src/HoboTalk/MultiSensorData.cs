using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;

namespace LorraVex.HoboTalk
{
	public sealed class MultiSensorData : IMessage<MultiSensorData>, IMessage, IEquatable<MultiSensorData>, IDeepCloneable<MultiSensorData>, IBufferMessage
	{
		private static readonly MessageParser<MultiSensorData> _parser = new MessageParser<MultiSensorData>(() => new MultiSensorData());

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public static MessageParser<MultiSensorData> Parser
		{
			get
			{
				return _parser;
			}
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public static MessageDescriptor Descriptor
		{
			get
			{
				return DataReflection.Descriptor.MessageTypes[0];
			}
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		MessageDescriptor IMessage.Descriptor
		{
			get
			{
				return Descriptor;
			}
		}

		private UnknownFieldSet _unknownFields;

		private int _hasBits0;

		public const int TimeFieldNumber = 1;

		private static readonly ulong TimeDefaultValue = 0uL;

		private ulong time_;

		public const int SensorDataFieldNumber = 2;

		private static readonly FieldCodec<SensorData> _repeated_sensorData_codec = FieldCodec.ForMessage(18u, global::LorraVex.HoboTalk.SensorData.Parser);

		private readonly RepeatedField<SensorData> sensorData_ = new RepeatedField<SensorData>();

		public const int IdentifierFieldNumber = 3;

		private static readonly uint IdentifierDefaultValue;

		private uint identifier_;

		public const int LoggingIntervalFieldNumber = 4;

		private static readonly uint LoggingIntervalDefaultValue;

		private uint loggingInterval_;

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public MultiSensorData()
		{
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public MultiSensorData(MultiSensorData other)
			: this()
		{
			_hasBits0 = other._hasBits0;
			time_ = other.time_;
			sensorData_ = other.sensorData_.Clone();
			identifier_ = other.identifier_;
			loggingInterval_ = other.loggingInterval_;
			_unknownFields = UnknownFieldSet.Clone(other._unknownFields);
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public MultiSensorData Clone()
		{
			return new MultiSensorData(this);
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public ulong Time
		{
			get
			{
				if ((_hasBits0 & 1) != 0)
				{
					return time_;
				}
				return TimeDefaultValue;
			}
			set
			{
				_hasBits0 |= 1;
				time_ = value;
			}
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public bool HasTime
		{
			get
			{
				return (_hasBits0 & 1) != 0;
			}
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public void ClearTime()
		{
			_hasBits0 &= -2;
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public RepeatedField<SensorData> SensorData
		{
			get
			{
				return sensorData_;
			}
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public uint Identifier
		{
			get
			{
				if ((_hasBits0 & 2) != 0)
				{
					return identifier_;
				}
				return IdentifierDefaultValue;
			}
			set
			{
				_hasBits0 |= 2;
				identifier_ = value;
			}
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public bool HasIdentifier
		{
			get
			{
				return (_hasBits0 & 2) != 0;
			}
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public void ClearIdentifier()
		{
			_hasBits0 &= -3;
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public uint LoggingInterval
		{
			get
			{
				if ((_hasBits0 & 4) != 0)
				{
					return loggingInterval_;
				}
				return LoggingIntervalDefaultValue;
			}
			set
			{
				_hasBits0 |= 4;
				loggingInterval_ = value;
			}
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public bool HasLoggingInterval
		{
			get
			{
				return (_hasBits0 & 4) != 0;
			}
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public void ClearLoggingInterval()
		{
			_hasBits0 &= -5;
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public override bool Equals(object other)
		{
			return Equals(other as MultiSensorData);
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public bool Equals(MultiSensorData other)
		{
			if (other == null)
			{
				return false;
			}
			if ((object)other == this)
			{
				return true;
			}
			if (Time != other.Time)
			{
				return false;
			}
			if (!sensorData_.Equals(other.sensorData_))
			{
				return false;
			}
			if (Identifier != other.Identifier)
			{
				return false;
			}
			if (LoggingInterval != other.LoggingInterval)
			{
				return false;
			}
			return object.Equals(_unknownFields, other._unknownFields);
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public override int GetHashCode()
		{
			int num = 1;
			if (HasTime)
			{
				num ^= Time.GetHashCode();
			}
			num ^= sensorData_.GetHashCode();
			if (HasIdentifier)
			{
				num ^= Identifier.GetHashCode();
			}
			if (HasLoggingInterval)
			{
				num ^= LoggingInterval.GetHashCode();
			}
			if (_unknownFields != null)
			{
				num ^= _unknownFields.GetHashCode();
			}
			return num;
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public override string ToString()
		{
			return JsonFormatter.ToDiagnosticString(this);
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public void WriteTo(CodedOutputStream output)
		{
			output.WriteRawMessage(this);
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		void IBufferMessage.InternalWriteTo(ref WriteContext output)
		{
			if (HasTime)
			{
				output.WriteRawTag(8);
				output.WriteUInt64(Time);
			}
			sensorData_.WriteTo(ref output, _repeated_sensorData_codec);
			if (HasIdentifier)
			{
				output.WriteRawTag(24);
				output.WriteUInt32(Identifier);
			}
			if (HasLoggingInterval)
			{
				output.WriteRawTag(32);
				output.WriteUInt32(LoggingInterval);
			}
			if (_unknownFields != null)
			{
				_unknownFields.WriteTo(ref output);
			}
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public int CalculateSize()
		{
			int num = 0;
			if (HasTime)
			{
				num += 1 + CodedOutputStream.ComputeUInt64Size(Time);
			}
			num += sensorData_.CalculateSize(_repeated_sensorData_codec);
			if (HasIdentifier)
			{
				num += 1 + CodedOutputStream.ComputeUInt32Size(Identifier);
			}
			if (HasLoggingInterval)
			{
				num += 1 + CodedOutputStream.ComputeUInt32Size(LoggingInterval);
			}
			if (_unknownFields != null)
			{
				num += _unknownFields.CalculateSize();
			}
			return num;
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public void MergeFrom(MultiSensorData other)
		{
			if (other == null)
			{
				return;
			}
			if (other.HasTime)
			{
				Time = other.Time;
			}
			sensorData_.Add(other.sensorData_);
			if (other.HasIdentifier)
			{
				Identifier = other.Identifier;
			}
			if (other.HasLoggingInterval)
			{
				LoggingInterval = other.LoggingInterval;
			}
			_unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public void MergeFrom(CodedInputStream input)
		{
			input.ReadRawMessage(this);
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		void IBufferMessage.InternalMergeFrom(ref ParseContext input)
		{
			uint num;
			while ((num = input.ReadTag()) != 0)
			{
				switch (num)
				{
				case 8u:
					Time = input.ReadUInt64();
					break;
				case 18u:
					sensorData_.AddEntriesFrom(ref input, _repeated_sensorData_codec);
					break;
				case 24u:
					Identifier = input.ReadUInt32();
					break;
				case 32u:
					LoggingInterval = input.ReadUInt32();
					break;
				default:
					_unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
					break;
				}
			}
		}
	}
}
