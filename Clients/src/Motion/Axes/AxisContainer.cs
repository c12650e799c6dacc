/*
 * Builds the five axes from one Status snapshot, in a fixed list order that the named properties
 * index into, and maps wire channel numbers back to those axes. Volume receives both its own
 * status and Height's, so its paired checks watch Height's enabled state.
 */
using ClientsShared.Motion.Models;

namespace Clients.Motion.Axes;

public class AxisContainer
{
    private readonly List<Axis> axes;

    public AxisContainer(Status status, bool simulate = false)
    {
        // Keep this order: Gantry 0, Tray1 1, Tray2 2, Height 3, Volume 4, because the properties
        // below read these fixed indexes.
        axes = new List<Axis>()
        {
            new AxisGantry(status.Gantry, simulate),
            new AxisTray1(status.Tray1, simulate),
            new AxisTray2(status.Tray2, simulate),
            new AxisHeight(status.Height, simulate),
            new AxisVolume(status.Volume, status.Height, simulate)
        };
    }

    /// <summary>
    /// The axis numbers on the wire; GrpcConverters.ConvertToGrpcAxis sends these.
    /// </summary>
    public enum AxisChannel
    {
        /// <summary>
        /// Channel numbers do not follow list order; for example, channel 2 resolves to Tray1 at
        /// index 1.
        /// </summary>
        Gantry = 6,
        Tray1 = 2,
        Tray2 = 1,
        Height = 5,
        Volume = 4
    };

    public List<Axis> AllAxes
    {
        get { return axes; }
    }

    public Axis Gantry
    {
        get { return axes[0]; }
    }

    public Axis Height
    {
        get { return axes[3]; }
    }

    public Axis Tray1
    {
        get { return axes[1]; }
    }

    public Axis Tray2
    {
        get { return axes[2]; }
    }

    public Axis Volume
    {
        get { return axes[4]; }
    }

    public bool TryGetAxis(int channel, out Axis axis)
    {
        try
        {
            // Any int casts without error, so an undefined channel such as 3 only fails inside
            // GetAxis, whose exception is caught below.
            var axisChannel = (AxisChannel)channel;
            axis = GetAxis(axisChannel);
            return true;
        }
        catch (NotImplementedException)
        {
            // On failure the out value is Gantry rather than null, so callers must check the
            // return value.
            axis = axes[0];
            return false;
        }
    }

    private Axis GetAxis(AxisChannel axisChannel)
    {
        return axisChannel switch
        {
            AxisChannel.Gantry => Gantry,
            AxisChannel.Tray1 => Tray1,
            AxisChannel.Tray2 => Tray2,
            AxisChannel.Height => Height,
            AxisChannel.Volume => Volume,
            _ => throw new NotImplementedException(
                $"Requested axis channel '{axisChannel}' not defined as an Axis."),
        };
    }
}
