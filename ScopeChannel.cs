/*
 * Holds the scope's size constants and one channel's record buffer. The constants tie the segment
 * layout together: 16 segments of 62 four-byte records plus a last one of 32 give the 1024-record
 * buffer. CS_ScopeChannel stores the records with index checks, plus the axis and record type it
 * was set up with.
 */
using System;

namespace MyDrive
{
    public class CS_SCOPE_CONST_DEF
    {
        /// <summary>
        /// Upper bound for prp_u8AxisNo: only axes 0 and 1 pass its setter.
        /// </summary>
        public const byte CST_u8MaxAxisNum                      = 2; 

        //任何规格都要可以扩充往更多轴抓资料
        //目前预设抓2轴资料,所以定义为2
        public const byte CST_u8MaxChannelNum                   = 2;

        //记录数总共 1024
        public const UInt16 CST_u16ScopeMaxRecordSize           = 1024;

        /// <summary>
        /// Equals CST_u8ScopeSegmentRecordSize times 4 bytes per record: 62 * 4 = 248.
        /// </summary>
        public const byte CST_u8MaxScopeSegmentDataByteSize     = 248;     
        /// <summary>
        /// 16 * 62 = 992 records come from full segments, leaving 32 for the 17th.
        /// </summary>
        public const byte CST_u8MaxScopeSegmentNum              = 17;     
        
        public const byte CST_u8ScopeSegmentRecordSize          = 62;   

        /// <summary>
        /// Buffer size for one segment response; it must stay at least 248.
        /// </summary>
        public const Byte CST_bytReadScopeResponseMaxByteSize    = 0xFF;

    }
    
    public class CS_ScopeChannel
    {
        private byte m_u8AxisNo                   = 0;
        private byte m_u8RecordType               = 0;

        /// <summary>
        /// Allocated once at full size; clearing zeroes it in place rather than replacing it.
        /// </summary>
        private int[] m_i32Records = new int[CS_SCOPE_CONST_DEF.CST_u16ScopeMaxRecordSize];

        public bool prpBolInitialized { get; private set; }

        //初始化
        public CS_ScopeChannel()
        {
            prpBolInitialized   = false;    //初始化未设定
        }
        
        /// <summary>
        /// Values of 2 or more throw. funScopeChannelInitialize writes the field directly, so
        /// values it is given skip this check.
        /// </summary>
        public byte prp_u8AxisNo { 
            get { return m_u8AxisNo; }
            set
            {
                if (value < CS_SCOPE_CONST_DEF.CST_u8MaxAxisNum)
                    m_u8AxisNo = value; 
                else
                    throw new ArgumentOutOfRangeException(string.Format("{0} must be small than {1}.", "value", CS_SCOPE_CONST_DEF.CST_u8MaxAxisNum));            
            }
        }

        public byte prp_u8RecordType
        {
            get { return m_u8RecordType; } 
            set
            {
                // Record types 0 to 5 are accepted.
                if (value < 6)
                    m_u8RecordType = value;
                else
                    throw new ArgumentOutOfRangeException(string.Format("{0} must be small than {1}.", "value", (byte)6));            
            }
        }

        /// <summary>
        /// Clears every record before setting the flag, so an initialized channel never holds
        /// samples from an earlier setup.
        /// </summary>
        public void funScopeChannelInitialize(byte a_u8AxisNo, byte a_u8RecordType)
        {
            m_u8AxisNo = a_u8AxisNo;
            m_u8RecordType = a_u8RecordType;
            funClearAllRecords();            
            prpBolInitialized = true;
        }

        public void funClearAllRecords()
        {
            for (int i = 0; i < CS_SCOPE_CONST_DEF.CST_u16ScopeMaxRecordSize; i++)
            {
                m_i32Records[i] = 0;
            }
        }

        public Int32 funGetRecordsByIndex(UInt16 a_u16Index)
        {
            // Index 1023 is the last valid one; 1024 throws.
            if (a_u16Index >= CS_SCOPE_CONST_DEF.CST_u16ScopeMaxRecordSize)
                throw new ArgumentOutOfRangeException(string.Format("Index must be small than {0}.", (byte)6));
            
            return m_i32Records[a_u16Index];
        }

        public void funSetRecordsByIndex(UInt16 a_u16Index, Int32 a_i32SetValue)
        {
            if (a_u16Index >= CS_SCOPE_CONST_DEF.CST_u16ScopeMaxRecordSize)
                throw new ArgumentOutOfRangeException(string.Format("Index must be small than {0}.", (byte)6));
            m_i32Records[a_u16Index] = a_i32SetValue;            
        }

    }
}
