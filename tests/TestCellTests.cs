/*
 * Checks TestCellClient against the simulator endpoint, with no server. Values set through Send
 * come back from the matching getters. Status.Update copies a model and raises the thermal-runaway
 * and error events. A cancelled wait is reported as a warning event.
 */
using Clients;
using Clients.TestCell;
using ClientsShared.Models;
using ClientsShared.TestCell.Models.Status;
using Fennotor;
using Xunit;

namespace Tests;

public class TestCellTests
{
    [Fact]
    public void SimulatorKeepsWhatIsSetAndRunsADrop()
    {
        var client = new TestCellClient(new Log(), new TestCellEndpointFactory().Create("simulator"), true);
        client.ConnectToController();
        var send = client.Send;

        Assert.True(client.IsConnectedToController);
        Assert.True(send.SetTemperature(40.5));
        Assert.True(send.SetTemperatureCalibration(41));
        Assert.True(send.SetPidGains(0, 0.5, 0.25, 0.125, 2));
        Assert.True(send.SetPidGains(1, 1.5, 2.5, 3.5, 4.5));
        // The simulator accepts PID indices 0 and 1 and refuses 7 for both set and get.
        Assert.False(send.SetPidGains(7, 1, 1, 1, 1));
        Assert.False(send.GetPidGains(7, out _));
        Assert.True(send.SetSensorDrive(11, 12));
        Assert.True(send.SetSensorGain(13, 14));
        Assert.True(send.SetSensorTripPoint(15, 16, 17, 18));
        Assert.True(send.SetTubeCalibration(0.003, 0.4));
        Assert.True(send.GetStatus(out var status));
        Assert.True(send.GetTemperatureOffset(out var offset));
        Assert.True(send.GetPidGains(0, out var pid0));
        Assert.True(send.GetPidGains(1, out var pid1));
        Assert.True(send.GetSensorDrive(out var drive));
        Assert.True(send.GetSensorGain(out var gain));
        Assert.True(send.GetSensorTripPoint(out var tripPoint));
        Assert.True(send.GetTubeConstants(out var tube));

        // The simulator reports the target as reached and stable at once, so Actual equals the
        // 40.5 just set.
        Assert.Equal((40.5, 40.5, true), (status.Temperature.Target, status.Temperature.Actual, status.Temperature.IsStable));
        // The offset is the calibration minus the set point: 41 - 40.5 = 0.5.
        Assert.Equal(0.5, offset);
        Assert.Equal((0.5, 0.25, 0.125, 2.0), (pid0.Kp, pid0.Ki, pid0.Kd, pid0.DAvg));
        Assert.Equal((1.5, 2.5, 3.5, 4.5), (pid1.Kp, pid1.Ki, pid1.Kd, pid1.DAvg));
        Assert.Equal((11, 12), (drive.BottomCurrent, drive.TopCurrent));
        Assert.Equal((13, 14), (gain.BottomResistance, gain.TopResistance));
        Assert.Equal((15, 16, 17, 18), (tripPoint.BottomCoveredVoltage, tripPoint.BottomUncoveredVoltage, tripPoint.TopCoveredVoltage, tripPoint.TopUncoveredVoltage));
        Assert.Equal((0.003, 0.4), (tube.C, tube.E));

        // StartDrop switches the simulator to Dropping at once, and it returns to Idle on its own;
        // SpinUntil re-reads the status on each try for up to 20 seconds.
        Assert.True(send.StartDrop());
        Assert.True(send.GetStatus(out status));
        Assert.Equal(TestState.Dropping, status.CurrentOperation);
        Assert.True(SpinWait.SpinUntil(() => send.GetStatus(out status) && status.CurrentOperation == TestState.Idle, 20000));
    }

    [Fact]
    public void StatusUpdateCopiesEveryField()
    {
        var client = new TestCellClient(new Log(), new TestCellEndpointFactory().Create("simulator"), true);
        var model = new StatusModel
        {
            CurrentOperation = TestState.Waiting,
            ErrorList = new Errors { TubeDacFailed = true },
            InitList = new Inits { HeatState = Heat.Done, RtdState = Rtd.CommFailed, TubeState = Tube.TopBleed },
            Pid = new PidInfo { WhichPID = 1, TermP = 0.5, TermOut = 3 },
            SensorBottom = new SensorStatus { IsCovered = true, Voltage = 5 },
            SensorTop = new SensorStatus { Voltage = 6 },
            SensorType = SensorType.Capacitive,
            Temperature = new TemperatureStatus { Actual = 39.9, Target = 40, HeaterCurrent = 0.2 },
            Test = new TestInfo { DropNumber = 4, LastViscosity = 12.5, TestStatus = TestState.Finished },
        };

        client.Status.Update(model);

        // Comparing ToString output covers every nested field in one assertion, and Update also
        // marks the status as fresh.
        Assert.Equal(model.ToString(), client.Status.ToString());
        Assert.True(client.Status.IsFresh);
    }

    [Fact]
    public void OverTemperatureEntersThermalRunawayAndErrors()
    {
        var client = new TestCellClient(new Log(), new TestCellEndpointFactory().Create("simulator"), true);
        var runaways = 0;
        var reasons = new List<string>();
        client.EnteredThermalRunaway += (sender, e) => runaways++;
        client.Errored += (sender, e) => reasons.Add(e.Reason);

        // HeatOverTemp in an updated status is enough to raise EnteredThermalRunaway once and
        // Errored with its reason, leaving the client errored.
        client.Status.Update(new StatusModel { ErrorList = new Errors { HeatOverTemp = true } });

        Assert.Equal(1, runaways);
        Assert.Equal(new[] { "Entered thermal runaway" }, reasons);
        Assert.True(client.IsErrored);
    }

    [Fact]
    public void CancelledWaitsRaiseCancellationEvents()
    {
        // The client is never connected, because the cancellation path needs no status.
        var client = new TestCellClient(new Log(), new TestCellEndpointFactory().Create("simulator"));
        var events = new List<EventViewerModel>();
        client.OnWaitForCancelled = events.Add;

        // An already-cancelled token makes the wait return at once instead of blocking, and the
        // client reports this through OnWaitForCancelled.
        client.WaitForIdle(new CancellationToken(true));

        // Exactly one event is raised, in the Warning state, with the wait's description after the
        // fixed prefix.
        Assert.Equal(EventState.Warning, Assert.Single(events).State);
        Assert.Equal("Cancelled waiting for action: Waiting for test cell to go idle", events[0].Message);
    }
}
