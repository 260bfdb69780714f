namespace MyDrive
{
    /// <summary>
    /// TMCL opcodes sent in the low six bits of a command word (see MbusCom_M.SendTmclCommand).
    /// Standard TMCL numbers where TMCL has them; the register commands use free opcodes.
    /// </summary>
    public enum Instructions : byte
    {
        MST = 3,
        MVP = 4,
        SAP = 5,
        GAP = 6,
        SGP = 9,
        STR = 50,
        GTR = 51,
        SFPR = 52,
        GFPR = 53,
    }

    /// <summary>
    /// TMCL axis parameter numbers used by MNetAxis. Standard TMCL numbers where TMCL has them.
    /// </summary>
    public enum Params : byte
    {
        TargetPosition = 0,
        ActualPosition = 1,
        MAX_VEL = 4,
        AccDec = 5,
        MaximumCurrent = 6,
        StandbyCurrent = 7,
        RAMP_V_DEC = 20,
        SHUTDOWN = 21,
        EncoderResolution = 22,
        GearRatio = 23,
        PositionWindow = 24,
        PositionCorrectionTolerance = 25,
        ClosedLoopEnabled = 26,
        ClosedLoopInitFlag = 27,
        ClosedLoopStartUp = 28,
        InitCurrentGain = 29,
        ActualCurrentScale = 30,
        PositionGain = 31,
        ClosedLoopCurrentMinimum = 32,
        ClosedLoopCurrentMaximum = 33,
        ClosedLoopUpscaleDelay = 34,
        ClosedLoopDownscaleDelay = 35,
        AlarmReset = 36,
        AlarmCode = 37,
        TargetCounter = 38,
        CommandCounter = 39,
        EncoderCounter = 40,
        MaxErrorCounter = 41,
        ErrorCounter = 42,
        PositionDeviation = 43,
        DdaErrors = 44,
        START_VEL = 130,
        RampMode = 138,
        Microsteps = 140,
        VSense = 179,
        ActualScale = 180,
        BoostCurrent = 200,
        DriverFlags = 208,
        EncoderPosition = 209,
        MaxPositionDeviation = 212,
        PowerDownDelay = 214,
    }

    /// <summary>Values of the RampMode axis parameter; the drive reports 0 for its internal ramp.</summary>
    public enum RampModes : byte
    {
        Internal = 0,
        Velocity = 2,
    }

    /// <summary>Type field of the SGP command.</summary>
    public enum SgpType : byte
    {
        Flash = 0,
    }
}
