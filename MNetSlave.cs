/*
 * Describes an MNet drive reached over an MbusCom_M link. Its type sets the closed-loop flag, the
 * axis count and the supported motor frame sizes in the inherited members, and each axis is built
 * on the same link. Firmware queries go straight through that link.
 */
using System;
using System.IO.Ports;

namespace MyDrive
{
    public class MNetSlave : Slave
    {
        MbusCom_M mbusCom;
        MNetSlaveType slaveType;

        public MbusCom_M MbusCom { get { return mbusCom; } }

        public MNetSlave(MNetSlaveType slaveType, MbusCom_M mbusCom)
        {
            byte axisCount = 0;

            this.slaveType = slaveType;
            DeviceName = slaveType.ToString();
            this.mbusCom = mbusCom;

            // An unlisted slaveType leaves axisCount at 0, so the slave has no axes and no
            // supported frame sizes.
            switch (slaveType)
            {
                case MNetSlaveType.SVR_M111:
                    IsClosedLoop = true;
                    axisCount = 1;
                    supportedMotorFrameSize.AddRange(new int[] { 20, 28, 42 });
                    break;
                case MNetSlaveType.SVR_M112:
                    IsClosedLoop = true;
                    axisCount = 1;
                    supportedMotorFrameSize.AddRange(new int[] { 56, 60 });
                    break;
            }
            for (byte k = 0; k < axisCount; k++) axes.Add(new MNetAxis(mbusCom, k));
        }

        public override string ToString()
        {
            // SVR_M111 becomes "SVR-M111"; DeviceName keeps the underscore form.
            return slaveType.ToString().Replace('_', '-');
        }

        public static int GetMbusBaudRate(MNetSlaveType slaveType)
        {
            // Returns 57600 for every type; the argument is not read.
            return 57600;
        }

        public short GetFirmwareVersion(ref uint ver)
        {
            // Returns the link's status code, which the info window treats as success only when it
            // is 0; the version lands in ver.
            return mbusCom.SendTmclCommand(0, 56, 0, 0, ref ver);
        }
    }
}
