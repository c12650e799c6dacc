/*
 * Models a limit switch whose triggered state depends on its polarity and the raw enabled bit.
 */
using ClientsShared.Motion.Models;

namespace Clients.Motion.Axes;

public class AxisLimitSwitch
{
    public enum DefaultPolarity
    {
        NormallyOff = 0,
        NormallyOn = 1
    }

    public DefaultPolarity Polarity { get; set; }

    public bool IsEnabled { get; set; }

    public MotionBits LimitBit { get; set; } = MotionBits.InvalidBit;

    public string LimitName { get; set; } = "";

    public bool GetIsTriggered()
    {
        // A NormallyOn switch counts as triggered when its bit reads false, and a NormallyOff
        // switch when its bit reads true.
        return Polarity == DefaultPolarity.NormallyOn ? !IsEnabled : IsEnabled;
    }
}
