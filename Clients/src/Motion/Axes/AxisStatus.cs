/*
 * Holds one axis's latest position, encoder position, enabled and done flags and limit switches,
 * and counts the updates received since InitForFresh. Axis.WaitForAction resets this count and
 * only evaluates its exit condition once IsFresh is true, which takes three Update calls.
 * GrpcConverters.SetStatus copies the same four fields but does not add to the count.
 */
using System.Text;

namespace Clients.Motion.Axes;

public class AxisStatus
{
    public const int RequiredFreshStatuses = 3;
    private int freshStatusCount;

    public double CurrentPosition { get; set; }
    public double EncoderPosition { get; set; }
    public bool IsEnabled { get; set; }
    public bool IsDone { get; set; }
    public bool IsFresh
    {
        get { return freshStatusCount == RequiredFreshStatuses; }
    }
    public List<AxisLimitSwitch> LimitSwitches { get; set; } = new List<AxisLimitSwitch>();

    /// <summary>
    /// Initialize freshness.
    /// </summary>
    public void InitForFresh()
    {
        freshStatusCount = 0;
    }

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    /// <returns>A string that represents the current object.</returns>
    public override string ToString()
    {
        var sb = new StringBuilder();
        sb.Append($"{nameof(CurrentPosition)}={CurrentPosition}");
        sb.Append($", {nameof(EncoderPosition)}={EncoderPosition}");
        sb.Append($", {nameof(IsDone)}={IsDone}");
        sb.Append($", {nameof(IsEnabled)}={IsEnabled}");
        sb.Append($", {nameof(IsFresh)}={IsFresh}");

        foreach (AxisLimitSwitch limitSwitch in LimitSwitches)
        {
            sb.Append($", {limitSwitch.LimitBit}={limitSwitch.GetIsTriggered()}");
        }

        return sb.ToString();
    }

    public void Update(AxisStatus status)
    {
        CurrentPosition = status.CurrentPosition;
        EncoderPosition = status.EncoderPosition;
        IsDone = status.IsDone;
        IsEnabled = status.IsEnabled;

        AddFreshStatus();
    }

    public void UpdateLimitSwitches(List<IOBit> ioBits)
    {
        foreach (AxisLimitSwitch limit in LimitSwitches)
        {
            // First throws if no IOBit matches the switch's LimitBit, so ioBits must include every
            // configured switch.
            IOBit ioBit = ioBits.First(x => x.Number == limit.LimitBit);

            limit.IsEnabled = ioBit.IsEnabled;
        }
    }

    private void AddFreshStatus()
    {
        // The count stops at RequiredFreshStatuses, so IsFresh, which is an equality test, stays
        // true after further updates: 0, 1, 2, 3, 3.
        freshStatusCount = freshStatusCount < RequiredFreshStatuses
            ? freshStatusCount + 1 : RequiredFreshStatuses;
    }
}
