/*
 * Implements the motion command interface by turning each call into a request for a gRPC motion
 * service on the local machine and reducing the reply to a bool. Most commands follow one pattern:
 * map the Axis to its gRPC axis number, build the request, run the client call through the base
 * class's ExecuteCommand with a fresh two-second deadline, and return true only when the reply has
 * the expected type and reports success. Query methods also copy reply fields into out parameters
 * and write fallback values when the call fails. One MotionClient, built in the constructor,
 * serves every call. The base class's IsLoggingStatus flag, set by LogStatus, decides whether
 * GetStatus logs.
 */
using System;
using Fennotor;
using Clients.Motion.Axes;
using ClientsShared.Motion.Grpc;
using ClientsShared.Motion.Models;
using GrpcMotion = ClientsShared.Motion.Grpc.Motion;
using StopImmediateMode = ClientsShared.Motion.Models.StopImmediateMode;
using Grpc.Core;

namespace Clients.Motion.Endpoints.Grpc
{
    /// <summary>
    ///     A command adapter for Remote Client-Server communication, using gRPC.
    /// </summary>
    internal class GrpcCommandsAdapter : CommandExecutorEndpointAdapterBase, IMotionCommands
    {
        /// <summary>
        /// Builds the one channel and client that every command method uses, so the adapter is
        /// usable for calls as soon as construction returns.
        /// </summary>
        public GrpcCommandsAdapter()
        {
            Channel channel = new Channel($"{Host}:{Port}", ChannelCredentials.Insecure);
            // The client is stored in a readonly field, so every later command reuses this channel
            // and never replaces it.
            client = new GrpcMotion.MotionClient(channel);
        }


        /// <inheritdoc cref="IMotionCommands.ConnectionAttempt" />
        public bool ConnectionAttempt()
        {
            Log.Debug("Sending connection command");
            // Unlike the other commands, this one calls the client directly instead of going
            // through ExecuteCommand, so it catches any exception itself and turns it into false.
            try
            {
                ParamsGetStatus request = new ParamsGetStatus();
                // A status request is used as a probe. The call either returns a reply or throws,
                // for example when the two-second deadline passes or the server cannot be reached.
                var response =  client.GetStatus(request, deadline: GenerateDeadline(DefaultSecondsUntilCommandTimeout));
                // Any non-null reply counts as connected, even one whose own success flag is
                // false, because the reply's content is not inspected.
                return response != null;
            }
            catch (Exception e)
            {
                // Only the exception message is logged, not the stack trace, and the failure is
                // reported to the caller as false rather than rethrown.
                Log.Error("Connection Attempt exception: " + e.Message);
                return false;
            }
        }

        /// <inheritdoc cref="IMotionCommands.EnableAxis" />
        public bool EnableAxis(Axis axis)
        {
            Log.Debug($"Sending '{nameof(EnableAxis)}' with '{nameof(axis)}'={axis}");

            // The Axis object is reduced to the plain integer the gRPC messages carry. The same
            // conversion is used by every per-axis command in this class.
            int axisNumber = GrpcConverters.ConvertToGrpcAxis(axis);
            var request = new ParamsEnableAxis
            {
                Axis = axisNumber
            };
            // The lambda runs inside ExecuteCommand, so the deadline is computed when the call is
            // made, not when the request is built. The `is` pattern fails on null or on any other
            // result type, so both count as failure alongside IsSuccess being false.
            if (ExecuteCommand(() => client.EnableAxis(request, deadline: GenerateDeadline(DefaultSecondsUntilCommandTimeout)), nameof(EnableAxis)) is ResponseMotion response && response.IsSuccess)
            {
                return true;
            }

            return false;
        }

        /// <inheritdoc cref="IMotionCommands.GetKMotionVersion" />
        public bool GetKMotionVersion(out string version)
        {
            Log.Debug("Sending 'GetKMotionVersion'");
            ParamsGetVersion request = new ParamsGetVersion();
            // The KMotion version request reuses the same empty ParamsGetVersion message as
            // GetVersion. Only the RPC method differs.
            var result = ExecuteCommand(() => client.GetKMotionVersion(request, deadline: GenerateDeadline(DefaultSecondsUntilCommandTimeout)), nameof(GetKMotionVersion));

            // Pre-set before the check so that every return path below leaves "Error" in version
            // unless parsing succeeds.
            version = "Error";
            if (result is ResponseGetVersion response && response.Response.IsSuccess)
            {
                // Split() with no arguments splits on whitespace, so a reply of "Name 1.2 extra"
                // gives the tokens "Name", "1.2" and "extra".
                string[] tokens = response.Version.Split();
                // The second token must exist and contain a dot. A one-word reply, or a reply such
                // as "Name build", is rejected, and version stays "Error".
                if (tokens.Length < 2 || !tokens[1].Contains('.'))
                {
                    return false;
                }

                // Only the second token is kept. For "Name 1.2 extra" the result is "1.2", and the
                // surrounding words are dropped.
                version = tokens[1];
                return true;
            }

            return false;
        }

        /// <inheritdoc cref="IMotionCommands.GetStatus" />
        public bool GetStatus(out Status? status)
        {
            // Status is polled often, so its debug line is gated by the flag that LogStatus sets,
            // while the other commands always log.
            if (IsLoggingStatus)
            {
                Log.Debug("Sending 'GetStatus'");
            }

            ParamsGetStatus request = new ParamsGetStatus();
            var result = ExecuteCommand(() => client.GetStatus(request, deadline: GenerateDeadline(DefaultSecondsUntilCommandTimeout)), nameof(GetStatus));

            // A fresh Status object is assigned before the success check, so callers always get a
            // non-null object. On failure it carries only whatever defaults Status has.
            status = new Status();

            // Fields are copied only when the reply is the status type and reports success.
            // Otherwise the method returns false with the empty Status.
            if (result is ResponseGetStatus response && response.Response.IsSuccess)
            {
                status.IsCoffLoaded = response.IsCoffLoaded;
                // The fully qualified name selects the shared converter to map the gRPC
                // stop-immediate enum to the model enum, while the unqualified GrpcConverters is
                // used for the motor and axis helpers.
                status.StopImmediateState = ClientsShared.Motion.Grpc.GrpcConverters.FromGrpc(response.StopImmediateState);

                /* Set Motors */
                GrpcConverters.SetStatus(status.Gantry, response.Gantry);
                // Each SetStatus call fills the matching motor object already owned by status from
                // its reply message. The five motors are updated independently and in no dependent
                // order.
                GrpcConverters.SetStatus(status.Tray1, response.Tray1);
                GrpcConverters.SetStatus(status.Tray2, response.Tray2);
                GrpcConverters.SetStatus(status.Height, response.Height);
                GrpcConverters.SetStatus(status.Volume, response.Volume);

                // assuming that the IOBits is a 64 bit during the conversion of bits
                foreach (IOBit statusBit in status.IOBits)
                {
                    // Bits are split across two 32-bit reply fields. A bit numbered 5 reads the
                    // Lower fields and a bit numbered 40 reads the Upper fields.
                    bool isLowerWord = (int)statusBit.Number < 32;
                    // The whole 32-bit word is passed along rather than a single bit, so picking
                    // the bit inside the word is left to PopulateUsing.
                    int bitStates = isLowerWord ? response.BitStatesLower : response.BitStatesUpper;
                    int bitDirections = isLowerWord ? response.BitDirectionsLower : response.BitDirectionsUpper;

                    // State and direction words are always taken from the same half, so a bit
                    // never mixes a lower state word with an upper direction word.
                    statusBit.PopulateUsing(bitStates, bitDirections);
                }

                // Success is returned only after every motor and IOBit has been filled, so a true
                // result means the whole Status reflects this reply.
                return true;
            }

            return false;
        }

        /// <inheritdoc cref="IMotionCommands.GetVelocity" />
        public bool GetVelocity(Axis axis, out double velocity)
        {
            Log.Debug($"Sending '{nameof(GetVelocity)}' with '{nameof(axis)}'={axis}");

            int axisNumber = GrpcConverters.ConvertToGrpcAxis(axis);
            var request = new ParamsGetVelocity
            {
                Axis = axisNumber
            };
            // The reply must be the velocity response type and its nested Response must report
            // success before the value is trusted.
            if (ExecuteCommand(() => client.GetVelocity(request, deadline: GenerateDeadline(DefaultSecondsUntilCommandTimeout)), nameof(GetVelocity)) is ResponseGetVelocity response && response.Response.IsSuccess)
            {
                velocity = response.Velocity;
                return true;
            }

            // On failure the out value is 0, which a real reading could also give, so callers must
            // check the return value rather than the number.
            velocity = 0;
            return false;
        }

        /// <inheritdoc cref="IMotionCommands.GetVersion" />
        public bool GetVersion(out string? version)
        {
            Log.Debug("Sending 'GetVersion'");

            ParamsGetVersion request = new ParamsGetVersion();
            // Same empty request as GetKMotionVersion, but here the version string is returned
            // whole, with no token parsing or format check.
            if (ExecuteCommand(() => client.GetVersion(request, deadline: GenerateDeadline(DefaultSecondsUntilCommandTimeout)), nameof(GetVersion)) is ResponseGetVersion response && response.Response.IsSuccess)
            {
                version = response.Version;
                return true;
            }

            // On failure the caller gets the text "Error" rather than null, even though the
            // parameter is declared nullable.
            version = "Error";
            return false;
        }

        /// <inheritdoc cref="IMotionCommands.Jog" />
        public bool Jog(Axis axis, double speed)
        {
            Log.Debug("Sending 'Jog'");

            int axisNumber = GrpcConverters.ConvertToGrpcAxis(axis);
            var request = new ParamsJog
            {
                Axis = axisNumber,
                Speed = speed
            };
            // Speed is sent as given. Its sign is not altered here, which is what lets
            // MoveAxisToLimit choose a direction by passing a signed speed.
            if (ExecuteCommand(() => client.Jog(request, deadline: GenerateDeadline(DefaultSecondsUntilCommandTimeout)), nameof(Jog)) is ResponseMotion response && response.IsSuccess)
            {
                return true;
            }

            return false;
        }

        /// <inheritdoc cref="IMotionCommands.LogStatus" />
        public bool LogStatus(bool choice)
        {
            Log.Debug($"Sending '{nameof(LogStatus)}' with Choice={choice}");

            // The local flag is set before the request is sent, so GetStatus logging follows the
            // new choice even if the remote call then fails.
            IsLoggingStatus = choice;
            ParamsSetOptionLogStatus request = new ParamsSetOptionLogStatus
            {
                Choice = choice
            };

            // The name passed for logging is the RPC name "SetOptionLogStatus" rather than this
            // method's own name.
            if (ExecuteCommand(() => client.SetOptionLogStatus(request, deadline: GenerateDeadline(DefaultSecondsUntilCommandTimeout)), "SetOptionLogStatus") is ResponseMotion response && response.IsSuccess)
            {
                return true;
            }

            return false;
        }

        /// <inheritdoc cref="IMotionCommands.MoveAbsolute" />
        public bool MoveAbsolute(Axis axis, double position)
        {
            // The direction is used only in the log line and is taken from the client's cached
            // CurrentPosition. For current 10 and target 10 the comparison is false, so
            // NegativeDirection is reported even though no travel is needed.
            var directionOfTravel = axis.Status.CurrentPosition < position ? axis.DirectionInfo.PositiveDirection : axis.DirectionInfo.NegativeDirection;
            Log.Debug($"Sending '{nameof(MoveAbsolute)}' {axis.Name}: {directionOfTravel} to {position}");
            
            // The target position is sent unchanged. The direction computed above is not part of
            // the request.
            int axisNumber = GrpcConverters.ConvertToGrpcAxis(axis);
            var request = new ParamsMoveAbsolute()
            {
                Axis = axisNumber,
                Position = position
            };
            if (ExecuteCommand(() => client.MoveAbsolute(request, deadline: GenerateDeadline(DefaultSecondsUntilCommandTimeout)), nameof(MoveAbsolute)) is ResponseMotion response && response.IsSuccess)
            {
                return true;
            }

            return false;
        }

        /// <inheritdoc cref="IMotionCommands.MoveAxisToLimit" />
        public bool MoveAxisToLimit(Axis axis, DirectionMotor direction, double speed) => Jog(axis, speed * (int)direction);

        /// <inheritdoc cref="IMotionCommands.MoveRelative" />
        public bool MoveRelative(Axis axis, double distance)
        {
            Log.Debug("Sending 'MoveRelative'");
            int axisNumber = GrpcConverters.ConvertToGrpcAxis(axis);
            var request = new ParamsMoveRelative
            {
                Axis = axisNumber,
                Distance = distance
            };

            if (ExecuteCommand(() => client.MoveRelative(request, deadline: GenerateDeadline(DefaultSecondsUntilCommandTimeout)), nameof(MoveRelative)) is ResponseMotion response && response.IsSuccess)
            {
                return true;
            }

            return false;
        }

        /// <inheritdoc cref="IMotionCommands.PairAxes" />
        public bool PairAxes(Axis master, Axis slave)
        {
            Log.Debug("Sending 'PairAxes'");
            // Both axes go through the same conversion, and their order matters: the first
            // argument fills Master and the second fills Slave.
            int axisMasterNumber = GrpcConverters.ConvertToGrpcAxis(master);
            int axisSlaveNumber = GrpcConverters.ConvertToGrpcAxis(slave);
            var request = new ParamsPairAxes
            {
                Master = axisMasterNumber,
                Slave = axisSlaveNumber
            };
            if (ExecuteCommand(() => client.PairAxes(request, deadline: GenerateDeadline(DefaultSecondsUntilCommandTimeout)), nameof(PairAxes)) is ResponseMotion response && response.IsSuccess)
            {
                return true;
            }

            return false;
        }

        /// <inheritdoc cref="IMotionCommands.ResetBit" />
        public bool ResetBit(MotionBits bit)
        {
            Log.Debug("Sending 'ResetBit'");

            // The MotionBits enum is cast straight to its integer, with no converter, so the
            // enum's numeric values must match the server's bit numbering.
            var request = new ParamsResetBit
            {
                Bit = (int)bit
            };
            if (ExecuteCommand(() => client.ResetBit(request, deadline: GenerateDeadline(DefaultSecondsUntilCommandTimeout)), nameof(ResetBit)) is ResponseMotion response && response.IsSuccess)
            {
                return true;
            }

            return false;
        }

        /// <inheritdoc cref="IMotionCommands.SendRawCommand" />
        public bool SendRawCommand(string command)
        {
            Log.Debug("Sending 'SendRawCommand'");

            var request = new ParamsSendRawCommand
            {
                Command = command
            };
            // The command text is forwarded verbatim, with no validation or escaping here, and
            // only the generic success flag comes back.
            if (ExecuteCommand(() => client.SendRawCommand(request, deadline: GenerateDeadline(DefaultSecondsUntilCommandTimeout)), nameof(SendRawCommand)) is ResponseMotion response && response.IsSuccess)
            {
                return true;
            }

            return false;
        }

        /// <inheritdoc cref="IMotionCommands.SetAcceleration" />
        public bool SetAcceleration(Axis axis, double acceleration)
        {
            Log.Debug("Sending 'SetAcceleration'");
            int axisNumber = GrpcConverters.ConvertToGrpcAxis(axis);
            var request = new ParamsSetAcceleration
            {
                Axis = axisNumber,
                Acceleration = acceleration
            };
            if (ExecuteCommand(() => client.SetAcceleration(request, deadline: GenerateDeadline(DefaultSecondsUntilCommandTimeout)), nameof(SetAcceleration)) is ResponseMotion response && response.IsSuccess)
            {
                return true;
            }

            return false;
        }

        /// <inheritdoc cref="IMotionCommands.SetAirknifeState" />
        public bool SetAirknifeState(bool isOn)
        {
            Log.Debug("Sending 'SetAirknifeState'");
            
            // The airknife reuses the generic ParamsSetBitState message, so the RPC method chosen,
            // not the message, decides which output changes.
            var request = new ParamsSetBitState
            {
                IsOn = isOn
            };

            if (ExecuteCommand(() => client.SetAirknifeState(request, deadline: GenerateDeadline(DefaultSecondsUntilCommandTimeout)), nameof(SetAirknifeState)) is ResponseMotion response && response.IsSuccess)
            {
                return true;
            }

            return false;
        }

        /// <inheritdoc cref="IMotionCommands.SetBit" />
        public bool SetBit(MotionBits bit)
        {
            Log.Debug("Sending 'SetBit'");

            var request = new ParamsSetBit
            {
                Bit = (int)bit
            };
            if (ExecuteCommand(() => client.SetBit(request, deadline: GenerateDeadline(DefaultSecondsUntilCommandTimeout)), nameof(SetBit)) is ResponseMotion response && response.IsSuccess)
            {
                return true;
            }

            return false;
        }

        /// <inheritdoc cref="IMotionCommands.SetBitType" />
        public bool SetBitType(MotionBits bit, DirectionBit directionBit)
        {
            Log.Debug("Sending 'SetBitType'");
            
            // The bit number is a raw cast like in SetBit, but the direction goes through the
            // shared ToGrpc converter to get the gRPC enum.
            var request = new ParamsSetBitType
            {
                Bit = (int)bit,
                Direction = ClientsShared.Motion.Grpc.GrpcConverters.ToGrpc(directionBit)
            };
            if (ExecuteCommand(() => client.SetBitType(request, deadline: GenerateDeadline(DefaultSecondsUntilCommandTimeout)), nameof(SetBitType)) is ResponseMotion response && response.IsSuccess)
            {
                return true;
            }

            return false;
        }

        /// <inheritdoc cref="IMotionCommands.SetLedBlueState" />
        public bool SetLedBlueState(bool isOn)
        {
            // The three LED setters send no debug log, unlike most commands. They otherwise follow
            // the same request-and-success pattern.
            var request = new ParamsSetBitState
            {
                IsOn = isOn
            };

            if (ExecuteCommand(() => client.SetLedBlueState(request, deadline: GenerateDeadline(DefaultSecondsUntilCommandTimeout)), nameof(SetLedBlueState)) is ResponseMotion response && response.IsSuccess)
            {
                return true;
            }

            return false;
        }

        /// <inheritdoc cref="IMotionCommands.SetLedGreenState" />
        public bool SetLedGreenState(bool isOn)
        {
            var request = new ParamsSetBitState
            {
                IsOn = isOn
            };

            if (ExecuteCommand(() => client.SetLedGreenState(request, deadline: GenerateDeadline(DefaultSecondsUntilCommandTimeout)), nameof(SetLedGreenState)) is ResponseMotion response && response.IsSuccess)
            {
                return true;
            }

            return false;
        }

        /// <inheritdoc cref="IMotionCommands.SetLedRedState" />
        public bool SetLedRedState(bool isOn)
        {
            var request = new ParamsSetBitState
            {
                IsOn = isOn
            };

            if (ExecuteCommand(() => client.SetLedRedState(request, deadline: GenerateDeadline(DefaultSecondsUntilCommandTimeout)), nameof(SetLedRedState)) is ResponseMotion response && response.IsSuccess)
            {
                return true;
            }

            return false;
        }

        /// <inheritdoc cref="IMotionCommands.SetSlaveGain" />
        public bool SetSlaveGain(Axis axis, double value)
        {
            // Like the other per-axis setters, the value is sent unchanged. Only the axis is
            // converted to its gRPC number.
            Log.Debug("Sending 'SetSlaveGain'");

            int axisNumber = GrpcConverters.ConvertToGrpcAxis(axis);
            var request = new ParamsSetSlaveGain
            {
                Axis = axisNumber,
                Value = value
            };
            if (ExecuteCommand(() => client.SetSlaveGain(request, deadline: GenerateDeadline(DefaultSecondsUntilCommandTimeout)), nameof(SetSlaveGain)) is ResponseMotion response && response.IsSuccess)
            {
                return true;
            }

            return false;
        }

        /// <inheritdoc cref="IMotionCommands.SetSoftLimitNeg" />
        public bool SetSoftLimitNeg(Axis axis, double value)
        {
            Log.Debug("Sending 'SetSoftLimitNeg'");

            int axisNumber = GrpcConverters.ConvertToGrpcAxis(axis);
            var request = new ParamsSetSoftLimitNeg
            {
                Axis = axisNumber,
                Value = value
            };
            if (ExecuteCommand(() => client.SetSoftLimitNeg(request, deadline: GenerateDeadline(DefaultSecondsUntilCommandTimeout)), nameof(SetSoftLimitNeg)) is ResponseMotion response && response.IsSuccess)
            {
                return true;
            }

            return false;
        }

        /// <inheritdoc cref="IMotionCommands.SetSoftLimitPos" />
        public bool SetSoftLimitPos(Axis axis, double value)
        {
            Log.Debug("Sending 'SetSoftLimitPos'");

            int axisNumber = GrpcConverters.ConvertToGrpcAxis(axis);
            var request = new ParamsSetSoftLimitPos
            {
                Axis = axisNumber,
                Value = value
            };
            if (ExecuteCommand(() => client.SetSoftLimitPos(request, deadline: GenerateDeadline(DefaultSecondsUntilCommandTimeout)), nameof(SetSoftLimitPos)) is ResponseMotion response && response.IsSuccess)
            {
                return true;
            }

            return false;
        }

        /// <inheritdoc cref="IMotionCommands.SetSyringeLowPowerState" />
        public bool SetSyringeLowPowerState(bool isOn)
        {
            Log.Debug($"Sending '{nameof(SetSyringeLowPowerState)}' {isOn}");
            
            var request = new ParamsSetBitState
            {
                IsOn = isOn
            };
            // The syringe low-power state is a single setting. Both TurnAxisLowPowerOn and
            // TurnAxisLowPowerOff route the Height and Volume axes here.
            if (ExecuteCommand(() => client.SetSyringeLowPowerState(request, deadline: GenerateDeadline(DefaultSecondsUntilCommandTimeout)), nameof(SetSyringeLowPowerState)) is ResponseMotion response && response.IsSuccess)
            {
                return true;
            }

            return false;
        }

        /// <inheritdoc cref="IMotionCommands.SetupLimitSwitch" />
        public bool SetupLimitSwitch(Axis axis, string value)
        {
            Log.Debug("Sending 'SetupLimitSwitch'");

            int axisNumber = GrpcConverters.ConvertToGrpcAxis(axis);
            var request = new ParamsLimitSwitch
            {
                Axis = axisNumber,
                Value = value
            };
            // The RPC is LimitSwitch and its name is logged as "LimitSwitch", while the interface
            // method is SetupLimitSwitch. The string value is passed through unchanged.
            if (ExecuteCommand(() => client.LimitSwitch(request, deadline: GenerateDeadline(DefaultSecondsUntilCommandTimeout)), "LimitSwitch") is ResponseMotion response && response.IsSuccess)
            {
                return true;
            }

            return false;
        }

        /// <inheritdoc cref="IMotionCommands.SetVelocity" />
        public bool SetVelocity(Axis axis, double velocity)
        {
            Log.Debug("Sending 'SetVelocity'");
            
            int axisNumber = GrpcConverters.ConvertToGrpcAxis(axis);
            var request = new ParamsSetVelocity
            {
                Axis = axisNumber,
                Velocity = velocity
            };
            if (ExecuteCommand(() => client.SetVelocity(request, deadline: GenerateDeadline(DefaultSecondsUntilCommandTimeout)), nameof(SetVelocity)) is ResponseMotion response && response.IsSuccess)
            {
                return true;
            }

            return false;
        }

        /// <inheritdoc cref="IMotionCommands.SetWasteState" />
        public bool SetWasteState(bool isOn)
        {
            Log.Debug("Sending 'SetWasteState'");
            
            var request = new ParamsSetBitState
            {
                IsOn = isOn
            };
            if (ExecuteCommand(() => client.SetWasteState(request, deadline: GenerateDeadline(DefaultSecondsUntilCommandTimeout)), nameof(SetWasteState)) is ResponseMotion response && response.IsSuccess)
            {
                return true;
            }

            return false;
        }

        /// <inheritdoc cref="IMotionCommands.StopImmediate" />
        public bool StopImmediate(StopImmediateMode mode)
        {
            Log.Debug("Sending 'StopImmediate'");

            // The alias at the top makes StopImmediateMode the model enum, which the shared ToGrpc
            // converter maps to the gRPC message's enum.
            var request = new ParamsStopImmediate
            {
                Mode = ClientsShared.Motion.Grpc.GrpcConverters.ToGrpc(mode)
            };
            if (ExecuteCommand(() => client.StopImmediate(request, deadline: GenerateDeadline(DefaultSecondsUntilCommandTimeout)), nameof(StopImmediate)) is ResponseMotion response && response.IsSuccess)
            {
                return true;
            }

            return false;
        }

        /// <inheritdoc cref="IMotionCommands.TurnAirknifeOff" />
        public bool TurnAirknifeOff() => SetAirknifeState(false);

        /// <inheritdoc cref="IMotionCommands.TurnAirknifeOn" />
        public bool TurnAirknifeOn() => SetAirknifeState(true);

        /// <inheritdoc cref="IMotionCommands.TurnAllAxesPowerOff" />
        public bool TurnAllAxesPowerOff()
        {
            Log.Debug("Sending 'SetAllAxesPowerOff'");
            // A fixed request is always sent. The result is returned directly from the pattern
            // match instead of through an if, with the same type-and-success rule.
            var request = new ParamsSetBitState { IsOn = true };
            return ExecuteCommand(() => client.SetAllAxesPowerOff(request, deadline: GenerateDeadline(DefaultSecondsUntilCommandTimeout)), "SetAllAxesPowerOff") is ResponseMotion response && response.IsSuccess;
        }

        /// <inheritdoc cref="IMotionCommands.TurnAllAxesPowerOn" />
        public bool TurnAllAxesPowerOn()
        {
            Log.Debug("Sending 'SetAllAxesPowerOn'");
            var request = new ParamsSetBitState { IsOn = true };
            return ExecuteCommand(() => client.SetAllAxesPowerOn(request, deadline: GenerateDeadline(DefaultSecondsUntilCommandTimeout)), "SetAllAxesPowerOn") is ResponseMotion response && response.IsSuccess;
        }

        /// <inheritdoc cref="IMotionCommands.TurnAxisLowPowerOff" />
        public bool TurnAxisLowPowerOff(Axis axis)
        {
            // Only Height and Volume axes have a low-power switch, and they share it. Turning it
            // off for one also affects the other. Any other axis returns true without sending
            // anything.
            return axis switch
            {
                AxisHeight => SetSyringeLowPowerState(false),
                AxisVolume => SetSyringeLowPowerState(false),
                _ => true
            };
        }

        /// <inheritdoc cref="IMotionCommands.TurnAxisLowPowerOn" />
        public bool TurnAxisLowPowerOn(Axis axis)
        {
            // Mirrors TurnAxisLowPowerOff with true. Other axis types report success immediately
            // because there is nothing to switch for them.
            return axis switch
            {
                AxisHeight => SetSyringeLowPowerState(true),
                AxisVolume => SetSyringeLowPowerState(true),
                _ => true
            };
        }

        /// <inheritdoc cref="IMotionCommands.TurnLedBlueOff" />
        public bool TurnLedBlueOff() => SetLedBlueState(false);

        /// <inheritdoc cref="IMotionCommands.TurnLedBlueOn" />
        public bool TurnLedBlueOn() => SetLedBlueState(true);

        /// <inheritdoc cref="IMotionCommands.TurnLedGreenOff" />
        public bool TurnLedGreenOff() => SetLedGreenState(false);

        /// <inheritdoc cref="IMotionCommands.TurnLedGreenOn" />
        public bool TurnLedGreenOn() => SetLedGreenState(true);

        /// <inheritdoc cref="IMotionCommands.TurnLedRedOff" />
        public bool TurnLedRedOff() => SetLedRedState(false);

        /// <inheritdoc cref="IMotionCommands.TurnLedRedOn" />
        public bool TurnLedRedOn() => SetLedRedState(true);

        /// <inheritdoc cref="IMotionCommands.TurnWasteOff" />
        public bool TurnWasteOff() => SetWasteState(false);

        /// <inheritdoc cref="IMotionCommands.TurnWasteOn" />
        public bool TurnWasteOn() => SetWasteState(true);

        /// <inheritdoc cref="IMotionCommands.UpdateFirmware" />
        public bool UpdateFirmware()
        {
            // The request carries no fields. The same two-second deadline applies as for every
            // other command.
            Log.Debug("Sending 'UpdateFirmware'");

            var request = new ParamsUpdateFirmware();
            if (ExecuteCommand(() => client.UpdateFirmware(request, deadline: GenerateDeadline(DefaultSecondsUntilCommandTimeout)), nameof(UpdateFirmware)) is ResponseMotion response && response.IsSuccess)
            {
                return true;
            }

            return false;
        }

        /// <inheritdoc cref="IMotionCommands.ZeroAxis" />
        public bool ZeroAxis(Axis axis)
        {
            Log.Debug("Sending 'ZeroAxis'");
            int axisNumber = GrpcConverters.ConvertToGrpcAxis(axis);
            var request = new ParamsZeroAxis
            {
                Axis = axisNumber
            };
            // Success here only means the server accepted the zero request. This class does not
            // update the axis's cached position afterwards.
            if (ExecuteCommand(() => client.ZeroAxis(request, deadline: GenerateDeadline(DefaultSecondsUntilCommandTimeout)), nameof(ZeroAxis)) is ResponseMotion response && response.IsSuccess)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// gRPC deadlines are absolute points in UTC time, so the timeout is turned into now plus
        /// the given seconds. With the default, a call made at 12:00:00 UTC must finish by 12:00:02
        /// UTC.
        /// </summary>
        private DateTime GenerateDeadline(int secondsFromNow = DefaultSecondsUntilCommandTimeout)
            => DateTime.UtcNow.AddSeconds(secondsFromNow);

        #region Fields

        /// <summary>
        /// Host and port are fixed expression-bodied values, so the adapter can only reach a
        /// service on the same machine at this port.
        /// </summary>
        private static string Host => "127.0.0.1";
        private static int Port => 50050;
        /// <summary>
        /// Every command, including ConnectionAttempt, uses this value, so no call waits longer
        /// than two seconds for a reply.
        /// </summary>
        private const int DefaultSecondsUntilCommandTimeout = 2;

        /// <summary>
        /// Created once in the constructor and shared by all commands. Each command uses it only
        /// inside the lambda it passes to ExecuteCommand, or directly in ConnectionAttempt.
        /// </summary>
        private readonly GrpcMotion.MotionClient client;

        #endregion

    }
}
