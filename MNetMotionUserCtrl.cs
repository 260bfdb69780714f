/*
 * Polls one axis on each tick of the inherited timer and shows its state on a motion panel: the
 * current ratio, the command and encoder positions, the RDY, ALM and INP lamps, and alarm text in
 * a status strip. The servo button, the operation controls and the jog buttons follow the RDY bit.
 * A repeat move starts once the position stops changing between ticks. Three fields carry state
 * from one tick to the next: the cached servo state, the last alarm state and the previous
 * position. SetControlsEnabled(false) clears the cached servo state, so the button is repainted
 * after the panel is enabled again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace MyDrive
{
    public class MNetMotionUserCtrl : MotionUserCtrl
    {
        #region Components
        private Label label20;
        private Label label7;
        private Label lblCurrentScale;
        private Label label6;
        private Label label1;
        private Label label5;
        private Label lblActualPosition;
        private Label label2;
        private Label lblEncoderPosition;
        private Label lblRDY;
        private Label lblALM;
        private Label lblINP;
        /// <summary>
        /// The disabled and inactive colors are both gray, so a disabled panel looks the same as
        /// lamps whose bits are off.
        /// </summary>
        private readonly Color MioDisabledBackColor = Color.Gray;
        private readonly Color MioInactiveBackColor = Color.Gray;
        private readonly Color MioActiveBackColor = Color.Green;
        private readonly Color AlmActiveBackColor = Color.Red;
        private Button btnRALM;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private IContainer components = null;
        #endregion

        #region Private members
        /// <summary>
        /// Null means the servo button has not been painted for the current RDY state yet. The
        /// first tick therefore always takes the servo branch, whatever RDY reads.
        /// </summary>
        private bool? isSVON = null;
        /// <summary>
        /// Starts false, so no status text is written until an alarm is first seen.
        /// </summary>
        private bool isAlarm = false;
        /// <summary>
        /// Starts at 0, so a first tick that reads position 0 already counts as a still axis.
        /// </summary>
        private int actualPosOld = 0;
        #endregion

        #region Construncts and Destructs
        public MNetMotionUserCtrl() 
        {
            InitializeComponent();            
        }

        public MNetMotionUserCtrl(MNetSlave slave, byte axisNo)
            : base(slave, axisNo)                  // Can not set after InitializeComponent
        {
            InitializeComponent();            
        }
        #endregion

        // Turns the controls off or on depending
        // on the Boolean value passed it.
        // Disable 可以傳入 false 讓整個 Panel 元件都不能操作
        // 也能直接在 Design 模式中，直接設定 Panel Enabled = false，進行操作
        public override void SetControlsEnabled(bool isOP)
        {
            // Besides switching off panel1 and timer1, a false value paints the RDY, ALM and INP
            // lamps gray and shows the servo button as off; the cached servo state is cleared so
            // that the first tick after enabling paints the button again.
            timer1.Enabled = panel1.Enabled = isOP;
            if (!isOP)
            {
                lblRDY.BackColor = lblALM.BackColor = lblINP.BackColor = MioDisabledBackColor;
                btnSVON.BackColor = ServoOffColor;
                btnSVON.Text = "ON";
                isSVON = null;
            }
        }

        protected override void timer1_Tick(object sender, EventArgs e)
        {
            // When any of these checks fails, the tick does nothing and the labels keep their last
            // values.
            if (Enabled && Visible && axis.MbusConnected)
            {
                try
                {
                    MNetAxis myAxis = axis as MNetAxis;
                    // ActualScale is a 0..255 fraction of full current shown as a percentage with
                    // two decimals; 255 reads 100.00 and 128 reads 50.20.
                    double ratio = myAxis.ActualScale * 100 / 255d;
                    lblCurrentScale.Text = ratio.ToString("0.00");

                    // The position is read once, so the display and the still check below use the
                    // same sample.
                    int ap = myAxis.ActualPosition;
                    lblActualPosition.Text = ap.ToString();
                    lblEncoderPosition.Text = myAxis.EncoderPosition.ToString();

                    // The I/O status is read once per tick, so all three lamps and the servo logic
                    // come from one snapshot.
                    MNetAxis.IoStatus stat = myAxis.GetIoStatus();
                    bool rdy = stat.HasFlag(MNetAxis.IoStatus.RDY);
                    bool alm = stat.HasFlag(MNetAxis.IoStatus.ALM);
                    lblRDY.BackColor = rdy ? MioActiveBackColor : MioInactiveBackColor;
                    lblALM.BackColor = alm ? AlmActiveBackColor : MioInactiveBackColor;
                    lblINP.BackColor = stat.HasFlag(MNetAxis.IoStatus.INP) ? MioActiveBackColor : MioInactiveBackColor;

                    // SVON
                    if (!isSVON.HasValue || rdy != isSVON.Value)
                    {
                        // The servo branch runs only when RDY changes, so EnableOperation and the
                        // button repaint are not repeated on every tick.
                        isSVON = rdy;
                        btnSVON.BackColor = rdy ? ServoOnColor : ServoOffColor;
                        btnSVON.Text = rdy ? "OFF" : "ON";
                        // Passes the RDY state to the base class, which enables or disables the
                        // operation controls.
                        EnableOperation(rdy);
                        // Jog and stop buttons stay enabled only while RDY is on and the axis is
                        // in ramp mode.
                        var jogEnabled = rdy && myAxis.RampMode;
                        btnMoveCW.Enabled = jogEnabled;
                        btnMoveCCW.Enabled = jogEnabled;
                        btnStop.Enabled = jogEnabled;

                    }
                    // Watch for an Alarm state
                    if (alm != isAlarm)
                    {
                        // The alarm text is handled once per change of the ALM bit, not once per
                        // tick.
                        isAlarm = alm;
                        // When the alarm clears the empty string wipes the old message; the red
                        // fore color is set on both paths.
                        string err = "";
                        if (alm)
                        {
                            var code = myAxis.GetAlarmCode();
                            // X2 pads the code to at least two hex digits; for example, code 5
                            // gives "Error 0x05: " followed by its description.
                            err = "Error 0x" + ((uint)code).ToString("X2") + ": " + code.GetDescriptionText();
                        }
                        toolStripStatusLabel1.Text = err;
                        toolStripStatusLabel1.ForeColor = Color.Red;
                    }
                    // Watch for Reached target (repeat move)
                    if (actualPosOld == ap)
                    {
                        // Starting the repeat timer only while it is stopped keeps a second Start
                        // from being issued on every still tick.
                        if (!timerRepeat.Enabled && axis.RepeatEnabled) timerRepeat.Start();
                        // The jog buttons stay locked while repeat mode is on, and otherwise
                        // follow the stop button's RDY and ramp-mode rule.
                        btnMoveCW.Enabled = btnMoveCCW.Enabled = btnStop.Enabled && !axis.RepeatEnabled;
                    }
                    // Stored after the comparison so the next tick compares against this tick's
                    // position.
                    actualPosOld = ap;
                }
                catch (ApplicationException ex)
                {
                    // Turning the panel off also stops timer1, so the error box is shown once
                    // instead of on every tick.
                    SetControlsEnabled(false);
                    // Only ApplicationException is caught here; any other exception leaves the
                    // panel and the timer running.
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Only sends the reset. The ALM lamp and the status text change on a later tick, once the
        /// ALM bit reads clear.
        /// </summary>
        private void btnRALM_Click(object sender, EventArgs e)
        {
            MNetAxis myAxis = axis as MNetAxis;
            myAxis.ResetAlarm();
        }

        protected override void Dispose(bool disposing)
        {
            // The components container is disposed first, then the base class releases its own
            // parts.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Moves the inherited controls and adds the new labels and the RALM button to panel1. Each
        /// SetChildIndex(…, 0) brings a control to the front, so the last one called ends up on
        /// top. The status strip sits at y 343, just below the 343-high panel, and the client
        /// height of 370 is the panel plus the 27-pixel strip.
        /// </summary>
        private void InitializeComponent()
        {
            this.label20 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lblCurrentScale = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lblActualPosition = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblEncoderPosition = new System.Windows.Forms.Label();
            this.lblRDY = new System.Windows.Forms.Label();
            this.lblALM = new System.Windows.Forms.Label();
            this.lblINP = new System.Windows.Forms.Label();
            this.btnRALM = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.panel1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnMoveCCW
            // 
            this.btnMoveCCW.Location = new System.Drawing.Point(18, 276);
            // 
            // btnReset
            // 
            this.btnReset.Location = new System.Drawing.Point(261, 276);
            // 
            // cmbMoveMode
            // 
            this.cmbMoveMode.Location = new System.Drawing.Point(18, 239);
            this.cmbMoveMode.Size = new System.Drawing.Size(107, 29);
            // 
            // btnSVON
            // 
            this.btnSVON.Location = new System.Drawing.Point(225, 236);
            // 
            // txtTdec
            // 
            this.txtTdec.Location = new System.Drawing.Point(225, 196);
            // 
            // chkMoveRepeat
            // 
            this.chkMoveRepeat.Location = new System.Drawing.Point(134, 240);
            // 
            // lblTdecUnit
            // 
            this.lblTdecUnit.Location = new System.Drawing.Point(324, 196);
            // 
            // lblTdec
            // 
            this.lblTdec.Location = new System.Drawing.Point(10, 196);
            // 
            // txtMaxVel
            // 
            this.txtMaxVel.Location = new System.Drawing.Point(225, 134);
            // 
            // lblTargetPositionUnit
            // 
            this.lblTargetPositionUnit.Location = new System.Drawing.Point(324, 103);
            // 
            // txtTacc
            // 
            this.txtTacc.Location = new System.Drawing.Point(225, 165);
            // 
            // lblMaxVelUnit
            // 
            this.lblMaxVelUnit.Location = new System.Drawing.Point(324, 134);
            // 
            // lblTargetPosition
            // 
            this.lblTargetPosition.Location = new System.Drawing.Point(10, 103);
            // 
            // lblMaxVel
            // 
            this.lblMaxVel.Location = new System.Drawing.Point(10, 134);
            // 
            // lblTaccUnit
            // 
            this.lblTaccUnit.Location = new System.Drawing.Point(324, 165);
            // 
            // txtTargetPosition
            // 
            this.txtTargetPosition.Location = new System.Drawing.Point(225, 103);
            // 
            // lblTacc
            // 
            this.lblTacc.Location = new System.Drawing.Point(10, 165);
            // 
            // btnStop
            // 
            this.btnStop.Location = new System.Drawing.Point(97, 276);
            // 
            // btnMoveCW
            // 
            this.btnMoveCW.Location = new System.Drawing.Point(176, 276);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnRALM);
            this.panel1.Controls.Add(this.lblINP);
            this.panel1.Controls.Add(this.lblALM);
            this.panel1.Controls.Add(this.lblRDY);
            this.panel1.Controls.Add(this.label20);
            this.panel1.Controls.Add(this.label7);
            this.panel1.Controls.Add(this.lblCurrentScale);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.lblActualPosition);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.lblEncoderPosition);
            this.panel1.Size = new System.Drawing.Size(470, 343);
            this.panel1.Controls.SetChildIndex(this.lblTargetPositionUnit, 0);
            this.panel1.Controls.SetChildIndex(this.txtTacc, 0);
            this.panel1.Controls.SetChildIndex(this.txtMaxVel, 0);
            this.panel1.Controls.SetChildIndex(this.lblMaxVelUnit, 0);
            this.panel1.Controls.SetChildIndex(this.lblTdec, 0);
            this.panel1.Controls.SetChildIndex(this.lblMaxVel, 0);
            this.panel1.Controls.SetChildIndex(this.lblTdecUnit, 0);
            this.panel1.Controls.SetChildIndex(this.lblTaccUnit, 0);
            this.panel1.Controls.SetChildIndex(this.chkMoveRepeat, 0);
            this.panel1.Controls.SetChildIndex(this.lblEncoderPosition, 0);
            this.panel1.Controls.SetChildIndex(this.txtTargetPosition, 0);
            this.panel1.Controls.SetChildIndex(this.label2, 0);
            this.panel1.Controls.SetChildIndex(this.txtTdec, 0);
            this.panel1.Controls.SetChildIndex(this.lblActualPosition, 0);
            this.panel1.Controls.SetChildIndex(this.lblTacc, 0);
            this.panel1.Controls.SetChildIndex(this.label5, 0);
            this.panel1.Controls.SetChildIndex(this.btnSVON, 0);
            this.panel1.Controls.SetChildIndex(this.label1, 0);
            this.panel1.Controls.SetChildIndex(this.btnStop, 0);
            this.panel1.Controls.SetChildIndex(this.label6, 0);
            this.panel1.Controls.SetChildIndex(this.cmbMoveMode, 0);
            this.panel1.Controls.SetChildIndex(this.lblCurrentScale, 0);
            this.panel1.Controls.SetChildIndex(this.label7, 0);
            this.panel1.Controls.SetChildIndex(this.btnMoveCW, 0);
            this.panel1.Controls.SetChildIndex(this.label20, 0);
            this.panel1.Controls.SetChildIndex(this.btnReset, 0);
            this.panel1.Controls.SetChildIndex(this.lblRDY, 0);
            this.panel1.Controls.SetChildIndex(this.lblTargetPosition, 0);
            this.panel1.Controls.SetChildIndex(this.lblALM, 0);
            this.panel1.Controls.SetChildIndex(this.btnMoveCCW, 0);
            this.panel1.Controls.SetChildIndex(this.lblINP, 0);
            this.panel1.Controls.SetChildIndex(this.btnRALM, 0);
            // 
            // label20
            // 
            this.label20.Location = new System.Drawing.Point(324, 10);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(56, 29);
            this.label20.TabIndex = 167;
            this.label20.Text = "%";
            this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label7.Location = new System.Drawing.Point(10, 10);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(212, 29);
            this.label7.TabIndex = 166;
            this.label7.Text = "Current Ratio";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCurrentScale
            // 
            this.lblCurrentScale.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblCurrentScale.Location = new System.Drawing.Point(225, 10);
            this.lblCurrentScale.Name = "lblCurrentScale";
            this.lblCurrentScale.Size = new System.Drawing.Size(97, 29);
            this.lblCurrentScale.TabIndex = 168;
            this.lblCurrentScale.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(324, 41);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(56, 29);
            this.label6.TabIndex = 149;
            this.label6.Text = "pulses";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label1.Location = new System.Drawing.Point(10, 41);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(212, 29);
            this.label1.TabIndex = 150;
            this.label1.Text = "Command Position";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(324, 72);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(56, 29);
            this.label5.TabIndex = 147;
            this.label5.Text = "pulses";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblActualPosition
            // 
            this.lblActualPosition.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblActualPosition.Location = new System.Drawing.Point(225, 41);
            this.lblActualPosition.Name = "lblActualPosition";
            this.lblActualPosition.Size = new System.Drawing.Size(97, 29);
            this.lblActualPosition.TabIndex = 151;
            this.lblActualPosition.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label2.Location = new System.Drawing.Point(10, 72);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(212, 29);
            this.label2.TabIndex = 146;
            this.label2.Text = "Encoder Position";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblEncoderPosition
            // 
            this.lblEncoderPosition.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblEncoderPosition.Location = new System.Drawing.Point(225, 72);
            this.lblEncoderPosition.Name = "lblEncoderPosition";
            this.lblEncoderPosition.Size = new System.Drawing.Size(97, 29);
            this.lblEncoderPosition.TabIndex = 148;
            this.lblEncoderPosition.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblRDY
            // 
            this.lblRDY.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblRDY.ForeColor = System.Drawing.Color.White;
            this.lblRDY.Location = new System.Drawing.Point(400, 40);
            this.lblRDY.Name = "lblRDY";
            this.lblRDY.Size = new System.Drawing.Size(45, 29);
            this.lblRDY.TabIndex = 169;
            this.lblRDY.Text = "RDY";
            this.lblRDY.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblALM
            // 
            this.lblALM.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblALM.ForeColor = System.Drawing.Color.White;
            this.lblALM.Location = new System.Drawing.Point(400, 69);
            this.lblALM.Name = "lblALM";
            this.lblALM.Size = new System.Drawing.Size(45, 29);
            this.lblALM.TabIndex = 169;
            this.lblALM.Text = "ALM";
            this.lblALM.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblINP
            // 
            this.lblINP.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblINP.ForeColor = System.Drawing.Color.White;
            this.lblINP.Location = new System.Drawing.Point(400, 98);
            this.lblINP.Name = "lblINP";
            this.lblINP.Size = new System.Drawing.Size(45, 29);
            this.lblINP.TabIndex = 169;
            this.lblINP.Text = "INP";
            this.lblINP.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnRALM
            // 
            this.btnRALM.Location = new System.Drawing.Point(328, 236);
            this.btnRALM.Name = "btnRALM";
            this.btnRALM.Size = new System.Drawing.Size(64, 33);
            this.btnRALM.TabIndex = 170;
            this.btnRALM.Text = "RALM";
            this.btnRALM.UseVisualStyleBackColor = true;
            this.btnRALM.Click += new System.EventHandler(this.btnRALM_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.AutoSize = false;
            this.statusStrip1.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 343);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Padding = new System.Windows.Forms.Padding(1, 0, 16, 0);
            this.statusStrip1.Size = new System.Drawing.Size(470, 27);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 158;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.AutoSize = false;
            this.toolStripStatusLabel1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(453, 22);
            this.toolStripStatusLabel1.Spring = true;
            this.toolStripStatusLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // MNetMotionUserCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 21F);
            this.ClientSize = new System.Drawing.Size(470, 370);
            this.Controls.Add(this.statusStrip1);
            this.Name = "MNetMotionUserCtrl";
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
