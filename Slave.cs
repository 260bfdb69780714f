using System.Collections.Generic;

namespace MyDrive
{
    /// <summary>
    /// A drive on the bus: its model name, loop type, axes and the motor frame sizes it supports.
    /// Derived classes fill them in their constructors.
    /// </summary>
    public abstract class Slave
    {
        protected List<Axis> axes = new List<Axis>();
        protected List<int> supportedMotorFrameSize = new List<int>();

        public string DeviceName { get; protected set; }
        public bool IsClosedLoop { get; protected set; }
        public Axis[] Axes { get { return axes.ToArray(); } }
        public int[] SupportedMotorFrameSize { get { return supportedMotorFrameSize.ToArray(); } }
    }

    /// <summary>Drive models of the K series (CiA 402 objects over Modbus custom functions).</summary>
    public enum EcatSlaveType { SVR_K111, SVR_K112, SVR_K221, STP_K111, STP_K112, STP_K221 }

    /// <summary>Drive models of the M series (TMCL commands over Modbus registers).</summary>
    public enum MNetSlaveType { SVR_M111, SVR_M112 }
}
