using System.Text;

namespace Clients.Motion.Axes;

/// <summary>
/// An axis whose waits also end when a second axis, given only as its status, goes disabled; that
/// is reported as a paired failure.
/// </summary>
public class PairedAxis : Axis
{
    private readonly AxisStatus pairedAxisStatus;

    public PairedAxis(string name, AxisStatus status, AxisStatus pairedAxisStatus, bool simulate)
        : base(name, status, simulate)
    {
        this.pairedAxisStatus = pairedAxisStatus;
    }

    /// <summary>
    /// Waits for the axis to be "disabled".  This is normally the end of the move
    /// if the axis is the "last" axis in a move.
    /// </summary>
    /// <param name="cancellationToken">The token to monitor for cancellation.</param>
    /// <returns>
    /// The <see cref="WaitForActionStatus"/> for this operation.
    /// </returns>
    public override WaitForActionStatus WaitForDisabled(
        CancellationToken cancellationToken)
    {
        var sb = new StringBuilder(
            $"Waiting for axis '{this}' to go disabled: ");
        sb.Append($"{nameof(cancellationToken.IsCancellationRequested)}="
            + $"{cancellationToken.IsCancellationRequested}");
        sb.Append($", {Status}");
        Fennotor.Log.Debug(sb.ToString());

        // action: What to do while the loop is waiting for move to end.
        Func<bool> action = () => !Status.IsEnabled || !pairedAxisStatus.IsEnabled;

        // message: message to be displayed if the operation is cancelled.
        var message = $"Waiting for axis '{this}' to go disabled";
        this.WaitForAction(action, cancellationToken, message);

        // Checked after the loop, so a cancelled or simulated wait still reports PairedAxisFailure
        // if the paired axis is off at that moment.
        if (!pairedAxisStatus.IsEnabled)
        {
            // Failed
            return WaitForActionStatus.PairedAxisFailure;
        }

        return WaitForActionStatus.Success;
    }

    /// <summary>
    /// Waits for the axis to arrive/become in position.  This is normally the end of the
    /// move if the axis is the "last" axis in a move.
    /// </summary>
    /// <param name="triggeredLimit">The name of the limit switch trigger (filled in when
    /// this function returns).</param>
    /// <param name="cancellationToken">The token to monitor for cancellation.</param>
    /// <returns>
    /// The <see cref="WaitForActionStatus"/> for this operation.
    /// </returns>
    public override WaitForActionStatus WaitForMovementEnd(
        out string triggeredLimit,
        CancellationToken cancellationToken)
    {
        triggeredLimit = "";

        var sb = new StringBuilder(
            $"Waiting for axis '{this}' movement to end: ");
        sb.Append($"{nameof(cancellationToken.IsCancellationRequested)}="
            + $"{cancellationToken.IsCancellationRequested}");
        sb.Append($", {Status}");
        Fennotor.Log.Debug(sb.ToString());

        // The paired axis going disabled ends the wait early instead of waiting for IsDone.
        Func<bool> action = () => Status.IsDone || !pairedAxisStatus.IsEnabled;
        this.WaitForAction(action, cancellationToken, $"Waiting for axis '{this}' movement to end");

        // Determine if an error occurred, either user cancelled or paired axis has failed.
        if (!pairedAxisStatus.IsEnabled)
        {
            // Unlike the cancel branch this reports every triggered switch, and triggeredLimit
            // ends up as the last one.
            foreach (AxisLimitSwitch limitSwitch in Status.LimitSwitches)
            {
                if (limitSwitch.GetIsTriggered())
                {
                    triggeredLimit = limitSwitch.LimitName;
                    Fennotor.Log.Debug("Paired Axis Failure: " + triggeredLimit + " Switch Triggered");
                    CreateMovementErrorMessage("Paired Axis Failure: " + triggeredLimit + " Switch Triggered");
                }
            }

            // Returned even when no switch is triggered, with triggeredLimit left empty.
            return WaitForActionStatus.PairedAxisFailure;
        }
        else if (cancellationToken.IsCancellationRequested)
        {
            // Determine if user activated an axis limit (pushed Stop button)
            foreach (AxisLimitSwitch limitSwitch in Status.LimitSwitches)
            {
                if (limitSwitch.GetIsTriggered())
                {
                    triggeredLimit = limitSwitch.LimitName;
                    Fennotor.Log.Debug(triggeredLimit + " Switch Triggered");
                    CreateMovementErrorMessage(triggeredLimit + " Switch Triggered");
                    return WaitForActionStatus.LimitSwitchTriggered;
                }
            }
        }

        return WaitForActionStatus.Success;
    }
}
