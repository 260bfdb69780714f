/*
 * Drives a controller over a Modbus RTU serial link through a native MbusMaster protocol handle.
 * Connect opens the port, checks two identification registers and starts a background keep-alive
 * thread. ConnectEx then initialises the controller, switches it to Modbus mode, enables the
 * keep-alive writes and steps its state up. DisconnectEx steps the state back down and returns the
 * bus to ECATBUS mode before closing. The request methods and the keep-alive loop each send inside
 * lock(this), so their frames do not overlap on the shared handle. The drive-control wrappers at
 * the end send one opcode each and turn a failed reply into ApplicationException.
 */
using System;
using System.Threading;
using System.Diagnostics;

using QUARITO;

namespace MyDrive
{
    public class MbusCom_K : MbusCom
    {
        #region Mbus enum variable
        
        /// <summary>
        /// The numeric value is sent as the SET_BUS_MODE value: NULL 0, MODBUS 1, ECATBUS 2.
        /// </summary>
        public enum ENU_BUS_MODE : int { NULL, MODBUS, ECATBUS }
        /// <summary>
        /// Sent as the 32-bit value of TRANSFER_MSC_STATE; ConnectEx steps INIT, PREOP, SAFEOP, and
        /// DisconnectEx walks the same steps back down to INIT.
        /// </summary>
        public enum ENU_MODBUS_MSC_CTL : int { TO_INIT = 0, TO_PREOP = 1, TO_SAFEOP = 2, TO_OP = 4, TO_FAULT = 8 }

        
        /// <summary>
        /// Result codes of the request methods; NoError is 0, FailToSendTMCLCmd is 1, and each
        /// later member counts up by one from there.
        /// </summary>
        public enum ENU_MbusComStatus : Int16
        {
            NoError=0,
            FailToSendTMCLCmd=1,
            FailToSendReadSdoCmd,
            FailToSendWriteSdoCmd,
            FailToTestConnect,
            FailToSendMbusCmd,
            FailToSetBusMode,
            FailToGetBusCtlState,
            FailToInitMSC,
            FailToTransferMscState,
            FailToGetMscState,
            FailToSetClosedLoopInitCurrentGain,
            FailToSetClosedLoopRunCurrentGain,
            FailToSetOpenLoopCurrentGain,
            FailToSendReadScopeData
        };

        /// <summary>
        /// Status byte reported by the drive in custom-function replies; the code here compares it
        /// only with RET_OK, and SDO requests keep the raw byte in prpBytSdoReturnStatus so callers
        /// can tell the other codes apart.
        /// </summary>
        private enum ENU_SDO_RET_STATUS : byte
        {
            RET_OK=0, 
            RET_BUSY=1,  
            RET_INVALID_PARAMETER =2, 
            RET_INVALID_PARAMETER_LEN=3, 
            RET_PARAMETER_INCOMPATIBLE=4, 
            RET_IDX_NOT_FOUND=5, 
            RET_SUBIDX_NOT_FOUND=6, 
            RET_OD_ACCESS_ERROR=7, 
            RET_NO_READ_PERM=8,  
            RET_NO_WRITE_PERM=9,  
            RET_MAP_ERROR=10,  
            RET_MAP_LEN_ERROR=11,  
            RET_SERVICE_BUSY=12, 
            RET_INTERNAL_ERROR=13,  
            RET_HARDWARE_ERROR=14, 
            RET_ERROR_PRESENT_DEVICE_STATE=15, 
            RET_VALUE_NOT_AVAILABLE=16,  
            RET_EVENT_NO_RESSOURCE=17  
        };

        /// <summary>
        /// The UFUNC entries are passed as the function code of mbusMaster_customFunction; the
        /// command, SDO and scope requests in this class use 65, 100, 101 and 102.
        /// </summary>
        public enum ENU_MbusFuncCodeID : int
        {
            MB_FUNC_NONE                          = 0,
            MB_FUNC_READ_COILS                    = 1,
            MB_FUNC_READ_DISCRETE_INPUTS          = 2,
            MB_FUNC_WRITE_SINGLE_COIL             = 5,
            MB_FUNC_WRITE_MULTIPLE_COILS          = 15,
            MB_FUNC_READ_HOLDING_REGISTER         = 3,
            MB_FUNC_READ_INPUT_REGISTER           = 4,
            MB_FUNC_WRITE_REGISTER                = 6,
            MB_FUNC_WRITE_MULTIPLE_REGISTERS      = 16,
            MB_FUNC_READWRITE_MULTIPLE_REGISTERS  = 23,
            MB_FUNC_DIAG_READ_EXCEPTION           = 7,
            MB_FUNC_DIAG_DIAGNOSTIC               = 8,
            MB_FUNC_DIAG_GET_COM_EVENT_CNT        = 11,
            MB_FUNC_DIAG_GET_COM_EVENT_LOG        = 12,
            MB_FUNC_OTHER_REPORT_SLAVEID          = 17,
            MB_UFUNC_READWRITE_MBUS_COMMAND       = 65,
            MB_UFUNC_READWRITE_TMCL_COMMAND       = 66,
            MB_UFUNC_READ_SDO                     = 100,
            MB_UFUNC_WRITE_SDO                    = 101,
            MB_UFUNC_READ_SCOPE_DATA              = 102,
            MB_FUNC_ERROR                         = 128
        };

        /// <summary>
        /// Opcode placed in the first byte of an MB_UFUNC_READWRITE_MBUS_COMMAND request; each
        /// drive-control wrapper at the end of the class sends one of these.
        /// </summary>
        public enum ENU_MODBUS_OPCODE : int
        {
            NULL                      = 0,
            SET_BUS_MODE              = 1,
            GET_BUS_CTL_STATE         = 2,
            INIT_MSC                  = 3,
            TRANSFER_MSC_STATE        = 4,		
            GET_MSC_STATE             = 5,		
            SET_CLOSEDLOOP_INIT_CURRENT_GAIN = 6,
            SET_CLOSEDLOOP_RUN_CURRENT_GAIN  = 7,
            SET_OPENLOOP_CURRENT_GAIN        = 8
        };

        #endregion
        #region Mbus define variables and properies
        private const int CST_i32BaudRate               = 57600; // 232 baud rate :4800, RS485 baud rate is 57600
        /// <summary>
        /// Command and SDO frames use 24-byte request and reply buffers, which caps SDO write data
        /// at 19 bytes and SDO read data at 18.
        /// </summary>
        private const byte CST_bytRequestMaxSize        = 24;
        private const byte CST_bytResponseMaxSize        = 24;
        private const ushort CST_u16ScopeMaxRecordSize  = 1024;
        /// <summary>
        /// Segments 0 to 15 carry 248 data bytes and the last of the 17 segments carries 128, so
        /// one channel's scope data totals 16 × 248 + 128 = 4096 bytes.
        /// </summary>
        private const byte CST_u8MaxScopeSegmentDataByteSize = 248;
        private const byte CST_u8MaxScopeSegmentNum          = 17;
        private const byte CST_u8ScopeSegmentRecordSize      = 62;
        /// <summary>
        /// 248 + 5 + 2 = 255 bytes, which still fits the byte type of the constant.
        /// </summary>
        private const byte CST_bytReadScopeResponseMaxByteSize    = CST_u8MaxScopeSegmentDataByteSize + 5 + 2;
       
        /// <summary>
        /// Slave address sent with every request; set to 1 in the constructor and only read
        /// elsewhere in this class.
        /// </summary>
        public int prpI32MbusSlaveAddr { get; private set; }
        public string prpStrMbusPort { get; private set; }
        /// <summary>
        /// Value written to CST_WorkCounterAddress on each keep-alive tick; it rises by one per
        /// attempt and wraps back to 0.
        /// </summary>
        public short prpI16WorkCounter { get; private set; }
        /// <summary>
        /// Raw status byte of the last SDO reply; a transport failure returns before it is set, so
        /// it then still holds the previous reply's status.
        /// </summary>
        public byte prpBytSdoReturnStatus { get; private set; }
        /// <summary>
        /// This flag keeps the keep-alive thread running; prpBolWorkCounterEnable decides whether a
        /// running loop actually writes.
        /// </summary>
        public bool prpBolIsWorkCounterLoopActive { get; private set; }
        public bool prpBolWorkCounterEnable { get; private set; }

        /// <summary>
        /// Cached counter values, returned by the getters when no handle is open.
        /// </summary>
        private int  m_i32MbusTotalCnt = 0;
        private int  m_i32MbusSuccessCnt = 0;
        /// <summary>
        /// Native protocol handle; 0 means none, and the counter, keep-alive and Disconnect methods
        /// test it before calling the library.
        /// </summary>
        private uint m_hMbusProtocol = 0;
        private const ushort CST_WorkCounterAddress     = 0x0001;
        private Thread m_WorkCounterThread;
        private ThreadStart m_WorkCounterThreadStart;
        /// <summary>
        /// Consecutive keep-alive failure tracking; cbfun_WorkCountLoop stops the loop after three
        /// failed writes in a row.
        /// </summary>
        private int  setWCErrCnt = 0;
        private bool setWCFailed = false;
        #endregion

        /// <summary>
        /// Starts disconnected with the keep-alive off; no native handle exists until Connect.
        /// </summary>
        public MbusCom_K()
        {
            prpI32MbusSlaveAddr = 1;
            Connected = false;
            prpStrMbusPort = null;
            prpI16WorkCounter = 0;
            prpBolIsWorkCounterLoopActive = false;
            prpBolWorkCounterEnable = false;
        }

        /// <summary>
        /// Returns false without throwing when the port cannot be opened, but closes the port and
        /// throws ApplicationException when the identification read fails or returns other values;
        /// only a verified device gets a keep-alive thread.
        /// </summary>
        public bool Connect(string strPortName, int baudRate)
        {
            try
            {
                m_hMbusProtocol = MbusMaster.mbusMaster_createRtuProtocol();
            }
            catch (DllNotFoundException)
            {
                // A missing native library is rethrown unchanged, so none of the handle settings
                // below run without a handle.
                throw;
            }
            MbusMaster.mbusMaster_setPollDelay(m_hMbusProtocol, 5);
            MbusMaster.mbusMaster_setRetryCnt(m_hMbusProtocol, 1);
            MbusMaster.mbusMaster_setTimeout(m_hMbusProtocol, 500);

            //=======3.Call MbusMaster open function to open MbusMaster communication protocol.
            int status = MbusMaster.mbusMaster_openSerialProtocol(m_hMbusProtocol, strPortName, baudRate, 8, 1, 0);
            // On open failure the handle is destroyed and reset to 0, so a later Disconnect skips
            // it, and the method returns false.
            if (status != (int)MbusMaster.ErrCode.FTALK_SUCCESS)
            {
                Debug.WriteLine("Error opening protocol: " + MbusMaster.mbusMaster_getErrorText(status));
                MbusMaster.mbusMaster_destroyProtocol(m_hMbusProtocol);
                m_hMbusProtocol = 0; 
                Connected = false;
            }
            else
            {
                //=======4.To test the Connection by reading the input registers for identification 
                Int16[] InputRegisters = new Int16[2];
                // Reads two input registers as a connection test; a failed read closes the port
                // and throws.
                status = MbusMaster.mbusMaster_readInputRegisters(m_hMbusProtocol, prpI32MbusSlaveAddr, 5, InputRegisters, 2);
                if (status != (int)MbusMaster.ErrCode.FTALK_SUCCESS)
                {
                    Disconnect();
                    System.Diagnostics.Debug.WriteLine("mbusMaster_readInputRegisters error: " + MbusMaster.mbusMaster_getErrorText(status) + "!");
                    throw new System.ApplicationException("Fail to read registers.");
                }

                // Both registers must hold exactly these values, otherwise the port is closed and
                // ApplicationException is thrown.
                if (InputRegisters[0] != 0x2504 || InputRegisters[1] != 0x1149)
                {
                    Disconnect();
                    throw new System.ApplicationException("Identification check error!");
                }
                // The new thread starts with its loop active but writes nothing until
                // funMbusStartWorkCounter sets prpBolWorkCounterEnable.
                Connected = true;
                prpStrMbusPort = strPortName;
                ifunCreateWorkCounterThread();
            }
            return Connected;
        }
        /// <summary>
        /// Order matters: init MSC, switch to Modbus mode, start the keep-alive, then step INIT to
        /// PREOP to SAFEOP with 50 ms between steps. If Connect returns false, so does this, and
        /// no command is sent.
        /// </summary>
        public override bool ConnectEx(string strPortName, int baudRate)
        {
            bool bolRet = Connect(strPortName, baudRate);
            if (!bolRet)
                return bolRet;
            // Each of these steps throws ApplicationException on a failed reply; the port and
            // keep-alive thread then stay open, since Connect has already succeeded.
            funInitMSC();
            funSetBusMode(ENU_BUS_MODE.MODBUS);
            funMbusStartWorkCounter();

            Thread.Sleep(50);
            funTransferMscState(ENU_MODBUS_MSC_CTL.TO_PREOP);
            Thread.Sleep(50);
            funTransferMscState(ENU_MODBUS_MSC_CTL.TO_SAFEOP);
            Thread.Sleep(50);

            return bolRet;
        }
        /// <summary>
        /// Acts only while a handle is open, so a second call does nothing; it sends no state
        /// commands, which is what DisconnectEx adds before calling it.
        /// </summary>
        public void Disconnect()
        {
            if (m_hMbusProtocol != 0)
            {
                // Clears the loop flag and waits for the keep-alive thread to leave its loop, so it
                // no longer uses the handle when the protocol is closed.
                ifunDestroyWorkCounterThread();
                m_WorkCounterThread?.Join();
                MbusMaster.mbusMaster_closeProtocol(m_hMbusProtocol);
                MbusMaster.mbusMaster_destroyProtocol(m_hMbusProtocol);
                m_hMbusProtocol = 0;
                Connected = false;
                prpStrMbusPort = null;
            }
        }
        /// <summary>
        /// Stops the keep-alive writes first, then steps SAFEOP, PREOP, INIT with 50 ms gaps and
        /// sets ECATBUS mode; a failing step is logged and the remaining steps are skipped, but
        /// Disconnect still runs.
        /// </summary>
        public override void DisconnectEx()
        {
            funMbusStopWorkCounter();
            try
            {
                //轉換狀態 到 inti會將馬達disable
                funTransferMscState(ENU_MODBUS_MSC_CTL.TO_SAFEOP);
                Thread.Sleep(50);
                funTransferMscState(ENU_MODBUS_MSC_CTL.TO_PREOP);
                Thread.Sleep(50);
                funTransferMscState(ENU_MODBUS_MSC_CTL.TO_INIT);
                Thread.Sleep(50);
                funSetBusMode(ENU_BUS_MODE.ECATBUS);
            }
            catch (System.Exception ex)
            {
                Debug.WriteLine(ex.Message);
            }
            Disconnect();
        }
        // mbus protocol counter --------------------------------------------------
        public int funMbusGetTotalCounter()
        {
            // Refreshes the cache from the library only while a handle is open; otherwise returns
            // the last cached value, 0 if never read.
            if (m_hMbusProtocol != 0)
            {
                m_i32MbusTotalCnt =
                    MbusMaster.mbusMaster_getTotalCounter(m_hMbusProtocol);
            }
            return m_i32MbusTotalCnt;
        }

        public void funMbusResetTotalCounter()
        {
            // With no handle the reset is skipped and the cached value stays as it was.
            if (m_hMbusProtocol != 0)
            {
                MbusMaster.mbusMaster_resetTotalCounter(m_hMbusProtocol);
                m_i32MbusTotalCnt = 0;
            }
        }

        public int funMbusGetSuccessCounter()
        {
            // Same caching as the total counter: the library is read only while a handle is open.
            if (m_hMbusProtocol != 0)
            {
                m_i32MbusSuccessCnt =
                    MbusMaster.mbusMaster_getSuccessCounter(m_hMbusProtocol);
            }
            return m_i32MbusSuccessCnt;
        }

        public void funMbusResetSuccessCounter()
        {
            if (m_hMbusProtocol != 0)
            {
                MbusMaster.mbusMaster_resetSuccessCounter(m_hMbusProtocol);
                m_i32MbusSuccessCnt = 0;
            }
        }

        public void funMbusStartWorkCounter()
        {
            // Enables writes only while a handle is open and the loop thread is active; before
            // Connect this does nothing.
            if (m_hMbusProtocol != 0 && prpBolIsWorkCounterLoopActive)
                prpBolWorkCounterEnable = true;
        }

        public void funMbusStopWorkCounter()
        {
            // Clears the enable flag only; the thread keeps looping idle until Disconnect clears
            // prpBolIsWorkCounterLoopActive.
            if (m_hMbusProtocol != 0 && prpBolIsWorkCounterLoopActive && prpBolWorkCounterEnable)
                prpBolWorkCounterEnable = false;
        }

        public ENU_MbusComStatus ifunCreateWorkCounterThread()
        {
            // Each call starts a new thread and replaces m_WorkCounterThread; Connect calls it
            // once per verified connection, and it always returns NoError.
            prpBolIsWorkCounterLoopActive = true;
            m_WorkCounterThreadStart = new ThreadStart(cbfun_WorkCountLoop);
            m_WorkCounterThread = new Thread(m_WorkCounterThreadStart);
            m_WorkCounterThread.Start();

            return ENU_MbusComStatus.NoError;
        }

        public ENU_MbusComStatus ifunDestroyWorkCounterThread()
        {
            // Returns at once; the thread leaves after its current sleep, which Disconnect waits
            // for with Join.
            prpBolIsWorkCounterLoopActive = false;
            
            return ENU_MbusComStatus.NoError;
        }

        /// <summary>
        /// Every 100 ms, while enabled, writes the counter register under lock(this), so a tick
        /// never lands inside a command frame; the loop ends once prpBolIsWorkCounterLoopActive is
        /// false.
        /// </summary>
        private void cbfun_WorkCountLoop()
        {
            while (prpBolIsWorkCounterLoopActive)
            {
                lock (this)
                {
                    if (prpBolWorkCounterEnable)
                    {                        
                        int i32Status = MbusMaster.mbusMaster_writeSingleRegister(m_hMbusProtocol, prpI32MbusSlaveAddr, CST_WorkCounterAddress, prpI16WorkCounter);
                        if(i32Status != (int)MbusMaster.ErrCode.FTALK_SUCCESS)
                        {
                            // The first failure only sets setWCFailed; the second in a row raises
                            // setWCErrCnt to 1 and the third to 2, which clears both flags and
                            // ends the thread. A success in between resets both.
                            if(setWCFailed)
                            {
                                setWCErrCnt++;
                                if(setWCErrCnt >= 2)
                                    prpBolIsWorkCounterLoopActive  = prpBolWorkCounterEnable = false;
                            }
                            setWCFailed = true;
                            Debug.WriteLine(MbusMaster.mbusMaster_getErrorText(i32Status) + string.Format("...{0}",setWCErrCnt));
                        }
                        else
                        {
                            setWCErrCnt = 0;
                            setWCFailed = false;
                        }

                        // Advances after every attempt, failed or not; in the default unchecked
                        // context 32767 + 1 becomes -32768, which the next line resets to 0.
                        prpI16WorkCounter++;
                        if (prpI16WorkCounter < 0)
                            prpI16WorkCounter = 0;
                    }
                }
                // The sleep is outside the lock, so command methods can take it between ticks.
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Sends one 6-byte opcode request with custom function 65 and decodes the 6-byte reply;
        /// ru32RetValue is written only on success.
        /// </summary>
        public ENU_MbusComStatus funSendMbusCommandUserFunc(byte bytOpCode, 
                byte bytIndex, uint u32SetValue, ref uint ru32RetValue)
        {
            byte[] bytRequestBuff   = new byte[CST_bytRequestMaxSize];
            byte[] bytReadBuff      = new byte[CST_bytResponseMaxSize];

            lock (this) {
                // Request layout: opcode, index, then the 32-bit value little-endian; 0x12345678
                // goes out as 78 56 34 12.
                bytRequestBuff[0] = bytOpCode;
                bytRequestBuff[1] = bytIndex;
                bytRequestBuff[2] = (byte)(u32SetValue & 0x000000FF);
                bytRequestBuff[3] = (byte)((u32SetValue & 0x0000FF00) >> 8);
                bytRequestBuff[4] = (byte)((u32SetValue & 0x00FF0000) >> 16);
                bytRequestBuff[5] = (byte)((u32SetValue & 0xFF000000) >> 24);

                int iRequestByteSize = 6;
                int iReadBytes = 6;
                int i32Status = MbusMaster.mbusMaster_customFunction(m_hMbusProtocol, prpI32MbusSlaveAddr,
                                   (byte)ENU_MbusFuncCodeID.MB_UFUNC_READWRITE_MBUS_COMMAND,
                        bytRequestBuff, iRequestByteSize, 
                        bytReadBuff, ref iReadBytes);

                // A transport error, a non-OK status byte and an echoed opcode that differs from
                // the one sent all give FailToSendMbusCmd.
                if (i32Status != (int)MbusMaster.ErrCode.FTALK_SUCCESS)
                {
                    Debug.WriteLine(MbusMaster.mbusMaster_getErrorText(i32Status));
                    return ENU_MbusComStatus.FailToSendMbusCmd;
                }

                // Reply layout: [0] echoed opcode, [1] status, [2..5] value little-endian.
                byte bytReturnStatus = bytReadBuff[1];
                if (bytReturnStatus == (byte)ENU_SDO_RET_STATUS.RET_OK)
                {
                    byte bytReplyOpCode = bytReadBuff[0];
                    if (bytReplyOpCode == bytOpCode)
                    {
                        ru32RetValue = ((uint)(bytReadBuff[2] & 0x000000FF));
                        ru32RetValue |= (uint)(bytReadBuff[3] << 8);
                        ru32RetValue |= (uint)(bytReadBuff[4] << 16);
                        // The shifts run on int; a top byte of 0x80 or more makes it negative, and
                        // the cast to uint keeps the bit pattern.
                        ru32RetValue |= (uint)(bytReadBuff[5] << 24);

                        return ENU_MbusComStatus.NoError;
                    }
                    else
                        return ENU_MbusComStatus.FailToSendMbusCmd;
                }
                else
                    return ENU_MbusComStatus.FailToSendMbusCmd;
            }
        }

        /// <summary>
        /// Writes to an object entry by index and subindex; bytDataSize must not exceed 19 and
        /// bytWriteDataBuff must hold that many bytes, or the copy throws IndexOutOfRangeException
        /// before anything is sent.
        /// </summary>
        public ENU_MbusComStatus funSendWriteSdoUserFunc(ushort u16Index, ushort u16SubIndex, 
            byte bytDataSize, byte[] bytWriteDataBuff)
        {
            byte[] bytRequestBuff   = new byte[CST_bytRequestMaxSize];
            byte[] bytReadBuff      = new byte[CST_bytResponseMaxSize];

            lock (this)
            {
                // Request: index and subindex each little-endian, a size byte, then the data;
                // index 0x1234, subindex 0 and 2 bytes give 34 12 00 00 02 and the data.
                bytRequestBuff[0] = (byte)(u16Index & 0x00FF);
                bytRequestBuff[1] = (byte)((u16Index & 0xFF00) >> 8);
                bytRequestBuff[2] = (byte)(u16SubIndex & 0x00FF);
                bytRequestBuff[3] = (byte)((u16SubIndex & 0xFF00) >> 8);
                bytRequestBuff[4] = bytDataSize;
                for (int i = 0; i < bytDataSize; i++)
                {
                    bytRequestBuff[5 + i] = bytWriteDataBuff[i];
                }

                int iRequestByteSize = 5 + bytDataSize;
                int iReadBytes = 5;
                int	i32Status = MbusMaster.mbusMaster_customFunction(m_hMbusProtocol, prpI32MbusSlaveAddr,
                    (byte)ENU_MbusFuncCodeID.MB_UFUNC_WRITE_SDO, bytRequestBuff, 
                    iRequestByteSize, bytReadBuff, ref iReadBytes);

                if (i32Status != (int)MbusMaster.ErrCode.FTALK_SUCCESS)
                {
                    Debug.WriteLine(MbusMaster.mbusMaster_getErrorText(i32Status));
                    return ENU_MbusComStatus.FailToSendWriteSdoCmd;
                }

                // Reply: status, then the echoed index and subindex little-endian; the write
                // counts as done only when the status is RET_OK and both echoes match.
                prpBytSdoReturnStatus = bytReadBuff[0];
                if (prpBytSdoReturnStatus == (byte)ENU_SDO_RET_STATUS.RET_OK)
                {
                    ushort u16ReturnIndex = (ushort)(bytReadBuff[1] & 0x00FF);
                    u16ReturnIndex |= (ushort)(bytReadBuff[2] << 8);
                    ushort u16ReturnSubIndex = (ushort)(bytReadBuff[3] & 0x00FF);
                    u16ReturnSubIndex |= (ushort)(bytReadBuff[4] << 8);

                    if (u16ReturnIndex == u16Index && 
                        u16ReturnSubIndex == u16SubIndex)
                        return ENU_MbusComStatus.NoError;
                    else
                        return ENU_MbusComStatus.FailToSendWriteSdoCmd;
                }
                else
                    return ENU_MbusComStatus.FailToSendWriteSdoCmd;
            }
        }

        /// <summary>
        /// The copy length comes from the size byte in the reply, not from bytDataSize, and must
        /// not exceed 18 (reply buffer minus 6 header bytes) nor rbytReadDataBuff.Length; every
        /// failure path returns FailToSendWriteSdoCmd.
        /// </summary>
        public ENU_MbusComStatus funSendReadSdoUserFunc(ushort u16Index, 
            ushort u16SubIndex, byte bytDataSize, ref byte[] rbytReadDataBuff)
        {
            byte[] bytRequestBuff   = new byte[CST_bytRequestMaxSize];
            byte[] bytReadBuff      = new byte[CST_bytResponseMaxSize];

            lock (this)
            {
                // Init Buff
                bytRequestBuff[0] = (byte)(u16Index & 0x00FF);
                bytRequestBuff[1] = (byte)((u16Index & 0xFF00) >> 8);
                bytRequestBuff[2] = (byte)(u16SubIndex & 0x00FF);
                bytRequestBuff[3] = (byte)((u16SubIndex & 0xFF00) >> 8);
                bytRequestBuff[4] = bytDataSize;

                int iRequestByteSize = 5;
                // Six header bytes plus the requested data; asking for 4 bytes expects a 10-byte
                // reply.
                int iReadBytes = 6 + bytDataSize;
                int i32Status = MbusMaster.mbusMaster_customFunction(m_hMbusProtocol, prpI32MbusSlaveAddr,
                     (byte)ENU_MbusFuncCodeID.MB_UFUNC_READ_SDO, bytRequestBuff, 
                            iRequestByteSize, bytReadBuff, ref iReadBytes);

                if (i32Status != (int)MbusMaster.ErrCode.FTALK_SUCCESS)
                {
                    Debug.WriteLine(MbusMaster.mbusMaster_getErrorText(i32Status));
                    return ENU_MbusComStatus.FailToSendWriteSdoCmd;
                }

                // Reply layout: [0] status, [1] data byte count, [2..3] index, [4..5] subindex,
                // data from byte 6.
                prpBytSdoReturnStatus = bytReadBuff[0];
                byte bytReadByteSize = bytReadBuff[1];
                if (prpBytSdoReturnStatus == (byte)ENU_SDO_RET_STATUS.RET_OK)
                {
                    ushort u16ReturnIndex = (ushort)(bytReadBuff[2] & 0x00FF);
                    u16ReturnIndex |= (ushort)(bytReadBuff[3] << 8);
                    ushort u16ReturnSubIndex = (ushort)(bytReadBuff[4] & 0x00FF);
                    u16ReturnSubIndex |= (ushort)(bytReadBuff[5] << 8);

                    if (u16ReturnIndex == u16Index && u16ReturnSubIndex == u16SubIndex)
                    {
                        // Checked before any copy, so a rejected reply leaves rbytReadDataBuff
                        // untouched.
                        if (bytReadByteSize > bytReadBuff.Length - 6 ||
                            rbytReadDataBuff == null ||
                            bytReadByteSize > rbytReadDataBuff.Length)
                        {
                            return ENU_MbusComStatus.FailToSendWriteSdoCmd;
                        }
                        for (int i = 0; i < bytReadByteSize; i++)
                        {
                            rbytReadDataBuff[i] = bytReadBuff[6 + i];
                        }
                        return ENU_MbusComStatus.NoError;
                    }
                    else
                        return ENU_MbusComStatus.FailToSendWriteSdoCmd;
                }
                else
                    return ENU_MbusComStatus.FailToSendWriteSdoCmd;
            }
        }

        /// <summary>
        /// a_ru8ReadBytes works both ways: on entry it sets the expected reply length, and on
        /// return it holds the reported byte count, 0 after a non-OK status, or its entry value
        /// after a transport failure. a_ru8ReadDataBuff must hold the segment size.
        /// </summary>
        public ENU_MbusComStatus funMbusReadScopeDataUserFunc(byte a_u8ChannelNo,
            byte a_u8SegmentIndex, ref byte a_ru8ReadBytes, 
            ref byte[] a_ru8ReadDataBuff)
        {
            byte[] bytRequestBuff = new byte[CST_bytRequestMaxSize];
            byte[] bytReadBuff    = new byte[CST_bytReadScopeResponseMaxByteSize];

            // Init Buff
            int iRequestsBytes    = 0;
            int iReadReplyBytes   = 0;
            byte bytTotalReadSize = 0;

            lock (this)
            {
                // Segments 0 to 15 request 248 bytes; index 16 and any higher index request 128.
                if (a_u8SegmentIndex < (CST_u8MaxScopeSegmentNum - 1))
                {
                    bytTotalReadSize = CST_u8MaxScopeSegmentDataByteSize;
                }
                else
                {
                    bytTotalReadSize = 128;
                }

                bytRequestBuff[0] = a_u8ChannelNo;
                bytRequestBuff[1] = a_u8SegmentIndex;
                bytRequestBuff[2] = bytTotalReadSize;
                iRequestsBytes = 3;
                // The reply length passed to the library comes from the caller's a_ru8ReadBytes,
                // not from bytTotalReadSize; an entry value of 248 gives 251.
                iReadReplyBytes = 3 + a_ru8ReadBytes;
                int i32Status = MbusMaster.mbusMaster_customFunction(m_hMbusProtocol, prpI32MbusSlaveAddr,
                                   (byte)ENU_MbusFuncCodeID.MB_UFUNC_READ_SCOPE_DATA, bytRequestBuff, 
                                   iRequestsBytes, bytReadBuff, ref iReadReplyBytes);
                // Pauses 1 ms while still holding the lock, so a keep-alive write waits as well.
                System.Threading.Thread.Sleep(1);
                if (i32Status != (int)MbusMaster.ErrCode.FTALK_SUCCESS)
                {
                    Debug.WriteLine(MbusMaster.mbusMaster_getErrorText(i32Status));
                    return ENU_MbusComStatus.FailToSendReadScopeData;
                }

                byte bytReturnStatus = bytReadBuff[0];

                // The Opcode printed is the function code constant, not a byte taken from the
                // reply.
                Debug.WriteLine(string.Format("Reply: Opcode={0}, Status={1}",(byte)ENU_MbusFuncCodeID.MB_UFUNC_READ_SCOPE_DATA,bytReturnStatus) 
                                    + string.Format(", SegmentIndex={0}",bytReadBuff[1])
                                    + string.Format(" ReplyByteSize={0}",bytReadBuff[2]));

                if (bytReturnStatus == (byte)ENU_SDO_RET_STATUS.RET_OK)
                {
                    byte bytReturnSegmentIndex  = bytReadBuff[1];
                    byte bytReturnByteReadSize  = bytReadBuff[2];

                    // Data is copied only when the reply reports exactly the requested size;
                    // otherwise only the reported size is passed back.
                    if (bytTotalReadSize  == bytReturnByteReadSize )
                    {   
                        for (int i = 0; i < bytReturnByteReadSize; i++)
                        {
                            // Data 長度 小於 Dataset 可裝的數量 會taling 0
                            a_ru8ReadDataBuff[i] = bytReadBuff[3 + i]; 
                        }
                        a_ru8ReadBytes = bytReturnByteReadSize;
                        return ENU_MbusComStatus.NoError;
                    }
                    else
                    {
                        a_ru8ReadBytes = bytReturnByteReadSize;
                        return ENU_MbusComStatus.FailToSendReadScopeData;
                    }
                }
                else
                {
                    a_ru8ReadBytes = 0;
                    return ENU_MbusComStatus.FailToSendReadScopeData;
                }
            }
        }

        /// <summary>
        /// Drive Control functions
        /// </summary>
        public void funSetBusMode(ENU_BUS_MODE enuBusMode)
        {
            // Sends SET_BUS_MODE with the enum's numeric value; any failed request throws
            // ApplicationException.
            ENU_MbusComStatus enuMbusCmdStatus;

            byte bytOpCode      = (byte)ENU_MODBUS_OPCODE.SET_BUS_MODE;
            byte bytIndex       = 0;
            uint u32SetValue    = (uint)enuBusMode;
            uint u32ReturnValue = 0;

            enuMbusCmdStatus = funSendMbusCommandUserFunc(bytOpCode, bytIndex, 
                u32SetValue, ref u32ReturnValue);
            if (enuMbusCmdStatus != ENU_MbusComStatus.NoError)
            {
                throw new System.ApplicationException("Fail to set bus mode.");
            }
        }

        /// <summary>
        /// Passes back only the low byte of the reply value; on failure the exception comes first,
        /// so bytBusCtlState keeps its old value.
        /// </summary>
        public void funGetBusModeCtlState(ref byte bytBusCtlState)
        {
            ENU_MbusComStatus enuMbusCmdStatus;

            byte bytOpCode      = (byte)ENU_MODBUS_OPCODE.GET_BUS_CTL_STATE;
            byte bytIndex       = 0;
            uint u32SetValue    = 0;
            uint u32ReturnValue = 0;

            enuMbusCmdStatus = funSendMbusCommandUserFunc(bytOpCode, bytIndex,
                u32SetValue, ref u32ReturnValue);
            if (enuMbusCmdStatus != ENU_MbusComStatus.NoError)
            {
                throw new System.ApplicationException("Fail to get bus state.");
            }

            bytBusCtlState = (byte)u32ReturnValue;
        }

        public void funInitMSC()
        {
            // Sends INIT_MSC with index and value 0; ConnectEx calls it before switching the bus
            // mode.
            ENU_MbusComStatus enuMbusCmdStatus;

            byte bytOpCode      = (byte)ENU_MODBUS_OPCODE.INIT_MSC;
            byte bytIndex       = 0;
            uint u32SetValue    = 0;
            uint u32ReturnValue = 0;

            enuMbusCmdStatus = funSendMbusCommandUserFunc(bytOpCode, bytIndex,
                u32SetValue, ref u32ReturnValue);
            if (enuMbusCmdStatus != ENU_MbusComStatus.NoError)
            {
                throw new System.ApplicationException("Fail to initialize MSC.");
            }
        }

        public void funTransferMscState(ENU_MODBUS_MSC_CTL enuMbusMscCtl)
        {
            ENU_MbusComStatus enuMbusCmdStatus;

            byte bytOpCode      = (byte)ENU_MODBUS_OPCODE.TRANSFER_MSC_STATE;
            byte bytIndex       = 0;
            uint u32SetValue    = (uint)enuMbusMscCtl;
            uint u32ReturnValue = 0;

            enuMbusCmdStatus = funSendMbusCommandUserFunc(bytOpCode, bytIndex,
                u32SetValue, ref u32ReturnValue);
            if (enuMbusCmdStatus != ENU_MbusComStatus.NoError)
            {
                // Substring(3) drops the TO_ prefix from the enum name, so a failed TO_SAFEOP
                // reports SAFEOP.
                throw new System.ApplicationException("Fail to transfer MSC state (to " + 
                            enuMbusMscCtl.ToString().Substring(3) + ").");
            }
        }

        /// <summary>
        /// Like funGetBusModeCtlState, passes back only the low byte and leaves bytMscState
        /// unchanged when the request throws.
        /// </summary>
        public void funGetMscState(ref byte bytMscState)
        {
            ENU_MbusComStatus enuMbusCmdStatus;

            byte bytOpCode      = (byte)ENU_MODBUS_OPCODE.GET_MSC_STATE;
            byte bytIndex       = 0;
            uint u32SetValue    = 0;
            uint u32ReturnValue = 0;

            enuMbusCmdStatus = funSendMbusCommandUserFunc(bytOpCode, bytIndex,
                u32SetValue, ref u32ReturnValue);
            if (enuMbusCmdStatus != ENU_MbusComStatus.NoError)
            {
                throw new System.ApplicationException("Fail to get MSC state.");
            }

            bytMscState = (byte)u32ReturnValue;
        }


        /// <summary>
        /// The gain setters put the axis number in the index byte and the zero-extended gain in the
        /// 32-bit value; the reply value is ignored.
        /// </summary>
        public void funSetCloseLoopInitCurrentGain(byte u8AxisNo, byte u8InitGain)
        {
            ENU_MbusComStatus enuMbusCmdStatus;

            byte bytOpCode      = (byte)ENU_MODBUS_OPCODE.SET_CLOSEDLOOP_INIT_CURRENT_GAIN;
            byte bytIndex       = u8AxisNo;
            uint u32SetValue    = System.Convert.ToUInt32(u8InitGain);
            uint u32ReturnValue = 0;

            enuMbusCmdStatus = funSendMbusCommandUserFunc(bytOpCode, bytIndex,
                u32SetValue, ref u32ReturnValue);
            if (enuMbusCmdStatus != ENU_MbusComStatus.NoError)
            {
                throw new System.ApplicationException("Fail to set ClosedLoopInitCurrentGain.");
            }
        }

        /// <summary>
        /// Same frame layout as the init gain, with opcode SET_CLOSEDLOOP_RUN_CURRENT_GAIN.
        /// </summary>
        public void funSetCloseLoopRunCurrentGain(
                byte u8AxisNo, byte u8RunGain)
        {
            ENU_MbusComStatus enuMbusCmdStatus;

            byte bytOpCode      = (byte)ENU_MODBUS_OPCODE.SET_CLOSEDLOOP_RUN_CURRENT_GAIN;
            byte bytIndex       = u8AxisNo;
            uint u32SetValue    = System.Convert.ToUInt32(u8RunGain);
            uint u32ReturnValue = 0;

            enuMbusCmdStatus = funSendMbusCommandUserFunc(bytOpCode, bytIndex,
                u32SetValue, ref u32ReturnValue);
            if (enuMbusCmdStatus != ENU_MbusComStatus.NoError)
            {
                throw new System.ApplicationException("Fail to set ClosedLoopRunCurrentGain.");
            }
        }

        /// <summary>
        /// Same frame layout again, with opcode SET_OPENLOOP_CURRENT_GAIN.
        /// </summary>
        public void funSetOpenLoopCurrentGain(
                byte u8AxisNo, byte u8Gain)
        {
            ENU_MbusComStatus enuMbusCmdStatus;

            byte bytOpCode      = (byte)ENU_MODBUS_OPCODE.SET_OPENLOOP_CURRENT_GAIN;
            byte bytIndex       = u8AxisNo;
            uint u32SetValue    = System.Convert.ToUInt32(u8Gain);
            uint u32ReturnValue = 0;

            enuMbusCmdStatus = funSendMbusCommandUserFunc(bytOpCode, bytIndex,
                u32SetValue, ref u32ReturnValue);
            if (enuMbusCmdStatus != ENU_MbusComStatus.NoError)
            {
                throw new System.ApplicationException("Fail to set OpenLoopCurrentGain.");
            }
        }
    }
}
