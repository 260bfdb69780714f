/*
 * Displays a 16-bit status word as a single column of 14 labels, bit 0 at the bottom. SetMode
 * picks one of four label text rows, and Refresh colours each label by its bit. Labels whose text
 * names a fault-type flag turn red instead of green. The last painted word is cached so repeated
 * Refresh calls with the same value do nothing, and re-enabling the control drops that cache.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SvrK112TcAdsTest
{
    public class StatuswordCtrl : UserControl
    {
        private const int rowCnt = 14;
        private const int colCnt = 1;

        private readonly Color DisabledBackColor = Color.Gray;
        private readonly Color InactiveBackColor = Color.Gray;
        private readonly Color ActiveBackColor = Color.Green;
        private readonly Color ErrorBackColor = Color.Red;

        private Label[,] lblStswBit = new Label[rowCnt, colCnt];
        /// <summary>
        /// Row 0 holds short names; rows 1 to 3 hold long names that differ only in bits 10, 12 and
        /// 13. The column index is the bit number.
        /// </summary>
        private string[,] StswBitName = new string[4,rowCnt] {
                    { "rtso", "so", "oe", "f", "ve", "qs", "sod", "w", "r", "rm", 
                    "oms0", "ila", "oms1", "oms2" },
                    { "ready to switch on", "switched on", "operation enabled", "fault", "voltage enabled", "quick stop", 
                    "switch on disabled", "warning", "reserved", "remote", 
                    "target reached", "internal limit active", "homing attained", "homing error" },
                    { "ready to switch on", "switched on", "operation enabled", "fault", "voltage enabled", "quick stop", 
                    "switch on disabled", "warning", "reserved", "remote",
                    "target reached", "internal limit active", "set-point acknowledge", "following error" },
                    { "ready to switch on", "switched on", "operation enabled", "fault", "voltage enabled", "quick stop", 
                    "switch on disabled", "warning", "reserved", "remote", 
                    "-", "internal limit active", "drive follows command", "following error" }};
        /// <summary>
        /// 0x10000 is above any ushort, so the next Refresh never matches it and always repaints.
        /// </summary>
        private uint stsw_old = 0x10000;        // Meaningless STSW

        private IContainer components = null;

        public StatuswordCtrl()
        {
            InitializeComponent();

            SuspendLayout();

            int cellWidth, cellHeight;
            // Integer division with a 1-pixel gap: a height of 300 gives 300 / 14 - 1 = 20, so
            // each cell is 20 pixels tall and the column fills 14 * 21 = 294 pixels.
            cellWidth = ClientRectangle.Width / colCnt - 1;
            cellHeight = ClientRectangle.Height / rowCnt - 1;

            for (int i = 0; i < rowCnt; i++)
            {
                for (int j = 0; j < colCnt; j++)
                {
                    lblStswBit[i, j] = new Label();
                    // Starts with row 2's names, the same row SetMode picks for mode 1.
                    lblStswBit[i, j].Text = StswBitName[2, i];
                    lblStswBit[i, j].TextAlign = ContentAlignment.MiddleCenter;
                    lblStswBit[i, j].ForeColor = Color.White;
                    lblStswBit[i, j].BackColor = InactiveBackColor;
                    // The y position counts from the bottom, so bit 0 sits in the lowest cell and
                    // bit 13 in the top one.
                    lblStswBit[i, j].Location = new Point((cellWidth + 1) * j, (cellHeight + 1) * (rowCnt - i - 1));
                    lblStswBit[i, j].Size = new Size(cellWidth, cellHeight);
                    Controls.Add(lblStswBit[i, j]);
                }
            }

            this.EnabledChanged += new EventHandler(StatuswordCtrl_EnabledChanged);
            this.Resize += new EventHandler(StatuswordCtrl_Resize);

            ResumeLayout(false);
        }

        private void StatuswordCtrl_EnabledChanged(object sender, EventArgs e)
        {
            // The disabled colour and the inactive colour are both gray, so a disabled control
            // looks like one with every bit clear.
            if (!Enabled)
            {
                for (int j = 0; j < colCnt; j++)
                {
                    for (int i = 0; i < rowCnt; i++)
                    {
                        lblStswBit[i, j].BackColor = DisabledBackColor;
                    }
                }
            }
            else
                stsw_old = 0x10000;
        }

        /// <summary>
        /// Recomputes the same grid as the constructor for the new client size.
        /// </summary>
        private void StatuswordCtrl_Resize(object sender, EventArgs e)
        {
            SuspendLayout();

            int cellWidth, cellHeight;
            cellWidth = ClientRectangle.Width / colCnt - 1;
            cellHeight = ClientRectangle.Height / rowCnt - 1;

            for (int i = 0; i < rowCnt; i++)
            {
                for (int j = 0; j < colCnt; j++)
                {
                    lblStswBit[i, j].Location = new Point((cellWidth + 1) * j, (cellHeight + 1) * (rowCnt - i - 1));
                    lblStswBit[i, j].Size = new Size(cellWidth, cellHeight);
                }
            }

            ResumeLayout(false);
        }

        public void Refresh(ushort stsw)
        {
            // stsw is widened for the comparison, so it can never equal the 0x10000 cache value.
            if (stsw == stsw_old)
                return;

            stsw_old = stsw;
            for (int j = 0; j < colCnt; j++)
            {
                for (int i = 0; i < rowCnt; i++)
                {
                    // Bit i of the word drives label i. For example, 0x0008 sets only bit 3, which
                    // is "fault" in every row, so that label turns red.
                    if ((stsw & (1 << i)) != 0)
                    {
                        // This matches on the label text, full or short, so which bits can turn
                        // red depends on the mode last passed to SetMode.
                        if (lblStswBit[i, j].Text.Equals("fault") || lblStswBit[i, j].Text.Equals("internal limit active") || lblStswBit[i, j].Text.Equals("following error")
                            || lblStswBit[i, j].Text.Equals("homing error") || lblStswBit[i, j].Text.Equals("f") || lblStswBit[i, j].Text.Equals("ila"))
                            lblStswBit[i, j].BackColor = ErrorBackColor;
                        else
                            lblStswBit[i, j].BackColor = ActiveBackColor;
                    }
                    else
                        lblStswBit[i, j].BackColor = InactiveBackColor;
                }
            }
        }

        /// <summary>
        /// Mode 1 selects row 2, mode 6 the homing row 1, and mode 8 row 3. Any other mode shows
        /// row 0's short names. Only the text changes, so colours stay until the next Refresh with
        /// a different word.
        /// </summary>
        public void SetMode(System.SByte mode)
        {
            int row = 0;
            if (mode == 1)
                row = 2;
            else if (mode == 6)
                row = 1;
            else if (mode == 8)
                row = 3;

            for (int i = 0; i < rowCnt; i++)
            {
                for (int j = 0; j < colCnt; j++)
                {
                    lblStswBit[i, j].Text = StswBitName[row, i];
                }
            }
        }

        /// <summary>
        /// Disposes the components container created in InitializeComponent before the base
        /// dispose.
        /// </summary>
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
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
