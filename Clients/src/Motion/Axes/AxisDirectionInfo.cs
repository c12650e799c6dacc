/*
 * Holds readable labels for an axis's negative and positive travel.
 */
namespace Clients.Motion.Axes;

public class AxisDirectionInfo
{
    public string NegativeDirection { get; set; } = "";
    public string PositiveDirection { get; set; } = "";
}
