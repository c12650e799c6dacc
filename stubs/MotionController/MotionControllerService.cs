// Stand-in for the instrument's motion controller: five axes and 64 I/O bits kept in memory, so
// that what a client sends shows up in what it reads back. Moves finish at once.
using ClientsShared.Motion.Grpc;
using ClientsShared.Motion.Models;
using ClientsShared.Motion.Models.Status;
using Grpc.Core;
using StopImmediateMode = ClientsShared.Motion.Models.StopImmediateMode;

namespace MotionController;

/// <summary>
/// Every axis request goes through OnAxis, which answers "Unknown axis" for a number outside the
/// five keys and otherwise applies its change to the shared AxisStatus and replies with success.
/// Acceleration, soft limits, slave gain, limit switch and pairing only check the axes and keep
/// nothing; velocity is the one setting read back, and it is zero until set. Bit, LED, airknife,
/// waste and power requests set or clear one bit of a 64-bit word and reject bits outside 0 to 63.
/// GetStatus splits both words into lower and upper 32-bit halves, so bit 35 shows as bit 3 of the
/// upper half.
/// </summary>
public class MotionControllerService : Motion.MotionBase
{
    // Keyed by the numbers the clients send: gantry 6, tray1 2, tray2 1, height 5, volume 4.
    private readonly Dictionary<int, AxisStatus> axes = new()
    {
        [6] = new() { IsDone = true },
        [2] = new() { IsDone = true },
        [1] = new() { IsDone = true },
        [5] = new() { IsDone = true },
        [4] = new() { IsDone = true },
    };

    private readonly Dictionary<int, double> velocities = new();
    private ulong bitDirections;
    private ulong bitStates;
    private StopImmediateMode stopImmediateState;

    public override Task<ResponseMotion> EnableAxis(ParamsEnableAxis request, ServerCallContext context) =>
        this.OnAxis(request.Axis, axis => axis.IsEnabled = true);

    public override Task<ResponseMotion> MoveAbsolute(ParamsMoveAbsolute request, ServerCallContext context) =>
        this.OnAxis(request.Axis, axis => MoveTo(axis, request.Position));

    public override Task<ResponseMotion> MoveRelative(ParamsMoveRelative request, ServerCallContext context) =>
        this.OnAxis(request.Axis, axis => MoveTo(axis, axis.CurrentPosition + request.Distance));

    public override Task<ResponseMotion> Jog(ParamsJog request, ServerCallContext context) =>
        this.OnAxis(request.Axis, axis => MoveTo(axis, axis.CurrentPosition + request.Speed));

    public override Task<ResponseMotion> ZeroAxis(ParamsZeroAxis request, ServerCallContext context) =>
        this.OnAxis(request.Axis, axis => MoveTo(axis, 0));

    public override Task<ResponseMotion> SetVelocity(ParamsSetVelocity request, ServerCallContext context) =>
        this.OnAxis(request.Axis, axis => this.velocities[request.Axis] = request.Velocity);

    public override async Task<ResponseGetVelocity> GetVelocity(ParamsGetVelocity request, ServerCallContext context) =>
        new ResponseGetVelocity
        {
            Response = await this.OnAxis(request.Axis, axis => { }),
            Velocity = this.velocities.GetValueOrDefault(request.Axis),
        };

    public override Task<ResponseMotion> SetAcceleration(ParamsSetAcceleration request, ServerCallContext context) =>
        this.OnAxis(request.Axis, axis => { });

    public override Task<ResponseMotion> SetSoftLimitNeg(ParamsSetSoftLimitNeg request, ServerCallContext context) =>
        this.OnAxis(request.Axis, axis => { });

    public override Task<ResponseMotion> SetSoftLimitPos(ParamsSetSoftLimitPos request, ServerCallContext context) =>
        this.OnAxis(request.Axis, axis => { });

    public override Task<ResponseMotion> SetSlaveGain(ParamsSetSlaveGain request, ServerCallContext context) =>
        this.OnAxis(request.Axis, axis => { });

    public override Task<ResponseMotion> LimitSwitch(ParamsLimitSwitch request, ServerCallContext context) =>
        this.OnAxis(request.Axis, axis => { });

    public override Task<ResponseMotion> PairAxes(ParamsPairAxes request, ServerCallContext context) =>
        this.axes.ContainsKey(request.Master)
            ? this.OnAxis(request.Slave, axis => { })
            : Reply($"Unknown axis {request.Master}");

    public override Task<ResponseMotion> SetBit(ParamsSetBit request, ServerCallContext context) =>
        Write(ref this.bitStates, request.Bit, true);

    public override Task<ResponseMotion> ResetBit(ParamsResetBit request, ServerCallContext context) =>
        Write(ref this.bitStates, request.Bit, false);

    public override Task<ResponseMotion> SetBitType(ParamsSetBitType request, ServerCallContext context) =>
        Write(ref this.bitDirections, request.Bit, request.Direction == ParamsSetBitType.Types.Direction.Output);

    public override Task<ResponseMotion> SetLedRedState(ParamsSetBitState request, ServerCallContext context) =>
        Write(ref this.bitStates, (int)MotionBits.RedLed, request.IsOn);

    public override Task<ResponseMotion> SetLedGreenState(ParamsSetBitState request, ServerCallContext context) =>
        Write(ref this.bitStates, (int)MotionBits.GreenLed, request.IsOn);

    public override Task<ResponseMotion> SetLedBlueState(ParamsSetBitState request, ServerCallContext context) =>
        Write(ref this.bitStates, (int)MotionBits.BlueLed, request.IsOn);

    public override Task<ResponseMotion> SetAirknifeState(ParamsSetBitState request, ServerCallContext context) =>
        Write(ref this.bitStates, (int)MotionBits.Airknife, request.IsOn);

    public override Task<ResponseMotion> SetWasteState(ParamsSetBitState request, ServerCallContext context) =>
        Write(ref this.bitStates, (int)MotionBits.Waste, request.IsOn);

    public override Task<ResponseMotion> SetSyringeLowPowerState(ParamsSetBitState request, ServerCallContext context) =>
        Write(ref this.bitStates, (int)MotionBits.SyringeLowPower, request.IsOn);

    public override Task<ResponseMotion> SetAllAxesPowerOn(ParamsSetBitState request, ServerCallContext context) =>
        Write(ref this.bitStates, (int)MotionBits.AllAxesPowerOn, request.IsOn);

    public override Task<ResponseMotion> SetAllAxesPowerOff(ParamsSetBitState request, ServerCallContext context) =>
        Write(ref this.bitStates, (int)MotionBits.AllAxesPowerOff, request.IsOn);

    public override Task<ResponseMotion> StopImmediate(ParamsStopImmediate request, ServerCallContext context)
    {
        this.stopImmediateState = request.Mode.FromGrpc();
        return Reply();
    }

    public override Task<ResponseGetStatus> GetStatus(ParamsGetStatus request, ServerCallContext context)
    {
        var status = new StatusModel
        {
            BitStatesLower = (int)this.bitStates,
            BitStatesUpper = (int)(this.bitStates >> 32),
            BitDirectionsLower = (int)this.bitDirections,
            BitDirectionsUpper = (int)(this.bitDirections >> 32),
            Gantry = this.axes[6],
            Tray1 = this.axes[2],
            Tray2 = this.axes[1],
            Height = this.axes[5],
            Volume = this.axes[4],
            StopImmediateState = this.stopImmediateState,
        };
        var reply = status.ToGrpc();
        reply.Response = new ResponseMotion { IsSuccess = true };
        return Task.FromResult(reply);
    }

    public override Task<ResponseGetVersion> GetVersion(ParamsGetVersion request, ServerCallContext context) =>
        Task.FromResult(new ResponseGetVersion { Response = new ResponseMotion { IsSuccess = true }, Version = "MotionController-stand-in 1.0.0" });

    public override Task<ResponseGetVersion> GetKMotionVersion(ParamsGetVersion request, ServerCallContext context) =>
        Task.FromResult(new ResponseGetVersion { Response = new ResponseMotion { IsSuccess = true }, Version = "KMotion 5.3.6 stand-in" });

    public override Task<ResponseMotion> SendRawCommand(ParamsSendRawCommand request, ServerCallContext context) => Reply();

    public override Task<ResponseMotion> SetOptionLogStatus(ParamsSetOptionLogStatus request, ServerCallContext context) => Reply();

    public override Task<ResponseMotion> UpdateFirmware(ParamsUpdateFirmware request, ServerCallContext context) => Reply();

    private static void MoveTo(AxisStatus axis, double position)
    {
        axis.CurrentPosition = position;
        axis.EncoderPosition = position;
        axis.IsDone = true;
    }

    private static Task<ResponseMotion> Reply(string errorMessage = "") =>
        Task.FromResult(new ResponseMotion { IsSuccess = errorMessage == "", ErrorMessage = errorMessage });

    private static Task<ResponseMotion> Write(ref ulong bits, int bit, bool isOn)
    {
        if (bit < 0 || bit >= 64)
        {
            return Reply($"Unknown bit {bit}");
        }

        bits = isOn ? bits | (1UL << bit) : bits & ~(1UL << bit);
        return Reply();
    }

    private Task<ResponseMotion> OnAxis(int number, Action<AxisStatus> action)
    {
        if (!this.axes.TryGetValue(number, out var axis))
        {
            return Reply($"Unknown axis {number}");
        }

        action(axis);
        return Reply();
    }
}
