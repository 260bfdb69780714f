/*
 * Shows an MNet slave's firmware version and starts a firmware update. The slave-taking
 * constructor reads the version once and writes it into the label. The update button asks for
 * confirmation and a .bin file, writes two registers on a connected link, and raises Disconnect so
 * the owner tears the link down. It then runs the update dialog on the port it read beforehand.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

namespace MyDrive
{
	public partial class MNetInfoUserCtrl : Form
    {
        /// <summary>
        /// Null when the parameterless constructor is used.
        /// </summary>
        MNetSlave mnetSlave;

        public event DisconnectEventHandler Disconnect;
        public delegate void DisconnectEventHandler();

        public MNetInfoUserCtrl()
        {
            InitializeComponent();
        }
        public MNetInfoUserCtrl(MNetSlave slave) : this()
        {
            this.mnetSlave = slave;
            btnFwUpdate.Enabled = false;
            UpdateInfoTabPage();
        }

        private void UpdateInfoTabPage()
        {
            try
            {
                uint ver = 0;

                short res = mnetSlave.GetFirmwareVersion(ref ver);

                // A nonzero status becomes an exception so the catch below shows it, and the label
                // stays empty.
                if (res != 0) throw new ApplicationException(string.Format("Get FW version error: {0}", res));

                byte[] bytes = BitConverter.GetBytes(ver);

                lblFwVer.Text = string.Format("{0}.{1}.{2}.{3}", bytes[3], bytes[2], bytes[1], bytes[0]);
            }
            catch (ApplicationException ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void btnFwUpdate_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Disconnect and then update?", "Disconnect", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                return;

            OpenFileDialog myOpenFileDialog = new OpenFileDialog();

            myOpenFileDialog.Filter = "Bin Files|*.bin|All files (*.*)|*.*";
            myOpenFileDialog.Title = "Select a Bin File";

            if (myOpenFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string binFile = myOpenFileDialog.FileName;                             //选择的文件名 包含完整路径

                MbusCom_M mbus = mnetSlave.MbusCom;

                // Taken before Disconnect is raised; null when the slave has no link.
                string port = mbus?.MbusPort;

                if (mbus != null && mbus.Connected)         // Set Bootloader             
                {
                    try
                    {
                        mbus.WriteMultipleRegisters(51, new short[] { 0x55aa, 0x1cfb }, 2);
                    }
                    catch (ApplicationException ex)
                    {
                        Debug.WriteLine(ex.Message);
                    }

                    // Raised even when the register write failed, since that failure is only
                    // logged.
                    Disconnect();
                }
                
                FwUpdateForm f = new FwUpdateForm(port, binFile);
                f.StartPosition = FormStartPosition.CenterParent;
                
                f.ShowDialog(this);

                f.Dispose();

            }
            myOpenFileDialog.Dispose();
        }
    }
}
