/*
 * Builds the file descriptor for the cell modem messages once, during type initialization, from an
 * embedded serialized descriptor. It links that descriptor to the config descriptor it depends on
 * and to the CellModemModuleInfo and CellModemModuleSettings types, including their property names
 * and extensions. Descriptor returns the result.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace LorraVex.HoboTalk {

  /// <summary>Holder for reflection information generated from cellmodem_33.proto</summary>
  public static partial class Cellmodem33Reflection {
    #region Descriptor
    /// <summary>
    /// Assigned once by the static constructor and read only through Descriptor.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    public static pbr::FileDescriptor Descriptor { get { return descriptor; } }

    static Cellmodem33Reflection() {
      // The base64 pieces are joined and decoded into one byte array that FromGeneratedCode parses
      // as the serialized file descriptor.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChJjZWxsbW9kZW1fMzMucHJvdG8aDGNvbmZpZy5wcm90byLeAQoTQ2VsbE1v",
            "ZGVtTW9kdWxlSW5mbxIZChFtb2RlbU1hbnVmYWN0dXJlchgBIAEoCRIYChBt",
            "b2RlbU1vZGVsTnVtYmVyGAIgASgJEhgKEG1vZGVtRmlybXdhcmVSZXYYAyAB",
            "KAkSHAoUbW9kZW1KYXZhQXBwUmV2aXNpb24YBCABKAkSDAoESU1FSRgFIAEo",
            "CRIMCgRJTVNJGAYgASgJEg0KBUlDQ0lEGAcgASgJMi8KBGNlbGwSCy5Nb2R1",
            "bGVJbmZvGCEgASgLMhQuQ2VsbE1vZGVtTW9kdWxlSW5mbyJ0ChdDZWxsTW9k",
            "ZW1Nb2R1bGVTZXR0aW5ncxILCgNBUE4YASABKAkSEwoLcGhvbmVOdW1iZXIY",
            "AiABKAkyNwoEY2VsbBIPLk1vZHVsZVNldHRpbmdzGCEgASgLMhguQ2VsbE1v",
            "ZGVtTW9kdWxlU2V0dGluZ3NCE6oCEE9uc2V0LkFwaS5Db21tb24="));
      // The dependency array supplies the config descriptor this file builds on. The two type
      // entries must follow the order in which the messages appear in the serialized data, and
      // each name array must follow that message's field order.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::LorraVex.HoboTalk.ConfigReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::LorraVex.HoboTalk.CellModemModuleInfo), global::LorraVex.HoboTalk.CellModemModuleInfo.Parser, new[]{ "ModemManufacturer", "ModemModelNumber", "ModemFirmwareRev", "ModemJavaAppRevision", "IMEI", "IMSI", "ICCID" }, null, null, new pb::Extension[] { global::LorraVex.HoboTalk.CellModemModuleInfo.Extensions.Cell }, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LorraVex.HoboTalk.CellModemModuleSettings), global::LorraVex.HoboTalk.CellModemModuleSettings.Parser, new[]{ "APN", "PhoneNumber" }, null, null, new pb::Extension[] { global::LorraVex.HoboTalk.CellModemModuleSettings.Extensions.Cell }, null)
          }));
    }
    #endregion
  }
}

#endregion Designer generated code
