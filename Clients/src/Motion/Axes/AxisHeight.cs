/*
 * Sets up the Height axis with down as negative and up as positive travel, and flags it as needing
 * low power.
 */
namespace Clients.Motion.Axes;

public class AxisHeight : Axis
{
    private const string name = "Height";

    public AxisHeight(AxisStatus axisStatus, bool simulate)
        : base(name, axisStatus, simulate)
    {
        NeedsLowPower = true;
        DirectionInfo.NegativeDirection = "down";
        DirectionInfo.PositiveDirection = "up";
    }
}
