/*
 * Represents one drive axis reached through an MbusCom_K link and exposes its CiA 402 object
 * dictionary as typed properties. The constructor builds a table of Cia402Object entries, shifting
 * most object indices by axisNo times a slot offset so that each axis addresses its own block of
 * objects. Nearly every property is a thin accessor over one table entry. Motion commands (servo
 * on and off, stop, homing, profile-position moves) are sequences of controlword writes separated
 * by fixed sleeps, and Move runs them on a new thread. Setting prpBolUpdate to true starts a
 * background loop that keeps refreshing the status, position, velocity, error and input entries
 * alongside any command thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace MyDrive
{
    //CIA402 Data Types, This must match firmware data type.
    public class Cia402Axis : Axis
    {
        /// <summary>
        /// Codes for SDO data types. The values are not contiguous (for example 0x000E, 0x000F and
        /// 0x0017 have no name), so casting an unlisted code gives an unnamed enum value.
        /// </summary>
        public enum ENU_DATATYPE_SDO : UInt16
        {
            DEFTYPE_NULL = 0x0000,
            DEFTYPE_BOOLEAN = 0x0001,
            DEFTYPE_INTEGER8 = 0x0002,
            DEFTYPE_INTEGER16 = 0x0003,
            DEFTYPE_INTEGER32 = 0x0004,
            DEFTYPE_UNSIGNED8 = 0x0005,
            DEFTYPE_UNSIGNED16 = 0x0006,
            DEFTYPE_UNSIGNED32 = 0x0007,
            DEFTYPE_REAL32 = 0x0008,
            DEFTYPE_VISIBLESTRING = 0x0009,
            DEFTYPE_OCTETSTRING = 0x000A,
            DEFTYPE_UNICODE_STRING = 0x000B,
            DEFTYPE_TIME_OF_DAY = 0x000C,
            DEFTYPE_TIME_DIFFERENCE = 0x000D,
            DEFTYPE_INTEGER24 = 0x0010,
            DEFTYPE_REAL64 = 0x0011,
            DEFTYPE_INTEGER40 = 0x0012,
            DEFTYPE_INTEGER48 = 0x0013,
            DEFTYPE_INTEGER56 = 0x0014,
            DEFTYPE_INTEGER64 = 0x0015,
            DEFTYPE_UNSIGNED24 = 0x0016,
            DEFTYPE_UNSIGNED40 = 0x0018,
            DEFTYPE_UNSIGNED48 = 0x0019,
            DEFTYPE_UNSIGNED56 = 0x001A,
            DEFTYPE_UNSIGNED64 = 0x001B,
            DEFTYPE_GUID = 0x001D,
            DEFTYPE_BYTE = 0x001E,
            DEFTYPE_WORD = 0x001F,
            DEFTYPE_DWORD = 0x0020,
            DEFTYPE_PDOMAPPING = 0x0021,
            DEFTYPE_IDENTITY = 0x0023,
            DEFTYPE_COMMAND = 0x0025,
            DEFTYPE_PDOCOMPAR = 0x0027,
            DEFTYPE_ENUM = 0x0028,
            DEFTYPE_SMPAR = 0x0029,
            DEFTYPE_RECORD = 0x002A,
            DEFTYPE_BACKUP = 0x002B,
            DEFTYPE_MDP = 0x002C,
            DEFTYPE_BITARR8 = 0x002D,
            DEFTYPE_BITARR16 = 0x002E,
            DEFTYPE_BITARR32 = 0x002F,
            DEFTYPE_BIT1 = 0x0030,
            DEFTYPE_BIT2 = 0x0031,
            DEFTYPE_BIT3 = 0x0032,
            DEFTYPE_BIT4 = 0x0033,
            DEFTYPE_BIT5 = 0x0034,
            DEFTYPE_BIT6 = 0x0035,
            DEFTYPE_BIT7 = 0x0036,
            DEFTYPE_BIT8 = 0x0037,
            DEFTYPE_ARRAY_OF_INT = 0x260,
            DEFTYPE_ARRAY_OF_SINT = 0x261,
            DEFTYPE_ARRAY_OF_DINT = 0x262,
            DEFTYPE_ARRAY_OF_UDINT = 0x263,
            DEFTYPE_ERRORHANDLING = 0x0281,
            DEFTYPE_DIAGHISTORY = 0x0282,
            DEFTYPE_SYNCSTATUS = 0x0283,
            DEFTYPE_SYNCSETTINGS = 0x0284,
            DEFTYPE_FSOEFRAME = 0x0285,
            DEFTYPE_FSOECOMMPAR = 0x0286
        } // End of enum ENU_DATATYPE_SDO. 
        /// <summary>
        /// Result codes. NO_ERROR is 0 and every failure is a positive value, so any nonzero code
        /// means failure.
        /// </summary>
        public enum ENU_C402AXIS_STATUS : Int16
        {
            NO_ERROR = 0,
            FAIL_TO_SET_AXIS_PARAM = 1,
            FAIL_TO_GET_AXIS_PARAM = 2,
            FAIL_TO_SET_TMC4361_REGISTER = 3,
            FAIL_TO_GET_TMC4361_REGISTER = 4,
            FAIL_TO_SET_SDO_REGISTER = 5,
            FAIL_TO_GET_SDO_REGISTER = 6,
            INVALID_ARGMENT = 7,
            INVALID_SDO_DATA_TYPE = 8
        }; // End of ENU_C402AXIS_STATUS

        /// <summary>
        /// Values written to object 6060h to select a mode. SetModeOfOperation switches between
        /// MODE_HOME and MODE_PP, and funMove picks homing or a profile move by comparing the
        /// displayed mode with these same values.
        /// </summary>
        public enum C402_OP_MODES : byte
        {
            MODE_HOME = 6,
            MODE_PP = 1,
            MODE_CSP = 8
        }

        /// <summary>
        /// Upper bounds, in bytes, for one SDO write or read payload.
        /// </summary>
        public const byte CST_SDO_WRITE_DATA_MAX_SIZE = 16;
        public const byte CST_SDO_READ_DATA_MAX_SIZE = 16;

        /// <summary>
        /// The one communication object shared by this axis and by every table entry it creates;
        /// the current-gain setters also call it directly.
        /// </summary>
        private MbusCom_K m_objMbusCom = null;
        /// <summary>
        /// Initialized to true and passed as the last constructor argument to the entries that
        /// propertyUpdate polls; prpBolUpdate also requires it to be true before starting that
        /// loop.
        /// </summary>
        private bool manual = true;
        /// <summary>
        /// Identity of the active polling thread. propertyUpdate keeps looping only while this
        /// field still refers to its own thread, so assigning a new thread here retires the older
        /// loop.
        /// </summary>
        protected System.Threading.Thread threadUpdate = null;
        /// <summary>
        /// Holds only the thread from the most recent Move call; move threads started earlier keep
        /// running without a reference here.
        /// </summary>
        protected System.Threading.Thread threadMove = null;
        /// <summary>
        /// Backing flag checked by both polling loops at the top of each pass.
        /// </summary>
        private bool bolUpdate = false;
        /// <summary>
        /// Index shift for this axis, computed once in the constructor and truncated to 16 bits.
        /// Axis 0 gets 0, so its objects use the plain indices.
        /// </summary>
        private ushort SdoSlotOffset;

        /// <summary>
        /// Setting this to true starts a new polling thread each time it is set, as long as manual
        /// is true; an older loop leaves at its next pass. Setting it to false makes propertyUpdate
        /// leave its loop after the current pass.
        /// </summary>
        public bool prpBolUpdate
        {
            get { return bolUpdate; }
            set
            {
                // The field is stored before the thread starts so that the new loop sees true at
                // its first check.
                bolUpdate = value;

                // The thread is only started on a true value. It replaces any loop still running,
                // so writing true twice leaves one loop.
                if ((value == true) && (this.manual == true))
                {
                    // The polling thread runs below normal priority, while move threads from Move
                    // run at Highest.
                    this.threadUpdate = new System.Threading.Thread(new System.Threading.ThreadStart(this.propertyUpdate));
                    this.threadUpdate.IsBackground = true;
                    this.threadUpdate.Priority = System.Threading.ThreadPriority.BelowNormal;
                    this.threadUpdate.Start();
                }
            }
        }

        /// <summary>
        /// Set to "Axis" plus the axis number in the constructor (axis 3 gives "Axis3"); it has no
        /// public setter.
        /// </summary>
        public string prpStrAlias { get; private set; }

        /// <summary>
        /// Fixed at construction. It selects which fields export and import touch and which
        /// current-scale entry the polling loop reads.
        /// </summary>
        public bool IsClosedLoop { get; private set; }

        public bool CurrentRatioEnabled { get; private set; }

        public override bool MbusConnected
        {
            // Reports the link state straight from the shared communication object; nothing in
            // this class caches it.
            get { return m_objMbusCom.Connected; }
        }

        private bool m_bolBufferModeEnable;
        public bool prpBolBufferModeEnable
        {
            // Plain flag with no side effects. PPMove reads it on each call to add bit 9 (0x200)
            // to every controlword value it writes.
            get { return m_bolBufferModeEnable; }
            set { m_bolBufferModeEnable = value; }
        }

        //store all Axis parameters
        private Dictionary<uint, Cia402Object> Cia402ObjDictionary = new Dictionary<uint, Cia402Object>();

        /// <summary>
        /// //Cia 402 specification addresses
        /// </summary>
        public uint prp1010h_u32SaveAllParameters
        {
            // Every accessor in this class looks up its entry by key in Cia402ObjDictionary. The
            // upper four hex digits of each key repeat the object index, and a key that
            // SetObjDictionary never added makes the indexer throw KeyNotFoundException. The 1010h
            // and 1011h entries are built without the slot offset, so all axes address the same
            // objects.
            get { return Cia402ObjDictionary[0x1010_0120].GetValue<System.UInt32>(); }
            set { Cia402ObjDictionary[0x1010_0120].SetValue(value); }
        }

        public uint prp1011h_u32RestoreDefaultParameters
        {
            get { return Cia402ObjDictionary[0x1011_0120].GetValue<System.UInt32>(); }
            set { Cia402ObjDictionary[0x1011_0120].SetValue(value); }
        }

        /// <summary>
        /// ///1018h Identity object
        /// </summary>
        public uint prp1018h01_u32VendorID
        {
            // The four identity entries (1018h subindexes 1 to 4) are also unshifted. The
            // constructor reads RevisionNumber right after building the table.
            get { return Cia402ObjDictionary[0x1018_0120].GetValue<System.UInt32>(); }
            set { Cia402ObjDictionary[0x1018_0120].SetValue(value); }
        }

        public uint prp1018h02_u32ProductCode
        {
            get { return Cia402ObjDictionary[0x1018_0220].GetValue<System.UInt32>(); }
            set { Cia402ObjDictionary[0x1018_0220].SetValue(value); }
        }

        public uint prp1018h03_u32RevisionNumber
        {
            get { return Cia402ObjDictionary[0x1018_0320].GetValue<System.UInt32>(); }
            set { Cia402ObjDictionary[0x1018_0320].SetValue(value); }
        }

        public uint prp1018h04_u32SerialNumber
        {
            get { return Cia402ObjDictionary[0x1018_0420].GetValue<System.UInt32>(); }
            set { Cia402ObjDictionary[0x1018_0420].SetValue(value); }
        }

        /// <summary>
        /// ///2005h FeedOverride
        /// </summary>
        public byte prp2005h_u8FeedOverride
        {
            // From here on, the 2xxxh and 6xxxh entries are shifted by SdoSlotOffset, so each axis
            // reads and writes its own copy.
            get { return Cia402ObjDictionary[0x2005_0008].GetValue<System.Byte>(); }
            set { Cia402ObjDictionary[0x2005_0008].SetValue(value); }
        }

        /// <summary>
        /// ///2008h BufferStatus
        /// </summary>
        public UInt16 prp2008h_u16BufferStatus
        {
            get { return Cia402ObjDictionary[0x2008_0010].GetValue<System.UInt16>(); }
            set { Cia402ObjDictionary[0x2008_0010].SetValue(value); }
        }

        /// <summary>
        /// ///200Ah Input logic
        /// </summary>
        public byte prp200Ah_u8InputLogic
        {
            // Copied by both export and import, whatever the loop mode.
            get { return Cia402ObjDictionary[0x200A_0008].GetValue<System.Byte>(); }
            set { Cia402ObjDictionary[0x200A_0008].SetValue(value); }
        }

        /// <summary>
        /// ///2010h Motion Status
        /// </summary>
        public byte prp2010h_u8MotionStatus
        {
            get { return Cia402ObjDictionary[0x2010_0010].GetValue<System.Byte>(); }
            set { Cia402ObjDictionary[0x2010_0010].SetValue(value); }
        }

        /// <summary>
        /// ///4007h FPGA Version
        /// </summary>
        public byte prp4007h_u8FpgaVersion
        {
            // Built without the slot offset, like the 1xxxh entries.
            get { return Cia402ObjDictionary[0x4007_0008].GetValue<System.Byte>(); }
            set { Cia402ObjDictionary[0x4007_0008].SetValue(value); }
        }

        /// <summary>
        /// ///603Fh Error Code
        /// </summary>
        public UInt16 prp603fh_u16ErrorCode
        {
            // Refreshed once per polling pass.
            get { return Cia402ObjDictionary[0x603F_0010].GetValue<System.UInt16>(); }
            set { Cia402ObjDictionary[0x603F_0010].SetValue(value); }
        }

        /// <summary>
        /// ///6040h ControlWord
        /// </summary>
        public UInt16 prp6040h_u16ControlWord
        {
            // Every command in this class works by writing this entry: SVON, SVOFF, Stop,
            // FaultReset, HomeMove, PPMove and funSetFeedHold each replace the whole word.
            get { return Cia402ObjDictionary[0x6040_0010].GetValue<System.UInt16>(); }
            set { Cia402ObjDictionary[0x6040_0010].SetValue(value); }
        }

        /// <summary>
        /// ///6041h StatusWord
        /// </summary>
        public UInt16 prp6041h_u16StatusWord
        {
            // Kept current by propertyUpdate while polling runs. GetServoON tests its low bits.
            get { return Cia402ObjDictionary[0x6041_0010].GetValue<System.UInt16>(); }
            set { Cia402ObjDictionary[0x6041_0010].SetValue(value); }
        }

        /// <summary>
        /// ///6060h ModeOfOperaton
        /// </summary>
        public SByte prp6060h_i8ModeOfOperation
        {
            // Write-only. The requested mode is confirmed only through 6061h, which
            // SetModeOfOperation polls.
            set { Cia402ObjDictionary[0x6060_0008].SetValue(value); }
        }

        /// <summary>
        /// ///6061h ModeOfOperationDisplay
        /// </summary>
        public SByte prp6061h_i8ModeOfOperationDisplay
        {
            // Read-only counterpart of 6060h. funMove and SetModeOfOperation compare it with
            // C402_OP_MODES values.
            get { return Cia402ObjDictionary[0x6061_0008].GetValue<System.SByte>(); }
        }

        /// <summary>
        /// Writes the requested mode, then polls 6061h about once per millisecond until the
        /// displayed mode matches. After 200 mismatches it throws ApplicationException, so the wait
        /// lasts at least about 200 ms. Initialize and ResetPosition do not catch the exception, so
        /// their later steps are skipped.
        /// </summary>
        public void SetModeOfOperation(sbyte mode)
        {
            prp6060h_i8ModeOfOperation = mode;
            int retry = 0;
            while (true)
            {
                // The sleep comes before the first check, so the drive always gets at least 1 ms
                // to apply the mode.
                System.Threading.Thread.Sleep(1);
                if (prp6061h_i8ModeOfOperationDisplay == mode)
                    return;
                // Pre-increment means reads 1 to 199 keep looping; the 200th mismatching read
                // throws.
                if (++retry >= 200)
                    throw new ApplicationException("Fail to change ModeOfOperation!");
            }
        }

        /// <summary>
        /// ///6062h PositionDemandedValue
        /// </summary>
        public Int32 prp6062h_i32PositionDemandedValue
        {
            get { return Cia402ObjDictionary[0x6062_0020].GetValue<System.Int32>(); }
        }

        /// <summary>
        /// ///60FCh PositionDemandedInternalValue
        /// </summary>
        public Int32 prp60fch_i32PositionDemandedInternalValue
        {
            get { return Cia402ObjDictionary[0x60FC_0020].GetValue<System.Int32>(); }
        }

        /// <summary>
        /// ///6064h PositionActualValue
        /// </summary>
        public Int32 prp6064h_i32PositionActualValue
        {
            // Refreshed in each polling pass, as are 6062h, 606Ch and 60F4h; 6063h and 60FCh are
            // not part of the loop.
            get { return Cia402ObjDictionary[0x6064_0020].GetValue<System.Int32>(); }
        }

        /// <summary>
        /// ///6063h PositionActualInternalValue
        /// </summary>
        public Int32 prp6063h_i32PositionActualInternalValue
        {
            get { return Cia402ObjDictionary[0x6063_0020].GetValue<System.Int32>(); }
        }

        /// <summary>
        /// ///606Ch VelocityActualValue
        /// </summary>
        public Int32 prp606Ch_i32VelocityActualValue
        {
            get { return Cia402ObjDictionary[0x606C_0020].GetValue<System.Int32>(); }
        }

        /// <summary>
        /// ///607Ah TargetPositionValue
        /// </summary>
        public Int32 prp607Ah_i32TargetPositionValue
        {
            // PPMove writes the move distance or target here before pulsing the controlword.
            get { return Cia402ObjDictionary[0x607A_0020].GetValue<System.Int32>(); }
            set { Cia402ObjDictionary[0x607A_0020].SetValue(value); }
        }

        /// <summary>
        /// ///607Ch Home offset
        /// </summary>
        public Int32 prp607Ch_i32HomeOffset
        {
            get { return Cia402ObjDictionary[0x607C_0020].GetValue<System.Int32>(); }
            set { Cia402ObjDictionary[0x607C_0020].SetValue(value); }
        }

        /// <summary>
        /// ///607Dh SoftwarePositionLimits
        /// </summary>
        public Int32 prp607Dh01_SoftwarePositionLimitsMin
        {
            // Both limits are signed 32-bit values; Initialize writes -2000000000 and 2000000000
            // into them.
            get { return Cia402ObjDictionary[0x607D_0120].GetValue<System.Int32>(); }
            set { Cia402ObjDictionary[0x607D_0120].SetValue(value); }
        }

        public Int32 prp607Dh02_SoftwarePositionLimitsMax
        {
            get { return Cia402ObjDictionary[0x607D_0220].GetValue<System.Int32>(); }
            set { Cia402ObjDictionary[0x607D_0220].SetValue(value); }
        }

        /// <summary>
        /// ///607Eh Polarity
        /// </summary>
        public Byte PositionPolarity
        {
            // Only bit 7 of 607Eh is exposed: a stored 0x80 reads as 1, 0x00 reads as 0, and any
            // other bits are ignored on read.
            get { return (byte)((Cia402ObjDictionary[0x607E_0008].GetValue<System.Byte>() >> 7) & 0x1); }
            set
            {
                if (value > 0x1) throw new ArgumentOutOfRangeException("PositionPolarity", "PositionPolarity must be 0 or 1.");
                // Writing replaces the whole byte: 1 stores 0x80 and 0 stores 0x00, clearing any
                // other bits the object held.
                Cia402ObjDictionary[0x607E_0008].SetValue((Byte)(value > 0 ? 0x80 : 0x00));
            }
        }

        /// <summary>
        /// ///6081h profile velocity
        /// </summary>
        public UInt32 prp6081h_u32ProfileVelocity
        {
            // PPMove writes MaxVel here and then reads it back through this getter to compute the
            // acceleration and deceleration.
            get { return Cia402ObjDictionary[0x6081_0000].GetValue<System.UInt32>(); }
            set { Cia402ObjDictionary[0x6081_0000].SetValue(value); }
        }

        /// <summary>
        /// ///6082h end velocity
        /// </summary>
        public UInt32 prp6082h_u32EndVelocity
        {
            get { return Cia402ObjDictionary[0x6082_0020].GetValue<System.UInt32>(); }
            set { Cia402ObjDictionary[0x6082_0020].SetValue(value); }
        }

        /// <summary>
        /// ///6083h profile acceleration
        /// </summary>
        public UInt32 prp6083h_u32ProfileAcceleration
        {
            get { return Cia402ObjDictionary[0x6083_0020].GetValue<System.UInt32>(); }
            set { Cia402ObjDictionary[0x6083_0020].SetValue(value); }
        }

        /// <summary>
        /// ///6084h profile deceleration
        /// </summary>
        public UInt32 prp6084h_u32ProfileDeceleration
        {
            get { return Cia402ObjDictionary[0x6084_0020].GetValue<System.UInt32>(); }
            set { Cia402ObjDictionary[0x6084_0020].SetValue(value); }
        }

        /// <summary>
        /// ///Motor Resolution
        /// </summary>
        public UInt32 MotorResolution
        {
            get { return Cia402ObjDictionary[0x60EF_0020].GetValue<System.UInt32>(); }
            set
            {
                // Bounds are inclusive: 401 and 51200 are accepted, while 400 or 51201 throw
                // before anything is written. Open-loop import calls this setter right after
                // writing the common fields, so a bad value stops the import with those fields
                // already written.
                if ((value < 401) || (value > 51200)) throw new System.ArgumentOutOfRangeException("MotorResolution", "Range: 401...51200");
                Cia402ObjDictionary[0x60EF_0020].SetValue(value);
            }
        }

        /// <summary>
        /// ///608Fh Position encoder resolution
        /// </summary>
        public UInt32 prp608Fh01_u32EncoderIncrements
        {
            get { return Cia402ObjDictionary[0x608F_0120].GetValue<System.UInt32>(); }
            set
            {
                // Same inclusive range as MotorResolution. In closed-loop import this is the first
                // value checked after the common fields are written.
                if ((value < 401) || (value > 51200)) throw new System.ArgumentOutOfRangeException("EncoderIncrements", "Range: 401...51200");
                Cia402ObjDictionary[0x608F_0120].SetValue(value);
            }
        }

        /// <summary>
        /// ImportFromMotorSettings sets this to 1 for closed-loop axes, so the encoder resolution
        /// becomes EncoderIncrements per single motor revolution.
        /// </summary>
        public UInt32 prp608Fh02_u32MotorRevolutions
        {
            get { return Cia402ObjDictionary[0x608F_0220].GetValue<System.UInt32>(); }
            set { Cia402ObjDictionary[0x608F_0220].SetValue(value); }
        }

        /// <summary>
        /// ///6091h
        /// </summary>
        public UInt32 prp6091h01_u32GearRatioMotorRevolutions
        {
            // Import sets both gear-ratio subindexes to 1 in either mode, which gives a 1:1 ratio.
            get { return Cia402ObjDictionary[0x6091_0120].GetValue<System.UInt32>(); }
            set { Cia402ObjDictionary[0x6091_0120].SetValue(value); }
        }

        public UInt32 prp6091h02_u32GearRatioShaftRevolutions
        {
            get { return Cia402ObjDictionary[0x6091_0220].GetValue<System.UInt32>(); }
            set { Cia402ObjDictionary[0x6091_0220].SetValue(value); }
        }

        /// <summary>
        /// ///6092h Feed Constant
        /// </summary>
        public UInt32 prp6092h01_u32FeedConstantFeed
        {
            // ExportToMotorSettings reports this value as CommandResolution. After import it
            // equals the encoder increments or the motor resolution, with 6092h02 set to 1.
            get { return Cia402ObjDictionary[0x6092_0120].GetValue<System.UInt32>(); }
            set { Cia402ObjDictionary[0x6092_0120].SetValue(value); }
        }

        public UInt32 prp6092h02_u32FeedConstantShaftRevolutions
        {
            get { return Cia402ObjDictionary[0x6092_0220].GetValue<System.UInt32>(); }
            set { Cia402ObjDictionary[0x6092_0220].SetValue(value); }
        }

        /// <summary>
        /// ///6098h Home Method
        /// </summary>
        public sbyte prp6098h_i8HomeMethod
        {
            // Initialize writes 35 here before switching to profile-position mode.
            get { return Cia402ObjDictionary[0x6098_0008].GetValue<System.SByte>(); }
            set { Cia402ObjDictionary[0x6098_0008].SetValue(value); }
        }

        /// <summary>
        /// ///6099h Homing Speeds
        /// </summary>
        public UInt32 prp6099h01_u32HomeSpeedSearchSwitch
        {
            // HomeMove overwrites this with MaxVel on each call and derives the homing
            // acceleration from it.
            get { return Cia402ObjDictionary[0x6099_0120].GetValue<System.UInt32>(); }
            set { Cia402ObjDictionary[0x6099_0120].SetValue(value); }
        }

        public UInt32 prp6099h02_u32HomeSpeedSearchZero
        {
            get { return Cia402ObjDictionary[0x6099_0220].GetValue<System.UInt32>(); }
            set { Cia402ObjDictionary[0x6099_0220].SetValue(value); }
        }

        /// <summary>
        /// ///609Ah Homing Acceleration
        /// </summary>
        public UInt32 prp609Ah_u32HomingAcceleration
        {
            get { return Cia402ObjDictionary[0x609A_0020].GetValue<System.UInt32>(); }
            set { Cia402ObjDictionary[0x609A_0020].SetValue(value); }
        }

        /// <summary>
        /// ///60F4h
        /// </summary>
        public Int32 prp60F4h_i32FollowingErrorActualValue
        {
            get { return Cia402ObjDictionary[0x60F4_0020].GetValue<System.Int32>(); }
        }

        /// <summary>
        /// ///60FDh
        /// </summary>
        public UInt32 prp60FDh_u32DigitalInputsValue
        {
            get { return Cia402ObjDictionary[0x60FD_0020].GetValue<System.UInt32>(); }
        }

        public override byte MaximumCurrent
        {
            // MaximumCurrent and MinimumCurrent are subindexes 1 and 2 of the same shifted 2030h
            // object; their setters accept any byte.
            get { return Cia402ObjDictionary[0x2030_0108].GetValue<System.Byte>(); }
            set { Cia402ObjDictionary[0x2030_0108].SetValue(value); }
        }

        public override byte MinimumCurrent
        {
            get { return Cia402ObjDictionary[0x2030_0208].GetValue<System.Byte>(); }
            set { Cia402ObjDictionary[0x2030_0208].SetValue(value); }
        }

        public override byte InitCurrentGain
        {
            // Reads come from a Cia402ObjCurrent entry in the table. Writes bypass the table and
            // go straight to the communication object, together with this axis number.
            get { return Cia402ObjDictionary[(uint)KEY_C402_OBJ.KEY_ClosedLoopInitCurrentGain].GetValue<System.Byte>(); }
            set
            {
                // Values 0 to 31 are accepted; 32 or more throws before any call is made.
                if (value > 31)
                    throw new ArgumentOutOfRangeException("ClosedLoopInitCurrentGain", "Value must be less than 32.");
                m_objMbusCom.funSetCloseLoopInitCurrentGain((byte)AxisNo, value);
            }
        }

        public override byte RunCurrentGain
        {
            get { return Cia402ObjDictionary[(uint)KEY_C402_OBJ.KEY_ClosedLoopRunCurrentGain].GetValue<System.Byte>(); }
            set
            {
                if (value > 31)
                    throw new ArgumentOutOfRangeException("ClosedLoopRunCurrentGain", "Value must be less than 32.");
                m_objMbusCom.funSetCloseLoopRunCurrentGain((byte)AxisNo, value);
            }
        }

        public override uint PositionGain
        {
            get { return Cia402ObjDictionary[0x2032_0010].GetValue<System.UInt32>(); }
            set
            {
                // The limit 16777215 is 2^24 - 1, so the value must fit in 24 bits; 16777216
                // throws.
                if (value > 16777215)
                    throw new ArgumentOutOfRangeException("ClosedLoopPositionGain", "Value must be less than 16777216.");

                Cia402ObjDictionary[0x2032_0010].SetValue(value);
            }
        }

        public override uint CurrentUpSpeed
        {
            get { return Cia402ObjDictionary[0x2033_0120].GetValue<System.UInt32>(); }
            set
            {
                // Inclusive range 1000 to 10000; CurrentDownSpeed applies the same check.
                if ((value < 1000) || (value > 10000))
                    throw new ArgumentOutOfRangeException("ClosedLoopCurrentUpSpeed", "Value must be greater than 999 and less than 10001.");
                Cia402ObjDictionary[0x2033_0120].SetValue(value);
            }
        }

        public override uint CurrentDownSpeed
        {
            get { return Cia402ObjDictionary[0x2033_0220].GetValue<System.UInt32>(); }
            set
            {
                if ((value < 1000) || (value > 10000))
                    throw new ArgumentOutOfRangeException("ClosedLoopCurrentDownSpeed", "Value must be greater than 999 and less than 10001.");
                Cia402ObjDictionary[0x2033_0220].SetValue(value);
            }
        }

        public override uint PositionWindow
        {
            // Shared by both modes and always copied by export and import.
            get { return Cia402ObjDictionary[0x6067_0020].GetValue<System.UInt32>(); }
            set { Cia402ObjDictionary[0x6067_0020].SetValue(value); }
        }

        public byte prp2034h_u8ClosedLoopCurrentScale
        {
            // Read-only scale, refreshed by propertyUpdate only for closed-loop axes.
            get { return Cia402ObjDictionary[0x2034_0008].GetValue<System.Byte>(); }
        }

        public uint prp2014h_MaxDeviation
        {
            get { return Cia402ObjDictionary[0x2014_0020].GetValue<System.UInt32>(); }
            set
            {
                // Values 0 to 65535 are accepted, so the value must fit in 16 bits even though it
                // is stored as UInt32.
                if (value > 65535)
                    throw new ArgumentOutOfRangeException("MaxDeviation", "Value must be less than 65536.");
                Cia402ObjDictionary[0x2014_0020].SetValue(value);
            }
        }

        public byte OpenLoopRunCurrent
        {
            // The open-loop run and stop currents are subindexes 1 and 2 of the shifted 2040h
            // object; their setters accept any byte.
            get { return Cia402ObjDictionary[0x2040_0108].GetValue<System.Byte>(); }
            set { Cia402ObjDictionary[0x2040_0108].SetValue(value); }
        }

        public byte OpenLoopStopCurrent
        {
            get { return Cia402ObjDictionary[0x2040_0208].GetValue<System.Byte>(); }
            set { Cia402ObjDictionary[0x2040_0208].SetValue(value); }
        }

        public byte OpenLoopCurrentGain
        {
            // Uses the same split as InitCurrentGain: reads come from the table entry, and writes
            // go directly through the communication object after a 0 to 31 check.
            get { return Cia402ObjDictionary[(uint)KEY_C402_OBJ.KEY_OpenLoopCurrentGain].GetValue<System.Byte>(); }
            set
            {
                if (value > 31)
                    throw new ArgumentOutOfRangeException("OpenLoopCurrentGain", "Value must be less than 32.");
                m_objMbusCom.funSetOpenLoopCurrentGain((byte)AxisNo, value);
            }
        }

        public byte prp2044h_u8OpenLoopCurrentScale
        {
            // Polled only for open-loop axes whose CurrentRatioEnabled is true.
            get { return Cia402ObjDictionary[0x2044_0008].GetValue<System.Byte>(); }
        }

        public UInt16 OpenLoopPowerDownDelay
        {
            get { return Cia402ObjDictionary[0x2045_0010].GetValue<System.UInt16>(); }
            set
            {
                // Inclusive range 10 to 60000.
                if ((value < 10) || (value > 60000))
                    throw new ArgumentOutOfRangeException("OpenLoopPowerDownDelay", "Value must be greater than 9 and less than 60001.");
                Cia402ObjDictionary[0x2045_0010].SetValue(value);
            }
        }

        /// <summary>
        /// Order matters. AxisNo and SdoSlotOffset are set before SetObjDictionary because the
        /// table entries are built from them, and the table must exist before the revision number
        /// is read. The || operator short-circuits, so a closed-loop axis gets CurrentRatioEnabled
        /// true without reading 1018h03. An open-loop axis gets it only when the revision is at
        /// least 0x40330213, compared as unsigned.
        /// </summary>
        public Cia402Axis(MbusCom_K objMbusCom, byte axisNo, bool closedLoop)
        {
            m_objMbusCom = objMbusCom;
            AxisNo = axisNo;
            IsClosedLoop = closedLoop;
            this.prpStrAlias = "Axis" + axisNo.ToString();
            this.m_bolBufferModeEnable = false;
            SdoSlotOffset = (ushort)(Cia402Object.CST_SDO_SLOT_OFFSET * axisNo);

            SetObjDictionary();
            CurrentRatioEnabled = closedLoop || (prp1018h03_u32RevisionNumber >= 0x40330213);
        }

        /// <summary>
        /// Sets the home method and position limits before SetModeOfOperation, which can throw. If
        /// the drive never shows profile-position mode, base.Initialize is not reached.
        /// </summary>
        public override void Initialize()
        {
            prp6098h_i8HomeMethod = 35; // HomeMethod : Current position as home point
            prp607Dh01_SoftwarePositionLimitsMin = -2000000000; // Disable negative software limit
            prp607Dh02_SoftwarePositionLimitsMax = 2000000000; // Disable positive software limit
            SetModeOfOperation((sbyte)C402_OP_MODES.MODE_PP);
            base.Initialize();
        }

        /// <summary>
        /// A closed-loop export carries encoder, closed-loop current, gain, speed and deviation
        /// values. An open-loop export carries the motor resolution and open-loop current values
        /// instead. Both include command resolution, position window and input logic. Each value is
        /// read through its table entry.
        /// </summary>
        public override MotorSettings ExportToMotorSettings()
        {
            if (IsClosedLoop)
                return new MotorSettings
                {
                    CommandResolution = prp6092h01_u32FeedConstantFeed,
                    PositionWindow = PositionWindow,
                    InputLogic = this.prp200Ah_u8InputLogic,
                    EncoderIncrements = prp608Fh01_u32EncoderIncrements,
                    ClosedLoopMaximumCurrent = MaximumCurrent,
                    ClosedLoopMinimumCurrent = MinimumCurrent,
                    ClosedLoopInitCurrentGain = InitCurrentGain,
                    ClosedLoopRunCurrentGain = RunCurrentGain,
                    ClosedLoopPositionGain = PositionGain,
                    ClosedLoopCurrentSpeedUp = CurrentUpSpeed,
                    ClosedLoopCurrentSpeedDown = CurrentDownSpeed,
                    MaxDeviation = prp2014h_MaxDeviation
                };
            else
                return new MotorSettings
                {
                    CommandResolution = prp6092h01_u32FeedConstantFeed,
                    PositionWindow = PositionWindow,
                    InputLogic = this.prp200Ah_u8InputLogic,
                    MotorResolution = MotorResolution,
                    OpenLoopRunCurrent = OpenLoopRunCurrent,
                    OpenLoopStopCurrent = OpenLoopStopCurrent,
                    OpenLoopCurrentGain = OpenLoopCurrentGain,
                    OpenLoopPowerDownDelay = OpenLoopPowerDownDelay
                };
        }

        /// <summary>
        /// Writes the common fields first, then the mode-specific set in order. Any range check
        /// that throws stops the import, and the values written before it stay written. In both
        /// branches 6092h01 is written again near the end, replacing the CommandResolution written
        /// first.
        /// </summary>
        public override void ImportFromMotorSettings(MotorSettings settings)
        {
            prp6092h01_u32FeedConstantFeed = settings.CommandResolution;
            PositionWindow = settings.PositionWindow;
            prp200Ah_u8InputLogic = settings.InputLogic;
            if (IsClosedLoop)
            {
                prp608Fh01_u32EncoderIncrements = settings.EncoderIncrements;
                prp608Fh02_u32MotorRevolutions = 1;
                prp6091h01_u32GearRatioMotorRevolutions = 1;
                prp6091h02_u32GearRatioShaftRevolutions = 1;
                // With gear ratio and shaft revolutions at 1, one shaft revolution equals
                // EncoderIncrements units. For example, 4000 increments give a feed constant of
                // 4000 per revolution.
                prp6092h01_u32FeedConstantFeed = settings.EncoderIncrements;
                prp6092h02_u32FeedConstantShaftRevolutions = 1;
                MaximumCurrent = settings.ClosedLoopMaximumCurrent;
                MinimumCurrent = settings.ClosedLoopMinimumCurrent;
                InitCurrentGain = settings.ClosedLoopInitCurrentGain;
                RunCurrentGain = settings.ClosedLoopRunCurrentGain;
                PositionGain = settings.ClosedLoopPositionGain;
                CurrentUpSpeed = settings.ClosedLoopCurrentSpeedUp;
                CurrentDownSpeed = settings.ClosedLoopCurrentSpeedDown;
                prp2014h_MaxDeviation = settings.MaxDeviation;
            }
            else
            {
                MotorResolution = settings.MotorResolution;
                prp6091h01_u32GearRatioMotorRevolutions = 1;
                prp6091h02_u32GearRatioShaftRevolutions = 1;
                prp6092h01_u32FeedConstantFeed = settings.MotorResolution;
                prp6092h02_u32FeedConstantShaftRevolutions = 1;
                OpenLoopRunCurrent = settings.OpenLoopRunCurrent;
                OpenLoopStopCurrent = settings.OpenLoopStopCurrent;
                OpenLoopCurrentGain = settings.OpenLoopCurrentGain;
                OpenLoopPowerDownDelay = settings.OpenLoopPowerDownDelay;
            }
        }

        /// <summary>
        /// //Cia 402 Object Dictionary
        /// </summary>
        private void SetObjDictionary()
        {
            // Builds the whole table once, from the constructor. Dictionary.Add throws
            // ArgumentException on a repeated key, so each key appears once. Each entry gets the
            // shared communication object, an object index, a subindex, a name and the .NET type
            // of its value.
            Cia402ObjDictionary.Add(0x1010_0120, new Cia402Object(this.m_objMbusCom, 0x1010, 1, "SaveAllParameters", typeof(System.UInt32)));
            Cia402ObjDictionary.Add(0x1011_0120, new Cia402Object(this.m_objMbusCom, 0x1011, 1, "RestoreDefaultParameters", typeof(System.UInt32)));
            Cia402ObjDictionary.Add(0x1018_0120, new Cia402Object(this.m_objMbusCom, 0x1018, 1, "VendorID", typeof(System.UInt32)));
            Cia402ObjDictionary.Add(0x1018_0220, new Cia402Object(this.m_objMbusCom, 0x1018, 2, "ProductCode", typeof(System.UInt32)));
            Cia402ObjDictionary.Add(0x1018_0320, new Cia402Object(this.m_objMbusCom, 0x1018, 3, "RevisionNumber", typeof(System.UInt32)));
            Cia402ObjDictionary.Add(0x1018_0420, new Cia402Object(this.m_objMbusCom, 0x1018, 4, "SerialNumber", typeof(System.UInt32)));
            // The 2xxxh and 6xxxh indices add SdoSlotOffset; the ushort cast keeps only the low 16
            // bits of the sum.
            Cia402ObjDictionary.Add(0x2005_0008, new Cia402Object(this.m_objMbusCom, (ushort)(0x2005 + SdoSlotOffset), 0, "FeedOverride", typeof(System.Byte)));
            Cia402ObjDictionary.Add(0x2008_0010, new Cia402Object(this.m_objMbusCom, (ushort)(0x2008 + SdoSlotOffset), 0, "BufferStatus", typeof(System.UInt16)));
            Cia402ObjDictionary.Add(0x200A_0008, new Cia402Object(this.m_objMbusCom, (ushort)(0x200A + SdoSlotOffset), 0, "InputLogic", typeof(System.Byte)));
            Cia402ObjDictionary.Add(0x2010_0010, new Cia402Object(this.m_objMbusCom, (ushort)(0x2010 + SdoSlotOffset), 0, "MotionStatus", typeof(System.Byte)));

            Cia402ObjDictionary.Add(0x2030_0108, new Cia402Object(this.m_objMbusCom, (ushort)(0x2030 + SdoSlotOffset), 1, "ClosedLoopCurrent_Maximum", typeof(System.Byte)));
            Cia402ObjDictionary.Add(0x2030_0208, new Cia402Object(this.m_objMbusCom, (ushort)(0x2030 + SdoSlotOffset), 2, "ClosedLoopCurrent_Minmum", typeof(System.Byte)));
            // Gain entries use a separate class, built from the axis number and a KEY_C402_OBJ
            // value instead of an index. They are stored under that enum value cast to uint, which
            // is the same key their properties use.
            Cia402ObjDictionary.Add((uint)KEY_C402_OBJ.KEY_ClosedLoopInitCurrentGain, new Cia402ObjCurrent(this.m_objMbusCom, (byte)AxisNo, KEY_C402_OBJ.KEY_ClosedLoopInitCurrentGain, typeof(System.Byte)));
            Cia402ObjDictionary.Add((uint)KEY_C402_OBJ.KEY_ClosedLoopRunCurrentGain, new Cia402ObjCurrent(this.m_objMbusCom, (byte)AxisNo, KEY_C402_OBJ.KEY_ClosedLoopRunCurrentGain, typeof(System.Byte)));

            Cia402ObjDictionary.Add(0x2032_0010, new Cia402Object(this.m_objMbusCom, (ushort)(0x2032 + SdoSlotOffset), 0, "ClosedLoop_PositionGain", typeof(System.UInt32)));
            Cia402ObjDictionary.Add(0x2033_0120, new Cia402Object(this.m_objMbusCom, (ushort)(0x2033 + SdoSlotOffset), 1, "ClosedLoop_Current_UpSpeed", typeof(System.UInt32)));
            Cia402ObjDictionary.Add(0x2033_0220, new Cia402Object(this.m_objMbusCom, (ushort)(0x2033 + SdoSlotOffset), 2, "ClosedLoop_CurrentDownSpeed", typeof(System.UInt32)));

            // The entries constructed with this.manual as their last argument are exactly the ones
            // propertyUpdate refreshes: 2034h, 2044h, 6041h, 6062h, 6064h, 606Ch, 60F4h, 603Fh and
            // 60FDh.
            Cia402ObjDictionary.Add(0x2034_0008, new Cia402Object(this.m_objMbusCom, (ushort)(0x2034 + SdoSlotOffset), 0, "ClosedLoop_CurrenScale", typeof(System.Byte), this.manual));
            Cia402ObjDictionary.Add(0x2014_0020, new Cia402Object(this.m_objMbusCom, (ushort)(0x2014 + SdoSlotOffset), 0, "MaxDeviation", typeof(System.UInt32)));

            Cia402ObjDictionary.Add(0x2040_0108, new Cia402Object(this.m_objMbusCom, (ushort)(0x2040 + SdoSlotOffset), 1, "OpenLoopRunCurrent", typeof(System.Byte)));
            Cia402ObjDictionary.Add(0x2040_0208, new Cia402Object(this.m_objMbusCom, (ushort)(0x2040 + SdoSlotOffset), 2, "OpenLoopStopCurrent", typeof(System.Byte)));
            Cia402ObjDictionary.Add((uint)KEY_C402_OBJ.KEY_OpenLoopCurrentGain, new Cia402ObjCurrent(this.m_objMbusCom, (byte)AxisNo, KEY_C402_OBJ.KEY_OpenLoopCurrentGain, typeof(System.Byte)));
            Cia402ObjDictionary.Add(0x2044_0008, new Cia402Object(this.m_objMbusCom, (ushort)(0x2044 + SdoSlotOffset), 0, "OpenedLoop_CurrenScale", typeof(System.Byte), this.manual));
            Cia402ObjDictionary.Add(0x2045_0010, new Cia402Object(this.m_objMbusCom, (ushort)(0x2045 + SdoSlotOffset), 0, "OpenLoopPowerDownDelay", typeof(System.UInt16)));

            // Unshifted, like the 1xxxh entries.
            Cia402ObjDictionary.Add(0x4007_0008, new Cia402Object(this.m_objMbusCom, 0x4007, 0, "FpgaVersion", typeof(System.Byte)));

            Cia402ObjDictionary.Add(0x6040_0010, new Cia402Object(this.m_objMbusCom, (ushort)(0x6040 + SdoSlotOffset), 0, "Controlword", typeof(System.UInt16)));
            Cia402ObjDictionary.Add(0x6041_0010, new Cia402Object(this.m_objMbusCom, (ushort)(0x6041 + SdoSlotOffset), 0, "Statusword", typeof(System.UInt16), this.manual));
            Cia402ObjDictionary.Add(0x607A_0020, new Cia402Object(this.m_objMbusCom, (ushort)(0x607A + SdoSlotOffset), 0, "TargetPosition", typeof(System.Int32)));
            Cia402ObjDictionary.Add(0x6064_0020, new Cia402Object(this.m_objMbusCom, (ushort)(0x6064 + SdoSlotOffset), 0, "PositionActualValue", typeof(System.Int32), this.manual));
            Cia402ObjDictionary.Add(0x606C_0020, new Cia402Object(this.m_objMbusCom, (ushort)(0x606C + SdoSlotOffset), 0, "VelocityActualValue", typeof(System.Int32), this.manual));
            Cia402ObjDictionary.Add(0x60F4_0020, new Cia402Object(this.m_objMbusCom, (ushort)(0x60F4 + SdoSlotOffset), 0, "FollowingErrorActualValue", typeof(System.Int32), this.manual));
            Cia402ObjDictionary.Add(0x6060_0008, new Cia402Object(this.m_objMbusCom, (ushort)(0x6060 + SdoSlotOffset), 0, "ModesOfOperation", typeof(System.SByte)));
            Cia402ObjDictionary.Add(0x6061_0008, new Cia402Object(this.m_objMbusCom, (ushort)(0x6061 + SdoSlotOffset), 0, "ModesOfOperationDisplay", typeof(System.SByte)));
            Cia402ObjDictionary.Add(0x603F_0010, new Cia402Object(this.m_objMbusCom, (ushort)(0x603F + SdoSlotOffset), 0, "ErrorCode", typeof(System.UInt16), this.manual));
            Cia402ObjDictionary.Add(0x6062_0020, new Cia402Object(this.m_objMbusCom, (ushort)(0x6062 + SdoSlotOffset), 0, "PositionDemandValue", typeof(System.Int32), this.manual));
            Cia402ObjDictionary.Add(0x6063_0020, new Cia402Object(this.m_objMbusCom, (ushort)(0x6063 + SdoSlotOffset), 0, "PositionActualInternalValue", typeof(System.Int32)));
            Cia402ObjDictionary.Add(0x6067_0020, new Cia402Object(this.m_objMbusCom, (ushort)(0x6067 + SdoSlotOffset), 0, "PositionWindow", typeof(System.UInt32)));
            Cia402ObjDictionary.Add(0x607C_0020, new Cia402Object(this.m_objMbusCom, (ushort)(0x607C + SdoSlotOffset), 0, "HomeOffset", typeof(System.Int32)));
            Cia402ObjDictionary.Add(0x607D_0120, new Cia402Object(this.m_objMbusCom, (ushort)(0x607D + SdoSlotOffset), 1, "SoftwarePositionLimitsMin", typeof(System.Int32)));
            Cia402ObjDictionary.Add(0x607D_0220, new Cia402Object(this.m_objMbusCom, (ushort)(0x607D + SdoSlotOffset), 2, "SoftwarePositionLimitsMax", typeof(System.Int32)));
            Cia402ObjDictionary.Add(0x607E_0008, new Cia402Object(this.m_objMbusCom, (ushort)(0x607E + SdoSlotOffset), 0, "Polarity", typeof(System.Byte)));
            Cia402ObjDictionary.Add(0x6081_0000, new Cia402Object(this.m_objMbusCom, (ushort)(0x6081 + SdoSlotOffset), 0, "ProfileVelocity", typeof(System.UInt32)));
            Cia402ObjDictionary.Add(0x6082_0020, new Cia402Object(this.m_objMbusCom, (ushort)(0x6082 + SdoSlotOffset), 0, "EndVelocity", typeof(System.UInt32)));
            Cia402ObjDictionary.Add(0x6083_0020, new Cia402Object(this.m_objMbusCom, (ushort)(0x6083 + SdoSlotOffset), 0, "ProfileAcceleration", typeof(System.UInt32)));
            Cia402ObjDictionary.Add(0x6084_0020, new Cia402Object(this.m_objMbusCom, (ushort)(0x6084 + SdoSlotOffset), 0, "ProfileDeceleration", typeof(System.UInt32)));
            Cia402ObjDictionary.Add(0x608F_0120, new Cia402Object(this.m_objMbusCom, (ushort)(0x608F + SdoSlotOffset), 1, "EncoderIncrements", typeof(System.UInt32)));
            Cia402ObjDictionary.Add(0x608F_0220, new Cia402Object(this.m_objMbusCom, (ushort)(0x608F + SdoSlotOffset), 2, "CommandPulseRevolution", typeof(System.UInt32)));
            Cia402ObjDictionary.Add(0x6091_0120, new Cia402Object(this.m_objMbusCom, (ushort)(0x6091 + SdoSlotOffset), 1, "GearRatio_MotorRevolution", typeof(System.UInt32)));
            Cia402ObjDictionary.Add(0x6091_0220, new Cia402Object(this.m_objMbusCom, (ushort)(0x6091 + SdoSlotOffset), 2, "GearRatio_ShaftRevolution", typeof(System.UInt32)));
            Cia402ObjDictionary.Add(0x6092_0120, new Cia402Object(this.m_objMbusCom, (ushort)(0x6092 + SdoSlotOffset), 1, "FeedConstant_Feed", typeof(System.UInt32)));
            Cia402ObjDictionary.Add(0x6092_0220, new Cia402Object(this.m_objMbusCom, (ushort)(0x6092 + SdoSlotOffset), 2, "FeedConstant_ShaftRevolution", typeof(System.UInt32)));
            Cia402ObjDictionary.Add(0x6098_0008, new Cia402Object(this.m_objMbusCom, (ushort)(0x6098 + SdoSlotOffset), 0, "HomingMethod", typeof(System.SByte)));
            Cia402ObjDictionary.Add(0x6099_0120, new Cia402Object(this.m_objMbusCom, (ushort)(0x6099 + SdoSlotOffset), 1, "HomingSpeed_SearchSwitch", typeof(System.UInt32)));
            Cia402ObjDictionary.Add(0x6099_0220, new Cia402Object(this.m_objMbusCom, (ushort)(0x6099 + SdoSlotOffset), 2, "HomingSpeed_SearchZero", typeof(System.UInt32)));
            Cia402ObjDictionary.Add(0x609A_0020, new Cia402Object(this.m_objMbusCom, (ushort)(0x609A + SdoSlotOffset), 0, "HomingAcceleration", typeof(System.UInt32)));
            Cia402ObjDictionary.Add(0x60EF_0020, new Cia402Object(this.m_objMbusCom, (ushort)(0x60EF + SdoSlotOffset), 0, "MotorResolution", typeof(System.UInt32)));
            Cia402ObjDictionary.Add(0x60FC_0020, new Cia402Object(this.m_objMbusCom, (ushort)(0x60FC + SdoSlotOffset), 0, "PositionDemandInternalValue", typeof(System.Int32)));
            Cia402ObjDictionary.Add(0x60FD_0020, new Cia402Object(this.m_objMbusCom, (ushort)(0x60FD + SdoSlotOffset), 0, "DigitalInputs", typeof(System.UInt32), this.manual));
        }

        /// <summary>
        /// Refreshes the polled entries in a fixed order, sleeping 5 ms after each step and 20 ms
        /// at the end. One pass therefore takes at least 8 × 5 + 20 = 60 ms plus the time of the
        /// reads. The loop ends when bolUpdate turns false or when prpBolUpdate has replaced
        /// threadUpdate with a newer thread; both conditions are checked only at the top of a pass.
        /// </summary>
        private void propertyUpdate()
        {
            while (bolUpdate && this.threadUpdate == System.Threading.Thread.CurrentThread)
            {
                int delay = 5;

                Cia402ObjDictionary[0x6041_0010].updateValue<System.UInt16>();
                System.Threading.Thread.Sleep(delay);

                Cia402ObjDictionary[0x6062_0020].updateValue<System.Int32>();
                System.Threading.Thread.Sleep(delay);

                Cia402ObjDictionary[0x6064_0020].updateValue<System.Int32>();
                System.Threading.Thread.Sleep(delay);

                Cia402ObjDictionary[0x606C_0020].updateValue<System.Int32>();
                System.Threading.Thread.Sleep(delay);

                Cia402ObjDictionary[0x60F4_0020].updateValue<System.Int32>();
                System.Threading.Thread.Sleep(delay);

                // Closed-loop axes refresh 2034h. Open-loop axes refresh 2044h only when
                // CurrentRatioEnabled is true; otherwise this step just waits its 5 ms.
                if (IsClosedLoop)
                    Cia402ObjDictionary[0x2034_0008].updateValue<System.Byte>();
                else if (CurrentRatioEnabled)
                    Cia402ObjDictionary[0x2044_0008].updateValue<System.Byte>();
                System.Threading.Thread.Sleep(delay);

                Cia402ObjDictionary[0x603F_0010].updateValue<System.UInt16>();
                System.Threading.Thread.Sleep(delay);

                Cia402ObjDictionary[0x60FD_0020].updateValue<System.UInt32>();
                System.Threading.Thread.Sleep(delay);

                System.Threading.Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Shorter variant that polls only the statusword and actual position, taking at least 5 +
        /// 5 + 20 = 30 ms per pass. It has no thread-identity check, so only setting bolUpdate to
        /// false ends it.
        /// </summary>
        private void propertyUpdateStatusAndPosition()
        {
            while (bolUpdate)
            {
                int delay = 5;

                Cia402ObjDictionary[0x6041_0010].updateValue<System.UInt16>();
                System.Threading.Thread.Sleep(delay);

                Cia402ObjDictionary[0x6064_0020].updateValue<System.Int32>();
                System.Threading.Thread.Sleep(delay);

                System.Threading.Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Requires bits 0, 1, 2 and 5 of the statusword (mask 0x27) all to be set. For example,
        /// 0x0237 passes because 0x37 &amp; 0x27 = 0x27, while 0x0233 fails because bit 2 is clear.
        /// </summary>
        public override bool GetServoON()
        {
            UInt16 statusWord = this.prp6041h_u16StatusWord;
            return (((statusWord & 0x27) == 0x27) ? true : false);
        }

        /// <summary>
        /// 0x6040: Feed forward 1 (Shall use two read-write transactions to make drive FSM )
        /// </summary>
        public override void SVON()
        {
            // Steps the controlword through 0x06, 0x07 and 0x0F, the CiA 402 shutdown, switch-on
            // and enable-operation commands. The calling thread blocks for about 2.02 s in total,
            // most of it between switch-on and enable operation.
            prp6040h_u16ControlWord = 0x06;
            System.Threading.Thread.Sleep(20);
            prp6040h_u16ControlWord = 0x07;
            System.Threading.Thread.Sleep(2000);
            prp6040h_u16ControlWord = 0x0F;
        }

        /// <summary>
        /// 0x6040: Feed forward 2 (Shall use two read-write transactions to make drive FSM )
        /// </summary>
        public override void SVOFF()
        {
            // Writes enable operation once more, then the shutdown value 0x06 after 20 ms, which
            // clears bit 0 and bit 3.
            prp6040h_u16ControlWord = 0x0F;
            System.Threading.Thread.Sleep(20);
            prp6040h_u16ControlWord = 0x06;
        }

        public void FaultReset()
        {
            // Sets only bit 7 (0x80) and leaves it set until the next command, such as SVON,
            // overwrites the whole word.
            prp6040h_u16ControlWord = 0x80;
        }

        public override void ResetPosition()
        {
            // Switches to homing mode, runs HomeMove (about 120 ms of its own sleeps), waits 100
            // ms more, then returns to profile-position mode. If the final mode change throws, the
            // axis is left in homing mode.
            SetModeOfOperation((sbyte)C402_OP_MODES.MODE_HOME);
            System.Threading.Thread.Sleep(20);
            HomeMove();
            System.Threading.Thread.Sleep(100);
            SetModeOfOperation((sbyte)C402_OP_MODES.MODE_PP);
        }

        /// <summary>
        /// ///CiA402 Stop
        /// </summary>
        public override void Stop()
        {
            // 0x010F is enable operation with bit 8 added; after 20 ms, bit 8 is cleared again by
            // writing 0x0F.
            prp6040h_u16ControlWord = 0x010F;
            System.Threading.Thread.Sleep(20);
            prp6040h_u16ControlWord = 0x0F;
        }

        /// <summary>
        /// ///HomeMove
        /// </summary>
        public void HomeMove()
        {
            // The homing speed comes from MaxVel, and the homing acceleration is that speed
            // divided by Tacc and rounded; MaxVel 10000 with Tacc 2 gives 5000. The speed is read
            // back through the table before the division.
            prp6099h01_u32HomeSpeedSearchSwitch = MaxVel;
            prp609Ah_u32HomingAcceleration = (uint)Math.Round(prp6099h01_u32HomeSpeedSearchSwitch / Tacc);

            prp6040h_u16ControlWord = 0x0F; // Enable operation
            System.Threading.Thread.Sleep(20);
            prp6040h_u16ControlWord = 0x1F; // Starting homing operation (start homing procedure from the current position)
            System.Threading.Thread.Sleep(100);
            prp6040h_u16ControlWord = 0x0F; // Enable operation
        }

        /// <summary>
        /// ///PPMove
        /// </summary>
        /// <param name="dist"></param>
        public void PPMove(Int32 dist)
        {
            // The velocity is MaxVel, and the ramps are velocity over Tacc and over Tdec, rounded.
            // MaxVel 10000 with Tacc 2 and Tdec 4 gives 5000 and 2500.
            prp6081h_u32ProfileVelocity = MaxVel;
            prp6083h_u32ProfileAcceleration = (uint)Math.Round(prp6081h_u32ProfileVelocity / Tacc);
            prp6084h_u32ProfileDeceleration = (uint)Math.Round(prp6081h_u32ProfileVelocity / Tdec);

            prp607Ah_i32TargetPositionValue = dist;

            // The base word is 0x00F, or 0x20F when buffer mode adds bit 9. Writing it before the
            // start word means bit 4 goes from 0 to 1 on the next write.
            prp6040h_u16ControlWord = (UInt16)(prpBolBufferModeEnable ? 0x20F : 0x00F);
            System.Threading.Thread.Sleep(20);
            // MoveMode 0 adds bit 6 as well as bit 4 (0x5F = 0x0F | 0x10 | 0x40). Any other
            // MoveMode value gives the form without bit 6.
            if (this.MoveMode == 0)
                prp6040h_u16ControlWord = (UInt16)(prpBolBufferModeEnable ? 0x25F : 0x5F); //Move with rel (bit 6), command buffered if prpBolBufferModeEnable is true, 
            else
                prp6040h_u16ControlWord = (UInt16)(prpBolBufferModeEnable ? 0x21F : 0x1F); //Move with abs, command buffered if prpBolBufferModeEnable is true, 

            // After 50 ms the start bit is dropped by restoring the base word. PPMove returns
            // without waiting for the move to finish.
            System.Threading.Thread.Sleep(50);
            prp6040h_u16ControlWord = (UInt16)(prpBolBufferModeEnable ? 0x20F : 0x00F); //Stop if not buffered else remove stop.
        }

        /// <summary>
        /// ///Move
        /// </summary>
        /// <param name="i32Dist"></param>
        public override void Move(Int32 i32Dist)
        {
            // Returns at once. Each call starts a new background thread at Highest priority, so
            // two quick calls can run their controlword sequences at the same time. The distance
            // is boxed for ParameterizedThreadStart and unboxed in funMove.
            this.threadMove = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(this.funMove));
            this.threadMove.IsBackground = true;
            this.threadMove.Priority = System.Threading.ThreadPriority.Highest;
            this.threadMove.Start(i32Dist);
        }

        private void funMove(object objDist)
        {
            // Chooses by the displayed mode, which may be read twice. Homing mode runs HomeMove
            // and ignores the distance, profile-position mode runs PPMove with it, and any other
            // mode does nothing.
            if (prp6061h_i8ModeOfOperationDisplay == (sbyte)C402_OP_MODES.MODE_HOME)
                HomeMove();
            else if (prp6061h_i8ModeOfOperationDisplay == (sbyte)C402_OP_MODES.MODE_PP)
                PPMove((Int32)objDist);
        }

        /// <summary>
        /// ///Save All Parameter
        /// </summary>
        public override void SaveToFlash()
        {
            // Writes a fixed 32-bit command value to the unshifted 1010h entry, shared by all
            // axes, then calls UpdateDefaultMotorSettings from the base class.
            prp1010h_u32SaveAllParameters = 0x65766173;
            UpdateDefaultMotorSettings();
        }

        public void funRestoreDefaultParameters()
        {
            // Writes a different fixed command value to the unshifted 1011h entry. Unlike
            // SaveToFlash, it calls nothing afterward.
            prp1011h_u32RestoreDefaultParameters = 0x64616F6C;
        }

        public void funSetFeedHold(byte abytAction)
        {
            // Read-modify-write of bit 11 (0x0800): any nonzero action sets it, zero clears it,
            // and the other bits keep the value that was read. For example, 0x000F becomes 0x080F
            // and then returns to 0x000F.
            UInt16 u16ControlWord = prp6040h_u16ControlWord;
            if (abytAction > 0)
                prp6040h_u16ControlWord = (UInt16)(u16ControlWord | 0x0800);
            else
                prp6040h_u16ControlWord = (UInt16)(u16ControlWord & ~0x0800);
        }
    }
}
