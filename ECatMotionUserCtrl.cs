/*
 * Shows one drive axis as a WinForms panel and refreshes it from a timer. Each tick reads a single
 * status word together with the position, velocity, following error, current scale, error code and
 * digital inputs from the Cia402Axis. It paints the labels, the status-word view, the servo
 * button, the MIO indicators and the status strip from those readings. statusWordOld, isFault,
 * isSVON and i32PositionActualValueOld carry state from one tick to the next. SetControlsEnabled
 * and the visibility handler zero statusWordOld and keep the axis's prpBolUpdate flag in step with
 * whether the panel is shown and enabled.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;

namespace MyDrive
{
    /// <summary>
    /// Panel for one CiA 402 axis. The constructor with no arguments leaves ecatAxis null, so the
    /// timer and visibility handlers need the (slave, axisNo) constructor.
    /// </summary>
    public class ECatMotionUserCtrl : MotionUserCtrl
    {
        /// <summary>
        /// Disabled and inactive are both gray, so an indicator looks the same whether the panel is
        /// off or its input is low. Only green marks an active input.
        /// </summary>
        readonly System.Drawing.Color MioDisabledBackColor = System.Drawing.Color.Gray;
        readonly System.Drawing.Color MioInactiveBackColor = System.Drawing.Color.Gray;
        readonly System.Drawing.Color MioActiveBackColor = System.Drawing.Color.Green;

        /// <summary>
        /// Zero means no status word has been seen yet. While it stays zero, each tick re-applies
        /// the fault and servo-on button state instead of waiting for a change.
        /// </summary>
        private ushort statusWordOld = 0;
        /// <summary>
        /// These hold the fault and servo state last painted onto btnSVON. The tick compares fresh
        /// status bits against them and repaints the button only on a difference, or on every tick
        /// while statusWordOld is zero.
        /// </summary>
        private bool isSVON = false;
        private bool isFault = false;
        /// <summary>
        /// Actual position from the previous tick. The repeat logic compares it with the current
        /// reading to tell whether the axis has started moving.
        /// </summary>
        private int i32PositionActualValueOld = 0;

        /// <summary>
        /// The constructor sets this from the inherited axis. SetControlsEnabled and the visibility
        /// handler cast it again before they use it.
        /// </summary>
        private Cia402Axis ecatAxis;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lblObj2034h_u8CloseLoopCurrentScaleValue;
        private System.Windows.Forms.Label lblINP;
        private System.Windows.Forms.Label lblIDX;
        private System.Windows.Forms.Label lblMEL;
        private System.Windows.Forms.Label lblPEL;
        private System.Windows.Forms.Label lblEMG;
        private System.Windows.Forms.Label lblORG;
        private System.Windows.Forms.Button btnFaultReset;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label lblObj606c_i32VelocityActualValueDisp;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label lblObj606c_i32VelocityActualValue;
        private System.Windows.Forms.Label lblObj60f4_i32FollowingErrorActualValueDisp;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label lblObj60f4_i32FollowingErrorActualValue;
        private System.Windows.Forms.Label lblObj6062hPosDemandedValueDisp;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lblObj6062h_i32PosDemandedValue;
        private System.Windows.Forms.Label lblObj6064h_i32PositionActualValueDisp;
        private System.Windows.Forms.Label lblObj6064_i32PositionActualValue;
        private System.Windows.Forms.Label lblObj6041h_u16StatusWordValue;
        /// <summary>
        /// Receives the raw status word on every tick through Refresh. The constructor puts it in
        /// profile position mode.
        /// </summary>
        private SvrK112TcAdsTest.StatuswordCtrl statuswordCtrl1;
        /// <summary>
        /// The status strip carries the single line of error text written by SetErrorText.
        /// </summary>
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel1;

        /// <summary>
        /// This constructor builds only the designer layout. It skips the current-ratio row
        /// adjustment and the status-word mode, and it does not attach the fault-reset click
        /// handler.
        /// </summary>
        public ECatMotionUserCtrl()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The constructor of ECatMotionUserCtrl.
        /// </summary>
        /// <param name="slave">EtherCAT slave object</param>
        /// <param name="axisNo">axis NO</param>
        public ECatMotionUserCtrl(ECatSlave slave, byte axisNo)
            : base(slave, axisNo)
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            // Every later use of ecatAxis assumes the base axis is a Cia402Axis. Any other type
            // makes it null here.
            ecatAxis = axis as Cia402Axis;
            // With the current-ratio row hidden, the left-column controls move up one row to close
            // the gap.
            if (!ecatAxis.CurrentRatioEnabled)
            {
                // The caption, value and percent unit of the current ratio row are hidden here.
                // All three sit left of X 380, so the loop below still moves them up, which has no
                // visible effect.
                label7.Visible = lblObj2034h_u8CloseLoopCurrentScaleValue.Visible = label20.Visible = false;
                // panel1.Controls also holds the inherited move controls. The whole left column
                // therefore shifts; for example, btnMoveCCW goes from Y 334 to Y 303 and
                // cmbMoveMode from Y 297 to Y 266.
                foreach (Control ctrl in panel1.Controls)
                {
                    Point p = ctrl.Location;
                    // The status word, MIO and servo buttons all sit at X 384 or more, so they
                    // keep their place.
                    if (p.X > 380)
                        continue;
                    // 31 is the 29-pixel row height plus spacing. The hidden row sits at Y 10, so
                    // the next row at Y 41 moves to Y 10.
                    p.Y -= 31;
                    // Point is a struct, so p is a copy. The control only moves when the changed
                    // copy is assigned back here.
                    ctrl.Location = p;
                }
            }
            // The status-word display is given its mode once, here, and nothing else in this
            // control changes it.
            statuswordCtrl1.SetMode((sbyte)Cia402Axis.C402_OP_MODES.MODE_PP);

            statusWordOld = 0;
            // Only this constructor wires the click, so the fault-reset button does nothing on a
            // control built with the parameterless constructor.
            btnFaultReset.Click += btnFaultReset_Click;
        }

        /// <summary>
        /// Show MotionUserCtrl and its axis NO.
        /// </summary>
        /// <returns>the name and axis NO of MotionUserCtrl control</returns>
        public override string ToString()
        {
            // For example, a control named "ECatMotionUserCtrl" on axis 1 returns
            // "ECatMotionUserCtrl(1)".
            return string.Format("{0}({1})", this.Name, axis.AxisNo);
        }

        /// <summary>
        /// Set the MotionUserCtrl is enabled or not
        /// </summary>
        /// <param name="isOP">the MotionUserCtrl is visible or not</param>
        /// <remarks>The function is called when the slave is in the Operational state.
        /// This function enabled/disables timer and the controls in the panel of the MotionUserCtrl.</remarks>
        public override void SetControlsEnabled(bool isOP)
        {
            //  Enabled panel if slave is in the operational state
            // Disabling the timer here also stops polling after a read error, because the tick
            // handler calls this with false.
            timer1.Enabled = panel1.Enabled = isOP;

            //  Disable controls if slave is not in the operational state; with no status word
            //  recorded, the first tick after enabling paints the servo and fault state again.
            if (!isOP)
            {
                // All six indicators go gray together. After re-enabling, the next tick repaints
                // each one from the digital inputs.
                lblMEL.BackColor = lblPEL.BackColor = lblORG.BackColor = lblEMG.BackColor = lblIDX.BackColor = lblINP.BackColor = MioDisabledBackColor;
                // The button is painted as off here, but isSVON keeps its value. Because
                // statusWordOld is zeroed below, the next tick re-applies the real servo state to
                // the button.
                btnSVON.BackColor = ServoOffColor;
                btnSVON.Text = "ON";
                statusWordOld = 0;
            }
            ecatAxis = axis as Cia402Axis;
            // prpBolUpdate is written only when it changes. It is true only while the panel is
            // enabled and this control is visible.
            if (ecatAxis.prpBolUpdate && (panel1.Enabled && this.Visible))
                return;

            // For example, if the panel is enabled while the control is hidden, false is written
            // here; once the control is shown, the visibility handler writes true.
            ecatAxis.prpBolUpdate = panel1.Enabled && this.Visible;
        }
        /// <summary>
        /// Callback function to update process data.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        protected override void timer1_Tick(object sender, EventArgs e)
        {
            // Skip the whole read while hidden, disabled or without a bus connection, so the
            // labels keep their last values.
            if (!this.Enabled || !this.Visible || !axis.MbusConnected)
                return;

            ushort statusWord = 0;
            int i32PositionActualValue = 0;
            try
            {
                // The status word is read once per tick, and every status-based decision below
                // uses this one snapshot.
                statusWord = ecatAxis.prp6041h_u16StatusWord;
                lblObj6041h_u16StatusWordValue.Text = string.Format("Statusword: 0x{0:X4}", statusWord);

                // Any of these property reads can throw an ApplicationException, which is caught
                // below. A throw partway through leaves the earlier labels updated and the later
                // ones showing old values.
                lblObj6062h_i32PosDemandedValue.Text = ecatAxis.prp6062h_i32PositionDemandedValue.ToString();

                //  Get Position Actual Value
                i32PositionActualValue = ecatAxis.prp6064h_i32PositionActualValue;
                lblObj6064_i32PositionActualValue.Text = i32PositionActualValue.ToString();

                //  Velocity Actual Value
                lblObj606c_i32VelocityActualValue.Text = ecatAxis.prp606Ch_i32VelocityActualValue.ToString();

                //  Following Error Actual Value
                lblObj60f4_i32FollowingErrorActualValue.Text = ecatAxis.prp60F4h_i32FollowingErrorActualValue.ToString();

                // Closed loop takes precedence: 2034h is written even when the current-ratio row
                // is hidden. When neither branch applies, the label is left unchanged.
                if (ecatAxis.IsClosedLoop)
                {
                    // The raw byte spans 0 to 255 and is shown as 0 to 100 percent. A raw 128
                    // shows 50.20 and 255 shows 100.00.
                    var val = ecatAxis.prp2034h_u8ClosedLoopCurrentScale * 100d / 255d;
                    lblObj2034h_u8CloseLoopCurrentScaleValue.Text = val.ToString("0.00");
                }
                else if (ecatAxis.CurrentRatioEnabled)
                {
                    // Open loop uses the same 0 to 255 scaling on 2044h. For example, a raw 51
                    // shows 20.00.
                    var val = ecatAxis.prp2044h_u8OpenLoopCurrentScale * 100d / 255d;
                    lblObj2034h_u8CloseLoopCurrentScaleValue.Text = val.ToString("0.00");
                }
                // Refreshed on every tick with the raw word, whether or not it changed since the
                // last tick.
                statuswordCtrl1.Refresh(statusWord);

                //  Servo On button to active mode
                bool bolFaultOccur = (statusWord & 0x0008) > 0;
                // Act only when the fault bit changes, or on every tick while no status word has
                // been recorded. The servo-on button stays disabled while the fault bit is set.
                if (!(statusWordOld == 0) && bolFaultOccur == isFault)
                {
                }
                else
                {
                    isFault = bolFaultOccur;
                    // The button becomes enabled again on the first tick where bit 3 reads clear.
                    btnSVON.Enabled = !isFault;
                }

                // Servo on requires all three bits of mask 0x27 to be set. For example, 0x0237
                // counts as on and 0x0233 does not.
                bool isSVONNow = (statusWord & 0x27) == 0x27;
                if (!(statusWordOld == 0) && isSVONNow == isSVON)
                {
                }
                else
                {
                    // After this, isSVON matches the bits just read, so the next tick sees no
                    // change unless the drive state moves.
                    isSVON = isSVONNow;
                    btnSVON.BackColor = isSVON ? ServoOnColor : ServoOffColor;
                    // The button text is the reverse of the state: it reads "OFF" while servo is
                    // on and "ON" while servo is off.
                    btnSVON.Text = isSVON ? "OFF" : "ON";
                    // EnableOperation runs only on a change of the servo-on state, not on every
                    // tick.
                    EnableOperation(isSVON);
                }

                // The error code is read on every tick and turned into status-strip text. For
                // example, 0xFF41 becomes "Error 0xFF41: Following error."
                ushort errorCode = ecatAxis.prp603fh_u16ErrorCode;
                // The error text is rewritten on every tick. A zero code clears it.
                SetErrorText(errorCode);
                // statusWordOld is updated after both change checks above. Those checks rely on
                // its value from the previous tick.
                if (!(statusWordOld == statusWord))
                {
                    // If the drive reports a word of zero after a non-zero one, statusWordOld
                    // becomes zero again. The following ticks then repaint the fault and servo
                    // state until a non-zero word arrives.
                    statusWordOld = statusWord;
                }

                // MIO status
                uint u32DigitalInputs = ecatAxis.prp60FDh_u32DigitalInputsValue;
                // One input bit maps to each indicator. The low three bits drive MEL, PEL and ORG,
                // and bits 16, 19 and 20 drive EMG, IDX and INP.
                lblMEL.BackColor = ((u32DigitalInputs & 0x00000001) > 0) ? MioActiveBackColor : MioInactiveBackColor;
                // Each indicator tests a single bit, so several can be green at once. For example,
                // 0x00100001 lights MEL and INP.
                lblPEL.BackColor = ((u32DigitalInputs & 0x00000002) > 0) ? MioActiveBackColor : MioInactiveBackColor;
                lblORG.BackColor = ((u32DigitalInputs & 0x00000004) > 0) ? MioActiveBackColor : MioInactiveBackColor;
                lblEMG.BackColor = ((u32DigitalInputs & 0x00010000) > 0) ? MioActiveBackColor : MioInactiveBackColor;
                lblIDX.BackColor = ((u32DigitalInputs & 0x00080000) > 0) ? MioActiveBackColor : MioInactiveBackColor;
                lblINP.BackColor = ((u32DigitalInputs & 0x00100000) > 0) ? MioActiveBackColor : MioInactiveBackColor;

                // The flag for waiting on a move can only be cleared here, never set. It drops
                // once the actual position differs from the previous tick, which shows the axis
                // has moved.
                isWaitingMove &= (i32PositionActualValueOld == i32PositionActualValue);

                //  check the automatic backward forward motion mode is activate or not
                if (((statusWord & 0x0400) > 0) && !isWaitingMove)  //  bit10: target reached
                {
                    // Start the repeat timer only if it is not already running, so a bit that
                    // stays set across ticks does not restart it.
                    if (!timerRepeat.Enabled && axis.RepeatEnabled) timerRepeat.Start();
                    // The clockwise and counter-clockwise move buttons are locked while repeat
                    // mode is on.
                    btnMoveCW.Enabled = btnMoveCCW.Enabled=  !axis.RepeatEnabled;
                }
                // This is saved only at the end of the try, so the next tick compares against the
                // last position from a read that completed. For example, a previous 1000 and a
                // current 1000 keep the wait flag, while a current 1012 clears it.
                i32PositionActualValueOld = i32PositionActualValue;
            }
            catch (ApplicationException ex)
            {
                // Polling stops before the message box opens, so one failure shows one dialog
                // instead of a new one on every tick.
                SetControlsEnabled(false);
                // Only ApplicationException is caught here. Exceptions of other types leave this
                // handler without stopping the timer.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The handler only requests the reset. Clearing the fault bit, and re-enabling the servo
        /// button with it, is noticed by the next timer tick.
        /// </summary>
        void btnFaultReset_Click(object sender, EventArgs e)
        {
            try
            {
                // Errors from the drive are reported but leave the panel enabled. The next tick
                // shows the resulting status word.
                ecatAxis.FaultReset();
            }
            catch (ApplicationException ex)
            {
                // Unlike a tick failure, a reset failure leaves the timer and the panel running.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void SetErrorText(ushort errorCode)
        {
            // A non-zero code always gets the hex prefix. A code with no case below shows only
            // that prefix.
            string strError = "";
            // {0:X} has no width, unlike the X4 used for the status word. For example, 0x12 shows
            // "Error 0x12" and 0xFF30 shows "Error 0xFF30: Emergency signal is active."
            if (errorCode != 0)
                strError = string.Format("Error 0x{0:X}", errorCode);
            // Zero matches no case, so its text stays empty.
            switch (errorCode)
            {
                //  Axis fail
                case 0xFF00: strError += ": Fail to set the system DC cyclic time."; break; //  0xFF00
                // 0xFF01 and 0xFF02 share a text, as do 0xFF24 and 0xFF2A, so the hex prefix is
                // what tells them apart.
                case 0xFF01: strError += ": Fail to load retain variables."; break; //  0xFF01
                case 0xFF02: strError += ": Fail to load retain variables."; break; //  0xFF02
                case 0xFF10: strError += ": VMove command fail in homing."; break;//  0xFF10
                case 0xFF11: strError += ": Fail to set MET to trigger EMGSTOP."; break;//  0xFF11
                case 0xFF12: strError += ": Fail to clear MET to trigger EMGSTOP."; break;//  0xFF12
                case 0xFF13: strError += ": Fail to set Index to trigger EMGSTOP ."; break;//  0xFF13
                case 0xFF14: strError += ": Fail to set PET to trigger EMGSTOP."; break;//  0xFF14
                case 0xFF15: strError += ": Fail to clear PET to trigger EMGSTOP."; break;//  0xFF15
                case 0xFF16: strError += ": SD_Stop command fail in homing."; break;//  0xFF16
                case 0xFF17: strError += ": ORD switch on time is too short for SD_Stop."; break;//  0xFF17
                case 0xFF18: strError += ": RMove command fail in homing."; break;//  0xFF18
                case 0xFF19: strError += ": Homing position reset fail in homing."; break;//  0xFF19
                case 0xFF1A: strError += ": Homing start in no SVON status."; break;//  0xFF1A
                case 0xFF20: strError += ": Move command fail."; break;//  0xFF20
                case 0xFF21: strError += ": Command is not reached target position."; break;//  0xFF21
                case 0xFF22: strError += ": Wait for master to clear set-new-point(bit4) timeout."; break;//  0xFF22
                case 0xFF23: strError += ": Wait INP signal timeout."; break;//  0xFF23
                case 0xFF24: strError += ": SoftLimit is active."; break;//  0xFF24
                case 0xFF2A: strError += ": SoftLimit is active."; break;//  0xFF2A
                case 0xFF30: strError += ": Emergency signal is active."; break;//  0xFF30
                case 0xFF31: strError += ": Positive Limit Switch is active."; break;//  0xFF31
                case 0xFF32: strError += ": Negative Limit Switch is active."; break;//  0xFF32
                case 0xFF33: strError += ": DDA amount out of the range."; break;//  0xFF33
                case 0xFF34: strError += ": Fail to write DDA PO register."; break;//  0xFF34
                case 0xFF35: strError += ": DDA not in position in one DDA cyclic period."; break;//  0xFF35
                case 0xFF36: strError += ": Fail to clear DDA error."; break;//  0xFF36
                case 0xFF37: strError += ": Step Loss detected."; break;//  0xFF37
                case 0xFF38: strError += ": Driver alarm active."; break;//  0xFF38
                case 0xFF39: strError += ": Driver power off is active when axis is working."; break;//  0xFF39
                case 0xFF3A: strError += ": Driver power on fail."; break;//  0xFF3A
                case 0xFF3B: strError += ": Driver lost control during SVON."; break;//  0xFF3B
                case 0xFF40: strError += ": Incorrect encoder source."; break;//  0xFF40
                case 0xFF41: strError += ": Following error."; break;//  0xFF41
                case 0xFF42: strError += ": Transition action error."; break;//  0xFF42
                case 0xFF43: strError += ": Position deviation is over the tolerance."; break;//  0xFF43
                case 0xFF50: strError += ": Trigger comparators error."; break;//  0xFF50
                case 0xFF51: strError += ": Retain flash memory error."; break;//  0xFF51
                case 0xFF52: strError += ": Mode of operation error.";  break;  //  0xFF52
            }
            // The label is overwritten on every call, so the message disappears on the first tick
            // that reads a zero code.
            toolStripStatusLabel1.Text = strError;
            // The text is always red. For a zero code the text is empty, so the color has no
            // visible effect.
            toolStripStatusLabel1.ForeColor = Color.Red;
        }


        /// <summary>
        /// The same update rule as in SetControlsEnabled, so prpBolUpdate follows both visibility
        /// and the enabled state of the panel.
        /// </summary>
        private void ECatMotionUserCtrl_VisibleChanged(object sender, EventArgs e)
        {
            ecatAxis = axis as Cia402Axis;
            // This handler runs on both hide and show. Hiding writes false, and showing writes
            // true only while panel1 is enabled.
            if (ecatAxis.prpBolUpdate && (panel1.Enabled && this.Visible))
                return;

            ecatAxis.prpBolUpdate = panel1.Enabled && this.Visible;
        }

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // base.Dispose runs whether or not components is set, and always after the container
            // is released.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label4 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lblObj2034h_u8CloseLoopCurrentScaleValue = new System.Windows.Forms.Label();
            this.lblINP = new System.Windows.Forms.Label();
            this.lblIDX = new System.Windows.Forms.Label();
            this.lblMEL = new System.Windows.Forms.Label();
            this.lblPEL = new System.Windows.Forms.Label();
            this.lblEMG = new System.Windows.Forms.Label();
            this.lblORG = new System.Windows.Forms.Label();
            this.btnFaultReset = new System.Windows.Forms.Button();
            this.label12 = new System.Windows.Forms.Label();
            this.lblObj606c_i32VelocityActualValueDisp = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.lblObj606c_i32VelocityActualValue = new System.Windows.Forms.Label();
            this.lblObj60f4_i32FollowingErrorActualValueDisp = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lblObj60f4_i32FollowingErrorActualValue = new System.Windows.Forms.Label();
            this.lblObj6062hPosDemandedValueDisp = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lblObj6062h_i32PosDemandedValue = new System.Windows.Forms.Label();
            this.lblObj6064h_i32PositionActualValueDisp = new System.Windows.Forms.Label();
            this.lblObj6064_i32PositionActualValue = new System.Windows.Forms.Label();
            this.lblObj6041h_u16StatusWordValue = new System.Windows.Forms.Label();
            this.statuswordCtrl1 = new SvrK112TcAdsTest.StatuswordCtrl();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.panel1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnMoveCCW
            // 
            this.btnMoveCCW.Location = new System.Drawing.Point(18, 334);
            // 
            // btnReset
            // 
            this.btnReset.Location = new System.Drawing.Point(261, 334);
            // 
            // cmbMoveMode
            // 
            this.cmbMoveMode.Location = new System.Drawing.Point(18, 297);
            this.cmbMoveMode.Size = new System.Drawing.Size(107, 29);
            // 
            // btnSVON
            // 
            this.btnSVON.Location = new System.Drawing.Point(384, 355);
            // 
            // txtTdec
            // 
            this.txtTdec.Location = new System.Drawing.Point(225, 258);
            // 
            // chkMoveRepeat
            // 
            this.chkMoveRepeat.Location = new System.Drawing.Point(134, 298);
            // 
            // lblTdecUnit
            // 
            this.lblTdecUnit.Location = new System.Drawing.Point(324, 258);
            // 
            // lblTdec
            // 
            this.lblTdec.Location = new System.Drawing.Point(10, 258);
            // 
            // txtMaxVel
            // 
            this.txtMaxVel.Location = new System.Drawing.Point(225, 196);
            // 
            // lblTargetPositionUnit
            // 
            this.lblTargetPositionUnit.Location = new System.Drawing.Point(324, 165);
            // 
            // txtTacc
            // 
            this.txtTacc.Location = new System.Drawing.Point(225, 227);
            // 
            // lblMaxVelUnit
            // 
            this.lblMaxVelUnit.Location = new System.Drawing.Point(324, 196);
            // 
            // lblTargetPosition
            // 
            this.lblTargetPosition.Location = new System.Drawing.Point(10, 165);
            // 
            // lblMaxVel
            // 
            this.lblMaxVel.Location = new System.Drawing.Point(10, 196);
            // 
            // lblTaccUnit
            // 
            this.lblTaccUnit.Location = new System.Drawing.Point(324, 227);
            // 
            // txtTargetPosition
            // 
            this.txtTargetPosition.Location = new System.Drawing.Point(225, 165);
            // 
            // lblTacc
            // 
            this.lblTacc.Location = new System.Drawing.Point(10, 227);
            // 
            // btnStop
            // 
            this.btnStop.Location = new System.Drawing.Point(97, 334);
            // 
            // btnMoveCW
            // 
            this.btnMoveCW.Location = new System.Drawing.Point(176, 334);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.lblINP);
            this.panel1.Controls.Add(this.label20);
            this.panel1.Controls.Add(this.lblIDX);
            this.panel1.Controls.Add(this.lblMEL);
            this.panel1.Controls.Add(this.label7);
            this.panel1.Controls.Add(this.lblPEL);
            this.panel1.Controls.Add(this.lblObj2034h_u8CloseLoopCurrentScaleValue);
            this.panel1.Controls.Add(this.lblEMG);
            this.panel1.Controls.Add(this.lblORG);
            this.panel1.Controls.Add(this.btnFaultReset);
            this.panel1.Controls.Add(this.lblObj6041h_u16StatusWordValue);
            this.panel1.Controls.Add(this.statuswordCtrl1);
            this.panel1.Controls.Add(this.label12);
            this.panel1.Controls.Add(this.lblObj606c_i32VelocityActualValueDisp);
            this.panel1.Controls.Add(this.label10);
            this.panel1.Controls.Add(this.lblObj606c_i32VelocityActualValue);
            this.panel1.Controls.Add(this.lblObj60f4_i32FollowingErrorActualValueDisp);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.lblObj60f4_i32FollowingErrorActualValue);
            this.panel1.Controls.Add(this.lblObj6062hPosDemandedValueDisp);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.lblObj6062h_i32PosDemandedValue);
            this.panel1.Controls.Add(this.lblObj6064_i32PositionActualValue);
            this.panel1.Controls.Add(this.lblObj6064h_i32PositionActualValueDisp);
            this.panel1.Size = new System.Drawing.Size(635, 398);
            this.panel1.Controls.SetChildIndex(this.lblObj6064h_i32PositionActualValueDisp, 0);
            this.panel1.Controls.SetChildIndex(this.lblObj6064_i32PositionActualValue, 0);
            this.panel1.Controls.SetChildIndex(this.lblObj6062h_i32PosDemandedValue, 0);
            this.panel1.Controls.SetChildIndex(this.label5, 0);
            this.panel1.Controls.SetChildIndex(this.lblObj6062hPosDemandedValueDisp, 0);
            this.panel1.Controls.SetChildIndex(this.lblObj60f4_i32FollowingErrorActualValue, 0);
            this.panel1.Controls.SetChildIndex(this.label6, 0);
            this.panel1.Controls.SetChildIndex(this.lblObj60f4_i32FollowingErrorActualValueDisp, 0);
            this.panel1.Controls.SetChildIndex(this.lblObj606c_i32VelocityActualValue, 0);
            this.panel1.Controls.SetChildIndex(this.label10, 0);
            this.panel1.Controls.SetChildIndex(this.lblObj606c_i32VelocityActualValueDisp, 0);
            this.panel1.Controls.SetChildIndex(this.label12, 0);
            this.panel1.Controls.SetChildIndex(this.statuswordCtrl1, 0);
            this.panel1.Controls.SetChildIndex(this.lblObj6041h_u16StatusWordValue, 0);
            this.panel1.Controls.SetChildIndex(this.btnFaultReset, 0);
            this.panel1.Controls.SetChildIndex(this.lblORG, 0);
            this.panel1.Controls.SetChildIndex(this.lblEMG, 0);
            this.panel1.Controls.SetChildIndex(this.lblObj2034h_u8CloseLoopCurrentScaleValue, 0);
            this.panel1.Controls.SetChildIndex(this.lblPEL, 0);
            this.panel1.Controls.SetChildIndex(this.label7, 0);
            this.panel1.Controls.SetChildIndex(this.lblMEL, 0);
            this.panel1.Controls.SetChildIndex(this.lblIDX, 0);
            this.panel1.Controls.SetChildIndex(this.label20, 0);
            this.panel1.Controls.SetChildIndex(this.lblINP, 0);
            this.panel1.Controls.SetChildIndex(this.label4, 0);
            this.panel1.Controls.SetChildIndex(this.lblTargetPositionUnit, 0);
            this.panel1.Controls.SetChildIndex(this.txtTacc, 0);
            this.panel1.Controls.SetChildIndex(this.txtMaxVel, 0);
            this.panel1.Controls.SetChildIndex(this.lblMaxVelUnit, 0);
            this.panel1.Controls.SetChildIndex(this.lblTdec, 0);
            this.panel1.Controls.SetChildIndex(this.lblMaxVel, 0);
            this.panel1.Controls.SetChildIndex(this.lblTdecUnit, 0);
            this.panel1.Controls.SetChildIndex(this.lblTaccUnit, 0);
            this.panel1.Controls.SetChildIndex(this.chkMoveRepeat, 0);
            this.panel1.Controls.SetChildIndex(this.txtTargetPosition, 0);
            this.panel1.Controls.SetChildIndex(this.txtTdec, 0);
            this.panel1.Controls.SetChildIndex(this.lblTacc, 0);
            this.panel1.Controls.SetChildIndex(this.btnSVON, 0);
            this.panel1.Controls.SetChildIndex(this.btnStop, 0);
            this.panel1.Controls.SetChildIndex(this.cmbMoveMode, 0);
            this.panel1.Controls.SetChildIndex(this.btnMoveCW, 0);
            this.panel1.Controls.SetChildIndex(this.btnReset, 0);
            this.panel1.Controls.SetChildIndex(this.lblTargetPosition, 0);
            this.panel1.Controls.SetChildIndex(this.btnMoveCCW, 0);
            // 
            // label4
            // 
            this.label4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label4.Location = new System.Drawing.Point(580, 10);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(45, 29);
            this.label4.TabIndex = 120;
            this.label4.Text = "MIO";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label20
            // 
            this.label20.Location = new System.Drawing.Point(324, 10);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(56, 29);
            this.label20.TabIndex = 133;
            this.label20.Text = "%";
            this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label7.Location = new System.Drawing.Point(10, 10);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(212, 29);
            this.label7.TabIndex = 132;
            this.label7.Text = "Current Ratio";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblObj2034h_u8CloseLoopCurrentScaleValue
            // 
            this.lblObj2034h_u8CloseLoopCurrentScaleValue.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblObj2034h_u8CloseLoopCurrentScaleValue.Location = new System.Drawing.Point(225, 10);
            this.lblObj2034h_u8CloseLoopCurrentScaleValue.Name = "lblObj2034h_u8CloseLoopCurrentScaleValue";
            this.lblObj2034h_u8CloseLoopCurrentScaleValue.Size = new System.Drawing.Size(97, 29);
            this.lblObj2034h_u8CloseLoopCurrentScaleValue.TabIndex = 134;
            this.lblObj2034h_u8CloseLoopCurrentScaleValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblINP
            // 
            this.lblINP.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblINP.ForeColor = System.Drawing.Color.White;
            this.lblINP.Location = new System.Drawing.Point(580, 185);
            this.lblINP.Name = "lblINP";
            this.lblINP.Size = new System.Drawing.Size(45, 29);
            this.lblINP.TabIndex = 131;
            this.lblINP.Text = "INP";
            this.lblINP.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblIDX
            // 
            this.lblIDX.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblIDX.ForeColor = System.Drawing.Color.White;
            this.lblIDX.Location = new System.Drawing.Point(580, 156);
            this.lblIDX.Name = "lblIDX";
            this.lblIDX.Size = new System.Drawing.Size(45, 29);
            this.lblIDX.TabIndex = 130;
            this.lblIDX.Text = "IDX";
            this.lblIDX.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblMEL
            // 
            this.lblMEL.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblMEL.ForeColor = System.Drawing.Color.White;
            this.lblMEL.Location = new System.Drawing.Point(580, 40);
            this.lblMEL.Name = "lblMEL";
            this.lblMEL.Size = new System.Drawing.Size(45, 29);
            this.lblMEL.TabIndex = 126;
            this.lblMEL.Text = "MEL";
            this.lblMEL.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblPEL
            // 
            this.lblPEL.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblPEL.ForeColor = System.Drawing.Color.White;
            this.lblPEL.Location = new System.Drawing.Point(580, 69);
            this.lblPEL.Name = "lblPEL";
            this.lblPEL.Size = new System.Drawing.Size(45, 29);
            this.lblPEL.TabIndex = 127;
            this.lblPEL.Text = "PEL";
            this.lblPEL.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblEMG
            // 
            this.lblEMG.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblEMG.ForeColor = System.Drawing.Color.White;
            this.lblEMG.Location = new System.Drawing.Point(580, 127);
            this.lblEMG.Name = "lblEMG";
            this.lblEMG.Size = new System.Drawing.Size(45, 29);
            this.lblEMG.TabIndex = 128;
            this.lblEMG.Text = "EMG";
            this.lblEMG.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblORG
            // 
            this.lblORG.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblORG.ForeColor = System.Drawing.Color.White;
            this.lblORG.Location = new System.Drawing.Point(580, 98);
            this.lblORG.Name = "lblORG";
            this.lblORG.Size = new System.Drawing.Size(45, 29);
            this.lblORG.TabIndex = 129;
            this.lblORG.Text = "ORG";
            this.lblORG.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnFaultReset
            // 
            this.btnFaultReset.Location = new System.Drawing.Point(481, 355);
            this.btnFaultReset.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.btnFaultReset.Name = "btnFaultReset";
            this.btnFaultReset.Size = new System.Drawing.Size(94, 33);
            this.btnFaultReset.TabIndex = 103;
            this.btnFaultReset.Text = "Fault Reset";
            this.btnFaultReset.UseVisualStyleBackColor = true;
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(324, 103);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(56, 29);
            this.label12.TabIndex = 111;
            this.label12.Text = "PPS";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblObj606c_i32VelocityActualValueDisp
            // 
            this.lblObj606c_i32VelocityActualValueDisp.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblObj606c_i32VelocityActualValueDisp.Location = new System.Drawing.Point(10, 103);
            this.lblObj606c_i32VelocityActualValueDisp.Name = "lblObj606c_i32VelocityActualValueDisp";
            this.lblObj606c_i32VelocityActualValueDisp.Size = new System.Drawing.Size(212, 29);
            this.lblObj606c_i32VelocityActualValueDisp.TabIndex = 110;
            this.lblObj606c_i32VelocityActualValueDisp.Text = "606Ch. VelocityActualValue";
            this.lblObj606c_i32VelocityActualValueDisp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(324, 134);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(56, 29);
            this.label10.TabIndex = 114;
            this.label10.Text = "pulses";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblObj606c_i32VelocityActualValue
            // 
            this.lblObj606c_i32VelocityActualValue.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblObj606c_i32VelocityActualValue.Location = new System.Drawing.Point(225, 103);
            this.lblObj606c_i32VelocityActualValue.Name = "lblObj606c_i32VelocityActualValue";
            this.lblObj606c_i32VelocityActualValue.Size = new System.Drawing.Size(97, 29);
            this.lblObj606c_i32VelocityActualValue.TabIndex = 112;
            this.lblObj606c_i32VelocityActualValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblObj60f4_i32FollowingErrorActualValueDisp
            // 
            this.lblObj60f4_i32FollowingErrorActualValueDisp.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblObj60f4_i32FollowingErrorActualValueDisp.Location = new System.Drawing.Point(10, 134);
            this.lblObj60f4_i32FollowingErrorActualValueDisp.Name = "lblObj60f4_i32FollowingErrorActualValueDisp";
            this.lblObj60f4_i32FollowingErrorActualValueDisp.Size = new System.Drawing.Size(212, 29);
            this.lblObj60f4_i32FollowingErrorActualValueDisp.TabIndex = 113;
            this.lblObj60f4_i32FollowingErrorActualValueDisp.Text = "60F4h. FollowingErrorValue";
            this.lblObj60f4_i32FollowingErrorActualValueDisp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(324, 41);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(56, 29);
            this.label6.TabIndex = 107;
            this.label6.Text = "pulses";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblObj60f4_i32FollowingErrorActualValue
            // 
            this.lblObj60f4_i32FollowingErrorActualValue.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblObj60f4_i32FollowingErrorActualValue.Location = new System.Drawing.Point(225, 134);
            this.lblObj60f4_i32FollowingErrorActualValue.Name = "lblObj60f4_i32FollowingErrorActualValue";
            this.lblObj60f4_i32FollowingErrorActualValue.Size = new System.Drawing.Size(97, 29);
            this.lblObj60f4_i32FollowingErrorActualValue.TabIndex = 115;
            this.lblObj60f4_i32FollowingErrorActualValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblObj6062hPosDemandedValueDisp
            // 
            this.lblObj6062hPosDemandedValueDisp.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblObj6062hPosDemandedValueDisp.Location = new System.Drawing.Point(10, 41);
            this.lblObj6062hPosDemandedValueDisp.Name = "lblObj6062hPosDemandedValueDisp";
            this.lblObj6062hPosDemandedValueDisp.Size = new System.Drawing.Size(212, 29);
            this.lblObj6062hPosDemandedValueDisp.TabIndex = 108;
            this.lblObj6062hPosDemandedValueDisp.Text = "6062h. Pos.DemandedValue";
            this.lblObj6062hPosDemandedValueDisp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(324, 72);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(56, 29);
            this.label5.TabIndex = 105;
            this.label5.Text = "pulses";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblObj6062h_i32PosDemandedValue
            // 
            this.lblObj6062h_i32PosDemandedValue.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblObj6062h_i32PosDemandedValue.Location = new System.Drawing.Point(225, 41);
            this.lblObj6062h_i32PosDemandedValue.Name = "lblObj6062h_i32PosDemandedValue";
            this.lblObj6062h_i32PosDemandedValue.Size = new System.Drawing.Size(97, 29);
            this.lblObj6062h_i32PosDemandedValue.TabIndex = 109;
            this.lblObj6062h_i32PosDemandedValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblObj6064h_i32PositionActualValueDisp
            // 
            this.lblObj6064h_i32PositionActualValueDisp.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblObj6064h_i32PositionActualValueDisp.Location = new System.Drawing.Point(10, 72);
            this.lblObj6064h_i32PositionActualValueDisp.Name = "lblObj6064h_i32PositionActualValueDisp";
            this.lblObj6064h_i32PositionActualValueDisp.Size = new System.Drawing.Size(212, 29);
            this.lblObj6064h_i32PositionActualValueDisp.TabIndex = 104;
            this.lblObj6064h_i32PositionActualValueDisp.Text = "6064h. PositionActualValue";
            this.lblObj6064h_i32PositionActualValueDisp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblObj6064_i32PositionActualValue
            // 
            this.lblObj6064_i32PositionActualValue.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblObj6064_i32PositionActualValue.Location = new System.Drawing.Point(225, 72);
            this.lblObj6064_i32PositionActualValue.Name = "lblObj6064_i32PositionActualValue";
            this.lblObj6064_i32PositionActualValue.Size = new System.Drawing.Size(97, 29);
            this.lblObj6064_i32PositionActualValue.TabIndex = 106;
            this.lblObj6064_i32PositionActualValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblObj6041h_u16StatusWordValue
            // 
            this.lblObj6041h_u16StatusWordValue.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblObj6041h_u16StatusWordValue.Location = new System.Drawing.Point(385, 10);
            this.lblObj6041h_u16StatusWordValue.Name = "lblObj6041h_u16StatusWordValue";
            this.lblObj6041h_u16StatusWordValue.Size = new System.Drawing.Size(190, 29);
            this.lblObj6041h_u16StatusWordValue.TabIndex = 102;
            this.lblObj6041h_u16StatusWordValue.Text = "Statusword";
            this.lblObj6041h_u16StatusWordValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // statuswordCtrl1
            // 
            this.statuswordCtrl1.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.statuswordCtrl1.Location = new System.Drawing.Point(385, 40);
            this.statuswordCtrl1.Margin = new System.Windows.Forms.Padding(2);
            this.statuswordCtrl1.Name = "statuswordCtrl1";
            this.statuswordCtrl1.Size = new System.Drawing.Size(190, 310);
            this.statuswordCtrl1.TabIndex = 125;
            // 
            // statusStrip1
            // 
            this.statusStrip1.AutoSize = false;
            this.statusStrip1.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 398);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Padding = new System.Windows.Forms.Padding(1, 0, 16, 0);
            this.statusStrip1.Size = new System.Drawing.Size(635, 27);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 157;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.AutoSize = false;
            this.toolStripStatusLabel1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(618, 22);
            this.toolStripStatusLabel1.Spring = true;
            this.toolStripStatusLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ECatMotionUserCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 21F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(635, 425);
            this.Controls.Add(this.statusStrip1);
            this.Name = "ECatMotionUserCtrl";
            this.VisibleChanged += new System.EventHandler(this.ECatMotionUserCtrl_VisibleChanged);
            this.Controls.SetChildIndex(this.statusStrip1, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
