/*
 * Reads and writes one drive object, addressed by a 16-bit index and an 8-bit subindex, over the
 * Modbus link held in m_objMbusCom. Typed reads go GetValue or updateValue, then ifunGetSdo,
 * funGetCia402Sdo and funReadSdoRegByDataSize. Writes go SetValue, then ifunSetSdoByKey,
 * funSetCia402Sdo and funWriteSdoRegByDataSize, and each layer turns the lower status into its
 * own. Read results are cached in prevValue, which is what GetValue returns for manual-update
 * objects. The static isSetting counter, shared by all instances, makes updateValue skip its read
 * while any write is running.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using ENU_C402_STATUS = MyDrive.Cia402Axis.ENU_C402AXIS_STATUS;

namespace MyDrive
{
    public class Cia402Object : CS_Object
    {
        /// <summary>
        /// Per-axis index stride used by the key constructor: each axis number adds 0x800 to the
        /// index.
        /// </summary>
        public const UInt16 CST_SDO_SLOT_OFFSET = 2*1024;

        /// <summary>
        /// Both limits are 16 bytes; every transfer buffer is allocated at this size whatever the
        /// data width.
        /// </summary>
        public const byte CST_SDO_WRITE_DATA_MAX_SIZE = 16;
        public const byte CST_SDO_READ_DATA_MAX_SIZE = 16;

        protected MbusCom_K m_objMbusCom;

        [XmlIgnore]
        public KEY_C402_OBJ enuKeyOfSdo { get; private set; }

        [XmlIgnore]
        public UInt16 prpU16Index { get; private set; }

        [XmlIgnore]
        public Byte prpU8Subindex { get; private set; }

        /// <summary>
        /// Last value read; it starts as a boxed Int32 zero and becomes a string after
        /// ifunGetSdoString.
        /// </summary>
        [XmlIgnore]
        Object prevValue = 0;

        [XmlIgnore]
        public Boolean prpBolManualUpdate { get; private set; } = false;

        /// <summary>
        /// The name is the key text after its first '_', e.g. ClosedLoopInitCurrentGain.
        /// </summary>
        public Cia402Object(MbusCom_K objMbusCom, Byte AxisNo, KEY_C402_OBJ name, Type dataType)
            : base(name.ToString().Split('_')[1], dataType)
        {
            m_objMbusCom = objMbusCom;
            // Example: KEY_ClosedLoopInitCurrentGain on axis 1 gives index 0x2031 + 0x800 = 0x2831
            // and subindex 0x01. The sum is cut to 16 bits, and the key's low byte (data width) is
            // not used here, because the width comes from dataType.
            prpU16Index = (ushort)(((UInt32)name >> 16) + CST_SDO_SLOT_OFFSET * AxisNo);
            prpU8Subindex = (Byte)(((UInt32)name >> 8) & 0xff);
        }

        //CiA402 SDO Object
        public Cia402Object(MbusCom_K objMbusCom, UInt16 index, Byte subindex, String name, Type dataType)
            : base(name, dataType)
        {
            m_objMbusCom = objMbusCom;
            prpU16Index = index;
            prpU8Subindex = subindex;
        }

        /// <summary>
        /// With manualUpdate set, GetValue stops reading and returns whatever updateValue last
        /// cached.
        /// </summary>
        public Cia402Object(MbusCom_K objMbusCom, UInt16 index, Byte subindex, String name, Type dataType, bool manualUpdate)
            : this(objMbusCom, index, subindex, name, dataType)
        {
            prpBolManualUpdate = manualUpdate;
        }

        public override string ToString()
        {
            // Gives text like 2831h:01(ClosedLoopInitCurrentGain), which the error messages use.
            return string.Format("{0:X4}h:{1:X2}({2})", prpU16Index, prpU8Subindex, prpStrName);
        }

        /// <summary>
        /// Count of writes in progress across all instances, raised and lowered around each
        /// SetValue.
        /// </summary>
        protected static int isSetting = 0;

        public void updateValue<T>() where T : struct
        {
            // Skips polling while any object is being written, leaving the cached value unchanged.
            if (Cia402Object.isSetting > 0) return;

            prevValue = ifunGetSdo<T>();
        }

        public override T GetValue<T>()
        {
            if (!prpBolManualUpdate) 
                prevValue = ifunGetSdo<T>();

            // The cast unboxes, so a cached value of another type fails and yields default(T).
            // Examples are the initial boxed Int32 zero read as UInt32, or a cached string.
            try 
            { 
                return (T)prevValue; 
            }
            catch
            {
                return default(T);
            }
        }

        public override void SetValue(object value)
        {
            ++Cia402Object.isSetting;
            ifunSetSdoByKey(value);
            --Cia402Object.isSetting;
        }

        public override String ifunGetSdoString()
        {
            try
            {
                if (this == null)
                {
                    throw new System.Exception("Invalid SDO KEY:0x" + ToString() + "h in OD !");
                }

                ENU_C402_STATUS enuReturn;
                // Always requests the full 16 bytes, regardless of prpTypDataType.
                int sizeData = CST_SDO_READ_DATA_MAX_SIZE;
                byte[] SdoReg8Value = new byte[sizeData];
                enuReturn = funReadSdoRegByDataSize(prpU16Index, prpU8Subindex, (byte)sizeData, ref SdoReg8Value);

                if (ENU_C402_STATUS.NO_ERROR != enuReturn)
                {
                    throw new System.Exception("Invalid SDO KEY:0x" + ToString() + "h in OD !");
                }

                String str = "";
                // Each byte becomes one character, up to the first zero byte; 'A','B',0 gives
                // "AB".
                for (int j = 0; j < sizeData; j++)
                {
                    if (SdoReg8Value[j] == 0) break;
                    str += ((Char)SdoReg8Value[j]).ToString();
                }
                prevValue = str;
            }
            catch (System.Exception er)
            {
                // On failure the previous cached value's text is returned instead.
                System.Diagnostics.Debug.WriteLine(er.Message);
            }
            return  prevValue.ToString();
        }

        /// <summary>
        /// Any failure is logged and returns default(T), so a failed read looks like a zero value
        /// to callers.
        /// </summary>
        T ifunGetSdo<T>() where T : struct
        {
            try
            {
                if (this == null)
                {
                    throw new System.Exception("Invalid SDO KEY:0x" + ToString() + "h in OD !");
                }

                ENU_C402_STATUS enuReturn = ENU_C402_STATUS.NO_ERROR;
                T readSdoRegVal = funGetCia402Sdo<T>(ref enuReturn);

                if (ENU_C402_STATUS.NO_ERROR != enuReturn)
                {
                    throw new System.Exception("Invalid SDO KEY:0x" + ToString() + "h in OD !");
                }

                return readSdoRegVal;
            }
            catch (System.Exception er)
            {
                System.Diagnostics.Debug.WriteLine(er.Message);
                return default(T);
            }
        }

        private T funGetCia402Sdo<T>(ref ENU_C402_STATUS enuCia402AxisStatus) where T : struct
        {
            byte[] SdoReg8Value = new byte[CST_SDO_READ_DATA_MAX_SIZE];
            // The transfer size comes from prpTypDataType, not from T; a UInt16 object read as
            // UInt32 requests 2 bytes while T spans 4.
            int sizeData = Marshal.SizeOf(prpTypDataType);

            enuCia402AxisStatus =
                funReadSdoRegByDataSize(prpU16Index, prpU8Subindex, (byte)sizeData, ref SdoReg8Value);

            if (ENU_C402_STATUS.NO_ERROR != enuCia402AxisStatus)
                return default(T);
            else
            {
                return SdoReg8Value.As<T>(0);
            }
        }

        /// <summary>
        /// Treats the data-type argument as a byte count, cut to its low byte.
        /// </summary>
        ENU_C402_STATUS funReadSdoRegByDataType(UInt16 au16Index, UInt16 au16SubIndex, UInt16 au16DataType, ref Byte[] au8ReadBuff)
        {
            return funReadSdoRegByDataSize(au16Index, au16SubIndex, (Byte)au16DataType, ref au8ReadBuff);
        }

        ENU_C402_STATUS funReadSdoRegByDataSize(UInt16 au16Index, UInt16 au16SubIndex, Byte au8DataSize, ref Byte[] au8ReadBuff)
        {
            // Sizes above 16 bytes are refused before any bus traffic.
            if (CST_SDO_READ_DATA_MAX_SIZE < au8DataSize)
                return ENU_C402_STATUS.INVALID_SDO_DATA_TYPE;

            var enuMbusReadResult = m_objMbusCom.funSendReadSdoUserFunc(au16Index, au16SubIndex, au8DataSize, ref au8ReadBuff);

            // Every bus error collapses into FAIL_TO_GET_SDO_REGISTER, and the specific bus status
            // is dropped.
            if (MbusCom_K.ENU_MbusComStatus.NoError != enuMbusReadResult)
                return ENU_C402_STATUS.FAIL_TO_GET_SDO_REGISTER;
            else
                return ENU_C402_STATUS.NO_ERROR;
        }


        /// <summary>
        /// Errors never reach the caller: they are shown in a message box and written to debug
        /// output. Because they are caught here, SetValue always lowers isSetting again.
        /// </summary>
        void ifunSetSdoByKey(object objSetValue)
        {
            try
            {
                if (this == null) 
                    throw new System.Exception("Invalid SDO KEY:0x" + ToString() + "h in OD !");
                ENU_C402_STATUS enuReturn = funSetCia402Sdo(objSetValue);

                if (ENU_C402_STATUS.NO_ERROR != enuReturn)
                    throw new System.Exception("Fail to set object " + ToString());
            }
            catch (System.Exception er)
            {
                System.Windows.Forms.MessageBox.Show(er.Message);
                System.Diagnostics.Debug.WriteLine(er.Message);
            }
        }

        /// <summary>
        /// Lays the value into a zeroed 16-byte buffer at offset 0, in the machine's byte order,
        /// and sends prpTypDataType's size of it. For example, UInt32 0x12345678 on a little-endian
        /// machine sends 78 56 34 12.
        /// </summary>
        unsafe ENU_C402_STATUS funSetCia402Sdo(object objSetValue)
        {
            byte[] SdoReg8Value = new byte[CST_SDO_WRITE_DATA_MAX_SIZE];

            ENU_C402_STATUS enuReturn;
            int sizeData = Marshal.SizeOf(prpTypDataType);

            if ((ushort)sizeData > CST_SDO_READ_DATA_MAX_SIZE)
                return ENU_C402_STATUS.INVALID_SDO_DATA_TYPE;

            TypeCode codeDataType = Type.GetTypeCode(prpTypDataType);
            {
                fixed (void* writeDstPtr = &SdoReg8Value[0])
                {
                    // Each cast unboxes, so the boxed value must be exactly the object's type. A
                    // boxed Int32 for a UInt32 object throws InvalidCastException, which
                    // ifunSetSdoByKey reports.
                    switch (codeDataType)
                    {
                        case TypeCode.Boolean:
                            (*((Boolean*)writeDstPtr)) = (Boolean)objSetValue;
                            objSetValue = (*((Byte*)writeDstPtr) != 0);
                            break;
                        case TypeCode.Byte:
                            (*((Byte*)writeDstPtr)) = (Byte)objSetValue;
                            break;
                        case TypeCode.Char:
                            (*((Char*)writeDstPtr)) = (Char)objSetValue;
                            break;
                        case TypeCode.SByte:
                            (*((sbyte*)writeDstPtr)) = (sbyte)objSetValue;
                            break;
                        case TypeCode.UInt16:
                            (*((UInt16*)writeDstPtr)) = (UInt16)objSetValue;
                            break;
                        case TypeCode.Int16:
                            (*((Int16*)writeDstPtr)) = (Int16)objSetValue;
                            break;
                        case TypeCode.UInt32:
                            (*((UInt32*)writeDstPtr)) = (UInt32)objSetValue;
                            break;
                        case TypeCode.Int32:
                            (*((Int32*)writeDstPtr)) = (Int32)objSetValue;
                            break;
                        // Unsupported types are refused, so no zeroed buffer reaches the drive.
                        default:
                            return ENU_C402_STATUS.INVALID_SDO_DATA_TYPE;
                    }
                }

                enuReturn = funWriteSdoRegByDataSize(prpU16Index, prpU8Subindex, (Byte)sizeData, SdoReg8Value);

            }

            if (ENU_C402_STATUS.NO_ERROR != enuReturn)
                return ENU_C402_STATUS.FAIL_TO_SET_SDO_REGISTER;
            else
                return ENU_C402_STATUS.NO_ERROR;

        }

        ENU_C402_STATUS funWriteSdoRegByDataType(UInt16 au16Index, UInt16 au16SubIndex, UInt16 au16DataType, Byte[] au8WriteBuff)
        {
            return funWriteSdoRegByDataSize(au16Index, au16SubIndex, (Byte)au16DataType, au8WriteBuff);
        }

        ENU_C402_STATUS funWriteSdoRegByDataSize(UInt16 au16Index, UInt16 au16SubIndex, Byte au8DataSize, Byte[] au8WriteBuff)
        {
            if (CST_SDO_WRITE_DATA_MAX_SIZE < au8DataSize)
                return ENU_C402_STATUS.INVALID_SDO_DATA_TYPE;

            var enuMbusWriteResult = m_objMbusCom.funSendWriteSdoUserFunc(au16Index, au16SubIndex, au8DataSize, au8WriteBuff);

			// Every bus error collapses into FAIL_TO_SET_SDO_REGISTER.
			if (MbusCom_K.ENU_MbusComStatus.NoError != enuMbusWriteResult)
                return ENU_C402_STATUS.FAIL_TO_SET_SDO_REGISTER;
            else
                return ENU_C402_STATUS.NO_ERROR;
        }
    }
}
