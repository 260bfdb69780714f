using System;

namespace MyDrive
{
    /// <summary>
    /// A named drive parameter of a given data type; derived classes read and write its value.
    /// </summary>
    public abstract class CS_Object
    {
        public string prpStrName { get; private set; }
        public Type prpTypDataType { get; private set; }

        protected CS_Object(string name, Type dataType)
        {
            prpStrName = name;
            prpTypDataType = dataType;
        }

        public abstract T GetValue<T>() where T : struct;
        public abstract void SetValue(object value);
        public abstract string ifunGetSdoString();
    }

    /// <summary>
    /// Objects addressed by key: index in bits 16 and up, subindex in bits 8 to 15, data width in
    /// the low byte, as the keys of Cia402Axis.SetObjDictionary. The text after '_' is the name.
    /// </summary>
    public enum KEY_C402_OBJ : uint
    {
        KEY_ClosedLoopInitCurrentGain = 0x2031_0108,
        KEY_ClosedLoopRunCurrentGain = 0x2031_0208,
        KEY_OpenLoopCurrentGain = 0x2041_0008,
    }

    public enum ENU_SCOPE_STATUS
    {
        NO_ERROR,
        NOT_INITIALIZED,
        FAIL_TO_READ_DATA_FROM_MBUS,
        INCORRECT_CHANNEL_NO,
        INCORRECT_RECORD_INDEX,
    }
}
