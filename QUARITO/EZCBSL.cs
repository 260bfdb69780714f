/*
 * Declares platform-invoke bindings to the native EZCBSL.dll. A caller first registers a progress
 * callback, then calls EZCBSL_Update with a port name, baud rate and hex file name. The call's
 * uint result is compared against ErrorCodes.
 */
using System.Runtime.InteropServices;

namespace QUARITO
{
    /// <summary>
    /// Provides the support for C#.
    /// </summary>
    public class EZCBSL
    {
        /// <summary>
        /// Loaded by name at the first call to either import, so the DLL must be found on the
        /// normal search path at that point.
        /// </summary>
        const string DLLNAME = "EZCBSL.dll";

        // Error Code
        public enum ErrorCodes : uint
        {
            /// <summary>
            /// NO_ERROR is the only zero result; every named failure code sits between 0xF0 and
            /// 0xFF.
            /// </summary>
            NO_ERROR            = 0x0000,
            ERROR_BLOCK_TYPE    = 0x00FF,
            ERROR_MODE          = 0x00FE,
            ERROR_CHECKSUM      = 0x00FD,
            ERROR_ADDRESS       = 0x00FC,
            ERROR_ERASE         = 0x00FB,
            ERROR_PROGRAM       = 0x00FA,
            ERROR_VERIFICATION  = 0x00F9,
            ERROR_PROTECTION    = 0x00F8,
            ERROR_BOOTCODE      = 0x00F7,
            ERROR_HEXDOWNLOAD   = 0x00F6,
            ERROR_UNKNOWN       = 0x00F0,
            ERROR_COMINIT       = 0x00F3,
            ERROR_INIT          = 0x00F2, //Low-level RS232 protocol
            ERROR_HEXFILE       = 0x00F1, //Hex file exceeds the capacity or containing invalid data
        };

        /// <summary>
        /// Marshalled as a StdCall function pointer. The managed delegate must be kept referenced
        /// for as long as native code may call it, or the garbage collector can collect it.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void ProgressCallback(int val);

        [DllImport(DLLNAME)]
        public static extern void EZCBSL_SetCallback([MarshalAs(UnmanagedType.FunctionPtr)] ProgressCallback cbk);

        /// <summary>
        /// The strings are marshalled with the default ANSI conversion. The result is a raw uint to
        /// be cast to ErrorCodes.
        /// </summary>
        [DllImport(DLLNAME)]
        public static extern uint EZCBSL_Update(string comPort, uint baudRate, string hexFileName);
    }
}
