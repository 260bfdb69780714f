/*
 * Writes one of three current-gain settings to an axis through a single user-function bus command
 * instead of the base class's SDO write. The constructor picks the opcode from the key. SetValue
 * then sends the value under that opcode, with the axis number as the handle, while it holds the
 * shared write counter.
 */
using System;

namespace MyDrive
{
    public class Cia402ObjCurrent : Cia402Object
    {
        Byte u8AxisNo = 0;
        MbusCom_K.ENU_MODBUS_OPCODE OpCode = MbusCom_K.ENU_MODBUS_OPCODE.NULL;


        public Cia402ObjCurrent(MbusCom_K objMbusCom, Byte AxisNo, KEY_C402_OBJ name, Type dataType)
            : base(objMbusCom, AxisNo, name, dataType)
        {
            u8AxisNo = AxisNo;
            // A key outside these three cases leaves OpCode at NULL.
            switch(name)
            {
                case KEY_C402_OBJ.KEY_ClosedLoopInitCurrentGain:
                    OpCode = MbusCom_K.ENU_MODBUS_OPCODE.SET_CLOSEDLOOP_INIT_CURRENT_GAIN;
                    break;
                case KEY_C402_OBJ.KEY_ClosedLoopRunCurrentGain:
                    OpCode = MbusCom_K.ENU_MODBUS_OPCODE.SET_CLOSEDLOOP_RUN_CURRENT_GAIN;
                    break;
                case KEY_C402_OBJ.KEY_OpenLoopCurrentGain:
                    OpCode = MbusCom_K.ENU_MODBUS_OPCODE.SET_OPENLOOP_CURRENT_GAIN;
                    break;
            }
        }

        public override void SetValue(object value)
        {
            // Like the base write: polling pauses meanwhile, and a failure is shown to the user.
            ++Cia402Object.isSetting;
            if (MbusCom_K.ENU_MbusComStatus.NoError != funSetCurrentObject(u8AxisNo, value))
                System.Windows.Forms.MessageBox.Show("Fail to set object " + ToString());
            --Cia402Object.isSetting;
        }

        public MbusCom_K.ENU_MbusComStatus funSetCurrentObject(Byte u8AxisNo, object value)
        {
            MbusCom_K.ENU_MbusComStatus enuMbusResult;
            Byte u8OpCode = (Byte)OpCode;
            Byte u8HandleId = u8AxisNo;
            // Convert.ToUInt32 accepts any convertible value, so a boxed Int32 or a string of
            // digits both work; negative or non-numeric input throws.
            UInt32 u32SdodataBuff = Convert.ToUInt32(value);
            UInt32 u32RegDataBuff = 0;

            enuMbusResult = m_objMbusCom.funSendMbusCommandUserFunc(u8OpCode, u8HandleId, u32SdodataBuff, ref u32RegDataBuff);

            // The failure status is FailToSetClosedLoopInitCurrentGain moved on by the opcode's
            // distance from SET_CLOSEDLOOP_INIT_CURRENT_GAIN, so the init gain itself maps to an
            // offset of zero.
            if (MbusCom_K.ENU_MbusComStatus.NoError != enuMbusResult)
                return MbusCom_K.ENU_MbusComStatus.FailToSetClosedLoopInitCurrentGain + (short)(OpCode - MbusCom_K.ENU_MODBUS_OPCODE.SET_CLOSEDLOOP_INIT_CURRENT_GAIN);
            else
                return enuMbusResult;

        }

    }
}
