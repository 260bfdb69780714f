/*
 * Base for bus connections: subclasses open and close a port and keep Connected current.
 */
namespace MyDrive
{
    public abstract class MbusCom
    {
        public abstract bool ConnectEx(string portName, int baudRate);
        public abstract void DisconnectEx();
        public bool Connected { get; protected set; }
    }
}
