namespace MyDrive
{
  partial class MainForm
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.menuConnection = new System.Windows.Forms.MenuStrip();
            this.ToolStripConnect = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripDisconnect = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripActive = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripArrange = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSlave = new System.Windows.Forms.MenuStrip();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.timerUpdate = new System.Windows.Forms.Timer(this.components);
            this.menuConnection.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuConnection
            // 
            this.menuConnection.Font = new System.Drawing.Font("Microsoft JhengHei UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.menuConnection.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripConnect,
            this.ToolStripDisconnect,
            this.ToolStripActive,
            this.ToolStripArrange,
            this.aboutToolStripMenuItem});
            this.menuConnection.Location = new System.Drawing.Point(0, 0);
            this.menuConnection.Name = "menuConnection";
            this.menuConnection.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.menuConnection.Size = new System.Drawing.Size(1010, 27);
            this.menuConnection.TabIndex = 64;
            this.menuConnection.Text = "menuStrip1";
            // 
            // ToolStripConnect
            // 
            this.ToolStripConnect.Name = "ToolStripConnect";
            this.ToolStripConnect.Size = new System.Drawing.Size(78, 23);
            this.ToolStripConnect.Text = "Connect";
            this.ToolStripConnect.Click += new System.EventHandler(this.btnMbusConnect_Click);
            // 
            // ToolStripDisconnect
            // 
            this.ToolStripDisconnect.Enabled = false;
            this.ToolStripDisconnect.Name = "ToolStripDisconnect";
            this.ToolStripDisconnect.Size = new System.Drawing.Size(97, 23);
            this.ToolStripDisconnect.Text = "Disconnect";
            this.ToolStripDisconnect.Click += new System.EventHandler(this.btnMbusDisconnect_Click);
            // 
            // ToolStripActive
            // 
            this.ToolStripActive.CheckOnClick = true;
            this.ToolStripActive.Enabled = false;
            this.ToolStripActive.Name = "ToolStripActive";
            this.ToolStripActive.Size = new System.Drawing.Size(76, 23);
            this.ToolStripActive.Text = "Activate";
            this.ToolStripActive.CheckedChanged += new System.EventHandler(this.ToolStripActive_CheckedChanged);
            // 
            // ToolStripArrange
            // 
            this.ToolStripArrange.Enabled = false;
            this.ToolStripArrange.Name = "ToolStripArrange";
            this.ToolStripArrange.Size = new System.Drawing.Size(78, 23);
            this.ToolStripArrange.Text = "Arrange";
            this.ToolStripArrange.Click += new System.EventHandler(this.ToolStripArrange_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(63, 23);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // menuSlave
            // 
            this.menuSlave.Font = new System.Drawing.Font("Microsoft JhengHei UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.menuSlave.ImageScalingSize = new System.Drawing.Size(40, 40);
            this.menuSlave.Location = new System.Drawing.Point(0, 27);
            this.menuSlave.Name = "menuSlave";
            this.menuSlave.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.menuSlave.Size = new System.Drawing.Size(1010, 24);
            this.menuSlave.TabIndex = 65;
            this.menuSlave.Text = "menuStrip2";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "icons8-stepper-motor-40.png");
            this.imageList1.Images.SetKeyName(1, "icons8-graph-40.png");
            this.imageList1.Images.SetKeyName(2, "icons8-settings-40.png");
            this.imageList1.Images.SetKeyName(3, "icons8-info-40.png");
            // 
            // timerUpdate
            // 
            this.timerUpdate.Tick += new System.EventHandler(this.timerUpdate_Tick);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1010, 620);
            this.Controls.Add(this.menuSlave);
            this.Controls.Add(this.menuConnection);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.Name = "MainForm";
            this.Text = "MyDrive";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.menuConnection.ResumeLayout(false);
            this.menuConnection.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.MenuStrip menuConnection;
    private System.Windows.Forms.ToolStripMenuItem ToolStripConnect;
    private System.Windows.Forms.ToolStripMenuItem ToolStripDisconnect;
    private System.Windows.Forms.MenuStrip menuSlave;
    private System.Windows.Forms.ToolStripMenuItem ToolStripActive;
    private System.Windows.Forms.ToolStripMenuItem ToolStripArrange;
    private System.Windows.Forms.ImageList imageList1;
    private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.Timer timerUpdate;
    }
}
