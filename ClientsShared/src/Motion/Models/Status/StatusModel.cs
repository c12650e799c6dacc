/*
 * Holds the machine status as a plain mutable model, made of four integer bit fields, a loaded
 * flag, five axis records and a stop state, and turns it into one log string without needing the
 * gRPC types. The status formatter writes the scalar fields first and then each axis through the
 * AxisStatus formatter.
 */
namespace ClientsShared.Motion.Models.Status;

using System.Diagnostics.CodeAnalysis;
using System.Text;

/// <summary>
///     A model for the `ResponseGetStatus` Grpc message from ViscMCUGrpc.
/// </summary>
public class StatusModel
{
    public int BitDirectionsLower      { get; set; }
    public int BitDirectionsUpper      { get; set; }
    public int BitStatesLower          { get; set; }
    public int BitStatesUpper          { get; set; }
    public bool IsCoffLoaded           { get; set; }
    /// <summary>
    /// The axes start as new, zeroed AxisStatus objects, so a freshly built model can be formatted
    /// or converted without null checks unless a caller assigns null.
    /// </summary>
    public AxisStatus Gantry           { get; set; } = new();
    public AxisStatus Volume           { get; set; } = new();
    public AxisStatus Height           { get; set; } = new();
    public AxisStatus Tray1            { get; set; } = new();
    public AxisStatus Tray2            { get; set; } = new();
    /// <summary>
    /// Stays at default(StopImmediateMode), the member with value zero, until assigned.
    /// </summary>
    public StopImmediateMode StopImmediateState { get; set; }
}

/// <summary>
///     Provides an extension method equivalent to the one provided by gRPC
/// in case this project is not utilizing gRPC.
/// </summary>
public static class StatusModelUtilities
{
#pragma warning disable SA1629 // Documentation text should end with a period
    /// <summary>
    ///     Converts `StatusModel` to a string representation.
    ///     Used to log the status messages.
    /// </summary>
#pragma warning restore SA1629 // Documentation text should end with a period
    public static string ToString([NotNull] StatusModel? status)
    {
        // Has no this modifier, so it is called as StatusModelUtilities.ToString(status);
        // [NotNull] tells nullable analysis that status is non-null afterwards, and a null
        // argument throws NullReferenceException at the first field read.
        StringBuilder convertedStatus = new();

        // Status Model Properties.
        convertedStatus.Append($"{nameof(status.BitDirectionsLower)}: {status.BitDirectionsLower}, ");
        convertedStatus.Append($"{nameof(status.BitDirectionsUpper)}: {status.BitDirectionsUpper}, ");
        convertedStatus.Append($"{nameof(status.BitStatesLower)}: {status.BitStatesLower}, ");
        convertedStatus.Append($"{nameof(status.BitStatesUpper)}: {status.BitStatesUpper}, ");
        convertedStatus.Append($"{nameof(status.IsCoffLoaded)}: {status.IsCoffLoaded}, ");
        // No separator follows the last scalar field, so the tab-prefixed Gantry entry continues
        // the same line and only the axis entries end with a newline, for example
        // "StopImmediateState: StopMotion\tGantry: ..." followed by "\tVolume: ..." on the next
        // line.
        convertedStatus.Append($"{nameof(status.StopImmediateState)}: {status.StopImmediateState}");

        // Axis Status Properties.
        convertedStatus.AppendLine($"\t{nameof(status.Gantry)}: {ToString(status.Gantry)}");
        convertedStatus.AppendLine($"\t{nameof(status.Volume)}: {ToString(status.Volume)}");
        convertedStatus.AppendLine($"\t{nameof(status.Height)}: {ToString(status.Height)}");
        convertedStatus.AppendLine($"\t{nameof(status.Tray1)}: {ToString(status.Tray1)}");
        convertedStatus.AppendLine($"\t{nameof(status.Tray2)}: {ToString(status.Tray2)}");

        return convertedStatus.ToString();
    }

    public static string ToString(AxisStatus axis)
    {
        // Interpolation formats with the current culture, so a position of 1.5 may print as 1,5,
        // and the flags print as True or False.
        StringBuilder convertedAxis = new();

        // Axis Model Properties.
        convertedAxis.Append($"{nameof(axis.CurrentPosition)}: {axis.CurrentPosition}, ");
        convertedAxis.Append($"{nameof(axis.EncoderPosition)}: {axis.EncoderPosition}, ");
        convertedAxis.Append($"{nameof(axis.IsDone)}: {axis.IsDone}, ");
        convertedAxis.Append($"{nameof(axis.IsEnabled)}: {axis.IsEnabled}");

        return convertedAxis.ToString();
    }
}
