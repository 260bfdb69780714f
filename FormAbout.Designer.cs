namespace MyDrive
{
    partial class FormAbout
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAbout));
            this.labVersion = new System.Windows.Forms.Label();
            this.labCopyright = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label5 = new System.Windows.Forms.Label();
            this.LinkWeb = new System.Windows.Forms.LinkLabel();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.LinkIcon = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // labVersion
            // 
            this.labVersion.AutoSize = true;
            this.labVersion.Location = new System.Drawing.Point(130, 34);
            this.labVersion.Name = "labVersion";
            this.labVersion.Size = new System.Drawing.Size(56, 34);
            this.labVersion.TabIndex = 1;
            this.labVersion.Text = "MyDrive\r\nVersion ";
            // 
            // labCopyright
            // 
            this.labCopyright.AutoSize = true;
            this.labCopyright.Location = new System.Drawing.Point(130, 68);
            this.labCopyright.Name = "labCopyright";
            this.labCopyright.Size = new System.Drawing.Size(151, 17);
            this.labCopyright.TabIndex = 8;
            this.labCopyright.Text = "Copyright © [year] QUARITO.";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(15, 10);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(104, 106);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(15, 130);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(138, 17);
            this.label5.TabIndex = 12;
            this.label5.Text = "TEL: +1-555-0100";
            // 
            // LinkWeb
            // 
            this.LinkWeb.AutoSize = true;
            this.LinkWeb.Location = new System.Drawing.Point(15, 130);
            this.LinkWeb.Name = "LinkWeb";
            this.LinkWeb.Size = new System.Drawing.Size(156, 17);
            this.LinkWeb.TabIndex = 13;
            this.LinkWeb.TabStop = true;
            this.LinkWeb.Text = "http://www.drive-vendor.example/";
            this.LinkWeb.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkWeb_LinkClicked);
            // 
            // textBox1
            // 
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Location = new System.Drawing.Point(15, 147);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(352, 51);
            this.textBox1.TabIndex = 14;
            this.textBox1.Text = "TEL: +1-555-0100\r\nFAX: +1-555-0101\r\n1 Example Road, Example City";
            // 
            // LinkIcon
            // 
            this.LinkIcon.AutoSize = true;
            this.LinkIcon.LinkArea = new System.Windows.Forms.LinkArea(8, 14);
            this.LinkIcon.Location = new System.Drawing.Point(15, 215);
            this.LinkIcon.Name = "LinkIcon";
            this.LinkIcon.Size = new System.Drawing.Size(90, 22);
            this.LinkIcon.TabIndex = 4;
            this.LinkIcon.TabStop = true;
            this.LinkIcon.Text = "Icon by Icons8";
            this.LinkIcon.UseCompatibleTextRendering = true;
            this.LinkIcon.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkIcon_LinkClicked);
            // 
            // FormAbout
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(380, 240);
            this.Controls.Add(this.labVersion);
            this.Controls.Add(this.LinkWeb);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.labCopyright);
            this.Controls.Add(this.LinkIcon);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.textBox1);
            this.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAbout";
            this.Text = "About MyDrive";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label labVersion;
        private System.Windows.Forms.Label labCopyright;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.LinkLabel LinkWeb;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.LinkLabel LinkIcon;
    }
}
