/*
 * Builds the protobuf file descriptor for a schema that depends on the config schema, and defines
 * ModbusModuleInfo, a message with no declared fields that is attached to ModuleInfo as extension
 * field 37. A static constructor decodes an embedded base64 descriptor, links it to its
 * dependency, and registers three CLR message types with their parsers, property names and
 * extensions. ModbusModuleInfo looks up its own descriptor at index 0 of that file. Having no
 * fields, it keeps everything it parses as unknown fields and writes that data back out unchanged.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace LorraVex.HoboTalk {

#region Descriptor
public static class Modbus37Reflection {
  /// <summary>
  /// Set once by the static constructor, which the runtime runs before the Descriptor getter can
  /// first return.
  /// </summary>
  private static pbr::FileDescriptor descriptor;

  public static pbr::FileDescriptor Descriptor {
    get { return descriptor; }
  }

  static Modbus37Reflection() {
    // The descriptor bytes are stored as base64 pieces joined in order before decoding; changing
    // or reordering any piece corrupts the schema.
    byte[] descriptorData = global::System.Convert.FromBase64String(
        string.Concat(
          "Cg9tb2RidXNfMzcucHJvdG8aDGNvbmZpZy5wcm90byJCChBNb2RidXNNb2R1",
          "bGVJbmZvMi4KBm1vZGJ1cxILLk1vZHVsZUluZm8YJSABKAsyES5Nb2RidXNN",
          "b2R1bGVJbmZvInAKFE1vZGJ1c01vZHVsZVNldHRpbmdzEiAKGHByZXNzdXJl",
          "U2Vuc29yV2FybXVwVGltZRgBIAEoDTI2CgZtb2RidXMSDy5Nb2R1bGVTZXR0",
          "aW5ncxglIAEoCzIVLk1vZGJ1c01vZHVsZVNldHRpbmdzIogCChRNb2RidXNT",
          "ZW5zb3JTZXR0aW5ncxIdChVwcmVzc3VyZUNvZWZmaWNpZW50XzEYASABKAIS",
          "HQoVcHJlc3N1cmVDb2VmZmljaWVudF8yGAIgASgCEh0KFXByZXNzdXJlQ29l",
          "ZmZpY2llbnRfMxgDIAEoAhIdChVwcmVzc3VyZUNvZWZmaWNpZW50XzQYBCAB",
          "KAISHQoVcHJlc3N1cmVDb2VmZmljaWVudF81GAUgASgCEh0KFXByZXNzdXJl",
          "Q29lZmZpY2llbnRfNhgGIAEoAjI2CgZhbmFsb2cSDy5TZW5zb3JTZXR0aW5n",
          "cxglIAEoCzIVLk1vZGJ1c1NlbnNvclNldHRpbmdzQhOqAhBPbnNldC5BcGku",
          "Q29tbW9u"));
    // The dependency array passes ConfigReflection.Descriptor so that types this schema refers to,
    // such as ModuleInfo, resolve; reading that property builds the config descriptor first. The
    // type entries follow the order of the messages in the descriptor. Each entry lists its
    // property names (none, one and six), matched to that message's fields, and the extensions it
    // declares.
    descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
        new pbr::FileDescriptor[] { global::LorraVex.HoboTalk.ConfigReflection.Descriptor, },
        new pbr::GeneratedClrTypeInfo(null, null, new pbr::GeneratedClrTypeInfo[] {
          new pbr::GeneratedClrTypeInfo(typeof(global::LorraVex.HoboTalk.ModbusModuleInfo), global::LorraVex.HoboTalk.ModbusModuleInfo.Parser, null, null, null, new pb::Extension[] { global::LorraVex.HoboTalk.ModbusModuleInfo.Extensions.Modbus }, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::LorraVex.HoboTalk.ModbusModuleSettings), global::LorraVex.HoboTalk.ModbusModuleSettings.Parser, new[]{ "PressureSensorWarmupTime" }, null, null, new pb::Extension[] { global::LorraVex.HoboTalk.ModbusModuleSettings.Extensions.Modbus }, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::LorraVex.HoboTalk.ModbusSensorSettings), global::LorraVex.HoboTalk.ModbusSensorSettings.Parser, new[]{ "PressureCoefficient1", "PressureCoefficient2", "PressureCoefficient3", "PressureCoefficient4", "PressureCoefficient5", "PressureCoefficient6" }, null, null, new pb::Extension[] { global::LorraVex.HoboTalk.ModbusSensorSettings.Extensions.Analog }, null)
        }));
  }
}
#endregion

#region Messages
#region ModbusModuleInfo
public sealed class ModbusModuleInfo : pb::IMessage<ModbusModuleInfo>
    , pb::IBufferMessage
{
  #region Static variables
  /// <summary>
  /// Shared parser whose factory makes an empty ModbusModuleInfo for parsing into.
  /// </summary>
  private static readonly pb::MessageParser<ModbusModuleInfo> _parser = new pb::MessageParser<ModbusModuleInfo>(() => new ModbusModuleInfo());

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", "")]
  public static pb::MessageParser<ModbusModuleInfo> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", "")]
  public static pbr::MessageDescriptor Descriptor {
    // Index 0 is the first message in this file's descriptor and matches the first type entry
    // registered in the static constructor.
    get { return global::LorraVex.HoboTalk.Modbus37Reflection.Descriptor.MessageTypes[0]; }
  }
  #endregion

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", "")]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  /// <summary>
  /// The only state this message has, because it declares no fields; it is null until any data is
  /// read or merged in.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  #region Constructors
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", "")]
  public ModbusModuleInfo() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", "")]
  public ModbusModuleInfo(ModbusModuleInfo other) : this() {
    // Only the unknown fields can be copied, since there is nothing else to copy.
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", "")]
  public ModbusModuleInfo Clone() {
    return new ModbusModuleInfo(this);
  }
  #endregion

  #region Properties
  #endregion

  #region Methods
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", "")]
  public override bool Equals(object other) {
    // Non-ModbusModuleInfo objects become null through the cast and so compare unequal.
    return Equals(other as ModbusModuleInfo);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", "")]
  public bool Equals(ModbusModuleInfo other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Equality comes down to the unknown fields; two freshly created instances, both holding null,
    // are equal.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", "")]
  public override int GetHashCode() {
    // An instance without unknown data always hashes to 1.
    int hash = 1;
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", "")]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", "")]
  public void WriteTo(pb::CodedOutputStream output) {
    output.WriteRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", "")]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    // With no unknown fields nothing is written, so an empty instance encodes to zero bytes.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", "")]
  public int CalculateSize() {
    // Mirrors the write above: 0 when there are no unknown fields, otherwise their encoded length.
    int size = 0;
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", "")]
  public void MergeFrom(ModbusModuleInfo other) {
    if (other == null) {
      return;
    }
    // Merging only combines unknown fields; merging null is a no-op.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", "")]
  public void MergeFrom(pb::CodedInputStream input) {
    input.ReadRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", "")]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
    // The switch has no case labels, so every tag read goes to the default branch and is kept as
    // an unknown field; the loop stops when ReadTag returns 0.
    switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
      }
    }
  }
  #endregion

  #region Extensions
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", "")]
  public static class Extensions {
    /// <summary>
    /// Declares extension field 37 on ModuleInfo, carrying a ModbusModuleInfo. Its tag is (37
    /// &lt;&lt; 3) | 2 = 298, a length-delimited message read with ModbusModuleInfo.Parser whenever
    /// the extension is parsed from a ModuleInfo.
    /// </summary>
    public static readonly pb::Extension<global::LorraVex.HoboTalk.ModuleInfo, global::LorraVex.HoboTalk.ModbusModuleInfo> Modbus = new pb::Extension<global::LorraVex.HoboTalk.ModuleInfo, global::LorraVex.HoboTalk.ModbusModuleInfo>(37, pb::FieldCodec.ForMessage(298, global::LorraVex.HoboTalk.ModbusModuleInfo.Parser));
  }
  #endregion

}
#endregion
#endregion Messages

}

#endregion Designer generated code
