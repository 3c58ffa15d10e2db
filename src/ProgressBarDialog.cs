using System.Drawing;
using System.Windows.Forms;

namespace Alpha400Expert
{
    /// <summary>
    /// Shows the progress, from 0 to 100, of a long operation of the register.
    /// </summary>
    public class ProgressBarDialog : Form
    {
        public ProgressBar progress = new ProgressBar();

        public ProgressBarDialog()
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            ClientSize = new Size(300, 30);
            progress.Dock = DockStyle.Fill;
            Controls.Add(progress);
        }
    }
}
