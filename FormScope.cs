/*
 * Lets the user configure a drive's scope object, start and stop a capture, and plot the result.
 * The constructor copies the scope's current settings into the combo boxes, clamping each stored
 * index to the list range. Start writes the selections back, sets the command to 1 and starts a
 * 200 ms timer that polls the scope state. When the state reaches 3 the timer stops and each
 * channel's records are read into a fresh array; only a complete read replaces records and
 * repaints the plot panel. Stop sets the command to 0 and resets the label without reading the
 * state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MyDrive
{
    /// <summary>
    /// Scope window of a closed-loop K drive: sets up Cia402Scope (sampling time, the axis and
    /// record type of both channels, trigger), starts and stops a capture, follows its state and
    /// draws the 1024 records of both channels once the capture is done.
    /// </summary>
    public partial class FormScope : Form
    {
        /// <summary>
        /// An entry's position in this array is the record type code written to the scope, so the
        /// entries must stay in the scope's numbering order.
        /// </summary>
        private static readonly string[] RecordTypes = {
            "6062h Position demand", "6064h Position actual", "606Ch Velocity actual",
            "60F4h Following error", "2034h Current scale", "60FDh Digital inputs" };
        /// <summary>
        /// Indexed by the state byte the scope reports. Index 3 is the finished state that triggers
        /// reading.
        /// </summary>
        private static readonly string[] States = { "Idle", "Waiting for trigger", "Recording", "Done" };
        private static readonly Color[] ChannelColors = { Color.Blue, Color.Red };

        private Cia402Scope scope;
        /// <summary>
        /// Stays null until a capture has been read completely, so the plot stays blank until then.
        /// Each successful read replaces the whole array.
        /// </summary>
        private int[][] records = null;

        public FormScope(ECatSlave slave)
        {
            scope = slave.mScope;
            InitializeComponent();
            for (int i = 0; i < 10; i++) cmbTiming.Items.Add((i + 1) + " ms");
            foreach (Cia402Axis axis in scope.prpObjC402Axes)
            {
                cmbCh0Axis.Items.Add(axis.prpStrAlias);
                cmbCh1Axis.Items.Add(axis.prpStrAlias);
            }
            cmbCh0Type.Items.AddRange(RecordTypes);
            cmbCh1Type.Items.AddRange(RecordTypes);
            cmbTriggerSource.Items.AddRange(new object[] { "Immediate", "Channel 0", "Channel 1" });
            cmbTriggerCondition.Items.AddRange(new object[] { "Rising", "Falling" });

            // Clamping keeps a stored value beyond the list at the last entry instead of throwing.
            // For example, a timing select of 12 with ten entries selects index 9, which is 10 ms.
            cmbTiming.SelectedIndex = Math.Min((int)scope.prpU8TimingSelect, cmbTiming.Items.Count - 1);
            cmbCh0Axis.SelectedIndex = Math.Min((int)scope.prpU8Ch0AxisNo, cmbCh0Axis.Items.Count - 1);
            cmbCh0Type.SelectedIndex = Math.Min((int)scope.prpU8Ch0RecordType, RecordTypes.Length - 1);
            cmbCh1Axis.SelectedIndex = Math.Min((int)scope.prpU8Ch1AxisNo, cmbCh1Axis.Items.Count - 1);
            cmbCh1Type.SelectedIndex = Math.Min((int)scope.prpU8Ch1RecordType, RecordTypes.Length - 1);
            cmbTriggerSource.SelectedIndex = Math.Min((int)scope.prpU8TriggerSource, 2);
            cmbTriggerCondition.SelectedIndex = Math.Min((int)scope.prpU8TriggerCondition, 1);
            // The control's range is the full Int32 range, so any stored compare value fits.
            numCompareValue.Value = scope.prpI32CompareValue;
        }

        public void SetControlsEnabled(bool enabled)
        {
            // Only disabling stops the polling. Enabling again leaves the timer stopped until
            // Start is pressed, and Start and Stop are disabled with the panel because they sit
            // inside it.
            if (!enabled) timerState.Stop();
            panelSettings.Enabled = enabled;
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            scope.prpU8TimingSelect = (byte)cmbTiming.SelectedIndex;
            scope.prpU8Ch0AxisNo = (byte)cmbCh0Axis.SelectedIndex;
            scope.prpU8Ch0RecordType = (byte)cmbCh0Type.SelectedIndex;
            scope.prpU8Ch1AxisNo = (byte)cmbCh1Axis.SelectedIndex;
            scope.prpU8Ch1RecordType = (byte)cmbCh1Type.SelectedIndex;
            scope.prpU8TriggerSource = (byte)cmbTriggerSource.SelectedIndex;
            scope.prpU8TriggerCondition = (byte)cmbTriggerCondition.SelectedIndex;
            scope.prpI32CompareValue = (int)numCompareValue.Value;
            // All settings are written before the command, so the capture starts with the values
            // now shown. The timer then polls the state.
            scope.prpU8Command = 1;
            timerState.Start();
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            scope.prpU8Command = 0;
            timerState.Stop();
            lblState.Text = States[0];
        }

        private void timerState_Tick(object sender, EventArgs e)
        {
            byte state = scope.prpU8State;
            // A state past the end of the States table is shown as its raw number rather than
            // throwing.
            lblState.Text = state < States.Length ? States[state] : state.ToString();
            if (state != 3) return;

            timerState.Stop();
            // Records go into a local array first, so a failed read leaves the previous plot in
            // place.
            int[][] read = new int[CS_SCOPE_CONST_DEF.CST_u8MaxChannelNum][];
            for (byte ch = 0; ch < read.Length; ch++)
            {
                ENU_SCOPE_STATUS status = scope.funGetRecordsFromMbus(ch);
                read[ch] = new int[CS_SCOPE_CONST_DEF.CST_u16ScopeMaxRecordSize];
                // The loop stops at the first error status, so the message below reports the first
                // failing call.
                for (ushort i = 0; status == ENU_SCOPE_STATUS.NO_ERROR && i < read[ch].Length; i++)
                    status = scope.funGetRecord(ch, i, ref read[ch][i]);
                if (status != ENU_SCOPE_STATUS.NO_ERROR)
                {
                    MessageBox.Show("Scope: " + status, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            records = read;
            plot.Invalidate();
        }

        private void plot_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.Clear(Color.White);
            if (records == null) return;
            // The bounds are long so that max - min and the widening below cannot overflow Int32
            // when the values span its full range.
            long min = long.MaxValue, max = long.MinValue;
            foreach (int[] ch in records)
                foreach (int v in ch) { min = Math.Min(min, v); max = Math.Max(max, v); }
            // A flat trace would give a zero range and a division by zero. Widening the range by
            // one each way draws the trace centred.
            if (max == min) { max++; min--; }
            int w = plot.ClientSize.Width - 1, h = plot.ClientSize.Height - 1;
            for (int c = 0; c < records.Length; c++)
            {
                PointF[] pts = new PointF[records[c].Length];
                for (int i = 0; i < pts.Length; i++)
                    pts[i] = new PointF(i * (float)w / (pts.Length - 1), (float)(h - (records[c][i] - min) * h / (double)(max - min)));
                using (Pen pen = new Pen(ChannelColors[c]))
                    e.Graphics.DrawLines(pen, pts);
            }
        }
    }
}
