/*
 * Edits motor settings for each axis of a slave device through one working MotorSettings copy per
 * axis, cloned from the axis defaults. Settings can be loaded from an XML file, from flash, from
 * the other axis or from a frame-size template, and saved either to a file (the selected axis
 * only) or to flash (every axis). Choosing an axis sets axis and refreshes the page, and that
 * refresh also sets CurrentMotorSetting, so both stay null until an index is chosen, as datainit
 * does. Edits on controls that a subclass registers with ValueChanged_Event go through
 * Control_ValueChanged into virtual hooks. warningUpdate then rebuilds each control's warning icon
 * from its current text and the isOP flag.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;

namespace MyDrive
{
    public partial class SettingsForm : Form
    {
        /// <summary>
        /// Device whose Axes, supported frame sizes, loop mode and exact runtime type shape the
        /// whole form.
        /// </summary>
        private Slave slave;
        /// <summary>
        /// Device axis for the combo's current selection; its AxisNo is used to index MotorSetting
        /// on load and save.
        /// </summary>
        protected Axis axis;
        /// <summary>
        /// Working copies, one per axis. Edits and loads replace or change entries here, and a
        /// flash save pushes every entry to its axis.
        /// </summary>
        private MotorSettings[] MotorSetting;
        /// <summary>
        /// After UpdateSettingsTabPage this is the same object as the MotorSetting entry shown on
        /// the page, so handlers that change it also change the stored entry.
        /// </summary>
        protected MotorSettings CurrentMotorSetting;
        protected uint[] supportedEncoderResolution = { 800, 1000, 1024, 1600, 2000, 2048, 3200, 4000, 4096, 6400, 8192, 10000 };
        /// <summary>
        /// Indexed by WarningMsgState. The icon text is mapped back to a state by comparing against
        /// these strings, so they must stay distinct; index 0 is empty, and an empty error string
        /// gives no icon.
        /// </summary>
        protected string[] warningText = { "", "Please reactivate to take effect.", "Please save to flash to take effect before activate.", "Please save to flash and reactivate to take effect." };
        /// <summary>
        /// Last connection state passed to SetControlsEnabled; decides whether a changed value also
        /// needs reactivation.
        /// </summary>
        private bool isOP = false;


        /// <summary>
        /// Numeric values 0 to 3 match warningText indices and behave like two flags: NotReactivate
        /// is 1, NotSave is 2, Both is 3. warningUpdate moves between states by adding or
        /// subtracting 1 and 2.
        /// </summary>
        protected enum WarningMsgState { None, NotReactivate, NotSave, Both }
        /// <summary>
        /// Member names must equal the menu item Text exactly, because btnSave_Click parses the
        /// Text with Enum.Parse.
        /// </summary>
        public enum SaveTarget { File, Flash };
        /// <summary>
        /// File and Flash are parsed from item Text. Axis and Template are found by item reference
        /// instead, because the Axis item's text is rewritten and template items show sizes.
        /// </summary>
        public enum LoadSource { File, Flash, Axis, Template };
        public enum WarningActState { None, PreOP, OP, Save, SetValue };


        /// <summary>
        /// The designer caps numPositionWindow at 51200; this raises the maximum to uint.MaxValue.
        /// </summary>
        public SettingsForm()
        {
            InitializeComponent();
            numPositionWindow.Maximum = uint.MaxValue;
        }

        public SettingsForm(Slave slave) : this()
        {
            this.slave = slave;

            // Each frame size becomes a combo item and a Template submenu item whose Text is the
            // size. btnLoad_Click later parses that Text with Convert.ToInt32.
            int[] FrameSizeListItems = slave.SupportedMotorFrameSize;
            cmbFrameSize.Items.Clear();

            for (int i = 0; i < FrameSizeListItems.Length; i++)
            {
                cmbFrameSize.Items.Add(FrameSizeListItems[i]);
                ToolStripLoadTemplate.DropDownItems.Add(new ToolStripMenuItem(FrameSizeListItems[i].ToString(), null, btnLoad_Click));
            }
            // Only leaf items get the load handler. Once sizes are added, Template has children,
            // so only the size entries start a template load.
            foreach (ToolStripMenuItem subitem in this.ToolStripLoad.DropDownItems)
                if (subitem.DropDownItems.Count == 0)
                    subitem.Click += this.btnLoad_Click;

            // The top-level Save item is wired too; btnSave_Click treats it only as a focus change
            // and not as a save.
            ToolStripSave.Click += this.btnSave_Click;
            foreach (ToolStripMenuItem subitem in this.ToolStripSave.DropDownItems)
                subitem.Click += this.btnSave_Click;

            // Clones so that edits change only the form's copies, not the axes'
            // DefaultMotorSettings, until a flash write.
            MotorSetting = new MotorSettings[slave.Axes.Length];
            for (int i = 0; i < MotorSetting.Length; i++)
            {
                this.MotorSetting[i] = slave.Axes[i].DefaultMotorSettings.Clone();
            }

            // The axis selector and "load from other axis" are offered only when there is more
            // than one axis.
            ToolStripLoadAxis.Visible = cmbAxis.Enabled = MotorSetting.Length > 1;

            // Exact type comparison, so a type derived from ECatSlave takes the else branch and
            // loses the input-logic page.
            if(slave.GetType() == typeof(ECatSlave))
                    InitializeChkInputLogic();
                else
                    tabControl1.TabPages.Remove(PageInput);
        }

        /// <summary>
        /// Selecting index 0 fires cmbAxis_SelectedIndexChanged, which sets axis and
        /// CurrentMotorSetting; after that the state is reported as not operational.
        /// </summary>
        protected void datainit()
        {
            cmbAxis.SelectedIndex = 0;
            this.SetControlsEnabled(false);
        }

        #region Connection status events

        /// <summary>
        /// Maps the flag to an OP or PreOP action for the virtual warningUpdate, whose base version
        /// does nothing.
        /// </summary>
        public void SetControlsEnabled(bool isOP)
        {
            WarningActState warningActState = isOP ? WarningActState.OP : WarningActState.PreOP;
            warningUpdate(warningActState);
        }

        public void ShutDown()
        {
            tabControl1.Enabled = ToolStripLoad.Enabled = ToolStripSaveFlash.Enabled =  false;
        }

        #endregion


        /// <summary>
        /// Keeps axis, the page and CurrentMotorSetting pointing at the same axis entry.
        /// </summary>
        private void cmbAxis_SelectedIndexChanged(object sender, EventArgs e)
        {
            axis = slave.Axes[cmbAxis.SelectedIndex];
            // Labels the other axis: index 0 shows "Axis-2" and index 1 shows "Axis-1", matching
            // the 1 - AxisNo copy in btnLoad_Click.
            ToolStripLoadAxis.Text = string.Format("Axis-{0}", 2 - cmbAxis.SelectedIndex);
            UpdateSettingsTabPage(MotorSetting[cmbAxis.SelectedIndex]);
        }

        /// <summary>
        /// InputLogic is always left out. Open-loop fields are left out on closed-loop devices, and
        /// closed-loop fields otherwise. Each XmlAttributes instance is shared by its whole group.
        /// </summary>
        public XmlAttributeOverrides CreateXmlAttrOverrider()
        {
            Type targetType = typeof(MotorSettings);
            bool isCloseLoop = slave.IsClosedLoop;

            XmlAttributeOverrides overrider = new XmlAttributeOverrides();
            XmlAttributes attrs = new XmlAttributes();

            attrs.XmlIgnore = true;
            overrider.Add(targetType, "InputLogic", attrs);

            attrs = new XmlAttributes();
            attrs.XmlIgnore = isCloseLoop;
            overrider.Add(targetType, "MotorResolution", attrs);
            overrider.Add(targetType, "OpenLoopRunCurrent", attrs);
            overrider.Add(targetType, "OpenLoopStopCurrent", attrs);
            overrider.Add(targetType, "OpenLoopCurrentGain", attrs);
            overrider.Add(targetType, "OpenLoopPowerDownDelay", attrs);

            attrs = new XmlAttributes();
            attrs.XmlIgnore = !isCloseLoop;
            overrider.Add(targetType, "EncoderIncrements", attrs);
            overrider.Add(targetType, "ClosedLoopMaximumCurrent", attrs);
            overrider.Add(targetType, "ClosedLoopMinimumCurrent", attrs);
            overrider.Add(targetType, "ClosedLoopInitCurrentGain", attrs);
            overrider.Add(targetType, "ClosedLoopRunCurrentGain", attrs);
            overrider.Add(targetType, "ClosedLoopPositionGain", attrs);
            overrider.Add(targetType, "ClosedLoopCurrentSpeedUp", attrs);
            overrider.Add(targetType, "ClosedLoopCurrentSpeedDown", attrs);
            overrider.Add(targetType, "MaxDeviation", attrs);

            return overrider;
        }

        /// <summary>
        /// FileMode.Create truncates an existing file. The stream and the serializer are created
        /// before the try, so failures there reach the caller. Only the write is guarded, and the
        /// stream is always closed.
        /// </summary>
        private void Serialize(string filePath, MotorSettings settings)
        {
            FileStream myFileStream = new FileStream(filePath, FileMode.Create);
            XmlSerializer mySerializer = new XmlSerializer(typeof(MotorSettings), CreateXmlAttrOverrider());
            try
            {
                mySerializer.Serialize(myFileStream, settings);
                MessageBox.Show("Save to file succeeded.", "SAVE");
            }
            catch (ApplicationException exc)
            {
                MessageBox.Show(exc.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (InvalidOperationException exc)
            {
                MessageBox.Show("Failed to serialize. \nReason: " + exc.Message, "Error");
            }
            finally
            {
                myFileStream.Close();
            }
        }
        
        /// <summary>
        /// Clicking the top Save item moves focus to the menu, so the control being edited gets
        /// Leave and commits its value. The status hint is cleared only after a successful commit,
        /// so a non-empty hint means the value was rejected, and the drop-down is hidden.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            if (sender == ToolStripSave)
            {
                menuStripSave.Focus();
                if (toolStripStatusLabel1.Text != "")
                    ToolStripSave.HideDropDown();
                return;
            }
            switch ((SaveTarget)Enum.Parse(typeof(SaveTarget), ((ToolStripMenuItem)sender).Text))
            {
                case SaveTarget.File:
                    {
                        SaveFileDialog sfd = new SaveFileDialog();
                        sfd.Filter = "Settings Files|*.xml";
                        DialogResult result = sfd.ShowDialog();
                        if (result == DialogResult.OK)
                            Serialize(sfd.FileName, MotorSetting[axis.AxisNo]);
                    }
                    break;

                case SaveTarget.Flash:
                    // Writes every axis. On failure it stops without marking the state as saved;
                    // on success the UI thread blocks for 3000 ms before the warnings are updated.
                    if (!WriteSettingInFlash())
                        break;
                    System.Threading.Thread.Sleep(3000);
                    warningUpdate(WarningActState.Save);
                    MessageBox.Show("Save to flash sucess");
                    break;
            }
        }

        /// <summary>
        /// The device axis is updated first. If that throws, MotorSetting stays unchanged. A null
        /// input is ignored, and the page is refreshed only when the loaded axis is the one on
        /// display.
        /// </summary>
        private void LoadFromSettings(MotorSettings settings)
        {
            try
            {
                if(settings != null)
                {
                    axis.ImportFromMotorSettings(settings);
                    if (axis.AxisNo == cmbAxis.SelectedIndex)
                        UpdateSettingsTabPage(settings);
                    MotorSetting[axis.AxisNo] = settings;
                }
            }
            catch (ArgumentOutOfRangeException exc)
            {
                MessageBox.Show(exc.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (ApplicationException exc)
            {
                MessageBox.Show(exc.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void LoadFromFile(string file)
        {
            Debug.WriteLine("LoadFromFile(" + file + ")");

            MotorSettings settings = MotorSettings.LoadFile(file, CurrentMotorSetting.Clone());

            LoadFromSettings(settings);
        }


        /// <summary>
        /// The source is chosen by item reference for Axis, by parent item for template sizes, and
        /// by parsing Text for File and Flash.
        /// </summary>
        private void btnLoad_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem btn = (ToolStripMenuItem)sender;

            LoadSource loadSource = LoadSource.Template;
            if (btn == ToolStripLoadAxis)
                loadSource = LoadSource.Axis;
            else if (btn.OwnerItem == ToolStripLoadTemplate)
                loadSource = LoadSource.Template;
            else
                loadSource = (LoadSource)Enum.Parse(typeof(LoadSource), btn.Text);

            switch (loadSource)
            {
                case LoadSource.File:
                    {
                        OpenFileDialog ofd = new OpenFileDialog();
                        ofd.Filter = "Settings Files|*.xml";
                        DialogResult result = ofd.ShowDialog();
                        if (result == DialogResult.OK)
                            LoadFromFile(ofd.FileName);
                    }
                    break;
                case LoadSource.Flash:
                    ReadSettingFromFlash();
                    break;
                case LoadSource.Axis:
                    // 1 - AxisNo picks the other of two axes; this item is visible only when there
                    // is more than one. The clone keeps the two axes from sharing one object.
                    LoadFromSettings(MotorSetting[1 - axis.AxisNo].Clone());
                    break;
                case LoadSource.Template:
                    // For the size entry "42", the path is ClosedLoopSettings, then Default, then
                    // a file ending in _42mm.xml, relative to the working directory.
                    int size = Convert.ToInt32(btn.Text);
                    string path = "ClosedLoopSettings\\";
                    string templateFile = string.Format("{0}Default{1}QUARITO Default_{2}mm.xml", path, Path.DirectorySeparatorChar, size);
                    MotorSettings default_settings = MotorSettings.LoadFile(templateFile, CurrentMotorSetting.Clone());

                    if (default_settings != null)
                    {
                        // Only motor-specific values come from the template. Command resolution,
                        // position window and the loop-specific resolution fields keep their
                        // current values.
                        default_settings.Name = string.Format("Template_{0}", size);
                        default_settings.CommandResolution = CurrentMotorSetting.CommandResolution;
                        default_settings.PositionWindow = CurrentMotorSetting.PositionWindow;
                        if (slave.IsClosedLoop)
                        {
                            default_settings.EncoderIncrements = CurrentMotorSetting.EncoderIncrements;
                            default_settings.MaxDeviation = CurrentMotorSetting.MaxDeviation;
                        }
                        else
                        {
                            default_settings.MotorResolution = CurrentMotorSetting.MotorResolution;
                        }
                        LoadFromSettings(default_settings);
                    }
                    break;
            }
        }

        /// <summary>
        /// Reapplies a clone of the selected axis's DefaultMotorSettings through the normal load
        /// path.
        /// </summary>
        private void ReadSettingFromFlash()
        {
            LoadFromSettings(axis.DefaultMotorSettings.Clone());
        }

        /// <summary>
        /// Axes are written in order, and an ApplicationException stops the loop, so earlier axes
        /// stay written. Returns false so that the caller skips the success steps.
        /// </summary>
        private bool WriteSettingInFlash()
        {
            try
            {
                for (int i = 0; i < MotorSetting.Length; i++) 
                {
                    var ms = MotorSetting[i];
                    slave.Axes[i].ImportFromMotorSettings(ms);
                    slave.Axes[i].SaveToFlash();
                }
            }
            catch (ApplicationException exc)
            {
                MessageBox.Show(exc.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        #region UpdateControlsCore

        /// <summary>
        /// A frame size missing from the list clears the selection. Each checkbox reads the bit
        /// given by its Tag; for example InputLogic 0x14 checks MEL (bit 2) and ORG (bit 4). The
        /// checkboxes are not focused here, so their handler only relabels them.
        /// CurrentMotorSetting is reassigned after the loop.
        /// </summary>
        protected virtual void UpdateSettingsTabPage(MotorSettings settings)
        {
            if (cmbFrameSize.Items.Contains(settings.FrameSize))
                cmbFrameSize.SelectedItem = settings.FrameSize;
            else
                cmbFrameSize.SelectedIndex = -1;
            if (tabControl1.TabPages.Contains(PageInput))
            {
                byte inputLogic = settings.InputLogic;
                for (int i = 0; i < chkInputLogic.Length; i++)
                {
                    int bit = Convert.ToInt32(chkInputLogic[i].Tag);
                    chkInputLogic[i].Checked = ((inputLogic >> bit) & 1) > 0;
                }
            }
            CurrentMotorSetting = settings;
            txtMotor.Text = settings.Name;
        }

        /// <summary>
        /// Stores the typed name in the selected axis's copy when the text box loses focus.
        /// </summary>
        private void textBox_Leave(object sender, EventArgs e)
        {
            TextBox tb = sender as TextBox;
            MotorSettings settings = MotorSetting[cmbAxis.SelectedIndex];
            if (tb == txtMotor)
            {
                settings.Name = tb.Text;
            }
        }


        #endregion
        #region Control_ValueChanged
        /// <summary>
        /// Subclasses call this for each editable control. Enter shows its range hint, and the
        /// Return key or leaving the control commits the value.
        /// </summary>
        protected void ValueChanged_Event(Control ctrl)
        {
            ctrl.Enter += new EventHandler(Control_Enter);
            ctrl.KeyDown += new KeyEventHandler(Control_KeyDown);
            ctrl.Leave += new EventHandler(Control_Leave);
        }

        protected void Control_Enter(object sender, EventArgs e)
        {
            Control Ctrl_Sender = sender as Control;
            string range = GetRange(Ctrl_Sender);
            SetHint(range);
        }

        /// <summary>
        /// Base returns an empty hint; overrides supply per-control ranges.
        /// </summary>
        protected virtual string GetRange(Control ctrl)
        {
            return "";
        }

        protected void SetHint(string hint)
        {
            toolStripStatusLabel1.Text = hint;
        }

        protected void Control_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                Control_ValueChanged(sender as Control);
        }

        
        protected void Control_Leave(object sender, EventArgs e)
        {
            Control_ValueChanged(sender as Control);
        }

        /// <summary>
        /// Clears the control's error and warning, dispatches to the subclass hook, then recomputes
        /// the warning and clears the hint. A parse or range error switches to the control's tab,
        /// which requires the control's parent to be a TabPage. It then shows the message and
        /// refocuses the control, leaving the hint set.
        /// </summary>
        private void Control_ValueChanged(Control ctrl)
        {
            errorProvider.SetError(ctrl, "");
            try
            {
                MotorSettings settings = CurrentMotorSetting;
                warningProvider.SetError(ctrl, warningText[0]);
                if (ctrl is ComboBox)
                    ComboBox_ValueChanged(settings, (ComboBox)ctrl);
                else if (ctrl is NumericUpDown)
                    NumericUpDown_ValueChanged(settings, (NumericUpDown)ctrl);

                warningUpdate(ctrl, WarningActState.SetValue);
                SetHint("");
            }
            catch (OverflowException exc)
            {
                tabControl1.SelectedTab = (TabPage)ctrl.Parent;
                errorProvider.SetError(ctrl, exc.Message);
                ctrl.Focus();
                ctrl.Select();
            }
            catch (FormatException exc)
            {
                tabControl1.SelectedTab = (TabPage)ctrl.Parent;
                errorProvider.SetError(ctrl, exc.Message);
                ctrl.Focus();
                ctrl.Select();
            }
            catch (ArgumentOutOfRangeException exc)
            {
                tabControl1.SelectedTab = (TabPage)ctrl.Parent;
                errorProvider.SetError(ctrl, exc.Message);
                ctrl.Focus();
                ctrl.Select();
            }
            catch (ApplicationException exc)
            {
                MessageBox.Show(exc.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        protected virtual void ComboBox_ValueChanged(MotorSettings currentMotor, ComboBox cmb)
        {

        }

        protected virtual void NumericUpDown_ValueChanged(MotorSettings currentMotor, NumericUpDown num)
        {
            
        }

        /// <summary>
        /// The label always follows the state. The setting changes only when the box has focus (a
        /// user click), not when UpdateSettingsTabPage sets Checked. For Tag 3 the mask is 0x08:
        /// 0x05 becomes 0x0D when checked. The bit is cleared first, so the addition acts as a
        /// bitwise OR.
        /// </summary>
        private void chkInputLogic_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox inputLogic = (CheckBox)sender;
            inputLogic.Text = "Normal ";
            inputLogic.Text += inputLogic.Checked ? "High" : "Low";
            if (inputLogic.Focused)
            {
                int checkTag = Convert.ToInt32(inputLogic.Tag);
                byte bitFlag = (byte)(1 << checkTag);
                CurrentMotorSetting.InputLogic &= (byte)~bitFlag;
                if (inputLogic.Checked)
                    CurrentMotorSetting.InputLogic += bitFlag;
            }
        }

        protected virtual void ClearMotorSettings()
        {
            cmbFrameSize.SelectedIndex = -1;
        }

        #endregion
        #region Control_Events

        /// <summary>
        /// Opens the description dialog modally. Cancelling the event stops the default help-cursor
        /// behaviour of the title-bar button.
        /// </summary>
        private void SettingsForm_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            SettingsDescriptionForm descriptionForm = new SettingsDescriptionForm();
            descriptionForm.StartPosition = FormStartPosition.CenterParent;
            descriptionForm.ShowDialog();
            e.Cancel = true;
        }

        #endregion


        #region Warning icon

        /// <summary>
        /// Base does nothing, so the connection-state and flash-save warnings take effect only in
        /// overrides.
        /// </summary>
        protected virtual void warningUpdate(WarningActState warningActState)
        {
        }

        /// <summary>
        /// Rebuilds the state from the current icon text; unknown text counts as None. PreOP drops
        /// the reactivate part (3 to 2, 1 to 0). OP adds it to NotSave (2 to 3). Save drops the
        /// save part (2 to 0, 3 to 1). SetValue sets Both or NotSave for a changed value, depending
        /// on isOP, and None otherwise.
        /// </summary>
        protected void warningUpdate(Control ctrl, WarningActState warningActState)
        {
            WarningMsgState warningState = WarningMsgState.None;
            string txt = warningProvider.GetError(ctrl);
            for (int i = 0; i < warningText.Length; i++)
                if (warningText[i] == txt)
                {
                    warningState = (WarningMsgState)i;
                    break;
                }
            switch (warningActState)
            {
                case WarningActState.PreOP:
                    isOP = false;
                    if (warningState == WarningMsgState.NotReactivate || warningState == WarningMsgState.Both)
                        warningState -= 1;
                    break;
                case WarningActState.OP:
                    isOP = true;
                    if (warningState == WarningMsgState.NotSave)
                        warningState += 1;
                    break;
                case WarningActState.Save:
                    if (warningState >= WarningMsgState.NotSave)
                        warningState -= 2;
                    break;
                case WarningActState.SetValue:
                    if (ValueChanged(ctrl))
                        warningState = isOP ? WarningMsgState.Both : WarningMsgState.NotSave;
                    else
                        warningState = WarningMsgState.None;
                    break;
            }
            warningProvider.SetError(ctrl, warningText[(int)warningState]);
        }

        /// <summary>
        /// Base reports every commit as a change, so each edited control is marked as needing a
        /// save.
        /// </summary>
        protected virtual bool ValueChanged(Control ctrl)
        {
            return true;
        }
        #endregion
    }
}
