/*
 * Holds a five-field configuration message and converts it to and from the protobuf wire format.
 * Each field tracks whether it is present: the three numeric fields use bits in _hasBits0 and the
 * two strings use null. Every Has, Clear, Equals, hash, size, write and merge step checks that
 * presence. Parsing enters through MergeFrom(CodedInputStream) and runs in InternalMergeFrom,
 * while writing goes from WriteTo into InternalWriteTo. CalculateSize has to count exactly the
 * bytes InternalWriteTo emits, and unrecognized tags are kept aside and written back out.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace LorraVex.HoboTalk {

  #region Messages
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  public sealed class HoboLinkConfig : pb::IMessage<HoboLinkConfig>
      , pb::IBufferMessage
  {
    /// <summary>
    /// The shared parser creates each instance with the parameterless constructor and then merges
    /// input into it, so every parse starts with all fields unset.
    /// </summary>
    private static readonly pb::MessageParser<HoboLinkConfig> _parser = new pb::MessageParser<HoboLinkConfig>(() => new HoboLinkConfig());
    /// <summary>
    /// Holds tags that InternalMergeFrom did not recognize, so they survive a parse-and-write round
    /// trip; it stays null until the first such tag arrives.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    /// <summary>
    /// Presence bits for the numeric fields: 1 for Plan, 2 for HobolinkTcpPort, 4 for
    /// HobolinkUdpPort. A new numeric field needs an unused bit here, and the copy constructor
    /// already copies the whole int.
    /// </summary>
    private int _hasBits0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    public static pb::MessageParser<HoboLinkConfig> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Picks the descriptor by position 12 in ConfigReflection's message type list, so this index
      // has to match that list's order.
      get { return ConfigReflection.Descriptor.MessageTypes[12]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    public HoboLinkConfig() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    public HoboLinkConfig(HoboLinkConfig other) : this() {
      // Copying the whole bit word carries over presence for all three numeric fields at once; the
      // strings can share references because .NET strings are immutable.
      _hasBits0 = other._hasBits0;
      plan_ = other.plan_;
      hobolinkAddr_ = other.hobolinkAddr_;
      deprecatedField1_ = other.deprecatedField1_;
      hobolinkTcpPort_ = other.hobolinkTcpPort_;
      hobolinkUdpPort_ = other.hobolinkUdpPort_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    public HoboLinkConfig Clone() {
      return new HoboLinkConfig(this);
    }

    /// <summary>Field number for the "plan" field.</summary>
    public const int PlanFieldNumber = 1;
    private readonly static ulong PlanDefaultValue = 0UL;

    private ulong plan_;
    /// <summary>
    /// The Instrument Access Plan in use
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    public ulong Plan {
      // When bit 1 is clear the getter returns 0, so reading Plan cannot tell an unset field from
      // one set to zero; HasPlan can.
      get { if ((_hasBits0 & 1) != 0) { return plan_; } else { return PlanDefaultValue; } }
      set {
        // Any assignment, including 0, marks the field present, so it will be written, sized,
        // hashed and merged.
        _hasBits0 |= 1;
        plan_ = value;
      }
    }
    /// <summary>Gets whether the "plan" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    public bool HasPlan {
      get { return (_hasBits0 & 1) != 0; }
    }
    /// <summary>Clears the value of the "plan" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    public void ClearPlan() {
      // Clearing drops only the presence bit; plan_ keeps its old number, which stays hidden
      // because the getter checks the bit first.
      _hasBits0 &= ~1;
    }

    /// <summary>Field number for the "hobolink_addr" field.</summary>
    public const int HobolinkAddrFieldNumber = 2;
    private readonly static string HobolinkAddrDefaultValue = "";

    private string hobolinkAddr_;
    /// <summary>
    /// The Hobolink Address for use in discovery
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    public string HobolinkAddr {
      // For the string fields a null backing field means absent, and the getter reports absent as
      // an empty string.
      get { return hobolinkAddr_ ?? HobolinkAddrDefaultValue; }
      set {
        // CheckNotNull throws ArgumentNullException for null, so assigning null cannot unset the
        // field; ClearHobolinkAddr is the way back to absent.
        hobolinkAddr_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }
    /// <summary>Gets whether the "hobolink_addr" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    public bool HasHobolinkAddr {
      get { return hobolinkAddr_ != null; }
    }
    /// <summary>Clears the value of the "hobolink_addr" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    public void ClearHobolinkAddr() {
      hobolinkAddr_ = null;
    }

    /// <summary>Field number for the "deprecated_field1" field.</summary>
    public const int DeprecatedField1FieldNumber = 3;
    private readonly static string DeprecatedField1DefaultValue = "";

    private string deprecatedField1_;
    /// <summary>
    /// DEPRECATED, was encryption key
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    public string DeprecatedField1 {
      // Same null-means-absent scheme as HobolinkAddr, with the same non-null rule on assignment.
      get { return deprecatedField1_ ?? DeprecatedField1DefaultValue; }
      set {
        deprecatedField1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }
    /// <summary>Gets whether the "deprecated_field1" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    public bool HasDeprecatedField1 {
      get { return deprecatedField1_ != null; }
    }
    /// <summary>Clears the value of the "deprecated_field1" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    public void ClearDeprecatedField1() {
      deprecatedField1_ = null;
    }

    /// <summary>Field number for the "hobolink_tcp_port" field.</summary>
    public const int HobolinkTcpPortFieldNumber = 4;
    private readonly static uint HobolinkTcpPortDefaultValue = 0;

    private uint hobolinkTcpPort_;
    /// <summary>
    /// TCP Port direct by Hobolink
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    public uint HobolinkTcpPort {
      // Presence is bit 2; an unset port reads as 0.
      get { if ((_hasBits0 & 2) != 0) { return hobolinkTcpPort_; } else { return HobolinkTcpPortDefaultValue; } }
      set {
        _hasBits0 |= 2;
        hobolinkTcpPort_ = value;
      }
    }
    /// <summary>Gets whether the "hobolink_tcp_port" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    public bool HasHobolinkTcpPort {
      get { return (_hasBits0 & 2) != 0; }
    }
    /// <summary>Clears the value of the "hobolink_tcp_port" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    public void ClearHobolinkTcpPort() {
      _hasBits0 &= ~2;
    }

    /// <summary>Field number for the "hobolink_udp_port" field.</summary>
    public const int HobolinkUdpPortFieldNumber = 5;
    private readonly static uint HobolinkUdpPortDefaultValue = 0;

    private uint hobolinkUdpPort_;
    /// <summary>
    /// UDP Port direct by Hobolink
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    public uint HobolinkUdpPort {
      // Presence is bit 4, the highest bit in use; another numeric field would take 8.
      get { if ((_hasBits0 & 4) != 0) { return hobolinkUdpPort_; } else { return HobolinkUdpPortDefaultValue; } }
      set {
        _hasBits0 |= 4;
        hobolinkUdpPort_ = value;
      }
    }
    /// <summary>Gets whether the "hobolink_udp_port" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    public bool HasHobolinkUdpPort {
      get { return (_hasBits0 & 4) != 0; }
    }
    /// <summary>Clears the value of the "hobolink_udp_port" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    public void ClearHobolinkUdpPort() {
      _hasBits0 &= ~4;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    public override bool Equals(object other) {
      // The as cast turns an object of any other type into null, which the typed overload treats
      // as unequal.
      return Equals(other as HoboLinkConfig);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    public bool Equals(HoboLinkConfig other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Fields are compared through their getters, so a field left unset and one explicitly set to
      // its default value compare equal.
      if (Plan != other.Plan) return false;
      if (HobolinkAddr != other.HobolinkAddr) return false;
      if (DeprecatedField1 != other.DeprecatedField1) return false;
      if (HobolinkTcpPort != other.HobolinkTcpPort) return false;
      if (HobolinkUdpPort != other.HobolinkUdpPort) return false;
      // Unknown fields must match as well, so two messages that differ only in unrecognized tags
      // are unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each present field plus the unknown fields when there
      // are any.
      int hash = 1;
      if (HasPlan) hash ^= Plan.GetHashCode();
      if (HasHobolinkAddr) hash ^= HobolinkAddr.GetHashCode();
      if (HasDeprecatedField1) hash ^= DeprecatedField1.GetHashCode();
      if (HasHobolinkTcpPort) hash ^= HobolinkTcpPort.GetHashCode();
      if (HasHobolinkUdpPort) hash ^= HobolinkUdpPort.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    public override string ToString() {
      // ToDiagnosticString renders the message as JSON text for logs and debugging.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // WriteRawMessage routes the work into InternalWriteTo below.
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Present fields are written in ascending field-number order. Each raw tag is the field
      // number shifted left by three, OR the wire type, so Plan gets (1 << 3) | 0 = 8 for a
      // varint.
      if (HasPlan) {
        output.WriteRawTag(8);
        output.WriteUInt64(Plan);
      }
      if (HasHobolinkAddr) {
        // 18 is (2 << 3) | 2, the length-delimited type, so the string goes out as a length prefix
        // followed by its UTF-8 bytes; 26 for field 3 follows the same rule.
        output.WriteRawTag(18);
        output.WriteString(HobolinkAddr);
      }
      if (HasDeprecatedField1) {
        output.WriteRawTag(26);
        output.WriteString(DeprecatedField1);
      }
      if (HasHobolinkTcpPort) {
        // 32 is (4 << 3) | 0 and 40 is (5 << 3) | 0, both varints.
        output.WriteRawTag(32);
        output.WriteUInt32(HobolinkTcpPort);
      }
      if (HasHobolinkUdpPort) {
        output.WriteRawTag(40);
        output.WriteUInt32(HobolinkUdpPort);
      }
      if (_unknownFields != null) {
        // Unknown fields are written after all known fields.
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    public int CalculateSize() {
      // Has to mirror InternalWriteTo field for field, since serializers size their output from
      // this total.
      int size = 0;
      if (HasPlan) {
        // Each tag costs one byte because field numbers 1 to 15 fit a single-byte tag; for example
        // Plan = 300 is a two-byte varint, adding 1 + 2 = 3.
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(Plan);
      }
      if (HasHobolinkAddr) {
        // ComputeStringSize includes the length prefix, so a 10-character ASCII address costs 1 +
        // 1 + 10 = 12 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(HobolinkAddr);
      }
      if (HasDeprecatedField1) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DeprecatedField1);
      }
      if (HasHobolinkTcpPort) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(HobolinkTcpPort);
      }
      if (HasHobolinkUdpPort) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(HobolinkUdpPort);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    public void MergeFrom(HoboLinkConfig other) {
      // A null source is ignored instead of throwing.
      if (other == null) {
        return;
      }
      // Only fields present in other overwrite this message; absent ones leave the current values
      // alone, so merging an empty message changes nothing.
      if (other.HasPlan) {
        Plan = other.Plan;
      }
      if (other.HasHobolinkAddr) {
        HobolinkAddr = other.HobolinkAddr;
      }
      if (other.HasDeprecatedField1) {
        DeprecatedField1 = other.DeprecatedField1;
      }
      if (other.HasHobolinkTcpPort) {
        HobolinkTcpPort = other.HobolinkTcpPort;
      }
      if (other.HasHobolinkUdpPort) {
        HobolinkUdpPort = other.HobolinkUdpPort;
      }
      // Unknown fields from both messages are combined rather than replaced.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      // ReadRawMessage drives InternalMergeFrom over the stream.
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop. A field that appears more than
      // once keeps its last value because each case just calls the setter.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not listed is stored as an unknown field instead of causing an error,
            // including a known field number with an unexpected wire type.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            Plan = input.ReadUInt64();
            break;
          }
          case 18: {
            // Assigning through the setter marks the field present, so even an empty string read
            // from the wire counts as set.
            HobolinkAddr = input.ReadString();
            break;
          }
          case 26: {
            DeprecatedField1 = input.ReadString();
            break;
          }
          case 32: {
            HobolinkTcpPort = input.ReadUInt32();
            break;
          }
          case 40: {
            HobolinkUdpPort = input.ReadUInt32();
            break;
          }
        }
      }
    }
  }

  #endregion

}

#endregion Designer generated code
