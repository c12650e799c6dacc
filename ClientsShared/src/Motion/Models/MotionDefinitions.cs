namespace ClientsShared.Motion.Models
{
    /// <summary>
    /// Represents all <see cref="MotionBits"/> directional states.
    /// </summary>
    public enum DirectionMotor
    {
        /// <summary>
        /// Uses -1 and +1, not the 0 and 1 of Grpc.Direction. Casting between the two turns
        /// Negative into an undefined value.
        /// </summary>
        Negative = -1,
        Positive = 1
    }

    /// <summary>
    /// Represents all motion bits on the hardware.
    /// </summary>
    public enum MotionBits
    {
        /// <summary>
        /// Each number is a fixed hardware bit index. The gaps are kept as UnusedN so that no later
        /// index shifts. InvalidBit is no bit at all, the default for a limit switch not yet set.
        /// </summary>
        InvalidBit = -1,
        Unused0 = 0,
        Unused1 = 1,
        Unused2 = 2,
        Fault = 3,
        Tray2LimitMax = 4,
        Tray1LimitMax = 5,
        Tray2LimitMin = 6,
        Tray1LimitMin = 7,
        Tray2LowPower = 8,
        Tray2 = 9,
        Unused10 = 10,
        Unused11 = 11,
        Unused12 = 12,
        Unused13 = 13,
        Tray1 = 14,
        Tray1LowPower = 15,
        CarrierPowerGood = 16,
        VacuumPumpPowerGood = 17,
        KMotionPower = 18,
        Airknife = 19,
        Unused20 = 20,
        RedLed = 21,
        WastePowerGood = 22,
        BlueLed = 23,
        Waste = 24,
        GreenLed = 25,
        VolumeLimit = 26,
        Gantry = 27,
        GantryFault = 28,
        HeightLimit = 29,
        GantryLimit = 30,
        TestCellPowerGood = 31,
        GantryPowerGood = 32,
        Syringe = 33,
        GantryPower = 34,
        TestCellPower = 35,
        Unused36 = 36,
        Unused37 = 37,
        Unused38 = 38,
        Unused39 = 39,
        Unused40 = 40,
        Unused41 = 41,
        GantryLowPower = 42,
        SyringeLowPower = 43,
        Unused44 = 44,
        Unused45 = 45,
        Unused46 = 46,
        Unused47 = 47,
        AllAxesPowerOff = 48,
        AllAxesPowerOn = 49
    }

    /// <summary>
    /// Represents all mode types for motion bits.
    /// </summary>
    public enum DirectionBit
    {
        /// <summary>
        /// Input is 0, so an unset DirectionBit reads as Input.
        /// </summary>
        Input,
        Output
    }

    /// <summary>
    /// Represents motion stop-immediate modes.
    /// </summary>
    public enum StopImmediateMode
    {
        /// <summary>
        /// Must match Grpc.StopImmediateMode number for number, so change both together.
        /// </summary>
        StopMotion = 0,
        ResumeMotion = 1,
        ClearFeedHold = 2
    }
}
