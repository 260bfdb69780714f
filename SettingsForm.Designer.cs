namespace MyDrive
{
    partial class SettingsForm
    {
        /// <summary>
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置 Managed 資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 設計工具產生的程式碼

        /// <summary>
        /// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
            this.cmbFrameSize = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtMotor = new System.Windows.Forms.TextBox();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.label5 = new System.Windows.Forms.Label();
            this.warningProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.PageMotor = new System.Windows.Forms.TabPage();
            this.PageInput = new System.Windows.Forms.TabPage();
            this.PageOther = new System.Windows.Forms.TabPage();
            this.label22 = new System.Windows.Forms.Label();
            this.numPositionWindow = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.cmbCommandResolution = new System.Windows.Forms.ComboBox();
            this.cmbAxis = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.menuStripLoad = new System.Windows.Forms.MenuStrip();
            this.ToolStripLoad = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripLoadFlash = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripLoadFile = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripLoadAxis = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripLoadTemplate = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSave = new System.Windows.Forms.MenuStrip();
            this.ToolStripSave = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripSaveFlash = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripSaveFile = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.warningProvider)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.PageMotor.SuspendLayout();
            this.PageOther.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPositionWindow)).BeginInit();
            this.menuStripLoad.SuspendLayout();
            this.menuStripSave.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmbFrameSize
            // 
            this.cmbFrameSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFrameSize.FormattingEnabled = true;
            this.cmbFrameSize.Location = new System.Drawing.Point(150, 45);
            this.cmbFrameSize.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cmbFrameSize.Name = "cmbFrameSize";
            this.cmbFrameSize.Size = new System.Drawing.Size(80, 29);
            this.cmbFrameSize.TabIndex = 71;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(10, 45);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(138, 28);
            this.label3.TabIndex = 67;
            this.label3.Text = "Frame Size (mm) :";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label2.Location = new System.Drawing.Point(5, 85);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(305, 2);
            this.label2.TabIndex = 57;
            // 
            // txtMotor
            // 
            this.txtMotor.Location = new System.Drawing.Point(120, 10);
            this.txtMotor.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.txtMotor.Name = "txtMotor";
            this.txtMotor.Size = new System.Drawing.Size(180, 29);
            this.txtMotor.TabIndex = 4;
            this.txtMotor.Leave += new System.EventHandler(this.textBox_Leave);
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // statusStrip1
            // 
            this.statusStrip1.AutoSize = false;
            this.statusStrip1.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 398);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Padding = new System.Windows.Forms.Padding(1, 0, 16, 0);
            this.statusStrip1.Size = new System.Drawing.Size(335, 27);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 207;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.AutoSize = false;
            this.toolStripStatusLabel1.BackColor = System.Drawing.SystemColors.Control;
            this.toolStripStatusLabel1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripStatusLabel1.ForeColor = System.Drawing.Color.Blue;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(318, 22);
            this.toolStripStatusLabel1.Spring = true;
            this.toolStripStatusLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(10, 10);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(108, 28);
            this.label5.TabIndex = 209;
            this.label5.Text = "Motor Name :";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // warningProvider
            // 
            this.warningProvider.ContainerControl = this;
            this.warningProvider.Icon = ((System.Drawing.Icon)(resources.GetObject("warningProvider.Icon")));
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.PageMotor);
            this.tabControl1.Controls.Add(this.PageInput);
            this.tabControl1.Controls.Add(this.PageOther);
            this.tabControl1.ItemSize = new System.Drawing.Size(160, 26);
            this.tabControl1.Location = new System.Drawing.Point(6, 45);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(323, 349);
            this.tabControl1.TabIndex = 211;
            // 
            // PageMotor
            // 
            this.PageMotor.BackColor = System.Drawing.SystemColors.Control;
            this.PageMotor.Controls.Add(this.label5);
            this.PageMotor.Controls.Add(this.label3);
            this.PageMotor.Controls.Add(this.cmbFrameSize);
            this.PageMotor.Controls.Add(this.label2);
            this.PageMotor.Controls.Add(this.txtMotor);
            this.PageMotor.Location = new System.Drawing.Point(4, 30);
            this.PageMotor.Name = "PageMotor";
            this.PageMotor.Padding = new System.Windows.Forms.Padding(3);
            this.PageMotor.Size = new System.Drawing.Size(315, 315);
            this.PageMotor.TabIndex = 1;
            this.PageMotor.Text = "Motor";
            // 
            // PageInput
            // 
            this.PageInput.BackColor = System.Drawing.SystemColors.Control;
            this.PageInput.Location = new System.Drawing.Point(4, 30);
            this.PageInput.Name = "PageInput";
            this.PageInput.Size = new System.Drawing.Size(315, 315);
            this.PageInput.TabIndex = 2;
            this.PageInput.Text = "Inputs Logic";
            // 
            // PageOther
            // 
            this.PageOther.BackColor = System.Drawing.SystemColors.Control;
            this.PageOther.Controls.Add(this.label22);
            this.PageOther.Controls.Add(this.numPositionWindow);
            this.PageOther.Controls.Add(this.label4);
            this.PageOther.Controls.Add(this.cmbCommandResolution);
            this.PageOther.Location = new System.Drawing.Point(4, 30);
            this.PageOther.Name = "PageOther";
            this.PageOther.Padding = new System.Windows.Forms.Padding(3);
            this.PageOther.Size = new System.Drawing.Size(315, 315);
            this.PageOther.TabIndex = 0;
            this.PageOther.Text = "Others";
            // 
            // label22
            // 
            this.label22.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label22.Location = new System.Drawing.Point(10, 40);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(213, 28);
            this.label22.TabIndex = 234;
            this.label22.Text = "2. Position Window";
            this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numPositionWindow
            // 
            this.numPositionWindow.Location = new System.Drawing.Point(225, 40);
            this.numPositionWindow.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.numPositionWindow.Maximum = new decimal(new int[] {
            51200,
            0,
            0,
            0});
            this.numPositionWindow.Name = "numPositionWindow";
            this.numPositionWindow.Size = new System.Drawing.Size(75, 29);
            this.numPositionWindow.TabIndex = 233;
            // 
            // label4
            // 
            this.label4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label4.Location = new System.Drawing.Point(10, 10);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(213, 28);
            this.label4.TabIndex = 235;
            this.label4.Text = "1. Gear Ratio";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbCommandResolution
            // 
            this.cmbCommandResolution.FormattingEnabled = true;
            this.cmbCommandResolution.Location = new System.Drawing.Point(225, 10);
            this.cmbCommandResolution.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cmbCommandResolution.Name = "cmbCommandResolution";
            this.cmbCommandResolution.Size = new System.Drawing.Size(75, 29);
            this.cmbCommandResolution.TabIndex = 236;
            // 
            // cmbAxis
            // 
            this.cmbAxis.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAxis.Enabled = false;
            this.cmbAxis.FormattingEnabled = true;
            this.cmbAxis.Items.AddRange(new object[] {
            "Axis-1",
            "Axis-2"});
            this.cmbAxis.Location = new System.Drawing.Point(255, 10);
            this.cmbAxis.Name = "cmbAxis";
            this.cmbAxis.Size = new System.Drawing.Size(70, 29);
            this.cmbAxis.TabIndex = 206;
            this.cmbAxis.SelectedIndexChanged += new System.EventHandler(this.cmbAxis_SelectedIndexChanged);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(205, 10);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(48, 28);
            this.label6.TabIndex = 210;
            this.label6.Text = "Axis :";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // menuStripLoad
            // 
            this.menuStripLoad.AutoSize = false;
            this.menuStripLoad.BackColor = System.Drawing.Color.DarkGray;
            this.menuStripLoad.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStripLoad.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripLoad});
            this.menuStripLoad.Location = new System.Drawing.Point(10, 10);
            this.menuStripLoad.Name = "menuStripLoad";
            this.menuStripLoad.Padding = new System.Windows.Forms.Padding(1, 1, 0, 1);
            this.menuStripLoad.Size = new System.Drawing.Size(65, 27);
            this.menuStripLoad.TabIndex = 238;
            this.menuStripLoad.Text = "menuStrip1";
            // 
            // ToolStripLoad
            // 
            this.ToolStripLoad.AutoSize = false;
            this.ToolStripLoad.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.ToolStripLoad.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripLoadFlash,
            this.ToolStripLoadFile,
            this.ToolStripLoadAxis,
            this.ToolStripLoadTemplate});
            this.ToolStripLoad.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ToolStripLoad.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripLoad.Image")));
            this.ToolStripLoad.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ToolStripLoad.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.ToolStripLoad.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.ToolStripLoad.Name = "ToolStripLoad";
            this.ToolStripLoad.Size = new System.Drawing.Size(63, 25);
            this.ToolStripLoad.Text = "Load";
            this.ToolStripLoad.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            // 
            // ToolStripLoadFlash
            // 
            this.ToolStripLoadFlash.Name = "ToolStripLoadFlash";
            this.ToolStripLoadFlash.Size = new System.Drawing.Size(142, 26);
            this.ToolStripLoadFlash.Text = "Flash";
            // 
            // ToolStripLoadFile
            // 
            this.ToolStripLoadFile.Name = "ToolStripLoadFile";
            this.ToolStripLoadFile.Size = new System.Drawing.Size(142, 26);
            this.ToolStripLoadFile.Text = "File";
            // 
            // ToolStripLoadAxis
            // 
            this.ToolStripLoadAxis.Name = "ToolStripLoadAxis";
            this.ToolStripLoadAxis.Size = new System.Drawing.Size(142, 26);
            this.ToolStripLoadAxis.Text = "Axis";
            // 
            // ToolStripLoadTemplate
            // 
            this.ToolStripLoadTemplate.Name = "ToolStripLoadTemplate";
            this.ToolStripLoadTemplate.Size = new System.Drawing.Size(142, 26);
            this.ToolStripLoadTemplate.Text = "Template";
            // 
            // menuStripSave
            // 
            this.menuStripSave.AutoSize = false;
            this.menuStripSave.BackColor = System.Drawing.Color.DarkGray;
            this.menuStripSave.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStripSave.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripSave});
            this.menuStripSave.Location = new System.Drawing.Point(85, 10);
            this.menuStripSave.Name = "menuStripSave";
            this.menuStripSave.Padding = new System.Windows.Forms.Padding(1, 1, 0, 1);
            this.menuStripSave.Size = new System.Drawing.Size(65, 27);
            this.menuStripSave.TabIndex = 239;
            this.menuStripSave.Text = "menuStrip2";
            // 
            // ToolStripSave
            // 
            this.ToolStripSave.AutoSize = false;
            this.ToolStripSave.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.ToolStripSave.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripSaveFlash,
            this.ToolStripSaveFile});
            this.ToolStripSave.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ToolStripSave.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripSave.Image")));
            this.ToolStripSave.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ToolStripSave.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.ToolStripSave.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.ToolStripSave.Name = "ToolStripSave";
            this.ToolStripSave.Size = new System.Drawing.Size(63, 25);
            this.ToolStripSave.Text = "Save";
            this.ToolStripSave.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            // 
            // ToolStripSaveFlash
            // 
            this.ToolStripSaveFlash.Name = "ToolStripSaveFlash";
            this.ToolStripSaveFlash.Size = new System.Drawing.Size(116, 26);
            this.ToolStripSaveFlash.Text = "Flash";
            // 
            // ToolStripSaveFile
            // 
            this.ToolStripSaveFile.Name = "ToolStripSaveFile";
            this.ToolStripSaveFile.Size = new System.Drawing.Size(116, 26);
            this.ToolStripSaveFile.Text = "File";
            // 
            // SettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 21F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(335, 425);
            this.Controls.Add(this.menuStripSave);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.cmbAxis);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.menuStripLoad);
            this.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsForm";
            this.Text = "Settings";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.SettingsForm_HelpButtonClicked);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.warningProvider)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.PageMotor.ResumeLayout(false);
            this.PageMotor.PerformLayout();
            this.PageOther.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numPositionWindow)).EndInit();
            this.menuStripLoad.ResumeLayout(false);
            this.menuStripLoad.PerformLayout();
            this.menuStripSave.ResumeLayout(false);
            this.menuStripSave.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtMotor;
        private System.Windows.Forms.ComboBox cmbFrameSize;
        private System.Windows.Forms.Label label3;

        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.Label label5;
        protected System.Windows.Forms.TabPage PageOther;
        protected System.Windows.Forms.TabPage PageMotor;
        protected System.Windows.Forms.ErrorProvider errorProvider;
        protected System.Windows.Forms.ErrorProvider warningProvider;
        protected System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label22;
        protected System.Windows.Forms.ComboBox cmbCommandResolution;
        protected System.Windows.Forms.NumericUpDown numPositionWindow;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cmbAxis;
        private System.Windows.Forms.MenuStrip menuStripLoad;
        private System.Windows.Forms.MenuStrip menuStripSave;
        private System.Windows.Forms.ToolStripMenuItem ToolStripSave;
        private System.Windows.Forms.ToolStripMenuItem ToolStripSaveFlash;
        private System.Windows.Forms.ToolStripMenuItem ToolStripSaveFile;
        private System.Windows.Forms.ToolStripMenuItem ToolStripLoad;
        private System.Windows.Forms.ToolStripMenuItem ToolStripLoadFlash;
        private System.Windows.Forms.ToolStripMenuItem ToolStripLoadFile;
        private System.Windows.Forms.ToolStripMenuItem ToolStripLoadTemplate;
        private System.Windows.Forms.ToolStripMenuItem ToolStripLoadAxis;
        private System.Windows.Forms.TabPage PageInput;

        private System.Windows.Forms.Label[] labInputLogic;
        private System.Windows.Forms.CheckBox[] chkInputLogic;

        private void InitializeChkInputLogic()
        {
            this.labInputLogic = new System.Windows.Forms.Label[5];
            this.chkInputLogic = new System.Windows.Forms.CheckBox[5];
            string[] checkButtonName = new string[] { "EMG", "MEL", "PEL", "ORG", "IDX" };
            int[] bitflag = new int[] { 0, 2, 3, 4, 6 };
            for (int i = 0; i < 5; i++)
            {
                int height = 30;
                this.labInputLogic[i] = new System.Windows.Forms.Label();
                this.chkInputLogic[i] = new System.Windows.Forms.CheckBox();
                this.PageInput.Controls.Add(labInputLogic[i]);
                this.PageInput.Controls.Add(chkInputLogic[i]);
                // 
                // labInputLogic
                // 
                this.labInputLogic[i].BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
                this.labInputLogic[i].Location = new System.Drawing.Point(10, 10 + height * i);
                this.labInputLogic[i].Size = new System.Drawing.Size(178, 28);
                this.labInputLogic[i].Text = (i + 1) + ". " + checkButtonName[i];
                this.labInputLogic[i].TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                // 
                // chkInputLogic
                // 
                this.chkInputLogic[i].Appearance = System.Windows.Forms.Appearance.Button;
                this.chkInputLogic[i].Location = new System.Drawing.Point(189, 9 + height * i);
                this.chkInputLogic[i].Size = new System.Drawing.Size(112, 30);
                this.chkInputLogic[i].Text = "Normal Low";
                this.chkInputLogic[i].TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                this.chkInputLogic[i].UseVisualStyleBackColor = true;
                this.chkInputLogic[i].Tag = bitflag[i];

                this.chkInputLogic[i].CheckedChanged += new System.EventHandler(this.chkInputLogic_CheckedChanged);
            }
        }
    }
}
