using System;
using System.Windows.Forms;

namespace CatDataCollector.PleaseWaitForm
{
    /// <summary>
    /// The dialog shown while a job runs; the worker reports its progress through SetText.
    /// </summary>
    public class PleaseWaitForm : Form
    {
        private Label progressLabel;
        private readonly object sync = new object();
        private string progressText = string.Empty;
        private bool closeRequested;

        public PleaseWaitForm()
        {
            InitializeComponent();
            Application.Idle += CloseWhenIdle;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Application.Idle -= CloseWhenIdle;
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.progressLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // progressLabel
            // 
            this.progressLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.progressLabel.Name = "progressLabel";
            this.progressLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // PleaseWaitForm
            // 
            this.ClientSize = new System.Drawing.Size(360, 80);
            this.ControlBox = false;
            this.Controls.Add(this.progressLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "PleaseWaitForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Please wait";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Shows the progress text; may be called from any thread, also before the dialog shows.
        /// </summary>
        public void SetText(string text)
        {
            lock (sync)
            {
                progressText = text;
            }
            try
            {
                if (IsHandleCreated)
                {
                    BeginInvoke(new MethodInvoker(ShowProgressText));
                }
            }
            catch (InvalidOperationException)
            {
                // The dialog closed meanwhile; the text shows when it opens again.
            }
        }

        private void ShowProgressText()
        {
            lock (sync)
            {
                progressLabel.Text = progressText;
            }
        }

        /// <summary>
        /// Closes the dialog once its own message loop is idle. A job may finish before the
        /// dialog is up, or while it is still being shown (under Mono the job's finishing call can
        /// run inside the showing, and closing then leaves the showing waiting for ever); the
        /// dialog then closes as soon as it is up. While a message box shows over it, the dialog
        /// is disabled and a close would be ignored, so it closes once the message is answered.
        /// </summary>
        public new void Close()
        {
            closeRequested = true;
        }

        private void CloseWhenIdle(object sender, EventArgs e)
        {
            if (closeRequested && Visible && Enabled)
            {
                closeRequested = false;
                base.Close();
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            ShowProgressText();
        }
    }
}
