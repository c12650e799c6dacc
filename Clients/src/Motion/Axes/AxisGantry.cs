/*
 * Sets up the Gantry axis with left as negative and right as positive travel. It is encoded, so
 * the movement-end check compares commanded and encoder positions.
 */
using Fennotor;

namespace Clients.Motion.Axes;

public class AxisGantry : Axis
{
    private const string name = "Gantry";

    public AxisGantry(AxisStatus axisStatus, bool simulate)
        : base(name, axisStatus, simulate)
    {
        DirectionInfo.NegativeDirection = "left";
        DirectionInfo.PositiveDirection = "right";
        IsEncoded = true;
    }
}
