/*
 * Holds a two-field message with a flash page size and a memory size, both unsigned integers, and
 * converts it to and from the protobuf wire format. Presence for the two fields lives in bits 1
 * and 2 of _hasBits0. An unset field reads as 0 but is skipped when writing, hashing, sizing and
 * merging. Parsing enters through MergeFrom(CodedInputStream) and lands in InternalMergeFrom,
 * writing goes from WriteTo to InternalWriteTo, and CalculateSize must stay in step with what
 * InternalWriteTo emits. Unrecognized tags are kept in _unknownFields and written back after the
 * known fields.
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
  public sealed class MemoryConfig : pb::IMessage<MemoryConfig>
      , pb::IBufferMessage
  {
    /// <summary>
    /// The shared parser builds each instance with the parameterless constructor before merging
    /// input into it, so parsing starts with both fields unset.
    /// </summary>
    private static readonly pb::MessageParser<MemoryConfig> _parser = new pb::MessageParser<MemoryConfig>(() => new MemoryConfig());
    private pb::UnknownFieldSet _unknownFields;
    /// <summary>
    /// Presence bits: 1 for FlashPageSize, 2 for MemorySize.
    /// </summary>
    private int _hasBits0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    public static pb::MessageParser<MemoryConfig> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Picks the descriptor by position 13 in ConfigReflection's message type list, so this index
      // has to match that list's order.
      get { return ConfigReflection.Descriptor.MessageTypes[13]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    public MemoryConfig() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    public MemoryConfig(MemoryConfig other) : this() {
      // Copying the bit word carries presence for both fields together with their values.
      _hasBits0 = other._hasBits0;
      flashPageSize_ = other.flashPageSize_;
      memorySize_ = other.memorySize_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    public MemoryConfig Clone() {
      return new MemoryConfig(this);
    }

    /// <summary>Field number for the "flash_page_size" field.</summary>
    public const int FlashPageSizeFieldNumber = 1;
    private readonly static uint FlashPageSizeDefaultValue = 0;

    private uint flashPageSize_;
    /// <summary>
    /// some devices may have flash pages larger than 512
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    public uint FlashPageSize {
      // An unset field reads as 0, so callers need HasFlashPageSize to tell unset from an explicit
      // 0.
      get { if ((_hasBits0 & 1) != 0) { return flashPageSize_; } else { return FlashPageSizeDefaultValue; } }
      set {
        // Any assignment, including 0, marks the field present so it gets written and merged.
        _hasBits0 |= 1;
        flashPageSize_ = value;
      }
    }
    /// <summary>Gets whether the "flash_page_size" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    public bool HasFlashPageSize {
      get { return (_hasBits0 & 1) != 0; }
    }
    /// <summary>Clears the value of the "flash_page_size" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    public void ClearFlashPageSize() {
      // Only the bit is cleared; the old number stays in flashPageSize_ but the getter hides it.
      _hasBits0 &= ~1;
    }

    /// <summary>Field number for the "memory_size" field.</summary>
    public const int MemorySizeFieldNumber = 2;
    private readonly static uint MemorySizeDefaultValue = 0;

    private uint memorySize_;
    /// <summary>
    /// Used to indicate device flash memory size, if smaller than 16M.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    public uint MemorySize {
      // Presence is bit 2; an unset MemorySize reads as 0.
      get { if ((_hasBits0 & 2) != 0) { return memorySize_; } else { return MemorySizeDefaultValue; } }
      set {
        _hasBits0 |= 2;
        memorySize_ = value;
      }
    }
    /// <summary>Gets whether the "memory_size" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    public bool HasMemorySize {
      get { return (_hasBits0 & 2) != 0; }
    }
    /// <summary>Clears the value of the "memory_size" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    public void ClearMemorySize() {
      _hasBits0 &= ~2;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    public override bool Equals(object other) {
      // The as cast yields null for any other type, which the typed overload reports as unequal.
      return Equals(other as MemoryConfig);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    public bool Equals(MemoryConfig other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Comparison uses the getters, so an unset field equals one explicitly set to 0.
      if (FlashPageSize != other.FlashPageSize) return false;
      if (MemorySize != other.MemorySize) return false;
      // Unrecognized tags must also match for the messages to be equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    public override int GetHashCode() {
      // Only present fields are XORed in; an explicit 0 adds 0u.GetHashCode(), which is 0, so it
      // leaves the hash unchanged.
      int hash = 1;
      if (HasFlashPageSize) hash ^= FlashPageSize.GetHashCode();
      if (HasMemorySize) hash ^= MemorySize.GetHashCode();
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
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Tags are the field number shifted left by three, OR the varint wire type 0: 8 for field 1,
      // and 16 for field 2 below. Fields go out in ascending order and only when present.
      if (HasFlashPageSize) {
        output.WriteRawTag(8);
        output.WriteUInt32(FlashPageSize);
      }
      if (HasMemorySize) {
        output.WriteRawTag(16);
        output.WriteUInt32(MemorySize);
      }
      if (_unknownFields != null) {
        // Unknown fields are written after the known ones.
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    public int CalculateSize() {
      // Must count exactly what InternalWriteTo writes. For example, FlashPageSize = 4096 is a
      // two-byte varint costing 1 + 2 = 3, and MemorySize = 16 costs 1 + 1 = 2, for a total of 5.
      int size = 0;
      if (HasFlashPageSize) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(FlashPageSize);
      }
      if (HasMemorySize) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(MemorySize);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    public void MergeFrom(MemoryConfig other) {
      // A null source is ignored rather than throwing.
      if (other == null) {
        return;
      }
      // Only fields present in other overwrite this message; absent ones keep their current
      // values.
      if (other.HasFlashPageSize) {
        FlashPageSize = other.FlashPageSize;
      }
      if (other.HasMemorySize) {
        MemorySize = other.MemorySize;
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
      // ReadTag returns 0 at the end of input, ending the loop; a repeated field keeps its last
      // value since each case just calls the setter.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not listed, including a known field number with the wrong wire type, is kept
            // as an unknown field instead of failing.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            FlashPageSize = input.ReadUInt32();
            break;
          }
          case 16: {
            MemorySize = input.ReadUInt32();
            break;
          }
        }
      }
    }
  }

  #endregion

}

#endregion Designer generated code
