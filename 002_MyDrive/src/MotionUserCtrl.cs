using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MyDrive
{
    /// <summary>
    /// Axis window shared by the K and M series: servo on/off, relative or absolute moves of
    /// MoveDist, stop, position reset and repeated back-and-forth moves. Derived classes add the
    /// live status and poll it in timer1_Tick; they start timerRepeat when a target is reached.
    /// </summary>
    public class MotionUserCtrl : Form
    {
        protected Axis axis;
        protected bool isWaitingMove = false;
        protected readonly Color ServoOnColor = Color.LimeGreen;
        protected readonly Color ServoOffColor = SystemColors.Control;
        /// <summary>Sign of the last move, so a repeat goes back the other way.</summary>
        private int lastDirection = 1;

        protected Panel panel1;
        protected Button btnMoveCW;
        protected Button btnMoveCCW;
        protected Button btnStop;
        protected Button btnReset;
        protected Button btnSVON;
        protected ComboBox cmbMoveMode;
        protected CheckBox chkMoveRepeat;
        protected TextBox txtTargetPosition;
        protected TextBox txtMaxVel;
        protected TextBox txtTacc;
        protected TextBox txtTdec;
        protected Label lblTargetPosition;
        protected Label lblMaxVel;
        protected Label lblTacc;
        protected Label lblTdec;
        protected Label lblTargetPositionUnit;
        protected Label lblMaxVelUnit;
        protected Label lblTaccUnit;
        protected Label lblTdecUnit;
        protected ErrorProvider errorProvider;
        protected Timer timer1;
        protected Timer timerRepeat;
        private IContainer components = new Container();

        public MotionUserCtrl()
        {
            InitializeComponent();
        }

        public MotionUserCtrl(Slave slave, byte axisNo) : this()
        {
            axis = slave.Axes[axisNo];
            txtTargetPosition.Text = axis.MoveDist.ToString();
            txtMaxVel.Text = axis.MaxVel.ToString();
            txtTacc.Text = axis.Tacc.ToString();
            txtTdec.Text = axis.Tdec.ToString();
            cmbMoveMode.SelectedIndex = axis.MoveMode;
            chkMoveRepeat.Checked = axis.RepeatEnabled;
            cmbMoveMode.SelectedIndexChanged += cmbMoveMode_SelectedIndexChanged;
            chkMoveRepeat.CheckedChanged += chkMoveRepeat_CheckedChanged;
        }

        public virtual void SetControlsEnabled(bool isOP)
        {
            timer1.Enabled = panel1.Enabled = isOP;
        }

        protected virtual void timer1_Tick(object sender, EventArgs e)
        {
        }

        /// <summary>The move buttons work only while the servo is on.</summary>
        protected void EnableOperation(bool isSVON)
        {
            btnMoveCW.Enabled = btnMoveCCW.Enabled = btnStop.Enabled = btnReset.Enabled = isSVON;
        }

        private void Run(Action action)
        {
            try
            {
                action();
            }
            catch (ApplicationException ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void MoveBy(int direction)
        {
            lastDirection = direction;
            isWaitingMove = true;
            axis.Move(direction * axis.MoveDist);
        }

        private void btnSVON_Click(object sender, EventArgs e)
        {
            Run(() => { if (axis.GetServoON()) axis.SVOFF(); else axis.SVON(); });
        }

        private void btnMoveCW_Click(object sender, EventArgs e) { Run(() => MoveBy(1)); }

        private void btnMoveCCW_Click(object sender, EventArgs e) { Run(() => MoveBy(-1)); }

        private void btnStop_Click(object sender, EventArgs e) { Run(axis.Stop); }

        private void btnReset_Click(object sender, EventArgs e) { Run(axis.ResetPosition); }

        private void timerRepeat_Tick(object sender, EventArgs e)
        {
            timerRepeat.Stop();
            Run(() => MoveBy(-lastDirection));
        }

        private void cmbMoveMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            axis.MoveMode = (byte)cmbMoveMode.SelectedIndex;
        }

        private void chkMoveRepeat_CheckedChanged(object sender, EventArgs e)
        {
            axis.RepeatEnabled = chkMoveRepeat.Checked;
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                TextBox_Leave(sender, e);
        }

        /// <summary>
        /// Hands the box's text to its axis setting; a value the parse or the setter refuses is
        /// shown on the box and the axis keeps its value.
        /// </summary>
        private void TextBox_Leave(object sender, EventArgs e)
        {
            TextBox tb = (TextBox)sender;
            if (axis == null) return;
            try
            {
                if (tb == txtTargetPosition) axis.MoveDist = int.Parse(tb.Text);
                else if (tb == txtMaxVel) axis.MaxVel = uint.Parse(tb.Text);
                else if (tb == txtTacc) axis.Tacc = double.Parse(tb.Text);
                else if (tb == txtTdec) axis.Tdec = double.Parse(tb.Text);
                errorProvider.SetError(tb, "");
            }
            catch (Exception ex) when (ex is FormatException || ex is OverflowException || ex is ArgumentOutOfRangeException)
            {
                errorProvider.SetError(tb, ex.Message);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) components.Dispose();
            base.Dispose(disposing);
        }

        private Label NewLabel(string text, int x, int y, int width)
        {
            return new Label { Text = text, Location = new Point(x, y), Size = new Size(width, 29), TextAlign = ContentAlignment.MiddleLeft };
        }

        private TextBox NewTextBox(int y)
        {
            TextBox tb = new TextBox { Location = new Point(225, y), Size = new Size(97, 29), TextAlign = HorizontalAlignment.Right };
            tb.Leave += TextBox_Leave;
            tb.KeyDown += TextBox_KeyDown;
            return tb;
        }

        private Button NewButton(string text, int x, int y, int width, EventHandler click)
        {
            Button btn = new Button { Text = text, Location = new Point(x, y), Size = new Size(width, 33), UseVisualStyleBackColor = true };
            btn.Click += click;
            return btn;
        }

        private void InitializeComponent()
        {
            errorProvider = new ErrorProvider(components);
            timer1 = new Timer(components) { Interval = 100 };
            timerRepeat = new Timer(components) { Interval = 500 };
            timer1.Tick += (s, e) => timer1_Tick(s, e);
            timerRepeat.Tick += timerRepeat_Tick;
            ((ISupportInitialize)errorProvider).BeginInit();
            SuspendLayout();

            lblTargetPosition = NewLabel("Target Position", 10, 165, 212);
            lblMaxVel = NewLabel("Max. Velocity", 10, 196, 212);
            lblTacc = NewLabel("Acceleration Time", 10, 227, 212);
            lblTdec = NewLabel("Deceleration Time", 10, 258, 212);
            foreach (Label lbl in new[] { lblTargetPosition, lblMaxVel, lblTacc, lblTdec })
                lbl.BorderStyle = BorderStyle.Fixed3D;
            lblTargetPositionUnit = NewLabel("pulses", 324, 165, 56);
            lblMaxVelUnit = NewLabel("PPS", 324, 196, 56);
            lblTaccUnit = NewLabel("sec", 324, 227, 56);
            lblTdecUnit = NewLabel("sec", 324, 258, 56);
            txtTargetPosition = NewTextBox(165);
            txtMaxVel = NewTextBox(196);
            txtTacc = NewTextBox(227);
            txtTdec = NewTextBox(258);
            cmbMoveMode = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(18, 297), Size = new Size(107, 29) };
            cmbMoveMode.Items.AddRange(new object[] { "Relative", "Absolute" });
            chkMoveRepeat = new CheckBox { Text = "Repeat", Location = new Point(134, 298), Size = new Size(100, 27) };
            btnMoveCCW = NewButton("CCW", 18, 334, 75, btnMoveCCW_Click);
            btnStop = NewButton("Stop", 97, 334, 75, btnStop_Click);
            btnMoveCW = NewButton("CW", 176, 334, 75, btnMoveCW_Click);
            btnReset = NewButton("Reset", 261, 334, 75, btnReset_Click);
            btnSVON = NewButton("ON", 384, 355, 94, btnSVON_Click);
            btnSVON.UseVisualStyleBackColor = false;
            btnSVON.BackColor = ServoOffColor;
            EnableOperation(false);

            panel1 = new Panel { Location = new Point(0, 0), Size = new Size(470, 398) };
            panel1.SuspendLayout();
            panel1.Controls.AddRange(new Control[] {
                lblTargetPosition, lblMaxVel, lblTacc, lblTdec,
                lblTargetPositionUnit, lblMaxVelUnit, lblTaccUnit, lblTdecUnit,
                txtTargetPosition, txtMaxVel, txtTacc, txtTdec,
                cmbMoveMode, chkMoveRepeat, btnMoveCCW, btnStop, btnMoveCW, btnReset, btnSVON });

            Font = new Font("Segoe UI", 12F);
            AutoScaleMode = AutoScaleMode.Font;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            ClientSize = new Size(470, 398);
            Controls.Add(panel1);
            Name = "MotionUserCtrl";
            ((ISupportInitialize)errorProvider).EndInit();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ResumeLayout(false);
        }
    }
}
