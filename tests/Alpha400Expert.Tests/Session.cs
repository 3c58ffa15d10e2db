using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Alpha400Expert;
using Lanvarel.alpha400Net;
using RegisterStub;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Alpha400Expert.Tests
{
    /// <summary>
    /// The program as a user starts it, against the register's stand-in at the address in the
    /// tests' App.config. Modal dialogs that open are recorded and answered with Answer.
    /// </summary>
    public sealed class Session : IDisposable
    {
        public const string RegisterPassword = "1234";
        public readonly Register Register;
        public readonly MainForm Form;
        public readonly List<Form> Dialogs = new List<Form>();
        public DialogResult Answer = DialogResult.OK;
        public Action<Form> OnDialog;
        private readonly System.Windows.Forms.Timer answerer = new System.Windows.Forms.Timer();

        public Session(bool registerOn = true, string password = RegisterPassword, int capacity = 100)
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            Register = new Register(5410, RegisterPassword, capacity);
            if (registerOn)
                Register.Start();
            Program.Password = password;
            Form = new MainForm();
            Form.Show();
            answerer.Interval = 100;
            answerer.Tick += delegate
            {
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !Dialogs.Contains(f)).ToList())
                {
                    Dialogs.Add(dialog);
                    if (OnDialog != null)
                        OnDialog(dialog);
                    dialog.DialogResult = Answer;
                }
            };
            answerer.Start();
            Application.DoEvents();
        }

        public T Get<T>(string field)
        {
            return (T)typeof(MainForm).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        }

        public TreeView Tree
        {
            get { return Get<TreeView>("treeView1"); }
        }

        public TreeNodeCollection Registers
        {
            get { return Tree.Nodes[0].Nodes; }
        }

        public EcrDevice Device
        {
            get { return (EcrDevice)Registers[0].GetType().GetProperty("Device").GetValue(Registers[0]); }
        }

        public IEnumerable<string> ErrorBoxes
        {
            get { return Dialogs.Select(d => d.Text).Where(t => t == "Error"); }
        }

        public void WaitFor(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.ElapsedMilliseconds < 20000, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Application.DoEvents();
        }

        /// <summary>
        /// Selects the first register and waits until its options are read.
        /// </summary>
        public EcrDevice Select()
        {
            Tree.SelectedNode = Registers[0];
            WaitIdle();
            return Device;
        }

        public void WaitIdle()
        {
            WaitFor(() => !Device.IsBusy);
        }

        /// <summary>
        /// Clicks a menu item of the main window and waits until the register is idle.
        /// </summary>
        public void Click(string menuItem)
        {
            Get<ToolStripMenuItem>(menuItem).PerformClick();
            WaitIdle();
        }

        /// <summary>
        /// Answers the next file dialog with the path, typed into its file name box.
        /// </summary>
        public void ChooseFile(string path)
        {
            OnDialog = dialog =>
            {
                OnDialog = null;
                Controls(dialog).OfType<ComboBox>().First(box => box.GetType() == typeof(ComboBox) && box.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                ((Button)dialog.AcceptButton).PerformClick();
            };
        }

        private static IEnumerable<Control> Controls(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(Controls(child)));
        }

        /// <summary>
        /// Closes the window; its explorer, which goes on looking at the address, no longer
        /// reports to it.
        /// </summary>
        public void Dispose()
        {
            answerer.Stop();
            EcrExplorer explorer = Get<EcrExplorer>("explorer");
            foreach (string name in new[] { "DeviceAddedEvent", "DeviceRemovedEvent" })
                typeof(EcrExplorer).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(explorer, null);
            if (!Form.IsDisposed)
                Form.Close();
            Register.Stop();
        }
    }
}
