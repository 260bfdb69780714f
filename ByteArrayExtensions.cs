/*
 * Reads typed values out of a byte array. The generic As<T> picks a reader by comparing T against
 * nine primitive types, decodes with BitConverter at the given offset, and unboxes the result back
 * to T through the object overload.
 */
using System;
using System.Diagnostics;

namespace MyDrive
{
    public static class ByteArrayExtensions
    {
        /// <summary>
        /// Failures such as a null array or an offset too close to the end are caught and logged,
        /// and default(T) is returned. A struct type outside the nine listed also falls through to
        /// default(T), so a returned 0 or false cannot be told apart from real data. BitConverter
        /// follows the machine's byte order.
        /// </summary>
        public static T As<T>(this byte[] bytes, int offset = 0) where T : struct
        {
            try
            {
                if (typeof(T) == typeof(sbyte)) return unchecked((sbyte)bytes[offset]).As<T>();
                if (typeof(T) == typeof(short)) return System.BitConverter.ToInt16(bytes, offset).As<T>();
                if (typeof(T) == typeof(int)) return System.BitConverter.ToInt32(bytes, offset).As<T>();
                if (typeof(T) == typeof(long)) return System.BitConverter.ToInt64(bytes, offset).As<T>();
                if (typeof(T) == typeof(byte)) return bytes[offset].As<T>();
                if (typeof(T) == typeof(ushort)) return System.BitConverter.ToUInt16(bytes, offset).As<T>();
                if (typeof(T) == typeof(uint)) return System.BitConverter.ToUInt32(bytes, offset).As<T>();
                if (typeof(T) == typeof(ulong)) return System.BitConverter.ToUInt64(bytes, offset).As<T>();
                if (typeof(T) == typeof(bool)) return (bytes[offset] != 0).As<T>();
            }
            catch (Exception ex)
            {
                Debug.WriteLine(typeof(T).Name);
                Debug.WriteLine(ex.StackTrace);
            }
            return default(T);
        }

        /// <summary>
        /// Each branch above boxes a value whose runtime type is exactly T, so this unboxing cast
        /// succeeds. Passing a value of another type throws InvalidCastException.
        /// </summary>
        public static T As<T>(this object o)
        {
            return (T)o;
        }
    }
}
