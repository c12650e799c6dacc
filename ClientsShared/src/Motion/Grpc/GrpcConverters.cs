/*
 * Translates values in both directions between the gRPC contract types and the motion domain
 * models. Three enum pairs are mapped member by member through switches, and the status response
 * is rebuilt field by field. Each FromGrpc overload goes from contract to model and each ToGrpc
 * overload goes back, chosen by the receiver type, so the status converters reach the axis and
 * stop-mode converters by calling the same-named overload on each nested value. Enum values
 * outside the listed members raise NotImplementedException instead of being passed through, and
 * that exception aborts a whole status conversion.
 */
namespace ClientsShared.Motion.Grpc;

using System;

using ClientsShared.Motion.Models;
using ClientsShared.Motion.Models.Status;

/// <summary>
///     Conversion methods between Grpc contracts and domain models.
/// </summary>
public static class GrpcConverters
{
    /// <summary>
    /// Any value other than Negative and Positive, including an integer cast to the enum, lands in
    /// the default branch and throws, so a new contract member needs a case here and in
    /// ToGrpc(DirectionMotor).
    /// </summary>
    public static DirectionMotor FromGrpc(this Direction direction)
    {
        DirectionMotor castAs;
        switch (direction)
        {
            case Direction.Negative:
                castAs = DirectionMotor.Negative;
                break;
            case Direction.Positive:
                castAs = DirectionMotor.Positive;
                break;
            default:
                var message = $"Grpc {nameof(Direction)} '{direction}' not mapped to " +
                              $"{nameof(DirectionMotor)} type.";
                throw new NotImplementedException(message);
        }

        return castAs;
    }

    /// <summary>
    /// Receives the nested bit-direction enum, which is a different type from the motor Direction
    /// above, so both overloads can share the FromGrpc name.
    /// </summary>
    public static DirectionBit FromGrpc(this ParamsSetBitType.Types.Direction direction)
    {
        DirectionBit castAs;
        switch (direction)
        {
            case ParamsSetBitType.Types.Direction.Input:
                castAs = DirectionBit.Input;
                break;
            case ParamsSetBitType.Types.Direction.Output:
                castAs = DirectionBit.Output;
                break;
            default:
                var message = $"{nameof(ParamsSetBitType)} {nameof(ParamsSetBitType.Types.Direction)} '{direction}' not mapped to " +
                              $"{nameof(DirectionBit)} type.";
                throw new NotImplementedException(message);
        }

        return castAs;
    }

    /// <summary>
    /// Both namespaces define a StopImmediateMode, so each side is qualified; the three members map
    /// by name and any other value throws.
    /// </summary>
    public static Models.StopImmediateMode FromGrpc(this Grpc.StopImmediateMode mode)
    {
        Models.StopImmediateMode castAs;
        switch (mode)
        {
            case Grpc.StopImmediateMode.StopMotion:
                castAs = Models.StopImmediateMode.StopMotion;
                break;
            case Grpc.StopImmediateMode.ResumeMotion:
                castAs = Models.StopImmediateMode.ResumeMotion;
                break;
            case Grpc.StopImmediateMode.ClearFeedHold:
                castAs = Models.StopImmediateMode.ClearFeedHold;
                break;
            default:
                var message = $"Grpc {nameof(Grpc.StopImmediateMode)} '{mode}' not mapped to " +
                              $"{nameof(Models.StopImmediateMode)} type.";
                throw new NotImplementedException(message);
        }

        return castAs;
    }

    /// <summary>
    ///  Converts `ResponseGetStatus` from the `Grpc.Api/status` gRPC response
    ///  into `StatusModel` for deserialization, matching the corresponding Axis names.
    ///  Each `AxisStatus` matches with each `IFabricAxis` enum from `SystemManagement/Properties/enums.cs`.
    /// </summary>
    /// <param name="grpcStatus"> `ResponseGetStatus` to convert into the `StatusModel` object. </param>
    /// <returns><cref name="StatusModel"/></returns>
    public static StatusModel FromGrpc(this ResponseGetStatus grpcStatus)
    {
        // Integer bit fields and IsCoffLoaded are copied unchanged, while the five axis messages
        // and the stop state go through their own FromGrpc overloads. Every axis message must be
        // set: a null one reaches the AxisStatus overload as null and its first property read
        // throws NullReferenceException. An unmapped stop state throws NotImplementedException, so
        // no partial model is ever returned.
        return new StatusModel
        {
            BitDirectionsLower = grpcStatus.BitDirectionsLower,
            BitDirectionsUpper = grpcStatus.BitDirectionsUpper,
            BitStatesLower     = grpcStatus.BitStatesLower,
            BitStatesUpper     = grpcStatus.BitStatesUpper,
            IsCoffLoaded       = grpcStatus.IsCoffLoaded,
            Gantry             = grpcStatus.Gantry.FromGrpc(),
            Volume             = grpcStatus.Volume.FromGrpc(),
            Tray1              = grpcStatus.Tray1.FromGrpc(),
            Tray2              = grpcStatus.Tray2.FromGrpc(),
            Height             = grpcStatus.Height.FromGrpc(),
            StopImmediateState = grpcStatus.StopImmediateState.FromGrpc(),
        };
    }

    /// <summary>
    ///     Converts `ResponseGetStatus.Types.AxisStatus` into `AxisStatus`.
    /// </summary>
    /// <param name="grpcAxisStatus"> The `ResponseGetStatus.Types.AxisStatus` to be converted. </param>
    /// <returns><cref name="AxisStatus"/>></returns>
    public static AxisStatus FromGrpc(this ResponseGetStatus.Types.AxisStatus grpcAxisStatus)
    {
        // Copies the two positions and two flags one to one into a new model object.
        return new AxisStatus
        {
            CurrentPosition = grpcAxisStatus.CurrentPosition,
            EncoderPosition = grpcAxisStatus.EncoderPosition,
            IsDone          = grpcAxisStatus.IsDone,
            IsEnabled       = grpcAxisStatus.IsEnabled,
        };
    }

    public static Direction ToGrpc(this DirectionMotor direction)
    {
        // Switch-expression form of the same mapping as FromGrpc(Direction); the discard arm
        // throws for any value not listed, so a Negative or Positive value survives a round trip
        // through both methods unchanged.
        return direction switch
        {
            DirectionMotor.Negative => Direction.Negative,
            DirectionMotor.Positive => Direction.Positive,
            _ => throw new NotImplementedException($"Models {nameof(DirectionMotor)} '{direction}' not mapped to " +
                                                   $"{nameof(Direction)} type."),
        };
    }

    /// <summary>
    /// Inverse of FromGrpc(ParamsSetBitType.Types.Direction): Input and Output map by name and any
    /// other value throws.
    /// </summary>
    public static ParamsSetBitType.Types.Direction ToGrpc(this DirectionBit direction)
    {
        ParamsSetBitType.Types.Direction castAs;
        switch (direction)
        {
            case DirectionBit.Input:
                castAs = ParamsSetBitType.Types.Direction.Input;
                break;
            case DirectionBit.Output:
                castAs = ParamsSetBitType.Types.Direction.Output;
                break;
            default:
                var message = $"Models {nameof(DirectionBit)} '{direction}' not mapped to " +
                              $"{nameof(Direction)} type.";
                throw new NotImplementedException(message);
        }

        return castAs;
    }

    /// <summary>
    /// Mirrors FromGrpc(Grpc.StopImmediateMode) case for case, so StopMotion, ResumeMotion and
    /// ClearFeedHold round-trip; any other value throws before a message is built.
    /// </summary>
    public static Grpc.StopImmediateMode ToGrpc(this Models.StopImmediateMode mode)
    {
        Grpc.StopImmediateMode castAs;
        switch (mode)
        {
            case Models.StopImmediateMode.StopMotion:
                castAs = Grpc.StopImmediateMode.StopMotion;
                break;
            case Models.StopImmediateMode.ResumeMotion:
                castAs = Grpc.StopImmediateMode.ResumeMotion;
                break;
            case Models.StopImmediateMode.ClearFeedHold:
                castAs = Grpc.StopImmediateMode.ClearFeedHold;
                break;
            default:
                var message = $"Models {nameof(Models.StopImmediateMode)} '{mode}' not mapped to " +
                              $"{nameof(Grpc.StopImmediateMode)} type.";
                throw new NotImplementedException(message);
        }

        return castAs;
    }

    /// <summary>
    ///  Converts `StatusModel` into `ResponseGetStatus` for the `ViscMCUGrpc.Api/status` gRPC response.
    ///  Each `AxisStatus` matches with each `IFabricAxis` enum from `SystemManagement/Properties/enums.cs`.
    /// </summary>
    /// <param name="status"> `StatusModel` to convert to `ResponseGetStatus`.</param>
    /// <returns><cref name="ResponseGetStatus"/></returns>
    public static ResponseGetStatus ToGrpc(this StatusModel status)
    {
        // Same field set as FromGrpc(ResponseGetStatus) in reverse. StatusModel creates its axes
        // non-null, but their setters accept null, and a null axis makes the AxisStatus overload
        // throw NullReferenceException.
        return new ResponseGetStatus
        {
            BitDirectionsLower = status.BitDirectionsLower,
            BitDirectionsUpper = status.BitDirectionsUpper,
            BitStatesLower     = status.BitStatesLower,
            BitStatesUpper     = status.BitStatesUpper,
            IsCoffLoaded       = status.IsCoffLoaded,
            Gantry             = status.Gantry.ToGrpc(),
            Volume             = status.Volume.ToGrpc(),
            Tray1              = status.Tray1.ToGrpc(),
            Tray2              = status.Tray2.ToGrpc(),
            Height             = status.Height.ToGrpc(),
            StopImmediateState = status.StopImmediateState.ToGrpc(),
        };
    }

    /// <summary>
    ///     Converts `AxisStatus` into `ResponseGetStatus.Types.AxisStatus`.
    /// </summary>
    /// <param name="axisStatus"> The `AxisStatus` to convert into a `ResponseGetStatus.Types.AxisStatus`. </param>
    /// <returns><cref name="ResponseGetStatus.Types.AxisStatus"/></returns>
    public static ResponseGetStatus.Types.AxisStatus ToGrpc(this AxisStatus axisStatus)
    {
        // A new contract message is created on each call, so the returned status holds its own
        // axis messages filled from the model's values.
        return new ResponseGetStatus.Types.AxisStatus
        {
            CurrentPosition = axisStatus.CurrentPosition,
            EncoderPosition = axisStatus.EncoderPosition,
            IsDone          = axisStatus.IsDone,
            IsEnabled       = axisStatus.IsEnabled,
        };
    }
}
