#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace LorraVex.HoboTalk {

  /// <summary>Holder for reflection information generated from command.proto</summary>
  public static class CommandReflection {

    #region Descriptor
    /// <summary>File descriptor for command.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // Reading this property is a first access to a static member, so the runtime runs the static
      // constructor before the getter returns. Callers therefore always receive the fully built
      // descriptor rather than null. If that constructor threw, every later access raises
      // TypeInitializationException instead.
      get { return descriptor; }
    }
    /// <summary>
    /// Assigned only in the static constructor below and not changed afterward; keeping it private
    /// leaves the Descriptor getter as the single way to read it.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// The runtime runs a static constructor at most once per application domain and blocks other
    /// threads until it completes, so the descriptor is built once even when several threads touch
    /// the class at the same moment. Reading ConfigReflection.Descriptor,
    /// AlarmReflection.Descriptor and Relay32Reflection.Descriptor inside it triggers those
    /// classes' own initializers first. Their descriptors therefore exist before this one is linked
    /// to them.
    /// </summary>
    static CommandReflection() {
      // The fragments form one base64 text split across lines, and only their concatenation in
      // this exact order decodes to the serialized schema. Changing, reordering or dropping a
      // fragment alters or corrupts the decoded bytes. The message and enum declarations inside
      // those bytes must also keep matching the positional type lists passed below, so this array
      // and those lists have to change together.
      string[] descriptorData = [
          "Cg1jb21tYW5kLnByb3RvGgxjb25maWcucHJvdG8aC2FsYXJtLnByb3RvGg5y",
          "ZWxheV8zMi5wcm90byKeAwoHQ29tbWFuZBIiCgR0eXBlGAEgAigOMhQuQ29t",
          "bWFuZC5Db21tYW5kVHlwZSLoAgoLQ29tbWFuZFR5cGUSDAoIU0VUX1RJTUUQ",
          "ARINCglFTlVNRVJBVEUQAhIJCgVTVEFSVBADEggKBFNUT1AQBBIOCgpHRVRf",
          "Q09ORklHEAUSDgoKU0VUX0NPTkZJRxAGEhEKDURFTEVURV9DT05GSUcQBxIU",
          "ChBHRVRfQUxBUk1fQ09ORklHEAgSFAoQU0VUX0FMQVJNX0NPTkZJRxAJEhcK",
          "E0RFTEVURV9BTEFSTV9DT05GSUcQChIPCgtSRUFEX01FTU9SWRALEhsKF0dF",
          "VF9MQVRFU1RfTUVBU1VSRU1FTlRTEAwSEAoMU0VTU0lPTl9PUEVOEA0SEQoN",
          "U0VTU0lPTl9DTE9TRRAOEhUKEUdFVF9TRU5TT1JfSEVBREVSEA8SDgoKR0VU",
          "X0FMQVJNUxAQEhMKD1NFVF9SRUxBWV9TVEFURRAREhMKD0dFVF9SRUxBWV9T",
          "VEFURRASEgsKB0dFVF9ERlAQEyoECB4QZSJeCgpTZXRUaW1lQ21kEg8KB3V0",
          "Y1RpbWUYASABKA0SFwoPbG9jYWxUaW1lT2Zmc2V0GAIgASgFMiYKB3NldFRp",
          "bWUSCC5Db21tYW5kGB4gASgLMgsuU2V0VGltZUNtZCJHCgxFbnVtZXJhdGVD",
          "bWQSCwoDdWlkGAEgAygNMioKCWVudW1lcmF0ZRIILkNvbW1hbmQYHyABKAsy",
          "DS5FbnVtZXJhdGVDbWQiPAoIU3RhcnRDbWQSDAoEdGltZRgBIAEoDTIiCgVz",
          "dGFydBIILkNvbW1hbmQYICABKAsyCS5TdGFydENtZCI4CgdTdG9wQ21kEgsK",
          "A3VpZBgBIAMoDTIgCgRzdG9wEgguQ29tbWFuZBghIAEoCzIILlN0b3BDbWQi",
          "XQoMR2V0Q29uZmlnQ21kEhQKBmdldEFsbBgBIAEoCDoEdHJ1ZRILCgN1aWQY",
          "AiADKA0yKgoJZ2V0Q29uZmlnEgguQ29tbWFuZBgiIAEoCzINLkdldENvbmZp",
          "Z0NtZCJqCgxTZXRDb25maWdDbWQSDwoHYXBwbHlBdBgBIAEoDRIdCgZjb25m",
          "aWcYAiABKAsyDS5Db25maWdSZWNvcmQyKgoJc2V0Q29uZmlnEgguQ29tbWFu",
          "ZBgjIAEoCzINLlNldENvbmZpZ0NtZCJqCg9EZWxldGVDb25maWdDbWQSCwoD",
          "dWlkGAEgAygNEhgKCWRlbGV0ZUFsbBgCIAEoCDoFZmFsc2UyMAoMZGVsZXRl",
          "Q29uZmlnEgguQ29tbWFuZBgkIAEoCzIQLkRlbGV0ZUNvbmZpZ0NtZCJwChFH",
          "ZXRBbGFybUNvbmZpZ0NtZBIUCgZnZXRBbGwYASABKAg6BHRydWUSDwoHYWxh",
          "cm1JZBgCIAMoDTI0Cg5nZXRBbGFybUNvbmZpZxIILkNvbW1hbmQYJSABKAsy",
          "Ei5HZXRBbGFybUNvbmZpZ0NtZCJgChFTZXRBbGFybUNvbmZpZ0NtZBIbCgVh",
          "bGFybRgBIAMoCzIMLkFsYXJtQ29uZmlnMi4KCHNldEFsYXJtEgguQ29tbWFu",
          "ZBgmIAEoCzISLlNldEFsYXJtQ29uZmlnQ21kIncKFERlbGV0ZUFsYXJtQ29u",
          "ZmlnQ21kEg8KB2FsYXJtSWQYASADKA0SGAoJZGVsZXRlQWxsGAIgASgIOgVm",
          "YWxzZTI0CgtkZWxldGVBbGFybRIILkNvbW1hbmQYJyABKAsyFS5EZWxldGVB",
          "bGFybUNvbmZpZ0NtZCJ7ChhHZXRMYXRlc3RNZWFzdXJlbWVudHNDbWQSCwoD",
          "dWlkGAEgAygNEg4KBmdldEFsbBgCIAEoCDJCChVnZXRMYXRlc3RNZWFzdXJl",
          "bWVudHMSCC5Db21tYW5kGCggASgLMhkuR2V0TGF0ZXN0TWVhc3VyZW1lbnRz",
          "Q21kInQKDlNlc3Npb25PcGVuQ21kEh0KDnByZWVtcHRpdmVPcGVuGAEgASgI",
          "OgVmYWxzZRITCgtpbmNsdWRlRGF0YRgCIAEoCDIuCgtzZXNzaW9uT3BlbhII",
          "LkNvbW1hbmQYKSABKAsyDy5TZXNzaW9uT3BlbkNtZCKyAgoPU2Vzc2lvbkNs",
          "b3NlQ21kEiAKEXJlc3BvbnNlUmVxdWVzdGVkGAEgASgIOgVmYWxzZRITCgtz",
          "dXNwZW5kRGF0YRgCIAEoCBIZChFwZXJmb3JtVGltZUFkanVzdBgDIAEoCBIr",
          "ChB0aW1lQWRqdXN0TWV0aG9kGAQgASgOMhEuVGltZUFkanVzdE1ldGhvZBIY",
          "ChBzZXNzaW9uU3RhcnRUaW1lGAUgASgNEhMKC2N1cnJlbnRUaW1lGAYgASgN",
          "EhQKDG5leHRDYWxsVGltZRgHIAEoDRIYChBuZXh0Q2FsbEludGVydmFsGAgg",
          "ASgNEg8KB2xhc3RERlAYCSABKA0yMAoMc2Vzc2lvbkNsb3NlEgguQ29tbWFu",
          "ZBgqIAEoCzIQLlNlc3Npb25DbG9zZUNtZCJZChJHZXRTZW5zb3JIZWFkZXJD",
          "bWQSCwoDdWlkGAEgASgNMjYKD2dldFNlbnNvckhlYWRlchIILkNvbW1hbmQY",
          "LCABKAsyEy5HZXRTZW5zb3JIZWFkZXJDbWQiYQoMR2V0QWxhcm1zQ21kEhQK",
          "BmdldEFsbBgBIAEoCDoEdHJ1ZRIPCgdhbGFybUlkGAIgAygNMioKCWdldEFs",
          "YXJtcxIILkNvbW1hbmQYLSABKAsyDS5HZXRBbGFybXNDbWQicAoQU2V0UmVs",
          "YXlTdGF0ZUNtZBILCgN1aWQYASABKA0SGwoFc3RhdGUYAiABKA4yDC5SZWxh",
          "eUFjdGlvbjIyCg1zZXRSZWxheVN0YXRlEgguQ29tbWFuZBguIAEoCzIRLlNl",
          "dFJlbGF5U3RhdGVDbWQiaQoQR2V0UmVsYXlTdGF0ZUNtZBIUCgZnZXRBbGwY",
          "ASABKAg6BHRydWUSCwoDdWlkGAIgAygNMjIKDWdldFJlbGF5U3RhdGUSCC5D",
          "b21tYW5kGC8gASgLMhEuR2V0UmVsYXlTdGF0ZUNtZCIyChNHZXRTZW5zb3JI",
          "ZWFkZXJSZXNwEgsKA3VpZBgBIAEoDRIOCgZoZWFkZXIYAiABKAwiPAoRR2V0",
          "UmVsYXlTdGF0ZVJlc3ASCwoDdWlkGAEgASgNEhoKBXN0YXRlGAIgASgOMgsu",
          "UmVsYXlTdGF0ZSKCAgoPQ29tbWFuZFJlc3BvbnNlEikKD3Nlc3Npb25PcGVu",
          "UmVzcBgBIAEoCzIQLlNlc3Npb25PcGVuUmVzcBIiCghvcFN0YXR1cxgCIAEo",
          "DjIQLk9wZXJhdGlvblN0YXR1cxIdCgVlcnJvchgDIAMoCzIOLkVycm9yUmVz",
          "cG9uc2USMQoTZ2V0U2Vuc29ySGVhZGVyUmVzcBgEIAEoCzIULkdldFNlbnNv",
          "ckhlYWRlclJlc3ASLQoRZ2V0UmVsYXlTdGF0ZVJlc3AYBSABKAsyEi5HZXRS",
          "ZWxheVN0YXRlUmVzcBIfCgpnZXREZnBSZXNwGAYgASgLMgsuR2V0RGZwUmVz",
          "cCI2CghTdG9wUmVzcBIqCgZzdGF0dXMYASABKA4yCy5TdG9wU3RhdHVzOg1T",
          "VE9QX05PX0VSUk9SIhkKCkdldERmcFJlc3ASCwoDZGZwGAEgASgNIioKDUVy",
          "cm9yUmVzcG9uc2USCgoCaWQYASABKA0SDQoFZXJyb3IYAiABKA0izgEKDE5l",
          "aWdoYm9ySW5mbxILCgN1aWQYASABKA0SEgoKbWFjQWRkcmVzcxgCIAEoBBIQ",
          "Cghpc1BhcmVudBgDIAEoCBITCgtsaW5rUXVhbGl0eRgEIAEoDRIMCgRyc3Np",
          "GAUgASgREhMKC3JvdXRpbmdDb3N0GAYgASgNEgsKA2V0eBgHIAEoDRIWCg5y",
          "YWRpb0R1dHlDeWNsZRgIIAEoDRIdChVsYXN0VXBkYXRlVGltZUluRXBvY2gY",
          "CSABKA0SDwoHYWRkcmVzcxgKIAEoDCLTBQoIU3J3U3RhdGUSCwoDdWlkGAEg",
          "ASgNEhIKCm1hY0FkZHJlc3MYAiABKAQSEwoLcm91dGluZ1JhbmsYAyABKA0S",
          "HwoIbmVpZ2hib3IYBCADKAsyDS5OZWlnaGJvckluZm8SFwoPbGFzdE1lc3Nh",
          "Z2VUaW1lGAUgASgNEhIKCm51bURlc3luY3MYBiABKA0SEQoJbnVtUmVzZXRz",
          "GAcgASgNEhoKEm51bVRYTGlua3NUb1BhcmVudBgIIAEoDRIcChRudW1SWExp",
          "bmtzRnJvbVBhcmVudBgJIAEoDRIcChRudW1UWExpbmtzVG9DaGlsZHJlbhgK",
          "IAEoDRIeChZudW1SWExpbmtzRnJvbUNoaWxkcmVuGAsgASgNEiMKG2hpZ2hX",
          "YXRlcm1hcmtTY2hlZHVsZXJUYXNrcxgMIAEoDRIXCg9sYXN0UmVzZXRSZWFz",
          "b24YDSABKA0SIwobaGlnaFdhdGVybWFya1NjaGVkdWxlclF1ZXVlGA4gASgN",
          "EhYKDnJhZGlvRHV0eUN5Y2xlGA8gASgNEhMKC3BhcmVudFN3YXBzGBAgASgN",
          "EhIKCnRocm91Z2hwdXQYESABKA0SJgoPcG90ZW50aWFsUGFyZW50GBIgAygL",
          "Mg0uTmVpZ2hib3JJbmZvEh0KFWxhc3RVcGRhdGVUaW1lSW5FcG9jaBgTIAEo",
          "DRIYChB0b3RhbE9mZmxpbmVUaW1lGBQgASgNEhsKE21heE9mZmxpbmVFdmVu",
          "dFRpbWUYFSABKA0SEgoKbnVtQXNzZXJ0cxgWIAEoDRIOCgZ1cHRpbWUYFyAB",
          "KAISGAoQbmV0d29ya1N0YXRlVGltZRgYIAEoDRIwCgxuZXR3b3JrU3RhdGUY",
          "GSABKA4yGi5TcndTdGF0ZS5Nb3RlTmV0d29ya1N0YXRlIiYKEE1vdGVOZXR3",
          "b3JrU3RhdGUSBgoCT0sQARIKCgZTSUxFTlQQAiKAAQoOR2V0U3J3U3RhdGVD",
          "bWQSFQoGZ2V0QWxsGAEgASgIOgVmYWxzZRILCgN1aWQYAiABKA0SGgoLcGFy",
          "ZW50c09ubHkYAyABKAg6BWZhbHNlMi4KC2dldFNyd1N0YXRlEgguQ29tbWFu",
          "ZBgwIAEoCzIPLkdldFNyd1N0YXRlQ21kInEKD0dldFNyd1N0YXRlUmVzcBIi",
          "CghvcFN0YXR1cxgBIAEoDjIQLk9wZXJhdGlvblN0YXR1cxIdCgVlcnJvchgC",
          "IAMoCzIOLkVycm9yUmVzcG9uc2USGwoIc3J3U3RhdGUYAyADKAsyCS5TcndT",
          "dGF0ZSKdBAoPU2Vzc2lvbk9wZW5SZXNwEh0KDmFsYXJtVHJpZ2dlcmVkGAEg",
          "ASgIOgVmYWxzZRIjCgxzdGF0aW9uU3RhdGUYAiABKA4yDS5TdGF0aW9uU3Rh",
          "dGUSFAoMc2VyaWFsTnVtYmVyGAMgASgJEiEKC2RldmljZU1vZGVsGAQgASgO",
          "MgwuRGV2aWNlTW9kZWwSJwoOY29ubmVjdGlvblR5cGUYBSABKA4yDy5Db25u",
          "ZWN0aW9uVHlwZRIQCghkYXRhSGFzaBgGIAEoDRIUCgxjb25maWdOdW1iZXIY",
          "ByABKA0SEwoLY3VycmVudFRpbWUYCCABKA0SDwoHbGFzdERmcBgJIAEoDRIS",
          "CgpjdXJyZW50RGZwGAogASgNEhYKDnNlc3Npb25PcGVuRGZwGAsgASgHEhEK",
          "CXdyYXBDb3VudBgMIAEoDRIMCgRyc3NpGA0gASgNEiYKF2F1dG9EYXRhU3dp",
          "dGNoVHJpZ2dlcmVkGA4gASgIOgVmYWxzZRIaCgtzdXNwZW5kTW9kZRgPIAEo",
          "CDoFZmFsc2USIgoGc3RhdHVzGBAgASgOMhIuU2Vzc2lvbk9wZW5TdGF0dXMS",
          "KgoIZGZwRXJyb3IYESABKA4yCi5EZnBFcnJvcnM6DE5PX0RGUF9FUlJPUhI1",
          "ChBwb3dlclJlc2V0UmVhc29uGBIgASgOMhEuUG93ZXJSZXNldFJlYXNvbjoI",
          "Tk9fUkVTRVQqRgoQVGltZUFkanVzdE1ldGhvZBIYChRBQlNPTFVURV9USU1F",
          "X0FESlVTVBABEhgKFFJFTEFUSVZFX1RJTUVfQURKVVNUEAIqKwoPT3BlcmF0",
          "aW9uU3RhdHVzEgsKB1NVQ0NFU1MQARILCgdGQUlMVVJFEAIqSQoKU3RvcFN0",
          "YXR1cxIRCg1TVE9QX05PX0VSUk9SEAASGAoUU1RPUF9BTFJFQURZX1NUT1BQ",
          "RUQQARIOCgpTVE9QX0VSUk9SEAIqmAEKEVNlc3Npb25PcGVuU3RhdHVzEhgK",
          "FFNFU1NJT05fT1BFTl9TVUNDRVNTEAASGgoWQ0dNX09GRl9TRVNTSU9OX0FD",
          "VElWRRABEhQKEENHTV9VTlJFU1BPTlNJVkUQAhIcChhDR01fT05fTk9fQUNU",
          "SVZFX1NFU1NJT04QAxIZChVDR01fT05fQUNUSVZFX1NFU1NJT04QBCpnCglE",
          "ZnBFcnJvcnMSEAoMTk9fREZQX0VSUk9SEAASFQoRR0VORVJBTF9ERlBfRVJS",
          "T1IQARIMCghERlBfV1JBUBACEg0KCUJPR1VTX0RGUBADEhQKEE9VVF9PRl9S",
          "QU5HRV9ERlAQBCqXAQoQUG93ZXJSZXNldFJlYXNvbhIMCghOT19SRVNFVBAA",
          "EhYKEkFSTV9QT1dFUl9VUF9SRVNFVBABEhIKDldBVENIRE9HX1JFU0VUEAMS",
          "EgoOU09GVFdBUkVfUkVTRVQQBBIOCgpVU0VSX1JFU0VUEAUSEwoPQlJPV05f",
          "T1VUX1JFU0VUEAYSEAoMTE9DS1VQX1JFU0VUEAcqeQoMU3RhdGlvblN0YXRl",
          "EhcKE1NUQVRJT05fTk9UX1NUQVJURUQQABITCg9TVEFUSU9OX1NUQVJURUQQ",
          "ARIcChhTVEFUSU9OX1NUQVJUX09OX1RSSUdHRVIQAhIdChlTVEFUSU9OX1NU",
          "QVJUX0FGVEVSX0RFTEFZEAMqLgoLRGV2aWNlTW9kZWwSDQoJVTMwX01PREVM",
          "EAASEAoMUlgzMDAwX01PREVMEAEqVwoOQ29ubmVjdGlvblR5cGUSFwoTQ09O",
          "TkVDVElPTl9FVEhFUk5FVBAAEhMKD0NPTk5FQ1RJT05fV0lGSRABEhcKE0NP",
          "Tk5FQ1RJT05fQ0VMTFVMQVIQAkITqgIQT25zZXQuQXBpLkNvbW1vbg==",
          ];
      // FromGeneratedCode pairs the decoded descriptor with the C# type info by position. The nine
      // enum types must follow the schema's top-level enum order, and the 29 message entries its
      // message order. Within each entry the property names follow field order, so
      // SessionCloseCmd's nine names bind fields one to nine; swapping two would attach values to
      // the wrong properties. Only Command and SrwState list a nested enum, and no entry has oneof
      // names. Every message named with a Cmd suffix, except Command, supplies exactly one
      // extension. The null after the enum list means no file-level extensions.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(global::System.Convert.FromBase64String(string.Concat(descriptorData)),
          new pbr::FileDescriptor[] { global::LorraVex.HoboTalk.ConfigReflection.Descriptor, global::LorraVex.HoboTalk.AlarmReflection.Descriptor, global::LorraVex.HoboTalk.Relay32Reflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::LorraVex.HoboTalk.TimeAdjustMethod), typeof(global::LorraVex.HoboTalk.OperationStatus), typeof(global::LorraVex.HoboTalk.StopStatus), typeof(global::LorraVex.HoboTalk.SessionOpenStatus), typeof(global::LorraVex.HoboTalk.DfpErrors), typeof(global::LorraVex.HoboTalk.PowerResetReason), typeof(global::LorraVex.HoboTalk.StationState), typeof(global::LorraVex.HoboTalk.DeviceModel), typeof(global::LorraVex.HoboTalk.ConnectionType), }, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::LorraVex.HoboTalk.Command), global::LorraVex.HoboTalk.Command.Parser, new[]{ "Type" }, null, [typeof(global::LorraVex.HoboTalk.Command.Types.CommandType), ], null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LorraVex.HoboTalk.SetTimeCmd), global::LorraVex.HoboTalk.SetTimeCmd.Parser, new[]{ "UtcTime", "LocalTimeOffset" }, null, null, [global::LorraVex.HoboTalk.SetTimeCmd.Extensions.SetTime], null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LorraVex.HoboTalk.EnumerateCmd), global::LorraVex.HoboTalk.EnumerateCmd.Parser, new[]{ "Uid" }, null, null, [global::LorraVex.HoboTalk.EnumerateCmd.Extensions.Enumerate], null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LorraVex.HoboTalk.StartCmd), global::LorraVex.HoboTalk.StartCmd.Parser, new[]{ "Time" }, null, null, [global::LorraVex.HoboTalk.StartCmd.Extensions.Start], null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LorraVex.HoboTalk.StopCmd), global::LorraVex.HoboTalk.StopCmd.Parser, new[]{ "Uid" }, null, null, [global::LorraVex.HoboTalk.StopCmd.Extensions.Stop], null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LorraVex.HoboTalk.GetConfigCmd), global::LorraVex.HoboTalk.GetConfigCmd.Parser, new[]{ "GetAll", "Uid" }, null, null, [global::LorraVex.HoboTalk.GetConfigCmd.Extensions.GetConfig], null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LorraVex.HoboTalk.SetConfigCmd), global::LorraVex.HoboTalk.SetConfigCmd.Parser, new[]{ "ApplyAt", "Config" }, null, null, [global::LorraVex.HoboTalk.SetConfigCmd.Extensions.SetConfig], null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LorraVex.HoboTalk.DeleteConfigCmd), global::LorraVex.HoboTalk.DeleteConfigCmd.Parser, new[]{ "Uid", "DeleteAll" }, null, null, [global::LorraVex.HoboTalk.DeleteConfigCmd.Extensions.DeleteConfig], null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LorraVex.HoboTalk.GetAlarmConfigCmd), global::LorraVex.HoboTalk.GetAlarmConfigCmd.Parser, new[]{ "GetAll", "AlarmId" }, null, null, [global::LorraVex.HoboTalk.GetAlarmConfigCmd.Extensions.GetAlarmConfig], null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LorraVex.HoboTalk.SetAlarmConfigCmd), global::LorraVex.HoboTalk.SetAlarmConfigCmd.Parser, new[]{ "Alarm" }, null, null, [global::LorraVex.HoboTalk.SetAlarmConfigCmd.Extensions.SetAlarm], null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LorraVex.HoboTalk.DeleteAlarmConfigCmd), global::LorraVex.HoboTalk.DeleteAlarmConfigCmd.Parser, new[]{ "AlarmId", "DeleteAll" }, null, null, [global::LorraVex.HoboTalk.DeleteAlarmConfigCmd.Extensions.DeleteAlarm], null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LorraVex.HoboTalk.GetLatestMeasurementsCmd), global::LorraVex.HoboTalk.GetLatestMeasurementsCmd.Parser, new[]{ "Uid", "GetAll" }, null, null, [global::LorraVex.HoboTalk.GetLatestMeasurementsCmd.Extensions.GetLatestMeasurements], null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LorraVex.HoboTalk.SessionOpenCmd), global::LorraVex.HoboTalk.SessionOpenCmd.Parser, new[]{ "PreemptiveOpen", "IncludeData" }, null, null, [global::LorraVex.HoboTalk.SessionOpenCmd.Extensions.SessionOpen], null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LorraVex.HoboTalk.SessionCloseCmd), global::LorraVex.HoboTalk.SessionCloseCmd.Parser, new[]{ "ResponseRequested", "SuspendData", "PerformTimeAdjust", "TimeAdjustMethod", "SessionStartTime", "CurrentTime", "NextCallTime", "NextCallInterval", "LastDFP" }, null, null, [global::LorraVex.HoboTalk.SessionCloseCmd.Extensions.SessionClose], null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LorraVex.HoboTalk.GetSensorHeaderCmd), global::LorraVex.HoboTalk.GetSensorHeaderCmd.Parser, new[]{ "Uid" }, null, null, [global::LorraVex.HoboTalk.GetSensorHeaderCmd.Extensions.GetSensorHeader], null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LorraVex.HoboTalk.GetAlarmsCmd), global::LorraVex.HoboTalk.GetAlarmsCmd.Parser, new[]{ "GetAll", "AlarmId" }, null, null, [global::LorraVex.HoboTalk.GetAlarmsCmd.Extensions.GetAlarms], null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LorraVex.HoboTalk.SetRelayStateCmd), global::LorraVex.HoboTalk.SetRelayStateCmd.Parser, new[]{ "Uid", "State" }, null, null, [global::LorraVex.HoboTalk.SetRelayStateCmd.Extensions.SetRelayState], null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LorraVex.HoboTalk.GetRelayStateCmd), global::LorraVex.HoboTalk.GetRelayStateCmd.Parser, new[]{ "GetAll", "Uid" }, null, null, [global::LorraVex.HoboTalk.GetRelayStateCmd.Extensions.GetRelayState], null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LorraVex.HoboTalk.GetSensorHeaderResp), global::LorraVex.HoboTalk.GetSensorHeaderResp.Parser, new[]{ "Uid", "Header" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LorraVex.HoboTalk.GetRelayStateResp), global::LorraVex.HoboTalk.GetRelayStateResp.Parser, new[]{ "Uid", "State" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LorraVex.HoboTalk.CommandResponse), global::LorraVex.HoboTalk.CommandResponse.Parser, new[]{ "SessionOpenResp", "OpStatus", "Error", "GetSensorHeaderResp", "GetRelayStateResp", "GetDfpResp" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LorraVex.HoboTalk.StopResp), global::LorraVex.HoboTalk.StopResp.Parser, new[]{ "Status" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LorraVex.HoboTalk.GetDfpResp), global::LorraVex.HoboTalk.GetDfpResp.Parser, new[]{ "Dfp" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LorraVex.HoboTalk.ErrorResponse), global::LorraVex.HoboTalk.ErrorResponse.Parser, new[]{ "Id", "Error" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LorraVex.HoboTalk.NeighborInfo), global::LorraVex.HoboTalk.NeighborInfo.Parser, new[]{ "Uid", "MacAddress", "IsParent", "LinkQuality", "Rssi", "RoutingCost", "Etx", "RadioDutyCycle", "LastUpdateTimeInEpoch", "Address" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LorraVex.HoboTalk.SrwState), global::LorraVex.HoboTalk.SrwState.Parser, new[]{ "Uid", "MacAddress", "RoutingRank", "Neighbor", "LastMessageTime", "NumDesyncs", "NumResets", "NumTXLinksToParent", "NumRXLinksFromParent", "NumTXLinksToChildren", "NumRXLinksFromChildren", "HighWatermarkSchedulerTasks", "LastResetReason", "HighWatermarkSchedulerQueue", "RadioDutyCycle", "ParentSwaps", "Throughput", "PotentialParent", "LastUpdateTimeInEpoch", "TotalOfflineTime", "MaxOfflineEventTime", "NumAsserts", "Uptime", "NetworkStateTime", "NetworkState" }, null, [typeof(global::LorraVex.HoboTalk.SrwState.Types.MoteNetworkState), ], null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LorraVex.HoboTalk.GetSrwStateCmd), global::LorraVex.HoboTalk.GetSrwStateCmd.Parser, new[]{ "GetAll", "Uid", "ParentsOnly" }, null, null, [global::LorraVex.HoboTalk.GetSrwStateCmd.Extensions.GetSrwState], null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LorraVex.HoboTalk.GetSrwStateResp), global::LorraVex.HoboTalk.GetSrwStateResp.Parser, new[]{ "OpStatus", "Error", "SrwState" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LorraVex.HoboTalk.SessionOpenResp), global::LorraVex.HoboTalk.SessionOpenResp.Parser, new[]{ "AlarmTriggered", "StationState", "SerialNumber", "DeviceModel", "ConnectionType", "DataHash", "ConfigNumber", "CurrentTime", "LastDfp", "CurrentDfp", "SessionOpenDfp", "WrapCount", "Rssi", "AutoDataSwitchTriggered", "SuspendMode", "Status", "DfpError", "PowerResetReason" }, null, null, null, null)
          }));
    }
    #endregion
  }
}

#endregion Designer generated code
