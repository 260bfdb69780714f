/*
 * Drives a two-channel data scope on the device over an MbusCom_K link. funInitialize registers
 * ten Cia402Object entries in a dictionary keyed by index and subindex. The public properties read
 * and write through those entries once initialization has finished, and keep a local copy of the
 * last value. funGetRecordsFromMbus pulls one channel's 1024 samples from the bus, segment by
 * segment, into a CS_ScopeChannel buffer. funGetRecord then serves single samples from that buffer
 * without touching the bus.
 */
using System;
using System.Collections.Generic;

namespace MyDrive
{
    public class Cia402Scope
    {
        //Cia402等于表格中Axis
        public Cia402Axis[] prpObjC402Axes { get; private set; }
        
        /// <summary>
        /// Local copies of the device objects. After initialization each property getter overwrites
        /// its copy with a fresh read.
        /// </summary>
        private byte m_u8Command = 0;
        private byte m_u8State = 0;
        private byte m_u8TimingSelect = 0;
        private byte m_u8Ch0AxisNo = 0;
        private byte m_u8Ch0RecordType = 0;
        private byte m_u8Ch1AxisNo = 0;
        private byte m_u8Ch1RecordType = 0;
        private byte m_u8TriggerSource = 0;
        private byte m_u8TriggerCondition = 0;
        private Int32 m_i32CompareValue = 0;

        /// <summary>
        /// The setter clamps any nonzero value to 1 (for example 5 becomes 1), so the device only
        /// ever receives 0 or 1 through this property.
        /// </summary>
        public byte prpU8Command { 
            get {
                if (m_bolInitialized)
                {
                    m_u8Command = prp400Ah01_u8ControlCommand;
                }                
                return m_u8Command; 
            } 
            set {
                if(value > 0)
                    m_u8Command = 1; 
                else
                    m_u8Command = 0; 
                
                if(m_bolInitialized)
                    prp400Ah01_u8ControlCommand = m_u8Command;
            } 
        }

        /// <summary>
        /// Read-only: the state object is only ever fetched, never written from here.
        /// </summary>
        public byte prpU8State { 
            get {
                if (m_bolInitialized)
                {
                    m_u8State = prp400Ah02_u8State;
                }                
                return m_u8State; 
            } 
        }

        /// <summary>
        /// Unlike prpU8Command, the write to the device sits outside the initialized check. Before
        /// initialization the dictionary has no entries, so that write would fail to find its key.
        /// </summary>
        public byte prpU8TimingSelect {
            get
            {
                if (m_bolInitialized)
                {
                    m_u8TimingSelect = prp400Ah03_u8SamplingTimeSelect;
                }                
                return m_u8TimingSelect; 
            } 
            set
            {
                // The new value replaces the local copy only once initialized; the copy is then
                // sent to the device.
                if (m_bolInitialized)
                    m_u8TimingSelect = value;

                prp400Ah03_u8SamplingTimeSelect = m_u8TimingSelect;
            } 
        }

        public byte prpU8Ch0AxisNo {
            get
            {
                
                // Each get is a device read through the Cia402Object, so reading the property
                // repeatedly reads the device repeatedly.
                if (m_bolInitialized)
                {
                    m_u8Ch0AxisNo = prp400Ah04_u8Ch0AxisSelect;
                }                
                return m_u8Ch0AxisNo; 
            }
            set
            {
                if (m_bolInitialized)
                    m_u8Ch0AxisNo = value;

                prp400Ah04_u8Ch0AxisSelect = m_u8Ch0AxisNo;
            } 
        }

        public byte prpU8Ch0RecordType { 
            get {
                if (m_bolInitialized)
                {
                    m_u8Ch0RecordType = prp400Ah05_u8Ch0DataTypeSelect;
                }                
                return m_u8Ch0RecordType;
            }
            set
            {
                if (m_bolInitialized)
                    m_u8Ch0RecordType = value;

                prp400Ah05_u8Ch0DataTypeSelect = m_u8Ch0RecordType;
            }
        }

        public byte prpU8Ch1AxisNo
        {
            get
            {
                
                if (m_bolInitialized)
                {
                    m_u8Ch1AxisNo = prp400Ah06_u8Ch1AxisSelect;
                }                
                return m_u8Ch1AxisNo; 
            }
            set
            {
                if (m_bolInitialized)
                    m_u8Ch1AxisNo = value;

                prp400Ah06_u8Ch1AxisSelect = m_u8Ch1AxisNo;
            } 
        }

        public byte prpU8Ch1RecordType
        {
            get
            {
                
                if (m_bolInitialized)
                {
                    m_u8Ch1RecordType = prp400Ah07_u8Ch1DataTypeSelect;
                }                
                return m_u8Ch1RecordType;
            }
            set
            {
                if (m_bolInitialized)
                    m_u8Ch1RecordType = value;

                prp400Ah07_u8Ch1DataTypeSelect = m_u8Ch1RecordType;
            }
        }

        public byte prpU8TriggerSource
        {
            get
            {
                if (m_bolInitialized)
                {
                    m_u8TriggerSource = prp400Ah08_u8TriggerSource;
                }                
                return m_u8TriggerSource;
            }
            set
            {
                if (m_bolInitialized)
                    m_u8TriggerSource = value;

                prp400Ah08_u8TriggerSource = m_u8TriggerSource;
            }
        }
        
        public byte prpU8TriggerCondition
        {
            get
            {
                if (m_bolInitialized)
                {
                    m_u8TriggerCondition = prp400Ah09_u8TriggerCondition;
                }                
                return m_u8TriggerCondition;
            }
            set
            {
                if (m_bolInitialized)
                    m_u8TriggerCondition = value;

                prp400Ah09_u8TriggerCondition = m_u8TriggerCondition;
            }
        }

        public Int32 prpI32CompareValue
        {
            get
            {
                if (m_bolInitialized)
                {
                    // The compare value is the only 32-bit signed setting; all the other scope
                    // settings are single bytes.
                    m_i32CompareValue = prp400Ah0A_i32CompareValue;
                }
                return m_i32CompareValue;
            }
            set
            {
                if (m_bolInitialized)
                    m_i32CompareValue = value;

                prp400Ah0A_i32CompareValue = m_i32CompareValue;
            }
        }
        
        /// <summary>
        /// Each key packs the object index into its upper 16 bits and the subindex into the next
        /// byte, matching the constructor arguments. For example, 0X400A0508 goes with index 0x400A
        /// and subindex 0x05. The private properties below look up these keys directly, so a
        /// missing key throws KeyNotFoundException.
        /// </summary>
        private System.Collections.Generic.Dictionary<UInt32, Cia402Object> Cia402ObjDictionary 
             = new System.Collections.Generic.Dictionary<uint, Cia402Object>();
        
        private MbusCom_K m_objMbusCom = null;
        private byte prp400Ah01_u8ControlCommand
        {
            // Reads and writes go through the Cia402Object built with the bus link, so each access
            // depends on that object's handling of the link.
            get { return Cia402ObjDictionary[0X400A0108].GetValue<byte>(); }
            set { Cia402ObjDictionary[0X400A0108].SetValue(value); }
        }

        private byte prp400Ah02_u8State
        {
            get { return Cia402ObjDictionary[0X400A0208].GetValue<byte>(); }
        }

        private byte prp400Ah03_u8SamplingTimeSelect 
        {
            get { return Cia402ObjDictionary[0X400A0308].GetValue<byte>(); }
            set { Cia402ObjDictionary[0X400A0308].SetValue(value); }
        }

        private byte prp400Ah04_u8Ch0AxisSelect
        {
            get { return Cia402ObjDictionary[0X400A0408].GetValue<byte>(); }
            set { Cia402ObjDictionary[0X400A0408].SetValue(value); }
        }

        private byte prp400Ah05_u8Ch0DataTypeSelect
        {
            get { return Cia402ObjDictionary[0X400A0508].GetValue<byte>(); }
            set { Cia402ObjDictionary[0X400A0508].SetValue(value); }
        }
        
        private byte prp400Ah06_u8Ch1AxisSelect
        {
            get { return Cia402ObjDictionary[0X400A0608].GetValue<byte>(); }
            set { Cia402ObjDictionary[0X400A0608].SetValue(value); }
        }

        private byte prp400Ah07_u8Ch1DataTypeSelect
        {
            get { return Cia402ObjDictionary[0X400A0708].GetValue<byte>(); }
            set { Cia402ObjDictionary[0X400A0708].SetValue(value); }
        }

        private byte prp400Ah08_u8TriggerSource
        {
            get { return Cia402ObjDictionary[0X400A0808].GetValue<byte>(); }
            set { Cia402ObjDictionary[0X400A0808].SetValue(value); }
        }

        private byte prp400Ah09_u8TriggerCondition
        {
            get { return Cia402ObjDictionary[0X400A0908].GetValue<byte>(); }
            set { Cia402ObjDictionary[0X400A0908].SetValue(value); }
        }

        private Int32 prp400Ah0A_i32CompareValue
        {
            get { return Cia402ObjDictionary[0X400A0A20].GetValue<Int32>(); }
            set { Cia402ObjDictionary[0X400A0A20].SetValue(value); }
        }

        /// <summary>
        /// Set true only at the end of funInitialize. The public properties and both record methods
        /// check it before using the dictionary or the channels.
        /// </summary>
        private bool m_bolInitialized = false;
        /// <summary>
        /// Sized by CST_u8MaxChannelNum (2). The slots start null and are filled by the
        /// constructor.
        /// </summary>
        public CS_ScopeChannel[] m_objScopeChannels = new CS_ScopeChannel[CS_SCOPE_CONST_DEF.CST_u8MaxChannelNum];

        /// <summary>
        /// Both channel objects must exist before funInitialize, because funInitialize calls into
        /// them.
        /// </summary>
        public Cia402Scope(MbusCom_K objMbusCom, Cia402Axis[] objC402Axes)
        {
            m_objMbusCom = objMbusCom;
            prpObjC402Axes = objC402Axes;
            m_objScopeChannels[0] = new CS_ScopeChannel();
            m_objScopeChannels[1] = new CS_ScopeChannel();
            funInitialize();
        }

        /// <summary>
        /// Adding the same keys twice makes Dictionary.Add throw, so this can run only once per
        /// instance, and the constructor already runs it. It reads each channel's axis and
        /// data-type selection from the device, then initializes that channel, which also clears
        /// its records. The shown code always returns NO_ERROR.
        /// </summary>
        public ENU_SCOPE_STATUS funInitialize()
        {
            Cia402ObjDictionary.Add(0X400A0108, new Cia402Object(m_objMbusCom, 0X400A, 0X01, "ControlCommand", typeof(byte)));
            Cia402ObjDictionary.Add(0X400A0208, new Cia402Object(m_objMbusCom, 0X400A, 0X02, "State", typeof(byte)));
            Cia402ObjDictionary.Add(0X400A0308, new Cia402Object(m_objMbusCom, 0X400A, 0X03, "SamplingTimeSelect", typeof(byte)));
            Cia402ObjDictionary.Add(0X400A0408, new Cia402Object(m_objMbusCom, 0X400A, 0X04, "Channel0AxisSelect", typeof(byte)));
            Cia402ObjDictionary.Add(0X400A0508, new Cia402Object(m_objMbusCom, 0X400A, 0X05, "Channel0DataTypeSelect", typeof(byte)));
            Cia402ObjDictionary.Add(0X400A0608, new Cia402Object(m_objMbusCom, 0X400A, 0X06, "Channel1AxisSelect", typeof(byte)));
            Cia402ObjDictionary.Add(0X400A0708, new Cia402Object(m_objMbusCom, 0X400A, 0X07, "Channel1DataTypeSelect", typeof(byte)));
            Cia402ObjDictionary.Add(0X400A0808, new Cia402Object(m_objMbusCom, 0X400A, 0X08, "TriggerSource", typeof(byte)));
            Cia402ObjDictionary.Add(0X400A0908, new Cia402Object(m_objMbusCom, 0X400A, 0X09, "TriggerCondition", typeof(byte)));
            Cia402ObjDictionary.Add(0X400A0A20, new Cia402Object(m_objMbusCom, 0X400A, 0X0A, "CompareValue", typeof(Int32)));
            
            //Check Error
            ENU_SCOPE_STATUS enuErrorStatus = ENU_SCOPE_STATUS.NO_ERROR;

            //Initialize Scope Channel with axis no and record type
            m_objScopeChannels[0].funScopeChannelInitialize(prp400Ah04_u8Ch0AxisSelect, prp400Ah05_u8Ch0DataTypeSelect);
            // Channel 1's selection comes from subindexes 0x06 and 0x07, and channel 0's from 0x04
            // and 0x05.
            m_objScopeChannels[1].funScopeChannelInitialize(prp400Ah06_u8Ch1AxisSelect, prp400Ah07_u8Ch1DataTypeSelect);

            m_bolInitialized = true;
            return enuErrorStatus;
        }

        /// <summary>
        /// The channel number is not range-checked here; values other than 0 or 1 fail at the
        /// m_objScopeChannels index. The method returns on the first failed segment, so earlier
        /// segments of the buffer then hold new samples and later ones keep the previous ones.
        /// </summary>
        public ENU_SCOPE_STATUS funGetRecordsFromMbus(Byte a_u8ChannelNo)
        {
            //数值宣告和初始化
            ENU_SCOPE_STATUS enuErrorStatus = ENU_SCOPE_STATUS.NO_ERROR;
            MbusCom_K.ENU_MbusComStatus enuMbusStatus = MbusCom_K.ENU_MbusComStatus.NoError;

            // The 255-byte buffer is larger than the 248-byte maximum of a segment.
            Byte[] bytResData = new Byte[CS_SCOPE_CONST_DEF.CST_bytReadScopeResponseMaxByteSize];
            Byte bytSegmentIndex = 0;
            Byte bytLength = 0;

            UInt16 u16RecordIndex = 0;
            int i = 0;

            if (m_bolInitialized == false)
                return ENU_SCOPE_STATUS.NOT_INITIALIZED;

            // Seventeen segments: 16 full ones of 62 records each (992 records) plus a final one
            // for the remainder.
            for (bytSegmentIndex = 0; bytSegmentIndex < CS_SCOPE_CONST_DEF.CST_u8MaxScopeSegmentNum; bytSegmentIndex++)
            {
                if (bytSegmentIndex < (CS_SCOPE_CONST_DEF.CST_u8MaxScopeSegmentNum - 1))
                    bytLength = CS_SCOPE_CONST_DEF.CST_u8MaxScopeSegmentDataByteSize;
                else
                {
                    // For the last segment (index 16): (1024 - 62 * 16) * 4 = 32 * 4 = 128 bytes.
                    bytLength = (byte)((CS_SCOPE_CONST_DEF.CST_u16ScopeMaxRecordSize - CS_SCOPE_CONST_DEF.CST_u8ScopeSegmentRecordSize * bytSegmentIndex) * 4);
                }

                // bytLength is passed by ref, so the loop below walks the length the bus call
                // leaves in it, not necessarily the length requested.
                enuMbusStatus = m_objMbusCom.funMbusReadScopeDataUserFunc(a_u8ChannelNo, bytSegmentIndex, ref bytLength, ref bytResData);

                //新增传送错误就告知失败原因
                if (MbusCom_K.ENU_MbusComStatus.NoError != enuMbusStatus)
                {
                    return ENU_SCOPE_STATUS.FAIL_TO_READ_DATA_FROM_MBUS;
                }

                for (i = 0; i < bytLength; i++)
                {
                    //每四个作为u32资料类型,第i个Byte是作为u32的开头
                    if (i % 4 == 0)
                    {
                        Int32 i32Convert = 0;
                        UInt32 u32Convert = 0;

                        UInt16 u16Segment = Convert.ToUInt16(bytSegmentIndex);
                        UInt16 u16RecordsPerSegment = CS_SCOPE_CONST_DEF.CST_u8ScopeSegmentRecordSize;
                        UInt16 u16SegmentFirstRecordIndex = (UInt16)(u16Segment * u16RecordsPerSegment);
                        Int32 i32RecordIndex = u16SegmentFirstRecordIndex + (i / 4);
                        u16RecordIndex = Convert.ToUInt16(i32RecordIndex);
                        
                        // Bytes are assembled least significant first: bytes 0x01 0x02 0x03 0x04
                        // give 0x04030201.
                        u32Convert = ((UInt32)bytResData[i]) & 0xFF;
                        u32Convert += ((UInt32)bytResData[i + 1] << 8) & 0xFF00;
                        u32Convert += ((UInt32)bytResData[i + 2] << 16) & 0xFF0000;
                        u32Convert += ((UInt32)bytResData[i + 3] << 24) & 0xFF000000;

                        // The cast keeps the bit pattern, so 0xFFFFFFFF becomes -1.
                        i32Convert = (Int32)u32Convert;

                        m_objScopeChannels[a_u8ChannelNo].funSetRecordsByIndex(u16RecordIndex, i32Convert);
                    }
                }
            }

            return enuErrorStatus;
        }

        /// <summary>
        /// Returns the sample stored by the last funGetRecordsFromMbus, or 0 if the channel was
        /// cleared and never filled. The out value is left unchanged when an error status is
        /// returned.
        /// </summary>
        public ENU_SCOPE_STATUS funGetRecord(Byte a_u8ChannelNo, UInt16 a_u16RecordIndex, ref Int32 a_ri32GetValue)
        {
            //Check Error
            ENU_SCOPE_STATUS enuErrorStatus = ENU_SCOPE_STATUS.NO_ERROR;

            if (m_bolInitialized == false)
                return ENU_SCOPE_STATUS.NOT_INITIALIZED;
            
            // With two channels, only 0 and 1 pass; with 1024 records, indexes 0 to 1023 pass.
            if (a_u8ChannelNo > CS_SCOPE_CONST_DEF.CST_u8MaxChannelNum - 1)
                return ENU_SCOPE_STATUS.INCORRECT_CHANNEL_NO;

            if (a_u16RecordIndex > CS_SCOPE_CONST_DEF.CST_u16ScopeMaxRecordSize - 1)
                return ENU_SCOPE_STATUS.INCORRECT_RECORD_INDEX;
    
            a_ri32GetValue = m_objScopeChannels[a_u8ChannelNo].funGetRecordsByIndex(a_u16RecordIndex);
            
            return enuErrorStatus;
        }
        
    }
}
