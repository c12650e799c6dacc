namespace ClientsShared.Motion.Models.Status;

/// <summary>
///     Used to deserialize JSON content of the `GET api/mcu/status` endpoint with names of axes.
/// </summary>
public class AxisStatus
{
    /// <summary>
    /// Public setters let System.Text.Json and the gRPC converters populate each axis.
    /// </summary>
    public double CurrentPosition { get; set; }
    public double EncoderPosition { get; set; }
    public bool IsDone            { get; set; }
    public bool IsEnabled         { get; set; }
}
