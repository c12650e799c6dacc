using Clients.Motion;
using ClientsShared.Motion.Models;
using Fennotor;
using Xunit;
using static Clients.Motion.Axes.Axis;

namespace Tests;

[Collection(StandInsCollection.Name)]
public class MotionGrpcTests
{
    private readonly StandIns standIns;

    public MotionGrpcTests(StandIns standIns)
    {
        this.standIns = standIns;
    }

    [Fact]
    public void ConnectMarksTheClientConnectedAndClearsTheErrorState()
    {
        // IsErrored starts true so the test shows that connecting also clears a leftover error.
        // The endpoint is named "GRPC" here and "grpc" in Connect, and both spellings are expected
        // to work.
        var client = new MotionClient(new Log(), new MotionEndpointFactory().Create("GRPC")) { IsErrored = true };

        client.ConnectToController();

        Assert.True(client.IsConnectedToController);
        Assert.False(client.IsErrored);
    }

    [Fact]
    public void AxisCommandsReachTheControllerWithTheirChannelAndValues()
    {
        var client = Connect();
        var send = client.Send;
        var axes = client.Axes;

        Assert.True(send.ZeroAxis(axes.Tray1));
        Assert.True(send.EnableAxis(axes.Gantry));
        Assert.True(send.MoveAbsolute(axes.Gantry, 12.5));
        Assert.True(send.MoveRelative(axes.Tray1, -3));
        Assert.True(send.MoveRelative(axes.Tray1, -1.5));
        Assert.True(send.MoveAbsolute(axes.Tray2, 2));
        Assert.True(send.Jog(axes.Tray2, 0.5));
        Assert.True(send.MoveAbsolute(axes.Height, 1));
        Assert.True(send.MoveAxisToLimit(axes.Height, DirectionMotor.Negative, 4));
        Assert.True(send.MoveAbsolute(axes.Volume, 8));
        Assert.True(send.SetVelocity(axes.Volume, 33));
        Assert.True(send.GetVelocity(axes.Volume, out var velocity));
        Assert.True(send.GetStatus(out var status));
        Assert.Equal(33, velocity);
        Assert.Equal(new[] { 12.5, -4.5, 2.5, -3, 8 },
            new[] { status.Gantry, status.Tray1, status.Tray2, status.Height, status.Volume }.Select(axis => axis.CurrentPosition));
        Assert.True(status.Gantry.IsEnabled);
        Assert.Equal(12.5, status.Gantry.EncoderPosition);
        Assert.All(new Func<bool>[]
        {
            () => send.SetAcceleration(axes.Gantry, 2), () => send.SetSoftLimitNeg(axes.Tray1, -90),
            () => send.SetSoftLimitPos(axes.Tray1, 90), () => send.SetSlaveGain(axes.Volume, 1.5),
            () => send.PairAxes(axes.Height, axes.Volume), () => send.SetupLimitSwitch(axes.Height, "on"),
            () => send.StopImmediate(StopImmediateMode.ClearFeedHold),
        }, command => Assert.True(command()));

        // The stand-in answers IsSuccess false for a bit outside its 64.
        Assert.False(send.SetBit((MotionBits)64));
        // A command the controller answers with IsSuccess false returns false but leaves the
        // client out of its error state, unlike the failed transport in the outage test.
        Assert.False(client.IsErrored);
    }

    [Fact]
    public void InputOutputCommandsSetTheirBits()
    {
        var client = Connect();
        var send = client.Send;
        var bits = new[]
        {
            MotionBits.Unused0, MotionBits.Unused40, MotionBits.RedLed, MotionBits.GreenLed, MotionBits.BlueLed,
            MotionBits.Airknife, MotionBits.Waste, MotionBits.SyringeLowPower, MotionBits.AllAxesPowerOn, MotionBits.AllAxesPowerOff,
        };

        Assert.All(new Func<bool>[]
        {
            () => send.SetBit(MotionBits.Unused0), () => send.SetBit(MotionBits.Unused40), send.TurnLedRedOn,
            send.TurnLedGreenOn, send.TurnLedBlueOn, send.TurnAirknifeOn, send.TurnWasteOn,
            () => send.TurnAxisLowPowerOn(client.Axes.Volume), send.TurnAllAxesPowerOn, send.TurnAllAxesPowerOff,
        }, command => Assert.True(command()));
        Assert.True(send.GetStatus(out var on));
        Assert.All(new Func<bool>[]
        {
            () => send.ResetBit(MotionBits.Unused0), () => send.ResetBit(MotionBits.Unused40), send.TurnLedRedOff,
            send.TurnLedGreenOff, send.TurnLedBlueOff, send.TurnAirknifeOff, send.TurnWasteOff,
            () => send.TurnAxisLowPowerOff(client.Axes.Height), () => send.TurnAxisLowPowerOff(client.Axes.Gantry),
        }, command => Assert.True(command()));
        Assert.True(send.GetStatus(out var off));

        Assert.All(bits, bit => Assert.True(on.IOBits[(int)bit].IsEnabled, bit.ToString()));
        // bits[..^2] drops AllAxesPowerOn and AllAxesPowerOff, which the off pass never switches
        // off. TurnAllAxesPowerOff sets its own bit rather than clearing the power-on one, since
        // both are expected on in the first status.
        Assert.All(bits[..^2], bit => Assert.False(off.IOBits[(int)bit].IsEnabled, bit.ToString()));
    }

    [Fact]
    public void GetStatusGivesFiveAxesSixtyFourBitsAndTheStopState()
    {
        var client = Connect();
        var send = client.Send;

        Assert.True(send.SetBitType(MotionBits.Unused44, DirectionBit.Output));
        Assert.True(send.ResetBit(MotionBits.Unused12));
        Assert.True(send.SetBit(MotionBits.Unused44));
        Assert.True(send.StopImmediate(StopImmediateMode.ResumeMotion));
        Assert.True(send.GetStatus(out var status));

        Assert.Equal(64, status.IOBits.Count);
        Assert.True(status.IOBits[44].IsEnabled);
        Assert.Equal(DirectionBit.Output, status.IOBits[44].Direction);
        Assert.False(status.IOBits[12].IsEnabled);
        Assert.Equal(DirectionBit.Input, status.IOBits[12].Direction);
        Assert.Equal(StopImmediateMode.ResumeMotion, status.StopImmediateState);
        Assert.All(new[] { status.Gantry, status.Tray1, status.Tray2, status.Height, status.Volume }, Assert.NotNull);
    }

    [Fact]
    public void AxisWaitsEndOnFreshStatus()
    {
        var client = Connect();
        // The callback copies each status read from the controller into client.Status, which is
        // what the axis waits below read.
        using var polling = new Polling(() =>
        {
            if (client.Send.GetStatus(out var status))
            {
                client.Status.Update(status);
            }
        });

        Assert.True(client.Send.EnableAxis(client.Axes.Height));
        Assert.Equal(WaitForActionStatus.Success, client.Axes.Height.WaitForIsEnabled());
        Assert.True(client.Send.MoveAbsolute(client.Axes.Gantry, 42));
        Assert.Equal(WaitForActionStatus.Success, client.Axes.Gantry.WaitForMovementEnd(out var limit));
        Assert.Equal("", limit);
        Assert.Equal(42, client.Status.Gantry.CurrentPosition);
    }

    [Fact]
    public void VersionsFirmwareAndRawCommands()
    {
        var send = Connect().Send;

        Assert.True(send.GetVersion(out var version));
        Assert.Equal("MotionController-stand-in 1.0.0", version);
        Assert.True(send.GetKMotionVersion(out var kMotionVersion));
        Assert.Equal("5.3.6", kMotionVersion);
        Assert.True(send.UpdateFirmware());
        Assert.True(send.SendRawCommand("Move0=100"));
        Assert.True(send.LogStatus(true));

        // Changing the fixture's KMotionVersion changes the controller's reply, and for this reply
        // the client must return false with "Error". The finally restores null even when an
        // assertion fails, so later tests in the collection are not affected.
        this.standIns.Motion.KMotionVersion = "KMotion build5";
        try
        {
            Assert.False(send.GetKMotionVersion(out kMotionVersion));
            Assert.Equal("Error", kMotionVersion);
        }
        finally
        {
            this.standIns.Motion.KMotionVersion = null;
        }
    }

    [Fact]
    public void AFailingCommandIsTriedThreeTimesThenEveryCommandIsRefusedUntilCleared()
    {
        var client = Connect();
        var reasons = new List<string>();
        client.Errored += (sender, e) => reasons.Add(e.Reason);
        var calls = this.standIns.Outage.Calls;

        // Outage.Calls keeps counting across the shared fixture, hence the baseline taken above.
        // The finally sets IsDown back to false before any count is checked, so a failed assertion
        // cannot leave it set for later tests.
        this.standIns.Outage.IsDown = true;
        try
        {
            Assert.False(client.Send.TurnLedRedOn());
        }
        finally
        {
            this.standIns.Outage.IsDown = false;
        }

        // One failing command is tried three times and raises Errored once. After that the client
        // refuses commands without sending them, so the count stays at 3 although the outage is
        // over, until ClearErrorState lets the next one through.
        Assert.Equal(3, this.standIns.Outage.Calls - calls);
        Assert.Equal(new[] { "Communication with controller error" }, reasons);
        Assert.False(client.Send.TurnLedRedOn());
        Assert.Equal(3, this.standIns.Outage.Calls - calls);
        client.ClearErrorState();
        Assert.True(client.Send.TurnLedRedOn());
    }

    private static MotionClient Connect()
    {
        var client = new MotionClient(new Log(), new MotionEndpointFactory().Create("grpc"));
        client.ConnectToController();
        return client;
    }
}
