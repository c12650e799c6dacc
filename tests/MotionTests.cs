/*
 * Checks motion client logic that needs no running controller, using the simulator endpoint or a
 * Status filled in by hand. It covers endpoint factories, axis lookup by channel, and how
 * Status.Update reads limit switches and counts freshness. It also covers how axis waits end on a
 * limit, an encoder offset or a disabled paired axis, along with process monitoring and command
 * retries. Where a wait needs status, a Polling callback pushes the same incoming object into
 * client.Status, so changing that object between waits changes what the next wait sees.
 */
using System.Diagnostics;
using Clients;
using Clients.Motion;
using Clients.Motion.Axes;
using ClientsShared.Models;
using ClientsShared.Motion.Models;
using Fennotor;
using Xunit;
using static Clients.Motion.Axes.Axis;

namespace Tests;

public class MotionTests
{
    [Fact]
    public void SimulatorConnectsAcceptsEveryCommandAndEndsWaits()
    {
        // With simulate set, every command returns true and all three waits end in Success, even
        // WaitForDisabled right after WaitForIsEnabled.
        var client = new MotionClient(new Log(), new MotionEndpointFactory().Create("simulator"), simulate: true);
        client.ConnectToController();
        var send = client.Send;
        var gantry = client.Axes.Gantry;

        Assert.True(client.IsConnectedToController);
        Assert.All(new Func<bool>[]
        {
            send.ConnectionAttempt, () => send.EnableAxis(gantry), () => send.GetKMotionVersion(out _),
            () => send.GetStatus(out _), () => send.GetVelocity(gantry, out _), () => send.GetVersion(out _),
            () => send.Jog(gantry, 1), () => send.LogStatus(true), () => send.MoveAbsolute(gantry, 1),
            () => send.MoveAxisToLimit(gantry, DirectionMotor.Negative, 1), () => send.MoveRelative(gantry, 1),
            () => send.PairAxes(client.Axes.Height, client.Axes.Volume), () => send.ResetBit(MotionBits.Waste),
            () => send.SendRawCommand(""), () => send.SetAcceleration(gantry, 1), () => send.SetAirknifeState(true),
            () => send.SetBit(MotionBits.Waste), () => send.SetBitType(MotionBits.Waste, DirectionBit.Output),
            () => send.SetSlaveGain(gantry, 1), () => send.SetSoftLimitNeg(gantry, 1), () => send.SetSoftLimitPos(gantry, 1),
            () => send.SetSyringeLowPowerState(true), () => send.SetupLimitSwitch(gantry, "on"), () => send.SetVelocity(gantry, 1),
            () => send.SetWasteState(true), () => send.StopImmediate(StopImmediateMode.StopMotion), send.TurnAirknifeOff,
            send.TurnAirknifeOn, send.TurnAllAxesPowerOff, send.TurnAllAxesPowerOn, () => send.TurnAxisLowPowerOff(gantry),
            () => send.TurnAxisLowPowerOn(gantry), send.TurnLedBlueOff, send.TurnLedBlueOn, send.TurnLedGreenOff,
            send.TurnLedGreenOn, send.TurnLedRedOff, send.TurnLedRedOn, send.TurnWasteOff, send.TurnWasteOn,
            send.UpdateFirmware, () => send.ZeroAxis(gantry),
        }, command => Assert.True(command()));
        Assert.Equal(WaitForActionStatus.Success, gantry.WaitForMovementEnd(out _));
        Assert.Equal(WaitForActionStatus.Success, gantry.WaitForIsEnabled());
        Assert.Equal(WaitForActionStatus.Success, gantry.WaitForDisabled());
    }

    [Fact]
    public void FactoriesRefuseAnUnknownEndpoint()
    {
        Assert.Throws<NotImplementedException>(() => new MotionEndpointFactory().Create("serial"));
        Assert.Throws<NotImplementedException>(() => new Clients.TestCell.TestCellEndpointFactory().Create("serial"));
    }

    [Fact]
    public void TryGetAxisFindsAChannelAndRefusesAnUnknownOne()
    {
        var axes = new AxisContainer(new Status());

        Assert.True(axes.TryGetAxis((int)AxisContainer.AxisChannel.Volume, out var volume));
        Assert.Same(axes.Volume, volume);
        Assert.False(axes.TryGetAxis(3, out _));
    }

    [Fact]
    public void StatusUpdateReadsLimitSwitchesByPolarityAndTrayPairingAndCountsFreshness()
    {
        var status = new Status();
        var incoming = new Status();
        incoming.IOBits[(int)MotionBits.Tray1LimitMax].IsEnabled = true;
        incoming.IOBits[(int)MotionBits.HeightLimit].IsEnabled = true;
        incoming.IOBits[(int)MotionBits.HeightLimit].Direction = DirectionBit.Output;
        incoming.Gantry.CurrentPosition = 7;

        // Only Tray1LimitMax and HeightLimit are set, so each expectation below follows from those
        // two bits and the switches' polarity. The triggered Tray1 switch is expected to be named
        // "Tray 1 min limit" although the set bit is Tray1LimitMax. After two updates the status
        // as a whole is fresh but the gantry axis is not; a third update makes the axis fresh too.
        status.Update(incoming);
        status.Update(incoming);

        // The gantry switch is normally on, so its clear bit means triggered.
        Assert.True(status.Gantry.LimitSwitches.Single().GetIsTriggered());
        Assert.Equal("Tray 1 min limit", status.Tray1.LimitSwitches.Single(limit => limit.GetIsTriggered()).LimitName);
        Assert.Equal(new[] { true, false }, status.Height.LimitSwitches.Select(limit => limit.GetIsTriggered()));
        Assert.Equal(new[] { false, true }, status.Volume.LimitSwitches.Select(limit => limit.GetIsTriggered()));
        Assert.Equal(7, status.Gantry.CurrentPosition);
        Assert.True(status.IOBits[(int)MotionBits.HeightLimit].IsEnabled);
        Assert.Equal(DirectionBit.Output, status.IOBits[(int)MotionBits.HeightLimit].Direction);
        Assert.True(status.IsFresh);
        Assert.False(status.Gantry.IsFresh);
        status.Update(incoming);
        Assert.True(status.Gantry.IsFresh);
    }

    [Fact]
    public void CancelledWaitsReportATriggeredLimitAndRaiseCancellationEvents()
    {
        var client = new MotionClient(new Log(), new MotionEndpointFactory().Create("simulator"));
        var events = new List<EventViewerModel>();
        client.Axes.Gantry.OnWaitForCancelled = events.Add;
        client.Status.Update(new Status());
        // Even with a token that is already cancelled, the movement wait reports the gantry limit,
        // which an all-clear Status shows as triggered, and raises no event. WaitForIsEnabled with
        // the same token raises exactly one "Movement Cancelled" event.
        var cancelled = new CancellationToken(true);

        Assert.Equal(WaitForActionStatus.LimitSwitchTriggered, client.Axes.Gantry.WaitForMovementEnd(out var limit, cancelled));
        Assert.Equal("Gantry limit", limit);
        Assert.Empty(events);
        client.Axes.Gantry.WaitForIsEnabled(cancelled);
        Assert.Equal("Movement Cancelled", Assert.Single(events).Title);
    }

    [Fact]
    public void GantryMovementEndFailsBeyondTheMaxEncoderOffset()
    {
        var client = new MotionClient(new Log(), new MotionEndpointFactory().Create("simulator"));
        var events = new List<EventViewerModel>();
        var gantry = client.Axes.Gantry;
        gantry.OnWaitForCancelled = events.Add;
        // With MaxEncoderOffset 0.5, the first wait sees 10 - 9.75 = 0.25 and succeeds. Lowering
        // EncoderPosition to 9 gives 1.0, beyond the limit, so the second wait ends in
        // ExceededMaxEncoderOffset and raises a single "Movement Error" event.
        gantry.MaxEncoderOffset = 0.5;
        var incoming = new Status();
        incoming.Gantry.IsDone = true;
        incoming.Gantry.CurrentPosition = 10;
        incoming.Gantry.EncoderPosition = 9.75;
        using var polling = new Polling(() => client.Status.Update(incoming));

        Assert.Equal(WaitForActionStatus.Success, gantry.WaitForMovementEnd(out _));
        incoming.Gantry.EncoderPosition = 9;
        Assert.Equal(WaitForActionStatus.ExceededMaxEncoderOffset, gantry.WaitForMovementEnd(out _));
        Assert.Equal("Movement Error", Assert.Single(events).Title);
    }

    [Fact]
    public void VolumeWaitFailsWhenItsPairedHeightAxisIsDisabled()
    {
        var client = new MotionClient(new Log(), new MotionEndpointFactory().Create("simulator"));
        var events = new List<EventViewerModel>();
        client.Axes.Volume.OnWaitForCancelled = events.Add;
        // Volume is enabled with its limit bit set while Height, its paired axis, stays disabled.
        // The movement wait is expected to name the volume limit, raise exactly one event and end
        // in PairedAxisFailure, and WaitForDisabled ends the same way.
        var incoming = new Status();
        incoming.Volume.IsEnabled = true;
        incoming.IOBits[(int)MotionBits.VolumeLimit].IsEnabled = true;
        using var polling = new Polling(() => client.Status.Update(incoming));

        Assert.Equal(WaitForActionStatus.PairedAxisFailure, client.Axes.Volume.WaitForMovementEnd(out var limit, default));
        Assert.Equal("Volume limit", limit);
        Assert.Equal("Paired Axis Failure: Volume limit Switch Triggered", Assert.Single(events).Message);
        Assert.Equal(WaitForActionStatus.PairedAxisFailure, client.Axes.Volume.WaitForDisabled(default));
    }

    [Fact]
    public void MonitorControllerRaisesErroredWhenTheProcessExits()
    {
        var client = new MotionClient(new Log(), new MotionEndpointFactory().Create("simulator"), simulate: true);
        client.ConnectToController();
        var reasons = new List<string>();
        var died = new ManualResetEventSlim();
        client.Errored += (sender, e) => reasons.Add(e.Reason);
        client.ControllerProcessDied += (sender, e) => died.Set();

        // The watched process exits after about 0.1 s, so this test needs a sleep command on the
        // PATH. The 5000 ms wait bounds the test if ControllerProcessDied is never raised.
        client.MonitorController(Process.Start("sleep", "0.1"));

        Assert.True(died.Wait(5000));
        Assert.Equal(new[] { "Controller process has died" }, reasons);
        Assert.True(client.IsErrored);
        Assert.False(client.IsConnectedToController);
    }

    [Fact]
    public void ExecuteCommandCountsNullAsFailureAndSucceedsOnARetry()
    {
        var adapter = new CountingAdapter();
        var client = new MotionClient(new Log(), adapter);
        var tries = 0;

        // Attempts 1 and 2 throw and attempt 3 returns "done", so Run succeeds after three calls
        // and the client stays clear. A null result then counts as failure and is tried three more
        // times, giving 6 calls and an errored client.
        Assert.Equal("done", adapter.Run(() => ++tries < 3 ? throw new InvalidOperationException() : "done"));
        Assert.False(client.IsErrored);
        Assert.Null(adapter.Run(() => null));
        Assert.Equal(6, adapter.Calls);
        Assert.True(client.IsErrored);
    }

    private class CountingAdapter : CommandExecutorEndpointAdapterBase
    {
        public int Calls;

        /// <summary>
        /// Every attempt ExecuteCommand makes goes through this wrapper, so Calls counts attempts,
        /// not Run calls.
        /// </summary>
        public object Run(Func<object> command) => this.ExecuteCommand(() => { this.Calls++; return command(); }, "Counted");
    }
}
