/*
 * Builds the protobuf file descriptor that ModbusModuleSettings and ModbusSensorSettings expose
 * through their Descriptor properties. The static constructor turns the embedded Base64 text into
 * serialized descriptor bytes and links them to the ConfigReflection descriptor this file depends
 * on. It then registers each message class with its parser, its property names in field order and
 * its extension, so reflection-based tools such as JsonFormatter can find fields and extensions.
 * The first read of Descriptor triggers this setup once, and it reads Parser and Extensions from
 * both message classes while running.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pbr = global::Google.Protobuf.Reflection;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using scg = global::System.Collections.Generic;
namespace LorraVex.HoboTalk {

  /// <summary>Holder for reflection information generated from Modbus_37.proto</summary>
  public static partial class Modbus37Reflection {
    #region Descriptor
    /// <summary>File descriptor for Modbus_37.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    /// <summary>
    /// Assigned once by the static constructor and only read afterwards.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    static Modbus37Reflection() {
      // The Base64 text is split into several literals and joined before decoding; any edit must
      // keep the full string intact.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChFNb2RidXNfMzcucHJvdG8aDGNvbmZpZy5wcm90byI/ChZNb2RidXNNb2R1",
            "bGVTZXR0aW5ncxIlChxwcmVzc3VyZVNlbnNvcldhcm11cFRpbWUYASABKAci",
            "9QEKFE1vZGJ1c1NlbnNvclNldHRpbmdzEh4KFHByZXNzdXJlQ29lZmZpY2ll",
            "bnQxGAEgASgCEh4KFHByZXNzdXJlQ29lZmZpY2llbnQyGAIgASgCEh4KFHBy",
            "ZXNzdXJlQ29lZmZpY2llbnQzGAMgASgCEh4KFHByZXNzdXJlQ29lZmZpY2ll",
            "bnQ0GAQgASgCEh4KFHByZXNzdXJlQ29lZmZpY2llbnQ1GAUgASgCEh4KFHBy",
            "ZXNzdXJlQ29lZmZpY2llbnQ2GAYgASgCMjAKBE1vZGJ1cxIPLk1vZHVsZVNl",
            "dHRpbmdzGCUgASgLMhUuTW9kYnVzTW9kdWxlU2V0dGluZ3MyLwoEbW9kYnVz",
            "Eg4uU2Vuc29yU2V0dGluZ3MYJSABKAsyFi5Nb2RidXNTZW5zb3JTZXR0aW5n",
            "c0ITqgIQT25zZXQuQXBpLkNvbW1vbg=="));
      // ConfigReflection.Descriptor is evaluated first, so that dependency's setup completes
      // before this one. Each GeneratedClrTypeInfo pairs a class, its parser and its property
      // names, which must match the C# properties, with one message of the descriptor by position.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::LorraVex.HoboTalk.ConfigReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::LorraVex.HoboTalk.ModbusModuleSettings), global::LorraVex.HoboTalk.ModbusModuleSettings.Parser, new[]{ "PressureSensorWarmupTime" }, null, null, new pb::Extension[] { global::LorraVex.HoboTalk.ModbusModuleSettings.Extensions.Modbus }, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LorraVex.HoboTalk.ModbusSensorSettings), global::LorraVex.HoboTalk.ModbusSensorSettings.Parser, new[]{ "PressureCoefficient1", "PressureCoefficient2", "PressureCoefficient3", "PressureCoefficient4", "PressureCoefficient5", "PressureCoefficient6" }, null, null, new pb::Extension[] { global::LorraVex.HoboTalk.ModbusSensorSettings.Extensions.Analog }, null)
          }));
    }
    #endregion

  }
}

#endregion Designer generated code
