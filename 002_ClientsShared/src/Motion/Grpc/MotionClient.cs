using ClientsShared.Motion.Models;

namespace ClientsShared.Motion.Grpc
{
    /// <summary>
    /// Represents motion directions (C# API equivalent for python).
    /// </summary>
    public enum Direction
    {
        /// <summary>
        /// Negative is 0 here but -1 in DirectionMotor, so convert between them by name, not by
        /// casting the number.
        /// </summary>
        [global::Google.Protobuf.Reflection.OriginalName("Negative")] Negative = 0,
        [global::Google.Protobuf.Reflection.OriginalName("Positive")] Positive = 1,
    }

    /// <summary>
    /// Represents motion stop-immediate modes (C# API equivalent for python).
    /// </summary>
    public enum StopImmediateMode
    {
        /// <summary>
        /// Same names and numbers as Models.StopImmediateMode, so a cast between the two keeps the
        /// meaning.
        /// </summary>
        [global::Google.Protobuf.Reflection.OriginalName("StopMotion")] StopMotion = 0,
        [global::Google.Protobuf.Reflection.OriginalName("ResumeMotion")] ResumeMotion = 1,
        [global::Google.Protobuf.Reflection.OriginalName("ClearFeedHold")] ClearFeedHold = 2,
    }
}
