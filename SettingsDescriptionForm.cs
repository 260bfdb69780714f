/*
 * Shows two resource images in a picture box that fills the window, and lets the user step through
 * them in a loop with the two buttons; closing the form raises evtClose.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MyDrive.Properties;

namespace MyDrive
{
   
    public class SettingsDescriptionForm : Form
    {
        public delegate void CloseEvtHandler();
        public event CloseEvtHandler evtClose;
        /// <summary>
        /// Current position in images; both click handlers wrap it so it stays between 0 and
        /// images.Length - 1.
        /// </summary>
        int index = 0;
        private System.Windows.Forms.PictureBox pictureBox1;
        
        Image[] images;
        private System.Windows.Forms.Button btnPrev;
        private System.Windows.Forms.Button btnNext;
        private System.ComponentModel.IContainer components = null;

        public SettingsDescriptionForm()
        {
            InitializeComponent();
            images = new Image[] { Resources.test2, Resources.scale};
            pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            // Starts on the first image so the display matches index 0.
            pictureBox1.Image = images[0];
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            index++;
            // With two images, index 1 becomes 2 and wraps back to 0.
            if (index >= images.Length) index = 0;
            pictureBox1.Image = images[index];
        }

        private void btnPrev_Click(object sender, EventArgs e)
        {
            index--;
            // From 0, index becomes -1 and wraps to 1, the last image.
            if (index < 0) index = images.Length - 1;
            pictureBox1.Image = images[index];
        }

        private void SettingsDescriptionForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The delegate is null when nothing has subscribed.
            if (evtClose != null) evtClose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The buttons are added before the docked picture box, so they sit in front of it.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsDescriptionForm));
            this.btnPrev = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnPrev
            // 
            this.btnPrev.Location = new System.Drawing.Point(409, 12);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new System.Drawing.Size(56, 23);
            this.btnPrev.TabIndex = 1;
            this.btnPrev.Text = "<<";
            this.btnPrev.UseVisualStyleBackColor = true;
            this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(471, 12);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(56, 23);
            this.btnNext.TabIndex = 1;
            this.btnNext.Text = ">>";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(539, 428);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // SettingsDescriptionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(539, 428);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnPrev);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsDescriptionForm";
            this.Text = "Settings Description";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SettingsDescriptionForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
        
    }
}
