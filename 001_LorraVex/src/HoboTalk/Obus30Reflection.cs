/*
 * Builds the protobuf file descriptor behind the Descriptor properties of ObusModuleSettings and
 * ObusSensorInfo. The static constructor decodes the embedded Base64 text into serialized
 * descriptor bytes, links it to the ConfigReflection descriptor and registers each class with its
 * parser, property names and extension. Entry order matters, because the message classes look up
 * their descriptors by position, ObusModuleSettings at 0 and ObusSensorInfo at 1.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pbr = global::Google.Protobuf.Reflection;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using scg = global::System.Collections.Generic;
namespace LorraVex.HoboTalk {

  /// <summary>Holder for reflection information generated from Obus_30.proto</summary>
  public static partial class Obus30Reflection {
    #region Descriptor
    /// <summary>File descriptor for Obus_30.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    /// <summary>
    /// Set once by the static constructor, which runs on the first access to Descriptor.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    static Obus30Reflection() {
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "Cg1vYnVzXzMwLnByb3RvGgxjb25maWcucHJvdG8icQoST2J1c01vZHVsZVNl",
            "dHRpbmdzEicKFG9idXNTYW1wbGluZ0ludGVydmFsGAEgASgLMgkuSW50ZXJ2",
            "YWwyMgoEb2J1cxIPLk1vZHVsZVNldHRpbmdzGB4gASgLMhMuT2J1c01vZHVs",
            "ZVNldHRpbmdzIlYKDk9idXNTZW5zb3JJbmZvEhgKEG9idXNTZW5zb3JIZWFk",
            "ZXIYASABKAwyKgoEb2J1cxILLlNlbnNvckluZm8YHiABKAsyDy5PYnVzU2Vu",
            "c29ySW5mb0ITqgIQT25zZXQuQXBpLkNvbW1vbg=="));
      // The property name lists must match the C# property names for reflection access to work,
      // and each extension listed here must be the one declared in that class's Extensions
      // container.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::LorraVex.HoboTalk.ConfigReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::LorraVex.HoboTalk.ObusModuleSettings), global::LorraVex.HoboTalk.ObusModuleSettings.Parser, new[]{ "ObusSamplingInterval" }, null, null, new pb::Extension[] { global::LorraVex.HoboTalk.ObusModuleSettings.Extensions.Obus }, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LorraVex.HoboTalk.ObusSensorInfo), global::LorraVex.HoboTalk.ObusSensorInfo.Parser, new[]{ "ObusSensorHeader" }, null, null, new pb::Extension[] { global::LorraVex.HoboTalk.ObusSensorInfo.Extensions.Obus }, null)
          }));
    }
    #endregion

  }
}

#endregion Designer generated code
