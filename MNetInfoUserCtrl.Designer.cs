namespace MyDrive
{
  partial class MNetInfoUserCtrl
  {
    /// <summary> 
    /// 設計工具所需的變數。
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// 清除任何使用中的資源。
    /// </summary>
    /// <param name="disposing">如果應該處置受控資源則為 true，否則為 false。</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region 元件設計工具產生的程式碼

    /// <summary> 
    /// 此為設計工具支援所必須的方法 - 請勿使用
    /// 程式碼編輯器修改這個方法的內容。
    /// </summary>
    private void InitializeComponent()
    {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MNetInfoUserCtrl));
            this.lblFwVer = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnFwUpdate = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblFwVer
            // 
            this.lblFwVer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblFwVer.Location = new System.Drawing.Point(173, 30);
            this.lblFwVer.Name = "lblFwVer";
            this.lblFwVer.Size = new System.Drawing.Size(141, 29);
            this.lblFwVer.TabIndex = 2;
            this.lblFwVer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label1.Location = new System.Drawing.Point(30, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(141, 29);
            this.label1.TabIndex = 3;
            this.label1.Text = "Firmware Version";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnFwUpdate
            // 
            this.btnFwUpdate.Location = new System.Drawing.Point(212, 85);
            this.btnFwUpdate.Name = "btnFwUpdate";
            this.btnFwUpdate.Size = new System.Drawing.Size(102, 29);
            this.btnFwUpdate.TabIndex = 4;
            this.btnFwUpdate.Text = "FW update...";
            this.btnFwUpdate.UseVisualStyleBackColor = true;
            this.btnFwUpdate.Click += new System.EventHandler(this.btnFwUpdate_Click);
            // 
            // MNetInfoUserCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 21F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(345, 140);
            this.Controls.Add(this.btnFwUpdate);
            this.Controls.Add(this.lblFwVer);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MNetInfoUserCtrl";
            this.ResumeLayout(false);

    }

    #endregion
    private System.Windows.Forms.Label lblFwVer;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnFwUpdate;
    }
}
