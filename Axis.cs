/*
 * Defines what every drive axis shares: motion parameters kept in protected fields behind
 * range-checked setters, abstract current and position tuning properties, and abstract servo and
 * motion commands that a subclass implements. Settings go in and out as MotorSettings objects.
 * Initialize takes a snapshot of the subclass's export as DefaultMotorSettings, so the subclass
 * must be able to export before Initialize runs.
 */
using System;

namespace MyDrive
{
    public abstract class Axis
    {
        /// <summary>
        /// The setter is protected, so only a subclass can assign the axis number.
        /// </summary>
        public ushort AxisNo { get; protected set; }

        /// <summary>True while the bus link the axis talks through is open.</summary>
        public abstract bool MbusConnected { get; }

        protected int moveDist = 0;
        /// <summary>
        /// No range check here, unlike the velocity and time properties; any int is stored as
        /// given, including negative values.
        /// </summary>
        public int MoveDist
        {
            get { return moveDist; }
            set { moveDist = value; }
        }

        protected uint strVel = 0;
        public uint StrVel
        {
            get { return strVel; }
            set
            { 
                // Only the upper bound can reject a value: 6500001 throws, while 6500000 is
                // stored.
                if (value < 0 || value > 6500000)
                    throw new ArgumentOutOfRangeException("StrVel", "Range: 0...6500000");
                strVel = value;
            }
        }

        protected uint maxVel = 0;
        public uint MaxVel
        {
            get { return maxVel; }
            set
            {
                if (value < 0 || value > 6500000)
                    throw new ArgumentOutOfRangeException("MaxVel", "Range: 0...6500000");
                maxVel = value;
            }
        }

        protected double tacc = 0;
        public double Tacc
        {
            get { return tacc; }
            set
            {
                // Zero is accepted; only negative times are rejected.
                if (value < 0)
                    throw new ArgumentOutOfRangeException("Tacc", "Must be greater than or equal to 0.");
                tacc = value;
            }
        }

        protected double tdec = 0;
        public double Tdec
        {
            get { return tdec; }
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException("Tdec", "Must be greater than or equal to 0.");
                tdec = value;
            }
        }

        protected byte moveMode = 0;
        public byte MoveMode
        {
            get { return moveMode; }
            set
            {
                // Only 0 and 1 are accepted; 2 and above throw before the field changes.
                if (value > 1)
                    throw new ArgumentOutOfRangeException("MoveMode", "Value must be 0 or 1.");
                moveMode = value;
            }
        }

        public abstract byte RunCurrentGain { get; set; }
        public abstract byte InitCurrentGain { get; set; }

        public abstract byte MaximumCurrent { get; set; }
        public abstract byte MinimumCurrent { get; set; }
        public abstract uint CurrentUpSpeed { get; set; }
        public abstract uint CurrentDownSpeed { get; set; }

        public abstract uint PositionGain { get; set; }
        public abstract uint PositionWindow { get; set; }

        public bool RepeatEnabled = false;

        public abstract MotorSettings ExportToMotorSettings();
        public abstract void ImportFromMotorSettings(MotorSettings settings);
        public abstract void SaveToFlash();

        public MotorSettings DefaultMotorSettings { get; protected set; }
        /// <summary>
        /// The snapshot comes from the subclass's ExportToMotorSettings, relabelled and with
        /// FrameSize forced to 0. It is therefore only as current as the values the subclass
        /// reports at the time of the call.
        /// </summary>
        protected void UpdateDefaultMotorSettings()
        {
            DefaultMotorSettings = ExportToMotorSettings();
            DefaultMotorSettings.Name = "Settings in Flash";
            DefaultMotorSettings.FrameSize = 0;
        }
        
        /// <summary>
        /// DefaultMotorSettings is filled here; an override that skips the base call leaves it
        /// unset unless the subclass assigns it another way.
        /// </summary>
        public virtual void Initialize()
        {
            UpdateDefaultMotorSettings();
        }

        /// <summary>
        /// Servo state and motion commands are all left to the subclass; the base class keeps no
        /// state of its own for them.
        /// </summary>
        public abstract bool GetServoON();
        public abstract void SVON();
        public abstract void SVOFF();
        public abstract void Move(int dist);
        public abstract void Stop();
        public abstract void ResetPosition();
    }
}
