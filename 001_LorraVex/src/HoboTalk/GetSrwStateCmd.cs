/*
 * Holds the request message for SRW state, with three optional fields (get_all, uid and
 * parents_only), and converts it to and from the protobuf wire format. One bit in _hasBits0 tracks
 * whether each field is present, so reading an unset field yields its default while HasX reports
 * false. Serialization, size calculation, hashing and merging all check those bits to skip unset
 * fields. Reading goes through MergeFrom(CodedInputStream) into InternalMergeFrom, and writing
 * goes through WriteTo into InternalWriteTo. CalculateSize must agree byte for byte with what
 * InternalWriteTo emits, and unrecognised tags are kept in _unknownFields and written back after
 * the known fields.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Designer generated code

using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace LorraVex.HoboTalk {
  /// <summary>
  ///** @cond ***
  ///Request updated state of SRW.
  /// </summary>
  public sealed class GetSrwStateCmd : pb::IMessage<GetSrwStateCmd>, pb::IBufferMessage {
    /// <summary>
    /// Shared parser whose factory makes an empty instance that parsing then fills through
    /// MergeFrom.
    /// </summary>
    private static readonly pb::MessageParser<GetSrwStateCmd> _parser = new pb::MessageParser<GetSrwStateCmd>(() => new GetSrwStateCmd());
    private pb::UnknownFieldSet _unknownFields;
    /// <summary>
    /// Presence bits: 1 for get_all, 2 for uid, 4 for parents_only. Property setters set a bit and
    /// the ClearX methods drop it. The backing field is not reset on clear, which is why every
    /// getter checks its bit first.
    /// </summary>
    private int _hasBits0;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<GetSrwStateCmd> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Index 26 must match this message's position in CommandReflection's descriptor list, or
      // reflection and JSON formatting would see the wrong schema.
      get { return global::LorraVex.HoboTalk.CommandReflection.Descriptor.MessageTypes[26]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public GetSrwStateCmd() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public GetSrwStateCmd(GetSrwStateCmd other) : this() {
      // The bits are copied along with the backing fields, so a field unset in other stays unset
      // in the copy even if a stale value sits in its backing field.
      _hasBits0 = other._hasBits0;
      getAll_ = other.getAll_;
      uid_ = other.uid_;
      parentsOnly_ = other.parentsOnly_;
      // The unknown set is cloned rather than shared, so a later merge into the copy cannot alter
      // other.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public GetSrwStateCmd Clone() {
      return new GetSrwStateCmd(this);
    }

    /// <summary>Field number for the "get_all" field.</summary>
    public const int GetAllFieldNumber = 1;
    private static readonly bool GetAllDefaultValue = false;

    private bool getAll_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool GetAll {
      // When bit 1 is clear this returns false whatever getAll_ holds, for example after
      // ClearGetAll.
      get { if ((_hasBits0 & 1) != 0) { return getAll_; } else { return GetAllDefaultValue; } }
      set {
        // Setting even the default value false marks the field present, so it will be written to
        // the wire.
        _hasBits0 |= 1;
        getAll_ = value;
      }
    }
    /// <summary>Gets whether the "get_all" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool HasGetAll {
      get { return (_hasBits0 & 1) != 0; }
    }
    /// <summary>Clears the value of the "get_all" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void ClearGetAll() {
      _hasBits0 &= ~1;
    }

    /// <summary>Field number for the "uid" field.</summary>
    public const int UidFieldNumber = 2;
    private static readonly uint UidDefaultValue = 0;

    private uint uid_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public uint Uid {
      // An unset uid reads as 0, which only HasUid can tell apart from an explicit 0.
      get { if ((_hasBits0 & 2) != 0) { return uid_; } else { return UidDefaultValue; } }
      set {
        _hasBits0 |= 2;
        uid_ = value;
      }
    }
    /// <summary>Gets whether the "uid" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool HasUid {
      get { return (_hasBits0 & 2) != 0; }
    }
    /// <summary>Clears the value of the "uid" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void ClearUid() {
      // Only the presence bit is dropped; uid_ keeps its old value, which the getter hides.
      _hasBits0 &= ~2;
    }

    /// <summary>Field number for the "parents_only" field.</summary>
    public const int ParentsOnlyFieldNumber = 3;
    private static readonly bool ParentsOnlyDefaultValue = false;

    private bool parentsOnly_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool ParentsOnly {
      get { if ((_hasBits0 & 4) != 0) { return parentsOnly_; } else { return ParentsOnlyDefaultValue; } }
      set {
        _hasBits0 |= 4;
        parentsOnly_ = value;
      }
    }
    /// <summary>Gets whether the "parents_only" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool HasParentsOnly {
      get { return (_hasBits0 & 4) != 0; }
    }
    /// <summary>Clears the value of the "parents_only" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void ClearParentsOnly() {
      _hasBits0 &= ~4;
    }

    /// <summary>Container for extensions for other messages declared in the GetSrwStateCmd message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static class Extensions {
      /// <summary>
      /// Registers this message as extension field 48 of Command. 386 is the wire tag for field 48
      /// with length-delimited encoding (48 &lt;&lt; 3 | 2).
      /// </summary>
      public static readonly pb::Extension<global::LorraVex.HoboTalk.Command, global::LorraVex.HoboTalk.GetSrwStateCmd> GetSrwState =
        new pb::Extension<global::LorraVex.HoboTalk.Command, global::LorraVex.HoboTalk.GetSrwStateCmd>(48, pb::FieldCodec.ForMessage(386, global::LorraVex.HoboTalk.GetSrwStateCmd.Parser));
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as GetSrwStateCmd);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(GetSrwStateCmd other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Comparison goes through the getters, so an unset field and one explicitly set to its
      // default compare equal; presence itself is not compared.
      if (GetAll != other.GetAll) return false;
      if (Uid != other.Uid) return false;
      if (ParentsOnly != other.ParentsOnly) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      // Only present fields feed the hash. Since false and 0 both hash to 0, this stays consistent
      // with Equals treating unset and default as equal.
      int hash = 1;
      if (HasGetAll) hash ^= GetAll.GetHashCode();
      if (HasUid) hash ^= Uid.GetHashCode();
      if (HasParentsOnly) hash ^= ParentsOnly.GetHashCode();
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
      if (HasGetAll) {
        // Tag 8 is field 1 with varint wire type (1 << 3 | 0). Tags 16 and 24 below follow the
        // same rule for fields 2 and 3, and each bool takes one varint byte.
        output.WriteRawTag(8);
        output.WriteBool(GetAll);
      }
      if (HasUid) {
        output.WriteRawTag(16);
        output.WriteUInt32(Uid);
      }
      if (HasParentsOnly) {
        output.WriteRawTag(24);
        output.WriteBool(ParentsOnly);
      }
      if (_unknownFields != null) {
        // Unknown fields are written last, after the known ones in field-number order.
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (HasGetAll) {
        // One tag byte plus one byte for the bool value.
        size += 1 + 1;
      }
      if (HasUid) {
        // The uid is a varint of one to five bytes. For example, Uid = 300 needs 2 bytes, giving 3
        // with the tag.
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(Uid);
      }
      if (HasParentsOnly) {
        size += 1 + 1;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(GetSrwStateCmd other) {
      // A null source merges nothing and leaves this message unchanged.
      if (other == null) {
        return;
      }
      // Only fields present in other overwrite, and assigning through the setter also marks them
      // present here.
      if (other.HasGetAll) {
        GetAll = other.GetAll;
      }
      if (other.HasUid) {
        Uid = other.Uid;
      }
      if (other.HasParentsOnly) {
        ParentsOnly = other.ParentsOnly;
      }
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
      // ReadTag returns 0 at the end of the input or of this message's bounds, which ends the
      // loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any other tag is stored in _unknownFields rather than rejected, including a known
            // field number arriving with a different wire type.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            // If a field appears more than once in the input, each read overwrites the last, so
            // the final value wins.
            GetAll = input.ReadBool();
            break;
          }
          case 16: {
            Uid = input.ReadUInt32();
            break;
          }
          case 24: {
            ParentsOnly = input.ReadBool();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
