/*
 * Builds the protobuf reflection descriptor for the alarm schema once, in the static constructor,
 * and exposes it through a read-only property. The schema arrives as a base64 blob split over
 * several string pieces, which are joined and decoded to bytes, then paired with CLR type
 * information for five enums and three messages: AlarmConfig, Alarm and AlarmSample. The
 * descriptor declares no dependencies on other descriptor files. Callers read it only through the
 * property.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

namespace LorraVex.HoboTalk
{
  /// <summary>
  /// Holds the file descriptor for the alarm messages and enums.
  /// </summary>
  public static class AlarmReflection {

    #region Descriptor
    /// <summary>
    /// The runtime runs the static constructor before this getter is first reached, so readers get
    /// the built descriptor. If that constructor throws, every access fails with a
    /// TypeInitializationException instead.
    /// </summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    /// <summary>
    /// Assigned only in the static constructor and never replaced afterwards, so all callers share
    /// one descriptor instance.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Runs once per application domain. All the setup work happens here rather than on each read
    /// of Descriptor.
    /// </summary>
    static AlarmReflection() {
      // The pieces are concatenated before decoding because base64 must be decoded as one whole
      // string. A malformed piece makes FromBase64String throw a FormatException.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CgthbGFybS5wcm90byK8AwoLQWxhcm1Db25maWcSDwoHYWxhcm1JRBgBIAEo",
            "DRISCgpleHRlcm5hbElEGAIgASgEEhQKDGNvbXBvbmVudFVJRBgDIAEoDRId",
            "CglhbGFybVR5cGUYBCABKA4yCi5BbGFybVR5cGUSKwoVbG93ZXJNZWFzdXJl",
            "bWVudEJvdW5kGAUgASgLMgwuQWxhcm1TYW1wbGUSKwoVdXBwZXJNZWFzdXJl",
            "bWVudEJvdW5kGAYgASgLMgwuQWxhcm1TYW1wbGUSKQoPYWxhcm1Cb3VuZHNU",
            "eXBlGAcgASgOMhAuTWVhc3VyZW1lbnRUeXBlEiEKFnRyaWdnZXJIeXN0ZXJl",
            "c2lzQ291bnQYCCABKA06ATESHwoUY2xlYXJIeXN0ZXJlc2lzQ291bnQYCSAB",
            "KA06ATESFQoNdHJpZ2dlckFjdGlvbhgKIAEoDRIXCg90cmlnZ2VyUmVsYXlV",
            "SUQYCyABKA0SEwoLY2xlYXJBY3Rpb24YDCABKA0SFQoNY2xlYXJSZWxheVVJ",
            "RBgNIAEoDRIgCgVzdGF0ZRgOIAEoDjIRLkFsYXJtQ29uZmlnU3RhdGUSDAoE",
            "dGltZRgPIAEoBCKlAQoFQWxhcm0SDwoHYWxhcm1JRBgBIAEoDRIUCgxjb21w",
            "b25lbnRVSUQYAiABKA0SIwoPbGFzdFRyaWdnZXJUeXBlGAMgASgOMgouQWxh",
            "cm1UeXBlEgwKBHRpbWUYBCABKAQSJgoQbWVhc3VyZW1lbnRWYWx1ZRgFIAEo",
            "CzIMLkFsYXJtU2FtcGxlEhoKBXN0YXRlGAYgASgOMgsuQWxhcm1TdGF0ZSJQ",
            "CgtBbGFybVNhbXBsZRIWCg51bnNpZ25lZFNhbXBsZRgBIAEoDRIUCgxzaWdu",
            "ZWRTYW1wbGUYAiABKBESEwoLZmxvYXRTYW1wbGUYAyABKAIq1QIKCUFsYXJt",
            "VHlwZRIRCg1OT19BTEFSTV9UWVBFEAASGAoUT1VUU0lERV9CT1VORFNfQUxB",
            "Uk0QARIXChNJTlNJREVfQk9VTkRTX0FMQVJNEAISGQoVTE9XX01FQVNVUkVN",
            "RU5UX0FMQVJNEAMSGgoWSElHSF9NRUFTVVJFTUVOVF9BTEFSTRAEEhsKF0NP",
            "TVBPTkVOVF9NSVNTSU5HX0FMQVJNEAUSGQoVQ09NUE9ORU5UX0VSUk9SX0FM",
            "QVJNEAYSHwobQ09NUE9ORU5UX0JBVFRFUllfTE9XX0FMQVJNEAcSGwoXREVW",
            "SUNFX0xPV19NRU1PUllfQUxBUk0QCBIZChVMT1dfQlVTX1ZPTFRBR0VfQUxB",
            "Uk0QCRIgChxMT1dfRVhDSVRBVElPTl9WT0xUQUdFX0FMQVJNEAoSGAoUQ09N",
            "UE9ORU5UX1RBQkxFX0ZVTEwQCyqjAQoMQWxhcm1BY3Rpb25zEg8KC0NMT1NF",
            "X1JFTEFZEAESDgoKT1BFTl9SRUxBWRACEhAKDFRPR0dMRV9SRUxBWRAEEg8K",
            "C1BVTFNFX1JFTEFZEAgSEAoMQ09OVEFDVF9IT1NUEBASEQoMU1lTVEVNX0FM",
            "QVJNEIABEhMKDkFDVElWQVRFX1JFTEFZEIACEhUKEERFQUNUSVZBVEVfUkVM",
            "QVkQgAQqNwoQQWxhcm1Db25maWdTdGF0ZRIQCgxBTEFSTV9BQ1RJVkUQARIR",
            "Cg1BTEFSTV9ERUxFVEVEEAIqKQoPTWVhc3VyZW1lbnRUeXBlEgcKA1JBVxAB",
            "Eg0KCUNPTlZFUlRFRBACKigKCkFsYXJtU3RhdGUSDQoJVFJJR0dFUkVEEAES",
            "CwoHQ0xFQVJFRBACQhOqAhBPbnNldC5BcGkuQ29tbW9u"));
      // The empty array means the schema imports no other descriptors. Each property-name list is
      // matched by position to that message's fields in the serialized schema, so reordering a
      // list would bind properties to the wrong fields. The parsers supplied here are what
      // reflection-based parsing uses.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(new global::System.Type[] { typeof(AlarmType), typeof(AlarmActions), typeof(AlarmConfigState), typeof(MeasurementType), typeof(AlarmState) }, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(AlarmConfig), AlarmConfig.Parser, new[] { "AlarmID", "ExternalID", "ComponentUID", "AlarmType", "LowerMeasurementBound", "UpperMeasurementBound", "AlarmBoundsType", "TriggerHysteresisCount", "ClearHysteresisCount", "TriggerAction", "TriggerRelayUID", "ClearAction", "ClearRelayUID", "State", "Time" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(Alarm), Alarm.Parser, new[] { "AlarmID", "ComponentUID", "LastTriggerType", "Time", "MeasurementValue", "State" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(AlarmSample), AlarmSample.Parser, new[] { "UnsignedSample", "SignedSample", "FloatSample" }, null, null, null, null)
          }));
    }
    #endregion

  }
}

#endregion Designer generated code
