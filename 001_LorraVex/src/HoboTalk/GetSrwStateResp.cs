/*
 * Holds the reply to an SRW state request: an optional operation status plus two lists, one of
 * ErrorResponse entries and one of SrwState entries. It converts the reply to and from the
 * protobuf wire format. The status uses a presence bit in _hasBits0 and falls back to
 * OperationStatus.Success when absent. The two lists are allocated at construction and are simply
 * empty when nothing was received. Writing goes through WriteTo into InternalWriteTo and reading
 * through MergeFrom into InternalMergeFrom, while CalculateSize mirrors the write path field by
 * field and unrecognised tags are kept in _unknownFields.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Designer generated code

using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace LorraVex.HoboTalk {
  /// <summary>
  ///* Response to a GetSrwState command.
  /// </summary>
  public sealed class GetSrwStateResp : pb::IMessage<GetSrwStateResp>, pb::IBufferMessage {
    private static readonly pb::MessageParser<GetSrwStateResp> _parser = new pb::MessageParser<GetSrwStateResp>(() => new GetSrwStateResp());
    private pb::UnknownFieldSet _unknownFields;
    /// <summary>
    /// Only bit 1 is used, marking op_status as present.
    /// </summary>
    private int _hasBits0;
    /// <summary>
    /// Both lists are readonly and created at construction, so Error and SrwState never return
    /// null; callers change a list's contents, not the list itself.
    /// </summary>
    private readonly pbc::RepeatedField<global::LorraVex.HoboTalk.ErrorResponse> error_ = new pbc::RepeatedField<global::LorraVex.HoboTalk.ErrorResponse>();
    private readonly pbc::RepeatedField<global::LorraVex.HoboTalk.SrwState> srwState_ = new pbc::RepeatedField<global::LorraVex.HoboTalk.SrwState>();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<GetSrwStateResp> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Index 27 must match this message's position in CommandReflection's descriptor list.
      get { return global::LorraVex.HoboTalk.CommandReflection.Descriptor.MessageTypes[27]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public GetSrwStateResp() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public GetSrwStateResp(GetSrwStateResp other) : this() {
      _hasBits0 = other._hasBits0;
      opStatus_ = other.opStatus_;
      // The lists are cloned rather than shared, so adding to the copy's lists leaves other's
      // untouched.
      error_ = other.error_.Clone();
      srwState_ = other.srwState_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public GetSrwStateResp Clone() {
      return new GetSrwStateResp(this);
    }

    /// <summary>Field number for the "op_status" field.</summary>
    public const int OpStatusFieldNumber = 1;
    /// <summary>
    /// An absent status reads as Success, so a reply without op_status looks successful; only
    /// HasOpStatus tells the two apart.
    /// </summary>
    private static readonly global::LorraVex.HoboTalk.OperationStatus OpStatusDefaultValue = global::LorraVex.HoboTalk.OperationStatus.Success;

    private global::LorraVex.HoboTalk.OperationStatus opStatus_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::LorraVex.HoboTalk.OperationStatus OpStatus {
      get { if ((_hasBits0 & 1) != 0) { return opStatus_; } else { return OpStatusDefaultValue; } }
      set {
        _hasBits0 |= 1;
        opStatus_ = value;
      }
    }
    /// <summary>Gets whether the "op_status" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool HasOpStatus {
      get { return (_hasBits0 & 1) != 0; }
    }
    /// <summary>Clears the value of the "op_status" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void ClearOpStatus() {
      // Only the bit is cleared; opStatus_ keeps its value, which the getter hides.
      _hasBits0 &= ~1;
    }

    /// <summary>Field number for the "error" field.</summary>
    public const int ErrorFieldNumber = 2;
    /// <summary>
    /// Tag 18 is field 2 with length-delimited wire type (2 &lt;&lt; 3 | 2). Each ErrorResponse is
    /// written as its own tagged, length-prefixed entry.
    /// </summary>
    private static readonly pb::FieldCodec<global::LorraVex.HoboTalk.ErrorResponse> _repeated_error_codec
        = pb::FieldCodec.ForMessage(18, global::LorraVex.HoboTalk.ErrorResponse.Parser);
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public pbc::RepeatedField<global::LorraVex.HoboTalk.ErrorResponse> Error {
      get { return error_; }
    }

    /// <summary>Field number for the "srw_state" field.</summary>
    public const int SrwStateFieldNumber = 3;
    /// <summary>
    /// Tag 26 is field 3 with length-delimited wire type (3 &lt;&lt; 3 | 2), written once per
    /// SrwState entry.
    /// </summary>
    private static readonly pb::FieldCodec<global::LorraVex.HoboTalk.SrwState> _repeated_srwState_codec
        = pb::FieldCodec.ForMessage(26, global::LorraVex.HoboTalk.SrwState.Parser);
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public pbc::RepeatedField<global::LorraVex.HoboTalk.SrwState> SrwState {
      get { return srwState_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as GetSrwStateResp);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(GetSrwStateResp other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // An absent status and an explicit Success compare equal, since both read as Success.
      if (OpStatus != other.OpStatus) return false;
      // Lists are compared element by element in order, so the same entries in a different order
      // are unequal.
      if(!error_.Equals(other.error_)) return false;
      if(!srwState_.Equals(other.srwState_)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      // The status contributes only when present, while both lists always contribute, even when
      // empty.
      if (HasOpStatus) hash ^= OpStatus.GetHashCode();
      hash ^= error_.GetHashCode();
      hash ^= srwState_.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (HasOpStatus) {
        output.WriteRawTag(8);
        // Tag 8 is field 1 with varint wire type; the enum is written as its integer value.
        output.WriteEnum((int) OpStatus);
      }
      // An empty list writes nothing, so a reply with no status and no entries serializes to
      // nothing beyond any unknown fields.
      error_.WriteTo(ref output, _repeated_error_codec);
      srwState_.WriteTo(ref output, _repeated_srwState_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (HasOpStatus) {
        // One tag byte plus the varint size of the enum's integer value.
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) OpStatus);
      }
      // For every entry, the list size counts its tag, its length prefix and its body, matching
      // what the codec writes.
      size += error_.CalculateSize(_repeated_error_codec);
      size += srwState_.CalculateSize(_repeated_srwState_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(GetSrwStateResp other) {
      if (other == null) {
        return;
      }
      if (other.HasOpStatus) {
        OpStatus = other.OpStatus;
      }
      // Lists are appended to rather than replaced: merging a reply with 2 errors into one holding
      // 1 leaves 3.
      error_.Add(other.error_);
      srwState_.Add(other.srwState_);
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Tags other than 8, 18 and 26 are kept as they were read so they can be written out
            // again.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            // The cast keeps whatever integer was read, so a status number not defined in
            // OperationStatus survives as a raw value instead of failing.
            OpStatus = (global::LorraVex.HoboTalk.OperationStatus) input.ReadEnum();
            break;
          }
          case 18: {
            // Each occurrence of tag 18 appends one ErrorResponse, so entries spread through the
            // input accumulate in the order read.
            error_.AddEntriesFrom(ref input, _repeated_error_codec);
            break;
          }
          case 26: {
            srwState_.AddEntriesFrom(ref input, _repeated_srwState_codec);
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
