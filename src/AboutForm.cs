using System.Drawing;
using System.Windows.Forms;
using Lanvarel.alpha400Net;

namespace Alpha400Expert
{
    /// <summary>
    /// The program's title and version, and the registers the explorer found.
    /// </summary>
    public class AboutForm : Form
    {
        public AboutForm(EcrExplorer explorer)
        {
            Text = "About " + Application.ProductName;
            ClientSize = new Size(320, 200);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Label title = new Label();
            title.Text = Application.ProductName + ", version " + typeof(AboutForm).Assembly.GetName().Version;
            title.Dock = DockStyle.Top;
            ListBox registers = new ListBox();
            registers.Dock = DockStyle.Fill;
            foreach (DeviceInfo di in explorer.GetDevices())
                registers.Items.Add(di);
            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            ok.Dock = DockStyle.Bottom;
            Controls.Add(registers);
            Controls.Add(title);
            Controls.Add(ok);
            AcceptButton = ok;
            CancelButton = ok;
        }
    }
}
