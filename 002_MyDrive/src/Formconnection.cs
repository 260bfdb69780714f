using System;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;

namespace MyDrive
{
    /// <summary>
    /// Connection dialog: picks a serial port and a drive model, opens the link that model needs
    /// and builds its slave. MainForm reads mbusCom and slave after an OK result.
    /// </summary>
    public class Formconnection : Form
    {
        public MbusCom mbusCom;
        public Slave slave;

        private Label lblPort;
        private Label lblModel;
        private ComboBox cmbPort;
        private ComboBox cmbModel;
        private Button btnConnect;
        private Button btnCancel;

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
                if (Enum.TryParse(model, out ecatType))
                {
                    MbusCom_K com = new MbusCom_K();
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
                mbusCom = link;
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex) when (ex is ApplicationException || ex is DllNotFoundException)
            {
                if (link != null && link.Connected)
                    link.DisconnectEx();
                slave = null;
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void InitializeComponent()
        {
            lblPort = new Label { Text = "Port", Location = new Point(12, 15), Size = new Size(60, 23) };
            lblModel = new Label { Text = "Drive", Location = new Point(12, 50), Size = new Size(60, 23) };
            cmbPort = new ComboBox { Location = new Point(80, 12), Size = new Size(180, 23) };
            cmbModel = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(80, 47), Size = new Size(180, 23) };
            btnConnect = new Button { Text = "Connect", Location = new Point(80, 85), Size = new Size(85, 28) };
            btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(175, 85), Size = new Size(85, 28) };
            btnConnect.Click += btnConnect_Click;
            Controls.AddRange(new Control[] { lblPort, lblModel, cmbPort, cmbModel, btnConnect, btnCancel });
            AcceptButton = btnConnect;
            CancelButton = btnCancel;
            ClientSize = new Size(275, 125);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            Name = "Formconnection";
            Text = "Connection";
        }
    }
}
