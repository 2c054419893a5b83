/*
 * Holds two protobuf messages carried as extensions under field number 30: ObusModuleSettings on
 * ModuleSettings, with one unsigned sampling interval, and ObusSensorInfo on SensorInfo, with one
 * opaque byte block. The interval uses a _hasBits0 presence bit, while the byte block counts as
 * present only when non-empty. Writing runs WriteTo into InternalWriteTo, sizing runs
 * CalculateSize with the same presence tests, and reading runs MergeFrom(CodedInputStream) into
 * InternalMergeFrom, which stops at an end-group tag and stores unmatched tags in _unknownFields.
 * Descriptors are taken by position from Obus30Reflection, ObusModuleSettings first.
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
  ///  HOBOtalk-specific Obus settings for a module
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCode]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  public sealed partial class ObusModuleSettings : pb::IMessage<ObusModuleSettings>
      , pb::IBufferMessage // @@protoc_insertion_point(interface_extended:HoboTalk.ObusModuleSettings)
  {
    /// <summary>
    /// Shared parser whose factory gives an empty instance with the presence bit clear.
    /// </summary>
    private static readonly pb::MessageParser<ObusModuleSettings> _parser = new pb::MessageParser<ObusModuleSettings>(() => new ObusModuleSettings());
    /// <summary>
    /// Null until unmatched tags are read or merged; null-checked before every use.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    /// <summary>
    /// Bit value 1 marks ObusSamplingInterval as explicitly set.
    /// </summary>
    private int _hasBits0;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<ObusModuleSettings> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Position 0 matches the first entry registered in Obus30Reflection.
      get { return global::LorraVex.HoboTalk.Obus30Reflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ObusModuleSettings() {
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ObusModuleSettings(ObusModuleSettings other) : this() {
      // Copies the presence bit with the value so the copy serializes the same fields.
      _hasBits0 = other._hasBits0;
      obusSamplingInterval_ = other.obusSamplingInterval_;
      // Unknown fields are cloned, not shared, so merging into the copy leaves the source alone.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ObusModuleSettings Clone() {
      return new ObusModuleSettings(this);
    }

    /// <summary>Field number for the "obusSamplingInterval" field.</summary>
    public const int ObusSamplingIntervalFieldNumber = 1;
    /// <summary>
    /// Returned by the getter while the presence bit is clear.
    /// </summary>
    private readonly static uint ObusSamplingIntervalDefaultValue = 0;

    /// <summary>
    /// May keep a stale value after ClearObusSamplingInterval; the getter hides it.
    /// </summary>
    private uint obusSamplingInterval_;
    /// <summary>
    /// Option for configuring the sensor throttling rate of the module
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public uint ObusSamplingInterval {
      // For example, after setting 60 and then clearing, this returns 0 while the backing field
      // still holds 60.
      get { if ((_hasBits0 & 1) != 0) { return obusSamplingInterval_; } else { return ObusSamplingIntervalDefaultValue; } }
      set {
        // An explicit 0 still raises the bit, so it is written and merged.
        _hasBits0 |= 1;
        obusSamplingInterval_ = value;
      }
    }
    /// <summary>Gets whether the "obusSamplingInterval" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool HasObusSamplingInterval {
      get { return (_hasBits0 & 1) != 0; }
    }
    /// <summary>Clears the value of the "obusSamplingInterval" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void ClearObusSamplingInterval() {
      _hasBits0 &= ~1;
    }

    /// <summary>Container for extensions for other messages declared in the ObusModuleSettings message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static partial class Extensions {
      /// <summary>
      /// Attaches this message to ModuleSettings as extension field 30; tag 242 is (30 &lt;&lt; 3)
      /// | 2, length-delimited. It shares the host with ModbusModuleSettings, which uses field 37,
      /// so the numbers must stay distinct.
      /// </summary>
      public static readonly pb::Extension<global::LorraVex.HoboTalk.ModuleSettings, global::LorraVex.HoboTalk.ObusModuleSettings> Obus = new pb::Extension<global::LorraVex.HoboTalk.ModuleSettings, global::LorraVex.HoboTalk.ObusModuleSettings>(30, pb::FieldCodec.ForMessage(242, global::LorraVex.HoboTalk.ObusModuleSettings.Parser));
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as ObusModuleSettings);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(ObusModuleSettings other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Compares through the getter, so unset and an explicit 0 are equal although only the
      // explicit one is written.
      if (ObusSamplingInterval != other.ObusSamplingInterval) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      // An explicit 0 contributes 0 to the hash, keeping it consistent with Equals for unset
      // versus 0.
      if (HasObusSamplingInterval) hash ^= ObusSamplingInterval.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (HasObusSamplingInterval) {
        // Tag 8 is (1 << 3) | 0, field 1 as a varint, matching case 8 below.
        output.WriteRawTag(8);
        output.WriteUInt32(ObusSamplingInterval);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (HasObusSamplingInterval) {
        // One tag byte plus the varint length, for example 60 gives 1 + 1 = 2 and 300 gives 1 + 2
        // = 3.
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(ObusSamplingInterval);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(ObusModuleSettings other) {
      if (other == null) {
        return;
      }
      // Only a present interval in other overwrites this one.
      if (other.HasObusSamplingInterval) {
        ObusSamplingInterval = other.ObusSamplingInterval;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Merges into the current state rather than replacing it.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      // The low three bits of a tag are the wire type, and 4 is the end-group type, so the loop
      // stops before the tag reaches the switch.
      if ((tag & 7) == 4) {
        // Abort on any end group tag.
        return;
      }
      switch (tag) {
          default:
            // Unmatched tags, including field 1 under another wire type, are kept as unknown
            // fields and leave the interval unset.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            // Assigns through the setter, raising the bit; a repeated field keeps its last value.
            ObusSamplingInterval = input.ReadUInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  ///  HOBOtalk-specific Measurement info about an Obus Sensor
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCode]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  public sealed partial class ObusSensorInfo : pb::IMessage<ObusSensorInfo>
      , pb::IBufferMessage // @@protoc_insertion_point(interface_extended:HoboTalk.ObusSensorInfo)
  {
    /// <summary>
    /// Shared parser; parsed instances start with an empty header.
    /// </summary>
    private static readonly pb::MessageParser<ObusSensorInfo> _parser = new pb::MessageParser<ObusSensorInfo>(() => new ObusSensorInfo());
    /// <summary>
    /// Null until unmatched tags are read or merged in.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<ObusSensorInfo> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Position 1, the second entry registered in Obus30Reflection.
      get { return global::LorraVex.HoboTalk.Obus30Reflection.Descriptor.MessageTypes[1]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ObusSensorInfo() {
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ObusSensorInfo(ObusSensorInfo other) : this() {
      // The ByteString reference is shared; ByteString is immutable, so the copy cannot alter the
      // source's bytes.
      obusSensorHeader_ = other.obusSensorHeader_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ObusSensorInfo Clone() {
      return new ObusSensorInfo(this);
    }

    /// <summary>Field number for the "obusSensorHeader" field.</summary>
    public const int ObusSensorHeaderFieldNumber = 1;
    /// <summary>
    /// Never null: it starts Empty, the setter rejects null, and clearing restores Empty, so Length
    /// checks below need no null test.
    /// </summary>
    private pb::ByteString obusSensorHeader_ = pb::ByteString.Empty;
    /// <summary>
    /// The entire Sensor_Response_Header packet
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pb::ByteString ObusSensorHeader {
      get { return obusSensorHeader_; }
      set {
        // CheckNotNull throws ArgumentNullException on null; assign ByteString.Empty or call
        // ClearObusSensorHeader to unset the field.
        obusSensorHeader_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }
    /// <summary>
    /// Gets whether the "obusSensorHeader" field is set. The descriptor declares the field optional,
    /// so reflection asks for this; an empty header counts as unset, as in the Length checks below.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool HasObusSensorHeader {
      get { return obusSensorHeader_.Length != 0; }
    }
    /// <summary>Clears the value of the "obusSensorHeader" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void ClearObusSensorHeader() {
      // Resetting to Empty is the only form of clearing, since this field has no presence bit.
      obusSensorHeader_ = pb::ByteString.Empty;
    }

    /// <summary>Container for extensions for other messages declared in the ObusSensorInfo message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static partial class Extensions {
      /// <summary>
      /// Attaches this message to SensorInfo as extension field 30 with tag 242, (30 &lt;&lt; 3) |
      /// 2, length-delimited.
      /// </summary>
      public static readonly pb::Extension<global::LorraVex.HoboTalk.SensorInfo, global::LorraVex.HoboTalk.ObusSensorInfo> Obus = new pb::Extension<global::LorraVex.HoboTalk.SensorInfo, global::LorraVex.HoboTalk.ObusSensorInfo>(30, pb::FieldCodec.ForMessage(242, global::LorraVex.HoboTalk.ObusSensorInfo.Parser));
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as ObusSensorInfo);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(ObusSensorInfo other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // ByteString equality compares contents, so two headers with the same bytes are equal even
      // as different instances.
      if (ObusSensorHeader != other.ObusSensorHeader) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      // An empty header is left out of the hash, so a cleared message and one holding Empty hash
      // alike, as they also compare equal.
      if (ObusSensorHeader.Length != 0) hash ^= ObusSensorHeader.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (ObusSensorHeader.Length != 0) {
        // Tag 10 is (1 << 3) | 2: field 1, length-delimited, matching case 10 below; an empty
        // header is never written.
        output.WriteRawTag(10);
        output.WriteBytes(ObusSensorHeader);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (ObusSensorHeader.Length != 0) {
        // ComputeBytesSize covers the length prefix plus the data, so a 20-byte header costs 1 + 1
        // + 20 = 22 bytes.
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(ObusSensorHeader);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(ObusSensorInfo other) {
      if (other == null) {
        return;
      }
      // An empty header in other is treated as absent and does not wipe a non-empty one here.
      if (other.ObusSensorHeader.Length != 0) {
        ObusSensorHeader = other.ObusSensorHeader;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Merges into the existing contents rather than resetting them.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      // Wire type 4 in the low three bits is an end-group tag, checked before dispatch.
      if ((tag & 7) == 4) {
        // Abort on any end group tag.
        return;
      }
      switch (tag) {
          default:
            // Unmatched tags, including field 1 under a different wire type, go to the unknown
            // fields and leave the header untouched.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // Replaces the header outright, so a repeated field keeps the last block; a
            // zero-length block on the wire leaves HasObusSensorHeader false.
            ObusSensorHeader = input.ReadBytes();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
