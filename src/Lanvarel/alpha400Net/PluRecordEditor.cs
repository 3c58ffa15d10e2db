using System.Drawing;
using System.Windows.Forms;

namespace Lanvarel.alpha400Net
{
    /// <summary>
    /// Shows a PLU record, with OK and Cancel.
    /// </summary>
    public class PluRecordEditor : Form
    {
        private readonly PropertyGrid grid = new PropertyGrid();

        public PluRecordEditor(Font font)
        {
            Text = "PLU";
            Font = font;
            Size = new Size(360, 320);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            grid.Dock = DockStyle.Fill;
            grid.ToolbarVisible = false;
            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.Dock = DockStyle.Bottom;
            buttons.AutoSize = true;
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            Controls.Add(grid);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public PluRecord DataSource
        {
            get { return (PluRecord)grid.SelectedObject; }
            set { grid.SelectedObject = value; }
        }
    }
}
