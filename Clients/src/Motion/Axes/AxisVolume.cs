/*
 * Sets up the Volume axis, which is paired with a second status and needs low power. Its labels
 * are the reverse of Height's: up is negative and down is positive.
 */
namespace Clients.Motion.Axes;

public class AxisVolume : PairedAxis
{
    private const string name = "Volume";

    public AxisVolume(AxisStatus axisStatus, AxisStatus pairedAxisStatus, bool simulate)
        : base(name, axisStatus, pairedAxisStatus, simulate)
    {
        NeedsLowPower = true;
        DirectionInfo.NegativeDirection = "up";
        DirectionInfo.PositiveDirection = "down";
    }
}
