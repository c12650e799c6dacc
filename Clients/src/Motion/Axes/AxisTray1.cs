/*
 * Sets up the Tray1 axis, unencoded and at normal power, with frontward as negative and rearward
 * as positive travel.
 */
namespace Clients.Motion.Axes;

public class AxisTray1 : Axis
{
    private const string name = "Tray1";

    public AxisTray1(AxisStatus axisStatus, bool simulate)
        : base(name, axisStatus, simulate)
    {
        DirectionInfo.NegativeDirection = "frontward";
        DirectionInfo.PositiveDirection = "rearward";
    }
}
