/*
 * Declares the motion controller commands. Every member reports success as a bool and returns any
 * values it reads through out parameters.
 */
using Clients.Motion.Axes;
using ClientsShared.Motion.Models;

namespace Clients.Motion;

public interface IMotionCommands
{
    bool ConnectionAttempt();

    bool EnableAxis(Axis axis);

    bool GetKMotionVersion(out string version);

    /// <summary>
    /// Fills a Status snapshot with per-axis statuses such as Gantry and Height, the same shape
    /// AxisContainer is built from.
    /// </summary>
    bool GetStatus(out Status status);

    bool GetVelocity(Axis axis, out double velocity);

    bool GetVersion(out string version);

    bool Jog(Axis axis, double speed);

    bool LogStatus(bool choice);

    /// <summary>
    /// MoveAbsolute takes a target position, while MoveRelative takes a distance.
    /// </summary>
    bool MoveAbsolute(Axis axis, double position);

    bool MoveAxisToLimit(Axis axis, DirectionMotor direction, double speed);

    bool MoveRelative(Axis axis, double distance);

    /// <summary>
    /// Takes the master first and the slave second. SetSlaveGain takes a single axis.
    /// </summary>
    bool PairAxes(Axis master, Axis slave);

    bool ResetBit(MotionBits bit);

    bool SendRawCommand(string command);

    bool SetAcceleration(Axis axis, double acceleration);

    bool SetAirknifeState(bool isOn);

    bool SetBit(MotionBits bit);

    bool SetBitType(MotionBits bit, DirectionBit directionBit);

    bool SetSlaveGain(Axis axis, double value);

    bool SetSoftLimitNeg(Axis axis, double value);

    bool SetSoftLimitPos(Axis axis, double value);

    bool SetSyringeLowPowerState(bool isOn);

    bool SetupLimitSwitch(Axis axis, string value);

    bool SetVelocity(Axis axis, double velocity);

    bool SetWasteState(bool isOn);

    bool StopImmediate(StopImmediateMode mode);

    bool TurnAirknifeOff();

    bool TurnAirknifeOn();

    bool TurnAllAxesPowerOff();

    bool TurnAllAxesPowerOn();

    /// <summary>
    /// Low-power control is per axis; Height and Volume are the axes that set NeedsLowPower.
    /// </summary>
    bool TurnAxisLowPowerOff(Axis axis);

    bool TurnAxisLowPowerOn(Axis axis);

    bool TurnLedBlueOff();

    bool TurnLedBlueOn();

    bool TurnLedGreenOff();

    bool TurnLedGreenOn();

    bool TurnLedRedOff();

    bool TurnLedRedOn();

    bool TurnWasteOff();

    bool TurnWasteOn();

    bool UpdateFirmware();

    bool ZeroAxis(Axis axis);
}
