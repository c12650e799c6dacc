/*
 * Declares the test-cell controller commands. Each reports success as a bool, returns readings
 * through out parameters and takes settings as separate numbers rather than models.
 */
using ClientsShared.TestCell.Models;
using ClientsShared.TestCell.Models.Status;

namespace Clients.TestCell;

public interface ITestCellCommands
{
    bool Abort();

    bool ConnectControllerToEndpoint();

    bool ConnectionAttempt();

    /// <summary>
    /// GetPidGains and SetPidGains both take whichPid, so a read-back must use the same selector as
    /// the write.
    /// </summary>
    bool GetPidGains(int whichPid, out PidGainsModel pidGains);

    bool GetSensorDrive(out SensorDrivesModel sensorDrives);

    bool GetSensorGain(out SensorGainsModel sensorGains);

    bool GetSensorTripPoint(out SensorTripPointsModel sensorTripPoints);

    bool GetStatus(out StatusModel status);

    bool GetTemperatureOffset(out double offset);

    /// <summary>
    /// Stability and its band are read as a pair and set as a pair by SetTemperatureStability.
    /// </summary>
    bool GetTemperatureStability(out double stability, out double stabilityBand);

    bool GetTestCellControllerVersion(out string version);

    bool GetTestCellFirmwareVersion(out string version);

    bool GetTubeConstants(out TubeConstantsModel constants);

    bool LogStatus(bool choice);

    bool SetPidGains(int whichPid, double p, double i, double d, double avg);

    bool SetSensorDrive(int bottomCurrent, int topCurrent);

    bool SetSensorGain(int bottomResistance, int topResistance);

    /// <summary>
    /// All four voltages are int and follow the order bottom covered, bottom uncovered, top
    /// covered, top uncovered, so swapped arguments still compile.
    /// </summary>
    bool SetSensorTripPoint(int bottomCoveredVoltage,
        int bottomUncoveredVoltage,
        int topCoveredVoltage,
        int topUncoveredVoltage);

    bool SetTemperature(double temperature);

    bool SetTemperatureCalibration(double referenceThermometerTemp);

    bool SetTemperatureStability(double stability, double stabilityBand);

    bool SetTubeCalibration(double c, double e);

    bool StartDrop();
}
