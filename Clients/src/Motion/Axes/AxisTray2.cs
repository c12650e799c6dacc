/*
 * Sets up the Tray2 axis, unencoded and at normal power, with frontward as negative and rearward
 * as positive travel.
 */
namespace Clients.Motion.Axes;

public class AxisTray2 : Axis
{
    private const string name = "Tray2";

    public AxisTray2(AxisStatus axisStatus, bool simulate)
        : base(name, axisStatus, simulate)
    {
        DirectionInfo.NegativeDirection = "frontward";
        DirectionInfo.PositiveDirection = "rearward";
    }
}
