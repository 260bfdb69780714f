namespace MyDrive
{
    partial class FormScope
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
            this.panelSettings = new System.Windows.Forms.Panel();
            this.lblTiming = new System.Windows.Forms.Label();
            this.cmbTiming = new System.Windows.Forms.ComboBox();
            this.lblCh0Axis = new System.Windows.Forms.Label();
            this.cmbCh0Axis = new System.Windows.Forms.ComboBox();
            this.lblCh0Type = new System.Windows.Forms.Label();
            this.cmbCh0Type = new System.Windows.Forms.ComboBox();
            this.lblCh1Axis = new System.Windows.Forms.Label();
            this.cmbCh1Axis = new System.Windows.Forms.ComboBox();
            this.lblCh1Type = new System.Windows.Forms.Label();
            this.cmbCh1Type = new System.Windows.Forms.ComboBox();
            this.lblTriggerSource = new System.Windows.Forms.Label();
            this.cmbTriggerSource = new System.Windows.Forms.ComboBox();
            this.lblTriggerCondition = new System.Windows.Forms.Label();
            this.cmbTriggerCondition = new System.Windows.Forms.ComboBox();
            this.lblCompareValue = new System.Windows.Forms.Label();
            this.numCompareValue = new System.Windows.Forms.NumericUpDown();
            this.btnStart = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.lblState = new System.Windows.Forms.Label();
            this.plot = new System.Windows.Forms.Panel();
            this.timerState = new System.Windows.Forms.Timer(this.components);
            this.panelSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numCompareValue)).BeginInit();
            this.SuspendLayout();
            // 
            // panelSettings
            // 
            this.panelSettings.Controls.Add(this.lblTiming);
            this.panelSettings.Controls.Add(this.cmbTiming);
            this.panelSettings.Controls.Add(this.lblCh0Axis);
            this.panelSettings.Controls.Add(this.cmbCh0Axis);
            this.panelSettings.Controls.Add(this.lblCh0Type);
            this.panelSettings.Controls.Add(this.cmbCh0Type);
            this.panelSettings.Controls.Add(this.lblCh1Axis);
            this.panelSettings.Controls.Add(this.cmbCh1Axis);
            this.panelSettings.Controls.Add(this.lblCh1Type);
            this.panelSettings.Controls.Add(this.cmbCh1Type);
            this.panelSettings.Controls.Add(this.lblTriggerSource);
            this.panelSettings.Controls.Add(this.cmbTriggerSource);
            this.panelSettings.Controls.Add(this.lblTriggerCondition);
            this.panelSettings.Controls.Add(this.cmbTriggerCondition);
            this.panelSettings.Controls.Add(this.lblCompareValue);
            this.panelSettings.Controls.Add(this.numCompareValue);
            this.panelSettings.Controls.Add(this.btnStart);
            this.panelSettings.Controls.Add(this.btnStop);
            this.panelSettings.Controls.Add(this.lblState);
            this.panelSettings.Location = new System.Drawing.Point(0, 0);
            this.panelSettings.Name = "panelSettings";
            this.panelSettings.Size = new System.Drawing.Size(310, 380);
            this.panelSettings.TabIndex = 0;
            // 
            // lblTiming
            // 
            this.lblTiming.Location = new System.Drawing.Point(8, 13);
            this.lblTiming.Name = "lblTiming";
            this.lblTiming.Size = new System.Drawing.Size(120, 21);
            this.lblTiming.TabIndex = 0;
            this.lblTiming.Text = "Sampling time";
            // 
            // cmbTiming
            // 
            this.cmbTiming.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTiming.Location = new System.Drawing.Point(130, 10);
            this.cmbTiming.Name = "cmbTiming";
            this.cmbTiming.Size = new System.Drawing.Size(170, 23);
            this.cmbTiming.TabIndex = 1;
            // 
            // lblCh0Axis
            // 
            this.lblCh0Axis.Location = new System.Drawing.Point(8, 45);
            this.lblCh0Axis.Name = "lblCh0Axis";
            this.lblCh0Axis.Size = new System.Drawing.Size(120, 21);
            this.lblCh0Axis.TabIndex = 2;
            this.lblCh0Axis.Text = "Channel 0 axis";
            // 
            // cmbCh0Axis
            // 
            this.cmbCh0Axis.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCh0Axis.Location = new System.Drawing.Point(130, 42);
            this.cmbCh0Axis.Name = "cmbCh0Axis";
            this.cmbCh0Axis.Size = new System.Drawing.Size(170, 23);
            this.cmbCh0Axis.TabIndex = 3;
            // 
            // lblCh0Type
            // 
            this.lblCh0Type.Location = new System.Drawing.Point(8, 77);
            this.lblCh0Type.Name = "lblCh0Type";
            this.lblCh0Type.Size = new System.Drawing.Size(120, 21);
            this.lblCh0Type.TabIndex = 4;
            this.lblCh0Type.Text = "Channel 0 record";
            // 
            // cmbCh0Type
            // 
            this.cmbCh0Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCh0Type.Location = new System.Drawing.Point(130, 74);
            this.cmbCh0Type.Name = "cmbCh0Type";
            this.cmbCh0Type.Size = new System.Drawing.Size(170, 23);
            this.cmbCh0Type.TabIndex = 5;
            // 
            // lblCh1Axis
            // 
            this.lblCh1Axis.Location = new System.Drawing.Point(8, 109);
            this.lblCh1Axis.Name = "lblCh1Axis";
            this.lblCh1Axis.Size = new System.Drawing.Size(120, 21);
            this.lblCh1Axis.TabIndex = 6;
            this.lblCh1Axis.Text = "Channel 1 axis";
            // 
            // cmbCh1Axis
            // 
            this.cmbCh1Axis.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCh1Axis.Location = new System.Drawing.Point(130, 106);
            this.cmbCh1Axis.Name = "cmbCh1Axis";
            this.cmbCh1Axis.Size = new System.Drawing.Size(170, 23);
            this.cmbCh1Axis.TabIndex = 7;
            // 
            // lblCh1Type
            // 
            this.lblCh1Type.Location = new System.Drawing.Point(8, 141);
            this.lblCh1Type.Name = "lblCh1Type";
            this.lblCh1Type.Size = new System.Drawing.Size(120, 21);
            this.lblCh1Type.TabIndex = 8;
            this.lblCh1Type.Text = "Channel 1 record";
            // 
            // cmbCh1Type
            // 
            this.cmbCh1Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCh1Type.Location = new System.Drawing.Point(130, 138);
            this.cmbCh1Type.Name = "cmbCh1Type";
            this.cmbCh1Type.Size = new System.Drawing.Size(170, 23);
            this.cmbCh1Type.TabIndex = 9;
            // 
            // lblTriggerSource
            // 
            this.lblTriggerSource.Location = new System.Drawing.Point(8, 173);
            this.lblTriggerSource.Name = "lblTriggerSource";
            this.lblTriggerSource.Size = new System.Drawing.Size(120, 21);
            this.lblTriggerSource.TabIndex = 10;
            this.lblTriggerSource.Text = "Trigger source";
            // 
            // cmbTriggerSource
            // 
            this.cmbTriggerSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTriggerSource.Location = new System.Drawing.Point(130, 170);
            this.cmbTriggerSource.Name = "cmbTriggerSource";
            this.cmbTriggerSource.Size = new System.Drawing.Size(170, 23);
            this.cmbTriggerSource.TabIndex = 11;
            // 
            // lblTriggerCondition
            // 
            this.lblTriggerCondition.Location = new System.Drawing.Point(8, 205);
            this.lblTriggerCondition.Name = "lblTriggerCondition";
            this.lblTriggerCondition.Size = new System.Drawing.Size(120, 21);
            this.lblTriggerCondition.TabIndex = 12;
            this.lblTriggerCondition.Text = "Trigger condition";
            // 
            // cmbTriggerCondition
            // 
            this.cmbTriggerCondition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTriggerCondition.Location = new System.Drawing.Point(130, 202);
            this.cmbTriggerCondition.Name = "cmbTriggerCondition";
            this.cmbTriggerCondition.Size = new System.Drawing.Size(170, 23);
            this.cmbTriggerCondition.TabIndex = 13;
            // 
            // lblCompareValue
            // 
            this.lblCompareValue.Location = new System.Drawing.Point(8, 237);
            this.lblCompareValue.Name = "lblCompareValue";
            this.lblCompareValue.Size = new System.Drawing.Size(120, 21);
            this.lblCompareValue.TabIndex = 14;
            this.lblCompareValue.Text = "Compare value";
            // 
            // numCompareValue
            // 
            this.numCompareValue.Location = new System.Drawing.Point(130, 234);
            this.numCompareValue.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.numCompareValue.Minimum = new decimal(new int[] {
            -2147483648,
            0,
            0,
            -2147483648});
            this.numCompareValue.Name = "numCompareValue";
            this.numCompareValue.Size = new System.Drawing.Size(170, 23);
            this.numCompareValue.TabIndex = 15;
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(130, 270);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(80, 28);
            this.btnStart.TabIndex = 16;
            this.btnStart.Text = "Start";
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // btnStop
            // 
            this.btnStop.Location = new System.Drawing.Point(220, 270);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(80, 28);
            this.btnStop.TabIndex = 17;
            this.btnStop.Text = "Stop";
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // lblState
            // 
            this.lblState.Location = new System.Drawing.Point(130, 310);
            this.lblState.Name = "lblState";
            this.lblState.Size = new System.Drawing.Size(170, 21);
            this.lblState.TabIndex = 18;
            this.lblState.Text = "Idle";
            // 
            // plot
            // 
            this.plot.BackColor = System.Drawing.Color.White;
            this.plot.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.plot.Location = new System.Drawing.Point(316, 10);
            this.plot.Name = "plot";
            this.plot.Size = new System.Drawing.Size(600, 360);
            this.plot.TabIndex = 1;
            this.plot.Paint += new System.Windows.Forms.PaintEventHandler(this.plot_Paint);
            // 
            // timerState
            // 
            this.timerState.Interval = 200;
            this.timerState.Tick += new System.EventHandler(this.timerState_Tick);
            // 
            // FormScope
            // 
            this.ClientSize = new System.Drawing.Size(926, 380);
            this.Controls.Add(this.panelSettings);
            this.Controls.Add(this.plot);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FormScope";
            this.Text = "Scope";
            this.panelSettings.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numCompareValue)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panelSettings;
        private System.Windows.Forms.Label lblTiming;
        private System.Windows.Forms.ComboBox cmbTiming;
        private System.Windows.Forms.Label lblCh0Axis;
        private System.Windows.Forms.ComboBox cmbCh0Axis;
        private System.Windows.Forms.Label lblCh0Type;
        private System.Windows.Forms.ComboBox cmbCh0Type;
        private System.Windows.Forms.Label lblCh1Axis;
        private System.Windows.Forms.ComboBox cmbCh1Axis;
        private System.Windows.Forms.Label lblCh1Type;
        private System.Windows.Forms.ComboBox cmbCh1Type;
        private System.Windows.Forms.Label lblTriggerSource;
        private System.Windows.Forms.ComboBox cmbTriggerSource;
        private System.Windows.Forms.Label lblTriggerCondition;
        private System.Windows.Forms.ComboBox cmbTriggerCondition;
        private System.Windows.Forms.Label lblCompareValue;
        private System.Windows.Forms.NumericUpDown numCompareValue;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Label lblState;
        private System.Windows.Forms.Panel plot;
        private System.Windows.Forms.Timer timerState;
    }
}
