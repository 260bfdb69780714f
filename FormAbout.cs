using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Reflection;

namespace MyDrive
{
    public partial class FormAbout : Form
    {
        public FormAbout()
        {
            InitializeComponent();
            Assembly assy = Assembly.GetExecutingAssembly();
            FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(assy.Location);
            string strVersion = fvi.FileVersion;
            // Appended to the designer text, so the label ends with the version number from the
            // assembly file's version resource.
            this.labVersion.Text += strVersion;
            // Replaces the "[year]" placeholder from the designer with a range that ends at the
            // current year.
            this.labCopyright.Text = this.labCopyright.Text.Replace("[year]", "2010-" + DateTime.Now.Year);
        }

        private void LinkIcon_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LinkIcon.LinkVisited = true;
            // Process.Start with a link opens it in the handler registered on the machine.
            Process.Start("https://icons8.com");
        }

        private void LinkWeb_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LinkWeb.LinkVisited = true;
            Process.Start("http://www.drive-vendor.example/");
        }
    }
}
