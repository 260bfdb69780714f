using System;
using System.Drawing;
using System.Windows.Forms;

namespace MyDrive
{
    /// <summary>
    /// Axis window shared by the K and M series: servo on/off, relative or absolute moves of
    /// MoveDist, stop, position reset and repeated back-and-forth moves. Derived classes add the
    /// live status and poll it in timer1_Tick; they start timerRepeat when a target is reached.
    /// </summary>
    public partial class MotionUserCtrl : Form
    {
        protected Axis axis;
        protected bool isWaitingMove = false;
        protected readonly Color ServoOnColor = Color.LimeGreen;
        protected readonly Color ServoOffColor = SystemColors.Control;
        /// <summary>Sign of the last move, so a repeat goes back the other way.</summary>
        private int lastDirection = 1;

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
    }
}
