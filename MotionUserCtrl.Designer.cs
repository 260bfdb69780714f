namespace MyDrive
{
    partial class MotionUserCtrl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblTargetPosition = new System.Windows.Forms.Label();
            this.lblMaxVel = new System.Windows.Forms.Label();
            this.lblTacc = new System.Windows.Forms.Label();
            this.lblTdec = new System.Windows.Forms.Label();
            this.lblTargetPositionUnit = new System.Windows.Forms.Label();
            this.lblMaxVelUnit = new System.Windows.Forms.Label();
            this.lblTaccUnit = new System.Windows.Forms.Label();
            this.lblTdecUnit = new System.Windows.Forms.Label();
            this.txtTargetPosition = new System.Windows.Forms.TextBox();
            this.txtMaxVel = new System.Windows.Forms.TextBox();
            this.txtTacc = new System.Windows.Forms.TextBox();
            this.txtTdec = new System.Windows.Forms.TextBox();
            this.cmbMoveMode = new System.Windows.Forms.ComboBox();
            this.chkMoveRepeat = new System.Windows.Forms.CheckBox();
            this.btnMoveCCW = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnMoveCW = new System.Windows.Forms.Button();
            this.btnReset = new System.Windows.Forms.Button();
            this.btnSVON = new System.Windows.Forms.Button();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timerRepeat = new System.Windows.Forms.Timer(this.components);
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblTargetPosition);
            this.panel1.Controls.Add(this.lblMaxVel);
            this.panel1.Controls.Add(this.lblTacc);
            this.panel1.Controls.Add(this.lblTdec);
            this.panel1.Controls.Add(this.lblTargetPositionUnit);
            this.panel1.Controls.Add(this.lblMaxVelUnit);
            this.panel1.Controls.Add(this.lblTaccUnit);
            this.panel1.Controls.Add(this.lblTdecUnit);
            this.panel1.Controls.Add(this.txtTargetPosition);
            this.panel1.Controls.Add(this.txtMaxVel);
            this.panel1.Controls.Add(this.txtTacc);
            this.panel1.Controls.Add(this.txtTdec);
            this.panel1.Controls.Add(this.cmbMoveMode);
            this.panel1.Controls.Add(this.chkMoveRepeat);
            this.panel1.Controls.Add(this.btnMoveCCW);
            this.panel1.Controls.Add(this.btnStop);
            this.panel1.Controls.Add(this.btnMoveCW);
            this.panel1.Controls.Add(this.btnReset);
            this.panel1.Controls.Add(this.btnSVON);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(470, 398);
            this.panel1.TabIndex = 0;
            // 
            // lblTargetPosition
            // 
            this.lblTargetPosition.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblTargetPosition.Location = new System.Drawing.Point(10, 165);
            this.lblTargetPosition.Name = "lblTargetPosition";
            this.lblTargetPosition.Size = new System.Drawing.Size(212, 29);
            this.lblTargetPosition.TabIndex = 0;
            this.lblTargetPosition.Text = "Target Position";
            this.lblTargetPosition.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblMaxVel
            // 
            this.lblMaxVel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblMaxVel.Location = new System.Drawing.Point(10, 196);
            this.lblMaxVel.Name = "lblMaxVel";
            this.lblMaxVel.Size = new System.Drawing.Size(212, 29);
            this.lblMaxVel.TabIndex = 1;
            this.lblMaxVel.Text = "Max. Velocity";
            this.lblMaxVel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTacc
            // 
            this.lblTacc.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblTacc.Location = new System.Drawing.Point(10, 227);
            this.lblTacc.Name = "lblTacc";
            this.lblTacc.Size = new System.Drawing.Size(212, 29);
            this.lblTacc.TabIndex = 2;
            this.lblTacc.Text = "Acceleration Time";
            this.lblTacc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTdec
            // 
            this.lblTdec.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblTdec.Location = new System.Drawing.Point(10, 258);
            this.lblTdec.Name = "lblTdec";
            this.lblTdec.Size = new System.Drawing.Size(212, 29);
            this.lblTdec.TabIndex = 3;
            this.lblTdec.Text = "Deceleration Time";
            this.lblTdec.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTargetPositionUnit
            // 
            this.lblTargetPositionUnit.Location = new System.Drawing.Point(324, 165);
            this.lblTargetPositionUnit.Name = "lblTargetPositionUnit";
            this.lblTargetPositionUnit.Size = new System.Drawing.Size(56, 29);
            this.lblTargetPositionUnit.TabIndex = 4;
            this.lblTargetPositionUnit.Text = "pulses";
            this.lblTargetPositionUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblMaxVelUnit
            // 
            this.lblMaxVelUnit.Location = new System.Drawing.Point(324, 196);
            this.lblMaxVelUnit.Name = "lblMaxVelUnit";
            this.lblMaxVelUnit.Size = new System.Drawing.Size(56, 29);
            this.lblMaxVelUnit.TabIndex = 5;
            this.lblMaxVelUnit.Text = "PPS";
            this.lblMaxVelUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTaccUnit
            // 
            this.lblTaccUnit.Location = new System.Drawing.Point(324, 227);
            this.lblTaccUnit.Name = "lblTaccUnit";
            this.lblTaccUnit.Size = new System.Drawing.Size(56, 29);
            this.lblTaccUnit.TabIndex = 6;
            this.lblTaccUnit.Text = "sec";
            this.lblTaccUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTdecUnit
            // 
            this.lblTdecUnit.Location = new System.Drawing.Point(324, 258);
            this.lblTdecUnit.Name = "lblTdecUnit";
            this.lblTdecUnit.Size = new System.Drawing.Size(56, 29);
            this.lblTdecUnit.TabIndex = 7;
            this.lblTdecUnit.Text = "sec";
            this.lblTdecUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtTargetPosition
            // 
            this.txtTargetPosition.Location = new System.Drawing.Point(225, 165);
            this.txtTargetPosition.Name = "txtTargetPosition";
            this.txtTargetPosition.Size = new System.Drawing.Size(97, 29);
            this.txtTargetPosition.TabIndex = 8;
            this.txtTargetPosition.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtTargetPosition.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
            this.txtTargetPosition.Leave += new System.EventHandler(this.TextBox_Leave);
            // 
            // txtMaxVel
            // 
            this.txtMaxVel.Location = new System.Drawing.Point(225, 196);
            this.txtMaxVel.Name = "txtMaxVel";
            this.txtMaxVel.Size = new System.Drawing.Size(97, 29);
            this.txtMaxVel.TabIndex = 9;
            this.txtMaxVel.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtMaxVel.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
            this.txtMaxVel.Leave += new System.EventHandler(this.TextBox_Leave);
            // 
            // txtTacc
            // 
            this.txtTacc.Location = new System.Drawing.Point(225, 227);
            this.txtTacc.Name = "txtTacc";
            this.txtTacc.Size = new System.Drawing.Size(97, 29);
            this.txtTacc.TabIndex = 10;
            this.txtTacc.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtTacc.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
            this.txtTacc.Leave += new System.EventHandler(this.TextBox_Leave);
            // 
            // txtTdec
            // 
            this.txtTdec.Location = new System.Drawing.Point(225, 258);
            this.txtTdec.Name = "txtTdec";
            this.txtTdec.Size = new System.Drawing.Size(97, 29);
            this.txtTdec.TabIndex = 11;
            this.txtTdec.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtTdec.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
            this.txtTdec.Leave += new System.EventHandler(this.TextBox_Leave);
            // 
            // cmbMoveMode
            // 
            this.cmbMoveMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMoveMode.Items.AddRange(new object[] {
            "Relative",
            "Absolute"});
            this.cmbMoveMode.Location = new System.Drawing.Point(18, 297);
            this.cmbMoveMode.Name = "cmbMoveMode";
            this.cmbMoveMode.Size = new System.Drawing.Size(107, 29);
            this.cmbMoveMode.TabIndex = 12;
            // 
            // chkMoveRepeat
            // 
            this.chkMoveRepeat.Location = new System.Drawing.Point(134, 298);
            this.chkMoveRepeat.Name = "chkMoveRepeat";
            this.chkMoveRepeat.Size = new System.Drawing.Size(100, 27);
            this.chkMoveRepeat.TabIndex = 13;
            this.chkMoveRepeat.Text = "Repeat";
            // 
            // btnMoveCCW
            // 
            this.btnMoveCCW.Enabled = false;
            this.btnMoveCCW.Location = new System.Drawing.Point(18, 334);
            this.btnMoveCCW.Name = "btnMoveCCW";
            this.btnMoveCCW.Size = new System.Drawing.Size(75, 33);
            this.btnMoveCCW.TabIndex = 14;
            this.btnMoveCCW.Text = "CCW";
            this.btnMoveCCW.UseVisualStyleBackColor = true;
            this.btnMoveCCW.Click += new System.EventHandler(this.btnMoveCCW_Click);
            // 
            // btnStop
            // 
            this.btnStop.Enabled = false;
            this.btnStop.Location = new System.Drawing.Point(97, 334);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(75, 33);
            this.btnStop.TabIndex = 15;
            this.btnStop.Text = "Stop";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnMoveCW
            // 
            this.btnMoveCW.Enabled = false;
            this.btnMoveCW.Location = new System.Drawing.Point(176, 334);
            this.btnMoveCW.Name = "btnMoveCW";
            this.btnMoveCW.Size = new System.Drawing.Size(75, 33);
            this.btnMoveCW.TabIndex = 16;
            this.btnMoveCW.Text = "CW";
            this.btnMoveCW.UseVisualStyleBackColor = true;
            this.btnMoveCW.Click += new System.EventHandler(this.btnMoveCW_Click);
            // 
            // btnReset
            // 
            this.btnReset.Enabled = false;
            this.btnReset.Location = new System.Drawing.Point(261, 334);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(75, 33);
            this.btnReset.TabIndex = 17;
            this.btnReset.Text = "Reset";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // btnSVON
            // 
            this.btnSVON.BackColor = System.Drawing.SystemColors.Control;
            this.btnSVON.Location = new System.Drawing.Point(384, 355);
            this.btnSVON.Name = "btnSVON";
            this.btnSVON.Size = new System.Drawing.Size(94, 33);
            this.btnSVON.TabIndex = 18;
            this.btnSVON.Text = "ON";
            this.btnSVON.UseVisualStyleBackColor = false;
            this.btnSVON.Click += new System.EventHandler(this.btnSVON_Click);
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // timer1
            // 
            this.timer1.Interval = 100;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // timerRepeat
            // 
            this.timerRepeat.Interval = 500;
            this.timerRepeat.Tick += new System.EventHandler(this.timerRepeat_Tick);
            // 
            // MotionUserCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(470, 398);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "MotionUserCtrl";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
        }

        protected System.Windows.Forms.Panel panel1;
        protected System.Windows.Forms.Button btnMoveCW;
        protected System.Windows.Forms.Button btnMoveCCW;
        protected System.Windows.Forms.Button btnStop;
        protected System.Windows.Forms.Button btnReset;
        protected System.Windows.Forms.Button btnSVON;
        protected System.Windows.Forms.ComboBox cmbMoveMode;
        protected System.Windows.Forms.CheckBox chkMoveRepeat;
        protected System.Windows.Forms.TextBox txtTargetPosition;
        protected System.Windows.Forms.TextBox txtMaxVel;
        protected System.Windows.Forms.TextBox txtTacc;
        protected System.Windows.Forms.TextBox txtTdec;
        protected System.Windows.Forms.Label lblTargetPosition;
        protected System.Windows.Forms.Label lblMaxVel;
        protected System.Windows.Forms.Label lblTacc;
        protected System.Windows.Forms.Label lblTdec;
        protected System.Windows.Forms.Label lblTargetPositionUnit;
        protected System.Windows.Forms.Label lblMaxVelUnit;
        protected System.Windows.Forms.Label lblTaccUnit;
        protected System.Windows.Forms.Label lblTdecUnit;
        protected System.Windows.Forms.ErrorProvider errorProvider;
        protected System.Windows.Forms.Timer timer1;
        protected System.Windows.Forms.Timer timerRepeat;
    }
}
