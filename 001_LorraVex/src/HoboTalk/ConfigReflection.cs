#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace LorraVex.HoboTalk {

/// <summary>Holder for reflection information generated from config.proto</summary>
public static class ConfigReflection {

  #region Descriptor
  /// <summary>File descriptor for config.proto</summary>
  public static pbr::FileDescriptor Descriptor {
    // Reading this property makes the CLR run the static constructor first, so the value is always
    // fully built once it is seen. If that constructor threw, every later access raises a
    // TypeInitializationException and never returns null.
    get { return descriptor; }
  }
  /// <summary>
  /// Only the static constructor assigns this field, and it does so once. Everything that later
  /// asks for the descriptor shares this one instance.
  /// </summary>
  private static pbr::FileDescriptor descriptor;

  /// <summary>
  /// The CLR runs this once per application domain and blocks other threads until it finishes, so
  /// concurrent first reads of Descriptor cannot see a half-built value. Each step depends on the
  /// one before: decode the bytes, resolve the dependency, then build the descriptor.
  /// </summary>
  static ConfigReflection() {
    // The adjacent string literals are joined at compile time into one constant, so no
    // concatenation happens at run time. Convert.FromBase64String throws FormatException if the
    // text is not valid base64. That error would surface as a type initialization failure on every
    // use of this class.
    byte[] descriptorData = global::System.Convert.FromBase64String(
        "Cgxjb25maWcucHJvdG8aCmRhdGEucHJvdG8ibQoISW50ZXJ2YWwSIwoMaW50"
        + "ZXJ2YWxUeXBlGAEgASgOMg0uSW50ZXJ2YWxUeXBlEhAKCGludGVydmFsGAIg"
        + "ASgEEioKDWludGVydmFsVW5pdHMYAyABKA4yCi5UaW1lVW5pdHM6B1NFQ09O"
        + "RFMi5wEKDENvbmZpZ1JlY29yZBILCgN1aWQYASABKA0SEQoJcGFyZW50VUlE"
        + "GAIgASgNEhUKDWNvbmZpZ1ZlcnNpb24YAyABKA0SDAoEdGltZRgEIAEoBBIc"
        + "CgRpbmZvGAUgASgLMg4uQ29tcG9uZW50SW5mbxIkCghzZXR0aW5ncxgGIAEo"
        + "CzISLkNvbXBvbmVudFNldHRpbmdzEhsKCGhvYm9JbmZvGAcgASgLMgkuSG9i"
        + "b0luZm8SIAoGc3RhdHVzGAggASgOMhAuQ29tcG9uZW50U3RhdHVzEg8KB2Fw"
        + "cGx5QXQYCSABKAQi2wEKDUNvbXBvbmVudEluZm8SFAoMc2VyaWFsTnVtYmVy"
        + "GAEgASgJEhMKC21vZGVsTnVtYmVyGAIgASgJEhMKC3Byb2R1Y3ROYW1lGAMg"
        + "ASgJEiUKDWNvbXBvbmVudFR5cGUYBCABKA4yDi5Db21wb25lbnRUeXBlEhoK"
        + "EmNvbXBvbmVudEZ3VmVyc2lvbhgFIAEoCRIhChljb21wb25lbnRQaHlzaWNh"
        + "bExvY2F0aW9uGAYgASgNEhoKEmNvbXBvbmVudEh3VmVyc2lvbhgHIAEoCSoI"
        + "CB4QgICAgAIiXgoKRGV2aWNlSW5mbxIjCgxtZW1vcnlDb25maWcYASABKAsy"
        + "DS5NZW1vcnlDb25maWcyKwoGZGV2aWNlEg4uQ29tcG9uZW50SW5mbxgeIAEo"
        + "CzILLkRldmljZUluZm8iXgoKTW9kdWxlSW5mbxIZCgR0eXBlGAEgASgOMgsu"
        + "TW9kdWxlVHlwZSoICB4QgICAgAIyKwoGbW9kdWxlEg4uQ29tcG9uZW50SW5m"
        + "bxgfIAEoCzILLk1vZHVsZUluZm8iwwEKClNlbnNvckluZm8SGQoEdHlwZRgB"
        + "IAEoDjILLlNlbnNvclR5cGUSLwoPbWVhc3VyZW1lbnRUeXBlGAIgASgOMhYu"
        + "U2Vuc29yTWVhc3VyZW1lbnRUeXBlEh4KFmNoYW5uZWxNZWFzdXJlbWVudFR5"
        + "cGUYAyABKA0SEgoKY2hhbm5lbE51bRgEIAEoDSoICB4QgICAgAIyKwoGc2Vu"
        + "c29yEg4uQ29tcG9uZW50SW5mbxggIAEoCzILLlNlbnNvckluZm8iSwoRQ29t"
        + "cG9uZW50U2V0dGluZ3MSGwoDbG9nGAEgASgLMg4uTG9nZ2luZ0NvbmZpZxIP"
        + "CgdlbmFibGVkGAIgASgIKggIHhCAgICAAiLiAQoORGV2aWNlU2V0dGluZ3MS"
        + "EwoLc3VzcGVuZERhdGEYASABKAgSEwoLd3JhcEVuYWJsZWQYAiABKAgSFAoM"
        + "bmV4dENhbGxUaW1lGAMgASgEEigKFWJhY2t1cENvbnRhY3RJbnRlcnZhbBgE"
        + "IAEoCzIJLkludGVydmFsEicKDmhvYm9saW5rQ29uZmlnGAUgASgLMg8uSG9i"
        + "b0xpbmtDb25maWcqCAgeEICAgIACMjMKBmRldmljZRISLkNvbXBvbmVudFNl"
        + "dHRpbmdzGB4gASgLMg8uRGV2aWNlU2V0dGluZ3MiTwoOTW9kdWxlU2V0dGlu"
        + "Z3MqCAgeEICAgIACMjMKBm1vZHVsZRISLkNvbXBvbmVudFNldHRpbmdzGB8g"
        + "ASgLMg8uTW9kdWxlU2V0dGluZ3Mi7QIKDlNlbnNvclNldHRpbmdzEhgKEGF0"
        + "dGFjaGVkU2Vuc29ySWQYASABKAQSHgoMc2NhbGVkU2VyaWVzGAIgAygLMggu"
        + "U2NhbGluZxIfCghlbmNvZGluZxgDIAEoDjINLkVuY29kaW5nVHlwZRIvChR0"
        + "cmFuc2ZlckZ1bmN0aW9uVHlwZRgEIAEoDjIRLlRyYW5zZmVyRnVuY1R5cGUS"
        + "JwobZm9yd2FyZFRyYW5zZmVyQ29lZmZpY2llbnRzGAUgAygCQgIQARInChty"
        + "ZXZlcnNlVHJhbnNmZXJDb2VmZmljaWVudHMYBiADKAJCAhABEhkKEXByZWNp"
        + "c2lvbkluRGlnaXRzGAcgASgFEiMKCWRpcmVjdGlvbhgIIAEoDjIQLlNlbnNv"
        + "ckRpcmVjdGlvbioICB4QgICAgAIyMwoGc2Vuc29yEhIuQ29tcG9uZW50U2V0"
        + "dGluZ3MYICABKAsyDy5TZW5zb3JTZXR0aW5ncyJOCgdTY2FsaW5nEhIKCnNl"
        + "cmllc05hbWUYASABKAkSDQoFc2xvcGUYAiABKAISEQoJaW50ZXJjZXB0GAMg"
        + "ASgCEg0KBXVuaXRzGAQgASgJImYKCEhvYm9JbmZvEg0KBWxhYmVsGAEgASgJ"
        + "EhsKCGxvY2F0aW9uGAIgASgLMgkuTG9jYXRpb24SFgoOZGVwbG95bWVudE5h"
        + "bWUYAyABKAkSFgoOdGltZVpvbmVPZmZzZXQYBCABKAUigAEKDkhvYm9MaW5r"
        + "Q29uZmlnEgwKBHBsYW4YASABKAQSFAoMaG9ib2xpbmtBZGRyGAIgASgJEhgK"
        + "EGRlcHJlY2F0ZWRGaWVsZDEYAyABKAkSFwoPaG9ib2xpbmtUY3BQb3J0GAQg"
        + "ASgNEhcKD2hvYm9saW5rVWRwUG9ydBgFIAEoDSI5CgxNZW1vcnlDb25maWcS"
        + "FQoNZmxhc2hQYWdlU2l6ZRgBIAEoDRISCgptZW1vcnlTaXplGAIgASgNIrYB"
        + "Cg1Mb2dnaW5nQ29uZmlnEh8KEXVzZVBhcmVudFNldHRpbmdzGAEgASgIOgR0"
        + "cnVlEiIKD2xvZ2dpbmdJbnRlcnZhbBgCIAEoCzIJLkludGVydmFsEhcKD3N0"
        + "YXRpc3RpY3NUeXBlcxgDIAEoDRIhCg5zYW1wbGVJbnRlcnZhbBgEIAEoCzIJ"
        + "LkludGVydmFsEiQKEWJ1cnN0TW9kZUludGVydmFsGAUgASgLMgkuSW50ZXJ2"
        + "YWwiXQoITG9jYXRpb24SEwoLZGVzY3JpcHRpb24YASABKAkSGwoEdHlwZRgC"
        + "IAEoDjINLkxvY2F0aW9uVHlwZRIJCgF4GAMgASgCEgkKAXkYBCABKAISCQoB"
        + "ehgFIAEoAiKIAQoSTmV0d29ya2luZ1NldHRpbmdzEhoKBG1vZGUYASABKA4y"
        + "DC5OZXR3b3JrTW9kZRIKCgJJUBgCIAEoCRIPCgduZXRtYXNrGAMgASgJEg8K"
        + "B2dhdGV3YXkYBCABKAkSEgoKcHJpbWFyeUROUxgFIAEoCRIUCgxzZWNvbmRh"
        + "cnlETlMYBiABKAkqcwoPQ29tcG9uZW50U3RhdHVzEgsKB1BSRVNFTlQQABIL"
        + "CgdNSVNTSU5HEAESCQoFRVJST1IQAhIQCgxVTkNPTkZJR1VSRUQQAxIQCgxJ"
        + "TklUSUFMSVpJTkcQBBILCgdERUxFVEVEEAUSCgoGRlVUVVJFEAYqVAoMSW50"
        + "ZXJ2YWxUeXBlEggKBENBTEwQABILCgdMT0dHSU5HEAESDwoLU1RBVF9TQU1Q"
        + "TEUQAhIRCg1TRU5TT1JfU0FNUExFEAMSCQoFQlVSU1QQBCpeCglUaW1lVW5p"
        + "dHMSCwoHU0VDT05EUxAAEgsKB01JTlVURVMQARIJCgVIT1VSUxACEggKBERB"
        + "WVMQAxIQCgxNSUxMSVNFQ09ORFMQBBIQCgxNSUNST1NFQ09ORFMQBSozCg1D"
        + "b21wb25lbnRUeXBlEgoKBkRFVklDRRAAEgoKBk1PRFVMRRABEgoKBlNFTlNP"
        + "UhACKrEBCgpNb2R1bGVUeXBlEgsKB1VOS05PV04QABIICgRPQlVTEAESCgoG"
        + "QU5BTE9HEAISCQoFUkVMQVkQAxIMCghXSVJFTEVTUxAEEhEKDVdJUkVMRVNT"
        + "X05PREUQBRIKCgZNT0RCVVMQBhIJCgVTREkxMhAHEgcKA0xDRBAIEg4KCkNF"
        + "TExfTU9ERU0QCRIPCgtXSUZJX01PRFVMRRAKEhMKD0VUSEVSTkVUX01PRFVM"
        + "RRALKqMBCg5SWDMwMDBMb2NhdGlvbhIUChBVTktOT1dOX0xPQ0FUSU9OEAAS"
        + "DQoJT0JVU19TTE9UEAESDgoKRkxFWF9TTE9UMRACEg4KCkZMRVhfU0xPVDIQ"
        + "AxIMCghMQ0RfU0xPVBAEEg0KCVBJQ09fU0xPVBAFEg0KCUNFTExfU0xPVBAG"
        + "EgwKCFdTTl9TTE9UEAcSEgoOUlgzMDAwX0JBVFRFUlkQCCpECgxMb2NhdGlv"
        + "blR5cGUSDAoITEFUX0xPTkcQABITCg9SRUxBVElWRV9NRVRFUlMQARIRCg1S"
        + "RUxBVElWRV9GRUVUEAIqiQEKClNlbnNvclR5cGUSEQoNQU5BTE9HX1NFTlNP"
        + "UhAAEg8KC09CVVNfU0VOU09SEAESDwoLU1BFUl9TRU5TT1IQAhIRCg1NT0RC"
        + "VVNfU0VOU09SEAMSEAoMU0RJMTJfU0VOU09SEAQSEAoMUkVMQVlfU0VOU09S"
        + "EAUSDwoLTU9URV9TRU5TT1IQBirpBAoVU2Vuc29yTWVhc3VyZW1lbnRUeXBl"
        + "EhQKEFRFTVBfTUVBU1VSRU1FTlQQABISCg5SSF9NRUFTVVJFTUVOVBABEh8K"
        + "G0xJR0hUX0lOVEVOU0lUWV9NRUFTVVJFTUVOVBACEhcKE0NVUlJFTlRfTUVB"
        + "U1VSRU1FTlQQAxIXChNWT0xUQUdFX01FQVNVUkVNRU5UEAQSFAoQQkFUVF9N"
        + "RUFTVVJFTUVOVBAFEhgKFFBSRVNTVVJFX01FQVNVUkVNRU5UEAYSEwoPQ08y"
        + "X01FQVNVUkVNRU5UEAcSGgoWV0lORF9TUEVFRF9NRUFTVVJFTUVOVBAIEhgK"
        + "FFdJTkRfRElSX01FQVNVUkVNRU5UEAkSGgoWR1VTVF9TUEVFRF9NRUFTVVJF"
        + "TUVOVBAKEhkKFVNPTEFSX1JBRF9NRUFTVVJFTUVOVBALEhQKEFJBSU5fTUVB"
        + "U1VSRU1FTlQQDBITCg9QQVJfTUVBU1VSRU1FTlQQDRIaChZXQVRFUl9DT05U"
        + "X01FQVNVUkVNRU5UEA4SFwoTV0VUTkVTU19NRUFTVVJFTUVOVBAPEhYKEkNP"
        + "VU5UU19NRUFTVVJFTUVOVBAQEhwKGFdBVEVSX0NPTFVNTl9NRUFTVVJFTUVO"
        + "VBAREhUKEVBPV0VSX01FQVNVUkVNRU5UEBISHgoaR0FVR0VfUFJFU1NVUkVf"
        + "TUVBU1VSRU1FTlQQExIjCh9DT01QUkVTU0VEX0FJUl9GTE9XX01FQVNVUkVN"
        + "RU5UEBQSGgoWRElGRl9QUkVTU19NRUFTVVJFTUVOVBAVEhMKD1ZPQ19NRUFT"
        + "VVJFTUVOVBAWKkUKD1NlbnNvckRpcmVjdGlvbhIXChNESVJFQ1RfTUVBU1VS"
        + "RU1FTlRTEAASGQoVSU5WRVJURURfTUVBU1VSRU1FTlRTEAEqOQoQVHJhbnNm"
        + "ZXJGdW5jVHlwZRIVChFPTlNFVF9URU1QRVJBVFVSRRAAEg4KClBPTFlOT01J"
        + "QUwQASojCgxFbmNvZGluZ1R5cGUSCAoEUkVBTBAAEgkKBURFTFRBEAEqKQoL"
        + "TmV0d29ya01vZGUSDQoJU1RBVElDX0lQEAASCwoHREhDUF9JUBABQhOqAhBP"
        + "bnNldC5BcGkuQ29tbW9u");
    descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
        new pbr::FileDescriptor[] { DataReflection.Descriptor, },
        new pbr::GeneratedClrTypeInfo(new[] { typeof(ComponentStatus), typeof(IntervalType), typeof(TimeUnits), typeof(ComponentType), typeof(ModuleType), typeof(RX3000Location), typeof(LocationType), typeof(SensorType), typeof(SensorMeasurementType), typeof(SensorDirection), typeof(TransferFuncType), typeof(EncodingType), typeof(NetworkMode), }, null, new pbr::GeneratedClrTypeInfo[] {
          new pbr::GeneratedClrTypeInfo(typeof(Interval), Interval.Parser, new[]{ "IntervalType", "Interval_", "IntervalUnits" }, null, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(ConfigRecord), ConfigRecord.Parser, new[]{ "Uid", "ParentUID", "ConfigVersion", "Time", "Info", "Settings", "HoboInfo", "Status", "ApplyAt" }, null, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(ComponentInfo), ComponentInfo.Parser, new[]{ "SerialNumber", "ModelNumber", "ProductName", "ComponentType", "ComponentFwVersion", "ComponentPhysicalLocation", "ComponentHwVersion" }, null, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(DeviceInfo), DeviceInfo.Parser, new[]{ "MemoryConfig" }, null, null, new pb::Extension[] { DeviceInfo.Extensions.Device }, null),
          new pbr::GeneratedClrTypeInfo(typeof(ModuleInfo), ModuleInfo.Parser, new[]{ "Type" }, null, null, new pb::Extension[] { ModuleInfo.Extensions.Module }, null),
          new pbr::GeneratedClrTypeInfo(typeof(SensorInfo), SensorInfo.Parser, new[]{ "Type", "MeasurementType", "ChannelMeasurementType", "ChannelNum" }, null, null, new pb::Extension[] { SensorInfo.Extensions.Sensor }, null),
          new pbr::GeneratedClrTypeInfo(typeof(ComponentSettings), ComponentSettings.Parser, new[]{ "Log", "Enabled" }, null, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(DeviceSettings), DeviceSettings.Parser, new[]{ "SuspendData", "WrapEnabled", "NextCallTime", "BackupContactInterval", "HobolinkConfig" }, null, null, new pb::Extension[] { DeviceSettings.Extensions.Device }, null),
          new pbr::GeneratedClrTypeInfo(typeof(ModuleSettings), ModuleSettings.Parser, null, null, null, new pb::Extension[] { ModuleSettings.Extensions.Module }, null),
          new pbr::GeneratedClrTypeInfo(typeof(SensorSettings), SensorSettings.Parser, new[]{ "AttachedSensorId", "ScaledSeries", "Encoding", "TransferFunctionType", "ForwardTransferCoefficients", "ReverseTransferCoefficients", "PrecisionInDigits", "Direction" }, null, null, new pb::Extension[] { SensorSettings.Extensions.Sensor }, null),
          new pbr::GeneratedClrTypeInfo(typeof(Scaling), Scaling.Parser, new[]{ "SeriesName", "Slope", "Intercept", "Units" }, null, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(HoboInfo), HoboInfo.Parser, new[]{ "Label", "Location", "DeploymentName", "TimeZoneOffset" }, null, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(HoboLinkConfig), HoboLinkConfig.Parser, new[]{ "Plan", "HobolinkAddr", "DeprecatedField1", "HobolinkTcpPort", "HobolinkUdpPort" }, null, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(MemoryConfig), MemoryConfig.Parser, new[]{ "FlashPageSize", "MemorySize" }, null, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(LoggingConfig), LoggingConfig.Parser, new[]{ "UseParentSettings", "LoggingInterval", "StatisticsTypes", "SampleInterval", "BurstModeInterval" }, null, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(Location), Location.Parser, new[]{ "Description", "Type", "X", "Y", "Z" }, null, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(NetworkingSettings), NetworkingSettings.Parser, new[]{ "Mode", "IP", "Netmask", "Gateway", "PrimaryDNS", "SecondaryDNS" }, null, null, null, null)
        }));
  }
  #endregion

}

}
#endregion Designer generated code
