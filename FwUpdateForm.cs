/*
 * Runs a firmware update over a serial port on a background worker while the dialog shows its
 * progress. When the form is shown with both a port and a hex file set, it disables OK and
 * registers a callback that forwards progress values through ReportProgress. It then starts the
 * worker with the port and file packed into a string array. DoWork runs the update at 115200 baud
 * and stores the returned code as the worker result. The completion handler reports any code other
 * than NO_ERROR and re-enables OK.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using QUARITO;

namespace MyDrive
{
    public partial class FwUpdateForm : Form
    {

        string comPort;
        string hexFile;

        /// <summary>
        /// Kept in a field so the delegate stays referenced after Shown returns, for as long as the
        /// form lives.
        /// </summary>
        EZCBSL.ProgressCallback progressCallback;

        public FwUpdateForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// With the parameterless constructor both fields stay null, so Shown starts no update and
        /// OK stays enabled.
        /// </summary>
        public FwUpdateForm(string comPort, string hexFile)
            : this()
        {
            this.comPort = comPort;
            this.hexFile = hexFile;
        }

        private void FwUpdateForm_Load(object sender, EventArgs e)
        {
        }

        private void FwUpdateForm_Shown(object sender, EventArgs e)
        {
            // UPDATE~!
            if (comPort != null && hexFile != null)
            {
                // The form has no control box, so OK stays disabled until RunWorkerCompleted
                // re-enables it and the dialog cannot be closed mid-update.
                btnOK.Enabled = false;

                // register my callback function
                progressCallback = (int val) => { backgroundWorker1.ReportProgress(val); };
                EZCBSL.EZCBSL_SetCallback(progressCallback);
                // waiting for callback set completion
                System.Threading.Thread.Sleep(100);

                // update pipc
                backgroundWorker1.RunWorkerAsync(new string[] { comPort, hexFile });
            }
        }

        private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Index 0 holds the port and index 1 the hex file path, matching the array built in
            // Shown.
            string[] args = e.Argument as string[];
            string comPort = args[0];
            string hexFile = args[1];

            long t0 = Stopwatch.GetTimestamp();

            e.Result = EZCBSL.EZCBSL_Update(comPort, 115200, hexFile);

            long t1 = Stopwatch.GetTimestamp();

            // Tick difference over ticks per second gives seconds; for example, 25,000,000 ticks
            // at a frequency of 10,000,000 prints 2.500 sec.
            double elapsedSec = (t1 - t0) * 1.0 / Stopwatch.Frequency;
            Debug.WriteLine(string.Format("Time taken for updating FW: {0:F3} sec", elapsedSec));
        }

        private void backgroundWorker1_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            lblProgress.Text = e.ProgressPercentage + "%";
            progressBar1.Value = e.ProgressPercentage;
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // If DoWork threw, e.Error holds the exception and reading e.Result would throw it.
            uint errCode = e.Error != null ? (uint)EZCBSL.ErrorCodes.ERROR_UNKNOWN : (uint)e.Result;
            // The error code's enum name becomes the message text.
            if (errCode != (uint)EZCBSL.ErrorCodes.NO_ERROR)
                MessageBox.Show(((EZCBSL.ErrorCodes)errCode).ToString(), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);

            btnOK.Enabled = true;
        }
    }
}
