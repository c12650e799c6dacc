// Stand-in for the instrument's test cell controller: temperature, sensor, tube and PID settings
// kept in memory, so that what a client sends shows up in what it reads back. The temperature
// reaches its target at once; a drop takes half a second.
using ClientsShared.TestCell.Grpc;
using ClientsShared.TestCell.Models.Status;
using Grpc.Core;

namespace TestCellController;

/// <summary>
/// Each reply carries a status that reports connected and succeeds when the error message is empty.
/// SetTemperature makes actual equal to target and stable at once, so SetTemperatureCalibration
/// stores the reference reading minus that value: a reference of 40.3 after setting 40 gives an
/// offset of about 0.3. The sensor, stability and tube setters keep the request whole, and their
/// getters echo its fields back; tube calibration starts with C at 1. Only PID 0 and 1 exist, and
/// other numbers are refused. StartDrop marks the operation started and, after the delay, counts
/// one drop and returns to idle, unless Abort has already set idle.
/// </summary>
public class TestCellControllerService : TestCell.TestCellBase
{
    private const int DropDelayMs = 500;

    private readonly Dictionary<uint, ParamsSetPidGains> pidGains = new() { [0] = new(), [1] = new() };
    private readonly StatusModel status = new()
    {
        Temperature = new TemperatureStatus { Actual = 25, Target = 25, IsStable = true },
    };

    private ParamsSetSensorDrive sensorDrive = new();
    private ParamsSetSensorGain sensorGain = new();
    private ParamsSetSensorTripPoint sensorTripPoint = new();
    private ParamsSetTemperatureStability stability = new();
    private double temperatureOffset;
    private ParamsSetTubeCalibration tubeCalibration = new() { C = 1 };

    public override Task<ResponseTestCellController> ConnectToEndpoint(ParamsConnectToEndpoint request, ServerCallContext context) =>
        Reply();

    public override Task<ResponseGetStatus> GetStatus(ParamsGetStatus request, ServerCallContext context)
    {
        var reply = this.status.ToGrpc();
        reply.Status = Answer();
        return Task.FromResult(reply);
    }

    public override Task<ResponseTestCellController> SetTemperature(ParamsSetTemperature request, ServerCallContext context)
    {
        this.status.Temperature = new TemperatureStatus { Actual = request.Temperature, Target = request.Temperature, IsStable = true };
        return Reply();
    }

    public override Task<ResponseTestCellController> SetTemperatureCalibration(ParamsSetTemperatureCalibration request, ServerCallContext context)
    {
        this.temperatureOffset = request.ReferenceThermometerTemp - this.status.Temperature.Actual;
        return Reply();
    }

    public override Task<ResponseGetTemperatureOffset> GetTemperatureOffset(ParamsGetTemperatureOffset request, ServerCallContext context) =>
        Task.FromResult(new ResponseGetTemperatureOffset { Status = Answer(), Offset = this.temperatureOffset });

    public override Task<ResponseTestCellController> SetTemperatureStability(ParamsSetTemperatureStability request, ServerCallContext context)
    {
        this.stability = request;
        return Reply();
    }

    public override Task<ResponseGetTemperatureStability> GetTemperatureStability(ParamsGetTemperatureStability request, ServerCallContext context) =>
        Task.FromResult(new ResponseGetTemperatureStability
        {
            Status = Answer(),
            Stability = this.stability.Stability,
            TemperatureBand = this.stability.TemperatureBand,
        });

    public override Task<ResponseTestCellController> SetTubeCalibration(ParamsSetTubeCalibration request, ServerCallContext context)
    {
        this.tubeCalibration = request;
        return Reply();
    }

    public override Task<ResponseGetTubeCalibration> GetTubeCalibration(ParamsGetTubeCalibration request, ServerCallContext context) =>
        Task.FromResult(new ResponseGetTubeCalibration { Status = Answer(), C = this.tubeCalibration.C, E = this.tubeCalibration.E });

    public override Task<ResponseTestCellController> SetSensorDrive(ParamsSetSensorDrive request, ServerCallContext context)
    {
        this.sensorDrive = request;
        return Reply();
    }

    public override Task<ResponseGetSensorDrive> GetSensorDrive(ParamsGetSensorDrive request, ServerCallContext context) =>
        Task.FromResult(new ResponseGetSensorDrive
        {
            Status = Answer(),
            BottomCurrent = this.sensorDrive.BottomCurrent,
            TopCurrent = this.sensorDrive.TopCurrent,
        });

    public override Task<ResponseTestCellController> SetSensorGain(ParamsSetSensorGain request, ServerCallContext context)
    {
        this.sensorGain = request;
        return Reply();
    }

    public override Task<ResponseGetSensorGain> GetSensorGain(ParamsGetSensorGain request, ServerCallContext context) =>
        Task.FromResult(new ResponseGetSensorGain
        {
            Status = Answer(),
            BottomResistance = this.sensorGain.BottomResistance,
            TopResistance = this.sensorGain.TopResistance,
        });

    public override Task<ResponseTestCellController> SetSensorTripPoint(ParamsSetSensorTripPoint request, ServerCallContext context)
    {
        this.sensorTripPoint = request;
        return Reply();
    }

    public override Task<ResponseGetSensorTripPoint> GetSensorTripPoint(ParamsGetSensorTripPoint request, ServerCallContext context) =>
        Task.FromResult(new ResponseGetSensorTripPoint
        {
            Status = Answer(),
            BottomCoveredVoltage = this.sensorTripPoint.BottomCoveredVoltage,
            BottomUncoveredVoltage = this.sensorTripPoint.BottomUncoveredVoltage,
            TopCoveredVoltage = this.sensorTripPoint.TopCoveredVoltage,
            TopUncoveredVoltage = this.sensorTripPoint.TopUncoveredVoltage,
        });

    public override Task<ResponseTestCellController> SetPidGains(ParamsSetPidGains request, ServerCallContext context)
    {
        if (!this.pidGains.ContainsKey(request.WhichPid))
        {
            return Reply($"Unknown PID {request.WhichPid}");
        }

        this.pidGains[request.WhichPid] = request;
        return Reply();
    }

    public override Task<ResponseGetPidGains> GetPidGains(ParamsGetPidGains request, ServerCallContext context)
    {
        if (!this.pidGains.TryGetValue(request.WhichPid, out var gains))
        {
            return Task.FromResult(new ResponseGetPidGains { Status = Answer($"Unknown PID {request.WhichPid}") });
        }

        return Task.FromResult(new ResponseGetPidGains { Status = Answer(), Kp = gains.Kp, Ki = gains.Ki, Kd = gains.Kd, Davg = gains.Davg });
    }

    public override Task<ResponseStartDrop> StartDrop(ParamsStartDrop request, ServerCallContext context)
    {
        this.status.CurrentOperation = TestState.Started;
        Task.Delay(DropDelayMs).ContinueWith(_ =>
        {
            if (this.status.CurrentOperation != TestState.Started)
            {
                return; // aborted
            }

            var test = this.status.Test;
            test.DropNumber++;
            this.status.Test = test;
            this.status.CurrentOperation = TestState.Idle;
        });
        return Task.FromResult(new ResponseStartDrop { Status = Answer() });
    }

    public override Task<ResponseTestCellController> Abort(ParamsAbort request, ServerCallContext context)
    {
        this.status.CurrentOperation = TestState.Idle;
        return Reply();
    }

    public override Task<ResponseGetVersion> GetVersion(ParamsGetVersion request, ServerCallContext context) =>
        Task.FromResult(new ResponseGetVersion { Status = Answer(), Version = "TestCellController-stand-in 1.0.0", ProductName = "Test cell controller stand-in" });

    public override Task<ResponseGetVersion> GetTestCellVersion(ParamsGetVersion request, ServerCallContext context) =>
        Task.FromResult(new ResponseGetVersion { Status = Answer(), Version = "firmware-stand-in 1.0.0", ProductName = "Test cell stand-in" });

    public override Task<ResponseTestCellController> SetOptionLogStatus(ParamsSetOptionLogStatus request, ServerCallContext context) =>
        Reply();

    private static ResponseTestCellController Answer(string errorMessage = "") =>
        new() { IsSuccess = errorMessage == "", ErrorMessage = errorMessage, IsConnected = true };

    private static Task<ResponseTestCellController> Reply(string errorMessage = "") => Task.FromResult(Answer(errorMessage));
}
