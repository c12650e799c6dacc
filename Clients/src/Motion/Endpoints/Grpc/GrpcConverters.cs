using Clients.Motion.Axes;
using ClientsShared.Motion.Grpc;

namespace Clients.Motion.Endpoints.Grpc;

public static class GrpcConverters
{
    // For now, these should be static and have explicit values

    /// <summary>
    /// Convert from the Client Axis classes to the gRPC Axis enum.
    /// </summary>
    public static int ConvertToGrpcAxis(this Axis axis)
    {
        // The numbers are the AxisChannel values, so a channel received back resolves to the
        // same axis.
        return axis switch
        {
            AxisGantry => (int)AxisContainer.AxisChannel.Gantry,
            AxisTray1 => (int)AxisContainer.AxisChannel.Tray1,
            AxisTray2 => (int)AxisContainer.AxisChannel.Tray2,
            AxisHeight => (int)AxisContainer.AxisChannel.Height,
            AxisVolume => (int)AxisContainer.AxisChannel.Volume,
            _ => throw new NotImplementedException(
                $"Axis {axis.GetType()} not defined as a gRPC axis")
        };
    }

    /// <summary>
    /// Get the axis status from a gRPC message.
    /// </summary>
    public static void SetStatus(this AxisStatus axis, ResponseGetStatus.Types.AxisStatus status)
    {
        // Limit switches are not copied here; only position, encoder and the two state flags come
        // from this message, and freshness is not counted.
        axis.CurrentPosition = status.CurrentPosition;
        axis.EncoderPosition = status.EncoderPosition;
        axis.IsDone = status.IsDone;
        axis.IsEnabled = status.IsEnabled;
    }
}
