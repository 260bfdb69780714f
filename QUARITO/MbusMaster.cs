/*
 * Declares the P/Invoke bindings for a native Modbus master library, exposed as static methods on
 * one class. A create* call returns a UInt32 handle for a protocol object using TCP, RTU,
 * RTU-over-TCP or ASCII framing. Every later call except the version and error-text lookups takes
 * that handle. The timeout, retry, poll-delay and register-mapping settings, and the open,
 * transaction and close calls, all act on the native object behind it. Transaction calls return an
 * int status that can be matched against ErrCode or turned into text with mbusMaster_getErrorText.
 */
using System;
using System.Runtime.InteropServices;

namespace QUARITO
{
    /// <summary>
    /// Holds no fields or instance members, so nothing here tracks handles; each protocol object's
    /// state lives in the native library and is reached only through the handle the caller keeps.
    /// </summary>
    public class MbusMaster
    {
        /// <summary>
        /// The runtime resolves this name when a bound function is first called, not when the class
        /// loads, so a missing library shows up as DllNotFoundException at that first call.
        /// </summary>
        private const string DLLNAME = "MbusMaster.dll";

        /// <summary>
        /// Codes are grouped by range and bit: I/O errors (65–76) have the 64 bit set, while bus
        /// protocol errors and slave exception responses (129–171) have the 128 bit set, so (code
        /// &amp; 64) != 0 picks out I/O failures; for example, 132 is 128 + 4, a protocol-class
        /// timeout.
        /// </summary>
        public enum ErrCode
        {
            /// <summary>
            /// Zero is the only success value, so a transaction result can be checked against it
            /// before any other code is examined.
            /// </summary>
            FTALK_SUCCESS = 0,
            FTALK_ILLEGAL_ARGUMENT_ERROR = 1,
            FTALK_ILLEGAL_STATE_ERROR = 2,
            FTALK_EVALUATION_EXPIRED = 3,
            FTALK_NO_DATA_TABLE_ERROR = 4,
            FTALK_ILLEGAL_SLAVE_ADDRESS = 5,
            /// <summary>
            /// Class markers such as 64 and 128 are group bases, not errors a call reports on their
            /// own; each specific code adds a small offset to its base.
            /// </summary>
            FTALK_IO_ERROR_CLASS = 64,
            FTALK_IO_ERROR = 65,
            FTALK_OPEN_ERR = 66,
            FTALK_PORT_ALREADY_OPEN = 67,
            FTALK_TCPIP_CONNECT_ERR = 68,
            FTALK_CONNECTION_WAS_CLOSED = 69,
            FTALK_SOCKET_LIB_ERROR = 70,
            FTALK_PORT_ALREADY_BOUND = 71,
            FTALK_LISTEN_FAILED = 72,
            FTALK_FILEDES_EXCEEDED = 73,
            FTALK_PORT_NO_ACCESS = 74,
            FTALK_PORT_NOT_AVAIL = 75,
            FTALK_LINE_BUSY_ERROR = 76,
            FTALK_BUS_PROTOCOL_ERROR_CLASS = 128,
            FTALK_CHECKSUM_ERROR = 129,
            FTALK_INVALID_FRAME_ERROR = 130,
            FTALK_INVALID_REPLY_ERROR = 131,
            FTALK_REPLY_TIMEOUT_ERROR = 132,
            FTALK_SEND_TIMEOUT_ERROR = 133,
            FTALK_INVALID_MBAP_ID = 134,
            /// <summary>
            /// The values from 161 to 164 are 160 plus the Modbus exception code the slave sent
            /// back (1 to 4). For example, an illegal data address reply (exception code 2) becomes
            /// 162.
            /// </summary>
            FTALK_MBUS_EXCEPTION_RESPONSE = 160,
            FTALK_MBUS_ILLEGAL_FUNCTION_RESPONSE = 161,
            FTALK_MBUS_ILLEGAL_ADDRESS_RESPONSE = 162,
            FTALK_MBUS_ILLEGAL_VALUE_RESPONSE = 163,
            FTALK_MBUS_SLAVE_FAILURE_RESPONSE = 164,
            /// <summary>
            /// The gateway codes follow the same 160-plus rule with Modbus exception codes 10 and
            /// 11, giving 170 and 171.
            /// </summary>
            FTALK_MBUS_GW_PATH_UNAVAIL_RESPONSE = 170,
            FTALK_MBUS_GW_TARGET_FAIL_RESPONSE = 171
        };

        /// <summary>
        /// Each create call returns a plain integer handle, not a SafeHandle, so nothing frees the
        /// native object automatically; the caller must keep the value and pass it to every later
        /// call.
        /// </summary>
        [DllImport(DLLNAME)]
        public static extern UInt32 mbusMaster_createTcpProtocol();
        [DllImport(DLLNAME)]
        public static extern UInt32 mbusMaster_createRtuProtocol();
        [DllImport(DLLNAME)]
        public static extern UInt32 mbusMaster_createRtuOverTcpProtocol();
        [DllImport(DLLNAME)]
        public static extern UInt32 mbusMaster_createAsciiProtocol();
        /// <summary>
        /// Releases the native object that the handle names, so the caller should drop the handle
        /// after this call.
        /// </summary>
        [DllImport(DLLNAME)]
        public static extern void mbusMaster_destroyProtocol(UInt32 mbusHdl);

        // Function Code 1
        [DllImport(DLLNAME)]
        public static extern int mbusMaster_readCoils(UInt32 mbusHdl, int slaveAddr, int startRef, int[] bitArr, int refCnt);

        // Function Code 2
        [DllImport(DLLNAME)]
        public static extern int mbusMaster_readInputDiscretes(UInt32 mbusHdl, int slaveAddr, int startRef, int[] bitArr, int refCnt);

        // Function Code 5
        [DllImport(DLLNAME)]
        public static extern int mbusMaster_writeCoil(UInt32 mbusHdl, int slaveAddr, int bitAddr, int bitVal);

        // Function Code 15
        [DllImport(DLLNAME)]
        public static extern int mbusMaster_forceMultipleCoils(UInt32 mbusHdl, int slaveAddr, int startRef, int[] bitArr, int refCnt);

        // Function Code 3
        [DllImport(DLLNAME)]
        public static extern int mbusMaster_readMultipleRegisters(UInt32 mbusHdl, int slaveAddr, int startRef, Int16[] regArr, int refCnt);

        // Function Code 4
        [DllImport(DLLNAME)]
        public static extern int mbusMaster_readInputRegisters(UInt32 mbusHdl, int slaveAddr, int startRef, Int16[] regArr, int refCnt);

        // Function Code 6 
        [DllImport(DLLNAME)]
        public static extern int mbusMaster_writeSingleRegister(UInt32 mbusHdl, int slaveAddr, int regAddr, Int16 regVal);

        // Function Code 16
        [DllImport(DLLNAME)]
        public static extern int mbusMaster_writeMultipleRegisters(UInt32 mbusHdl, int slaveAddr, int startRef, Int16[] regArr, int refCnt);

        // Function Code 22
        [DllImport(DLLNAME)]
        public static extern int mbusMaster_maskWriteRegister(UInt32 mbusHdl, int slaveAddr, int regAddr, Int16 andMask, Int16 orMask);

        // Function Code 23 
        [DllImport(DLLNAME)]
        public static extern int mbusMaster_readWriteRegisters(UInt32 mbusHdl, int slaveAddr, 
                  int readRef, Int16[] readArr, int readCnt,
                  int writeRef, Int16[] writeArr, int writeCnt);

        // Function Code 3 (signed only)
        [DllImport(DLLNAME)]
        public static extern int mbusMaster_readMultipleLongInts(UInt32 mbusHdl, int slaveAddr, int startRef, int[] int32Arr, int refCnt);

        // Function Code 4 (signed only)
        [DllImport(DLLNAME)]
        public static extern int mbusMaster_readInputLongInts(UInt32 mbusHdl, int slaveAddr, int startRef, int[] int32Arr, int refCnt);

        // Function Code 16 (signed only)
        [DllImport(DLLNAME)]
        public static extern int mbusMaster_writeMultipleLongInts(UInt32 mbusHdl, int slaveAddr, int startRef, int[] int32Arr, int refCnt);

        // Function Code 3
        [DllImport(DLLNAME)]
        public static extern int mbusMaster_readMultipleFloats(UInt32 mbusHdl, int slaveAddr, int startRef, float[] float32Arr, int refCnt);

        // Function Code 4
        [DllImport(DLLNAME)]
        public static extern int mbusMaster_readInputFloats(UInt32 mbusHdl, int slaveAddr, int startRef, float[] float32Arr, int refCnt);

        // Function Code 16
        [DllImport(DLLNAME)]
        public static extern int mbusMaster_writeMultipleFloats(UInt32 mbusHdl, int slaveAddr, int startRef, float[] float32Arr, int refCnt);
        
        // Function Code 3
        [DllImport(DLLNAME)]
        public static extern int mbusMaster_readMultipleMod10000(UInt32 mbusHdl, int slaveAddr, int startRef, int[] int32Arr, int refCnt);

        // Function Code 4
        [DllImport(DLLNAME)]
        public static extern int mbusMaster_readInputMod10000(UInt32 mbusHdl, int slaveAddr, int startRef, int[] int32Arr, int refCnt);

        // Function Code 16
        [DllImport(DLLNAME)]
        public static extern int mbusMaster_writeMultipleMod10000(UInt32 mbusHdl, int slaveAddr, int startRef, int[] int32Arr, int refCnt);

        // Function Code 7
        [DllImport(DLLNAME)]
        public static extern int mbusMaster_readExceptionStatus(UInt32 mbusHdl, int slaveAddr, ref byte statusByte);

        // Function Code 8
        [DllImport(DLLNAME)]
        public static extern int mbusMaster_returnQueryData(UInt32 mbusHdl, int slaveAddr, byte[] queryArr, byte[] echoArr, int len);

        // Function Code 8
        [DllImport(DLLNAME)]
        public static extern int mbusMaster_restartCommunicationsOption(UInt32 mbusHdl, int slaveAddr, int clearEventLog);

        // After the call is performed responseLenPtr references the length of the responseData array
        [DllImport(DLLNAME)]
        public static extern int mbusMaster_customFunction(UInt32 mbusHdl, int slaveAddr, int functionCode, byte[] requestData, int requestLen, byte[] responseData, ref int responseLenPtr);

        // Set response timeout in milliseconds.  Protocol will wait this long before returning an error.  Min 1, default 30s.
        [DllImport(DLLNAME)]
        public static extern int mbusMaster_setTimeout(UInt32 mbusHdl, int timeOut);
        /// <summary>
        /// Returns the timeout currently held by the protocol object, in the same milliseconds unit
        /// that mbusMaster_setTimeout takes.
        /// </summary>
        [DllImport(DLLNAME)]
        public static extern int mbusMaster_getTimeout(UInt32 mbusHdl);

        // Set the polling delay in milliseconds.  This is the minimum amount of time between consecutive pollings messages.  Min 0, default 0.
        [DllImport(DLLNAME)]
        public static extern int mbusMaster_setPollDelay(UInt32 mbusHdl, int pollDelay);
        /// <summary>
        /// Returns the current minimum gap between polls, in milliseconds, as set by
        /// mbusMaster_setPollDelay.
        /// </summary>
        [DllImport(DLLNAME)]
        public static extern int mbusMaster_getPollDelay(UInt32 mbusHdl);

        // Set the exception retry count.  If a COMM_LINK_ERROR or MBUS exception response occurs, resend the request.
        [DllImport(DLLNAME)]
        public static extern int mbusMaster_setRetryCnt(UInt32 mbusHdl, int retryCnt);
        /// <summary>
        /// Returns the resend count that mbusMaster_setRetryCnt stored on this protocol object.
        /// </summary>
        [DllImport(DLLNAME)]
        public static extern int mbusMaster_getRetryCnt(UInt32 mbusHdl);

        // Transaction counters.
        [DllImport(DLLNAME)]
        public static extern int mbusMaster_getTotalCounter(UInt32 mbusHdl);
        /// <summary>
        /// The total and success counters reset separately, so clearing only one skews any ratio
        /// built from them; for example, 95 successes out of 100 reads as 95 percent only while
        /// both count the same span.
        /// </summary>
        [DllImport(DLLNAME)]
        public static extern void mbusMaster_resetTotalCounter(UInt32 mbusHdl);
        /// <summary>
        /// Read together with mbusMaster_getTotalCounter; the difference between the two is the
        /// number of failed transactions over the same span.
        /// </summary>
        [DllImport(DLLNAME)]
        public static extern int mbusMaster_getSuccessCounter(UInt32 mbusHdl);
        /// <summary>
        /// Clears only the success count; the total count keeps running unless
        /// mbusMaster_resetTotalCounter is also called.
        /// </summary>
        [DllImport(DLLNAME)]
        public static extern void mbusMaster_resetSuccessCounter(UInt32 mbusHdl);

        // Custom register mapping configuration, default for Modicon M340. (big-endian integers, IEEE floats, 16 bit protocol registers)
        [DllImport(DLLNAME)]
        public static extern void mbusMaster_configureBigEndianInts(UInt32 mbusHdl);
        /// <summary>
        /// The configure* calls set the protocol-wide default mapping, return nothing and take no
        /// slave address; the configSlave* calls below override it for one address.
        /// </summary>
        [DllImport(DLLNAME)]
        public static extern void mbusMaster_configureLittleEndianInts(UInt32 mbusHdl);
        /// <summary>
        /// Floats and integers are configured by separate calls, so changing the integer word order
        /// leaves the float mapping as it was.
        /// </summary>
        [DllImport(DLLNAME)]
        public static extern void mbusMaster_configureIeeeFloats(UInt32 mbusHdl);
        /// <summary>
        /// Counterpart to mbusMaster_configureIeeeFloats; whichever of the two is called last sets
        /// the float mapping for the whole protocol object.
        /// </summary>
        [DllImport(DLLNAME)]
        public static extern void mbusMaster_configureSwappedFloats(UInt32 mbusHdl);
        /// <summary>
        /// Switches between the 32-bit register modes named in the default described above; this
        /// setting is separate from the integer and float word-order calls.
        /// </summary>
        [DllImport(DLLNAME)]
        public static extern void mbusMaster_configureStandard32BitMode(UInt32 mbusHdl);
        /// <summary>
        /// Alternative to mbusMaster_configureStandard32BitMode; only one of the two modes applies
        /// at a time.
        /// </summary>
        [DllImport(DLLNAME)]
        public static extern void mbusMaster_configureSingleReg32BitMode(UInt32 mbusHdl);
        /// <summary>
        /// Selects how reference numbers passed to the transaction calls are counted. With the
        /// Modbus one-based convention, reference 1 addresses wire address 0.
        /// </summary>
        [DllImport(DLLNAME)]
        public static extern void mbusMaster_configureCountFromOne(UInt32 mbusHdl);
        /// <summary>
        /// Counterpart to mbusMaster_configureCountFromOne; the two calls are mutually exclusive
        /// settings.
        /// </summary>
        [DllImport(DLLNAME)]
        public static extern void mbusMaster_configureCountFromZero(UInt32 mbusHdl);
        
        // Custom per-slave register mapping configuration.
        [DllImport(DLLNAME)]
        public static extern int mbusMaster_configSlaveBigEndianInts(UInt32 mbusHdl, int slaveAddr);
        /// <summary>
        /// Unlike the void protocol-wide calls, each per-slave call returns an int status, so a
        /// rejected slaveAddr can be reported to the caller.
        /// </summary>
        [DllImport(DLLNAME)]
        public static extern int mbusMaster_configSlaveLittleEndianInts(UInt32 mbusHdl, int slaveAddr);
        /// <summary>
        /// Sets the IEEE float mapping for one slave address only, leaving the protocol-wide float
        /// default unchanged.
        /// </summary>
        [DllImport(DLLNAME)]
        public static extern int mbusMaster_configSlaveIeeeFloats(UInt32 mbusHdl, int slaveAddr);
        /// <summary>
        /// Counterpart to mbusMaster_configSlaveIeeeFloats for the same slave address.
        /// </summary>
        [DllImport(DLLNAME)]
        public static extern int mbusMaster_configSlaveSwappedFloats(UInt32 mbusHdl, int slaveAddr);
        /// <summary>
        /// Sets the standard 32-bit register mode for this one slave address only.
        /// </summary>
        [DllImport(DLLNAME)]
        public static extern int mbusMaster_configSlaveStandard32BitMode(UInt32 mbusHdl, int slaveAddr);
        /// <summary>
        /// Has no protocol-wide configure counterpart in this class, so this mode can only be set
        /// one slave address at a time.
        /// </summary>
        [DllImport(DLLNAME)]
        public static extern int mbusMaster_configEnron32BitMode(UInt32 mbusHdl, int slaveAddr);
        /// <summary>
        /// Sets one-based reference counting for a single slave address, overriding the
        /// protocol-wide counting choice for that address.
        /// </summary>
        [DllImport(DLLNAME)]
        public static extern int mbusMaster_configSlaveCountFromOne(UInt32 mbusHdl, int slaveAddr);
        /// <summary>
        /// Counterpart to mbusMaster_configSlaveCountFromOne for the same slave address.
        /// </summary>
        [DllImport(DLLNAME)]
        public static extern int mbusMaster_configSlaveCountFromZero(UInt32 mbusHdl, int slaveAddr);

        // Check port status.
        [DllImport(DLLNAME)]
        public static extern int mbusMaster_isOpen(UInt32 mbusHdl);

        // Close port and free up memory used by protocol object.  Default destructor if not called explicitly.
        [DllImport(DLLNAME)]
        public static extern void mbusMaster_closeProtocol(UInt32 mbusHdl);

        /// <summary>
        /// EntryPoint binds this private extern to the native export, leaving the public name free
        /// for the string wrapper. Returning IntPtr instead of string keeps the marshaller from
        /// taking ownership of the native buffer or freeing it.
        /// </summary>
        [DllImport(DLLNAME, EntryPoint = "mbusMaster_getPackageVersion")]
        private static extern IntPtr mbusMaster_getPackageVersion0();

        /// <summary>
        /// Private for the same reason as the version binding; the raw pointer is only read through
        /// mbusMaster_getErrorText below.
        /// </summary>
        [DllImport(DLLNAME, EntryPoint = "mbusMaster_getErrorText")]
        private static extern IntPtr mbusMaster_getErrorText0(int errCode);

        // Get the version string for this library.
        public static string mbusMaster_getPackageVersion()
        {
            // Copies UTF-16 characters up to the first null into a managed string, and returns
            // null if the pointer is zero. The native memory is not freed here.
            return Marshal.PtrToStringUni(mbusMaster_getPackageVersion0());
        }

        // Convert an error code to descriptive text.
        public static string mbusMaster_getErrorText(int errCode)
        {
            // Accepts a raw int, so an ErrCode must be cast. For example,
            // (int)ErrCode.FTALK_REPLY_TIMEOUT_ERROR passes 132 and returns the library's text for
            // that code.
            return Marshal.PtrToStringUni(mbusMaster_getErrorText0(errCode));
        }

        // Open the TCPIP port using hostName as a string  (e.g. "127.0.0.1")
        [DllImport(DLLNAME)]
        public static extern int mbusMaster_openTcpProtocol(UInt32 mbusHdl, string hostName);
        /// <summary>
        /// The port is a UInt16, so only values from 0 to 65535 can be passed; the value is stored
        /// on the protocol object that the handle names.
        /// </summary>
        [DllImport(DLLNAME)]
        public static extern int mbusMaster_setTcpPort(UInt32 mbusHdl, UInt16 portNo);
        /// <summary>
        /// Returns the TCP port currently stored on the protocol object, as a UInt16.
        /// </summary>
        [DllImport(DLLNAME)]
        public static extern UInt16 mbusMaster_getTcpPort(UInt32 mbusHdl);

        // Open the serial port using the port name and settings.
        [DllImport(DLLNAME, CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Auto)]
        public static extern int mbusMaster_openSerialProtocol(UInt32 mbusHdl, string portName, int baudRate, int dataBits, int stopBits, int parity);

        // Open protocol using existing socket.
        [DllImport(DLLNAME)]
        public static extern int mbusMaster_openUseExistingConnection(UInt32 mbusHdl, IntPtr cnxnHandle);

        // Used for RS485 connection.  rtsDelay adds a delay between sending a message and deactivating DTR/RTS.
        [DllImport(DLLNAME)]
        public static extern int mbusMaster_enableRs485Mode(UInt32 mbusHdl, int rtsDelay);
    }
}
