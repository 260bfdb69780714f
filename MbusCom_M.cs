/*
 * Acts as a Modbus master for slave address 1 and carries TMCL commands through registers. Connect
 * creates a protocol handle and opens the port. It then reads three input registers from reference
 * 1 and accepts only a fixed identification triple. On failure it shows the message and undoes
 * partial setup through Disconnect. Commands are written from register 1 and replies of three
 * registers each are read from register 5.
 */
using System;
using System.Windows.Forms;
using QUARITO;

namespace MyDrive
{
    public class MbusCom_M : MbusCom
    {
        public int MbusSlaveAddr { get; private set; }
        public string MbusPort { get; private set; }
        /// <summary>
        /// Zero means no protocol handle exists; Disconnect destroys the handle only when it is
        /// nonzero and then resets it to zero.
        /// </summary>
        private uint mbusProtocol = 0;

        public MbusCom_M()
        {
            this.MbusSlaveAddr = 1;
            this.Connected = false;
            this.MbusPort = null;
        }

        public override string ToString()
        {
            if (MbusPort == null)
                return "MbusCom";
            else
                return "MbusCom (" + MbusPort + ")";
        }

        public bool Connect(string portName, int baudRate)
        {
            try
            {
                // This lands in the ApplicationException handler, which leaves the existing
                // connection open because Connected is already true.
                if (Connected)
                    throw new ApplicationException("Modbus is already connected!");

                mbusProtocol = MbusMaster.mbusMaster_createRtuProtocol();
                int result = MbusMaster.mbusMaster_openSerialProtocol(
                    mbusProtocol, portName, baudRate, 8, 1, 0);
                if (result != 0) throw new ApplicationException(MbusMaster.mbusMaster_getErrorText(result));
                // Set before the identification check so that a failed check still makes
                // Disconnect close the opened port.
                MbusPort = portName;

                // check connection
                short[] refArr = new short[3];
                result = MbusMaster.mbusMaster_readInputRegisters(mbusProtocol, MbusSlaveAddr, 1, refArr, refArr.Length);
                if (result != 0) throw new ApplicationException(MbusMaster.mbusMaster_getErrorText(result));
                // A device on the port that does not answer with exactly these three values is
                // rejected.
                if (!(refArr[0] == 0x2504 && refArr[1] == 0x1149 && refArr[2] == 0))
                    throw new ApplicationException("Identification check error!");

                this.Connected = true;
            }
            catch (DllNotFoundException excep)
            {
                // No cleanup runs on this path.
                MessageBox.Show(excep.Message);
            }
            catch (ApplicationException excep)
            {
                MessageBox.Show(excep.Message);
                // A link that was already connected stays open.
                if (!Connected)
                    Disconnect();
            }


            // Success is reported through Connected rather than by an exception, so callers must
            // check the return value.
            return Connected;
        }

        public override bool ConnectEx(string portName, int baudRate)
        {
            return Connect(portName, baudRate);
        }

        public void Disconnect()
        {
            // Each step is guarded, so Disconnect undoes only what a full or partial Connect set
            // up and can be called again.
            if (Connected)
            {
                this.Connected = false;
            }

            if (MbusPort != null)
            {
                // The protocol is closed before its handle is destroyed.
                MbusMaster.mbusMaster_closeProtocol(mbusProtocol);
                MbusPort = null;
            }
            if (mbusProtocol != 0)
            {
                MbusMaster.mbusMaster_destroyProtocol(mbusProtocol);
                mbusProtocol = 0;
            }
        }
        public override void DisconnectEx()
        {
            Disconnect();
        }

        public void ReadInputRegisters(int startRef, short[] regArr, int refCnt)
        {
            // Any nonzero result throws with the library's error text; unlike in Connect, nothing
            // here catches it.
            int result = MbusMaster.mbusMaster_readInputRegisters(mbusProtocol, MbusSlaveAddr, startRef, regArr, refCnt);
            if (result != 0) throw new ApplicationException(MbusMaster.mbusMaster_getErrorText(result));
        }

        public void WriteMultipleRegisters(int startRef, short[] regArr, int refCnt)
        {
            int result = MbusMaster.mbusMaster_writeMultipleRegisters(mbusProtocol, MbusSlaveAddr, startRef, regArr, refCnt);
            if (result != 0) throw new ApplicationException(MbusMaster.mbusMaster_getErrorText(result));
        }

        public short SendTmclCommand(ushort axisNo, byte opcode, byte type, uint val, ref uint valR)
        {
            const int txRefStart = 1;
            const int rxRefStart = 5;

            // GAP, GTR and GFPR send only the command word; every other opcode also sends a 32-bit
            // value.
            if (opcode == (byte)Instructions.GAP ||
                opcode == (byte)Instructions.GTR || opcode == (byte)Instructions.GFPR)
            {
                // The type goes in bits 8 to 15, the axis is shifted to bit 6 and the opcode sits
                // in the low bits; type 4, axis 1 and opcode 6 give 0x0446.
                short[] txRegArr = new short[] { (short)((type << 8) | (axisNo << 6) | opcode) };
                WriteMultipleRegisters(txRefStart, txRegArr, txRegArr.Length);
            }
            else
            {
                short[] txRegArr = new short[3];
                txRegArr[0] = (short)((type << 8) | (axisNo << 6) | opcode);
                txRegArr[1] = (short)(val & 0xffff);
                // The value is sent low half first; 0x12345678 becomes 0x5678 and then 0x1234.
                txRegArr[2] = (short)((val >> 16) & 0xffff);
                WriteMultipleRegisters(txRefStart, txRegArr, txRegArr.Length);
            }

            short[] rxRegArr = new short[3];
            ReadInputRegisters(rxRefStart, rxRegArr, rxRegArr.Length);

            // The return code is the high byte of the first reply register, and 100 means OK.
            byte retCode = (byte)(rxRegArr[0] >> 8);
            if (retCode == (byte)TmclRetCode.OK)
            {
                // Masking with 0xffff undoes the sign extension of short, so a low register of -1
                // adds 65535; registers 0x5678 and 0x1234 give 0x12345678.
                valR = (uint)((rxRegArr[1] & 0xffff) + ((rxRegArr[2] & 0xffff) << 16));
                return 0;
            }
            else
            {
                // On failure valR is left unchanged and the nonzero code is returned, so 0 alone
                // means success.
                return retCode;
            }
        }

        public short SendTmclCommand(ushort axisNo, byte opcode, byte type, uint val)
        {
            uint valR = 0;
            return SendTmclCommand(axisNo, opcode, type, val, ref valR);
        }

        public short SendTmclCommand_GAPs(ushort axisNo, byte[] paramNo, uint[] valR)
        {
            const int txRefStart = 1;
            const int rxRefStart = 5;

            byte opcode = (byte)Instructions.GAP;

            // One command word is written per parameter, in consecutive registers from 1, with the
            // parameter number in the type byte.
            short[] txRegArr = new short[paramNo.Length];
            for (int i = 0; i < paramNo.Length; i++)
                txRegArr[i] = (short)((paramNo[i] << 8) | (axisNo << 6) | opcode);
            WriteMultipleRegisters(txRefStart, txRegArr, txRegArr.Length);

            
            // The reply has three registers per parameter in paramNo order, so valR must be at
            // least as long as paramNo.
            short[] rxRegArr = new short[paramNo.Length * 3];
            ReadInputRegisters(rxRefStart, rxRegArr, rxRegArr.Length);

            for (int i = 0; i < paramNo.Length; i++)
            {
                // The loop stops at the first failing entry, leaving earlier valR entries filled
                // and later ones untouched.
                byte retCode = (byte)(rxRegArr[i * 3] >> 8);
                if (retCode == (byte)TmclRetCode.OK)
                    valR[i] = (uint)((rxRegArr[i * 3 + 1] & 0xffff) + ((rxRegArr[i * 3 + 2] & 0xffff) << 16));
                else
                    return retCode;
            }

            return 0;
        }

        /// <summary>
        /// These are the values of the reply's high byte; OK is 100, and any other value is
        /// returned to the caller as the failure code.
        /// </summary>
        public enum TmclRetCode : byte
        {
            OK = 100,
            CHKERR = 1,
            INVALID_CMD = 2,
            WRONG_TYPE = 3,
            INVALID_VALUE = 4,
            EEPROM_LOCKED = 5,
            CMD_NOT_AVAILABLE = 6,
            CMD_LOAD_ERROR = 7,
            WRITE_PROTECTED = 8,
            MAX_EXCEEDED = 9,
            ERROR = 20,
        }
    }
}
