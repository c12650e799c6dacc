/*
 * Implements the test-cell command set over gRPC. Each public method builds a request message,
 * calls the matching stub with a deadline two seconds ahead, and reduces the reply to a bool plus
 * any out values. Most calls go through the base class ExecuteCommand and succeed only when its
 * result has the expected reply type and reports success. GetStatus also runs
 * ProtocolResponseCheck, which tracks whether the controller is connected to its endpoint and
 * raises the disconnection event when that flag drops. ConnectionAttempt and
 * ConnectControllerToEndpoint call the stub directly and turn exceptions into false.
 */
namespace Clients.TestCell.Endpoints.Grpc;

using global::Grpc.Core;
using ClientsShared.TestCell.Grpc;
using ClientsShared.TestCell.Models;
using ClientsShared.TestCell.Models.Status;
using Log = Fennotor.Log;

public class GrpcCommandsAdapter : CommandExecutorEndpointAdapterBase, ITestCellCommands
{
    /// <summary>
    /// Used for the deadline of every call in this adapter; a reply slower than this makes the gRPC
    /// call end with a deadline-exceeded status instead of a result.
    /// </summary>
    private const int DefaultSecondsUntilCommandTimeout = 2;
    /// <summary>
    /// The address is fixed to the loopback host and the port below, and the constructor takes no
    /// address, so the controller must run on the same machine.
    /// </summary>
    private const string host = "127.0.0.1";
    private const int port = 50053;

    /// <summary>
    /// One generated stub, built over the single channel from the constructor, serves every
    /// command.
    /// </summary>
    private readonly TestCell.TestCellClient client;

    public GrpcCommandsAdapter()
    {
        // Insecure credentials give a plaintext connection, so the server must also listen without
        // TLS for calls to succeed.
        var channel = new Channel($"{host}:{port}", ChannelCredentials.Insecure);
        this.client = new TestCell.TestCellClient(channel);
    }

    public bool Abort()
    {
        var parameters = new ParamsAbort();
        // True only when ExecuteCommand hands back a ResponseTestCellController with IsSuccess
        // set; null or any other object falls through to the error log.
        if (this.ExecuteCommand(() => this.client.Abort(parameters, deadline: this.GenerateDeadline(DefaultSecondsUntilCommandTimeout)), nameof(this.Abort)) is ResponseTestCellController response &&
            response.IsSuccess)
        {
            return true;
        }

        Log.Error("Failed to send Abort to the test cell.");
        return false;
    }

    /// <summary>
    /// Calls the stub directly instead of through ExecuteCommand, so any exception, a deadline
    /// timeout included, gives false with no log entry.
    /// </summary>
    public bool ConnectControllerToEndpoint()
    {
        Log.Debug("Sending 'ConnectToEndpoint' command.");
        try
        {
            var parameters = new ParamsConnectToEndpoint();
            var response = this.client.ConnectToEndpoint(
                parameters, 
                deadline: this.GenerateDeadline(DefaultSecondsUntilCommandTimeout));
            // The result is the reply's IsConnected flag, not IsSuccess, so a reply that reports
            // success while the controller is not connected still gives false.
            if (response is ResponseTestCellController controller)
            {
                return controller.IsConnected;
            }
        }
        catch (Exception)
        {
            return false;
        }

        return false;
    }

    /// <summary>
    /// Probes reachability with a status request: any non-null reply counts as connected, whatever
    /// its success flag or content, while an exception is logged and gives false.
    /// </summary>
    public bool ConnectionAttempt()
    {
        Log.Debug("Sending connection command");
        try
        {
            var parameters = new ParamsGetStatus();
            // This reply skips ProtocolResponseCheck, so the probe leaves
            // IsControllerConnectedToEndpoint as it was and never raises the disconnection event.
            var result = this.client.GetStatus(parameters, deadline: this.GenerateDeadline(DefaultSecondsUntilCommandTimeout));

            if (result != null)
            {
                return true;
            }
        }
        catch (Exception ex)
        {
            Log.Error("Connection Attempt exception: " + ex.Message);
        }

        return false;
    }

    public bool GetPidGains(int whichPid, out PidGainsModel pidGains)
    {
        // whichPid is cast to uint; in an unchecked context a negative index such as -1 goes out
        // as 4294967295.
        var parameters = new ParamsGetPidGains
        {
            WhichPid = (uint)whichPid,
        };

        // A null result, a reply of another type, or a reply whose nested Status is not successful
        // all return false with a default model. Unlike GetStatus, this path never updates the
        // endpoint connection flag.
        if (this.ExecuteCommand(() => this.client.GetPidGains(parameters, deadline: this.GenerateDeadline(DefaultSecondsUntilCommandTimeout)), nameof(this.GetPidGains)) is not ResponseGetPidGains response || !response.Status.IsSuccess)
        {
            Log.Error("Failed to get pid gains from test cell.");
            pidGains = new PidGainsModel();
            return false;
        }

        Log.Debug($"{nameof(this.GetPidGains)}: Received {nameof(response.Kp)}={response.Kp}, {nameof(response.Ki)}={response.Ki}, {nameof(response.Kd)}={response.Kd}, {nameof(response.Davg)}={response.Davg}");
        // WhichPID copies the requested index, not a value read from the reply.
        pidGains = new PidGainsModel
        {
            WhichPID = whichPid,
            Kp = response.Kp,
            Ki = response.Ki,
            Kd = response.Kd,
            DAvg = response.Davg,
        };
        return true;
    }

    public bool GetSensorDrive(out SensorDrivesModel sensorDrives)
    {
        var parameters = new ParamsGetSensorDrive();
        // Like the other reads, success needs the typed reply and its nested Status.IsSuccess,
        // unlike the setters, which check IsSuccess on the reply itself.
        if (this.ExecuteCommand(() => this.client.GetSensorDrive(parameters, deadline: this.GenerateDeadline(DefaultSecondsUntilCommandTimeout)), nameof(this.GetSensorDrive)) is not ResponseGetSensorDrive response || !response.Status.IsSuccess)
        {
            Log.Error("Failed to get sensor drive from test cell.");
            sensorDrives = new SensorDrivesModel();
            return false;
        }

        Log.Debug($"{nameof(this.GetSensorDrive)}: Received {nameof(response.BottomCurrent)}={response.BottomCurrent}, {nameof(response.TopCurrent)}={response.TopCurrent}");
        // The currents arrive as uint and are cast to int; in an unchecked context 2147483648
        // becomes -2147483648.
        sensorDrives = new SensorDrivesModel
        {
            BottomCurrent = (int)response.BottomCurrent,
            TopCurrent = (int)response.TopCurrent,
        };
        return true;
    }

    public bool GetSensorGain(out SensorGainsModel sensorGains)
    {
        var parameters = new ParamsGetSensorGain();
        // A failure leaves a default SensorGainsModel in the out parameter, so callers must check
        // the return value rather than the model.
        if (this.ExecuteCommand(() => this.client.GetSensorGain(parameters, deadline: this.GenerateDeadline(DefaultSecondsUntilCommandTimeout)), nameof(this.GetSensorGain)) is not ResponseGetSensorGain response || !response.Status.IsSuccess)
        {
            Log.Error("Failed to get sensor gain from test cell.");
            sensorGains = new SensorGainsModel();
            return false;
        }

        Log.Debug($"{nameof(this.GetSensorGain)}: Received {nameof(response.BottomResistance)}={response.BottomResistance}, {nameof(response.TopResistance)}={response.TopResistance}");
        sensorGains = new SensorGainsModel
        {
            BottomResistance = (int)response.BottomResistance,
            TopResistance = (int)response.TopResistance,
        };
        return true;
    }

    public bool GetSensorTripPoint(out SensorTripPointsModel sensorTripPoints)
    {
        var parameters = new ParamsGetSensorTripPoint();
        if (this.ExecuteCommand(() => this.client.GetSensorTripPoint(parameters, deadline: this.GenerateDeadline(DefaultSecondsUntilCommandTimeout)), nameof(this.GetSensorTripPoint)) is not ResponseGetSensorTripPoint response || !response.Status.IsSuccess)
        {
            Log.Error("Failed to get sensor trip points from test cell.");
            sensorTripPoints = new SensorTripPointsModel();
            return false;
        }

        Log.Debug($"{nameof(this.GetSensorTripPoint)}: Received {nameof(response.BottomCoveredVoltage)}={response.BottomCoveredVoltage}, {nameof(response.BottomUncoveredVoltage)}={response.BottomUncoveredVoltage}, {nameof(response.TopCoveredVoltage)}={response.TopCoveredVoltage}, {nameof(response.TopUncoveredVoltage)}={response.TopUncoveredVoltage}");
        // The four voltages go through the same uint to int cast as the other sensor reads.
        sensorTripPoints = new SensorTripPointsModel
        {
            BottomCoveredVoltage = (int)response.BottomCoveredVoltage,
            BottomUncoveredVoltage = (int)response.BottomUncoveredVoltage,
            TopCoveredVoltage = (int)response.TopCoveredVoltage,
            TopUncoveredVoltage = (int)response.TopUncoveredVoltage,
        };
        return true;
    }

    public bool GetStatus(out StatusModel status)
    {
        var parameters = new ParamsGetStatus();
        // This is the only read that passes the nested status through ProtocolResponseCheck, so it
        // alone updates IsControllerConnectedToEndpoint and can raise the endpoint-disconnected
        // event.
        if (this.ExecuteCommand(() => this.client.GetStatus(parameters, deadline: this.GenerateDeadline(DefaultSecondsUntilCommandTimeout)), nameof(this.GetStatus)) is ResponseGetStatus response &&
            this.ProtocolResponseCheck(response.Status))
        {
            var converted = response.FromGrpc();
            // Even a successful reply returns false with a default StatusModel when the conversion
            // gives null.
            if (converted != null)
            {
                status = converted;
                return true;
            }

            Log.Error("Status conversion was null");
        }

        status = new StatusModel();
        return false;
    }

    public bool GetTemperatureOffset(out double offset)
    {
        var parameters = new ParamsGetTemperatureOffset();
        if (this.ExecuteCommand(() => this.client.GetTemperatureOffset(parameters, deadline: this.GenerateDeadline(DefaultSecondsUntilCommandTimeout)), nameof(this.GetTemperatureOffset)) is not ResponseGetTemperatureOffset response || !response.Status.IsSuccess)
        {
            Log.Error("Failed to get temperature offset from test cell.");
            // The failure value is double.MaxValue rather than 0, so it cannot pass for a real
            // zero offset.
            offset = double.MaxValue;
            return false;
        }

        Log.Debug($"{nameof(this.GetTemperatureOffset)}: Received {nameof(response.Offset)}={response.Offset}, {nameof(response.Offset)}={response.Offset}");
        offset = response.Offset;
        return true;
    }
    public bool GetTemperatureStability(out double stability, out double stabilityBand)
    {
        var parameters = new ParamsGetTemperatureStability();
        if (this.ExecuteCommand(() => this.client.GetTemperatureStability(parameters, deadline: this.GenerateDeadline(DefaultSecondsUntilCommandTimeout)), nameof(this.GetTemperatureStability)) is not ResponseGetTemperatureStability response || !response.Status.IsSuccess)
        {
            Log.Error("Failed to get the test cell stability.");
            // Both failure values are 0, which matches a real zero reading, so only the return
            // value tells failure apart.
            stability = 0;
            stabilityBand = 0;
            return false;
        }

        Log.Debug($"{nameof(this.GetTemperatureStability)}: Received {nameof(response.Stability)}={response.Stability}, {nameof(response.TemperatureBand)}={response.TemperatureBand}");
        stability = response.Stability;
        stabilityBand = response.TemperatureBand;
        return true;
    }

    public bool GetTestCellControllerVersion(out string version)
    {
        var parameters = new ParamsGetVersion();
        // Asks the controller for its own version through GetVersion; on failure the out string is
        // the literal "Error".
        if (this.ExecuteCommand(() => this.client.GetVersion(parameters, deadline: this.GenerateDeadline(DefaultSecondsUntilCommandTimeout)), nameof(this.client.GetVersion)) is not ResponseGetVersion response || !response.Status.IsSuccess)
        {
            version = "Error";
            Log.Error("Failed to get the version of the TestCellController.");
            return false;
        }

        Log.Debug($"Test cell response to {nameof(this.GetTestCellControllerVersion)} is {nameof(response.Version)}={response.Version}");
        version = response.Version;
        return true;
    }

    public bool GetTestCellFirmwareVersion(out string version)
    {
        var parameters = new ParamsGetVersion();
        // Sends the same ParamsGetVersion message, but to the GetTestCellVersion stub, so the
        // result is the cell's firmware version; the success path writes no debug log.
        if (this.ExecuteCommand(() => this.client.GetTestCellVersion(parameters, deadline: this.GenerateDeadline(DefaultSecondsUntilCommandTimeout)), nameof(this.client.GetTestCellVersion)) is not ResponseGetVersion response || !response.Status.IsSuccess)
        {
            Log.Error("Failed to get test cell firmware version.");
            version = "Error";
            return false;
        }

        version =  response.Version;
        return true;
    }

    public bool GetTubeConstants(out TubeConstantsModel constants)
    {
        var parameters = new ParamsGetTubeCalibration();
        // C and E come from the GetTubeCalibration call and are copied as doubles with no cast,
        // unlike the integer sensor reads.
        if (this.ExecuteCommand(() => this.client.GetTubeCalibration(parameters, deadline: this.GenerateDeadline(DefaultSecondsUntilCommandTimeout)), nameof(this.client.GetTubeCalibration)) is not ResponseGetTubeCalibration response || !response.Status.IsSuccess)
        {
            Log.Error("Failed to get tube constants from test cell.");
            constants = new TubeConstantsModel();
            return false;
        }

        Log.Debug($"{nameof(this.GetTubeConstants)}: Received {nameof(response.C)}={response.C}, {nameof(response.E)}={response.E}");
        constants = new TubeConstantsModel
        {
            C = response.C,
            E = response.E,
        };
        return true;
    }

    public bool LogStatus(bool choice)
    {
        // choice is sent as given; the reply only confirms that the controller accepted it.
        var parameters = new ParamsSetOptionLogStatus()
        {
            Choice = choice,
        };

        Log.Debug($"Sending {nameof(this.client.SetOptionLogStatus)} with {nameof(parameters.Choice)}={parameters.Choice}");

        // A reply whose IsSuccess is false counts as failure, as does anything else.
        if (this.ExecuteCommand(() => this.client.SetOptionLogStatus(parameters, deadline: this.GenerateDeadline(DefaultSecondsUntilCommandTimeout)), nameof(this.client.SetOptionLogStatus)) is ResponseTestCellController response && response.IsSuccess)
        {
            return true;
        }

        Log.Error("Failed to update logging of status in the TestCellController.");
        return false;
    }

    public bool SetPidGains(int whichPid, double p, double i, double d, double avg)
    {
        // Gains are sent unchanged, and whichPid gets the same uint cast as in GetPidGains, so the
        // two calls address the same index.
        var parameters = new ParamsSetPidGains
        {
            WhichPid = (uint)whichPid,
            Kp = p,
            Ki = i,
            Kd = d,
            Davg = avg,
    };

        // Setter replies carry IsSuccess directly on ResponseTestCellController, with no nested
        // Status as the read replies have.
        if (this.ExecuteCommand(() => this.client.SetPidGains(parameters, deadline: this.GenerateDeadline(DefaultSecondsUntilCommandTimeout)), nameof(this.SetPidGains)) is ResponseTestCellController response && response.IsSuccess)
        {
            return true;
        }

        Log.Error("Failed to set pid gains.");
        return false;
    }

    public bool SetSensorDrive(int bottomCurrent, int topCurrent)
    {
        // Negative ints wrap when cast to uint in an unchecked context, so -1 reaches the cell as
        // 4294967295.
        var parameters = new ParamsSetSensorDrive
        {
            BottomCurrent = (uint)bottomCurrent,
            TopCurrent = (uint)topCurrent,
        };

        if (this.ExecuteCommand(() => this.client.SetSensorDrive(parameters, deadline: this.GenerateDeadline(DefaultSecondsUntilCommandTimeout)), nameof(this.SetSensorDrive)) is ResponseTestCellController response && response.IsSuccess)
        {
            return true;
        }

        Log.Error("Failed to set sensor drive.");
        return false;
    }

    public bool SetSensorGain(int bottomResistance, int topResistance)
    {
        // Resistances get the same int to uint cast, and the same wrap for negatives, as
        // SetSensorDrive.
        var parameters = new ParamsSetSensorGain
        {
            BottomResistance = (uint)bottomResistance,
            TopResistance = (uint)topResistance,
        };

        if (this.ExecuteCommand(() => this.client.SetSensorGain(parameters, deadline: this.GenerateDeadline(DefaultSecondsUntilCommandTimeout)), nameof(this.SetSensorGain)) is ResponseTestCellController response && response.IsSuccess)
        {
            return true;
        }

        Log.Error("Failed to set sensor gain.");
        return false;
    }

    public bool SetSensorTripPoint(int bottomCoveredVoltage, int bottomUncoveredVoltage, int topCoveredVoltage, int topUncoveredVoltage)
    {
        // Each of the four voltages is cast to uint separately, so one negative value wraps
        // without affecting the others.
        var parameters = new ParamsSetSensorTripPoint
        {
            BottomCoveredVoltage = (uint)bottomCoveredVoltage,
            BottomUncoveredVoltage = (uint)bottomUncoveredVoltage,
            TopCoveredVoltage = (uint)topCoveredVoltage,
            TopUncoveredVoltage = (uint)topUncoveredVoltage,
        };

        if (this.ExecuteCommand(() => this.client.SetSensorTripPoint(parameters, deadline: this.GenerateDeadline(DefaultSecondsUntilCommandTimeout)), nameof(this.SetSensorTripPoint)) is ResponseTestCellController response && response.IsSuccess)
        {
            return true;
        }

        Log.Error("Failed to set sensor trip points.");
        return false;
    }

    public bool SetTemperature(double temperature)
    {
        // The setpoint goes out as given; no range check is done here.
        var parameters = new ParamsSetTemperature
        {
            Temperature = temperature,
        };

        if (this.ExecuteCommand(() => this.client.SetTemperature(parameters, deadline: this.GenerateDeadline(DefaultSecondsUntilCommandTimeout)), nameof(this.SetTemperature)) is ResponseTestCellController response && response.IsSuccess)
        {
            return true;
        }

        Log.Error("Failed to set the test cell temperature.");
        return false;
    }

    public bool SetTemperatureCalibration(double referenceThermometerTemp)
    {
        // Only the reference thermometer reading is sent; nothing is computed locally.
        var parameters = new ParamsSetTemperatureCalibration
        {
            ReferenceThermometerTemp = referenceThermometerTemp,
        };

        if (this.ExecuteCommand(() => this.client.SetTemperatureCalibration(parameters, deadline: this.GenerateDeadline(DefaultSecondsUntilCommandTimeout)), nameof(this.SetTemperatureCalibration)) is ResponseTestCellController response && response.IsSuccess)
        {
            return true;
        }

        Log.Error("Failed to set temperature calibration parameters.");
        return false;
    }

    public bool SetTemperatureStability(double stability, double stabilityBand)
    {
        // stabilityBand travels in the TemperatureBand field, the same field
        // GetTemperatureStability reads back.
        var parameters = new ParamsSetTemperatureStability
        {
            Stability = stability,
            TemperatureBand = stabilityBand,
        };

        if (this.ExecuteCommand(() => this.client.SetTemperatureStability(parameters, deadline: this.GenerateDeadline(DefaultSecondsUntilCommandTimeout)), nameof(this.SetTemperatureStability)) is ResponseTestCellController response && response.IsSuccess)
        {
            return true;
        }

        Log.Error("Failed to set the temperature stability");
        return false;
    }

    public bool SetTubeCalibration(double c, double e)
    {
        // c and e are sent unchanged, matching what GetTubeConstants returns.
        var parameters = new ParamsSetTubeCalibration
        {
            C = c,
            E = e,
        };

        if (this.ExecuteCommand(() => this.client.SetTubeCalibration(parameters, deadline: this.GenerateDeadline(DefaultSecondsUntilCommandTimeout)), nameof(this.SetTubeCalibration)) is ResponseTestCellController response && response.IsSuccess)
        {
            return true;
        }

        Log.Error("Failed to set tube calibration parameters.");
        return false;
    }

    public bool StartDrop()
    {
        var parameters = new ParamsStartDrop();
        // A reply of the right type returns its nested IsSuccess, and a refusal is logged only at
        // debug level with its ErrorMessage. The error log is reached only when the result is null
        // or of another type.
        if (this.ExecuteCommand(() => this.client.StartDrop(parameters, deadline: this.GenerateDeadline(DefaultSecondsUntilCommandTimeout)), nameof(this.StartDrop)) is ResponseStartDrop response)
        {
            var result = response.Status.IsSuccess;

            if (!result)
            {
                Log.Debug($"Start drop returned isSuccess = {result}, error message: {response.Status.ErrorMessage}");
            }
            
            return result;
        }

        Log.Error("Failed to tell the test cell to start the drop.");
        return false;
    }

    /// <summary>
    /// gRPC deadlines are absolute UTC times; a call made at 10:00:00 UTC with the default gets a
    /// deadline of 10:00:02.
    /// </summary>
    private DateTime GenerateDeadline(int secondsFromNow = DefaultSecondsUntilCommandTimeout)
    {
        return DateTime.UtcNow.AddSeconds(secondsFromNow);
    }

    /// <summary>
    /// Validates a nested reply status and keeps IsControllerConnectedToEndpoint in step with it; a
    /// null status returns false and leaves the flag as it was.
    /// </summary>
    private bool ProtocolResponseCheck(ResponseTestCellController response)
    {
        if (response == null)
        {
            Log.Error("Response was null");
            return false;
        }

        // The event fires only when the flag goes from true to false: if it was already false,
        // further disconnected replies raise nothing. This test must come before the assignment
        // below, or the change could not be seen.
        if (this.IsControllerConnectedToEndpoint && !response.IsConnected)
        {
            this.OnControllerEndpointDisconnected(EventArgs.Empty);
        }

        // The flag is updated before the success check, so a failed reply still records the
        // connection state it reports.
        this.IsControllerConnectedToEndpoint = response.IsConnected;

        if (!response.IsSuccess)
        {
            Log.Error("Communication with TestCellController failed with: " + response.ErrorMessage);
            return false;
        }

        return true;
    }
}
