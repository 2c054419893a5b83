/*
 * Holds three optional analog sensor settings (a mode enum, a float maximum and a units enum) and
 * reads and writes them in protocol buffer wire format. It also registers itself as extension
 * field 31 on SensorSettings. One bitmask, _hasBits0, records which fields were explicitly set: 1
 * for the mode, 2 for the maximum and 4 for the units. Getters return defaults when a bit is
 * clear, and hashing, sizing, writing and merging consult those bits. Parsing runs through
 * InternalMergeFrom, which assigns through the setters so that each field it reads sets its bit.
 * Tags it does not recognize are kept in _unknownFields and written back after the known fields,
 * so a parse-then-write round trip keeps them.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace LorraVex.HoboTalk {

  /// <summary>
  /// Defines the Analog sensor settings attached to
  /// SensorSettings as an extension.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public sealed partial class AnalogSensorSettings : pb::IMessage<AnalogSensorSettings>, pb::IBufferMessage {

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static partial class Extensions {
      /// <summary>
      /// The codec tag 250 is (31 &lt;&lt; 3) | 2, which is field 31 with the length-delimited wire
      /// type. The nested message is therefore stored inside SensorSettings as a length-prefixed
      /// block, and the Parser below decodes it.
      /// </summary>
      public static readonly pb::Extension<global::LorraVex.HoboTalk.SensorSettings, global::LorraVex.HoboTalk.AnalogSensorSettings> Analog =
        new pb::Extension<global::LorraVex.HoboTalk.SensorSettings, global::LorraVex.HoboTalk.AnalogSensorSettings>(31, pb::FieldCodec.ForMessage(250, global::LorraVex.HoboTalk.AnalogSensorSettings.Parser));
    }

    /// <summary>
    /// The factory builds a fresh empty instance for each parse, so parsed messages never share
    /// field or presence state.
    /// </summary>
    private static readonly pb::MessageParser<AnalogSensorSettings> _parser = new pb::MessageParser<AnalogSensorSettings>(() => new AnalogSensorSettings());
    private pb::UnknownFieldSet _unknownFields;
    /// <summary>
    /// Presence bits for the three fields (1 = sensorMode, 2 = maxValue, 4 = maxValueUnits). A
    /// clear bit means the getter returns the field's default, whatever the backing field holds.
    /// </summary>
    private int _hasBits0;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<AnalogSensorSettings> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Index 0 must match this message's position in the Analog31 file descriptor (Analog31.cs);
      // reordering the messages in that file would bind the wrong descriptor.
      get { return global::LorraVex.HoboTalk.Analog31Reflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public AnalogSensorSettings() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public AnalogSensorSettings(AnalogSensorSettings other) : this() {
      // Copying _hasBits0 together with the backing fields keeps presence, so a copy reports the
      // same Has* values as its source. The three fields are value types and copy by assignment,
      // while the unknown field set is cloned so the two messages do not share it.
      _hasBits0 = other._hasBits0;
      sensorMode_ = other.sensorMode_;
      maxValue_ = other.maxValue_;
      maxValueUnits_ = other.maxValueUnits_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public AnalogSensorSettings Clone() {
      return new AnalogSensorSettings(this);
    }

    /// <summary>Field number for the "sensorMode" field.</summary>
    public const int SensorModeFieldNumber = 1;
    /// <summary>
    /// Returned by SensorMode whenever bit 1 is clear, including on a freshly constructed or
    /// cleared message.
    /// </summary>
    private readonly static global::LorraVex.HoboTalk.AnalogSensorMode SensorModeDefaultValue = global::LorraVex.HoboTalk.AnalogSensorMode.AnalogNone;

    private global::LorraVex.HoboTalk.AnalogSensorMode sensorMode_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::LorraVex.HoboTalk.AnalogSensorMode SensorMode {
      // For example, when _hasBits0 is 4, only the units are set; this getter returns AnalogNone
      // even if sensorMode_ still holds an older value.
      get { if ((_hasBits0 & 1) != 0) { return sensorMode_; } else { return SensorModeDefaultValue; } }
      set {
        _hasBits0 |= 1;
        sensorMode_ = value;
      }
    }
    /// <summary>Gets whether the "sensorMode" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool HasSensorMode {
      get { return (_hasBits0 & 1) != 0; }
    }
    /// <summary>Clears the value of the "sensorMode" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void ClearSensorMode() {
      // Only the presence bit is cleared and sensorMode_ keeps its old value. The getter ignores
      // that value until the setter runs again.
      _hasBits0 &= ~1;
    }

    /// <summary>Field number for the "maxValue" field.</summary>
    public const int MaxValueFieldNumber = 2;
    /// <summary>
    /// Default of zero, returned by MaxValue when bit 2 is clear.
    /// </summary>
    private readonly static float MaxValueDefaultValue = 0F;

    private float maxValue_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public float MaxValue {
      // Same presence check as SensorMode, on bit 2.
      get { if ((_hasBits0 & 2) != 0) { return maxValue_; } else { return MaxValueDefaultValue; } }
      set {
        _hasBits0 |= 2;
        maxValue_ = value;
      }
    }
    /// <summary>Gets whether the "maxValue" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool HasMaxValue {
      get { return (_hasBits0 & 2) != 0; }
    }
    /// <summary>Clears the value of the "maxValue" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void ClearMaxValue() {
      // Clearing bit 2 also drops the field from writing, sizing and hashing.
      _hasBits0 &= ~2;
    }

    /// <summary>Field number for the "maxValueUnits" field.</summary>
    public const int MaxValueUnitsFieldNumber = 3;
    /// <summary>
    /// AnalogVolts is returned by MaxValueUnits when bit 4 is clear, so an unset units field reads
    /// as volts rather than the enum's zero value.
    /// </summary>
    private readonly static global::LorraVex.HoboTalk.AnalogMeasurementUnits MaxValueUnitsDefaultValue = global::LorraVex.HoboTalk.AnalogMeasurementUnits.AnalogVolts;

    private global::LorraVex.HoboTalk.AnalogMeasurementUnits maxValueUnits_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::LorraVex.HoboTalk.AnalogMeasurementUnits MaxValueUnits {
      // Same presence check on bit 4.
      get { if ((_hasBits0 & 4) != 0) { return maxValueUnits_; } else { return MaxValueUnitsDefaultValue; } }
      set {
        _hasBits0 |= 4;
        maxValueUnits_ = value;
      }
    }
    /// <summary>Gets whether the "maxValueUnits" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool HasMaxValueUnits {
      get { return (_hasBits0 & 4) != 0; }
    }
    /// <summary>Clears the value of the "maxValueUnits" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void ClearMaxValueUnits() {
      _hasBits0 &= ~4;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      // A null or differently typed argument becomes null through the as cast, and the typed
      // overload then returns false.
      return Equals(other as AnalogSensorSettings);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(AnalogSensorSettings other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Fields are compared through their getters, so an unset field compares as its default
      // value.
      if (SensorMode != other.SensorMode) return false;
      // The floats are compared by bit pattern, so two NaNs with identical bits are equal, while
      // 0.0 and -0.0 are not.
      if (!pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(MaxValue, other.MaxValue)) return false;
      if (MaxValueUnits != other.MaxValueUnits) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      // The hash starts at 1 and XORs in only the fields whose presence bit is set.
      int hash = 1;
      if (HasSensorMode) hash ^= SensorMode.GetHashCode();
      if (HasMaxValue) hash ^= pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(MaxValue);
      if (HasMaxValueUnits) hash ^= MaxValueUnits.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // WriteRawMessage reaches the field-by-field encoding in InternalWriteTo through the
      // IBufferMessage interface.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (HasSensorMode) {
        // Tag 8 is (1 << 3) | 0, which is field 1 as a varint.
        output.WriteRawTag(8);
        output.WriteEnum((int) SensorMode);
      }
      if (HasMaxValue) {
        // Tag 21 is (2 << 3) | 5, which is field 2 as a 32-bit fixed value.
        output.WriteRawTag(21);
        output.WriteFloat(MaxValue);
      }
      if (HasMaxValueUnits) {
        // Tag 24 is (3 << 3) | 0, which is field 3 as a varint.
        output.WriteRawTag(24);
        output.WriteEnum((int) MaxValueUnits);
      }
      // Unknown fields are written after the known ones, in the order in which they were kept.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      // The total must match what InternalWriteTo emits, so each branch tests the same presence
      // bit as the matching write.
      int size = 0;
      if (HasSensorMode) {
        // One byte for tag 8 plus the varint length of the enum value. For example, a value of 1
        // gives 1 + 1 = 2 bytes, while a negative value is encoded as a 10-byte varint.
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) SensorMode);
      }
      if (HasMaxValue) {
        // One tag byte plus four bytes for the fixed-width float, whatever its value.
        size += 1 + 4;
      }
      if (HasMaxValueUnits) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) MaxValueUnits);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(AnalogSensorSettings other) {
      // Merging from null does nothing.
      if (other == null) {
        return;
      }
      // Only fields set on other overwrite this message; unset fields leave the current values and
      // presence bits as they are.
      if (other.HasSensorMode) {
        SensorMode = other.SensorMode;
      }
      if (other.HasMaxValue) {
        MaxValue = other.MaxValue;
      }
      if (other.HasMaxValueUnits) {
        MaxValueUnits = other.MaxValueUnits;
      }
      // Unknown fields from other are added to this message's set instead of replacing it.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not listed below is kept, including a known field number sent with a
            // different wire type. For example, field 2 sent as a varint uses tag 16 and lands
            // here.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            // The integer read from the input is cast straight to the enum, so a number with no
            // named member is kept as that raw value.
            SensorMode = (global::LorraVex.HoboTalk.AnalogSensorMode) input.ReadEnum();
            break;
          }
          case 21: {
            MaxValue = input.ReadFloat();
            break;
          }
          case 24: {
            MaxValueUnits = (global::LorraVex.HoboTalk.AnalogMeasurementUnits) input.ReadEnum();
            break;
          }
        }
      }
    }

  }
}

#endregion Designer generated code
