#pragma warning disable 0414, 1591, 8981
#region Designer generated code

using pbr = global::Google.Protobuf.Reflection;

namespace ClientsShared.Motion.Grpc {

  /// <summary>Holder for reflection information generated from Motion/Grpc/motioncontroller.proto</summary>
  public static class MotioncontrollerReflection {

    #region Descriptor
    /// <summary>File descriptor for Motion/Grpc/motioncontroller.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // Every caller gets the same shared FileDescriptor instance. Reading it the first time is
      // what triggers the decoding and building below.
      get { return descriptor; }
    }
    /// <summary>
    /// Assigned only in the static constructor, so callers of Descriptor never observe it as null
    /// unless that constructor threw.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// The static constructor runs at most once, before the first access to Descriptor, and the CLR
    /// keeps other threads from seeing the type half-initialized. If decoding or building throws
    /// here, the class is left unusable: every later access to Descriptor throws a
    /// TypeInitializationException, not the original error. Message types whose own descriptors are
    /// taken from this holder are affected as well.
    /// </summary>
    static MotioncontrollerReflection() {
      // The joined string is one Base64 text holding the serialized descriptor. The split into
      // pieces does not matter, because the pieces are concatenated before decoding. Every
      // character does matter: one changed or dropped character either makes
      // Convert.FromBase64String throw a FormatException or yields bytes that no longer match the
      // types listed below. These bytes must always change together with that list.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CiJNb3Rpb24vR3JwYy9tb3Rpb25jb250cm9sbGVyLnByb3RvEgZtb3Rpb24i",
            "JwoUUGFyYW1zU2VuZFJhd0NvbW1hbmQSDwoHY29tbWFuZBgBIAEoCSIgChBQ",
            "YXJhbXNFbmFibGVBeGlzEgwKBGF4aXMYASABKAUiEQoPUGFyYW1zR2V0U3Rh",
            "dHVzIiEKEVBhcmFtc0dldFZlbG9jaXR5EgwKBGF4aXMYASABKAUiEgoQUGFy",
            "YW1zR2V0VmVyc2lvbiIoCglQYXJhbXNKb2cSDAoEYXhpcxgBIAEoBRINCgVz",
            "cGVlZBgCIAEoASIwChFQYXJhbXNMaW1pdFN3aXRjaBIMCgRheGlzGAEgASgF",
            "Eg0KBXZhbHVlGAIgASgJIjQKElBhcmFtc01vdmVBYnNvbHV0ZRIMCgRheGlz",
            "GAEgASgFEhAKCHBvc2l0aW9uGAIgASgBIloKFVBhcmFtc01vdmVBeGlzVG9M",
            "aW1pdBIMCgRheGlzGAEgASgFEiQKCWRpcmVjdGlvbhgCIAEoDjIRLm1vdGlv",
            "bi5EaXJlY3Rpb24SDQoFc3BlZWQYAyABKAEiNAoSUGFyYW1zTW92ZVJlbGF0",
            "aXZlEgwKBGF4aXMYASABKAUSEAoIZGlzdGFuY2UYAiABKAEiLAoWUGFyYW1z",
            "TW92ZVNpbXVsdGFuZW91cxISCgp2ZWxvY2l0aWVzGAEgAygBIi8KDlBhcmFt",
            "c1BhaXJBeGVzEg4KBm1hc3RlchgBIAEoBRINCgVzbGF2ZRgCIAEoBSI7ChVQ",
            "YXJhbXNTZXRBY2NlbGVyYXRpb24SDAoEYXhpcxgBIAEoBRIUCgxhY2NlbGVy",
            "YXRpb24YAiABKAEiMQoSUGFyYW1zU2V0U2xhdmVHYWluEgwKBGF4aXMYASAB",
            "KAUSDQoFdmFsdWUYAiABKAEiNAoVUGFyYW1zU2V0U29mdExpbWl0TmVnEgwK",
            "BGF4aXMYASABKAUSDQoFdmFsdWUYAiABKAEiNAoVUGFyYW1zU2V0U29mdExp",
            "bWl0UG9zEgwKBGF4aXMYASABKAUSDQoFdmFsdWUYAiABKAEiMwoRUGFyYW1z",
            "U2V0VmVsb2NpdHkSDAoEYXhpcxgBIAEoBRIQCgh2ZWxvY2l0eRgCIAEoASI+",
            "ChNQYXJhbXNTdG9wSW1tZWRpYXRlEicKBG1vZGUYASABKA4yGS5tb3Rpb24u",
            "U3RvcEltbWVkaWF0ZU1vZGUiGwoMUGFyYW1zU2V0Qml0EgsKA2JpdBgBIAEo",
            "BSIdCg5QYXJhbXNSZXNldEJpdBILCgNiaXQYASABKAUiegoQUGFyYW1zU2V0",
            "Qml0VHlwZRILCgNiaXQYASABKAUSNQoJZGlyZWN0aW9uGAIgASgOMiIubW90",
            "aW9uLlBhcmFtc1NldEJpdFR5cGUuRGlyZWN0aW9uIiIKCURpcmVjdGlvbhIJ",
            "CgVJbnB1dBAAEgoKBk91dHB1dBABIhYKFFBhcmFtc1VwZGF0ZUZpcm13YXJl",
            "Ih4KDlBhcmFtc1plcm9BeGlzEgwKBGF4aXMYASABKAUiIQoRUGFyYW1zU2V0",
            "Qml0U3RhdGUSDAoEaXNPbhgBIAEoCCIqChhQYXJhbXNTZXRPcHRpb25Mb2dT",
            "dGF0dXMSDgoGY2hvaWNlGAEgASgIIjkKDlJlc3BvbnNlTW90aW9uEhEKCWlz",
            "U3VjY2VzcxgBIAEoCBIUCgxlcnJvck1lc3NhZ2UYAiABKAkiWwodUmVzcG9u",
            "c2VHZXRDdXJyZW50RGVzdGluYXRpb24SKAoIcmVzcG9uc2UYASABKAsyFi5t",
            "b3Rpb24uUmVzcG9uc2VNb3Rpb24SEAoIcG9zaXRpb24YAiABKAEi4QQKEVJl",
            "c3BvbnNlR2V0U3RhdHVzEigKCHJlc3BvbnNlGAEgASgLMhYubW90aW9uLlJl",
            "c3BvbnNlTW90aW9uEjUKEnN0b3BJbW1lZGlhdGVTdGF0ZRgCIAEoDjIZLm1v",
            "dGlvbi5TdG9wSW1tZWRpYXRlTW9kZRI0CgZnYW50cnkYAyABKAsyJC5tb3Rp",
            "b24uUmVzcG9uc2VHZXRTdGF0dXMuQXhpc1N0YXR1cxIzCgV0cmF5MRgEIAEo",
            "CzIkLm1vdGlvbi5SZXNwb25zZUdldFN0YXR1cy5BeGlzU3RhdHVzEjMKBXRy",
            "YXkyGAUgASgLMiQubW90aW9uLlJlc3BvbnNlR2V0U3RhdHVzLkF4aXNTdGF0",
            "dXMSNAoGaGVpZ2h0GAYgASgLMiQubW90aW9uLlJlc3BvbnNlR2V0U3RhdHVz",
            "LkF4aXNTdGF0dXMSNAoGdm9sdW1lGAcgASgLMiQubW90aW9uLlJlc3BvbnNl",
            "R2V0U3RhdHVzLkF4aXNTdGF0dXMSFAoMaXNDb2ZmTG9hZGVkGAggASgIEhYK",
            "DmJpdFN0YXRlc0xvd2VyGAkgASgFEhYKDmJpdFN0YXRlc1VwcGVyGAogASgF",
            "EhoKEmJpdERpcmVjdGlvbnNMb3dlchgLIAEoBRIaChJiaXREaXJlY3Rpb25z",
            "VXBwZXIYDCABKAUaYQoKQXhpc1N0YXR1cxIRCglpc0VuYWJsZWQYASABKAgS",
            "DgoGaXNEb25lGAIgASgIEhcKD2N1cnJlbnRQb3NpdGlvbhgDIAEoARIXCg9l",
            "bmNvZGVyUG9zaXRpb24YBCABKAEiUQoTUmVzcG9uc2VHZXRWZWxvY2l0eRIo",
            "CghyZXNwb25zZRgBIAEoCzIWLm1vdGlvbi5SZXNwb25zZU1vdGlvbhIQCgh2",
            "ZWxvY2l0eRgCIAEoASJPChJSZXNwb25zZUdldFZlcnNpb24SKAoIcmVzcG9u",
            "c2UYASABKAsyFi5tb3Rpb24uUmVzcG9uc2VNb3Rpb24SDwoHdmVyc2lvbhgC",
            "IAEoCSonCglEaXJlY3Rpb24SDAoITmVnYXRpdmUQABIMCghQb3NpdGl2ZRAB",
            "KkgKEVN0b3BJbW1lZGlhdGVNb2RlEg4KClN0b3BNb3Rpb24QABIQCgxSZXN1",
            "bWVNb3Rpb24QARIRCg1DbGVhckZlZWRIb2xkEAIy4xEKBk1vdGlvbhJGCg5T",
            "ZW5kUmF3Q29tbWFuZBIcLm1vdGlvbi5QYXJhbXNTZW5kUmF3Q29tbWFuZBoW",
            "Lm1vdGlvbi5SZXNwb25zZU1vdGlvbhI+CgpFbmFibGVBeGlzEhgubW90aW9u",
            "LlBhcmFtc0VuYWJsZUF4aXMaFi5tb3Rpb24uUmVzcG9uc2VNb3Rpb24SPwoJ",
            "R2V0U3RhdHVzEhcubW90aW9uLlBhcmFtc0dldFN0YXR1cxoZLm1vdGlvbi5S",
            "ZXNwb25zZUdldFN0YXR1cxJFCgtHZXRWZWxvY2l0eRIZLm1vdGlvbi5QYXJh",
            "bXNHZXRWZWxvY2l0eRobLm1vdGlvbi5SZXNwb25zZUdldFZlbG9jaXR5EkIK",
            "CkdldFZlcnNpb24SGC5tb3Rpb24uUGFyYW1zR2V0VmVyc2lvbhoaLm1vdGlv",
            "bi5SZXNwb25zZUdldFZlcnNpb24SSQoRR2V0S01vdGlvblZlcnNpb24SGC5t",
            "b3Rpb24uUGFyYW1zR2V0VmVyc2lvbhoaLm1vdGlvbi5SZXNwb25zZUdldFZl",
            "cnNpb24SMAoDSm9nEhEubW90aW9uLlBhcmFtc0pvZxoWLm1vdGlvbi5SZXNw",
            "b25zZU1vdGlvbhJACgtMaW1pdFN3aXRjaBIZLm1vdGlvbi5QYXJhbXNMaW1p",
            "dFN3aXRjaBoWLm1vdGlvbi5SZXNwb25zZU1vdGlvbhJCCgxNb3ZlQWJzb2x1",
            "dGUSGi5tb3Rpb24uUGFyYW1zTW92ZUFic29sdXRlGhYubW90aW9uLlJlc3Bv",
            "bnNlTW90aW9uEkgKD01vdmVBeGlzVG9MaW1pdBIdLm1vdGlvbi5QYXJhbXNN",
            "b3ZlQXhpc1RvTGltaXQaFi5tb3Rpb24uUmVzcG9uc2VNb3Rpb24SQgoMTW92",
            "ZVJlbGF0aXZlEhoubW90aW9uLlBhcmFtc01vdmVSZWxhdGl2ZRoWLm1vdGlv",
            "bi5SZXNwb25zZU1vdGlvbhJKChBNb3ZlU2ltdWx0YW5lb3VzEh4ubW90aW9u",
            "LlBhcmFtc01vdmVTaW11bHRhbmVvdXMaFi5tb3Rpb24uUmVzcG9uc2VNb3Rp",
            "b24SOgoIUGFpckF4ZXMSFi5tb3Rpb24uUGFyYW1zUGFpckF4ZXMaFi5tb3Rp",
            "b24uUmVzcG9uc2VNb3Rpb24SOgoIUmVzZXRCaXQSFi5tb3Rpb24uUGFyYW1z",
            "UmVzZXRCaXQaFi5tb3Rpb24uUmVzcG9uc2VNb3Rpb24SSAoPU2V0QWNjZWxl",
            "cmF0aW9uEh0ubW90aW9uLlBhcmFtc1NldEFjY2VsZXJhdGlvbhoWLm1vdGlv",
            "bi5SZXNwb25zZU1vdGlvbhJFChBTZXRBaXJrbmlmZVN0YXRlEhkubW90aW9u",
            "LlBhcmFtc1NldEJpdFN0YXRlGhYubW90aW9uLlJlc3BvbnNlTW90aW9uEkYK",
            "EVNldEFsbEF4ZXNQb3dlck9uEhkubW90aW9uLlBhcmFtc1NldEJpdFN0YXRl",
            "GhYubW90aW9uLlJlc3BvbnNlTW90aW9uEkcKElNldEFsbEF4ZXNQb3dlck9m",
            "ZhIZLm1vdGlvbi5QYXJhbXNTZXRCaXRTdGF0ZRoWLm1vdGlvbi5SZXNwb25z",
            "ZU1vdGlvbhJDCg5TZXRMZWRSZWRTdGF0ZRIZLm1vdGlvbi5QYXJhbXNTZXRC",
            "aXRTdGF0ZRoWLm1vdGlvbi5SZXNwb25zZU1vdGlvbhJFChBTZXRMZWRHcmVl",
            "blN0YXRlEhkubW90aW9uLlBhcmFtc1NldEJpdFN0YXRlGhYubW90aW9uLlJl",
            "c3BvbnNlTW90aW9uEkQKD1NldExlZEJsdWVTdGF0ZRIZLm1vdGlvbi5QYXJh",
            "bXNTZXRCaXRTdGF0ZRoWLm1vdGlvbi5SZXNwb25zZU1vdGlvbhI2CgZTZXRC",
            "aXQSFC5tb3Rpb24uUGFyYW1zU2V0Qml0GhYubW90aW9uLlJlc3BvbnNlTW90",
            "aW9uEj4KClNldEJpdFR5cGUSGC5tb3Rpb24uUGFyYW1zU2V0Qml0VHlwZRoW",
            "Lm1vdGlvbi5SZXNwb25zZU1vdGlvbhJOChJTZXRPcHRpb25Mb2dTdGF0dXMS",
            "IC5tb3Rpb24uUGFyYW1zU2V0T3B0aW9uTG9nU3RhdHVzGhYubW90aW9uLlJl",
            "c3BvbnNlTW90aW9uEkIKDFNldFNsYXZlR2FpbhIaLm1vdGlvbi5QYXJhbXNT",
            "ZXRTbGF2ZUdhaW4aFi5tb3Rpb24uUmVzcG9uc2VNb3Rpb24SSAoPU2V0U29m",
            "dExpbWl0TmVnEh0ubW90aW9uLlBhcmFtc1NldFNvZnRMaW1pdE5lZxoWLm1v",
            "dGlvbi5SZXNwb25zZU1vdGlvbhJICg9TZXRTb2Z0TGltaXRQb3MSHS5tb3Rp",
            "b24uUGFyYW1zU2V0U29mdExpbWl0UG9zGhYubW90aW9uLlJlc3BvbnNlTW90",
            "aW9uEkAKC1NldFZlbG9jaXR5EhkubW90aW9uLlBhcmFtc1NldFZlbG9jaXR5",
            "GhYubW90aW9uLlJlc3BvbnNlTW90aW9uEkIKDVNldFdhc3RlU3RhdGUSGS5t",
            "b3Rpb24uUGFyYW1zU2V0Qml0U3RhdGUaFi5tb3Rpb24uUmVzcG9uc2VNb3Rp",
            "b24STAoXU2V0U3lyaW5nZUxvd1Bvd2VyU3RhdGUSGS5tb3Rpb24uUGFyYW1z",
            "U2V0Qml0U3RhdGUaFi5tb3Rpb24uUmVzcG9uc2VNb3Rpb24SRAoNU3RvcElt",
            "bWVkaWF0ZRIbLm1vdGlvbi5QYXJhbXNTdG9wSW1tZWRpYXRlGhYubW90aW9u",
            "LlJlc3BvbnNlTW90aW9uEkYKDlVwZGF0ZUZpcm13YXJlEhwubW90aW9uLlBh",
            "cmFtc1VwZGF0ZUZpcm13YXJlGhYubW90aW9uLlJlc3BvbnNlTW90aW9uEjoK",
            "CFplcm9BeGlzEhYubW90aW9uLlBhcmFtc1plcm9BeGlzGhYubW90aW9uLlJl",
            "c3BvbnNlTW90aW9uQhyqAhlDbGllbnRzU2hhcmVkLk1vdGlvbi5HcnBjYgZw",
            "cm90bzM="));
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::ClientsShared.Motion.Grpc.Direction), typeof(global::ClientsShared.Motion.Grpc.StopImmediateMode), }, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::ClientsShared.Motion.Grpc.ParamsSendRawCommand), global::ClientsShared.Motion.Grpc.ParamsSendRawCommand.Parser, new[]{ "Command" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ClientsShared.Motion.Grpc.ParamsEnableAxis), global::ClientsShared.Motion.Grpc.ParamsEnableAxis.Parser, new[]{ "Axis" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ClientsShared.Motion.Grpc.ParamsGetStatus), global::ClientsShared.Motion.Grpc.ParamsGetStatus.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ClientsShared.Motion.Grpc.ParamsGetVelocity), global::ClientsShared.Motion.Grpc.ParamsGetVelocity.Parser, new[]{ "Axis" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ClientsShared.Motion.Grpc.ParamsGetVersion), global::ClientsShared.Motion.Grpc.ParamsGetVersion.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ClientsShared.Motion.Grpc.ParamsJog), global::ClientsShared.Motion.Grpc.ParamsJog.Parser, new[]{ "Axis", "Speed" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ClientsShared.Motion.Grpc.ParamsLimitSwitch), global::ClientsShared.Motion.Grpc.ParamsLimitSwitch.Parser, new[]{ "Axis", "Value" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ClientsShared.Motion.Grpc.ParamsMoveAbsolute), global::ClientsShared.Motion.Grpc.ParamsMoveAbsolute.Parser, new[]{ "Axis", "Position" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ClientsShared.Motion.Grpc.ParamsMoveAxisToLimit), global::ClientsShared.Motion.Grpc.ParamsMoveAxisToLimit.Parser, new[]{ "Axis", "Direction", "Speed" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ClientsShared.Motion.Grpc.ParamsMoveRelative), global::ClientsShared.Motion.Grpc.ParamsMoveRelative.Parser, new[]{ "Axis", "Distance" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ClientsShared.Motion.Grpc.ParamsMoveSimultaneous), global::ClientsShared.Motion.Grpc.ParamsMoveSimultaneous.Parser, new[]{ "Velocities" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ClientsShared.Motion.Grpc.ParamsPairAxes), global::ClientsShared.Motion.Grpc.ParamsPairAxes.Parser, new[]{ "Master", "Slave" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ClientsShared.Motion.Grpc.ParamsSetAcceleration), global::ClientsShared.Motion.Grpc.ParamsSetAcceleration.Parser, new[]{ "Axis", "Acceleration" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ClientsShared.Motion.Grpc.ParamsSetSlaveGain), global::ClientsShared.Motion.Grpc.ParamsSetSlaveGain.Parser, new[]{ "Axis", "Value" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ClientsShared.Motion.Grpc.ParamsSetSoftLimitNeg), global::ClientsShared.Motion.Grpc.ParamsSetSoftLimitNeg.Parser, new[]{ "Axis", "Value" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ClientsShared.Motion.Grpc.ParamsSetSoftLimitPos), global::ClientsShared.Motion.Grpc.ParamsSetSoftLimitPos.Parser, new[]{ "Axis", "Value" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ClientsShared.Motion.Grpc.ParamsSetVelocity), global::ClientsShared.Motion.Grpc.ParamsSetVelocity.Parser, new[]{ "Axis", "Velocity" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ClientsShared.Motion.Grpc.ParamsStopImmediate), global::ClientsShared.Motion.Grpc.ParamsStopImmediate.Parser, new[]{ "Mode" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ClientsShared.Motion.Grpc.ParamsSetBit), global::ClientsShared.Motion.Grpc.ParamsSetBit.Parser, new[]{ "Bit" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ClientsShared.Motion.Grpc.ParamsResetBit), global::ClientsShared.Motion.Grpc.ParamsResetBit.Parser, new[]{ "Bit" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ClientsShared.Motion.Grpc.ParamsSetBitType), global::ClientsShared.Motion.Grpc.ParamsSetBitType.Parser, new[]{ "Bit", "Direction" }, null, new[]{ typeof(global::ClientsShared.Motion.Grpc.ParamsSetBitType.Types.Direction) }, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ClientsShared.Motion.Grpc.ParamsUpdateFirmware), global::ClientsShared.Motion.Grpc.ParamsUpdateFirmware.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ClientsShared.Motion.Grpc.ParamsZeroAxis), global::ClientsShared.Motion.Grpc.ParamsZeroAxis.Parser, new[]{ "Axis" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ClientsShared.Motion.Grpc.ParamsSetBitState), global::ClientsShared.Motion.Grpc.ParamsSetBitState.Parser, new[]{ "IsOn" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ClientsShared.Motion.Grpc.ParamsSetOptionLogStatus), global::ClientsShared.Motion.Grpc.ParamsSetOptionLogStatus.Parser, new[]{ "Choice" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ClientsShared.Motion.Grpc.ResponseMotion), global::ClientsShared.Motion.Grpc.ResponseMotion.Parser, new[]{ "IsSuccess", "ErrorMessage" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ClientsShared.Motion.Grpc.ResponseGetCurrentDestination), global::ClientsShared.Motion.Grpc.ResponseGetCurrentDestination.Parser, new[]{ "Response", "Position" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ClientsShared.Motion.Grpc.ResponseGetStatus), global::ClientsShared.Motion.Grpc.ResponseGetStatus.Parser, new[]{ "Response", "StopImmediateState", "Gantry", "Tray1", "Tray2", "Height", "Volume", "IsCoffLoaded", "BitStatesLower", "BitStatesUpper", "BitDirectionsLower", "BitDirectionsUpper" }, null, null, null, new pbr::GeneratedClrTypeInfo[] { new pbr::GeneratedClrTypeInfo(typeof(global::ClientsShared.Motion.Grpc.ResponseGetStatus.Types.AxisStatus), global::ClientsShared.Motion.Grpc.ResponseGetStatus.Types.AxisStatus.Parser, new[]{ "IsEnabled", "IsDone", "CurrentPosition", "EncoderPosition" }, null, null, null, null)}),
            new pbr::GeneratedClrTypeInfo(typeof(global::ClientsShared.Motion.Grpc.ResponseGetVelocity), global::ClientsShared.Motion.Grpc.ResponseGetVelocity.Parser, new[]{ "Response", "Velocity" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ClientsShared.Motion.Grpc.ResponseGetVersion), global::ClientsShared.Motion.Grpc.ResponseGetVersion.Parser, new[]{ "Response", "Version" }, null, null, null, null)
          }));
    }
    #endregion
  }
}

#endregion Designer generated code
