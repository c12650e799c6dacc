using Fennotor;
using ClientsShared.Models;
using System.Text;

namespace Clients.Motion.Axes;

/// <summary>
/// Base for one motion axis: holds its shared status object and polls it to wait for a move to
/// start, end or stop.
/// </summary>
public abstract class Axis
{
    protected Axis(string name,
        AxisStatus status,
        bool simulate)
    {
        Name = name;
        IsSimulation = simulate;
        Status = status;
        DirectionInfo = new AxisDirectionInfo();
    }

    /// <summary>
    /// Only WaitForMovementEnd and the PairedAxis overrides return anything but Success.
    /// </summary>
    public enum WaitForActionStatus
    {
        Success = 0,
        PairedAxisFailure = 1,
        LimitSwitchTriggered = 2,
        ExceededMaxEncoderOffset = 3
    }

    public AxisDirectionInfo DirectionInfo { get; set; }

    public bool IsEncoded { get; set; }

    public bool IsSimulation { get; }

    /// <summary>
    /// Allowed difference between the absolute commanded and encoder positions before a move counts
    /// as failed; used only when IsEncoded.
    /// </summary>
    public double MaxEncoderOffset { get; set; }

    public string Name { get; }

    public bool NeedsLowPower { get; protected set; }

    /// <summary>
    /// Sets the amount of time between polls for status during axis wait poll loop.
    /// This is static as it is intended that we tune only once for all axes.
    /// </summary>
    public static int WaitForFreshStatusTime { get; set; } = 50;

    /// <summary>
    /// Receives both movement-error and cancellation events; with no handler they are dropped.
    /// </summary>
    public Action<EventViewerModel>? OnWaitForCancelled { get; set; }

    /// <summary>
    /// Shared with whatever updates it, so the wait loops see new values without a reply from this
    /// class.
    /// </summary>
    public AxisStatus Status { get; }

    /// <summary>
    /// Log a movement error.
    /// </summary>
    public void CreateMovementErrorMessage(string message)
    {
        // DateTime, Title, Message, State, Source
        var eventMessage = new EventViewerModel()
        {
            DateTime = DateTime.Now,
            Title = "Movement Error",
            Message = message ?? "",
            State = EventState.Error,
            Source = "Motion",
        };
        OnWaitForCancelled?.Invoke(eventMessage);
    }

    public override string ToString() => Name;

    /// <summary>
    /// Waits for the axis to be "disabled".  This is effectively the end of the
    /// move if the axis is the "last" axis in a move.
    /// </summary>
    /// <param name="cancellationToken">The token to monitor for cancellation.</param>
    /// <returns>
    /// The <see cref="WaitForActionStatus"/> for this operation.
    /// </returns>
    public virtual WaitForActionStatus WaitForDisabled(
        CancellationToken cancellationToken = default)
    {
        var sb = new StringBuilder(
            $"Waiting for axis '{this}' to go disabled: ");
        sb.Append($"{nameof(cancellationToken.IsCancellationRequested)}="
            + $"{cancellationToken.IsCancellationRequested}");
        sb.Append($", {Status}");
        Log.Debug(sb.ToString());

        // action: What to do while the loop is waiting for move to end.
        Func<bool> action = () => !Status.IsEnabled;

        // message: message to be displayed if the operation is cancelled.
        var message = $"Waiting for axis '{this}' to go disabled";
        // Always returns Success, even when cancelled or simulated; callers cannot tell those
        // apart from a real disable.
        this.WaitForAction(action, cancellationToken, message);

        return WaitForActionStatus.Success;
    }

    /// <summary>
    /// Wait for the axis to go enabled/low-power.  This is effectively
    /// the beginning of the move.
    /// </summary>
    /// <param name="cancellationToken">The token to monitor for cancellation.</param>
    /// <returns>
    /// The <see cref="WaitForActionStatus"/> for this operation.
    /// </returns>
    public virtual WaitForActionStatus WaitForIsEnabled(
        CancellationToken cancellationToken = default)
    {
        var sb = new StringBuilder(
            $"Waiting for axis '{this}' to go enabled: ");
        sb.Append($"{nameof(cancellationToken.IsCancellationRequested)}="
            + $"{cancellationToken.IsCancellationRequested}");
        sb.Append($", {Status}");
        Log.Debug(sb.ToString());

        // action: What to do while the loop is waiting for low power.
        Func<bool> action = () => this.Status.IsEnabled;

        // message: message to be displayed if the operation is cancelled.
        var message = $"Waiting for axis '{this}' to go enabled.";
        this.WaitForAction(action, cancellationToken, message);

        return WaitForActionStatus.Success;
    }

    /// <summary>
    /// Waits for the axis to arrive/become in position.  This is effectively the
    /// end of the move.
    /// </summary>
    /// <param name="triggeredLimit">The name of the limit switch trigger (filled in when
    /// this function returns).</param>
    /// <param name="cancellationToken">The token to monitor for cancellation.</param>
    /// <returns>
    /// The <see cref="WaitForActionStatus"/> for this operation.
    /// </returns>
    public virtual WaitForActionStatus WaitForMovementEnd(
        out string triggeredLimit,
        CancellationToken cancellationToken = default)
    {
        triggeredLimit = "";

        var sb = new StringBuilder(
            $"Waiting for axis '{this}' movement to end: ");
        sb.Append($"{nameof(cancellationToken.IsCancellationRequested)}="
            + $"{cancellationToken.IsCancellationRequested}");
        sb.Append($", {Status}");
        Log.Debug(sb.ToString());

        // No cancel message is passed, so a cancelled wait here raises no cancellation event.
        Func<bool> action = () => Status.IsDone;
        this.WaitForAction(action, cancellationToken);

        // Determine if an error occurred
        if (cancellationToken.IsCancellationRequested)
        {
            // Determine if user activated an axis limit (pushed Stop button)
            foreach (AxisLimitSwitch limitSwitch in Status.LimitSwitches)
            {
                // Limit switches are checked only after a cancel; the first triggered one wins and
                // the rest are ignored.
                if (limitSwitch.GetIsTriggered())
                {
                    triggeredLimit = limitSwitch.LimitName;
                    Log.Debug(triggeredLimit + " Switch Triggered");
                    return WaitForActionStatus.LimitSwitchTriggered;
                }
            }
        }

        // Check if an encoded axis has exceeded its encoder error threshold,
        if (IsEncoded)
        {
            // Absolute values are compared, so a sign difference alone is no error: position 10.0
            // and encoder -10.0 give offset 0.
            var positionAbs = Math.Abs(Status.CurrentPosition);
            var encoderPositionAbs = Math.Abs(Status.EncoderPosition);

            if (Math.Abs(positionAbs - encoderPositionAbs) > MaxEncoderOffset)
            {
                Log.Error($"{Name} exceeded max encoder offset. Position: {Status.CurrentPosition}," +
                    $" EncoderPosition: {Status.EncoderPosition}");

                // The shown encoder value is rounded to a whole number while the position keeps
                // two decimals.
                CreateMovementErrorMessage(
                    $"{Name} exceeded max encoder offset. " +
                    $"Position: {Math.Round(Status.CurrentPosition, 2)}, " +
                    $"EncoderPosition: {Math.Round(Status.EncoderPosition)}");

                return WaitForActionStatus.ExceededMaxEncoderOffset;
            }
        }

        return WaitForActionStatus.Success;
    }

    /// <summary>
    /// Polls until action holds on a fresh status, the token is cancelled, or the axis is
    /// simulated; there is no timeout.
    /// </summary>
    protected void WaitForAction(
        Func<bool> action,
        CancellationToken cancellationToken = default,
        string message = "")
    {
        var elapsedTime = 0;
        // Resetting freshness first means action only sees statuses that arrived after this call,
        // never stale ones from before the move.
        Status.InitForFresh();

        bool isDone;
        do
        {
            // Sleeps before the first check, so even a simulated or cancelled wait takes at least
            // one WaitForFreshStatusTime.
            Thread.Sleep(WaitForFreshStatusTime);
            elapsedTime += WaitForFreshStatusTime;
            // Requires IsFresh, which takes three Update calls, so with a 50 ms tick the wait
            // lasts at least until three statuses have arrived.
            isDone = IsSimulation || cancellationToken.IsCancellationRequested
                || (Status.IsFresh && action());

            // Create viewer notification message if cancelled.
            if (cancellationToken.IsCancellationRequested && message != "")
            {
                var elapsedTimeMessage = $"{nameof(elapsedTime)}={elapsedTime}ms";
                // Raised at most once, since a cancelled token ends the loop on this same pass.
                this.CreateCancellationMessage(message, elapsedTimeMessage);
            }
        } while (!isDone);

        // Log the termination of the poll loop.
        var sb = new StringBuilder(
             $"Waiting for axis '{this}' has finished: ");
        sb.Append($"{nameof(elapsedTime)}={elapsedTime}ms");
        sb.Append($", {nameof(cancellationToken.IsCancellationRequested)}="
            + $"{cancellationToken.IsCancellationRequested}");
        sb.Append($", {Status}");
        Log.Debug(sb.ToString());
    }

    private void CreateCancellationMessage(string message, string elapsedTimeMessage)
    {
        // DateTime, Title, Message, State, Source
        var eventMessage = new EventViewerModel()
        {
            DateTime = DateTime.Now,
            Title = "Movement Cancelled",
            Message = "Cancelled: " + message + "\n" + elapsedTimeMessage,
            State = EventState.Error,
            Source = "Motion",
        };
        OnWaitForCancelled?.Invoke(eventMessage);
    }
}
