/*
 * Defines the two protobuf messages Alarm and AlarmSample, with presence tracking, cloning,
 * equality, binary serialization and merging. Alarm carries an id, a component id, a trigger type,
 * a time value, a state and an optional nested AlarmSample, while AlarmSample carries unsigned,
 * signed and float sample values that can each be present or absent. Presence of each scalar field
 * is a bit in the per-instance _hasBits0 mask, and presence of the nested sample is a non-null
 * reference. Writing runs WriteTo, then WriteRawMessage, then InternalWriteTo, and reading runs
 * MergeFrom(CodedInputStream), then ReadRawMessage, then InternalMergeFrom, both in the protobuf
 * wire format. Tags not handled by the switch are kept in _unknownFields and written back after
 * the known fields.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace LorraVex.HoboTalk {
  #region Messages
  /// <summary>
  /// Alarm record whose five scalar fields are read and written only through properties that
  /// consult _hasBits0, and whose sample value is a nested AlarmSample.
  /// </summary>
  public sealed class Alarm : pb::IMessage<Alarm>
      , pb::IBufferMessage
  {
    /// <summary>
    /// Holds any fields read from the wire whose tags the parse switch does not handle; it stays
    /// null until such a field is read or merged in.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    /// <summary>
    /// Presence mask: bit 1 is AlarmID, 2 is ComponentUID, 4 is LastTriggerType, 8 is Time and 16
    /// is State; MeasurementValue has no bit here because its presence is its non-null reference.
    /// </summary>
    private int _hasBits0;

    /// <summary>
    /// The factory hands the shared parser a fresh empty Alarm for each parse, which
    /// InternalMergeFrom then fills.
    /// </summary>
    private static readonly pb::MessageParser<Alarm> _parser = new pb::MessageParser<Alarm>(() => new Alarm());
    public static pb::MessageParser<Alarm> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      // The index picks this message out of the descriptor's message list, so it has to match the
      // position of Alarm there.
      get { return global::LorraVex.HoboTalk.AlarmReflection.Descriptor.MessageTypes[1]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public Alarm() {
    }

    /// <summary>
    /// Copies the presence mask along with the backing fields, so a field that was set and then
    /// cleared stays cleared in the copy.
    /// </summary>
    public Alarm(Alarm other) : this() {
      _hasBits0 = other._hasBits0;
      alarmID_ = other.alarmID_;
      componentUID_ = other.componentUID_;
      lastTriggerType_ = other.lastTriggerType_;
      time_ = other.time_;
      // The nested sample is cloned rather than shared, so later changes to the copy's sample do
      // not reach the original.
      measurementValue_ = other.measurementValue_ != null ? other.measurementValue_.Clone() : null;
      state_ = other.state_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    public Alarm Clone() {
      return new Alarm(this);
    }

    /// <summary>Field number for the "AlarmID" field.</summary>
    public const int AlarmIDFieldNumber = 1;
    private static readonly uint AlarmIDDefaultValue = 0;

    private uint alarmID_;
    public uint AlarmID {
      // When bit 1 is clear the getter returns 0 even if alarmID_ still holds an earlier value,
      // for example after ClearAlarmID.
      get { if ((_hasBits0 & 1) != 0) { return alarmID_; } else { return AlarmIDDefaultValue; } }
      set {
        _hasBits0 |= 1;
        alarmID_ = value;
      }
    }
    /// <summary>Gets whether the "AlarmID" field is set</summary>
    public bool HasAlarmID {
      get { return (_hasBits0 & 1) != 0; }
    }
    /// <summary>Clears the value of the "AlarmID" field</summary>
    public void ClearAlarmID() {
      // Only the presence bit is dropped; alarmID_ keeps its value but is hidden by the getter and
      // skipped by InternalWriteTo and CalculateSize.
      _hasBits0 &= ~1;
    }

    /// <summary>Field number for the "ComponentUID" field.</summary>
    public const int ComponentUIDFieldNumber = 2;
    private static readonly uint ComponentUIDDefaultValue = 0;

    private uint componentUID_;
    public uint ComponentUID {
      get { if ((_hasBits0 & 2) != 0) { return componentUID_; } else { return ComponentUIDDefaultValue; } }
      set {
        _hasBits0 |= 2;
        componentUID_ = value;
      }
    }
    /// <summary>Gets whether the "ComponentUID" field is set</summary>
    public bool HasComponentUID {
      get { return (_hasBits0 & 2) != 0; }
    }
    /// <summary>Clears the value of the "ComponentUID" field</summary>
    public void ClearComponentUID() {
      _hasBits0 &= ~2;
    }

    /// <summary>Field number for the "LastTriggerType" field.</summary>
    public const int LastTriggerTypeFieldNumber = 3;
    /// <summary>
    /// An Alarm with no trigger type set reads as NoAlarmType.
    /// </summary>
    private static readonly global::LorraVex.HoboTalk.AlarmType LastTriggerTypeDefaultValue = global::LorraVex.HoboTalk.AlarmType.NoAlarmType;

    private global::LorraVex.HoboTalk.AlarmType lastTriggerType_;
    public global::LorraVex.HoboTalk.AlarmType LastTriggerType {
      get { if ((_hasBits0 & 4) != 0) { return lastTriggerType_; } else { return LastTriggerTypeDefaultValue; } }
      set {
        _hasBits0 |= 4;
        lastTriggerType_ = value;
      }
    }
    /// <summary>Gets whether the "LastTriggerType" field is set</summary>
    public bool HasLastTriggerType {
      get { return (_hasBits0 & 4) != 0; }
    }
    /// <summary>Clears the value of the "LastTriggerType" field</summary>
    public void ClearLastTriggerType() {
      _hasBits0 &= ~4;
    }

    /// <summary>Field number for the "Time" field.</summary>
    public const int TimeFieldNumber = 4;
    private static readonly ulong TimeDefaultValue = 0UL;

    private ulong time_;
    public ulong Time {
      get { if ((_hasBits0 & 8) != 0) { return time_; } else { return TimeDefaultValue; } }
      set {
        _hasBits0 |= 8;
        time_ = value;
      }
    }
    /// <summary>Gets whether the "Time" field is set</summary>
    public bool HasTime {
      get { return (_hasBits0 & 8) != 0; }
    }
    /// <summary>Clears the value of the "Time" field</summary>
    public void ClearTime() {
      _hasBits0 &= ~8;
    }

    /// <summary>Field number for the "MeasurementValue" field.</summary>
    public const int MeasurementValueFieldNumber = 5;
    /// <summary>
    /// Presence is the reference alone: there is no Has or Clear member, so assigning null is how
    /// the field is removed from the serialized output.
    /// </summary>
    private global::LorraVex.HoboTalk.AlarmSample measurementValue_;
    public global::LorraVex.HoboTalk.AlarmSample MeasurementValue {
      get { return measurementValue_; }
      set {
        measurementValue_ = value;
      }
    }

    /// <summary>Field number for the "State" field.</summary>
    public const int StateFieldNumber = 6;
    /// <summary>
    /// An unset State reads as Triggered, not as the enum's zero value, and is still left out of
    /// the serialized output.
    /// </summary>
    private static readonly global::LorraVex.HoboTalk.AlarmState StateDefaultValue = global::LorraVex.HoboTalk.AlarmState.Triggered;

    private global::LorraVex.HoboTalk.AlarmState state_;
    public global::LorraVex.HoboTalk.AlarmState State {
      get { if ((_hasBits0 & 16) != 0) { return state_; } else { return StateDefaultValue; } }
      set {
        _hasBits0 |= 16;
        state_ = value;
      }
    }
    /// <summary>Gets whether the "State" field is set</summary>
    public bool HasState {
      get { return (_hasBits0 & 16) != 0; }
    }
    /// <summary>Clears the value of the "State" field</summary>
    public void ClearState() {
      _hasBits0 &= ~16;
    }

    public override bool Equals(object other) {
      return Equals(other as Alarm);
    }

    /// <summary>
    /// Compares through the getters, so a field that is unset and the same field set to its default
    /// value compare equal; unknown fields take part in the comparison too.
    /// </summary>
    public bool Equals(Alarm other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (AlarmID != other.AlarmID) return false;
      if (ComponentUID != other.ComponentUID) return false;
      if (LastTriggerType != other.LastTriggerType) return false;
      if (Time != other.Time) return false;
      // object.Equals treats two null samples as equal and defers to AlarmSample.Equals when both
      // are present.
      if (!object.Equals(MeasurementValue, other.MeasurementValue)) return false;
      if (State != other.State) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Starts from 1 and XORs in the hash of each present field only, so an unset field leaves the
    /// hash unchanged.
    /// </summary>
    public override int GetHashCode() {
      int hash = 1;
      if (HasAlarmID) hash ^= AlarmID.GetHashCode();
      if (HasComponentUID) hash ^= ComponentUID.GetHashCode();
      if (HasLastTriggerType) hash ^= LastTriggerType.GetHashCode();
      if (HasTime) hash ^= Time.GetHashCode();
      if (measurementValue_ != null) hash ^= MeasurementValue.GetHashCode();
      if (HasState) hash ^= State.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Hands the message to the output stream, which calls back into InternalWriteTo.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }

    /// <summary>
    /// Each present field is written as a one-byte tag, (field number &lt;&lt; 3) | wire type,
    /// followed by its value in field-number order; for example, tag 8 is field 1 as a varint and
    /// tag 32 is field 4 as a varint.
    /// </summary>
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (HasAlarmID) {
        output.WriteRawTag(8);
        output.WriteUInt32(AlarmID);
      }
      if (HasComponentUID) {
        output.WriteRawTag(16);
        output.WriteUInt32(ComponentUID);
      }
      if (HasLastTriggerType) {
        output.WriteRawTag(24);
        output.WriteEnum((int) LastTriggerType);
      }
      if (HasTime) {
        output.WriteRawTag(32);
        output.WriteUInt64(Time);
      }
      if (measurementValue_ != null) {
        // Tag 42 is field 5 with wire type 2, so WriteMessage writes the sample's length and then
        // its bytes.
        output.WriteRawTag(42);
        output.WriteMessage(MeasurementValue);
      }
      if (HasState) {
        output.WriteRawTag(48);
        output.WriteEnum((int) State);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    /// <summary>
    /// Must add up to exactly what InternalWriteTo writes: each present field costs one tag byte
    /// plus its encoded value, so an Alarm with only AlarmID = 300 set is 1 + 2 = 3 bytes, since
    /// 300 needs two varint bytes.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (HasAlarmID) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(AlarmID);
      }
      if (HasComponentUID) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(ComponentUID);
      }
      if (HasLastTriggerType) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) LastTriggerType);
      }
      if (HasTime) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(Time);
      }
      if (measurementValue_ != null) {
        // ComputeMessageSize counts the length prefix together with the nested message's own size.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MeasurementValue);
      }
      if (HasState) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) State);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// Copies each field that is present in other and overwrites the value here; fields absent in
    /// other are left untouched, and a null other does nothing.
    /// </summary>
    public void MergeFrom(Alarm other) {
      if (other == null) {
        return;
      }
      if (other.HasAlarmID) {
        AlarmID = other.AlarmID;
      }
      if (other.HasComponentUID) {
        ComponentUID = other.ComponentUID;
      }
      if (other.HasLastTriggerType) {
        LastTriggerType = other.LastTriggerType;
      }
      if (other.HasTime) {
        Time = other.Time;
      }
      if (other.measurementValue_ != null) {
        // The nested sample is merged field by field rather than replaced, so values set here that
        // other's sample lacks survive the merge.
        if (measurementValue_ == null) {
          MeasurementValue = new global::LorraVex.HoboTalk.AlarmSample();
        }
        MeasurementValue.MergeFrom(other.MeasurementValue);
      }
      if (other.HasState) {
        State = other.State;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }

    /// <summary>
    /// Reads tags until ReadTag returns 0 at the end of the input, assigning each known field
    /// through its setter so that its presence bit becomes set.
    /// </summary>
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unrecognized tags are stored rather than dropped, so they are written back out and
            // counted by CalculateSize.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            AlarmID = input.ReadUInt32();
            break;
          }
          case 16: {
            ComponentUID = input.ReadUInt32();
            break;
          }
          case 24: {
            // The raw integer is cast without a range check, so a number with no named AlarmType
            // member is stored as is.
            LastTriggerType = (global::LorraVex.HoboTalk.AlarmType) input.ReadEnum();
            break;
          }
          case 32: {
            Time = input.ReadUInt64();
            break;
          }
          case 42: {
            // If field 5 appears more than once, each later occurrence merges into the existing
            // sample instead of replacing it.
            if (measurementValue_ == null) {
              MeasurementValue = new global::LorraVex.HoboTalk.AlarmSample();
            }
            input.ReadMessage(MeasurementValue);
            break;
          }
          case 48: {
            State = (global::LorraVex.HoboTalk.AlarmState) input.ReadEnum();
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Sample value of an alarm holding an unsigned, a signed and a float reading, each tracked by
  /// its own presence bit; more than one can be set at once.
  /// </summary>
  public sealed class AlarmSample : pb::IMessage<AlarmSample>
      , pb::IBufferMessage
  {
    private pb::UnknownFieldSet _unknownFields;
    /// <summary>
    /// Presence mask: bit 1 is UnsignedSample, 2 is SignedSample and 4 is FloatSample.
    /// </summary>
    private int _hasBits0;

    private static readonly pb::MessageParser<AlarmSample> _parser = new pb::MessageParser<AlarmSample>(() => new AlarmSample());
    public static pb::MessageParser<AlarmSample> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      // Position 2 in the same descriptor's message list as Alarm, so it has to stay in step with
      // that list.
      get { return global::LorraVex.HoboTalk.AlarmReflection.Descriptor.MessageTypes[2]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public AlarmSample() {
    }

    /// <summary>
    /// Every field is a value type, so copying the backing fields and the mask is a full copy apart
    /// from the unknown field set, which is cloned separately.
    /// </summary>
    public AlarmSample(AlarmSample other) : this() {
      _hasBits0 = other._hasBits0;
      unsignedSample_ = other.unsignedSample_;
      signedSample_ = other.signedSample_;
      floatSample_ = other.floatSample_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    public AlarmSample Clone() {
      return new AlarmSample(this);
    }

    /// <summary>Field number for the "UnsignedSample" field.</summary>
    public const int UnsignedSampleFieldNumber = 1;
    private static readonly uint UnsignedSampleDefaultValue = 0;

    private uint unsignedSample_;
    public uint UnsignedSample {
      get { if ((_hasBits0 & 1) != 0) { return unsignedSample_; } else { return UnsignedSampleDefaultValue; } }
      set {
        _hasBits0 |= 1;
        unsignedSample_ = value;
      }
    }
    /// <summary>Gets whether the "UnsignedSample" field is set</summary>
    public bool HasUnsignedSample {
      get { return (_hasBits0 & 1) != 0; }
    }
    /// <summary>Clears the value of the "UnsignedSample" field</summary>
    public void ClearUnsignedSample() {
      _hasBits0 &= ~1;
    }

    /// <summary>Field number for the "SignedSample" field.</summary>
    public const int SignedSampleFieldNumber = 2;
    private static readonly int SignedSampleDefaultValue = 0;

    private int signedSample_;
    public int SignedSample {
      get { if ((_hasBits0 & 2) != 0) { return signedSample_; } else { return SignedSampleDefaultValue; } }
      set {
        _hasBits0 |= 2;
        signedSample_ = value;
      }
    }
    /// <summary>Gets whether the "SignedSample" field is set</summary>
    public bool HasSignedSample {
      get { return (_hasBits0 & 2) != 0; }
    }
    /// <summary>Clears the value of the "SignedSample" field</summary>
    public void ClearSignedSample() {
      _hasBits0 &= ~2;
    }

    /// <summary>Field number for the "FloatSample" field.</summary>
    public const int FloatSampleFieldNumber = 3;
    private static readonly float FloatSampleDefaultValue = 0F;

    private float floatSample_;
    public float FloatSample {
      get { if ((_hasBits0 & 4) != 0) { return floatSample_; } else { return FloatSampleDefaultValue; } }
      set {
        _hasBits0 |= 4;
        floatSample_ = value;
      }
    }
    /// <summary>Gets whether the "FloatSample" field is set</summary>
    public bool HasFloatSample {
      get { return (_hasBits0 & 4) != 0; }
    }
    /// <summary>Clears the value of the "FloatSample" field</summary>
    public void ClearFloatSample() {
      _hasBits0 &= ~4;
    }

    public override bool Equals(object other) {
      return Equals(other as AlarmSample);
    }

    public bool Equals(AlarmSample other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (UnsignedSample != other.UnsignedSample) return false;
      if (SignedSample != other.SignedSample) return false;
      // Floats are compared by bit pattern, so two identical NaN values compare equal while 0.0
      // and -0.0 do not.
      if (!pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(FloatSample, other.FloatSample)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    public override int GetHashCode() {
      int hash = 1;
      if (HasUnsignedSample) hash ^= UnsignedSample.GetHashCode();
      if (HasSignedSample) hash ^= SignedSample.GetHashCode();
      // Uses the same bitwise comparer for hashing, so that floats equal under the comparison
      // above also hash alike.
      if (HasFloatSample) hash ^= pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(FloatSample);
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }

    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (HasUnsignedSample) {
        output.WriteRawTag(8);
        output.WriteUInt32(UnsignedSample);
      }
      if (HasSignedSample) {
        output.WriteRawTag(16);
        // Written with zigzag encoding, which maps -1 to 1 so that it takes one byte; a plain
        // int32 varint spends ten bytes on any negative number.
        output.WriteSInt32(SignedSample);
      }
      if (HasFloatSample) {
        // Tag 29 is field 3 with wire type 5, a fixed 32-bit value, so the float is written as
        // four raw bytes rather than as a varint.
        output.WriteRawTag(29);
        output.WriteFloat(FloatSample);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (HasUnsignedSample) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(UnsignedSample);
      }
      if (HasSignedSample) {
        size += 1 + pb::CodedOutputStream.ComputeSInt32Size(SignedSample);
      }
      if (HasFloatSample) {
        // A float is one tag byte plus four fixed bytes whatever its value, so it is 5 in every
        // case.
        size += 1 + 4;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    public void MergeFrom(AlarmSample other) {
      if (other == null) {
        return;
      }
      if (other.HasUnsignedSample) {
        UnsignedSample = other.UnsignedSample;
      }
      if (other.HasSignedSample) {
        SignedSample = other.SignedSample;
      }
      if (other.HasFloatSample) {
        FloatSample = other.FloatSample;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }

    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            UnsignedSample = input.ReadUInt32();
            break;
          }
          case 16: {
            // Must decode with zigzag to match WriteSInt32; reading a plain varint here would turn
            // -1 into 1.
            SignedSample = input.ReadSInt32();
            break;
          }
          // Only tag 29 is accepted for field 3, so field 3 sent with any other wire type falls to
          // the default branch and is kept as an unknown field.
          case 29: {
            FloatSample = input.ReadFloat();
            break;
          }
        }
      }
    }
  }
  #endregion
}

#endregion Designer generated code
