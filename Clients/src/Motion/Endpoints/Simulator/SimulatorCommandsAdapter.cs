/*
 * Implements IMotionCommands so that every command reports success and does nothing else, which
 * lets callers that check the boolean result carry on as if a controller had accepted each
 * request. Queries that return values through out parameters fill them with neutral values: empty
 * version strings, zero velocity and a freshly built Status. No state is kept between calls, so
 * calls may come in any order and repeating a call gives the same result.
 */
using Clients;
using Clients.Motion;
using Clients.Motion.Axes;
using ClientsShared.Motion.Models;

namespace Clients.Motion.Endpoints.Simulator
{
    /// <summary>
    /// No member reads its arguments, so any axis, bit, mode or command string, including null or
    /// out-of-range values, is accepted and answered with true.
    /// </summary>
    class SimulatorCommandsAdapter : CommandExecutorEndpointAdapterBase, IMotionCommands
    {
        public bool ConnectionAttempt()
        {
            return true;
        }

        public bool EnableAxis(Axis axis)
        {
            return true;
        }

        public bool GetKMotionVersion(out string version)
        {
            version = "";
            return true;
        }

        /// <summary>
        /// A new Status is built on each call rather than shared. Its constructor fills the full IO
        /// bit list and the five axes with their limit switches, so callers can index it like a
        /// real snapshot, and passing it to Status.Update copies default values and marks the
        /// target fresh.
        /// </summary>
        public bool GetStatus(out Status status)
        {
            status = new Status();
            return true;
        }

        /// <summary>
        /// Always zero for every axis, even after SetVelocity or Jog, because nothing those calls
        /// receive is recorded.
        /// </summary>
        public bool GetVelocity(Axis axis, out double velocity)
        {
            velocity = 0;
            return true;
        }

        public bool GetVersion(out string version)
        {
            version = "";
            return true;
        }

        public bool Jog(Axis axis, double speed)
        {
            return true;
        }

        public bool LogStatus(bool choice)
        {
            return true;
        }

        /// <summary>
        /// Returns at once with no position change, so a following GetStatus reports default axis
        /// values rather than the requested position.
        /// </summary>
        public bool MoveAbsolute(Axis axis, double position)
        {
            return true;
        }

        public bool MoveAxisToLimit(Axis axis, DirectionMotor direction, double speed)
        {
            return true;
        }

        public bool MoveRelative(Axis axis, double distance)
        {
            return true;
        }

        public bool PairAxes(Axis master, Axis slave)
        {
            return true;
        }

        public bool ResetBit(MotionBits bit)
        {
            return true;
        }

        public bool SendRawCommand(string command)
        {
            return true;
        }

        public bool SetAcceleration(Axis axis, double acceleration)
        {
            return true;
        }

        public bool SetAirknifeState(bool isOn)
        {
            return true;
        }

        public bool SetBit(MotionBits bit)
        {
            return true;
        }

        public bool SetBitType(MotionBits bit, DirectionBit directionBit)
        {
            return true;
        }

        public bool SetSlaveGain(Axis axis, double value)
        {
            return true;
        }

        public bool SetSoftLimitNeg(Axis axis, double value)
        {
            return true;
        }

        public bool SetSoftLimitPos(Axis axis, double value)
        {
            return true;
        }

        public bool SetSyringeLowPowerState(bool isOn)
        {
            return true;
        }

        public bool SetupLimitSwitch(Axis axis, string value)
        {
            return true;
        }

        public bool SetVelocity(Axis axis, double velocity)
        {
            return true;
        }

        public bool SetWasteState(bool isOn)
        {
            return true;
        }

        /// <summary>
        /// The mode is ignored, so a later GetStatus yields a Status whose StopImmediateState is
        /// the enum default, not the mode passed here.
        /// </summary>
        public bool StopImmediate(StopImmediateMode mode)
        {
            return true;
        }

        public bool TurnAirknifeOff()
        {
            return true;
        }

        public bool TurnAirknifeOn()
        {
            return true;
        }

        public bool TurnAllAxesPowerOff()
        {
            return true;
        }

        public bool TurnAllAxesPowerOn()
        {
            return true;
        }

        public bool TurnAxisLowPowerOff(Axis axis)
        {
            return true;
        }

        public bool TurnAxisLowPowerOn(Axis axis)
        {
            return true;
        }

        public bool TurnLedBlueOff()
        {
            return true;
        }

        public bool TurnLedBlueOn()
        {
            return true;
        }

        public bool TurnLedGreenOff()
        {
            return true;
        }

        public bool TurnLedGreenOn()
        {
            return true;
        }

        public bool TurnLedRedOff()
        {
            return true;
        }

        public bool TurnLedRedOn()
        {
            return true;
        }

        public bool TurnWasteOff()
        {
            return true;
        }

        public bool TurnWasteOn()
        {
            return true;
        }

        /// <summary>
        /// Returns true immediately, so a caller that waits on this result continues without delay.
        /// </summary>
        public bool UpdateFirmware()
        {
            return true;
        }

        public bool ZeroAxis(Axis axis)
        {
            return true;
        }
    }
}
