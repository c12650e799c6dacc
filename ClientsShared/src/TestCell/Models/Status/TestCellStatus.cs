namespace ClientsShared.TestCell.Models.Status
{
    /// <summary>
    /// Sensor types for each inner electrode
    /// </summary>
    public enum SensorType
    {
        /// <summary>
        /// Optical is 0, so an unset SensorType reads as Optical, not Failed.
        /// </summary>
        Optical = 0,
        Impedance,
        Capacitive,
        /// <summary>
        /// Values are implicit (Impedance 1, Capacitive 2, Failed 3). A member inserted above
        /// shifts these numbers.
        /// </summary>
        Failed
    }

    /// <summary>
    /// Represents the current test state from the TestCellStatus.
    /// </summary>
    public enum TestState
    {
        /// <summary>
        /// Idle is 0, the value of an unset TestState. The rest follow implicitly as 1 to 5.
        /// </summary>
        Idle,
        Started,
        Waiting,
        Finished,
        Failed,
        /// <summary>
        /// Empty is 5, after Failed. Add new states at the end so existing numbers keep their
        /// meaning.
        /// </summary>
        Empty,
        Dropping
    }

    /// <summary>
    /// Enum for RTD connection results.
    /// </summary>
    public enum Rtd
    {
        /// <summary>
        /// Tree not initialized.
        /// </summary>
        NotInit = 0,

        /// <summary>
        /// Model found, Configure Sequence executing.
        /// </summary>
        InProgress = 1,

        /// <summary>
        /// ConnectOpen (True/False)
        /// </summary>
        Done,

        /// <summary>
        /// Model error from Comm Failed bit being True.
        /// </summary>
        CommFailed,

        /// <summary>
        /// Model error from Configure Method Failed bit being True.
        /// </summary>
        ConfigureFailed
    }

    /// <summary>
    /// Enum of possible heater results.
    /// </summary>
    public enum Heat
    {
        /// <summary>
        /// Tree not initialized.
        /// </summary>
        NotInit = 0,

        /// <summary>
        /// Model found, Configure Sequence executing.
        /// </summary>
        InProgress = 1,

        /// <summary>
        /// Model has parsed the .con file successfully.
        /// </summary>
        Done,

        /// <summary>
        /// Low Pot Supply Voltage Found in .con file.
        /// </summary>
        LowVoltage,

        /// <summary>
        /// High Current limit found. Configuration is unsafe.
        /// </summary>
        OverCurrent,

        /// <summary>
        /// Resistance above spec found in .con file.
        /// </summary>
        ResistanceHigh,

        /// <summary>
        /// Resistance in .con file is below spec.
        /// </summary>
        ResistanceLow,

        /// <summary>
        /// PID control cannot be performed due to current delta.
        /// </summary>
        NoControl,

        /// <summary>
        /// Input resistance above spec found in .con file
        /// </summary>
        InputResistanceHigh
    }

    /// <summary>
    /// Enum for possible Tube test connection results.
    /// </summary>
    public enum Tube
    {
        /// <summary>
        /// Tree not initialized.
        /// </summary>
        NotInit = 0,

        /// <summary>
        /// Model found, Configure Sequence executing.
        /// </summary>
        InProgress = 1,

        /// <summary>
        /// Model found, and no connection errors detected.
        /// </summary>
        Done,

        /// <summary>
        /// Top is uncovered or part of the configuration contains invalid values.
        /// </summary>
        Uncovered,

        /// <summary>
        /// Top electrode is above threshold.
        /// </summary>
        TopControl,

        /// <summary>
        /// Top electrode is below threshold.
        /// </summary>
        TopBleed,

        /// <summary>
        /// Bottom electrode is above threshold.
        /// </summary>
        BottomControl,

        /// <summary>
        /// Bottom electrode is below threshold
        /// </summary>
        BottomBleed,

        /// <summary>
        /// DAC voltage applied is at its threshold.
        /// </summary>
        DacFailed,

        /// <summary>
        /// Pot voltage applied is at its threshold.
        /// </summary>
        PotFailed,

        /// <summary>
        /// Test stopped at Configured stage.
        /// </summary>
        FailedTest
    }
}
