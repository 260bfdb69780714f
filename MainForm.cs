/*
 * Main MDI window that connects to a drive and shows one child window per function, each toggled
 * by an item in a second menu strip. Connecting loads the saved per-axis motion values into the
 * axes and builds ECat or MNet windows. Disconnecting copies the values back, and closing saves
 * them to the application settings. A timer watches an MbusCom_K link and disables the windows
 * when its prpBolIsWorkCounterLoopActive flag goes false.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;


namespace MyDrive
{
	public partial class MainForm : Form
	{
		MbusCom mbusCom;
		Slave slave;
		/// <summary>
		/// Two entries each, for axes 0 and 1; axis i reads and writes entry i on connect and
		/// disconnect.
		/// </summary>
		int[] moveDist = new int[2];
		uint[] maxVel = new uint[2];
		double[] tacc = new double[2];
		double[] tdec = new double[2];

		public MainForm()
		{
			InitializeComponent();
		}

		private void MainForm_Load(object sender, EventArgs e)
		{

            moveDist[0] = Properties.Settings.Default.MoveDist0;
            maxVel[0] = Properties.Settings.Default.MaxVel0;
            tacc[0] = Properties.Settings.Default.Tacc0;
            tdec[0] = Properties.Settings.Default.Tdec0;
            moveDist[1] = Properties.Settings.Default.MoveDist1;
            maxVel[1] = Properties.Settings.Default.MaxVel1;
            tacc[1] = Properties.Settings.Default.Tacc1;
            tdec[1] = Properties.Settings.Default.Tdec1;
            ToolStripDisconnect.Enabled = false;
			menuSlave.Visible = false;

            Assembly thisApplicationAssembly = Assembly.GetExecutingAssembly();
            FileVersionInfo myFileVersionInfo = FileVersionInfo.GetVersionInfo(thisApplicationAssembly.Location);
            string Version = myFileVersionInfo.FileVersion;
            this.Text += " (" + Version + ")";
        }
		private void MainForm_Shown(object sender, EventArgs e)
		{
			btnMbusConnect_Click(this, e);
		}
		private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{

            e.Cancel = false;
            // Disconnecting first copies the live axis values into the arrays, so the settings
            // saved below hold the last session's values.
            btnMbusDisconnect_Click(sender, EventArgs.Empty);

            Properties.Settings.Default.MoveDist0 = moveDist[0];
            Properties.Settings.Default.MaxVel0 = maxVel[0];
            Properties.Settings.Default.Tacc0 = tacc[0];
            Properties.Settings.Default.Tdec0 = tdec[0];
            Properties.Settings.Default.MoveDist1 = moveDist[1];
            Properties.Settings.Default.MaxVel1 = maxVel[1];
            Properties.Settings.Default.Tacc1 = tacc[1];
            Properties.Settings.Default.Tdec1 = tdec[1];
            Properties.Settings.Default.Save();
        }
		private void btnMbusConnect_Click(object sender, EventArgs e)
		{
            Formconnection conn = new Formconnection();
            conn.StartPosition = FormStartPosition.CenterParent;

            if (conn.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                mbusCom = conn.mbusCom;
                slave = conn.slave;
                Axis[] axes = slave.Axes;
                for (int i = 0; i < axes.Length; i++)
                {
                    // Each axis is initialized before the saved values are applied to it.
                    axes[i].Initialize();
                    axes[i].MoveDist = moveDist[i];
                    axes[i].MaxVel = maxVel[i];
                    axes[i].Tacc = tacc[i];
                    axes[i].Tdec = tdec[i];
                }
            }
            else { return; } 

            if (slave is ECatSlave)
                InitTabControlForECat(slave as ECatSlave);
            else
                InitTabControlForMNet(slave as MNetSlave);

            MbusConnectedChanged(true);
			AutoArrange();
        }
		private void InitTabControlForMNet(MNetSlave mnetSlave)
		{
            // Only axis 0 gets a motion window; the Axis and Settings windows start visible and
            // Info starts hidden.
            MNetMotionUserCtrl axisUserCtrl = new MNetMotionUserCtrl(mnetSlave, 0);
			axisUserCtrl.SetControlsEnabled(false);
			AddMenuItem("Axis", axisUserCtrl, 0, true);
            // Set after AddMenuItem, which overwrites the window text with the menu text, so the
            // caption becomes the device name followed by "(Axis)".
            axisUserCtrl.Text = mnetSlave.DeviceName + " (" + axisUserCtrl.Text + ")"; 

            SettingsForm settingsForm = new SettingsFormCloseLoop(mnetSlave);
			AddMenuItem("Settings", settingsForm, 2, true);

			MNetInfoUserCtrl infoUserCtrl = new MNetInfoUserCtrl(mnetSlave);
			infoUserCtrl.Disconnect += InfoUserCtrl_Disconnect;
			AddMenuItem("Info", infoUserCtrl, 3, false);
		}
		private void InitTabControlForECat(ECatSlave ecatSlave)
		{
			SettingsForm settingsForm;

			for (int i = 0; i < ecatSlave.Axes.Length; i++)
			{
				ECatMotionUserCtrl axisUserCtrl = new ECatMotionUserCtrl(ecatSlave, (byte)i);
				axisUserCtrl.SetControlsEnabled(false);
				AddMenuItem("Axis-" + (i + 1), axisUserCtrl, 0, i == 0);
                axisUserCtrl.Text = ecatSlave.DeviceName + " (" + axisUserCtrl.Text + ")"; 
            }

			if (ecatSlave.mScope != null)
			{
				FormScope formScope = new FormScope(ecatSlave);
				AddMenuItem("Scope", formScope, 1, false);
			}

			settingsForm = new SettingsForm(ecatSlave);

			if (ecatSlave.IsClosedLoop)
				settingsForm = new SettingsFormCloseLoop(ecatSlave);
			else
				settingsForm = new SettingsFormOpenLoop(ecatSlave);
			AddMenuItem("Settings", settingsForm, 2, true);

			ECatInfoUserCtrl infoUserCtrl = new ECatInfoUserCtrl(ecatSlave, 0);
			AddMenuItem("Info", infoUserCtrl, 3, false);
		}

		/// <summary>
		/// Creates a checkable menu item for a child window, makes the window an MDI child, and
		/// links item and window to each other through Tag. imgIDX picks from imageList1: 0 motion,
		/// 1 scope, 2 settings, 3 info.
		/// </summary>
		private void AddMenuItem(string text, Form userControl, int imgIDX, bool vis)
		{
			ToolStripMenuItem item = new ToolStripMenuItem(text);
			item.Margin = new Padding(1, 0, 1, 0);
			item.Image = imageList1.Images[imgIDX];
			item.CheckOnClick = true;
			item.CheckedChanged += Item_CheckedChanged;
			item.Tag = userControl;
			userControl.MdiParent = this;
			userControl.Text = text;            
			userControl.FormClosing += Form_FormClosing;
			userControl.Tag = item;
			menuSlave.Items.Add(item);
			// Set last so CheckedChanged runs only after both Tags are in place; with vis true it
			// shows the window, while with vis false the value does not change, no event fires and
			// the window stays hidden.
			item.Checked = vis;
		}
		private void Form_FormClosing(object sender, FormClosingEventArgs e)
		{
			Form form = (Form)sender;
			// While connected the strip is visible, so closing a child only hides it and its item
			// can reopen it; during disconnect the strip is hidden first and the window really
			// closes.
			if (menuSlave.Visible)
			{
				e.Cancel = true;
				form.Hide();
			}
			ToolStripMenuItem item = (ToolStripMenuItem)form.Tag;
			// Unchecking the item keeps the menu state in step with the hidden or closed window.
			item.Checked = false;
		}

		private void Item_CheckedChanged(object sender, EventArgs e)
		{
			ToolStripMenuItem item = (ToolStripMenuItem)sender;
			item.BackColor = item.Checked ? Color.LightGray : SystemColors.Control;
			Form userControl = (Form)item.Tag;
			userControl.Visible = item.Checked;
			if (userControl.StartPosition != FormStartPosition.Manual)
				userControl.StartPosition = FormStartPosition.Manual;
		}
		private void btnMbusDisconnect_Click(object sender, EventArgs e)
		{
			// Runs only with an open link, so a second call, such as from closing after a
			// disconnect, does nothing.
			if (mbusCom != null && mbusCom.Connected)
			{
                Axis[] axes = slave.Axes;
                for (int i = 0; i < axes.Length; i++)
                {
                    moveDist[i] = axes[i].MoveDist;
                    maxVel[i] = axes[i].MaxVel;
                    tacc[i] = axes[i].Tacc;
                    tdec[i] = axes[i].Tdec;
                }
                // Hiding the menu strip before closing the windows lets Form_FormClosing pass each
                // close through instead of turning it into a hide.
                MbusConnectedChanged(false);

				foreach (ToolStripMenuItem item in menuSlave.Items)
				{
					Form form = (Form)item.Tag;
					form.Close();
				}
				menuSlave.Items.Clear();
				// If it was checked, unchecking runs the deactivation handler, switching servos
				// off while the link is still open.
				ToolStripActive.Checked = false;
				try
				{
					mbusCom.DisconnectEx();
				}
				catch (Exception ex)
				{
					Debug.WriteLine(ex.Message);
				}
			}
		}

        private void MbusConnectedChanged(bool connected)
        {
            ToolStripConnect.Enabled = !connected;
            // Disconnect, Activate, Arrange and the child strip are usable only while connected
            // and Connect only while not; the timer runs only while connected.
            ToolStripActive.Enabled = ToolStripDisconnect.Enabled = ToolStripArrange.Enabled = connected;
            menuSlave.Visible = connected;
            timerUpdate.Enabled = connected;
        }

		/// <summary>
		/// Places newForm to the right of this window when it fits within the primary screen's
		/// working width, else 50 px right of this window's left edge. Example: X 100, width 1010,
		/// new width 400, screen 1920 gives 1510, which fits, so X becomes 1110.
		/// </summary>
		private void PositionReporterEdge(Form newForm)
		{
			int dispH = Screen.PrimaryScreen.WorkingArea.Height;
			int dispW = Screen.PrimaryScreen.WorkingArea.Width;
			Point pt = this.Location;
			int w = this.Width;

			if (pt.X + w + newForm.Width > dispW)
			{
				newForm.Location = new Point(pt.X + 50, pt.Y);
			}
			else
			{
				newForm.Location = new Point(pt.X + w, pt.Y);
			}
		}

		void InfoUserCtrl_Disconnect()
		{
			btnMbusDisconnect_Click(null, EventArgs.Empty);
		}


		private void ToolStripActive_CheckedChanged(object sender, EventArgs e)
		{
			// For an ECat slave whose prpBolIsWorkCounterLoopActive is false the toggle returns
			// here, so no servo-off or state request is sent.
			if (slave is ECatSlave && !((MbusCom_K)mbusCom).prpBolIsWorkCounterLoopActive) { return; }
			try
			{
				if (ToolStripActive.Checked)
				{
					ToolStripActive.BackColor = SystemColors.ActiveCaption;
					ToolStripActive.Text = "Deactivate";
					if (slave is ECatSlave)
					{
						ECatSlave ecatSlave = slave as ECatSlave;
						// Activating an ECat slave requests the OP state with 50 ms pauses around
						// it, which block the UI thread; MNet slaves only change the menu item.
						Thread.Sleep(50);
						ecatSlave.RequestStateChange(ECatSlave.ESM.OP);
						Thread.Sleep(50);
					}
				}
				else
				{
					ToolStripActive.BackColor = SystemColors.Control;
					ToolStripActive.Text = "Activate";
					// Deactivating switches off every axis whose servo is on, pausing 50 ms after
					// each, before an ECat slave is sent back to PREOP.
					foreach (Axis axis in slave.Axes)
					{
						if (axis.GetServoON())
						{
							axis.SVOFF();
							Thread.Sleep(50);
						}
					}
					if (slave is ECatSlave)
					{
						ECatSlave ecatSlave = slave as ECatSlave;
						Thread.Sleep(50);
						ecatSlave.RequestStateChange(ECatSlave.ESM.PREOP);
						Thread.Sleep(50);
					}
				}


                Axis[] axes = slave.Axes;

				// Settings, scope and motion windows are enabled only while active; Info windows
				// match no branch and are left as they are.
				for (int i = 0; i < menuSlave.Items.Count; i++)
					if (menuSlave.Items[i].Tag is SettingsForm)
					{
						SettingsForm settingsForm = (SettingsForm)menuSlave.Items[i].Tag;
						settingsForm.SetControlsEnabled(ToolStripActive.Checked);						
					}
					else if (menuSlave.Items[i].Tag is FormScope)
					{
						FormScope formScope = (FormScope)menuSlave.Items[i].Tag;
						formScope.SetControlsEnabled(ToolStripActive.Checked);
					}
					else if (menuSlave.Items[i].Tag is MotionUserCtrl)
					{
						MotionUserCtrl axisUserCtrl = (MotionUserCtrl)menuSlave.Items[i].Tag;
						axisUserCtrl.SetControlsEnabled(ToolStripActive.Checked);
					}
			}
			catch (Exception ex)
			{
				Debug.WriteLine(ex.Message);
				// A failed change leaves the slave inactive: unchecking runs the deactivation above
				// once, and a failure there finds the item unchecked already. The error is shown.
				ToolStripActive.Checked = false;
				MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void ToolStripArrange_Click(object sender, EventArgs e)
		{
			AutoArrange();
		}
		/// <summary>
		/// Places each checked window at a cursor pt that starts at the MDI area's top-left corner.
		/// With at most two checked windows other than Info they form one row. With more, a
		/// settings window moves the cursor to its right and any other window moves it to a two-row
		/// grid cell measured in the motion window's size.
		/// </summary>
		private void AutoArrange()
		{
			Point pt = new Point();
			Size sz = new Size();
			int visibleSlaveCount = 0;
			int visibleCount = 0;


			for (int i = 0; i < menuSlave.Items.Count; i++)
			{
				ToolStripMenuItem item = (ToolStripMenuItem)menuSlave.Items[i];
				if (item.Checked && item.Text != "Info") visibleSlaveCount++;
			}


			for (int i = 0; i < menuSlave.Items.Count; i++)
			{

				ToolStripMenuItem item = (ToolStripMenuItem)menuSlave.Items[i];
				if (!item.Checked)
					continue;
				visibleCount++;
				Form userControl = (Form)item.Tag;
				userControl.Location = pt;
				if (userControl is MotionUserCtrl)
				{
					sz = userControl.Size;
				}

				if (visibleSlaveCount > 2)
				{
					if (userControl is SettingsForm)
					{
						pt = userControl.Location;
						pt.X += userControl.Width;
					}
					else
					{
						// Example with Axis-1, Axis-2, Scope and Settings checked and motion
						// window size W by H: Axis-1 goes to (0,0) and moves pt to (0,H); Axis-2
						// goes there and moves it to (W,0); Scope goes there and moves it to (W,
						// scope height), where Settings lands.
						pt.X = (visibleCount / 2) * sz.Width;
						pt.Y = (visibleCount % 2) * sz.Height;
						if (visibleCount == 3 && userControl is FormScope)
							pt.Y = userControl.Height;
					}
				}
				else
				{
					pt.X += userControl.Width;
				}
			}
		}

		private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
		{
			FormAbout aboutForm = new FormAbout();
			aboutForm.StartPosition = FormStartPosition.CenterParent;
			aboutForm.ShowDialog();
		}

        /// <summary>
        /// Runs while connected. For an MbusCom_K link whose prpBolIsWorkCounterLoopActive has gone
        /// false, it shuts the settings windows down, disables scope and motion controls, and
        /// resets the Activate item.
        /// </summary>
        private void timerUpdate_Tick(object sender, EventArgs e)
        {
            if (mbusCom is MbusCom_K)
            {
                if (((MbusCom_K)mbusCom).prpBolIsWorkCounterLoopActive) { return; }

                for (int i = 0; i < menuSlave.Items.Count; i++)
                    if (menuSlave.Items[i].Tag is SettingsForm)
                    {
                        SettingsForm settingsForm = (SettingsForm)menuSlave.Items[i].Tag;
                        settingsForm.ShutDown();
                    }
                    else if (menuSlave.Items[i].Tag is FormScope)
                    {
                        FormScope formScope = (FormScope)menuSlave.Items[i].Tag;
                        formScope.SetControlsEnabled(false);
                    }
                    else if (menuSlave.Items[i].Tag is MotionUserCtrl)
                    {
                        MotionUserCtrl axisUserCtrl = (MotionUserCtrl)menuSlave.Items[i].Tag;
                        axisUserCtrl.SetControlsEnabled(false);
                    }

                // The timer stops before the message box, which pumps messages, so the box appears
                // once instead of on each later tick.
                timerUpdate.Enabled = false;
                // Unchecking fires ToolStripActive_CheckedChanged, which for an ECat slave returns
                // at once because the flag is false.
                ToolStripActive.Enabled = ToolStripActive.Checked = false;
                ToolStripActive.BackColor = SystemColors.Control;
                ToolStripActive.Text = "Activate";

                MessageBox.Show("Slave is shutted down", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
