/*
 * Lists the serial ports and every value of two drive model enums. On Connect, it opens the link
 * type that matches the chosen model, at the baud rate that model reports, and builds the slave on
 * that link. Success sets mbusCom and closes the dialog with OK. A failure from the link or from a
 * missing native library disconnects any opened link, clears slave and keeps the dialog open.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;

namespace MyDrive
{
    /// <summary>
    /// Connection dialog: picks a serial port and a drive model, opens the link that model needs
    /// and builds its slave. MainForm reads mbusCom and slave after an OK result.
    /// </summary>
    public partial class Formconnection : Form
    {
        public MbusCom mbusCom;
        public Slave slave;

        public Formconnection()
        {
            InitializeComponent();
            cmbPort.Items.AddRange(SerialPort.GetPortNames());
            foreach (EcatSlaveType model in Enum.GetValues(typeof(EcatSlaveType)))
                cmbModel.Items.Add(model.ToString().Replace('_', '-'));
            foreach (MNetSlaveType model in Enum.GetValues(typeof(MNetSlaveType)))
                cmbModel.Items.Add(model.ToString().Replace('_', '-'));
        }

        private void btnConnect_Click(object sender, EventArgs e)
        {
            // The port box accepts typed text as well as listed names, so the entry is trimmed and
            // checked for empty.
            string port = cmbPort.Text.Trim();
            if (port == "" || cmbModel.SelectedItem == null)
            {
                MessageBox.Show("Please choose a port and a drive model.", "Connect");
                return;
            }
            string model = cmbModel.SelectedItem.ToString().Replace('-', '_');
            MbusCom link = null;
            try
            {
                EcatSlaveType ecatType;
                // This enum is tried first, so a name found in both enum types is treated as this
                // type.
                if (Enum.TryParse(model, out ecatType))
                {
                    MbusCom_K com = new MbusCom_K();
                    // link is set before connecting, so the catch block can close a link that
                    // opened before a later step threw.
                    link = com;
                    if (!com.ConnectEx(port, ECatSlave.GetMbusBaudRate(ecatType)))
                        throw new ApplicationException("Fail to connect to " + port + ".");
                    slave = new ECatSlave(ecatType, com);
                }
                else
                {
                    MNetSlaveType mnetType = (MNetSlaveType)Enum.Parse(typeof(MNetSlaveType), model);
                    MbusCom_M com = new MbusCom_M();
                    link = com;
                    if (!com.ConnectEx(port, MNetSlave.GetMbusBaudRate(mnetType)))
                        throw new ApplicationException("Fail to connect to " + port + ".");
                    slave = new MNetSlave(mnetType, com);
                }
                // mbusCom is assigned only here, after the slave is built, so on failure it keeps
                // its previous value.
                mbusCom = link;
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex) when (ex is ApplicationException || ex is DllNotFoundException)
            {
                // Only the two exception types in the filter are handled here; any other exception
                // propagates out of the click handler.
                if (link != null && link.Connected)
                    link.DisconnectEx();
                slave = null;
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
