/*
 * Starts the Windows Forms application on an STA thread, enabling visual styles, and runs MainForm
 * until its window closes.
 */
using System;
using System.Windows.Forms;


namespace MyDrive
{
    static class Program
    {
        /// <summary>
        /// 應用程式的主要進入點。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
