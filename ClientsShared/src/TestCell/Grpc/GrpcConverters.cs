/*
 * Converts the test cell's status between the gRPC ResponseGetStatus message tree and the
 * client-side status model, in both directions. Each nested message type has a FromGrpc/ToGrpc
 * extension pair that copies fields one to one. Each nested enum has a pair of switch expressions
 * that map members by name and throw NotImplementedException for any value not listed. The two
 * whole-status converters build the result by calling the nested ones through overload resolution,
 * inside a try/catch, so a failure anywhere below them is logged and returned as null. Nested
 * converters called on their own still throw.
 */
using System;
using Fennotor;
using ClientsShared.TestCell.Models.Status;

namespace ClientsShared.TestCell.Grpc;

/// <summary>
/// Holds only static extension methods and shares no state, so the converters can be called in any
/// order and combination.
/// </summary>
public static class GrpcConverters
{
    /// <summary>
    /// Copies the fourteen error flags one to one under the same names, so a flag added to one side
    /// but not listed here is not carried over. ToGrpc(Errors) is the inverse and must be kept in
    /// step with this list.
    /// </summary>
    public static Errors FromGrpc(this ResponseGetStatus.Types.Errors errors)
    {
        return new Errors
        {
            EepromIOFailed = errors.EepromIOFailed,
            HeatBlockFailed = errors.HeatBlockFailed,
            HeatHighResistance = errors.HeatHighResistance,
            HeatInputHighResistance = errors.HeatInputHighResistance,
            HeatLowResistance = errors.HeatLowResistance,
            HeatLowVoltage = errors.HeatLowVoltage,
            HeatOverCurrent = errors.HeatOverCurrent,
            HeatOverTemp = errors.HeatOverTemp,
            RtdReadFailed = errors.RtdReadFailed,
            RtdUnplugged = errors.RtdUnplugged,
            TubeBotFirst = errors.TubeBotFirst,
            TubeTopAgain = errors.TubeTopAgain,
            TubeDacFailed = errors.TubeDacFailed,
            TubePotFailed = errors.TubePotFailed
        };
    }

    public static Heat FromGrpc(this ResponseGetStatus.Types.Heat heatState)
    {
        // Maps each member to the model member of the same name, e.g. Done becomes Heat.Done. Any
        // other value, such as a number cast to the enum that it does not define, falls to the
        // discard arm and throws.
        return heatState switch
        {
            ResponseGetStatus.Types.Heat.NotInit => Heat.NotInit,
            ResponseGetStatus.Types.Heat.InProgress => Heat.InProgress,
            ResponseGetStatus.Types.Heat.Done => Heat.Done,
            ResponseGetStatus.Types.Heat.LowVoltage => Heat.LowVoltage,
            ResponseGetStatus.Types.Heat.OverCurrent => Heat.OverCurrent,
            ResponseGetStatus.Types.Heat.ResistanceHigh => Heat.ResistanceHigh,
            ResponseGetStatus.Types.Heat.ResistanceLow => Heat.ResistanceLow,
            ResponseGetStatus.Types.Heat.NoControl => Heat.NoControl,
            ResponseGetStatus.Types.Heat.InputResistanceHigh => Heat.InputResistanceHigh,
            _ => throw new NotImplementedException($"Grpc Heat '{heatState}' not mapped to {nameof(Heat)} type.")
        };
    }

    public static Inits FromGrpc(this ResponseGetStatus.Types.Inits inits)
    {
        // Each state goes through the enum overload picked by its argument's compile-time type, so
        // an unmapped value in any one of the three throws and no Inits is produced.
        return new Inits
        {
            RtdState = FromGrpc(inits.RtdState),
            HeatState = FromGrpc(inits.HeatState),
            TubeState = FromGrpc(inits.TubeState)
        };
    }

    public static PidInfo FromGrpc(this ResponseGetStatus.Types.Pid pidInfo)
    {
        // Copies the PID selector and its four terms unchanged, with no scaling or rounding, so
        // model values read exactly as they came over the wire.
        return new PidInfo
        {
            WhichPID = pidInfo.WhichPID,
            TermP = pidInfo.TermP,
            TermI = pidInfo.TermI,
            TermD = pidInfo.TermD,
            TermOut = pidInfo.TermOut
        };
    }

    public static Rtd FromGrpc(this ResponseGetStatus.Types.Rtd rtdState)
    {
        // Maps the five listed RTD states by name; any value outside them reaches the discard arm
        // and throws NotImplementedException.
        return rtdState switch
        {
            ResponseGetStatus.Types.Rtd.NotInit => Rtd.NotInit,
            ResponseGetStatus.Types.Rtd.InProgress => Rtd.InProgress,
            ResponseGetStatus.Types.Rtd.Done => Rtd.Done,
            ResponseGetStatus.Types.Rtd.CommFailed => Rtd.CommFailed,
            ResponseGetStatus.Types.Rtd.ConfigureFailed => Rtd.ConfigureFailed,
            _ => throw new NotImplementedException($"Grpc Rtd '{rtdState}' not mapped to {nameof(Rtd)} type.")
        };
    }

    public static SensorStatus FromGrpc(this ResponseGetStatus.Types.Sensor sensorStatus)
    {
        // Copies the coverage flag and the voltage reading unchanged.
        return new SensorStatus
        {
            IsCovered = sensorStatus.IsCovered,
            Voltage = sensorStatus.Voltage
        };
    }

    public static SensorType FromGrpc(this ResponseGetStatus.Types.SensorTypes sensorType)
    {
        // SensorFailed on the wire becomes SensorType.Failed; this is the only enum pair whose
        // member names differ. The other three map by identical name, and anything else throws.
        return sensorType switch
        {
            ResponseGetStatus.Types.SensorTypes.Capacitive => SensorType.Capacitive,
            ResponseGetStatus.Types.SensorTypes.Optical => SensorType.Optical,
            ResponseGetStatus.Types.SensorTypes.Impedance => SensorType.Impedance,
            ResponseGetStatus.Types.SensorTypes.SensorFailed => SensorType.Failed,
            _ => throw new NotImplementedException(
                $"Grpc SensorType '{sensorType}' not mapped to {nameof(SensorType)} type.")
        };
    }

    public static StatusModel? FromGrpc(this ResponseGetStatus grpcStatus)
    {
        // Every nested conversion runs inside this try, so a NotImplementedException from an enum
        // switch, or an exception from reading members of a null nested message, lands in the
        // catch. Callers must check for null rather than catch exceptions.
        try {
            return new StatusModel {
                CurrentOperation = FromGrpc(grpcStatus.CurrentOperation),
                Temperature = FromGrpc(grpcStatus.Temperatures),
                Test = FromGrpc(grpcStatus.TestInfo),
                SensorTop = FromGrpc(grpcStatus.SensorTop),
                SensorBottom = FromGrpc(grpcStatus.SensorBottom),
                Pid = FromGrpc(grpcStatus.PidInfo),
                InitList = FromGrpc(grpcStatus.InitList),
                ErrorList = FromGrpc(grpcStatus.ErrorList),
                SensorType = FromGrpc(grpcStatus.SensorType)
            };
        }
        catch (Exception e)
        {
            // Interpolating e writes the exception's full ToString text, type, message and stack
            // trace included, before the method gives up and returns null.
            Log.Error($"Failed to convert {nameof(ResponseGetStatus)} to {nameof(StatusModel)}: {e}");
            return null;
        }
    }

    public static TemperatureStatus FromGrpc(this ResponseGetStatus.Types.Temperature temperature)
    {
        // The wire field IsTempStable is stored as IsStable; the other four temperature values
        // keep their names and are copied unchanged.
        return new TemperatureStatus
        {
            Actual = temperature.Actual,
            Target = temperature.Target,
            Internal = temperature.Internal,
            IsStable = temperature.IsTempStable,
            HeaterCurrent = temperature.HeaterCurrent
        };
    }

    public static TestInfo FromGrpc(this ResponseGetStatus.Types.Test test)
    {
        // Only the status goes through an enum converter, so an unknown test state throws here.
        // The drop number and the last efflux, viscosity and top-time readings are copied as they
        // are.
        return new TestInfo
        {
            TestStatus = FromGrpc(test.Status),
            DropNumber = test.DropNumber,
            LastEfflux = test.LastEfflux,
            LastViscosity = test.LastViscosity,
            LastTopTime = test.LastTopTime
        };
    }

    public static TestState FromGrpc(this ResponseGetStatus.Types.TestState testState)
    {
        // Maps the six listed test states by identical name, e.g. Waiting becomes
        // TestState.Waiting; any other value throws.
        return testState switch
        {
            ResponseGetStatus.Types.TestState.Idle => TestState.Idle,
            ResponseGetStatus.Types.TestState.Started => TestState.Started,
            ResponseGetStatus.Types.TestState.Waiting => TestState.Waiting,
            ResponseGetStatus.Types.TestState.Finished => TestState.Finished,
            ResponseGetStatus.Types.TestState.Failed => TestState.Failed,
            ResponseGetStatus.Types.TestState.Empty => TestState.Empty,
            _ => throw new NotImplementedException($"Grpc TestState '{testState}' not mapped to {nameof(TestState)} type.")
        };
    }

    public static Tube FromGrpc(this ResponseGetStatus.Types.Tube tubeState)
    {
        // Maps the eleven listed tube states by identical name; any other value throws
        // NotImplementedException.
        return tubeState switch
        {
            ResponseGetStatus.Types.Tube.NotInit => Tube.NotInit,
            ResponseGetStatus.Types.Tube.InProgress => Tube.InProgress,
            ResponseGetStatus.Types.Tube.Done => Tube.Done,
            ResponseGetStatus.Types.Tube.BottomBleed => Tube.BottomBleed,
            ResponseGetStatus.Types.Tube.BottomControl => Tube.BottomControl,
            ResponseGetStatus.Types.Tube.TopBleed => Tube.TopBleed,
            ResponseGetStatus.Types.Tube.TopControl => Tube.TopControl,
            ResponseGetStatus.Types.Tube.DacFailed => Tube.DacFailed,
            ResponseGetStatus.Types.Tube.PotFailed => Tube.PotFailed,
            ResponseGetStatus.Types.Tube.Uncovered => Tube.Uncovered,
            ResponseGetStatus.Types.Tube.FailedTest => Tube.FailedTest,
            _ => throw new NotImplementedException($"Grpc Tube '{tubeState}' not mapped to {nameof(Tube)} type.")
        };
    }

    public static ResponseGetStatus.Types.Errors ToGrpc(this Errors errors)
    {
        // Inverse of FromGrpc(ResponseGetStatus.Types.Errors): the same fourteen flags are copied
        // back under the same names, so a round trip leaves every listed flag unchanged.
        return new ResponseGetStatus.Types.Errors
        {
            EepromIOFailed = errors.EepromIOFailed,
            HeatBlockFailed = errors.HeatBlockFailed,
            HeatHighResistance = errors.HeatHighResistance,
            HeatInputHighResistance = errors.HeatInputHighResistance,
            HeatLowResistance = errors.HeatLowResistance,
            HeatLowVoltage = errors.HeatLowVoltage,
            HeatOverCurrent = errors.HeatOverCurrent,
            HeatOverTemp = errors.HeatOverTemp,
            RtdReadFailed = errors.RtdReadFailed,
            RtdUnplugged = errors.RtdUnplugged,
            TubeBotFirst = errors.TubeBotFirst,
            TubeTopAgain = errors.TubeTopAgain,
            TubeDacFailed = errors.TubeDacFailed,
            TubePotFailed = errors.TubePotFailed
        };
    }

    public static ResponseGetStatus.Types.Heat ToGrpc(this Heat heatState)
    {
        // Inverse of the Heat mapping above; a Heat value cast from an integer that no member uses
        // reaches the discard arm and throws.
        return heatState switch
        {
            Heat.NotInit => ResponseGetStatus.Types.Heat.NotInit,
            Heat.InProgress => ResponseGetStatus.Types.Heat.InProgress,
            Heat.Done => ResponseGetStatus.Types.Heat.Done,
            Heat.LowVoltage => ResponseGetStatus.Types.Heat.LowVoltage,
            Heat.OverCurrent => ResponseGetStatus.Types.Heat.OverCurrent,
            Heat.ResistanceHigh => ResponseGetStatus.Types.Heat.ResistanceHigh,
            Heat.ResistanceLow => ResponseGetStatus.Types.Heat.ResistanceLow,
            Heat.NoControl => ResponseGetStatus.Types.Heat.NoControl,
            Heat.InputResistanceHigh => ResponseGetStatus.Types.Heat.InputResistanceHigh,
            _ => throw new NotImplementedException($"Grpc Heat '{heatState}' not mapped to {nameof(Heat)} type.")
        };
    }

    public static ResponseGetStatus.Types.Inits ToGrpc(this Inits inits)
    {
        // Builds the message's three init states through the enum ToGrpc overloads, so any
        // unmapped model state throws before the message is returned.
        return new ResponseGetStatus.Types.Inits
        {
            RtdState = ToGrpc(inits.RtdState),
            HeatState = ToGrpc(inits.HeatState),
            TubeState = ToGrpc(inits.TubeState)
        };
    }

    public static ResponseGetStatus.Types.Pid ToGrpc(this PidInfo pidInfo)
    {
        // Copies the PID selector and the four terms back unchanged, mirroring FromGrpc(Pid).
        return new ResponseGetStatus.Types.Pid
        {
            WhichPID = pidInfo.WhichPID,
            TermP = pidInfo.TermP,
            TermI = pidInfo.TermI,
            TermD = pidInfo.TermD,
            TermOut = pidInfo.TermOut
        };
    }

    public static ResponseGetStatus.Types.Rtd ToGrpc(this Rtd rtdState)
    {
        // Inverse of the Rtd mapping; only the five named states are accepted.
        return rtdState switch
        {
            Rtd.NotInit => ResponseGetStatus.Types.Rtd.NotInit,
            Rtd.InProgress => ResponseGetStatus.Types.Rtd.InProgress,
            Rtd.Done => ResponseGetStatus.Types.Rtd.Done,
            Rtd.CommFailed => ResponseGetStatus.Types.Rtd.CommFailed,
            Rtd.ConfigureFailed => ResponseGetStatus.Types.Rtd.ConfigureFailed,
            _ => throw new NotImplementedException($"Grpc Rtd '{rtdState}' not mapped to {nameof(Rtd)} type.")
        };
    }

    public static ResponseGetStatus.Types.SensorTypes ToGrpc(this SensorType sensorType)
    {
        // SensorType.Failed goes back to SensorFailed, undoing the one rename in
        // FromGrpc(SensorTypes). Any other unlisted value throws.
        return sensorType switch
        {
            SensorType.Capacitive => ResponseGetStatus.Types.SensorTypes.Capacitive,
            SensorType.Optical => ResponseGetStatus.Types.SensorTypes.Optical,
            SensorType.Impedance => ResponseGetStatus.Types.SensorTypes.Impedance,
            SensorType.Failed => ResponseGetStatus.Types.SensorTypes.SensorFailed,
            _ => throw new NotImplementedException(
                $"Grpc SensorTypes '{sensorType}' not mapped to {nameof(SensorType)} type.")
        };
    }

    public static ResponseGetStatus.Types.Sensor ToGrpc(this SensorStatus sensorStatus)
    {
        // Copies the coverage flag and the voltage back unchanged.
        return new ResponseGetStatus.Types.Sensor
        {
            IsCovered = sensorStatus.IsCovered,
            Voltage = sensorStatus.Voltage
        };
    }

    public static ResponseGetStatus? ToGrpc(this StatusModel status)
    {
        try {
            // Builds the whole message in one initializer, so nothing partial is returned. Either
            // every nested conversion succeeds, or the catch logs the exception and the result is
            // null.
            return new ResponseGetStatus()
            {
                CurrentOperation = ToGrpc(status.CurrentOperation),
                Temperatures = ToGrpc(status.Temperature),
                SensorTop = ToGrpc(status.SensorTop),
                SensorBottom = ToGrpc(status.SensorBottom),
                TestInfo = ToGrpc(status.Test),
                PidInfo = ToGrpc(status.Pid),
                InitList = ToGrpc(status.InitList),
                ErrorList = ToGrpc(status.ErrorList),
                SensorType = ToGrpc(status.SensorType)
            };
        }
        catch (Exception e)
        {
            // As in FromGrpc(ResponseGetStatus), the full exception text is logged and null is
            // returned instead of rethrowing, so callers must check the result.
            Log.Error($"Failed to convert {nameof(StatusModel)} to {nameof(ResponseGetStatus)}: {e}");
            return null;
        }
    }

    public static ResponseGetStatus.Types.Temperature ToGrpc(this TemperatureStatus temperature)
    {
        // IsStable is written back to IsTempStable, reversing the rename in FromGrpc(Temperature).
        // The other four values are copied under their own names.
        return new ResponseGetStatus.Types.Temperature
        {
            Actual = temperature.Actual,
            Target = temperature.Target,
            Internal = temperature.Internal,
            IsTempStable = temperature.IsStable,
            HeaterCurrent = temperature.HeaterCurrent
        };
    }

    public static ResponseGetStatus.Types.Test ToGrpc(this TestInfo test)
    {
        // Converts the test status through ToGrpc(TestState), which throws on an unmapped state.
        // The four readings are copied as they are.
        return new ResponseGetStatus.Types.Test
        {
            Status = ToGrpc(test.TestStatus),
            DropNumber = test.DropNumber,
            LastEfflux = test.LastEfflux,
            LastViscosity = test.LastViscosity,
            LastTopTime = test.LastTopTime
        };
    }

    public static ResponseGetStatus.Types.TestState ToGrpc(this TestState testState)
    {
        // Inverse of the TestState mapping: the six named states map by identical name, and any
        // other value throws.
        return testState switch
        {
            TestState.Idle => ResponseGetStatus.Types.TestState.Idle,
            TestState.Started => ResponseGetStatus.Types.TestState.Started,
            TestState.Waiting => ResponseGetStatus.Types.TestState.Waiting,
            TestState.Finished => ResponseGetStatus.Types.TestState.Finished,
            TestState.Failed => ResponseGetStatus.Types.TestState.Failed,
            TestState.Empty => ResponseGetStatus.Types.TestState.Empty,
            _ => throw new NotImplementedException($"Grpc TestState '{testState}' not mapped to {nameof(TestState)} type.")
        };
    }

    public static ResponseGetStatus.Types.Tube ToGrpc(this Tube tubeState)
    {
        // Inverse of the Tube mapping: all eleven named tube states map back by identical name,
        // and any other value throws.
        return tubeState switch
        {
            Tube.NotInit => ResponseGetStatus.Types.Tube.NotInit,
            Tube.InProgress => ResponseGetStatus.Types.Tube.InProgress,
            Tube.Done => ResponseGetStatus.Types.Tube.Done,
            Tube.BottomBleed => ResponseGetStatus.Types.Tube.BottomBleed,
            Tube.BottomControl => ResponseGetStatus.Types.Tube.BottomControl,
            Tube.TopBleed => ResponseGetStatus.Types.Tube.TopBleed,
            Tube.TopControl => ResponseGetStatus.Types.Tube.TopControl,
            Tube.DacFailed => ResponseGetStatus.Types.Tube.DacFailed,
            Tube.PotFailed => ResponseGetStatus.Types.Tube.PotFailed,
            Tube.Uncovered => ResponseGetStatus.Types.Tube.Uncovered,
            Tube.FailedTest => ResponseGetStatus.Types.Tube.FailedTest,
            _ => throw new NotImplementedException($"Grpc Tube '{tubeState}' not mapped to {nameof(Tube)} type.")
        };
    }
}
