/*
 * Holds two protobuf messages carried as extensions under field number 37: ModbusModuleSettings on
 * ModuleSettings, with one unsigned warm-up time, and ModbusSensorSettings on SensorSettings, with
 * six float coefficients. Each records which fields were explicitly set in its _hasBits0 mask;
 * setters raise a bit, Clear methods drop it, and getters return zero while the bit is clear.
 * WriteTo hands the message to WriteRawMessage, which runs InternalWriteTo, and CalculateSize
 * applies the same presence tests so the computed length matches the written bytes.
 * MergeFrom(CodedInputStream) runs InternalMergeFrom, which dispatches on wire tags and keeps
 * unmatched ones in _unknownFields.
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
  ///  HOBOtalk-specific Modbus settings for a module
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCode]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  public sealed partial class ModbusModuleSettings : pb::IMessage<ModbusModuleSettings>
      , pb::IBufferMessage // @@protoc_insertion_point(interface_extended:HoboTalk.ModbusModuleSettings)
  {
    /// <summary>
    /// One shared parser per type; its factory supplies an empty instance that the parse methods
    /// then fill through MergeFrom, so every parsed message starts with all presence bits clear.
    /// </summary>
    private static readonly pb::MessageParser<ModbusModuleSettings> _parser = new pb::MessageParser<ModbusModuleSettings>(() => new ModbusModuleSettings());
    /// <summary>
    /// Stays null until a tag with no matching case is read or another message's unknown fields are
    /// merged in; the null checks below skip it in hashing, sizing and writing.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    /// <summary>
    /// Bit value 1 marks PressureSensorWarmupTime as explicitly set, independent of whether the
    /// stored value is zero.
    /// </summary>
    private int _hasBits0;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<ModbusModuleSettings> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::LorraVex.HoboTalk.Modbus37Reflection.Descriptor.MessageTypes[1]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ModbusModuleSettings() {
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ModbusModuleSettings(ModbusModuleSettings other) : this() {
      // Presence bits are copied along with the value, so a clone reports the same
      // HasPressureSensorWarmupTime as its source and serializes the same fields.
      _hasBits0 = other._hasBits0;
      pressureSensorWarmupTime_ = other.pressureSensorWarmupTime_;
      // The unknown fields are cloned rather than shared, so merging more unknown data into the
      // copy leaves the source's set unchanged.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ModbusModuleSettings Clone() {
      // Goes through the copy constructor, so the clone carries presence bits and unknown fields
      // as well as the value.
      return new ModbusModuleSettings(this);
    }

    /// <summary>Field number for the "pressureSensorWarmupTime" field.</summary>
    public const int PressureSensorWarmupTimeFieldNumber = 1;
    /// <summary>
    /// Returned by the getter whenever bit 1 of _hasBits0 is clear.
    /// </summary>
    private readonly static uint PressureSensorWarmupTimeDefaultValue = 0;

    /// <summary>
    /// May still hold an old value after ClearPressureSensorWarmupTime, because clearing only drops
    /// the presence bit; the getter never exposes it in that state.
    /// </summary>
    private uint pressureSensorWarmupTime_;
    /// <summary>
    /// Option for configuring the amount of time that the module waits after waking up
    /// before reading the pressure sensor. This is useful since the VELRAVIK pressure sensors
    /// may "under read" for about the first 1-2 seconds
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public uint PressureSensorWarmupTime {
      // Reads through the presence bit: after setting 1500 and then clearing, the backing field
      // still holds 1500 but this returns 0.
      get { if ((_hasBits0 & 1) != 0) { return pressureSensorWarmupTime_; } else { return PressureSensorWarmupTimeDefaultValue; } }
      set {
        // The bit is raised even when 0 is assigned, so an explicit 0 counts as present and is
        // written by InternalWriteTo.
        _hasBits0 |= 1;
        pressureSensorWarmupTime_ = value;
      }
    }
    /// <summary>Gets whether the "pressureSensorWarmupTime" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool HasPressureSensorWarmupTime {
      get { return (_hasBits0 & 1) != 0; }
    }
    /// <summary>Clears the value of the "pressureSensorWarmupTime" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void ClearPressureSensorWarmupTime() {
      // Only the presence bit is dropped; the stale backing value is hidden by the getter and the
      // field is no longer written, sized or merged.
      _hasBits0 &= ~1;
    }

    /// <summary>Container for extensions for other messages declared in the ModbusModuleSettings message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static partial class Extensions {
      /// <summary>
      /// Attaches this message to ModuleSettings as extension field 37; the codec tag 298 is (37
      /// &lt;&lt; 3) | 2, the length-delimited wire type, so the nested message travels as a
      /// length-prefixed block.
      /// </summary>
      public static readonly pb::Extension<global::LorraVex.HoboTalk.ModuleSettings, global::LorraVex.HoboTalk.ModbusModuleSettings> Modbus = new pb::Extension<global::LorraVex.HoboTalk.ModuleSettings, global::LorraVex.HoboTalk.ModbusModuleSettings>(37, pb::FieldCodec.ForMessage(298, global::LorraVex.HoboTalk.ModbusModuleSettings.Parser));
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      // The as cast yields null for any other type, which the typed overload turns into false.
      return Equals(other as ModbusModuleSettings);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(ModbusModuleSettings other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Compares through the getters, so an unset field and one explicitly set to 0 both read 0
      // and compare equal, although only the explicit one is emitted by InternalWriteTo.
      if (PressureSensorWarmupTime != other.PressureSensorWarmupTime) return false;
      // The static object.Equals treats two null sets as equal and a null set against a non-null
      // one as unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      // Starts at 1 and folds in only present fields; a present 0 contributes 0 because
      // uint.GetHashCode returns the value itself, so the hash agrees with Equals for unset versus
      // explicit 0.
      int hash = 1;
      if (HasPressureSensorWarmupTime) hash ^= PressureSensorWarmupTime.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      // Produces JSON text through JsonFormatter for debugging output rather than a wire encoding.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // The stream calls back into InternalWriteTo below, so field order and presence rules live
      // there.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (HasPressureSensorWarmupTime) {
        // Tag 8 is (1 << 3) | 0: field 1 with the varint wire type, matching case 8 in
        // InternalMergeFrom.
        output.WriteRawTag(8);
        // Written as a varint, so small values take fewer bytes, for example 1500 takes two.
        output.WriteUInt32(PressureSensorWarmupTime);
      }
      if (_unknownFields != null) {
        // Unknown fields are appended after the known one, so data this class cannot interpret is
        // passed on when the message is re-serialized.
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (HasPressureSensorWarmupTime) {
        // One tag byte plus the varint length, for example 1500 gives 1 + 2 = 3 bytes and an
        // explicit 0 gives 1 + 1 = 2; an unset field adds nothing.
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(PressureSensorWarmupTime);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(ModbusModuleSettings other) {
      // Merging a null message is a no-op rather than an error.
      if (other == null) {
        return;
      }
      // Only fields present in other overwrite this one; a value set here is kept when other
      // leaves the field unset.
      if (other.HasPressureSensorWarmupTime) {
        PressureSensorWarmupTime = other.PressureSensorWarmupTime;
      }
      // Unknown fields from both sides are combined rather than replaced.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Merges into the current contents instead of resetting them, so fields already set survive
      // unless the input carries them again.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current length limit, which ends the
      // loop.
      while ((tag = input.ReadTag()) != 0) {
      switch (tag) {
          default:
            // Any tag without a case lands here, including field 1 under a different wire type:
            // tag 13, field 1 as fixed32, is stored as unknown and PressureSensorWarmupTime stays
            // unset.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            // Each occurrence assigns through the setter, so when field 1 repeats the last value
            // wins and the presence bit is raised.
            PressureSensorWarmupTime = input.ReadUInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  ///  HOBOtalk-specific Modbus settings for a sensor
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCode]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  public sealed partial class ModbusSensorSettings : pb::IMessage<ModbusSensorSettings>
      , pb::IBufferMessage // @@protoc_insertion_point(interface_extended:HoboTalk.ModbusSensorSettings)
  {
    /// <summary>
    /// Shared parser whose factory creates an empty instance with all six presence bits clear.
    /// </summary>
    private static readonly pb::MessageParser<ModbusSensorSettings> _parser = new pb::MessageParser<ModbusSensorSettings>(() => new ModbusSensorSettings());
    /// <summary>
    /// Null until unmatched tags are read or merged in; null-checked everywhere it is used.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    /// <summary>
    /// Bits 1, 2, 4, 8, 16 and 32 mark PressureCoefficient1 through PressureCoefficient6 as
    /// explicitly set.
    /// </summary>
    private int _hasBits0;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<ModbusSensorSettings> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::LorraVex.HoboTalk.Modbus37Reflection.Descriptor.MessageTypes[2]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ModbusSensorSettings() {
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ModbusSensorSettings(ModbusSensorSettings other) : this() {
      // Copies the presence mask together with all six values so the copy writes exactly the same
      // fields.
      _hasBits0 = other._hasBits0;
      pressureCoefficient1_ = other.pressureCoefficient1_;
      pressureCoefficient2_ = other.pressureCoefficient2_;
      pressureCoefficient3_ = other.pressureCoefficient3_;
      pressureCoefficient4_ = other.pressureCoefficient4_;
      pressureCoefficient5_ = other.pressureCoefficient5_;
      pressureCoefficient6_ = other.pressureCoefficient6_;
      // Unknown fields are cloned, not shared, so later merges into the copy do not reach the
      // source.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ModbusSensorSettings Clone() {
      return new ModbusSensorSettings(this);
    }

    /// <summary>Field number for the "pressureCoefficient1" field.</summary>
    public const int PressureCoefficient1FieldNumber = 1;
    /// <summary>
    /// Returned by each coefficient getter while its bit is clear; all six use 0F.
    /// </summary>
    private readonly static float PressureCoefficient1DefaultValue = 0F;

    /// <summary>
    /// Can keep a stale value after clearing, since only the presence bit changes.
    /// </summary>
    private float pressureCoefficient1_;
    /// <summary>
    /// Pressure sensor calibration coefficients
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public float PressureCoefficient1 {
      // Bit 1 gates the stored value; when clear this returns 0F whatever the backing field holds.
      get { if ((_hasBits0 & 1) != 0) { return pressureCoefficient1_; } else { return PressureCoefficient1DefaultValue; } }
      set {
        // Assigning any value, 0F included, makes the coefficient present so it is written and
        // merged.
        _hasBits0 |= 1;
        pressureCoefficient1_ = value;
      }
    }
    /// <summary>Gets whether the "pressureCoefficient1" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool HasPressureCoefficient1 {
      get { return (_hasBits0 & 1) != 0; }
    }
    /// <summary>Clears the value of the "pressureCoefficient1" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void ClearPressureCoefficient1() {
      // Drops only bit 1; the value stops being written, hashed or merged.
      _hasBits0 &= ~1;
    }

    /// <summary>Field number for the "pressureCoefficient2" field.</summary>
    public const int PressureCoefficient2FieldNumber = 2;
    private readonly static float PressureCoefficient2DefaultValue = 0F;

    private float pressureCoefficient2_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public float PressureCoefficient2 {
      // Same pattern as coefficient 1 on bit 2; each coefficient owns one distinct bit, so
      // clearing one never affects another.
      get { if ((_hasBits0 & 2) != 0) { return pressureCoefficient2_; } else { return PressureCoefficient2DefaultValue; } }
      set {
        _hasBits0 |= 2;
        pressureCoefficient2_ = value;
      }
    }
    /// <summary>Gets whether the "pressureCoefficient2" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool HasPressureCoefficient2 {
      get { return (_hasBits0 & 2) != 0; }
    }
    /// <summary>Clears the value of the "pressureCoefficient2" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void ClearPressureCoefficient2() {
      _hasBits0 &= ~2;
    }

    /// <summary>Field number for the "pressureCoefficient3" field.</summary>
    public const int PressureCoefficient3FieldNumber = 3;
    private readonly static float PressureCoefficient3DefaultValue = 0F;

    private float pressureCoefficient3_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public float PressureCoefficient3 {
      // Bit 4 gates coefficient 3.
      get { if ((_hasBits0 & 4) != 0) { return pressureCoefficient3_; } else { return PressureCoefficient3DefaultValue; } }
      set {
        _hasBits0 |= 4;
        pressureCoefficient3_ = value;
      }
    }
    /// <summary>Gets whether the "pressureCoefficient3" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool HasPressureCoefficient3 {
      get { return (_hasBits0 & 4) != 0; }
    }
    /// <summary>Clears the value of the "pressureCoefficient3" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void ClearPressureCoefficient3() {
      _hasBits0 &= ~4;
    }

    /// <summary>Field number for the "pressureCoefficient4" field.</summary>
    public const int PressureCoefficient4FieldNumber = 4;
    private readonly static float PressureCoefficient4DefaultValue = 0F;

    private float pressureCoefficient4_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public float PressureCoefficient4 {
      // Bit 8 gates coefficient 4.
      get { if ((_hasBits0 & 8) != 0) { return pressureCoefficient4_; } else { return PressureCoefficient4DefaultValue; } }
      set {
        _hasBits0 |= 8;
        pressureCoefficient4_ = value;
      }
    }
    /// <summary>Gets whether the "pressureCoefficient4" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool HasPressureCoefficient4 {
      get { return (_hasBits0 & 8) != 0; }
    }
    /// <summary>Clears the value of the "pressureCoefficient4" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void ClearPressureCoefficient4() {
      _hasBits0 &= ~8;
    }

    /// <summary>Field number for the "pressureCoefficient5" field.</summary>
    public const int PressureCoefficient5FieldNumber = 5;
    private readonly static float PressureCoefficient5DefaultValue = 0F;

    private float pressureCoefficient5_;
    /// <summary>
    /// Optional 5th and 6th pressure sensor calibration coefficients
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public float PressureCoefficient5 {
      // Bit 16 gates coefficient 5; left unset, it reads 0F and is not written.
      get { if ((_hasBits0 & 16) != 0) { return pressureCoefficient5_; } else { return PressureCoefficient5DefaultValue; } }
      set {
        _hasBits0 |= 16;
        pressureCoefficient5_ = value;
      }
    }
    /// <summary>Gets whether the "pressureCoefficient5" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool HasPressureCoefficient5 {
      get { return (_hasBits0 & 16) != 0; }
    }
    /// <summary>Clears the value of the "pressureCoefficient5" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void ClearPressureCoefficient5() {
      _hasBits0 &= ~16;
    }

    /// <summary>Field number for the "pressureCoefficient6" field.</summary>
    public const int PressureCoefficient6FieldNumber = 6;
    private readonly static float PressureCoefficient6DefaultValue = 0F;

    private float pressureCoefficient6_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public float PressureCoefficient6 {
      // Bit 32 gates coefficient 6, the highest bit in use.
      get { if ((_hasBits0 & 32) != 0) { return pressureCoefficient6_; } else { return PressureCoefficient6DefaultValue; } }
      set {
        _hasBits0 |= 32;
        pressureCoefficient6_ = value;
      }
    }
    /// <summary>Gets whether the "pressureCoefficient6" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool HasPressureCoefficient6 {
      get { return (_hasBits0 & 32) != 0; }
    }
    /// <summary>Clears the value of the "pressureCoefficient6" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void ClearPressureCoefficient6() {
      _hasBits0 &= ~32;
    }

    /// <summary>Container for extensions for other messages declared in the ModbusSensorSettings message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static partial class Extensions {
      /// <summary>
      /// Attaches this message to SensorSettings as extension field 37 under the name Analog; tag
      /// 298 is (37 &lt;&lt; 3) | 2, length-delimited. The number matches the module extension but
      /// sits on a different host message.
      /// </summary>
      public static readonly pb::Extension<global::LorraVex.HoboTalk.SensorSettings, global::LorraVex.HoboTalk.ModbusSensorSettings> Analog = new pb::Extension<global::LorraVex.HoboTalk.SensorSettings, global::LorraVex.HoboTalk.ModbusSensorSettings>(37, pb::FieldCodec.ForMessage(298, global::LorraVex.HoboTalk.ModbusSensorSettings.Parser));
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as ModbusSensorSettings);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(ModbusSensorSettings other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Compares float bit patterns: NaN with identical bits is equal, while 0F and -0F differ; an
      // unset coefficient reads as +0F and so equals an explicit +0F.
      if (!pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(PressureCoefficient1, other.PressureCoefficient1)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(PressureCoefficient2, other.PressureCoefficient2)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(PressureCoefficient3, other.PressureCoefficient3)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(PressureCoefficient4, other.PressureCoefficient4)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(PressureCoefficient5, other.PressureCoefficient5)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(PressureCoefficient6, other.PressureCoefficient6)) return false;
      // Unknown fields must also match, with two null sets counting as equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      // Only present coefficients are hashed, each through the same bitwise comparer Equals uses,
      // so equal messages under that comparer get matching contributions.
      if (HasPressureCoefficient1) hash ^= pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(PressureCoefficient1);
      if (HasPressureCoefficient2) hash ^= pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(PressureCoefficient2);
      if (HasPressureCoefficient3) hash ^= pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(PressureCoefficient3);
      if (HasPressureCoefficient4) hash ^= pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(PressureCoefficient4);
      if (HasPressureCoefficient5) hash ^= pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(PressureCoefficient5);
      if (HasPressureCoefficient6) hash ^= pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(PressureCoefficient6);
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      // Diagnostic JSON text for logs and debugging, not the wire format.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // The stream calls back into InternalWriteTo for the field order and presence rules.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (HasPressureCoefficient1) {
        // Tag 13 is (1 << 3) | 5, field 1 as fixed32; tags 21, 29, 37, 45 and 53 follow as (n <<
        // 3) | 5 for fields 2 to 6 and must match the cases in InternalMergeFrom.
        output.WriteRawTag(13);
        // A float always takes four bytes on the wire regardless of its value.
        output.WriteFloat(PressureCoefficient1);
      }
      if (HasPressureCoefficient2) {
        output.WriteRawTag(21);
        output.WriteFloat(PressureCoefficient2);
      }
      if (HasPressureCoefficient3) {
        output.WriteRawTag(29);
        output.WriteFloat(PressureCoefficient3);
      }
      if (HasPressureCoefficient4) {
        output.WriteRawTag(37);
        output.WriteFloat(PressureCoefficient4);
      }
      if (HasPressureCoefficient5) {
        output.WriteRawTag(45);
        output.WriteFloat(PressureCoefficient5);
      }
      if (HasPressureCoefficient6) {
        output.WriteRawTag(53);
        output.WriteFloat(PressureCoefficient6);
      }
      // Unknown fields follow the known ones so they survive re-serialization.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      // Each present coefficient costs a fixed 1 + 4 bytes, one tag byte and four data bytes; with
      // all six set that is 30 bytes before unknown fields.
      int size = 0;
      if (HasPressureCoefficient1) {
        size += 1 + 4;
      }
      if (HasPressureCoefficient2) {
        size += 1 + 4;
      }
      if (HasPressureCoefficient3) {
        size += 1 + 4;
      }
      if (HasPressureCoefficient4) {
        size += 1 + 4;
      }
      if (HasPressureCoefficient5) {
        size += 1 + 4;
      }
      if (HasPressureCoefficient6) {
        size += 1 + 4;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(ModbusSensorSettings other) {
      // A null argument leaves this message unchanged.
      if (other == null) {
        return;
      }
      // Each coefficient is copied only when other has it set, so absent values in other never
      // erase values here.
      if (other.HasPressureCoefficient1) {
        PressureCoefficient1 = other.PressureCoefficient1;
      }
      if (other.HasPressureCoefficient2) {
        PressureCoefficient2 = other.PressureCoefficient2;
      }
      if (other.HasPressureCoefficient3) {
        PressureCoefficient3 = other.PressureCoefficient3;
      }
      if (other.HasPressureCoefficient4) {
        PressureCoefficient4 = other.PressureCoefficient4;
      }
      if (other.HasPressureCoefficient5) {
        PressureCoefficient5 = other.PressureCoefficient5;
      }
      if (other.HasPressureCoefficient6) {
        PressureCoefficient6 = other.PressureCoefficient6;
      }
      // Unknown fields from both messages are combined.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Merges on top of existing values instead of starting from an empty message.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // Runs until ReadTag reports 0 at the end of the input or length limit.
      while ((tag = input.ReadTag()) != 0) {
      switch (tag) {
          default:
            // Tags without a case, such as a coefficient sent under a different wire type, are
            // kept as unknown fields and leave that coefficient unset.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 13: {
            // Assigns through the setter, so the bit is raised and a repeated field keeps its last
            // value.
            PressureCoefficient1 = input.ReadFloat();
            break;
          }
          case 21: {
            PressureCoefficient2 = input.ReadFloat();
            break;
          }
          case 29: {
            PressureCoefficient3 = input.ReadFloat();
            break;
          }
          case 37: {
            PressureCoefficient4 = input.ReadFloat();
            break;
          }
          case 45: {
            PressureCoefficient5 = input.ReadFloat();
            break;
          }
          case 53: {
            PressureCoefficient6 = input.ReadFloat();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
