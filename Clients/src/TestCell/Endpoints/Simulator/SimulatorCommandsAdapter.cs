/*
 * Simulates a test cell controller in memory. Set methods store values that the matching Get
 * methods return, and every call reports success except a PID lookup or update for an unknown id.
 * StartDrop marks the status as Dropping, and a one-shot timer puts it back to Idle after
 * SampleDropDelayMs. Abort, LogStatus and SetTemperatureStability do nothing but return true.
 */
using System.Collections.Generic;
using System.Linq;
using Fennotor;
using ClientsShared.TestCell.Models;
using ClientsShared.TestCell.Models.Status;
using Timer = System.Timers.Timer;

namespace Clients.TestCell.Endpoints.Simulator
{
    internal class SimulatorCommandsAdapter : CommandExecutorEndpointAdapterBase, ITestCellCommands
    {
        /// <summary>
        /// Keyed by WhichPID. The constructor seeds ids 0 and 1 and nothing adds more, so those are
        /// the only ids the PID methods accept.
        /// </summary>
        private readonly List<PidGainsModel> pidGainsList = new();

        private StatusModel currentStatus;
        private SensorDrivesModel sensorDrives;
        private SensorGainsModel sensorGains;
        private SensorTripPointsModel sensorTripPoints;
        private double temperatureOffset;
        private Timer timer;
        private TubeConstantsModel tubeConstants;

        public SimulatorCommandsAdapter()
        {
            // Starts slightly below target and marked stable. SetTemperatureCalibration measures
            // its offset from this Actual value of 99.99.
            this.currentStatus = new StatusModel
            {
                Temperature = new TemperatureStatus
                {
                    Actual = 99.99,
                    Target = 100.00,
                    IsStable = true
                }
            };

            this.tubeConstants = new TubeConstantsModel
            {
                C = 1.0,
                E = 0.0
            };

            this.sensorDrives = new SensorDrivesModel
            {
                BottomCurrent = 1,
                TopCurrent = 2
            };

            this.sensorGains = new SensorGainsModel
            {
                BottomResistance = 3,
                TopResistance = 4
            };

            this.sensorTripPoints = new SensorTripPointsModel
            {
                BottomCoveredVoltage = 5,
                BottomUncoveredVoltage = 6,
                TopCoveredVoltage = 7,
                TopUncoveredVoltage = 8
            };

            this.pidGainsList.Add(new PidGainsModel
            {
                WhichPID = 0,
                Kp = 9,
                Ki = 10,
                Kd = 11,
                DAvg = 12
            });

            this.pidGainsList.Add(new PidGainsModel
            {
                WhichPID = 1,
                Kp = 13,
                Ki = 14,
                Kd = 15,
                DAvg = 16
            });

            // One-shot timer ends a simulated drop. StartDrop reads SampleDropDelayMs into the
            // interval, so a delay set after construction applies to the next drop.
            this.timer = new Timer
            {
                Interval = SampleDropDelayMs,
                AutoReset = false
            };

            this.timer.Elapsed += Timer_Elapsed;
        }

        /// <summary>
        /// Zero makes StartDrop finish the drop at once instead of arming the timer.
        /// </summary>
        public int SampleDropDelayMs { get; set; } = 15000;

        public bool Abort()
        {
            return true;
        }

        /// <summary>
        /// Sets the inherited flag, which EndpointAdapterBase lets only subclasses write.
        /// </summary>
        public bool ConnectControllerToEndpoint()
        {
            IsControllerConnectedToEndpoint = true;
            return true;
        }

        /// <summary>
        /// Answers true at once, so a ControllerConnector polling this check succeeds on its first
        /// try.
        /// </summary>
        public bool ConnectionAttempt()
        {
            return true;
        }

        /// <summary>
        /// Returns a copy of the stored gains, as PidGainsModel is a struct; only SetPidGains
        /// changes the simulator's gains.
        /// </summary>
        public bool GetPidGains(int whichPid, out PidGainsModel pidGains)
        {
            // Assigned first because out parameters must be set before the early return. An
            // unknown id yields the default value together with false.
            pidGains = default;

            if(!pidGainsList.Any(x => x.WhichPID == whichPid))
            {
                Log.Error($"The requested pid {whichPid} does not exist.");
                return false;
            }

            pidGains = pidGainsList.First(x => x.WhichPID == whichPid);
            return true;
        }

        /// <summary>
        /// These getters hand out copies of the stored structs; later Set calls do not change a
        /// value returned earlier.
        /// </summary>
        public bool GetSensorDrive(out SensorDrivesModel sensorDrives)
        {
            sensorDrives = this.sensorDrives;
            return true;
        }

        public bool GetSensorGain(out SensorGainsModel sensorGains)
        {
            sensorGains = this.sensorGains;
            return true;
        }

        public bool GetSensorTripPoint(out SensorTripPointsModel sensorTripPoints)
        {
            sensorTripPoints = this.sensorTripPoints;
            return true;
        }

        /// <summary>
        /// StatusModel is a class, since Status derives from it, so this hands out the simulator's
        /// own object. StartDrop, the timer and SetTemperature later change what a caller holds.
        /// </summary>
        public bool GetStatus(out StatusModel status)
        {
            status = this.currentStatus;
            return true;
        }

        public bool GetTemperatureOffset(out double offset)
        {
            offset = this.temperatureOffset;
            return true;
        }

        /// <summary>
        /// Reports zero for both values whatever SetTemperatureStability was given, because neither
        /// is stored.
        /// </summary>
        public bool GetTemperatureStability(out double stability, out double stabilityBand)
        {
            stability = 0;
            stabilityBand = 0;
            return true;
        }

        /// <summary>
        /// These are fixed strings, and nothing changes them.
        /// </summary>
        public bool GetTestCellControllerVersion(out string version)
        {
            version = "simulated";
            return true;
        }

        public bool GetTestCellFirmwareVersion(out string version)
        {
            version = "none";
            return true;
        }

        public bool GetTubeConstants(out TubeConstantsModel constants)
        {
            constants = this.tubeConstants;
            return true;
        }

        public bool LogStatus(bool choice)
        {
            return true;
        }

        public bool SetPidGains(int whichPid, double p, double i, double d, double avg)
        {
            // Any and First each scan the list, so an unknown id is caught before First could
            // throw.
            if (!pidGainsList.Any(x => x.WhichPID == whichPid))
            {
                Log.Error($"The requested pid {whichPid} does not exist.");
                return false;
            }

            // The changed value is stored back at the index of the same id, which keeps the list
            // updated when First hands out a copy.
            var pidGains = pidGainsList.First(x => x.WhichPID == whichPid);

            pidGains.WhichPID = whichPid;
            pidGains.Kp = p;
            pidGains.Ki = i;
            pidGains.Kd = d;
            pidGains.DAvg = avg;
            pidGainsList[pidGainsList.FindIndex(x => x.WhichPID == whichPid)] = pidGains;
            return true;
        }

        /// <summary>
        /// Each setter writes straight into the stored fields without range checks, so any int is
        /// kept as given.
        /// </summary>
        public bool SetSensorDrive(int bottomCurrent, int topCurrent)
        {
            this.sensorDrives.BottomCurrent = bottomCurrent;
            this.sensorDrives.TopCurrent = topCurrent;
            return true;
        }

        public bool SetSensorGain(int bottomResistance, int topResistance)
        {
            this.sensorGains.BottomResistance = bottomResistance;
            this.sensorGains.TopResistance = topResistance;
            return true;
        }

        public bool SetSensorTripPoint(int bottomCoveredVoltage, int bottomUncoveredVoltage, int topCoveredVoltage, int topUncoveredVoltage)
        {
            this.sensorTripPoints.BottomCoveredVoltage = bottomCoveredVoltage;
            this.sensorTripPoints.BottomUncoveredVoltage = bottomUncoveredVoltage;
            this.sensorTripPoints.TopCoveredVoltage = topCoveredVoltage;
            this.sensorTripPoints.TopUncoveredVoltage = topUncoveredVoltage;
            return true;
        }

        /// <summary>
        /// Target and Actual both jump to the requested value and stay stable; only Internal is
        /// carried over from the old reading. For example, SetTemperature(40) gives Actual 40 and
        /// Target 40 at once.
        /// </summary>
        public bool SetTemperature(double temperature)
        {
            this.currentStatus.Temperature = new TemperatureStatus
            {
                Target = temperature,
                Actual = temperature,
                IsStable = true,
                Internal = this.currentStatus.Temperature.Internal
            };

            return true;
        }

        /// <summary>
        /// The offset is the reference minus the current Actual. With the starting Actual of 99.99,
        /// a reference of 100.5 stores an offset of 0.51 for GetTemperatureOffset.
        /// </summary>
        public bool SetTemperatureCalibration(double referenceThermometerTemp)
        {
            this.temperatureOffset = referenceThermometerTemp - currentStatus.Temperature.Actual;
            return true;
        }

        public bool SetTemperatureStability(double stability, double stabilityBand)
        {
            return true;
        }

        public bool SetTubeCalibration(double c, double e)
        {
            this.tubeConstants.C = c;
            this.tubeConstants.E = e;
            return true;
        }

        /// <summary>
        /// With the default 15000, the status reads Dropping until the timer fires about 15 seconds
        /// later. With 0, it reads Dropping only for the moment before this method returns.
        /// </summary>
        public bool StartDrop()
        {
            this.currentStatus.CurrentOperation = TestState.Dropping;

            if (SampleDropDelayMs != 0)
            {
                // Setting the interval restarts a running timer, so only an idle one takes it.
                if (!this.timer.Enabled)
                {
                    this.timer.Interval = SampleDropDelayMs;
                }

                this.timer.Start();
            }
            else
            {
                this.currentStatus.CurrentOperation = TestState.Idle;
            }

            return true;
        }

        /// <summary>
        /// Ends the drop. System.Timers.Timer raises this on a thread-pool thread because no
        /// synchronizing object is set.
        /// </summary>
        private void Timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            this.currentStatus.CurrentOperation = TestState.Idle;
        }
    }
}
