/*
 * Turns property reads and writes on one drive axis into TMCL get and set parameter commands, sent
 * over a shared MbusCom_M link. Most settable properties write through SetAxisParameter, which
 * throws on any non-zero result, and update their cache only after that. Initialize fills the
 * caches from the drive, reading EncoderResolution before the values that are converted with it.
 * Position, window, deviation and tolerance values are converted between user units (encoder
 * counts or gearRatio units) and drive units of 51200. Moves and Stop use the Axis base's strVel,
 * maxVel, tacc, tdec and moveMode together with the cached rampMode, which changes only when
 * RampMode is set or read.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace MyDrive
{
    /// <summary>
    /// Axis backed by a TMCL-over-Modbus drive. Setters write to the drive first and cache the
    /// value only if the write succeeds; unless a getter reads the drive itself, it returns the
    /// cached value loaded by Initialize.
    /// </summary>
    public class MNetAxis : Axis
    {
        /// <summary>
        /// Set to "Axis" plus the axis number by the constructor, for example "Axis2", and returned
        /// by ToString.
        /// </summary>
        public string Alias { get; set; }

        /// <summary>
        /// The state belongs to the shared link, so every axis built on the same MbusCom_M reports
        /// the same value.
        /// </summary>
        public override bool MbusConnected
        {
            get { return mbusCom.Connected; }
        }

        /// <summary>
        /// MotorName and MotorFrameSize are kept only in memory; no code here sends them to the
        /// drive.
        /// </summary>
        public string MotorName { get; set; } = "Default";
        public int MotorFrameSize { get; set; } = 0;


        /// <summary>
        /// Bit flags, so several alarms can be active at the same time.
        /// </summary>
        [Flags]
        public enum AlarmCode : uint
        {
            /// <summary>
            /// GetAlarmCode casts the raw drive value to this type, so a set bit beyond these six
            /// shows up as an unnamed numeric flag.
            /// </summary>
            [Description("No Error")]
            None = 0,
            [Description("Init Closed Loop Error")]
            InitClosedLoopError = 1 << 0,
            [Description("Driver Alarm(OT) ON")]
            DriverOT = 1 << 1,
            [Description("Driver Alarm(OTPW) ON")]
            DriverOTPW = 1 << 2,
            [Description("Driver Alarm(S2GA) ON")]
            DriverS2GA = 1 << 3,
            [Description("Driver Alarm(S2GB) ON")]
            DriverS2GB = 1 << 4,
            [Description("Deviation Error")]
            DeviationError = 1 << 5,
        }

        /// <summary>
        /// Bit positions as reported by the drive's AlarmReset parameter in GetIoStatus; bits 2 to
        /// 12 are not named.
        /// </summary>
        [Flags]
        public enum IoStatus : ushort
        {
            /// <summary>
            /// GetIoStatus casts the read value straight to this ushort enum, so only its low 16
            /// bits are kept, unnamed bits included.
            /// </summary>
            None = 0,
            RDY = 1 << 0,
            ALM = 1 << 1,
            INP = 1 << 13,
            SVON = 1 << 14,
            RALM = 1 << 15,
        }


        /// <summary>
        /// Shared and not owned: this class never connects or disconnects it, and every command on
        /// this axis goes through it.
        /// </summary>
        private MbusCom_M mbusCom;

        /// <summary>
        /// Only stores its arguments and sends nothing to the drive, so every cache holds its
        /// default until Initialize or a setter runs.
        /// </summary>
        public MNetAxis(MbusCom_M mbusCom, ushort axisNo)
        {
            this.mbusCom = mbusCom;
            this.AxisNo = axisNo;
            this.Alias = string.Format("Axis{0}", axisNo);
        }

        public override string ToString()
        {
            return Alias;
        }


        /// <summary>
        /// Initialize does not load this value, so the getter returns 0 until the setter has run
        /// once.
        /// </summary>
        private byte microsteps;
        public byte Microsteps
        {
            get { return microsteps; }
            set
            {
                System.Diagnostics.Debug.WriteLine(string.Format("Set Microsteps: {0}", value));
                SetAxisParameter((byte)Params.Microsteps, value);
                microsteps = value;
            }
        }

        // 1. Closed Loop
        private byte currentScale;
        /// <summary>
        /// Writes the ActualCurrentScale parameter, which Initialize also reads back into
        /// currentScale.
        /// </summary>
        public override byte RunCurrentGain
        {
            get { return currentScale; }
            set
            {
                if (value > 31) throw new ArgumentOutOfRangeException("RunCurrentGain", "Range: 0...31");
                SetAxisParameter((byte)Params.ActualCurrentScale, value);
                currentScale = value;
                System.Diagnostics.Debug.WriteLine(string.Format("Set {0}: {1}", "RunCurrentGain", currentScale));
            }
        }
        private byte initCurrentGain;
        public override byte InitCurrentGain
        {
            get { return initCurrentGain; }
            set
            {
                if (value > 31) throw new ArgumentOutOfRangeException("InitCurrentGain", "Range: 0...31");
                SetAxisParameter((byte)Params.InitCurrentGain, value);
                initCurrentGain = value;
                System.Diagnostics.Debug.WriteLine(string.Format("Set {0}: {1}", "InitCurrentGain", initCurrentGain));
            }
        }
        /// <summary>
        /// Caches the raw drive value, which is eight times the user value in closed-loop mode.
        /// Initialize does not load it, so it reads 0 until set.
        /// </summary>
        private byte runCurrent;
        public byte RunCurrent
        {
            get
            {
                // In closed-loop mode the drive value is eight times the user value of 0 to 31.
                // For example, 31 is stored as 248 and read back as 31. The getter uses the
                // current mode, so changing ClosedLoopEnabled reinterprets the cached value.
                if (closedLoopEnabled)
                    return (byte)(runCurrent / 8);
                else
                    return runCurrent;
            }
            set
            {
                if (closedLoopEnabled)
                {
                    if (value > 31) throw new ArgumentOutOfRangeException("RunCurrent", "Range: 0...31");
                    // The 0 to 31 check keeps value * 8 within a byte: the largest result is 248.
                    SetAxisParameter((byte)Params.MaximumCurrent, (byte)(value * 8));
                    runCurrent = (byte)(value * 8);
                }
                else
                {
                    SetAxisParameter((byte)Params.MaximumCurrent, value);
                    runCurrent = value;
                }
                System.Diagnostics.Debug.WriteLine(string.Format("Set RunCurrent: {0}", runCurrent));
            }
        }
        /// <summary>
        /// StandbyCurrent, BoostCurrent and PowerDownDelay do no range check here, so the drive's
        /// return code decides whether a value is accepted. Initialize does not load them.
        /// </summary>
        private byte standbyCurrent;
        public byte StandbyCurrent
        {
            get { return standbyCurrent; }
            set
            {
                SetAxisParameter((byte)Params.StandbyCurrent, value);
                standbyCurrent = value;
            }
        }
        private byte boostCurrent;
        public byte BoostCurrent
        {
            get { return boostCurrent; }
            set
            {
                SetAxisParameter((byte)Params.BoostCurrent, value);
                boostCurrent = value;
            }
        }
        private ushort powerDownDelay;
        public ushort PowerDownDelay
        {
            get { return powerDownDelay; }
            set
            {
                // The ushort is widened to the uint that SetAxisParameter takes.
                SetAxisParameter((byte)Params.PowerDownDelay, value);
                powerDownDelay = value;
            }
        }
        /// <summary>
        /// The cache keeps the user value in encoder counts. The drive gets the converted value.
        /// </summary>
        private uint positionWindow;
        public override uint PositionWindow
        {
            get { return positionWindow; }
            set
            {
                // Converted to drive units of 51200 per revolution, with half a count added before
                // rounding. For example, value 10 at 4000 counts gives round(51200 × 10.5 / 4000)
                // = 134. encoderResolution must be set first; with 0 the division gives infinity.
                SetAxisParameter((byte)Params.PositionWindow, (uint)Math.Round(51200 * (value + 0.5) / encoderResolution));
                positionWindow = value;
            }
        }
        /// <summary>
        /// Loaded by Initialize as the raw drive value, with no conversion, because the setter
        /// writes it unchanged.
        /// </summary>
        private uint positionGain;
        public override uint PositionGain 
        {
            get { return positionGain; }
            set
            {
                // value < 0 can never be true for a uint; only the 24-bit upper bound is checked.
                if (value < 0 || value > 0xffffff) throw new ArgumentOutOfRangeException("PositionGain", "Range: 0...16777215");
                SetAxisParameter((byte)Params.PositionGain, value);
                positionGain = value;
            }
        }
        private byte closedLoopCurrentMinimum;
        /// <summary>
        /// Maps to the ClosedLoopCurrentMinimum parameter. MaximumCurrent below maps to
        /// ClosedLoopCurrentMaximum in the same way.
        /// </summary>
        public override byte MinimumCurrent
        {
            get { return closedLoopCurrentMinimum; }
            set
            {
                SetAxisParameter((byte)Params.ClosedLoopCurrentMinimum, value);
                closedLoopCurrentMinimum = value;
            }
        }
        private byte closedLoopCurrentMaximum;
        public override byte MaximumCurrent 
        {
            get { return closedLoopCurrentMaximum; }
            set
            {
                SetAxisParameter((byte)Params.ClosedLoopCurrentMaximum, value);
                closedLoopCurrentMaximum = value;
            }
        }
        private uint closedLoopUpscaleDelay;
        /// <summary>
        /// The upscale and downscale delays accept any 24-bit value, but CurrentUpSpeed and
        /// CurrentDownSpeed limit them further to 1000 to 10000.
        /// </summary>
        public uint ClosedLoopUpscaleDelay
        {
            get { return closedLoopUpscaleDelay; }
            set
            {
                if (value < 0 || value > 0xffffff) throw new ArgumentOutOfRangeException("ClosedLoopUpscaleDelay", "Range: 0...16777215");
                SetAxisParameter((byte)Params.ClosedLoopUpscaleDelay, value);
                closedLoopUpscaleDelay = value;
            }
        }
        private uint closedLoopDownscaleDelay;
        public uint ClosedLoopDownscaleDelay
        {
            get { return closedLoopDownscaleDelay; }
            set
            {
                if (value < 0 || value > 0xffffff) throw new ArgumentOutOfRangeException("ClosedLoopDownscaleDelay", "Range: 0...16777215");
                SetAxisParameter((byte)Params.ClosedLoopDownscaleDelay, value);
                closedLoopDownscaleDelay = value;
            }
        }
        public override uint CurrentUpSpeed
        {
            // Speed and delay are mirrored around 11000. For example, a speed of 3000 stores a
            // delay of 8000. The 1000 to 10000 range keeps the delay between 1000 and 10000.
            get { return 11000u - closedLoopUpscaleDelay; }
            set
            {
                if (value < 1000 || value > 10000)
                    throw new ArgumentOutOfRangeException("CurrentUpSpeed", "Range: 1000...10000");

                // Goes through the ClosedLoopUpscaleDelay setter, so the drive write and cache
                // update happen there, and no cache changes if the write throws.
                ClosedLoopUpscaleDelay = 11000u - value;
            }
        }
        public override uint CurrentDownSpeed
        {
            // Computed from the cache loaded by Initialize or the last set, with no drive read.
            get { return 11000u - closedLoopDownscaleDelay; }
            set
            {
                if (value < 1000 || value > 10000)
                    throw new ArgumentOutOfRangeException("CurrentDownSpeed", "Range: 1000...10000");

                ClosedLoopDownscaleDelay = 11000u - value;

            }
        }
        /// <summary>
        /// Initialize does not load this value; it reads 0 until the setter has run.
        /// </summary>
        private byte closedLoopStartUp;
        public byte ClosedLoopStartUp
        {
            get { return closedLoopStartUp; }
            set
            {
                SetAxisParameter((byte)Params.ClosedLoopStartUp, value);
                closedLoopStartUp = value;
            }
        }
        /// <summary>
        /// Starts false and Initialize does not load it, so RunCurrent treats the drive as
        /// open-loop until ClosedLoopEnabled is set, directly or through SVON or SVOFF.
        /// </summary>
        private bool closedLoopEnabled;
        public bool ClosedLoopEnabled
        {
            get { return closedLoopEnabled; }
            set
            {
                SetAxisParameter((byte)Params.ClosedLoopEnabled, Convert.ToByte(value));
                closedLoopEnabled = value;
            }
        }
        /// <summary>
        /// Reads the drive on every access and throws if the read fails.
        /// </summary>
        public bool ClosedLoopInitFlag
        {
            get
            {
                uint val = 0;
                GetAxisParameter((byte)Params.ClosedLoopInitFlag, ref val);
                return val != 0;
            }
        }

        /// <summary>
        /// Servo-on is judged by the drive's closed-loop init flag, not by the cached
        /// closedLoopEnabled.
        /// </summary>
        public override bool GetServoON()
        {
            return ClosedLoopInitFlag;
        }

        /// <summary>
        /// Turns on closed loop, then polls the init flag every 200 ms. It throws after about 16
        /// polls, roughly 3.2 s. Ramp mode is set only after init succeeds.
        /// </summary>
        public override void SVON()
        {
            // Closed loop is enabled before polling, and nothing turns it off again if the timeout
            // is thrown.
            ClosedLoopEnabled = true;

            const int maxWait = 3;
            int elapsed = 1;
            while (true)
            {
                System.Threading.Thread.Sleep(200);
                if (ClosedLoopInitFlag) break; // SUCCESS

                // elapsed counts failed polls starting from 1, so the 16th failed poll has elapsed
                // 16, which is more than 15, and throws.
                if (elapsed > maxWait * 5)
                    throw new ApplicationException("SVON timeout.");

                elapsed++;
            }

            // The setter writes RampModes.Internal and also updates the cached rampMode that
            // MoveToPosition and Stop read.
            RampMode = true; // set ramp running mode...
        }
        public override void SVOFF()
        {
            ClosedLoopEnabled = false;
        }

        /// <summary>
        /// Writes 1 to AlarmReset, the same parameter GetIoStatus reads as its status word.
        /// </summary>
        public void ResetAlarm()
        {
            SetAxisParameter((byte)Params.AlarmReset, 1);
        }

        public AlarmCode GetAlarmCode()
        {
            uint val = 0;
            // The alarm code is read with throwExpOrNot set to false, so a failed read returns a
            // code instead of raising an exception.
            short result = GetAxisParameter((byte)Params.AlarmCode, ref val, false);
            // Read without throwing, so a failed read reports None instead of raising an
            // exception.
            return (AlarmCode)(result == 0 ? val : 0);
        }

        // 2. Shaft Encoder
        private uint encoderResolution;
        /// <summary>
        /// Zero until Initialize or the setter runs. Every conversion that divides by it needs it
        /// set first.
        /// </summary>
        public uint EncoderResolution
        {
            get { return encoderResolution; }
            set
            {
                // Changing the resolution rescales the parameters that depend on it: the tolerance
                // is reset to 1, and the cached window and deviation are written again in the new
                // units.
                if (value < 401 || value > 51200) throw new ArgumentOutOfRangeException("EncoderResolution", "Range: 401...51200");
                SetAxisParameter((byte)Params.EncoderResolution, value);
                encoderResolution = value;

                // The tolerance of 1 is converted with the new resolution. At 4000 counts it
                // writes (51200 / 4000) × 1.25 = 16.
                PositionCorrectionTolerance = 1;

                PositionWindow = positionWindow;
                MaxPositionDeviation = maxPositionDeviation;
            }
        }
        private byte positionCorrectionTolerance;
        public byte PositionCorrectionTolerance
        {
            get { return positionCorrectionTolerance; }
            set
            {
                // The cast truncates rather than rounds. For example, 2 at 4000 counts gives 12.8
                // × 2.25 = 28.8, written as 28.
                SetAxisParameter((byte)Params.PositionCorrectionTolerance,
                    (uint)((double)51200 / encoderResolution * (value + 0.25)));
                positionCorrectionTolerance = value;
            }
        }

        // 3. Gear Ratio
        private uint gearRatio;
        /// <summary>
        /// The number of user units per 51200 drive units, used by ActualPosition and
        /// MoveToPosition. It is zero until Initialize or the setter runs.
        /// </summary>
        public uint GearRatio
        {
            get { return gearRatio; }
            set
            {
                if (value < 401 || value > 51200) throw new ArgumentOutOfRangeException("GearRatio", "Range: 401...51200");
                SetAxisParameter((byte)Params.GearRatio, value);
                gearRatio = value;
            }
        }

        // 4. Driver Parameters
        private bool rampMode;
        /// <summary>
        /// Reads the drive on every access and throws if the read fails.
        /// </summary>
        public bool RampMode
        {
            get
            {
                uint val = 0;
                GetAxisParameter((byte)Params.RampMode, ref val);
                // The drive reports 0 for the internal ramp, so true means ramp mode. The getter
                // also refreshes the cached rampMode used by moves.
                rampMode = val != 0 ? false : true;
                return rampMode;
            }
            set
            {
                // false writes RampModes.Velocity and true writes RampModes.Internal. The getter
                // maps the drive's 0 back to true.
                SetAxisParameter((byte)Params.RampMode, (byte)(value == false ? RampModes.Velocity : RampModes.Internal));
                rampMode = value;
            }
        }
        private byte vSense;
        /// <summary>
        /// Accepts only 0 or 1. Initialize does not load it.
        /// </summary>
        public byte VSense
        {
            get { return vSense; }
            set
            {
                if (value > 1) throw new ArgumentOutOfRangeException("VSense", "Range: 0...1");
                SetAxisParameter((byte)Params.VSense, value);
                vSense = value;
            }
        }

        // 5. Position Deviation
        private uint maxPositionDeviation;
        public uint MaxPositionDeviation
        {
            get { return maxPositionDeviation; }
            set
            {
                // The range applies to the user value in encoder counts, before conversion.
                if (value > 65535u) throw new ArgumentOutOfRangeException("MaxPositionDeviation", "Range: 0...65535");
                // Truncated to drive units. For example, 100 at 4000 counts gives 51200 × 0.025 =
                // 1280.
                SetAxisParameter((byte)Params.MaxPositionDeviation,
                    (uint)(51200 * ((double)value / encoderResolution)));
                maxPositionDeviation = value;
            }
        }

        // 6. General Poll Form
        public int TargetPosition
        {
            // TargetPosition, TargetCounter, CommandCounter and EncoderCounter pass raw values
            // with no scaling. The uint is only reinterpreted as int, so the drive's negative
            // numbers come back negative.
            get
            {
                uint val = 0;
                GetAxisParameter((byte)Params.TargetPosition, ref val);
                return (int)val;
            }
            set
            {
                SetAxisParameter((byte)Params.TargetPosition, (uint)value);
            }
        }
        public int TargetCounter
        {
            get
            {
                uint val = 0;
                GetAxisParameter((byte)Params.TargetCounter, ref val);
                return (int)val;
            }
            set
            {
                SetAxisParameter((byte)Params.TargetCounter, (uint)value);
            }
        }
        public int ActualPosition
        {
            get
            {
                uint val = 0;
                GetAxisParameter((byte)Params.ActualPosition, ref val);
                // The drive value is reinterpreted as signed and then scaled from 51200 units to
                // gearRatio units. For example, 25600 at ratio 1000 gives 500.
                return (int)Math.Round((int)val * (double)gearRatio / 51200); // round to int
            }
            set
            {
                // For example, 500 at ratio 1000 gives 25600. A negative result is sent as its
                // two's-complement uint.
                int val = (int)Math.Round(value * (double)51200 / gearRatio);
                SetAxisParameter((byte)Params.ActualPosition, (uint)val);
            }
        }
        public int CommandCounter
        {
            get
            {
                uint val = 0;
                GetAxisParameter((byte)Params.CommandCounter, ref val);
                return (int)val;
            }
            set
            {
                SetAxisParameter((byte)Params.CommandCounter, (uint)value);
            }
        }
        public int EncoderPosition
        {
            get
            {
                uint val = 0;
                GetAxisParameter((byte)Params.EncoderPosition, ref val);
                // Scaled from 51200 units to encoder counts. For example, 25600 at 4000 counts
                // gives 2000.
                return (int)Math.Round((int)val * (double)encoderResolution / 51200); // round to int
            }
            set
            {
                int val = (int)Math.Round(value * (double)51200 / encoderResolution);
                SetAxisParameter((byte)Params.EncoderPosition, (uint)val);
            }
        }
        public int EncoderCounter
        {
            get
            {
                uint val = 0;
                GetAxisParameter((byte)Params.EncoderCounter, ref val);
                return (int)val;
            }
            set
            {
                SetAxisParameter((byte)Params.EncoderCounter, (uint)value);
            }
        }
        /// <summary>
        /// Only the low 16 bits of the drive value are returned.
        /// </summary>
        public ushort MaxErrorCounter
        {
            get
            {
                uint val = 0;
                GetAxisParameter((byte)Params.MaxErrorCounter, ref val);
                return (ushort)val;
            }
            set
            {
                SetAxisParameter((byte)Params.MaxErrorCounter, value);
            }
        }
        public ushort ErrorCounter
        {
            get
            {
                uint val = 0;
                GetAxisParameter((byte)Params.ErrorCounter, ref val);
                return (ushort)val;
            }
        }
        public int PositionDeviation
        {
            get
            {
                uint val = 0;
                GetAxisParameter((byte)Params.PositionDeviation, ref val);
                // Scaled to encoder counts the same way as EncoderPosition.
                return (int)Math.Round((int)val / ((double)51200 / encoderResolution)); // round to int
            }
        }
        /// <summary>
        /// ActualScale and DriverFlags return only the low byte of the drive value.
        /// </summary>
        public byte ActualScale
        {
            get
            {
                uint val = 0;
                GetAxisParameter((byte)Params.ActualScale, ref val);
                return (byte)val;
            }
        }
        public byte DriverFlags
        {
            get
            {
                uint val = 0;
                GetAxisParameter((byte)Params.DriverFlags, ref val);
                return (byte)val;
            }
        }

        // Driver Alarm
        public IoStatus GetIoStatus()
        {
            uint val = 0;
            // IO status is read from the AlarmReset parameter. If that read fails, a status is
            // built from the closed-loop init flag only.
            short result = GetAxisParameter((byte)Params.AlarmReset, ref val, false);
            if (result == 0)
                return (IoStatus)val; // SUCCESS
            else
                return ClosedLoopInitFlag ? IoStatus.RDY : IoStatus.None; // Mimic
        }

        /// <summary>
        /// Loads the cache from the drive. EncoderResolution must be read before the tolerance,
        /// deviation and window, because all three are converted with it. The tolerance and window
        /// conversions undo the +0.25 and +0.5 applied in their setters.
        /// </summary>
        public override void Initialize()
        {
            // val is reused for every read. Each read throws on failure, so caches after a failing
            // parameter keep their previous values.
            uint val = 0;
            GetAxisParameter((byte)Params.ActualCurrentScale, ref val);
            currentScale = (byte)val;
            GetAxisParameter((byte)Params.InitCurrentGain, ref val);
            initCurrentGain = (byte)val;
            GetAxisParameter((byte)Params.PositionGain, ref val);
            positionGain = val;
            GetAxisParameter((byte)Params.ClosedLoopCurrentMinimum, ref val);
            closedLoopCurrentMinimum = (byte)val;
            GetAxisParameter((byte)Params.ClosedLoopCurrentMaximum, ref val);
            closedLoopCurrentMaximum = (byte)val;
            GetAxisParameter((byte)Params.ClosedLoopUpscaleDelay, ref val);
            closedLoopUpscaleDelay = val;
            GetAxisParameter((byte)Params.ClosedLoopDownscaleDelay, ref val);
            closedLoopDownscaleDelay = val;
            GetAxisParameter((byte)Params.EncoderResolution, ref val);
            encoderResolution = val;
            GetAxisParameter((byte)Params.PositionCorrectionTolerance, ref val);
            // For example, 16 at 4000 counts gives 16 × 0.078125 − 0.25 = 1, matching what the
            // setter wrote for 1.
            positionCorrectionTolerance = (byte)Math.Round(val * ((double)encoderResolution / 51200) - 0.25);
            GetAxisParameter((byte)Params.GearRatio, ref val);
            gearRatio = val;
            GetAxisParameter((byte)Params.MaxPositionDeviation, ref val);
            // For example, 1280 at 4000 counts gives 100, the value the setter started from.
            maxPositionDeviation = (uint)Math.Round(val * ((double)encoderResolution / 51200));
            GetAxisParameter((byte)Params.PositionWindow, ref val);
            // For example, 134 at 4000 counts gives 10.47 − 0.5 = 9.97, rounded to 10, the value
            // that produced 134.
            positionWindow = (uint)Math.Round(val * ((double)encoderResolution / 51200) - 0.5); // round to uint ...

            // The base call runs only after every cache has been loaded.
            base.Initialize();
        }

        /// <summary>
        /// Every getter used here returns a cache, so no command is sent to the drive. The result
        /// reflects the last Initialize or the last sets.
        /// </summary>
        public override MotorSettings ExportToMotorSettings()
        {
            MotorSettings res = new MotorSettings();
            res.CommandResolution = GearRatio;
            res.PositionWindow = PositionWindow;
            res.EncoderIncrements = EncoderResolution;
            res.ClosedLoopMaximumCurrent = MaximumCurrent;
            res.ClosedLoopMinimumCurrent = MinimumCurrent;
            res.ClosedLoopInitCurrentGain = InitCurrentGain;
            res.ClosedLoopRunCurrentGain = RunCurrentGain;
            res.ClosedLoopPositionGain = PositionGain;
            res.ClosedLoopCurrentSpeedUp = CurrentUpSpeed;
            res.ClosedLoopCurrentSpeedDown = CurrentDownSpeed;
            res.MaxDeviation = MaxPositionDeviation;

            return res;
        }

        /// <summary>
        /// Each setter writes the drive and can throw, so a failure partway leaves the earlier
        /// settings written and the later ones unchanged.
        /// </summary>
        public override void ImportFromMotorSettings(MotorSettings settings)
        {
            // GearRatio and PositionWindow are written before EncoderResolution. The resolution
            // setter then writes the window and deviation again using cached values, so the
            // deviation written here is the one that is finally kept.
            GearRatio = settings.CommandResolution;
            PositionWindow = settings.PositionWindow;
            // Besides rewriting the window and deviation, this also resets
            // PositionCorrectionTolerance to 1, which MotorSettings does not carry.
            EncoderResolution = settings.EncoderIncrements;
            MaximumCurrent = settings.ClosedLoopMaximumCurrent;
            MinimumCurrent = settings.ClosedLoopMinimumCurrent;
            InitCurrentGain = settings.ClosedLoopInitCurrentGain;
            RunCurrentGain = settings.ClosedLoopRunCurrentGain;
            PositionGain = settings.ClosedLoopPositionGain;
            // The two speed setters check 1000 to 10000 and store 11000 minus the speed as the
            // delay.
            CurrentUpSpeed = settings.ClosedLoopCurrentSpeedUp;
            CurrentDownSpeed = settings.ClosedLoopCurrentSpeedDown;
            MaxPositionDeviation = settings.MaxDeviation;
        }

        /// <summary>
        /// A non-zero result is the drive's TMCL return code. Transport errors are raised as
        /// exceptions by MbusCom_M.
        /// </summary>
        public void SetAxisParameter(byte paramNo, uint val)
        {
            short result = mbusCom.SendTmclCommand(AxisNo, (byte)Instructions.SAP, paramNo, val);
            if (result != 0) throw new ApplicationException(string.Format("Set Axis Parameter error: {0}", result));
        }
        /// <summary>
        /// With throwExpOrNot false, the caller gets the code and decides what to do.
        /// SendTmclCommand leaves val untouched on a non-OK reply, so it keeps the value the caller
        /// passed in.
        /// </summary>
        public short GetAxisParameter(byte paramNo, ref uint val, bool throwExpOrNot = true)
        {
            short result = mbusCom.SendTmclCommand(AxisNo, (byte)Instructions.GAP, paramNo, 0, ref val);
            if (throwExpOrNot && result != 0) throw new ApplicationException(
                string.Format("Get Axis Parameter error: {0}", result));

            return result;
        }
        /// <summary>
        /// All parameters are read in one request. val must be at least as long as paramNo, and
        /// entries after a failing one are not written.
        /// </summary>
        public void GetAxisParameters(byte[] paramNo, uint[] val)
        {
            short result = mbusCom.SendTmclCommand_GAPs(AxisNo, paramNo, val);
            if (result != 0) throw new ApplicationException(
                string.Format("Get Axis Parameters error: {0}", result));
        }

        /// <summary>
        /// The values come from one batched read, so they are sampled together rather than by six
        /// separate commands.
        /// </summary>
        public void GetPollingParameters(
            ref int tgtCnt, ref int cmdCnt, ref int encCnt, ref int tgtPos, ref int cmdPos, ref int encPos)
        {
            // The order here sets the order of valArr used below. Positions are returned in raw
            // drive units, unlike the scaled position properties.
            byte[] paramNoArr = new byte[] {
                (byte)Params.TargetCounter, (byte)Params.CommandCounter, (byte)Params.EncoderCounter, 
                (byte)Params.TargetPosition, (byte)Params.ActualPosition, (byte)Params.EncoderPosition
            };
            // Sized to match paramNoArr; its indexes follow that array's order.
            uint[] valArr = new uint[6];

            GetAxisParameters(paramNoArr, valArr);

            tgtCnt = (int)valArr[0];
            cmdCnt = (int)valArr[1];
            encCnt = (int)valArr[2];
            tgtPos = (int)valArr[3];
            cmdPos = (int)valArr[4];
            encPos = (int)valArr[5];
        }
        /// <summary>
        /// ErrorCounter and DdaErrors are read together, and each keeps only its low 16 bits.
        /// </summary>
        public void GetTestParameters(ref ushort errCnt, ref ushort ddaErrors)
        {
            byte[] paramNoArr = new byte[] {
                (byte)Params.ErrorCounter, (byte)Params.DdaErrors
            };
            uint[] valArr = new uint[2];

            GetAxisParameters(paramNoArr, valArr);

            errCnt = (ushort)valArr[0];
            ddaErrors = (ushort)valArr[1];
        }

        /// <summary>
        /// The register address travels in the command's type byte, so only addresses 0 to 255 can
        /// be reached. The FPGA register methods below work the same way.
        /// </summary>
        public void Set4361Register(byte addr, uint val)
        {
            short result = mbusCom.SendTmclCommand(AxisNo, (byte)Instructions.STR, addr, val);
            if (result != 0) throw new ApplicationException(
                string.Format("Set TMC4361 Register error: {0}", result));
        }
        public void Get4361Register(byte addr, ref uint val)
        {
            short result = mbusCom.SendTmclCommand(AxisNo, (byte)Instructions.GTR, addr, 0, ref val);
            if (result != 0) throw new ApplicationException(
                string.Format("Get TMC4361 Register error: {0}", result));
        }

        public void SetFpgaRegister(byte addr, uint val)
        {
            short result = mbusCom.SendTmclCommand(AxisNo, (byte)Instructions.SFPR, addr, val);
            if (result != 0) throw new ApplicationException(
                string.Format("Set FPGA Register error: {0}", result));
        }
        public void GetFpgaRegister(byte addr, ref uint val)
        {
            short result = mbusCom.SendTmclCommand(AxisNo, (byte)Instructions.GFPR, addr, 0, ref val);
            if (result != 0) throw new ApplicationException(
                string.Format("Get FPGA Register error: {0}", result));
        }


        /// <summary>
        /// Sends the start and maximum speed, the acceleration and the deceleration, then the move
        /// command, one TMCL command each. A failing write throws and stops the rest of the
        /// sequence.
        /// </summary>
        public void MoveToPosition(int dist)
        {
            int xdist = dist;
            // Copies are used so the conversion never changes the base class's strVel and maxVel.
            uint xstrVel = strVel;
            uint xmaxVel = maxVel;
            // The cached rampMode is used. In ramp mode the distance and speeds are converted from
            // gearRatio units to 51200 units. For example, 500 at ratio 1000 gives 25600.
            if (rampMode)
            {
                xdist = (int)Math.Round(xdist * (double)51200 / gearRatio); //.. -> micro-steps
                xstrVel = (uint)Math.Round(xstrVel * (double)51200 / gearRatio);
                xmaxVel = (uint)Math.Round(xmaxVel * (double)51200 / gearRatio);
            }
            SetAxisParameter((byte)Params.START_VEL, xstrVel);
            SetAxisParameter((byte)Params.MAX_VEL, xmaxVel);
            // If maxVel is below strVel the uint subtraction wraps around. A tacc of 0 gives
            // infinity before the cast.
            uint acc = (uint)Math.Round((xmaxVel - xstrVel) / tacc); // max_vel..str_vel 사이를 tacc(ms)초만에
            // The speed difference is spread over tacc. For example, going from 0 to 25600 with
            // tacc 100 gives 256.
            SetAxisParameter((byte)Params.AccDec, acc);
            uint dec = (uint)Math.Round((xmaxVel - xstrVel) / tdec); // max_vel..str_vel 사이를 tdec(ms)초만에
            SetAxisParameter((byte)Params.RAMP_V_DEC, dec); // TMC5041 specific reg

            // moveMode 0 gives a relative move and any other value an absolute one. A negative
            // distance is sent as its two's-complement uint.
            short result = mbusCom.SendTmclCommand(
                AxisNo, (byte)Instructions.MVP, (byte)(moveMode == 0 ? MoveType.Rel : MoveType.Abs), (uint)xdist);
            if (result != 0) throw new ApplicationException(
                string.Format("Move Command Failed: {0}", result));
        }

        public override void Move(int dist)
        {
            MoveToPosition(dist);
        }

        /// <summary>
        /// Ramp mode stops with Normal deceleration and a value of 0. Otherwise it sends Drastic
        /// with tdec × 1000 as the value.
        /// </summary>
        public override void Stop()
        {
            short result;

            if (rampMode)
                result = mbusCom.SendTmclCommand(AxisNo, (byte)Instructions.MST, (byte)DecelType.Normal, 0);
            else
                result = mbusCom.SendTmclCommand(AxisNo, (byte)Instructions.MST, (byte)DecelType.Drastic, (uint)(tdec * 1000));

            if (result != 0) throw new ApplicationException(
                string.Format("Stop Command Failed: {0}", result));
        }

        /// <summary>
        /// Both writes are 0, so the gearRatio and encoderResolution scaling has no effect here.
        /// Each write still divides by its factor.
        /// </summary>
        public override void ResetPosition()
        {
            ActualPosition = 0;
            EncoderPosition = 0;
        }

        /// <summary>
        /// Writes 1 to SHUTDOWN when enabled is true and 0 when it is false.
        /// </summary>
        public void EnableDriver(bool enabled)
        {
            SetAxisParameter((byte)Params.SHUTDOWN, (uint)(enabled ? 1 : 0));
        }

        public override void SaveToFlash()
        {
            // Sent on axis 0 because the save is global; the cached default settings are refreshed
            // only after the drive reports success.
            short result = mbusCom.SendTmclCommand(0, (byte)Instructions.SGP, (byte)SgpType.Flash, 0);
            if (result != 0) throw new ApplicationException("Save to flash failed.");

            // update the saved motor settings!!!
            UpdateDefaultMotorSettings();
        }

        /// <summary>
        /// MoveToPosition uses only Abs and Rel.
        /// </summary>
        public enum MoveType : byte
        {
            Abs = 0,
            Rel = 1,
            Coords = 2,
            Analog = 3,
            Variable = 4,
        }

        /// <summary>
        /// Stop picks Normal in ramp mode and Drastic otherwise.
        /// </summary>
        public enum DecelType : byte
        {
            Normal = 0,
            Drastic = 1,
        }

    }
}
