/*
 * Shows closed-loop motor settings on the inherited motor and other pages, and turns each edit
 * back into stored and axis values. The constructor fills both resolution lists and sets the gain
 * step. It then calls datainit and hooks each editable control. The two change overrides check
 * each value against the limits that GetRange reports and convert units, such as percent to a
 * 0..255 byte and decimal gain to 16.16 fixed point. They store the result in the settings object;
 * every numeric field except deviation is also written to the axis. UpdateSettingsTabPage reverses
 * the conversions for display, and ClearMotorSettings blanks every field.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;

namespace MyDrive
{
    /// <summary>
    /// Closed-loop variant of the settings form: adds encoder and command resolution, closed-loop
    /// current, ramp, position gain and deviation fields, range-checks each edit, and writes it to
    /// the motor settings and, for most fields, to the axis.
    /// </summary>
    public class SettingsFormCloseLoop : SettingsForm
    {
        private Label label13;
        private Label label9;
        private NumericUpDown numCurrentUpSpeed;
        private Label label11;
        private NumericUpDown numPositionGain;
        private Label label22;
        private NumericUpDown numCurrentDownSpeed;
        private NumericUpDown numMaximumCurrent;
        private Label label15;
        private NumericUpDown numRunCurrentGain;
        private NumericUpDown numMinimumCurrent;
        private Label label4;
        private Label label14;
        /// <summary>
        /// cmbCommandResolution and numPositionWindow are used below but not declared in this
        /// class, so they come from SettingsForm; this field pairs with the former on the motor
        /// page.
        /// </summary>
        private ComboBox cmbEncoderResolution;
        private Label label1;
        private NumericUpDown numMaxDeviation;
        /// <summary>
        /// InitializeComponent here never assigns this, so Dispose skips it unless something else
        /// fills it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Builds the controls only: no resolution items, gain increment, datainit call or change
        /// hooks are set up on this path.
        /// </summary>
        public SettingsFormCloseLoop()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Both resolution lists are filled from the same supported values, so the two boxes always
        /// offer identical choices.
        /// </summary>
        public SettingsFormCloseLoop(Slave slave)
             : base (slave)
        {
            // Must run first, because the combos and numeric boxes are null until it creates them.
            InitializeComponent();
            for (int i = 0; i < supportedEncoderResolution.Length; i++)
            {
                cmbEncoderResolution.Items.Add(supportedEncoderResolution[i]);
                cmbCommandResolution.Items.Add(supportedEncoderResolution[i]);
            }
            // One step is 100/65536, i.e. 100 raw units of the 16.16 fixed-point gain sent to the
            // axis.
            numPositionGain.Increment = 0.00152587890625m;
            // Runs after the lists and increment are in place and before any control is hooked.
            datainit();
            // Hooks every editable control into the base change handling; a control left out here
            // would be shown but never stored or sent.
            ValueChanged_Event(cmbEncoderResolution);
            ValueChanged_Event(cmbCommandResolution);
            ValueChanged_Event(numRunCurrentGain);
            ValueChanged_Event(numMaximumCurrent);
            ValueChanged_Event(numMinimumCurrent);
            ValueChanged_Event(numCurrentUpSpeed);
            ValueChanged_Event(numCurrentDownSpeed);
            ValueChanged_Event(numPositionGain);
            ValueChanged_Event(numPositionWindow);
            ValueChanged_Event(numMaxDeviation);
        }

        /// <summary>
        /// Only these three fields carry a warning marker, matching the fields that ValueChanged
        /// compares against defaults.
        /// </summary>
        protected override void warningUpdate(WarningActState warningActState)
        {
            warningUpdate(cmbEncoderResolution, warningActState);
            warningUpdate(cmbCommandResolution, warningActState);
            warningUpdate(numMaxDeviation, warningActState);
        }

        /// <summary>
        /// True when the stored value differs from the axis default; controls not listed here are
        /// never reported as changed.
        /// </summary>
        protected override bool ValueChanged(Control ctrl)
        {
            // Any control other than the three compared below falls through and reports false.
            bool result = false;
            if (ctrl == cmbEncoderResolution)
            {
                result = CurrentMotorSetting.EncoderIncrements != axis.DefaultMotorSettings.EncoderIncrements;
            }
            else if (ctrl == cmbCommandResolution)
            {
                result = CurrentMotorSetting.CommandResolution != axis.DefaultMotorSettings.CommandResolution;
            }
            else if (ctrl == numMaxDeviation)
            {
                result = CurrentMotorSetting.MaxDeviation != axis.DefaultMotorSettings.MaxDeviation;
            }
            return result;
        }

        /// <summary>
        /// Fills the controls from stored settings, reversing the unit conversions done when
        /// editing.
        /// </summary>
        protected override void UpdateSettingsTabPage(MotorSettings settings)
        {
            // The base fills its own fields first; this override then sets the closed-loop ones.
            base.UpdateSettingsTabPage(settings);
            cmbEncoderResolution.Text = settings.EncoderIncrements.ToString();
            cmbCommandResolution.Text = settings.CommandResolution.ToString();
            numMaximumCurrent.Value = MotorSettings.GetClosedLoopCurrentRatio(settings.ClosedLoopMaximumCurrent);
            numMinimumCurrent.Value = MotorSettings.GetClosedLoopCurrentRatio(settings.ClosedLoopMinimumCurrent);
            // Setting Value outside a box's designer limits throws ArgumentOutOfRangeException,
            // so, for example, a stored up speed of 0 fails here because that box's minimum is
            // 1000.
            numRunCurrentGain.Value = settings.ClosedLoopRunCurrentGain;
            numCurrentUpSpeed.Value = settings.ClosedLoopCurrentSpeedUp;
            numCurrentDownSpeed.Value = settings.ClosedLoopCurrentSpeedDown;
            // Stored gain is 16.16 fixed point: 65536 shows as 1.000, 655 as about 0.010.
            numPositionGain.Value = (decimal)settings.ClosedLoopPositionGain / 65536;

            numPositionWindow.Value = settings.PositionWindow;
            numMaxDeviation.Value = settings.MaxDeviation;
        }

        /// <summary>
        /// Empty text blanks the numeric boxes; SelectedIndex -1 clears the combo selections.
        /// </summary>
        protected override void ClearMotorSettings()
        {
            base.ClearMotorSettings();
            cmbEncoderResolution.SelectedIndex = -1;
            cmbCommandResolution.SelectedIndex = -1;
            numRunCurrentGain.Text = "";
            numMaximumCurrent.Text = "";
            numMinimumCurrent.Text = "";
            numCurrentUpSpeed.Text = "";
            numCurrentDownSpeed.Text = "";
            numPositionGain.Text = "";

            numPositionWindow.Text = "";
            numMaxDeviation.Text = "";
        }

        /// <summary>
        /// Throws on out-of-range input so the caller can report GetRange; the settings are left
        /// unchanged in that case.
        /// </summary>
        protected override void ComboBox_ValueChanged(MotorSettings currentMotor, ComboBox cmb)
        {
            // Only the two resolution combos are handled; any other combo is ignored without
            // error.
            if (cmb == cmbEncoderResolution)
            {
                // Non-numeric or empty text makes Convert throw before the range check is reached.
                uint resolution = Convert.ToUInt32(cmbEncoderResolution.Text);
                // Both bounds are inclusive: 400 throws, while 401 and 51200 are stored. Negative
                // text such as "-5" throws an OverflowException in Convert before this check.
                if (resolution < 401 || resolution > 51200)
                    throw new ArgumentOutOfRangeException("Encoder Resolution", GetRange(cmb));
                else
                    currentMotor.EncoderIncrements = resolution;
            }
            else if (cmb == cmbCommandResolution)
            {
                // Same parsing and limits as the encoder branch, stored in CommandResolution;
                // neither combo branch writes to the axis.
                uint resolution = Convert.ToUInt32(cmbCommandResolution.Text);
                if (resolution < 401 || resolution > 51200)
                    throw new ArgumentOutOfRangeException("Command Resolution", GetRange(cmb));
                else
                    currentMotor.CommandResolution = resolution;
            }
        }

        /// <summary>
        /// Each branch validates one control, stores the converted value in the motor settings,
        /// then pushes it to the axis.
        /// </summary>
        protected override void NumericUpDown_ValueChanged(MotorSettings currentMotor, NumericUpDown num)
        {
            // Exactly one branch runs per call; an unlisted NumericUpDown changes nothing.
            if (num == numRunCurrentGain)
            {
                // Convert.ToByte rounds the decimal and throws on negatives, so only the upper
                // bound needs checking.
                byte cur = Convert.ToByte(numRunCurrentGain.Value);
                if (cur > 31)
                    throw new ArgumentOutOfRangeException("Run Current Gain", GetRange(num));
                else
                {
                    currentMotor.ClosedLoopRunCurrentGain = cur;
                    // Init gain follows run gain at two thirds, e.g. 31 gives 20.67, rounded to
                    // 21. cur*2/3 never ends in .5, so rounding ties cannot occur.
                    byte init = (byte)Math.Round(cur * 2.0D / 3);   //init = 2/3 of Run
                    currentMotor.ClosedLoopInitCurrentGain = init;

                    // The settings object is updated before the axis, and both gains go to the
                    // axis together.
                    axis.RunCurrentGain = cur;
                    axis.InitCurrentGain = init;
                }
            }
            else if (num == numMaximumCurrent)
            {
                // The limits match the designer defaults of 0..100 for this box, since it sets no
                // Minimum or Maximum.
                short cur = Convert.ToInt16(numMaximumCurrent.Value);
                if (cur > 100 || cur < 0)
                    throw new ArgumentOutOfRangeException("Max. Current Ratio", GetRange(num));
                else
                {
                    // Percent is scaled to a 0..255 byte: 100 gives 255, and 50 gives 127.5, which
                    // Math.Round (round-half-to-even) turns into 128.
                    currentMotor.ClosedLoopMaximumCurrent = (byte)Math.Round(cur *255.0/ 100);

                    // The axis receives the scaled byte, not the percent.
                    axis.MaximumCurrent = currentMotor.ClosedLoopMaximumCurrent;
                }
            }
            else if (num == numMinimumCurrent)
            {
                short cur = Convert.ToInt16(numMinimumCurrent.Value);
                if (cur > 100 || cur < 0)
                    throw new ArgumentOutOfRangeException("Min. Current Ratio", GetRange(num));
                else
                {
                    // Same scaling as the maximum, e.g. 20% gives 51.
                    currentMotor.ClosedLoopMinimumCurrent = (byte)Math.Round(cur *255.0/ 100);

                    axis.MinimumCurrent = currentMotor.ClosedLoopMinimumCurrent;
                }
            }
            else if (num == numCurrentUpSpeed)
            {
                uint speed = Convert.ToUInt32(numCurrentUpSpeed.Value);
                // Inclusive limits, matching the designer Minimum and Maximum of both speed boxes.
                if (speed < 1000 || speed > 10000)
                    throw new ArgumentOutOfRangeException("Current Up Speed", GetRange(num));
                else
                {
                    currentMotor.ClosedLoopCurrentSpeedUp = speed;

                    // Up and down speeds go to separate axis properties, but they share the same
                    // checks and range text.
                    axis.CurrentUpSpeed = speed;
                }
            }
            else if (num == numCurrentDownSpeed)
            {
                uint speed = Convert.ToUInt32(numCurrentDownSpeed.Value);
                if (speed < 1000 || speed > 10000)
                    throw new ArgumentOutOfRangeException("Current Down Speed", GetRange(num));
                else
                {
                    currentMotor.ClosedLoopCurrentSpeedDown = speed;

                    axis.CurrentDownSpeed = speed;
                }
            }
            else if (num == numPositionGain)
            {
                // The range is checked on the decimal before scaling, so the smallest raw value
                // produced is 656.
                if (numPositionGain.Value < 0.01M || numPositionGain.Value > 10.00M)
                    throw new ArgumentOutOfRangeException("Position Gain", GetRange(num));
                else
                {
                    // Ceiling keeps any non-zero entry from truncating downward, e.g. 0.01 * 65536
                    // = 655.36 becomes 656.
                    uint gain = (uint)Math.Ceiling(numPositionGain.Value * 65536);
                    // Writes back the value the axis will actually use, so the box shows the
                    // quantized gain, about 0.0100 for 656.
                    numPositionGain.Value = (decimal)gain / 65536;
                    currentMotor.ClosedLoopPositionGain = gain;

                    axis.PositionGain = gain;
                }
            }
            else if (num == numPositionWindow)
            {
                // Convert.ToUInt32 throws OverflowException for values outside 0..4294967295
                // before the comparison runs.
                uint pw = Convert.ToUInt32(numPositionWindow.Value);
                if (pw > UInt32.MaxValue)
                    throw new ArgumentOutOfRangeException("Position Window", GetRange(num));
                else
                {
                    currentMotor.PositionWindow = pw;

                    axis.PositionWindow = pw;
                }
            }
            else if (num == numMaxDeviation)
            {
                // No else follows, so the store below runs only when the check passes.
                uint md = Convert.ToUInt32(numMaxDeviation.Value);
                if (md > 65535)
                    throw new ArgumentOutOfRangeException("Following Error", GetRange(num));
                // Stored in the settings only; this branch makes no axis write.
                currentMotor.MaxDeviation = md;
            }
        }

        /// <summary>
        /// Text shown with range errors; it must agree with the limits checked in the two
        /// ValueChanged handlers above. Controls not listed here get an empty string.
        /// </summary>
        protected override string GetRange(Control ctrl)
        {
            // The empty default is also returned for the base's own controls.
            string range = "";
            // Both combos share one limit pair, matching the checks in ComboBox_ValueChanged.
            if (ctrl == cmbEncoderResolution || ctrl == cmbCommandResolution)
                range = "Range: 401...51200";
            else if (ctrl == numMaxDeviation)
                range = "Range: 0...65535";
            else if (ctrl == numRunCurrentGain)
                range = "Range: 0...31";
            else if (ctrl == numMaximumCurrent)
                range = "Range: 0...100 (%)";
            else if (ctrl == numMinimumCurrent)
                range = "Range: 0...100 (%)";
            else if (ctrl == numCurrentUpSpeed)
                range = "Range: 1000...10000";
            else if (ctrl == numCurrentDownSpeed)
                range = "Range: 1000...10000";
            else if (ctrl == numPositionGain)
                range = "Range: 0.01...10.00";
            else if (ctrl == numPositionWindow)
                range = "Range: 0..." + numPositionWindow.Maximum;

            return range;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the container is released here; the controls themselves go through
            // base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label13 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.numCurrentUpSpeed = new System.Windows.Forms.NumericUpDown();
            this.label11 = new System.Windows.Forms.Label();
            this.numPositionGain = new System.Windows.Forms.NumericUpDown();
            this.label22 = new System.Windows.Forms.Label();
            this.numCurrentDownSpeed = new System.Windows.Forms.NumericUpDown();
            this.numMaximumCurrent = new System.Windows.Forms.NumericUpDown();
            this.label15 = new System.Windows.Forms.Label();
            this.numRunCurrentGain = new System.Windows.Forms.NumericUpDown();
            this.numMinimumCurrent = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.cmbEncoderResolution = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.numMaxDeviation = new System.Windows.Forms.NumericUpDown();
            this.PageOther.SuspendLayout();
            this.PageMotor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.warningProvider)).BeginInit();
            this.tabControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPositionWindow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCurrentUpSpeed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPositionGain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCurrentDownSpeed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaximumCurrent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRunCurrentGain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinimumCurrent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxDeviation)).BeginInit();
            this.SuspendLayout();
            // 
            // PageOther
            // 
            this.PageOther.Controls.Add(this.label1);
            this.PageOther.Controls.Add(this.numMaxDeviation);
            this.PageOther.Controls.SetChildIndex(this.numMaxDeviation, 0);
            this.PageOther.Controls.SetChildIndex(this.label1, 0);
            this.PageOther.Controls.SetChildIndex(this.cmbCommandResolution, 0);
            this.PageOther.Controls.SetChildIndex(this.numPositionWindow, 0);
            // 
            // PageMotor
            // 
            this.PageMotor.Controls.Add(this.label13);
            this.PageMotor.Controls.Add(this.label9);
            this.PageMotor.Controls.Add(this.numCurrentUpSpeed);
            this.PageMotor.Controls.Add(this.label11);
            this.PageMotor.Controls.Add(this.numPositionGain);
            this.PageMotor.Controls.Add(this.label22);
            this.PageMotor.Controls.Add(this.numCurrentDownSpeed);
            this.PageMotor.Controls.Add(this.numMaximumCurrent);
            this.PageMotor.Controls.Add(this.label15);
            this.PageMotor.Controls.Add(this.numRunCurrentGain);
            this.PageMotor.Controls.Add(this.numMinimumCurrent);
            this.PageMotor.Controls.Add(this.label4);
            this.PageMotor.Controls.Add(this.label14);
            this.PageMotor.Controls.Add(this.cmbEncoderResolution);
            this.PageMotor.Controls.SetChildIndex(this.cmbEncoderResolution, 0);
            this.PageMotor.Controls.SetChildIndex(this.label14, 0);
            this.PageMotor.Controls.SetChildIndex(this.label4, 0);
            this.PageMotor.Controls.SetChildIndex(this.numMinimumCurrent, 0);
            this.PageMotor.Controls.SetChildIndex(this.numRunCurrentGain, 0);
            this.PageMotor.Controls.SetChildIndex(this.label15, 0);
            this.PageMotor.Controls.SetChildIndex(this.numMaximumCurrent, 0);
            this.PageMotor.Controls.SetChildIndex(this.numCurrentDownSpeed, 0);
            this.PageMotor.Controls.SetChildIndex(this.label22, 0);
            this.PageMotor.Controls.SetChildIndex(this.numPositionGain, 0);
            this.PageMotor.Controls.SetChildIndex(this.label11, 0);
            this.PageMotor.Controls.SetChildIndex(this.numCurrentUpSpeed, 0);
            this.PageMotor.Controls.SetChildIndex(this.label9, 0);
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
            this.label13.TabIndex = 236;
            this.label13.Text = "5. Current Up Speed";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label9
            // 
            this.label9.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label9.Location = new System.Drawing.Point(10, 275);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(213, 28);
            this.label9.TabIndex = 237;
            this.label9.Text = "7. Position Gain";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numCurrentUpSpeed
            // 
            this.numCurrentUpSpeed.Location = new System.Drawing.Point(225, 215);
            this.numCurrentUpSpeed.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.numCurrentUpSpeed.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numCurrentUpSpeed.Minimum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numCurrentUpSpeed.Name = "numCurrentUpSpeed";
            this.numCurrentUpSpeed.Size = new System.Drawing.Size(75, 29);
            this.numCurrentUpSpeed.TabIndex = 233;
            this.numCurrentUpSpeed.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            // 
            // label11
            // 
            this.label11.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label11.Location = new System.Drawing.Point(10, 245);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(213, 28);
            this.label11.TabIndex = 238;
            this.label11.Text = "6. Current Down Speed";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numPositionGain
            // 
            this.numPositionGain.DecimalPlaces = 3;
            this.numPositionGain.Location = new System.Drawing.Point(225, 275);
            this.numPositionGain.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.numPositionGain.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numPositionGain.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.numPositionGain.Name = "numPositionGain";
            this.numPositionGain.Size = new System.Drawing.Size(75, 29);
            this.numPositionGain.TabIndex = 234;
            this.numPositionGain.Value = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            // 
            // label22
            // 
            this.label22.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label22.Location = new System.Drawing.Point(10, 125);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(213, 28);
            this.label22.TabIndex = 230;
            this.label22.Text = "2. Run Current Gain";
            this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numCurrentDownSpeed
            // 
            this.numCurrentDownSpeed.Location = new System.Drawing.Point(225, 245);
            this.numCurrentDownSpeed.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.numCurrentDownSpeed.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numCurrentDownSpeed.Minimum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numCurrentDownSpeed.Name = "numCurrentDownSpeed";
            this.numCurrentDownSpeed.Size = new System.Drawing.Size(75, 29);
            this.numCurrentDownSpeed.TabIndex = 235;
            this.numCurrentDownSpeed.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            // 
            // numMaximumCurrent
            // 
            this.numMaximumCurrent.Location = new System.Drawing.Point(225, 155);
            this.numMaximumCurrent.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.numMaximumCurrent.Name = "numMaximumCurrent";
            this.numMaximumCurrent.Size = new System.Drawing.Size(75, 29);
            this.numMaximumCurrent.TabIndex = 225;
            // 
            // label15
            // 
            this.label15.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label15.Location = new System.Drawing.Point(10, 185);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(213, 28);
            this.label15.TabIndex = 227;
            this.label15.Text = "4. Min. Current Ratio (%)";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numRunCurrentGain
            // 
            this.numRunCurrentGain.Location = new System.Drawing.Point(225, 125);
            this.numRunCurrentGain.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.numRunCurrentGain.Maximum = new decimal(new int[] {
            31,
            0,
            0,
            0});
            this.numRunCurrentGain.Name = "numRunCurrentGain";
            this.numRunCurrentGain.Size = new System.Drawing.Size(75, 29);
            this.numRunCurrentGain.TabIndex = 228;
            // 
            // numMinimumCurrent
            // 
            this.numMinimumCurrent.Location = new System.Drawing.Point(225, 185);
            this.numMinimumCurrent.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.numMinimumCurrent.Name = "numMinimumCurrent";
            this.numMinimumCurrent.Size = new System.Drawing.Size(75, 29);
            this.numMinimumCurrent.TabIndex = 226;
            // 
            // label4
            // 
            this.label4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label4.Location = new System.Drawing.Point(10, 95);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(213, 28);
            this.label4.TabIndex = 231;
            this.label4.Text = "1. Encoder Resolution (PPR)";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label14
            // 
            this.label14.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label14.Location = new System.Drawing.Point(10, 155);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(213, 28);
            this.label14.TabIndex = 229;
            this.label14.Text = "3. Max. Current Ratio (%)";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbEncoderResolution
            // 
            this.cmbEncoderResolution.FormattingEnabled = true;
            this.cmbEncoderResolution.Location = new System.Drawing.Point(225, 95);
            this.cmbEncoderResolution.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cmbEncoderResolution.Name = "cmbEncoderResolution";
            this.cmbEncoderResolution.Size = new System.Drawing.Size(75, 29);
            this.cmbEncoderResolution.TabIndex = 232;
            // 
            // label1
            // 
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label1.Location = new System.Drawing.Point(10, 70);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(213, 28);
            this.label1.TabIndex = 237;
            this.label1.Text = "3. Max Deviation";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numMaxDeviation
            // 
            this.numMaxDeviation.Location = new System.Drawing.Point(225, 70);
            this.numMaxDeviation.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numMaxDeviation.Name = "numMaxDeviation";
            this.numMaxDeviation.Size = new System.Drawing.Size(75, 29);
            this.numMaxDeviation.TabIndex = 238;
            // 
            // SettingsFormCloseLoop
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 21F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(335, 425);
            this.Name = "SettingsFormCloseLoop";
            this.Text = "SettingFormCloseLoop";
            this.PageOther.ResumeLayout(false);
            this.PageMotor.ResumeLayout(false);
            this.PageMotor.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.warningProvider)).EndInit();
            this.tabControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numPositionWindow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCurrentUpSpeed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPositionGain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCurrentDownSpeed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaximumCurrent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRunCurrentGain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinimumCurrent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxDeviation)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
