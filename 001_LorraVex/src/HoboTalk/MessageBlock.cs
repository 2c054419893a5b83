/*
 * MessageBlock is a protobuf message made of eleven repeated fields: ten lists of other message
 * types and one list of raw byte strings, plus a set of unknown fields. Parsing through Parser or
 * MergeFrom(CodedInputStream) reaches InternalMergeFrom, which maps each wire tag to its list's
 * codec. Writing through WriteTo reaches InternalWriteTo, which emits the lists in field-number
 * order and then the unknown fields. CalculateSize has to count exactly what InternalWriteTo
 * emits. Clone makes a deep copy, MergeFrom appends rather than replaces, and Equals and
 * GetHashCode both cover every list and the unknown fields.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace LorraVex.HoboTalk {
  public sealed class MessageBlock : pb::IMessage<MessageBlock>, pb::IBufferMessage {
    /// <summary>
    /// Shared parser for all callers; its factory makes an empty MessageBlock that parsing then
    /// fills in.
    /// </summary>
    private static readonly pb::MessageParser<MessageBlock> _parser = new pb::MessageParser<MessageBlock>(() => new MessageBlock());

    /// <summary>Field number for the "config" field.</summary>
    public const int ConfigFieldNumber = 1;
    /// <summary>
    /// The codec tag is the field number shifted left three bits, plus wire type 2
    /// (length-delimited): (1 &lt;&lt; 3) | 2 = 10. Each codec tag must equal the matching case
    /// label in InternalMergeFrom, or those entries are read as unknown fields instead.
    /// </summary>
    private static readonly pb::FieldCodec<global::LorraVex.HoboTalk.ConfigRecord> _repeated_config_codec
        = pb::FieldCodec.ForMessage(10, global::LorraVex.HoboTalk.ConfigRecord.Parser);
    /// <summary>
    /// Never null and starts empty; an empty list writes nothing and adds nothing to the size. Only
    /// the copy constructor assigns it again.
    /// </summary>
    private readonly pbc::RepeatedField<global::LorraVex.HoboTalk.ConfigRecord> config_ = new pbc::RepeatedField<global::LorraVex.HoboTalk.ConfigRecord>();

    /// <summary>Field number for the "command" field.</summary>
    public const int CommandFieldNumber = 2;
    /// <summary>
    /// Tag 18 = (2 &lt;&lt; 3) | 2, a length-delimited Command entry.
    /// </summary>
    private static readonly pb::FieldCodec<global::LorraVex.HoboTalk.Command> _repeated_command_codec
        = pb::FieldCodec.ForMessage(18, global::LorraVex.HoboTalk.Command.Parser);
    private readonly pbc::RepeatedField<global::LorraVex.HoboTalk.Command> command_ = new pbc::RepeatedField<global::LorraVex.HoboTalk.Command>();

    /// <summary>Field number for the "cmdResponse" field.</summary>
    public const int CmdResponseFieldNumber = 3;
    /// <summary>
    /// Tag 26 = (3 &lt;&lt; 3) | 2.
    /// </summary>
    private static readonly pb::FieldCodec<global::LorraVex.HoboTalk.CommandResponse> _repeated_cmdResponse_codec
        = pb::FieldCodec.ForMessage(26, global::LorraVex.HoboTalk.CommandResponse.Parser);
    private readonly pbc::RepeatedField<global::LorraVex.HoboTalk.CommandResponse> cmdResponse_ = new pbc::RepeatedField<global::LorraVex.HoboTalk.CommandResponse>();

    /// <summary>Field number for the "sensorData" field.</summary>
    public const int SensorDataFieldNumber = 4;
    /// <summary>
    /// Tag 34 = (4 &lt;&lt; 3) | 2.
    /// </summary>
    private static readonly pb::FieldCodec<global::LorraVex.HoboTalk.SensorData> _repeated_sensorData_codec
        = pb::FieldCodec.ForMessage(34, global::LorraVex.HoboTalk.SensorData.Parser);
    private readonly pbc::RepeatedField<global::LorraVex.HoboTalk.SensorData> sensorData_ = new pbc::RepeatedField<global::LorraVex.HoboTalk.SensorData>();

    /// <summary>Field number for the "multiSensorData" field.</summary>
    public const int MultiSensorDataFieldNumber = 5;
    /// <summary>
    /// Tag 42 = (5 &lt;&lt; 3) | 2.
    /// </summary>
    private static readonly pb::FieldCodec<global::LorraVex.HoboTalk.MultiSensorData> _repeated_multiSensorData_codec
        = pb::FieldCodec.ForMessage(42, global::LorraVex.HoboTalk.MultiSensorData.Parser);
    private readonly pbc::RepeatedField<global::LorraVex.HoboTalk.MultiSensorData> multiSensorData_ = new pbc::RepeatedField<global::LorraVex.HoboTalk.MultiSensorData>();

    /// <summary>Field number for the "event" field.</summary>
    public const int EventFieldNumber = 6;
    /// <summary>
    /// Tag 50 = (6 &lt;&lt; 3) | 2.
    /// </summary>
    private static readonly pb::FieldCodec<global::LorraVex.HoboTalk.Event> _repeated_event_codec
        = pb::FieldCodec.ForMessage(50, global::LorraVex.HoboTalk.Event.Parser);
    private readonly pbc::RepeatedField<global::LorraVex.HoboTalk.Event> event_ = new pbc::RepeatedField<global::LorraVex.HoboTalk.Event>();

    /// <summary>Field number for the "alarmConfig" field.</summary>
    public const int AlarmConfigFieldNumber = 7;
    /// <summary>
    /// Tag 58 = (7 &lt;&lt; 3) | 2.
    /// </summary>
    private static readonly pb::FieldCodec<global::LorraVex.HoboTalk.AlarmConfig> _repeated_alarmConfig_codec
        = pb::FieldCodec.ForMessage(58, global::LorraVex.HoboTalk.AlarmConfig.Parser);
    private readonly pbc::RepeatedField<global::LorraVex.HoboTalk.AlarmConfig> alarmConfig_ = new pbc::RepeatedField<global::LorraVex.HoboTalk.AlarmConfig>();

    /// <summary>Field number for the "alarm" field.</summary>
    public const int AlarmFieldNumber = 8;
    /// <summary>
    /// Tag 66 = (8 &lt;&lt; 3) | 2.
    /// </summary>
    private static readonly pb::FieldCodec<global::LorraVex.HoboTalk.Alarm> _repeated_alarm_codec
        = pb::FieldCodec.ForMessage(66, global::LorraVex.HoboTalk.Alarm.Parser);
    private readonly pbc::RepeatedField<global::LorraVex.HoboTalk.Alarm> alarm_ = new pbc::RepeatedField<global::LorraVex.HoboTalk.Alarm>();

    /// <summary>Field number for the "blockHeader" field.</summary>
    public const int BlockHeaderFieldNumber = 9;
    /// <summary>
    /// Tag 74 = (9 &lt;&lt; 3) | 2.
    /// </summary>
    private static readonly pb::FieldCodec<global::LorraVex.HoboTalk.BlockHeader> _repeated_blockHeader_codec
        = pb::FieldCodec.ForMessage(74, global::LorraVex.HoboTalk.BlockHeader.Parser);
    private readonly pbc::RepeatedField<global::LorraVex.HoboTalk.BlockHeader> blockHeader_ = new pbc::RepeatedField<global::LorraVex.HoboTalk.BlockHeader>();

    /// <summary>Field number for the "filler_1" field.</summary>
    public const int Filler1FieldNumber = 10;
    /// <summary>
    /// This field holds raw bytes rather than a nested message, so it uses ForBytes and no parser.
    /// Bytes are still length-delimited, so the tag is (10 &lt;&lt; 3) | 2 = 82.
    /// </summary>
    private static readonly pb::FieldCodec<pb::ByteString> _repeated_filler1_codec
        = pb::FieldCodec.ForBytes(82);
    /// <summary>
    /// Each element is one ByteString, kept exactly as read.
    /// </summary>
    private readonly pbc::RepeatedField<pb::ByteString> filler1_ = new pbc::RepeatedField<pb::ByteString>();

    /// <summary>Field number for the "srwState" field.</summary>
    public const int SrwStateFieldNumber = 11;
    /// <summary>
    /// Tag 90 = (11 &lt;&lt; 3) | 2, the highest tag this message recognizes.
    /// </summary>
    private static readonly pb::FieldCodec<global::LorraVex.HoboTalk.SrwState> _repeated_srwState_codec
        = pb::FieldCodec.ForMessage(90, global::LorraVex.HoboTalk.SrwState.Parser);
    private readonly pbc::RepeatedField<global::LorraVex.HoboTalk.SrwState> srwState_ = new pbc::RepeatedField<global::LorraVex.HoboTalk.SrwState>();

    /// <summary>
    /// Holds every field whose tag matches no case in InternalMergeFrom. It stays null until such a
    /// field is read or merged in, so the write, size and hash code check for null first.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", "")]
    public static pb::MessageParser<MessageBlock> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", "")]
    public static pbr::MessageDescriptor Descriptor {
      // Index 1 picks this message from the HOBO file descriptor's message list. It must match
      // where this message sits in that file, or reflection and JSON output would use another
      // message's schema.
      get { return global::LorraVex.HoboTalk.HOBOReflection.Descriptor.MessageTypes[1]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", "")]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // The interface form returns the same static descriptor, so code that holds only an IMessage
      // still gets this schema.
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", "")]
    public MessageBlock() {
    }

    /// <summary>
    /// Cloning a list of messages also clones each element, so the new block shares no mutable
    /// nested message with the source. Byte strings are immutable, so sharing them is harmless.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", "")]
    public MessageBlock(MessageBlock other) : this() {
      config_ = other.config_.Clone();
      command_ = other.command_.Clone();
      cmdResponse_ = other.cmdResponse_.Clone();
      sensorData_ = other.sensorData_.Clone();
      multiSensorData_ = other.multiSensorData_.Clone();
      event_ = other.event_.Clone();
      alarmConfig_ = other.alarmConfig_.Clone();
      alarm_ = other.alarm_.Clone();
      blockHeader_ = other.blockHeader_.Clone();
      filler1_ = other.filler1_.Clone();
      srwState_ = other.srwState_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", "")]
    public MessageBlock Clone() {
      // Returns an independent deep copy through the copy constructor; changing the copy's lists
      // or their messages does not touch this instance.
      return new MessageBlock(this);
    }

    /// <summary>Field number for the "config" field.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", "")]
    public pbc::RepeatedField<global::LorraVex.HoboTalk.ConfigRecord> Config {
      // There is no setter: callers change the list in place (Add, Clear, indexer) instead of
      // replacing it. The same holds for every list property below.
      get { return config_; }
    }

    /// <summary>Field number for the "command" field.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", "")]
    public pbc::RepeatedField<global::LorraVex.HoboTalk.Command> Command {
      get { return command_; }
    }

    /// <summary>Field number for the "cmdResponse" field.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", "")]
    public pbc::RepeatedField<global::LorraVex.HoboTalk.CommandResponse> CmdResponse {
      get { return cmdResponse_; }
    }

    /// <summary>Field number for the "sensorData" field.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", "")]
    public pbc::RepeatedField<global::LorraVex.HoboTalk.SensorData> SensorData {
      get { return sensorData_; }
    }

    /// <summary>Field number for the "multiSensorData" field.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", "")]
    public pbc::RepeatedField<global::LorraVex.HoboTalk.MultiSensorData> MultiSensorData {
      get { return multiSensorData_; }
    }

    /// <summary>Field number for the "event" field.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", "")]
    public pbc::RepeatedField<global::LorraVex.HoboTalk.Event> Event {
      get { return event_; }
    }

    /// <summary>Field number for the "alarmConfig" field.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", "")]
    public pbc::RepeatedField<global::LorraVex.HoboTalk.AlarmConfig> AlarmConfig {
      get { return alarmConfig_; }
    }

    /// <summary>Field number for the "alarm" field.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", "")]
    public pbc::RepeatedField<global::LorraVex.HoboTalk.Alarm> Alarm {
      get { return alarm_; }
    }

    /// <summary>Field number for the "blockHeader" field.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", "")]
    public pbc::RepeatedField<global::LorraVex.HoboTalk.BlockHeader> BlockHeader {
      get { return blockHeader_; }
    }

    /// <summary>Field number for the "filler_1" field.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", "")]
    public pbc::RepeatedField<pb::ByteString> Filler1 {
      get { return filler1_; }
    }

    /// <summary>Field number for the "srwState" field.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", "")]
    public pbc::RepeatedField<global::LorraVex.HoboTalk.SrwState> SrwState {
      get { return srwState_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", "")]
    public override bool Equals(object other) {
      // The as cast gives null for any object that is not a MessageBlock, and the typed Equals
      // treats null as unequal.
      return Equals(other as MessageBlock);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", "")]
    public bool Equals(MessageBlock other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // Comparing an instance with itself skips all eleven list comparisons.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // A list comparison checks the count and then each element in order, so the same entries in
      // a different order make the blocks unequal.
      if(!config_.Equals(other.config_)) return false;
      if(!command_.Equals(other.command_)) return false;
      if(!cmdResponse_.Equals(other.cmdResponse_)) return false;
      if(!sensorData_.Equals(other.sensorData_)) return false;
      if(!multiSensorData_.Equals(other.multiSensorData_)) return false;
      if(!event_.Equals(other.event_)) return false;
      if(!alarmConfig_.Equals(other.alarmConfig_)) return false;
      if(!alarm_.Equals(other.alarm_)) return false;
      if(!blockHeader_.Equals(other.blockHeader_)) return false;
      if(!filler1_.Equals(other.filler1_)) return false;
      if(!srwState_.Equals(other.srwState_)) return false;
      // Static object.Equals makes two null unknown-field sets compare equal, so two blocks
      // without unknown data are decided by their lists alone.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", "")]
    public override int GetHashCode() {
      // Every list's hash is XORed into a start value of 1. Equal blocks have equal lists and
      // unknown fields, so they always get equal hashes, as Equals requires.
      int hash = 1;
      hash ^= config_.GetHashCode();
      hash ^= command_.GetHashCode();
      hash ^= cmdResponse_.GetHashCode();
      hash ^= sensorData_.GetHashCode();
      hash ^= multiSensorData_.GetHashCode();
      hash ^= event_.GetHashCode();
      hash ^= alarmConfig_.GetHashCode();
      hash ^= alarm_.GetHashCode();
      hash ^= blockHeader_.GetHashCode();
      hash ^= filler1_.GetHashCode();
      hash ^= srwState_.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", "")]
    public override string ToString() {
      // Gives JSON-style text for logs and debugging; it is not used for the binary encoding.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", "")]
    public void WriteTo(pb::CodedOutputStream output) {
      // WriteRawMessage passes control to InternalWriteTo below, which does the real encoding.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", "")]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Lists go out in ascending field number, 1 through 11, each element with its own tag; an
      // empty list emits nothing. Unknown fields come last, so a parse-then-write round trip keeps
      // them, though possibly after the known fields rather than in their first position.
      config_.WriteTo(ref output, _repeated_config_codec);
      command_.WriteTo(ref output, _repeated_command_codec);
      cmdResponse_.WriteTo(ref output, _repeated_cmdResponse_codec);
      sensorData_.WriteTo(ref output, _repeated_sensorData_codec);
      multiSensorData_.WriteTo(ref output, _repeated_multiSensorData_codec);
      event_.WriteTo(ref output, _repeated_event_codec);
      alarmConfig_.WriteTo(ref output, _repeated_alarmConfig_codec);
      alarm_.WriteTo(ref output, _repeated_alarm_codec);
      blockHeader_.WriteTo(ref output, _repeated_blockHeader_codec);
      filler1_.WriteTo(ref output, _repeated_filler1_codec);
      srwState_.WriteTo(ref output, _repeated_srwState_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", "")]
    public int CalculateSize() {
      // Must add up the same bytes InternalWriteTo emits. For message elements each entry counts
      // its tag, its length prefix and its body: one ConfigRecord with a 5-byte body adds 1 + 1 +
      // 5 = 7.
      int size = 0;
      size += config_.CalculateSize(_repeated_config_codec);
      size += command_.CalculateSize(_repeated_command_codec);
      size += cmdResponse_.CalculateSize(_repeated_cmdResponse_codec);
      size += sensorData_.CalculateSize(_repeated_sensorData_codec);
      size += multiSensorData_.CalculateSize(_repeated_multiSensorData_codec);
      size += event_.CalculateSize(_repeated_event_codec);
      size += alarmConfig_.CalculateSize(_repeated_alarmConfig_codec);
      size += alarm_.CalculateSize(_repeated_alarm_codec);
      size += blockHeader_.CalculateSize(_repeated_blockHeader_codec);
      size += filler1_.CalculateSize(_repeated_filler1_codec);
      size += srwState_.CalculateSize(_repeated_srwState_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", "")]
    public void MergeFrom(MessageBlock other) {
      // Merging null is a no-op, not an error.
      if (other == null) {
        return;
      }
      // Each list gets the other block's entries appended; nothing is replaced or removed. Merging
      // a block holding 3 configs into one holding 2 leaves 5, and merging the same block twice
      // doubles its entries.
      config_.Add(other.config_);
      command_.Add(other.command_);
      cmdResponse_.Add(other.cmdResponse_);
      sensorData_.Add(other.sensorData_);
      multiSensorData_.Add(other.multiSensorData_);
      event_.Add(other.event_);
      alarmConfig_.Add(other.alarmConfig_);
      alarm_.Add(other.alarm_);
      blockHeader_.Add(other.blockHeader_);
      filler1_.Add(other.filler1_);
      srwState_.Add(other.srwState_);
      // Unknown fields from the other block are combined into this one's set, which is created if
      // it was null.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", "")]
    public void MergeFrom(pb::CodedInputStream input) {
      // ReadRawMessage drives InternalMergeFrom below. Reading into an instance that already has
      // data appends to its lists; it does not clear them first.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", "")]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag not listed is stored rather than dropped, so it is written out again later.
            // This includes a known field number with an unexpected wire type: field 1 sent as a
            // varint has tag 8, not 10, and ends up here.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // Each occurrence of tag 10 adds one parsed ConfigRecord. Occurrences may be spread
            // through the input and are appended in the order they appear.
            config_.AddEntriesFrom(ref input, _repeated_config_codec);
            break;
          }
          case 18: {
            command_.AddEntriesFrom(ref input, _repeated_command_codec);
            break;
          }
          case 26: {
            cmdResponse_.AddEntriesFrom(ref input, _repeated_cmdResponse_codec);
            break;
          }
          case 34: {
            sensorData_.AddEntriesFrom(ref input, _repeated_sensorData_codec);
            break;
          }
          case 42: {
            multiSensorData_.AddEntriesFrom(ref input, _repeated_multiSensorData_codec);
            break;
          }
          case 50: {
            event_.AddEntriesFrom(ref input, _repeated_event_codec);
            break;
          }
          case 58: {
            alarmConfig_.AddEntriesFrom(ref input, _repeated_alarmConfig_codec);
            break;
          }
          case 66: {
            alarm_.AddEntriesFrom(ref input, _repeated_alarm_codec);
            break;
          }
          case 74: {
            blockHeader_.AddEntriesFrom(ref input, _repeated_blockHeader_codec);
            break;
          }
          case 82: {
            // Each occurrence adds one ByteString holding that entry's raw payload.
            filler1_.AddEntriesFrom(ref input, _repeated_filler1_codec);
            break;
          }
          case 90: {
            // Last recognized tag; anything above it falls to the default branch.
            srwState_.AddEntriesFrom(ref input, _repeated_srwState_codec);
            break;
          }
        }
      }
    }
  }

}

#endregion Designer generated code
