/*
 * Edits open-loop motor settings on a SettingsForm page: two resolution combo boxes and five
 * numeric fields are filled from a MotorSettings object, and each edit is checked against a fixed
 * range before it is stored. The constructor fills the resolution lists, calls datainit, then
 * passes each control to ValueChanged_Event. Resolution edits go only into the MotorSettings copy,
 * while numeric edits go into that copy and also into the axis cast to Cia402Axis. GetRange
 * supplies the message of every range exception thrown here, and ValueChanged compares the two
 * resolutions with axis.DefaultMotorSettings.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using MyDrive.Properties;

namespace MyDrive
{
    public class SettingsFormOpenLoop : SettingsForm
    {
        /// <summary>
        /// Calls only InitializeComponent, so the combo boxes get no items and datainit does not
        /// run.
        /// </summary>
        public SettingsFormOpenLoop()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The slave goes to the base constructor, which runs before this body, so the base state
        /// is set before datainit is called.
        /// </summary>
        public SettingsFormOpenLoop(Slave slave)
            : base(slave)
        {
            InitializeComponent();
            // Both combo boxes get the same list of choices. The items must be added before
            // datainit and the change hooks run, so the saved value can be selected.
            for (int i = 0; i < supportedEncoderResolution.Length; i++)
            {
                cmbMotorResolution.Items.Add(supportedEncoderResolution[i]);
                cmbCommandResolution.Items.Add(supportedEncoderResolution[i]);
            }

            // Fills the controls before the change handlers are attached, so loading values does
            // not count as a user edit.
            datainit();

            ValueChanged_Event(cmbMotorResolution);
            ValueChanged_Event(cmbCommandResolution);

            ValueChanged_Event(numCurrentGain);
            ValueChanged_Event(numRunCurrent);
            ValueChanged_Event(numStopCurrent);
            ValueChanged_Event(numPowerDownDelay);
            ValueChanged_Event(numPositionWindow);
        }

        /// <summary>
        /// Only the two resolution combo boxes show warnings on this form.
        /// </summary>
        protected override void warningUpdate(WarningActState warningActState)
        {
            warningUpdate(cmbMotorResolution, warningActState);
            warningUpdate(cmbCommandResolution, warningActState);

        }

        /// <summary>
        /// A resolution counts as changed only when it differs from the axis default. Any other
        /// control always reports false.
        /// </summary>
        protected override bool ValueChanged(Control ctrl)
        {
            bool changed = false;
            // For example, with a default MotorResolution of 1000, a current value of 1000 gives
            // false and 2000 gives true.
            if (ctrl == cmbMotorResolution) changed = !(CurrentMotorSetting.MotorResolution == axis.DefaultMotorSettings.MotorResolution);
            else if (ctrl == cmbCommandResolution) changed = !(CurrentMotorSetting.CommandResolution == axis.DefaultMotorSettings.CommandResolution);
          
            return changed;
        }

        /// <summary>
        /// Shows the given settings in the controls. Each NumericUpDown throws if the stored value
        /// lies outside its designer Minimum and Maximum, for example a power down delay below 10.
        /// </summary>
        protected override void UpdateSettingsTabPage(MotorSettings settings)
        {
            base.UpdateSettingsTabPage(settings);

            cmbMotorResolution.Text = settings.MotorResolution.ToString();
            cmbCommandResolution.Text = settings.CommandResolution.ToString();

            numRunCurrent.Value = settings.OpenLoopRunCurrent;
            numStopCurrent.Value = settings.OpenLoopStopCurrent;
            numCurrentGain.Value = settings.OpenLoopCurrentGain;
            numPowerDownDelay.Value = settings.OpenLoopPowerDownDelay;
            numPositionWindow.Value = settings.PositionWindow;
        }

        /// <summary>
        /// Blanks the controls without touching their values, so the form shows nothing until
        /// settings are loaded again.
        /// </summary>
        protected override void ClearMotorSettings()
        {
            base.ClearMotorSettings();
            cmbMotorResolution.SelectedIndex = -1;
            cmbCommandResolution.SelectedIndex = -1;

            numCurrentGain.Text = "";
            numRunCurrent.Text = "";
            numStopCurrent.Text = "";
            numPowerDownDelay.Text = "";
            numPositionWindow.Text = "";
        }
        /// <summary>
        /// Throws when the typed text is out of range. Convert.ToUInt32 throws a FormatException on
        /// non-numeric text and an OverflowException on negative text.
        /// </summary>
        protected override void ComboBox_ValueChanged(MotorSettings currentMotor, ComboBox cmb)
        {
            if (cmb == cmbMotorResolution)
            {
                // An empty text, such as after ClearMotorSettings, also throws FormatException, as
                // does text with a decimal point such as 1000.5.
                uint reso = Convert.ToUInt32(cmbMotorResolution.Text);
                // The accepted span is 401 to 51200 inclusive, the same as GetRange reports. For
                // example, 400 is refused and 51200 is accepted.
                if (reso < 401 || reso > 51200) throw new ArgumentOutOfRangeException("Encoder Resolution", GetRange(cmb));
                // Unlike NumericUpDown_ValueChanged, this writes only the MotorSettings copy and
                // leaves the axis untouched.
                currentMotor.MotorResolution = reso;
            }
            else if (cmb == cmbCommandResolution)
            {
                // Same bounds as the motor resolution: 401 is accepted and 51201 is refused.
                uint commreso = Convert.ToUInt32(cmbCommandResolution.Text);
                if (commreso < 401 || commreso > 51200) throw new ArgumentOutOfRangeException("Command Resolution", GetRange(cmb));
                currentMotor.CommandResolution = commreso;
            }
        }
        /// <summary>
        /// Writes each value to both the MotorSettings copy and the live axis. This casts the axis
        /// to Cia402Axis, which throws if the axis is of another type.
        /// </summary>
        protected override void NumericUpDown_ValueChanged(MotorSettings currentMotor, NumericUpDown num)
        {
            // The cast comes before any branch, so it runs even when num matches none of the five
            // fields.
            Cia402Axis cia402Axis = (Cia402Axis)axis;
            if (num == numCurrentGain)
            {
                // Convert.ToByte rounds a fractional value to the nearest integer, for example 2.5
                // to 2, and throws an OverflowException above 255.
                byte gain = Convert.ToByte(numCurrentGain.Value);
                // A byte cannot be negative, so only the upper bound is checked; a Value of 31
                // passes and 32 is refused.
                if (gain > 31) throw new ArgumentOutOfRangeException("Run Current Gain", GetRange(num));
                currentMotor.OpenLoopCurrentGain = gain;
                cia402Axis.OpenLoopCurrentGain = gain;
            }
            else if (num == numRunCurrent)
            {
                byte runCurrent = Convert.ToByte(numRunCurrent.Value);
                if (runCurrent < 0 || runCurrent > 255) throw new ArgumentOutOfRangeException("Run Current Ratio", GetRange(num));
                currentMotor.OpenLoopRunCurrent = runCurrent;
                // The axis gets the value read back from the copy, which equals runCurrent.
                cia402Axis.OpenLoopRunCurrent = currentMotor.OpenLoopRunCurrent;
            }
            else if (num == numStopCurrent)
            {
                byte stopCurrent = Convert.ToByte(numStopCurrent.Value);
                if (stopCurrent < 0 || stopCurrent > 255) throw new ArgumentOutOfRangeException("Min. Current Ratio", GetRange(num));
                currentMotor.OpenLoopStopCurrent = stopCurrent;
                cia402Axis.OpenLoopStopCurrent = currentMotor.OpenLoopStopCurrent;
            }
            else if (num == numPowerDownDelay)
            {
                // The range 10 to 60000 matches the control's designer Minimum and Maximum.
                ushort powerDownDelay = Convert.ToUInt16(numPowerDownDelay.Value);
                // For example, 9 is refused and 10 is accepted; Convert.ToUInt16 would already
                // throw OverflowException above 65535.
                if (powerDownDelay < 10 || powerDownDelay > 60000) throw new ArgumentOutOfRangeException("Power Down Delay", GetRange(num));
                currentMotor.OpenLoopPowerDownDelay = powerDownDelay;
                cia402Axis.OpenLoopPowerDownDelay = powerDownDelay;
            }
            else if (num == numPositionWindow)
            {
                // Convert.ToUInt32 rounds a fractional Value and throws OverflowException on a
                // negative one.
                uint windowVal = Convert.ToUInt32(numPositionWindow.Value);
                if (windowVal > uint.MaxValue) throw new ArgumentOutOfRangeException("PositionWindow", GetRange(num));
                currentMotor.PositionWindow = windowVal;
                cia402Axis.PositionWindow = windowVal;
            }
        }
        /// <summary>
        /// The text returned here is the message of the range exceptions above. An unknown control
        /// yields an empty string.
        /// </summary>
        protected override string GetRange(Control ctrl)
        {
            string rangestr = "";
            // Both resolution boxes share one text. The position window bound is read from the
            // control's current Maximum, so a Maximum of 1000 gives "Range: 0...1000".
            if (ctrl == cmbMotorResolution || ctrl == cmbCommandResolution) rangestr = "Range: 401...51200";
            else if (ctrl == numCurrentGain) rangestr = "Range: 0...31";
            else if (ctrl == numRunCurrent) rangestr = "Range: 0...255";
            else if (ctrl == numStopCurrent) rangestr = "Range: 0...255";
            else if (ctrl == numPowerDownDelay) rangestr = "Range: 10...60000";
            else if (ctrl == numPositionWindow) rangestr = "Range: 0..." + numPositionWindow.Maximum;
            return rangestr;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // base.Dispose runs whether or not components was set.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the ten controls declared below and places them on PageMotor; PageMotor,
        /// cmbCommandResolution, numPositionWindow, errorProvider, warningProvider and tabControl1
        /// are used but not created here, so they must already exist. Between BeginInit and EndInit
        /// each NumericUpDown takes Minimum, Maximum and Value without checking them against each
        /// other. Each SetChildIndex(…, 0) moves a control to the front, so label13, moved last,
        /// ends up frontmost.
        /// </summary>
        private void InitializeComponent()
        {
            this.label13 = new System.Windows.Forms.Label();
            this.numPowerDownDelay = new System.Windows.Forms.NumericUpDown();
            this.label22 = new System.Windows.Forms.Label();
            this.numRunCurrent = new System.Windows.Forms.NumericUpDown();
            this.label15 = new System.Windows.Forms.Label();
            this.numCurrentGain = new System.Windows.Forms.NumericUpDown();
            this.numStopCurrent = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.cmbMotorResolution = new System.Windows.Forms.ComboBox();
            this.PageOther.SuspendLayout();
            this.PageMotor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.warningProvider)).BeginInit();
            this.tabControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPositionWindow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPowerDownDelay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRunCurrent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCurrentGain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numStopCurrent)).BeginInit();
            this.SuspendLayout();
            // 
            // PageMotor
            // 
            this.PageMotor.Controls.Add(this.label13);
            this.PageMotor.Controls.Add(this.numPowerDownDelay);
            this.PageMotor.Controls.Add(this.label22);
            this.PageMotor.Controls.Add(this.numRunCurrent);
            this.PageMotor.Controls.Add(this.label15);
            this.PageMotor.Controls.Add(this.numCurrentGain);
            this.PageMotor.Controls.Add(this.numStopCurrent);
            this.PageMotor.Controls.Add(this.label4);
            this.PageMotor.Controls.Add(this.label14);
            this.PageMotor.Controls.Add(this.cmbMotorResolution);
            this.PageMotor.Controls.SetChildIndex(this.cmbMotorResolution, 0);
            this.PageMotor.Controls.SetChildIndex(this.label14, 0);
            this.PageMotor.Controls.SetChildIndex(this.label4, 0);
            this.PageMotor.Controls.SetChildIndex(this.numStopCurrent, 0);
            this.PageMotor.Controls.SetChildIndex(this.numCurrentGain, 0);
            this.PageMotor.Controls.SetChildIndex(this.label15, 0);
            this.PageMotor.Controls.SetChildIndex(this.numRunCurrent, 0);
            this.PageMotor.Controls.SetChildIndex(this.label22, 0);
            this.PageMotor.Controls.SetChildIndex(this.numPowerDownDelay, 0);
            this.PageMotor.Controls.SetChildIndex(this.label13, 0);
            // 
            // cmbCommandResolution
            // 
            this.cmbCommandResolution.Size = new System.Drawing.Size(75, 29);
            // 
            // label13
            // 
            this.label13.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label13.Location = new System.Drawing.Point(10, 215);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(213, 28);
            this.label13.TabIndex = 232;
            this.label13.Text = "5. Power Down Delay";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numPowerDownDelay
            // 
            this.numPowerDownDelay.Location = new System.Drawing.Point(225, 215);
            this.numPowerDownDelay.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.numPowerDownDelay.Maximum = new decimal(new int[] {
            60000,
            0,
            0,
            0});
            this.numPowerDownDelay.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numPowerDownDelay.Name = "numPowerDownDelay";
            this.numPowerDownDelay.Size = new System.Drawing.Size(75, 29);
            this.numPowerDownDelay.TabIndex = 231;
            this.numPowerDownDelay.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // label22
            // 
            this.label22.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label22.Location = new System.Drawing.Point(10, 125);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(213, 28);
            this.label22.TabIndex = 228;
            this.label22.Text = "2. Current Gain";
            this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numRunCurrent
            // 
            this.numRunCurrent.Location = new System.Drawing.Point(225, 155);
            this.numRunCurrent.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.numRunCurrent.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numRunCurrent.Name = "numRunCurrent";
            this.numRunCurrent.Size = new System.Drawing.Size(75, 29);
            this.numRunCurrent.TabIndex = 223;
            // 
            // label15
            // 
            this.label15.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label15.Location = new System.Drawing.Point(10, 185);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(213, 28);
            this.label15.TabIndex = 225;
            this.label15.Text = "4. Stop Current";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numCurrentGain
            // 
            this.numCurrentGain.Location = new System.Drawing.Point(225, 125);
            this.numCurrentGain.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.numCurrentGain.Maximum = new decimal(new int[] {
            31,
            0,
            0,
            0});
            this.numCurrentGain.Name = "numCurrentGain";
            this.numCurrentGain.Size = new System.Drawing.Size(75, 29);
            this.numCurrentGain.TabIndex = 226;
            // 
            // numStopCurrent
            // 
            this.numStopCurrent.Location = new System.Drawing.Point(225, 185);
            this.numStopCurrent.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.numStopCurrent.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numStopCurrent.Name = "numStopCurrent";
            this.numStopCurrent.Size = new System.Drawing.Size(75, 29);
            this.numStopCurrent.TabIndex = 224;
            // 
            // label4
            // 
            this.label4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label4.Location = new System.Drawing.Point(10, 95);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(213, 28);
            this.label4.TabIndex = 229;
            this.label4.Text = "1. Motor Resolution (PPR)";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label14
            // 
            this.label14.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label14.Location = new System.Drawing.Point(10, 155);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(213, 28);
            this.label14.TabIndex = 227;
            this.label14.Text = "3. Run Current";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbMotorResolution
            // 
            this.cmbMotorResolution.FormattingEnabled = true;
            this.cmbMotorResolution.Location = new System.Drawing.Point(225, 95);
            this.cmbMotorResolution.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cmbMotorResolution.Name = "cmbMotorResolution";
            this.cmbMotorResolution.Size = new System.Drawing.Size(75, 29);
            this.cmbMotorResolution.TabIndex = 230;
            // 
            // SettingsFormOpenLoop
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 21F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(335, 425);
            this.Name = "SettingsFormOpenLoop";
            this.Text = "SettingsUserCtrlOpenLoop";
            this.PageOther.ResumeLayout(false);
            this.PageMotor.ResumeLayout(false);
            this.PageMotor.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.warningProvider)).EndInit();
            this.tabControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numPositionWindow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPowerDownDelay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRunCurrent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCurrentGain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numStopCurrent)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Label label13;
        /// <summary>
        /// With a designer Minimum and Value of 10, a newly built form shows 10 until settings are
        /// loaded.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numPowerDownDelay;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.NumericUpDown numRunCurrent;
        private System.Windows.Forms.Label label15;
        /// <summary>
        /// Its designer Maximum of 31 matches the bound in GetRange and NumericUpDown_ValueChanged.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numCurrentGain;
        private System.Windows.Forms.NumericUpDown numStopCurrent;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ComboBox cmbMotorResolution;
        /// <summary>
        /// Starts null and is not assigned in InitializeComponent, so Dispose skips it unless
        /// something sets it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
    }

  

}
