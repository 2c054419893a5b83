using System;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;

namespace LorraVex.HoboTalk
{
    /// <summary>
    /// Base component information supplied for nodes in a device heirarchy 
    /// </summary>
    public partial class ComponentInfo
    {
    }

    /// <summary>
    /// Module information supplied for module type components (any dependent unit with a separate logging unit)
    /// </summary>
    public sealed class ModuleInfo : IExtendableMessage<ModuleInfo>, IMessage<ModuleInfo>, IMessage, IEquatable<ModuleInfo>, IDeepCloneable<ModuleInfo>, IBufferMessage
    {
        private static readonly MessageParser<ModuleInfo> _parser = new MessageParser<ModuleInfo>(() => new ModuleInfo());
        private static readonly ModuleType TypeDefaultValue = ModuleType.Unknown;

        private UnknownFieldSet _unknownFields;
        private ExtensionSet<ModuleInfo> _extensions;
        private int _hasBits0;

        /// <summary>Field number for the "type" field.</summary>
        public const int TypeFieldNumber = 1;
        private ModuleType type_;

        private ExtensionSet<ModuleInfo> _Extensions
        {
            get { return _extensions; }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static MessageParser<ModuleInfo> Parser
        {
            get { return _parser; }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static MessageDescriptor Descriptor
        {
            get { return ConfigReflection.Descriptor.MessageTypes[4]; }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        MessageDescriptor IMessage.Descriptor
        {
            get { return Descriptor; }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public ModuleInfo()
        {
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public ModuleInfo(ModuleInfo other) : this()
        {
            _hasBits0 = other._hasBits0;
            type_ = other.type_;
            _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
            _extensions = ExtensionSet.Clone(other._extensions);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public ModuleInfo Clone()
        {
            return new ModuleInfo(this);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public ModuleType Type
        {
            get { return (_hasBits0 & 1) != 0 ? type_ : TypeDefaultValue; }
            set
            {
                _hasBits0 |= 1;
                type_ = value;
            }
        }

        /// <summary>Gets whether the "type" field is set</summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public bool HasType
        {
            get { return (_hasBits0 & 1) != 0; }
        }

        /// <summary>Clears the value of the "type" field</summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void ClearType()
        {
            _hasBits0 &= ~1;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override bool Equals(object other)
        {
            return Equals(other as ModuleInfo);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public bool Equals(ModuleInfo other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            if (ReferenceEquals(other, this))
            {
                return true;
            }
            if (Type != other.Type) return false;
            if (!Equals(_extensions, other._extensions)) return false;
            return Equals(_unknownFields, other._unknownFields);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override int GetHashCode()
        {
            int hash = 1;
            if (HasType) hash ^= Type.GetHashCode();
            if (_extensions != null) hash ^= _extensions.GetHashCode();
            if (_unknownFields != null) hash ^= _unknownFields.GetHashCode();
            return hash;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override string ToString()
        {
            return JsonFormatter.ToDiagnosticString(this);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void WriteTo(CodedOutputStream output)
        {
            output.WriteRawMessage(this);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void IBufferMessage.InternalWriteTo(ref WriteContext output)
        {
            if (HasType)
            {
                output.WriteRawTag(8);
                output.WriteEnum((int)Type);
            }
            if (_extensions != null)
            {
                _extensions.WriteTo(ref output);
            }
            if (_unknownFields != null)
            {
                _unknownFields.WriteTo(ref output);
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int CalculateSize()
        {
            int size = 0;
            if (HasType)
            {
                size += 1 + CodedOutputStream.ComputeEnumSize((int)Type);
            }
            if (_extensions != null)
            {
                size += _extensions.CalculateSize();
            }
            if (_unknownFields != null)
            {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(ModuleInfo other)
        {
            if (other == null)
            {
                return;
            }
            if (other.HasType)
            {
                Type = other.Type;
            }
            ExtensionSet.MergeFrom(ref _extensions, other._extensions);
            _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(CodedInputStream input)
        {
            input.ReadRawMessage(this);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void IBufferMessage.InternalMergeFrom(ref ParseContext input)
        {
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        Type = (ModuleType)input.ReadEnum();
                        break;
                    default:
                        if (!ExtensionSet.TryMergeFieldFrom(ref _extensions, ref input))
                        {
                            _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                        }
                        break;
                }
            }
        }

        public TValue GetExtension<TValue>(Extension<ModuleInfo, TValue> extension)
        {
            return ExtensionSet.Get(ref _extensions, extension);
        }

        public RepeatedField<TValue> GetExtension<TValue>(RepeatedExtension<ModuleInfo, TValue> extension)
        {
            return ExtensionSet.Get(ref _extensions, extension);
        }

        public RepeatedField<TValue> GetOrInitializeExtension<TValue>(RepeatedExtension<ModuleInfo, TValue> extension)
        {
            return ExtensionSet.GetOrInitialize(ref _extensions, extension);
        }

        public void SetExtension<TValue>(Extension<ModuleInfo, TValue> extension, TValue value)
        {
            ExtensionSet.Set(ref _extensions, extension, value);
        }

        public bool HasExtension<TValue>(Extension<ModuleInfo, TValue> extension)
        {
            return ExtensionSet.Has(ref _extensions, extension);
        }

        public void ClearExtension<TValue>(Extension<ModuleInfo, TValue> extension)
        {
            ExtensionSet.Clear(ref _extensions, extension);
        }

        public void ClearExtension<TValue>(RepeatedExtension<ModuleInfo, TValue> extension)
        {
            ExtensionSet.Clear(ref _extensions, extension);
        }

        /// <summary>Container for extensions for other messages declared in the ModuleInfo message type.</summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static class Extensions
        {
            public static readonly Extension<ComponentInfo, ModuleInfo> Module =
                new Extension<ComponentInfo, ModuleInfo>(31, FieldCodec.ForMessage(250, ModuleInfo.Parser));
        }
    }

    /// <summary>
    /// Sensor information supplied for sensor type components (sensors that are either sensors themselves or children)
    /// </summary>
    public sealed class SensorInfo : IExtendableMessage<SensorInfo>, IMessage<SensorInfo>, IMessage, IEquatable<SensorInfo>, IDeepCloneable<SensorInfo>, IBufferMessage
    {
        private static readonly MessageParser<SensorInfo> _parser = new MessageParser<SensorInfo>(() => new SensorInfo());
        private static readonly SensorType TypeDefaultValue = SensorType.AnalogSensor;
        private static readonly SensorMeasurementType MeasurementTypeDefaultValue = SensorMeasurementType.TempMeasurement;
        private static readonly uint ChannelMeasurementTypeDefaultValue = 0;
        private static readonly uint ChannelNumDefaultValue = 0;

        private UnknownFieldSet _unknownFields;
        private ExtensionSet<SensorInfo> _extensions;
        private int _hasBits0;

        /// <summary>Field number for the "type" field.</summary>
        public const int TypeFieldNumber = 1;
        private SensorType type_;

        /// <summary>Field number for the "measurement_type" field.</summary>
        public const int MeasurementTypeFieldNumber = 2;
        private SensorMeasurementType measurementType_;

        /// <summary>Field number for the "channel_measurement_type" field.</summary>
        public const int ChannelMeasurementTypeFieldNumber = 3;
        private uint channelMeasurementType_;

        /// <summary>Field number for the "channel_num" field.</summary>
        public const int ChannelNumFieldNumber = 4;
        private uint channelNum_;

        private ExtensionSet<SensorInfo> _Extensions
        {
            get { return _extensions; }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static MessageParser<SensorInfo> Parser
        {
            get { return _parser; }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static MessageDescriptor Descriptor
        {
            get { return ConfigReflection.Descriptor.MessageTypes[5]; }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        MessageDescriptor IMessage.Descriptor
        {
            get { return Descriptor; }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public SensorInfo()
        {
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public SensorInfo(SensorInfo other) : this()
        {
            _hasBits0 = other._hasBits0;
            type_ = other.type_;
            measurementType_ = other.measurementType_;
            channelMeasurementType_ = other.channelMeasurementType_;
            channelNum_ = other.channelNum_;
            _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
            _extensions = ExtensionSet.Clone(other._extensions);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public SensorInfo Clone()
        {
            return new SensorInfo(this);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public SensorType Type
        {
            get { return (_hasBits0 & 1) != 0 ? type_ : TypeDefaultValue; }
            set
            {
                _hasBits0 |= 1;
                type_ = value;
            }
        }

        /// <summary>Gets whether the "type" field is set</summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public bool HasType
        {
            get { return (_hasBits0 & 1) != 0; }
        }

        /// <summary>Clears the value of the "type" field</summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void ClearType()
        {
            _hasBits0 &= ~1;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public SensorMeasurementType MeasurementType
        {
            get { return (_hasBits0 & 2) != 0 ? measurementType_ : MeasurementTypeDefaultValue; }
            set
            {
                _hasBits0 |= 2;
                measurementType_ = value;
            }
        }

        /// <summary>Gets whether the "measurement_type" field is set</summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public bool HasMeasurementType
        {
            get { return (_hasBits0 & 2) != 0; }
        }

        /// <summary>Clears the value of the "measurement_type" field</summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void ClearMeasurementType()
        {
            _hasBits0 &= ~2;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public uint ChannelMeasurementType
        {
            get { return (_hasBits0 & 4) != 0 ? channelMeasurementType_ : ChannelMeasurementTypeDefaultValue; }
            set
            {
                _hasBits0 |= 4;
                channelMeasurementType_ = value;
            }
        }

        /// <summary>Gets whether the "channel_measurement_type" field is set</summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public bool HasChannelMeasurementType
        {
            get { return (_hasBits0 & 4) != 0; }
        }

        /// <summary>Clears the value of the "channel_measurement_type" field</summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void ClearChannelMeasurementType()
        {
            _hasBits0 &= ~4;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public uint ChannelNum
        {
            get { return (_hasBits0 & 8) != 0 ? channelNum_ : ChannelNumDefaultValue; }
            set
            {
                _hasBits0 |= 8;
                channelNum_ = value;
            }
        }

        /// <summary>Gets whether the "channel_num" field is set</summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public bool HasChannelNum
        {
            get { return (_hasBits0 & 8) != 0; }
        }

        /// <summary>Clears the value of the "channel_num" field</summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void ClearChannelNum()
        {
            _hasBits0 &= ~8;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override bool Equals(object other)
        {
            return Equals(other as SensorInfo);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public bool Equals(SensorInfo other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            if (ReferenceEquals(other, this))
            {
                return true;
            }
            if (Type != other.Type) return false;
            if (MeasurementType != other.MeasurementType) return false;
            if (ChannelMeasurementType != other.ChannelMeasurementType) return false;
            if (ChannelNum != other.ChannelNum) return false;
            if (!Equals(_extensions, other._extensions)) return false;
            return Equals(_unknownFields, other._unknownFields);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override int GetHashCode()
        {
            int hash = 1;
            if (HasType) hash ^= Type.GetHashCode();
            if (HasMeasurementType) hash ^= MeasurementType.GetHashCode();
            if (HasChannelMeasurementType) hash ^= ChannelMeasurementType.GetHashCode();
            if (HasChannelNum) hash ^= ChannelNum.GetHashCode();
            if (_extensions != null) hash ^= _extensions.GetHashCode();
            if (_unknownFields != null) hash ^= _unknownFields.GetHashCode();
            return hash;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override string ToString()
        {
            return JsonFormatter.ToDiagnosticString(this);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void WriteTo(CodedOutputStream output)
        {
            output.WriteRawMessage(this);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void IBufferMessage.InternalWriteTo(ref WriteContext output)
        {
            if (HasType)
            {
                output.WriteRawTag(8);
                output.WriteEnum((int)Type);
            }
            if (HasMeasurementType)
            {
                output.WriteRawTag(16);
                output.WriteEnum((int)MeasurementType);
            }
            if (HasChannelMeasurementType)
            {
                output.WriteRawTag(24);
                output.WriteUInt32(ChannelMeasurementType);
            }
            if (HasChannelNum)
            {
                output.WriteRawTag(32);
                output.WriteUInt32(ChannelNum);
            }
            if (_extensions != null)
            {
                _extensions.WriteTo(ref output);
            }
            if (_unknownFields != null)
            {
                _unknownFields.WriteTo(ref output);
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int CalculateSize()
        {
            int size = 0;
            if (HasType)
            {
                size += 1 + CodedOutputStream.ComputeEnumSize((int)Type);
            }
            if (HasMeasurementType)
            {
                size += 1 + CodedOutputStream.ComputeEnumSize((int)MeasurementType);
            }
            if (HasChannelMeasurementType)
            {
                size += 1 + CodedOutputStream.ComputeUInt32Size(ChannelMeasurementType);
            }
            if (HasChannelNum)
            {
                size += 1 + CodedOutputStream.ComputeUInt32Size(ChannelNum);
            }
            if (_extensions != null)
            {
                size += _extensions.CalculateSize();
            }
            if (_unknownFields != null)
            {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(SensorInfo other)
        {
            if (other == null)
            {
                return;
            }
            if (other.HasType)
            {
                Type = other.Type;
            }
            if (other.HasMeasurementType)
            {
                MeasurementType = other.MeasurementType;
            }
            if (other.HasChannelMeasurementType)
            {
                ChannelMeasurementType = other.ChannelMeasurementType;
            }
            if (other.HasChannelNum)
            {
                ChannelNum = other.ChannelNum;
            }
            ExtensionSet.MergeFrom(ref _extensions, other._extensions);
            _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(CodedInputStream input)
        {
            input.ReadRawMessage(this);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void IBufferMessage.InternalMergeFrom(ref ParseContext input)
        {
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        Type = (SensorType)input.ReadEnum();
                        break;
                    case 16:
                        MeasurementType = (SensorMeasurementType)input.ReadEnum();
                        break;
                    case 24:
                        ChannelMeasurementType = input.ReadUInt32();
                        break;
                    case 32:
                        ChannelNum = input.ReadUInt32();
                        break;
                    default:
                        if (!ExtensionSet.TryMergeFieldFrom(ref _extensions, ref input))
                        {
                            _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                        }
                        break;
                }
            }
        }

        public TValue GetExtension<TValue>(Extension<SensorInfo, TValue> extension)
        {
            return ExtensionSet.Get(ref _extensions, extension);
        }

        public RepeatedField<TValue> GetExtension<TValue>(RepeatedExtension<SensorInfo, TValue> extension)
        {
            return ExtensionSet.Get(ref _extensions, extension);
        }

        public RepeatedField<TValue> GetOrInitializeExtension<TValue>(RepeatedExtension<SensorInfo, TValue> extension)
        {
            return ExtensionSet.GetOrInitialize(ref _extensions, extension);
        }

        public void SetExtension<TValue>(Extension<SensorInfo, TValue> extension, TValue value)
        {
            ExtensionSet.Set(ref _extensions, extension, value);
        }

        public bool HasExtension<TValue>(Extension<SensorInfo, TValue> extension)
        {
            return ExtensionSet.Has(ref _extensions, extension);
        }

        public void ClearExtension<TValue>(Extension<SensorInfo, TValue> extension)
        {
            ExtensionSet.Clear(ref _extensions, extension);
        }

        public void ClearExtension<TValue>(RepeatedExtension<SensorInfo, TValue> extension)
        {
            ExtensionSet.Clear(ref _extensions, extension);
        }

        /// <summary>Container for extensions for other messages declared in the SensorInfo message type.</summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static class Extensions
        {
            public static readonly Extension<ComponentInfo, SensorInfo> Sensor =
                new Extension<ComponentInfo, SensorInfo>(32, FieldCodec.ForMessage(258, SensorInfo.Parser));
        }
    }
}
