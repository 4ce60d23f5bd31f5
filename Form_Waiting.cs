/*
 * Borderless, topmost box with an endless marquee bar, kept off the taskbar; it has no buttons and
 * shows no real progress.
 */
using System.Windows.Forms;

namespace NCOM_CONFIG
{
    /// <summary>
    /// Shown while SendMSG searches. SendMSG sets its location.
    /// </summary>
    public class Form_Waiting : Form
    {
        private Label label_wait;
        private ProgressBar progressBar1;

        public Form_Waiting()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.label_wait = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // label_wait
            // 
            this.label_wait.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_wait.Text = "Searching...";
            this.label_wait.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // progressBar1
            // 
            this.progressBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            // 
            // Form_Waiting
            // 
            this.ClientSize = new System.Drawing.Size(280, 70);
            this.Controls.Add(this.label_wait);
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Form_Waiting";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
