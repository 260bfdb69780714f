/*
 * Fixed-size window that shows a Cia402 axis's identity values (1018h subindexes 01 to 04) and its
 * FPGA version (4007h) as hexadecimal text. The slave-and-axis constructor fetches the axis and
 * then fills the value labels once; nothing refreshes them later.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MyDrive
{

    public class ECatInfoUserCtrl : Form
    {
        ECatSlave ecatSlave;
        Cia402Axis axis;

        private Label lblObj4007h_FpgaVersionValue;
        private Label lblObj4007h_FpgaVersionDisp;
        private GroupBox groupBox2;
        private Label lblObj1018h04_SerialNumberValue;
        private Label lblObj1018h03_RevisionNumberValue;
        private Label lblObj1018h02_ProductCodeValue;
        private Label lblObj1018h01_VendorIdValue;
        private Label lblObj1018h03_RevisionNumberDisp;
        private Label lblObj1018h04_SerialNumberDisp;
        private Label lblObj1018h01_VendorIdDisp;
        private Label lblObj1018h02_ProductCodeDisp;

        /// <summary> Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Builds only the layout; the value labels stay empty.
        /// </summary>
        public ECatInfoUserCtrl()
        {
            InitializeComponent();
        }

        public ECatInfoUserCtrl(ECatSlave slave, Byte axisNo)
            : this()
        {
            ecatSlave = slave;
            // If the entry at axisNo is not a Cia402Axis, axis becomes null and the label update
            // that follows throws.
            axis = ecatSlave.Axes[axisNo] as Cia402Axis;

            UpdateInfoTabPage();
        }

        private void UpdateInfoTabPage()
        {
            // X8 pads to eight hex digits, so 0x1A shows as 0000001A; the FPGA version uses two
            // digits.
            lblObj1018h01_VendorIdValue.Text = axis.prp1018h01_u32VendorID.ToString("X8");
            lblObj1018h02_ProductCodeValue.Text = axis.prp1018h02_u32ProductCode.ToString("X8");
            lblObj1018h03_RevisionNumberValue.Text = axis.prp1018h03_u32RevisionNumber.ToString("X8");
            lblObj1018h04_SerialNumberValue.Text = axis.prp1018h04_u32SerialNumber.ToString("X8");

            lblObj4007h_FpgaVersionValue.Text = axis.prp4007h_u8FpgaVersion.ToString("X2");
        }

        /// <summary> Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; the window icon comes from the form's resource file.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ECatInfoUserCtrl));
            this.lblObj4007h_FpgaVersionValue = new Label();
            this.lblObj4007h_FpgaVersionDisp = new Label();
            this.groupBox2 = new GroupBox();
            this.lblObj1018h04_SerialNumberValue = new Label();
            this.lblObj1018h03_RevisionNumberValue = new Label();
            this.lblObj1018h02_ProductCodeValue = new Label();
            this.lblObj1018h01_VendorIdValue = new Label();
            this.lblObj1018h03_RevisionNumberDisp = new Label();
            this.lblObj1018h04_SerialNumberDisp = new Label();
            this.lblObj1018h01_VendorIdDisp = new Label();
            this.lblObj1018h02_ProductCodeDisp = new Label();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblObj4007h_FpgaVersionValue
            // 
            this.lblObj4007h_FpgaVersionValue.BorderStyle = BorderStyle.Fixed3D;
            this.lblObj4007h_FpgaVersionValue.Location = new Point(210, 167);
            this.lblObj4007h_FpgaVersionValue.Margin = new Padding(2, 0, 2, 0);
            this.lblObj4007h_FpgaVersionValue.Name = "lblObj4007h_FpgaVersionValue";
            this.lblObj4007h_FpgaVersionValue.Size = new Size(98, 29);
            this.lblObj4007h_FpgaVersionValue.TabIndex = 75;
            this.lblObj4007h_FpgaVersionValue.TextAlign = ContentAlignment.MiddleRight;
            // 
            // lblObj4007h_FpgaVersionDisp
            // 
            this.lblObj4007h_FpgaVersionDisp.BorderStyle = BorderStyle.Fixed3D;
            this.lblObj4007h_FpgaVersionDisp.Location = new Point(25, 167);
            this.lblObj4007h_FpgaVersionDisp.Name = "lblObj4007h_FpgaVersionDisp";
            this.lblObj4007h_FpgaVersionDisp.Size = new Size(183, 29);
            this.lblObj4007h_FpgaVersionDisp.TabIndex = 74;
            this.lblObj4007h_FpgaVersionDisp.Text = "4007h. FPGA Version (Hex)";
            this.lblObj4007h_FpgaVersionDisp.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lblObj1018h04_SerialNumberValue);
            this.groupBox2.Controls.Add(this.lblObj1018h03_RevisionNumberValue);
            this.groupBox2.Controls.Add(this.lblObj1018h02_ProductCodeValue);
            this.groupBox2.Controls.Add(this.lblObj1018h01_VendorIdValue);
            this.groupBox2.Controls.Add(this.lblObj1018h03_RevisionNumberDisp);
            this.groupBox2.Controls.Add(this.lblObj1018h04_SerialNumberDisp);
            this.groupBox2.Controls.Add(this.lblObj1018h01_VendorIdDisp);
            this.groupBox2.Controls.Add(this.lblObj1018h02_ProductCodeDisp);
            this.groupBox2.Location = new Point(15, 10);
            this.groupBox2.Margin = new Padding(3, 5, 3, 5);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new Padding(3, 5, 3, 5);
            this.groupBox2.Size = new Size(300, 150);
            this.groupBox2.TabIndex = 73;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Identity (1018h)";
            // 
            // lblObj1018h04_SerialNumberValue
            // 
            this.lblObj1018h04_SerialNumberValue.BorderStyle = BorderStyle.Fixed3D;
            this.lblObj1018h04_SerialNumberValue.Location = new Point(195, 112);
            this.lblObj1018h04_SerialNumberValue.Margin = new Padding(2, 0, 2, 0);
            this.lblObj1018h04_SerialNumberValue.Name = "lblObj1018h04_SerialNumberValue";
            this.lblObj1018h04_SerialNumberValue.Size = new Size(98, 29);
            this.lblObj1018h04_SerialNumberValue.TabIndex = 71;
            this.lblObj1018h04_SerialNumberValue.TextAlign = ContentAlignment.MiddleRight;
            // 
            // lblObj1018h03_RevisionNumberValue
            // 
            this.lblObj1018h03_RevisionNumberValue.BorderStyle = BorderStyle.Fixed3D;
            this.lblObj1018h03_RevisionNumberValue.Location = new Point(195, 83);
            this.lblObj1018h03_RevisionNumberValue.Margin = new Padding(2, 0, 2, 0);
            this.lblObj1018h03_RevisionNumberValue.Name = "lblObj1018h03_RevisionNumberValue";
            this.lblObj1018h03_RevisionNumberValue.Size = new Size(98, 29);
            this.lblObj1018h03_RevisionNumberValue.TabIndex = 70;
            this.lblObj1018h03_RevisionNumberValue.TextAlign = ContentAlignment.MiddleRight;
            // 
            // lblObj1018h02_ProductCodeValue
            // 
            this.lblObj1018h02_ProductCodeValue.BorderStyle = BorderStyle.Fixed3D;
            this.lblObj1018h02_ProductCodeValue.Location = new Point(195, 54);
            this.lblObj1018h02_ProductCodeValue.Margin = new Padding(2, 0, 2, 0);
            this.lblObj1018h02_ProductCodeValue.Name = "lblObj1018h02_ProductCodeValue";
            this.lblObj1018h02_ProductCodeValue.Size = new Size(98, 29);
            this.lblObj1018h02_ProductCodeValue.TabIndex = 69;
            this.lblObj1018h02_ProductCodeValue.TextAlign = ContentAlignment.MiddleRight;
            // 
            // lblObj1018h01_VendorIdValue
            // 
            this.lblObj1018h01_VendorIdValue.BorderStyle = BorderStyle.Fixed3D;
            this.lblObj1018h01_VendorIdValue.Location = new Point(195, 25);
            this.lblObj1018h01_VendorIdValue.Margin = new Padding(2, 0, 2, 0);
            this.lblObj1018h01_VendorIdValue.Name = "lblObj1018h01_VendorIdValue";
            this.lblObj1018h01_VendorIdValue.Size = new Size(98, 29);
            this.lblObj1018h01_VendorIdValue.TabIndex = 68;
            this.lblObj1018h01_VendorIdValue.TextAlign = ContentAlignment.MiddleRight;
            // 
            // lblObj1018h03_RevisionNumberDisp
            // 
            this.lblObj1018h03_RevisionNumberDisp.BorderStyle = BorderStyle.Fixed3D;
            this.lblObj1018h03_RevisionNumberDisp.Location = new Point(10, 83);
            this.lblObj1018h03_RevisionNumberDisp.Name = "lblObj1018h03_RevisionNumberDisp";
            this.lblObj1018h03_RevisionNumberDisp.Size = new Size(183, 29);
            this.lblObj1018h03_RevisionNumberDisp.TabIndex = 27;
            this.lblObj1018h03_RevisionNumberDisp.Text = "-03: Revision Number (Hex)";
            this.lblObj1018h03_RevisionNumberDisp.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblObj1018h04_SerialNumberDisp
            // 
            this.lblObj1018h04_SerialNumberDisp.BorderStyle = BorderStyle.Fixed3D;
            this.lblObj1018h04_SerialNumberDisp.Location = new Point(10, 112);
            this.lblObj1018h04_SerialNumberDisp.Name = "lblObj1018h04_SerialNumberDisp";
            this.lblObj1018h04_SerialNumberDisp.Size = new Size(183, 29);
            this.lblObj1018h04_SerialNumberDisp.TabIndex = 28;
            this.lblObj1018h04_SerialNumberDisp.Text = "-04: Serial Number (Hex)";
            this.lblObj1018h04_SerialNumberDisp.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblObj1018h01_VendorIdDisp
            // 
            this.lblObj1018h01_VendorIdDisp.BorderStyle = BorderStyle.Fixed3D;
            this.lblObj1018h01_VendorIdDisp.Location = new Point(10, 25);
            this.lblObj1018h01_VendorIdDisp.Name = "lblObj1018h01_VendorIdDisp";
            this.lblObj1018h01_VendorIdDisp.Size = new Size(183, 29);
            this.lblObj1018h01_VendorIdDisp.TabIndex = 23;
            this.lblObj1018h01_VendorIdDisp.Text = "-01: Vendor ID (Hex)";
            this.lblObj1018h01_VendorIdDisp.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblObj1018h02_ProductCodeDisp
            // 
            this.lblObj1018h02_ProductCodeDisp.BorderStyle = BorderStyle.Fixed3D;
            this.lblObj1018h02_ProductCodeDisp.Location = new Point(10, 54);
            this.lblObj1018h02_ProductCodeDisp.Name = "lblObj1018h02_ProductCodeDisp";
            this.lblObj1018h02_ProductCodeDisp.Size = new Size(183, 29);
            this.lblObj1018h02_ProductCodeDisp.TabIndex = 24;
            this.lblObj1018h02_ProductCodeDisp.Text = "-02: Product Code (Hex)";
            this.lblObj1018h02_ProductCodeDisp.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ECatInfoUserCtrl
            // 
            this.AutoScaleDimensions = new SizeF(9F, 21F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(330, 210);
            this.Controls.Add(this.lblObj4007h_FpgaVersionValue);
            this.Controls.Add(this.lblObj4007h_FpgaVersionDisp);
            this.Controls.Add(this.groupBox2);
            this.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ECatInfoUserCtrl";
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
