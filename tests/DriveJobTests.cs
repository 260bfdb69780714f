/*
 * Runs end-to-end checks of the program against a DriveSim. WithMain creates the drive and a
 * Gui.MessageBoxes capture, Open connects MainForm by answering its connection dialog from a
 * timer, the job runs, and the form is closed even when an assertion fails. Private fields,
 * controls and handlers are reached by name through Gui.Get and Gui.Call, and Gui.Pump keeps
 * messages flowing until its condition comes true or its wait runs out, returning whether it came
 * true. Most jobs end by asserting the exact message box texts, so an unexpected error dialog
 * fails the test. LinkErrorTests use MbusCom_K and MbusCom_M directly, with no form.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using QUARITO;
using Xunit;

namespace MyDrive.Tests
{
    /// <summary>
    /// Each job of the program against a drive stand-in, through MainForm and the connection
    /// dialog as a user works them.
    /// </summary>
    public class DriveJobTests
    {
        /// <summary>
        /// Shows MainForm; its connection dialog is answered with the link and the model, and
        /// cancelled when the connect fails.
        /// </summary>
        static MainForm Open(DriveSim sim, string model, Gui.MessageBoxes boxes)
        {
            // The answering timer must be running before main.Show(), because the dialog is
            // answered while Show is under way; once Show returns, the timer is disposed.
            MainForm main = new MainForm();
            int ticks = 0;
            Timer answer = new Timer { Interval = 100 };
            answer.Tick += (s, e) =>
            {
                // Only a visible Formconnection counts, so ticks before the dialog appears change
                // nothing and do not advance the count.
                Formconnection conn = Application.OpenForms.OfType<Formconnection>().FirstOrDefault(f => f.Visible);
                if (conn == null) return;
                // The first visible tick fills in the port and model and clicks Connect. From the
                // 31st tick on, about three seconds later at 100 ms, the dialog is closed, so a
                // connect that never finishes cannot hang the test.
                if (ticks++ == 0)
                {
                    Gui.Get<ComboBox>(conn, "cmbPort").Text = sim.Link;
                    Gui.Get<ComboBox>(conn, "cmbModel").SelectedItem = model;
                    Gui.Call(Gui.Get<Button>(conn, "btnConnect"), "OnClick", EventArgs.Empty);
                }
                else if (ticks > 30)
                    conn.Close();
            };
            answer.Start();
            main.Show();
            answer.Dispose();
            // A visible menuSlave is the sign of a connected drive; the failure message carries
            // any captured box texts to explain why it is missing.
            Assert.True(Gui.Get<MenuStrip>(main, "menuSlave").Visible, "not connected: " + string.Join("; ", boxes.Texts));
            return main;
        }

        static T Window<T>(MainForm main) where T : Form
        {
            // Each menuSlave item keeps its window in Tag. Single fails the test when the model
            // has none or several windows of that type, so it only suits models with one such
            // window.
            return Gui.Get<MenuStrip>(main, "menuSlave").Items.Cast<ToolStripItem>().Select(i => i.Tag).OfType<T>().Single();
        }

        static void Activate(MainForm main)
        {
            // Clicking ToolStripActive asks the drive for the OP state; the axis jobs call this
            // first so the Axis window's panel and status timer can run.
            Gui.Get<ToolStripMenuItem>(main, "ToolStripActive").PerformClick();
            Assert.True(Gui.Get<ToolStripMenuItem>(main, "ToolStripActive").Checked);
        }

        static void Click(Form form, string button)
        {
            // The button may be enabled later by a status timer, so this waits for it. OnClick is
            // invoked because Button.PerformClick does nothing on a button that cannot be
            // selected, for example one on a window that is not shown.
            Button b = Gui.Get<Button>(form, button);
            Assert.True(Gui.Pump(() => b.Enabled), button + " stays disabled");
            Gui.Call(b, "OnClick", EventArgs.Empty);
        }

        /// <summary>Runs a job in MainForm connected to a fresh drive stand-in of the model.</summary>
        static void WithMain(string model, Action<DriveSim, MainForm, Gui.MessageBoxes> job)
        {
            // The drive and the box capture are disposed only after the finally block has closed
            // MainForm.
            using (DriveSim sim = new DriveSim(model))
            using (Gui.MessageBoxes boxes = new Gui.MessageBoxes())
            {
                // The dialog's model names use hyphens, so "SVR_K111" is selected as "SVR-K111".
                MainForm main = Open(sim, model.Replace('_', '-'), boxes);
                try { job(sim, main, boxes); }
                finally { main.Close(); main.Dispose(); }
            }
        }

        /// <summary>
        /// Servo on, relative and absolute moves, stop and position reset in an Axis window; the
        /// move buttons stay locked while the servo is off.
        /// </summary>
        static void RunAxisWindow(MotionUserCtrl ctrl, Label position, Gui.MessageBoxes boxes)
        {
            Axis axis = Gui.Get<Axis>(ctrl, "axis");
            axis.MaxVel = 20000;
            axis.Tacc = axis.Tdec = 0.1;
            Gui.Get<TextBox>(ctrl, "txtTargetPosition").Text = "10000";
            // No focus change happens here, so the handler is called directly to commit the text
            // to MoveDist.
            Gui.Call(ctrl, "TextBox_Leave", Gui.Get<TextBox>(ctrl, "txtTargetPosition"), EventArgs.Empty);
            Assert.Equal(10000, axis.MoveDist);

            Button cw = Gui.Get<Button>(ctrl, "btnMoveCW");
            // The 500 ms gives the status timer time to update the buttons; with the servo still
            // off, CW must stay disabled.
            Gui.Pump(() => false, 500);
            Assert.False(cw.Enabled, "CW enabled with the servo off");

            Click(ctrl, "btnSVON");
            Assert.True(Gui.Pump(() => Gui.Get<Button>(ctrl, "btnSVON").Text == "OFF"));
            // Turning the controls off and on stops and restarts timer1; the next assertion checks
            // that the servo button is painted again afterwards.
            ctrl.SetControlsEnabled(false);
            ctrl.SetControlsEnabled(true);
            Assert.True(Gui.Pump(() => Gui.Get<Button>(ctrl, "btnSVON").Text == "OFF"), "servo button not painted again");
            Click(ctrl, "btnMoveCW");
            // A relative move of 10000 from the starting position is expected to end at 10000.
            Assert.True(Gui.Pump(() => position.Text == "10000"), "relative move ended at " + position.Text);

            // Index 1 is the absolute mode. MoveBy(-1) then targets -10000 itself, so from 10000
            // the axis ends at -10000 rather than at 0, where a relative move would stop.
            Gui.Get<ComboBox>(ctrl, "cmbMoveMode").SelectedIndex = 1;
            Assert.Equal(1, axis.MoveMode);
            Click(ctrl, "btnMoveCCW");
            Assert.True(Gui.Pump(() => position.Text == "-10000"), "absolute move ended at " + position.Text);

            // A distance of 1000000 keeps the axis moving long enough for Stop to interrupt it.
            // Two equal readings 500 ms apart show motion has ceased, and a value below 1000000
            // shows the move was cut short.
            axis.MoveDist = 1000000;
            Click(ctrl, "btnMoveCW");
            Assert.True(Gui.Pump(() => int.Parse(position.Text) > 0));
            Click(ctrl, "btnStop");
            Gui.Pump(() => false, 500);
            string stopped = position.Text;
            Gui.Pump(() => false, 500);
            Assert.Equal(stopped, position.Text);
            Assert.True(int.Parse(stopped) < 1000000);

            Click(ctrl, "btnReset");
            Assert.True(Gui.Pump(() => position.Text == "0"), "reset left " + position.Text);
            // No error box may appear during the whole sequence.
            Assert.Empty(boxes.Texts);
        }

        /// <summary>
        /// SVR_K221 has two axes, so two ECatMotionUserCtrl items are expected. Each axis reports
        /// 4000 encoder increments, and the info window shows the revision read from object
        /// 1018h:03.
        /// </summary>
        [Fact]
        public void ConnectK_BuildsSlaveAxesAndWindows_ReadsIdentity()
        {
            WithMain("SVR_K221", (sim, main, boxes) =>
            {
                ECatSlave slave = Gui.Get<ECatSlave>(main, "slave");
                Assert.Equal(2, slave.Axes.Length);
                Assert.All(slave.Axes, a => Assert.Equal(4000u, a.DefaultMotorSettings.EncoderIncrements));
                Assert.NotNull(slave.mScope);
                Assert.Equal(2, Gui.Get<MenuStrip>(main, "menuSlave").Items.Cast<ToolStripItem>().Count(i => i.Tag is ECatMotionUserCtrl));
                Window<FormScope>(main);
                Window<SettingsFormCloseLoop>(main);
                ECatInfoUserCtrl info = Window<ECatInfoUserCtrl>(main);
                Assert.Equal("40330213", Gui.Get<Label>(info, "lblObj1018h03_RevisionNumberValue").Text);
                Assert.Empty(boxes.Texts);
            });
        }

        /// <summary>
        /// The firmware version must have four dotted numbers and must not be all zeros, which
        /// shows it was actually read from the drive.
        /// </summary>
        [Fact]
        public void ConnectM_BuildsSlaveAndWindows_ReadsFirmwareVersion()
        {
            WithMain("SVR_M112", (sim, main, boxes) =>
            {
                MNetSlave slave = Gui.Get<MNetSlave>(main, "slave");
                Assert.Single(slave.Axes);
                Assert.Equal(4000u, slave.Axes[0].DefaultMotorSettings.CommandResolution);
                Window<MNetMotionUserCtrl>(main);
                Window<SettingsFormCloseLoop>(main);
                string version = Gui.Get<Label>(Window<MNetInfoUserCtrl>(main), "lblFwVer").Text;
                Assert.Matches(@"^\d+\.\d+\.\d+\.\d+$", version);
                Assert.NotEqual("0.0.0.0", version);
                Assert.Empty(boxes.Texts);
            });
        }

        [Fact]
        public void AxisK_ServoOnMovesStopsAndResets()
        {
            WithMain("SVR_K111", (sim, main, boxes) =>
            {
                Activate(main);
                ECatMotionUserCtrl ctrl = Window<ECatMotionUserCtrl>(main);
                RunAxisWindow(ctrl, Gui.Get<Label>(ctrl, "lblObj6064_i32PositionActualValue"), boxes);
                Cia402Axis axis = (Cia402Axis)Gui.Get<Axis>(ctrl, "axis");
                // After the shared sequence, the CiA 402 end-velocity object 6082h is written and
                // read back through the axis property.
                axis.prp6082h_u32EndVelocity = 500;
                Assert.Equal(500u, axis.prp6082h_u32EndVelocity);
            });
        }

        [Fact]
        public void AxisM_ServoOnMovesStopsAndResets()
        {
            WithMain("SVR_M111", (sim, main, boxes) =>
            {
                Activate(main);
                MNetMotionUserCtrl ctrl = Window<MNetMotionUserCtrl>(main);
                RunAxisWindow(ctrl, Gui.Get<Label>(ctrl, "lblActualPosition"), boxes);
            });
        }

        /// <summary>
        /// The temporary file receives a saved MotorSettings at 7000. Editing to 3000 and then
        /// loading the file must restore 7000 in both the axis and the control. Template "20" sets
        /// the gain to 10 and the speed to 5000. A flash save at 5000, an edit to 9000 and a flash
        /// load must bring back 5000.
        /// </summary>
        [Fact]
        public void Settings_EditSaveLoadTemplateAndFlash()
        {
            string file = Path.GetTempFileName();
            WithMain("SVR_K111", (sim, main, boxes) =>
            {
                SettingsFormCloseLoop form = Window<SettingsFormCloseLoop>(main);
                Axis axis = Gui.Get<ECatSlave>(main, "slave").Axes[0];
                NumericUpDown upSpeed = Gui.Get<NumericUpDown>(form, "numCurrentUpSpeed");
                // Setting Value alone does not reach the axis; Control_Leave commits it.
                Action<int> edit = v => { upSpeed.Value = v; Gui.Call(form, "Control_Leave", upSpeed, EventArgs.Empty); };

                edit(7000);
                Assert.Equal(7000u, axis.CurrentUpSpeed);

                Gui.Call(form, "Serialize", file, Gui.Get<MotorSettings[]>(form, "MotorSetting")[0]);
                edit(3000);
                Assert.Equal(3000u, axis.CurrentUpSpeed);
                Gui.Call(form, "LoadFromFile", file);
                Assert.Equal(7000u, axis.CurrentUpSpeed);
                Assert.Equal(7000m, upSpeed.Value);

                Gui.Get<ToolStripMenuItem>(form, "ToolStripLoadTemplate").DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "20").PerformClick();
                Assert.Equal(10, axis.RunCurrentGain);
                Assert.Equal(5000u, axis.CurrentUpSpeed);

                Gui.Get<ToolStripMenuItem>(form, "ToolStripSaveFlash").PerformClick();
                edit(9000);
                Assert.Equal(9000u, axis.CurrentUpSpeed);
                Gui.Get<ToolStripMenuItem>(form, "ToolStripLoadFlash").PerformClick();
                Assert.Equal(5000u, axis.CurrentUpSpeed);

                // Only the file save and the flash save report success; the loads and the template
                // open no box.
                Assert.Equal(new[] { "Save to file succeeded.", "Save to flash sucess" }, boxes.Texts);
            });
            File.Delete(file);
        }

        [Fact]
        public void SettingsM_SaveToFlashWritesTheTolerance_AFailedSaveIsNotReportedAsDone()
        {
            WithMain("SVR_M111", (sim, main, boxes) =>
            {
                ToolStripMenuItem saveFlash = Gui.Get<ToolStripMenuItem>(Window<SettingsFormCloseLoop>(main), "ToolStripSaveFlash");
                MNetAxis axis = (MNetAxis)Gui.Get<MNetSlave>(main, "slave").Axes[0];
                saveFlash.PerformClick();
                uint tolerance = 0;
                axis.GetAxisParameter((byte)Params.PositionCorrectionTolerance, ref tolerance);
                // 51200 / 4000 is 12.8, and 12.8 × 1.25 gives 16.
                Assert.Equal(16u, tolerance);                  // 51200 / 4000 * (1 + 0.25)

                // While the drive is paused, the second flash save is expected to fail. Its box
                // must then differ from the success text, and exactly two boxes must appear.
                sim.Pause();
                saveFlash.PerformClick();
                sim.Resume();
                Assert.Equal(2, boxes.Texts.Count);
                Assert.Equal("Save to flash sucess", boxes.Texts[0]);
                Assert.NotEqual("Save to flash sucess", boxes.Texts[1]);
            });
        }

        [Fact]
        public void Scope_CapturesAMove()
        {
            WithMain("SVR_K111", (sim, main, boxes) =>
            {
                Activate(main);
                ECatMotionUserCtrl ctrl = Window<ECatMotionUserCtrl>(main);
                Click(ctrl, "btnSVON");
                Assert.True(Gui.Pump(() => Gui.Get<Button>(ctrl, "btnSVON").Text == "OFF"));

                FormScope scope = Window<FormScope>(main);
                // The trigger waits for the compare value of 1000 with the chosen source and
                // condition; the move is started only after the scope reports it is waiting.
                Gui.Get<ComboBox>(scope, "cmbCh0Type").SelectedIndex = 1;
                Gui.Get<ComboBox>(scope, "cmbTriggerSource").SelectedIndex = 1;
                Gui.Get<ComboBox>(scope, "cmbTriggerCondition").SelectedIndex = 0;
                Gui.Get<NumericUpDown>(scope, "numCompareValue").Value = 1000;
                Click(scope, "btnStart");
                Assert.True(Gui.Pump(() => Gui.Get<Label>(scope, "lblState").Text == "Waiting for trigger"));

                Axis axis = Gui.Get<Axis>(ctrl, "axis");
                axis.MaxVel = 20000;
                axis.MoveDist = 30000;
                Click(ctrl, "btnMoveCW");
                // The records field stays null until a capture completes; the wait is 15 s, and
                // the failure message shows the scope state.
                Assert.True(Gui.Pump(() => Gui.Get<int[][]>(scope, "records") != null, 15000), "state " + Gui.Get<Label>(scope, "lblState").Text);

                int[] ch0 = Gui.Get<int[][]>(scope, "records")[0];
                // The first sample lies just past the compare value, and the last, at index 1023,
                // lies more than 10000 beyond it, so the record follows the 30000 move rather than
                // a still axis.
                Assert.InRange(ch0[0], 1000, 1100);
                Assert.True(ch0[1023] > ch0[0] + 10000);
                Assert.Empty(boxes.Texts);
            });
        }

        [Fact]
        public void Disconnect_ClosesWindowsAndLink()
        {
            // STP_K111 is open loop, so its settings window is SettingsFormOpenLoop. After
            // disconnecting, the link must be closed, the menu hidden, that window disposed and
            // Connect offered again.
            WithMain("STP_K111", (sim, main, boxes) =>
            {
                Form settings = Window<SettingsFormOpenLoop>(main);
                MbusCom link = Gui.Get<MbusCom>(main, "mbusCom");
                Gui.Get<ToolStripMenuItem>(main, "ToolStripDisconnect").PerformClick();
                Assert.False(link.Connected);
                Assert.False(Gui.Get<MenuStrip>(main, "menuSlave").Visible);
                Assert.True(settings.IsDisposed);
                Assert.True(Gui.Get<ToolStripMenuItem>(main, "ToolStripConnect").Enabled);
                Assert.Empty(boxes.Texts);
            });
        }

        [Fact]
        public void Activate_RefusedByTheDrive_IsShownAndLeftInactive()
        {
            // With the MSC state sent to INIT directly on the link, the following Activate is
            // expected to be refused. The item must stay unchecked with its text unchanged, and
            // exactly one error box must appear.
            WithMain("SVR_K111", (sim, main, boxes) =>
            {
                ((MbusCom_K)Gui.Get<MbusCom>(main, "mbusCom")).funTransferMscState(MbusCom_K.ENU_MODBUS_MSC_CTL.TO_INIT);
                ToolStripMenuItem active = Gui.Get<ToolStripMenuItem>(main, "ToolStripActive");
                active.PerformClick();
                Assert.False(active.Checked);
                Assert.Equal("Activate", active.Text);
                Assert.Equal(new[] { "Fail to transfer MSC state (to OP)." }, boxes.Texts);
            });
        }

        [Fact]
        public void LinkLost_IsReportedAndWindowsDisabled()
        {
            WithMain("SVR_K111", (sim, main, boxes) =>
            {
                Activate(main);
                // Stopping the drive must be noticed within 15 s. Afterwards Activate is disabled
                // and the Axis window's panel is turned off.
                sim.Stop();
                Assert.True(Gui.Pump(() => boxes.Texts.Contains("Slave is shutted down"), 15000));
                Assert.False(Gui.Get<ToolStripMenuItem>(main, "ToolStripActive").Enabled);
                Assert.False(Gui.Get<Panel>(Window<ECatMotionUserCtrl>(main), "panel1").Enabled);
            });
        }
    }

    /// <summary>Error paths of the links that the jobs rest on.</summary>
    public class LinkErrorTests
    {
        [Fact]
        public void ConnectK_ToAnMDrive_FailsIdentification()
        {
            // An M-series drive is expected to fail the K link's identification check at 57600
            // baud.
            using (DriveSim sim = new DriveSim("SVR_M111"))
            {
                MbusCom_K com = new MbusCom_K();
                ApplicationException e = Assert.Throws<ApplicationException>(() => com.Connect(sim.Link, 57600));
                Assert.Equal("Identification check error!", e.Message);
            }
        }

        [Fact]
        public void ConnectK_WithoutReply_FailsAndLeavesLinkClosed()
        {
            using (DriveSim sim = new DriveSim("SVR_K111"))
            {
                // While the drive is paused, Connect fails to read. After Resume, the same object
                // connects, so the failed attempt did not keep the link open.
                sim.Pause();
                MbusCom_K com = new MbusCom_K();
                ApplicationException e = Assert.Throws<ApplicationException>(() => com.Connect(sim.Link, 57600));
                Assert.Equal("Fail to read registers.", e.Message);
                sim.Resume();
                Assert.True(com.Connect(sim.Link, 57600));
                com.Disconnect();
            }
        }

        [Fact]
        public void ConnectM_Twice_KeepsTheOpenLink()
        {
            using (DriveSim sim = new DriveSim("SVR_M111"))
            using (Gui.MessageBoxes boxes = new Gui.MessageBoxes())
            {
                MbusCom_M com = new MbusCom_M();
                Assert.True(com.Connect(sim.Link, 57600));
                try
                {
                    // A second Connect still returns true and only shows a box. The open link
                    // keeps working, as the encoder resolution of 4000 read afterwards shows.
                    Assert.True(com.Connect(sim.Link, 57600));
                    Assert.Equal(new[] { "Modbus is already connected!" }, boxes.Texts);
                    uint resolution = 0;
                    new MNetAxis(com, 0).GetAxisParameter((byte)Params.EncoderResolution, ref resolution);
                    Assert.Equal(4000u, resolution);
                }
                finally { com.Disconnect(); }
            }
        }

        [Fact]
        public void RefusedRequests_AreReportedNotApplied()
        {
            using (DriveSim sim = new DriveSim("SVR_K111"))
            using (Gui.MessageBoxes boxes = new Gui.MessageBoxes())
            {
                MbusCom_K com = new MbusCom_K();
                Assert.True(com.Connect(sim.Link, 57600));
                try
                {
                    byte[] buf = new byte[16];
                    // A read of 5FFFh:00 is refused and leaves 5 as the SDO return status.
                    Assert.Equal(MbusCom_K.ENU_MbusComStatus.FailToSendWriteSdoCmd, com.funSendReadSdoUserFunc(0x5FFF, 0, 4, ref buf));
                    Assert.Equal(5, com.prpBytSdoReturnStatus);
                    Cia402Object statusword = new Cia402Object(com, 0x6041, 0, "Statusword", typeof(ushort));
                    Cia402Object runGain = new Cia402ObjCurrent(com, 0, KEY_C402_OBJ.KEY_ClosedLoopRunCurrentGain, typeof(byte));
                    ushort status = statusword.GetValue<ushort>();
                    byte gain = runGain.GetValue<byte>();
                    // Each refused write must leave the drive's value as it was before, as the
                    // reads that follow check.
                    Assert.Equal(MbusCom_K.ENU_MbusComStatus.FailToSendWriteSdoCmd, com.funSendWriteSdoUserFunc(0x6041, 0, 2, new byte[2]));
                    Assert.Equal(status, statusword.GetValue<ushort>());
                    Assert.Throws<ApplicationException>(() => com.funSetCloseLoopRunCurrentGain(0, 32));
                    Assert.Equal(gain, runGain.GetValue<byte>());
                    // Writing 6081h as a float is refused with one box, and the velocity still
                    // reads 10000 as a uint.
                    new Cia402Object(com, 0x6081, 0, "ProfileVelocity", typeof(float)).SetValue(1.5f);
                    Assert.Equal(10000u, new Cia402Object(com, 0x6081, 0, "ProfileVelocity", typeof(uint)).GetValue<uint>());
                    Assert.Equal(new[] { "Fail to set object 6081h:00(ProfileVelocity)" }, boxes.Texts);
                }
                finally { com.Disconnect(); }
            }
            using (DriveSim sim = new DriveSim("SVR_M111"))
            {
                MbusCom_M com = new MbusCom_M();
                Assert.True(com.Connect(sim.Link, 57600));
                try
                {
                    MNetAxis axis = new MNetAxis(com, 0);
                    // Parameter number 255 is refused with an exception. The direct MVP is
                    // expected to return 4 and to leave the position unchanged 300 ms later.
                    ApplicationException e = Assert.Throws<ApplicationException>(() => axis.SetAxisParameter(255, 1));
                    Assert.StartsWith("Set Axis Parameter error:", e.Message);
                    int position = axis.ActualPosition;
                    Assert.Equal(4, com.SendTmclCommand(0, (byte)Instructions.MVP, 1, 100));
                    System.Threading.Thread.Sleep(300);
                    Assert.Equal(position, axis.ActualPosition);
                }
                finally { com.Disconnect(); }
            }
        }
    }
}
