/*
 * Drives TestCellClient over the gRPC endpoint that the endpoint factory creates for "grpc",
 * against the TestCell server hosted by StandIns. Each test connects a new client but shares that
 * one server. Tests that replace AlterStatus restore the no-op in a finally block, so a failing
 * assertion cannot leak altered replies into later tests.
 */
using Clients.TestCell;
using ClientsShared.TestCell.Models.Status;
using Fennotor;
using Xunit;
using GrpcTestState = ClientsShared.TestCell.Grpc.ResponseGetStatus.Types.TestState;

namespace Tests;

[Collection(StandInsCollection.Name)]
public class TestCellGrpcTests
{
    private readonly StandIns standIns;

    public TestCellGrpcTests(StandIns standIns)
    {
        this.standIns = standIns;
    }

    [Fact]
    public void EveryCommandReachesTheController()
    {
        var client = Connect();
        var send = client.Send;

        Assert.True(client.IsConnectedToController);
        Assert.True(send.ConnectControllerToEndpoint());
        Assert.True(send.SetTemperature(60));
        Assert.True(send.SetTemperatureCalibration(60.25));
        Assert.True(send.SetTemperatureStability(0.02, 0.1));
        Assert.True(send.SetTubeCalibration(0.0035, 1.5));
        Assert.True(send.SetSensorDrive(21, 22));
        Assert.True(send.SetSensorGain(23, 24));
        Assert.True(send.SetSensorTripPoint(25, 26, 27, 28));
        // Only known PID indices are accepted: 1 succeeds and 7 is refused, for both set and get.
        Assert.True(send.SetPidGains(1, 3, 4, 5, 6));
        Assert.False(send.SetPidGains(7, 3, 4, 5, 6));
        Assert.True(send.GetTemperatureOffset(out var offset));
        Assert.True(send.GetTemperatureStability(out var stability, out var band));
        Assert.True(send.GetTubeConstants(out var tube));
        Assert.True(send.GetSensorDrive(out var drive));
        Assert.True(send.GetSensorGain(out var gain));
        Assert.True(send.GetSensorTripPoint(out var tripPoint));
        Assert.True(send.GetPidGains(1, out var pid));
        Assert.False(send.GetPidGains(7, out _));
        Assert.True(send.GetTestCellControllerVersion(out var version));
        Assert.True(send.GetTestCellFirmwareVersion(out var firmware));
        Assert.True(send.LogStatus(true));
        Assert.True(send.StartDrop());
        Assert.True(send.Abort());

        // 0.25 is the calibration 60.25 minus the set point 60, matching the simulator test, where
        // 41 minus 40.5 gives 0.5.
        Assert.Equal(0.25, offset);
        Assert.Equal((0.02, 0.1), (stability, band));
        Assert.Equal((0.0035, 1.5), (tube.C, tube.E));
        Assert.Equal((21, 22), (drive.BottomCurrent, drive.TopCurrent));
        Assert.Equal((23, 24), (gain.BottomResistance, gain.TopResistance));
        Assert.Equal((25, 26, 27, 28), (tripPoint.BottomCoveredVoltage, tripPoint.BottomUncoveredVoltage, tripPoint.TopCoveredVoltage, tripPoint.TopUncoveredVoltage));
        // The gains come back as doubles although integers were sent.
        Assert.Equal((1, 3.0, 4.0, 5.0, 6.0), (pid.WhichPID, pid.Kp, pid.Ki, pid.Kd, pid.DAvg));
        Assert.Equal("TestCellController-stand-in 1.0.0", version);
        Assert.Equal("firmware-stand-in 1.0.0", firmware);
    }

    [Fact]
    public void GetStatusConvertsTheReplyAndUpdateCopiesIt()
    {
        var client = Connect();

        Assert.True(client.Send.SetTemperature(37.5));
        // GetStatus only converts the reply; client.Status keeps its old values until Update
        // copies them in.
        Assert.True(client.Send.GetStatus(out var status));
        client.Status.Update(status);

        // The server reports the target as reached and stable right after setting it, so Actual
        // already equals 37.5.
        Assert.Equal((37.5, 37.5, true), (client.Status.Temperature.Target, client.Status.Temperature.Actual, client.Status.Temperature.IsStable));
        Assert.Equal(status.ToString(), client.Status.ToString());

        // An undefined TestState makes the converter return null, which GetStatus reports as
        // false.
        this.standIns.TestCell.AlterStatus = reply => reply.CurrentOperation = (GrpcTestState)42;
        try
        {
            Assert.False(client.Send.GetStatus(out _));
        }
        finally
        {
            this.standIns.TestCell.AlterStatus = reply => { };
        }
    }

    [Fact]
    public void ALostEndpointRaisesDisconnectedAndErrored()
    {
        var client = Connect();
        var reasons = new List<string>();
        var disconnects = 0;
        client.Errored += (sender, e) => reasons.Add(e.Reason);
        client.ControllerEndpointDisconnected += (sender, e) => disconnects++;

        Assert.True(client.Send.GetStatus(out _));
        // A reply saying the endpoint is not connected still counts as a successful call, yet the
        // client raises ControllerEndpointDisconnected once and Errored with its reason, and stays
        // errored.
        this.standIns.TestCell.AlterStatus = reply => reply.Status.IsConnected = false;
        try
        {
            Assert.True(client.Send.GetStatus(out _));
        }
        finally
        {
            this.standIns.TestCell.AlterStatus = reply => { };
        }

        Assert.Equal(1, disconnects);
        Assert.Equal(new[] { "Controller endpoint disconnected" }, reasons);
        Assert.True(client.IsErrored);
    }

    [Fact]
    public void WaitsEndOnFreshStatus()
    {
        var client = Connect();
        // The waits read client.Status and nothing else updates it here, so without this poller
        // they could never end.
        using var polling = new Polling(() =>
        {
            if (client.Send.GetStatus(out var status))
            {
                client.Status.Update(status);
            }
        });
        // Waiting for idle first keeps a drop still running from another test from changing the
        // count read next.
        client.WaitForIdle();
        var drops = client.Status.Test.DropNumber;

        Assert.True(client.Send.SetTemperature(45));
        client.WaitForStableTemp();
        Assert.Equal(45, client.Status.Temperature.Actual);
        Assert.True(client.Send.StartDrop());
        client.WaitForIdle();
        // The count is checked only after the sensors are uncovered again, when the drop has
        // finished and exactly one more is recorded.
        client.WaitForSensorsUncovered();
        Assert.Equal(drops + 1, client.Status.Test.DropNumber);
    }

    /// <summary>
    /// Each test gets a new connected client, so subscribed events and error state do not carry
    /// over.
    /// </summary>
    private static TestCellClient Connect()
    {
        var client = new TestCellClient(new Log(), new TestCellEndpointFactory().Create("grpc"));
        client.ConnectToController();
        return client;
    }
}
