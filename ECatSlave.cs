/*
 * Models one drive device on a shared mbusCom link and picks its loop mode, axis count and
 * supported motor frame sizes from its EcatSlaveType. The constructor fills the inherited axes
 * list with Cia402Axis objects that all use the same mbusCom. For closed-loop types it may add a
 * Cia402Scope over those axes. GetMbusBaudRate gives the link speed for each type, and
 * RequestStateChange sends state requests through mbusCom.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Net.NetworkInformation;
using System.IO.Ports;
using System.Windows.Forms;

namespace MyDrive
{
    public class ECatSlave : Slave
    {
        private EcatSlaveType slaveType;
        private MbusCom_K mbusCom = null;
        /// <summary>
        /// Stays null for STP types, and also when the first axis reports a revision number below
        /// the threshold checked in the constructor.
        /// </summary>
        public Cia402Scope mScope { get; private set; } = null;
        #region con/destructor

        public ECatSlave(EcatSlaveType slaveType, MbusCom_K mbusCom) {
            byte axisCount = 0;
            this.slaveType = slaveType;
            this.DeviceName = slaveType.ToString();
            this.mbusCom = mbusCom;

            // SVR types are closed loop and STP types open loop. K221 types get two axes and K112
            // types one. K112 types support frame sizes 56 and 60, and the other types 20, 28 and
            // 42. A type not listed here adds no axes.
            switch (slaveType) {
                case EcatSlaveType.SVR_K111:
                    this.IsClosedLoop = true;
                    axisCount = 1;
                    this.supportedMotorFrameSize.AddRange(new int[] { 20, 28, 42 });
                    break;

                case EcatSlaveType.SVR_K112:
                    this.IsClosedLoop = true;
                    axisCount = 1;
                    this.supportedMotorFrameSize.AddRange(new int[] { 56, 60 });
                    break;

                case EcatSlaveType.SVR_K221:
                    this.IsClosedLoop = true;
                    axisCount = 2;
                    this.supportedMotorFrameSize.AddRange(new int[] { 20, 28, 42 });
                    break;

                case EcatSlaveType.STP_K111:
                    this.IsClosedLoop = false;
                    axisCount = 1;
                    this.supportedMotorFrameSize.AddRange(new int[] { 20, 28, 42 });
                    break;

                case EcatSlaveType.STP_K112:
                    this.IsClosedLoop = false;
                    axisCount = 1;
                    this.supportedMotorFrameSize.AddRange(new int[] { 56, 60 });
                    break;

                case EcatSlaveType.STP_K221:
                    this.IsClosedLoop = false;
                    axisCount = 2;
                    this.supportedMotorFrameSize.AddRange(new int[] { 20, 28, 42 });
                    break;
            }

            // Axis indexes run from 0 to axisCount-1, so a K221 type gets axes 0 and 1, both on
            // the same mbusCom.
            for (byte i = 0; i < axisCount; ++i) {
                this.axes.Add(new Cia402Axis(mbusCom, i, this.IsClosedLoop));
            }

            if (this.IsClosedLoop) {
                Cia402Axis[] ax = new Cia402Axis[axes.Count];
                for (int i = 0; i < axes.Count; ++i) {
                    ax[i] = (axes[i] as Cia402Axis);
                }

                // Only the first axis's revision is checked, yet the scope covers every axis. Each
                // closed-loop case adds at least one axis, so ax[0] exists.
                if (ax[0].prp1018h03_u32RevisionNumber >= 808460305u) {
                    this.mScope = new Cia402Scope(mbusCom, ax);
                }
            }
        }
        #endregion con/destructor

        public override string ToString() {
            // For example, SVR_K221 becomes "SVR-K221".
            return slaveType.ToString().Replace('_','-');
        }

        public static int GetMbusBaudRate(EcatSlaveType slaveType) {
            switch (slaveType) {
                case EcatSlaveType.SVR_K111:
                case EcatSlaveType.SVR_K112:
                case EcatSlaveType.STP_K111:
                case EcatSlaveType.STP_K112:
                    return 57600;

                case EcatSlaveType.SVR_K221:
                case EcatSlaveType.STP_K221:
                    return 28800;

                // A result of 0 marks a type with no known rate.
                default:
                    return 0;
            }
        }

        /// <summary>
        /// A value other than the four named states sends nothing.
        /// </summary>
        public void RequestStateChange(ESM state) {
            switch (state) {
                case ESM.INIT:
                    mbusCom.funTransferMscState(MbusCom_K.ENU_MODBUS_MSC_CTL.TO_INIT);
                    break;

                case ESM.PREOP:
                    mbusCom.funTransferMscState(MbusCom_K.ENU_MODBUS_MSC_CTL.TO_PREOP);
                    break;

                case ESM.SAFEOP:
                    mbusCom.funTransferMscState(MbusCom_K.ENU_MODBUS_MSC_CTL.TO_SAFEOP);
                    break;

                case ESM.OP:
                    mbusCom.funTransferMscState(MbusCom_K.ENU_MODBUS_MSC_CTL.TO_OP);
                    break;
            }
        }



        /// <summary>
        /// The values are distinct powers of two: 1, 2, 4 and 8.
        /// </summary>
        public enum ESM {
            INIT = 1,
            PREOP = 2,
            SAFEOP = 4,
            OP = 8
        }
    }
}
