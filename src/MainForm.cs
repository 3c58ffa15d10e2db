/*
 * Runs the main window, which lists the cash-register devices found by an EcrExplorer in a tree
 * and shows the selected one in a property grid. Devices are opened when their nodes are created
 * and closed when the nodes are removed or the tree is rebuilt. Selecting a device node attaches
 * the form's progress, property and completion handlers to it and reads its options on first use.
 * Menu commands start reads, writes and file transfers: StartAsyncIO puts the UI into a busy
 * state, and EndAsyncIO, reached from the completion handler or from ShowException, clears it.
 * While the selected device reports IsBusy, a message filter drops most input and a timer may show
 * a centered progress dialog.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Lanvarel.alpha400Net;
using System.ComponentModel;
using System.Drawing;
using IO = System.IO;
using Lanvarel;
using Alpha400Expert.Properties;

namespace Alpha400Expert
{
    public partial class MainForm : Form, System.Windows.Forms.IMessageFilter
    {
        /// <summary>
        /// Enumerates the attached devices, creates EcrDevice instances for them and raises
        /// DeviceAdded/DeviceRemoved events, which can arrive while the form is running.
        /// </summary>
        private EcrExplorer explorer;
        /// <summary>
        /// The three handler fields hold the delegates that are attached to the newly selected
        /// device in treeView1_AfterSelect and detached from the outgoing one in
        /// treeView1_BeforeSelect, so only the selected device drives the UI.
        /// </summary>
        private ProgressChangedEventHandler progressChangedHandler;
        private PropertyChangedEventHandler propertyChangedHandler;
        private RunWorkerCompletedEventHandler runWorkerCompletedHandler;
        /// <summary>
        /// Never null: the constructor creates a placeholder, and the timer tick replaces it with a
        /// fresh dialog each time one is shown, because EndAsyncIO closes the previous one.
        /// </summary>
        private ProgressBarDialog progressBar;
        /// <summary>
        /// Acts as a one-shot delay: StartAsyncIO starts it, and the first tick, one second later,
        /// decides whether the progress dialog is worth showing and then stops it.
        /// </summary>
        private Timer progressBarTimer;

        public MainForm()
        {
            // Turns on the library logger before any device is created, so device creation and
            // opening can be logged.
            Logger.Enabled = true;
            InitializeComponent();
            // Registers this form as an application-wide message filter, so PreFilterMessage sees
            // every message posted to the UI thread, including messages for other windows.
            Application.AddMessageFilter(this);
            // Created up front because progressBarTimer_Tick reads progressBar.progress.Value, and
            // ecr_ProgressChanged writes to it, before any dialog has been shown.
            progressBar = new ProgressBarDialog();
            // Placing the timer in the designer's components container means it is disposed
            // together with the form.
            progressBarTimer = new Timer(this.components);
            progressBarTimer.Tick += new EventHandler(progressBarTimer_Tick);
            progressBarTimer.Interval = 1000;
            // The explorer events are wired before RebuildDeviceTree runs, so a device that
            // appears during or after the first scan still reaches OnDeviceStateChanged.
            explorer = new EcrExplorer();
            explorer.DeviceAddedEvent += new DeviceChangedEventHandler(explorer_DeviceAddedEvent);
            explorer.DeviceRemovedEvent += new DeviceChangedEventHandler(explorer_DeviceRemovedEvent);
            RebuildDeviceTree();
            // These delegates are created only after RebuildDeviceTree has run; they are first
            // used when a node is selected.
            progressChangedHandler = new ProgressChangedEventHandler(ecr_ProgressChanged);
            propertyChangedHandler = new PropertyChangedEventHandler(ecr_PropertyChanged);
            runWorkerCompletedHandler = new RunWorkerCompletedEventHandler(ecr_WorkerCompleted);
            // The menu-bar ECR item and the property-grid menus share the same ContextMenuStrip
            // objects, so the Opening handlers and Update*Context methods govern both places.
            ecrToolStripMenuItem.DropDown = EcrContextMenu;
            OptionsMenuItem.DropDown = OptionsContextMenu;
            JournalMenuItem.DropDown = JournalContextMenu;
            PLUMenuItem.DropDown = PLUContextMenu;
            // Has an effect only if a device node is already selected; otherwise the menu items
            // keep their designer defaults.
            UpdateContext();
        }

        /// <summary>
        /// Decides, one second after StartAsyncIO, whether to show the modeless progress dialog.
        /// The dialog appears only when the selected device is still busy and has reported less
        /// than 50 percent. For example, an operation at 30 percent after one second gets a dialog,
        /// while one already at 80 percent finishes without it. The timer stops after one tick in
        /// either case. When no device is selected it keeps ticking until EndAsyncIO stops it.
        /// </summary>
        void progressBarTimer_Tick(object sender, EventArgs e)
        {
            EcrDevice ecr = GetSelectedEcr();
            if (ecr != null)
            {
                if (progressBar.progress.Value < 50 && ecr.IsBusy)
                {
                    // A new instance is created because a form closed by EndAsyncIO is disposed
                    // and cannot be shown again.
                    progressBar = new ProgressBarDialog();
                    progressBar.Show(this);
                    CenterProgressBar();
                }
                progressBarTimer.Stop();
            }
        }

        /// <summary>
        /// Rebuilds the whole tree from a fresh explorer scan: one root node with one EcrTreeNode
        /// per device. Existing devices are closed first so their handles are released before new
        /// instances are opened. The first loop casts every child of the root to EcrTreeNode, so
        /// only device nodes may ever be added under the root.
        /// </summary>
        private void RebuildDeviceTree()
        {
            if (treeView1.Nodes.Count != 0)
            {
                foreach (EcrTreeNode node in treeView1.Nodes[0].Nodes)
                {
                    node.Device.Close();
                }
                treeView1.Nodes[0].Nodes.Clear();
                treeView1.Nodes.Clear();
            }
            explorer.Refresh();
            DeviceCollection di_list = explorer.GetDevices();
            TreeNode[] node_list = new EcrTreeNode[di_list.Count];
            int i = 0;
            foreach (DeviceInfo di in di_list)
            {
                EcrDevice device = explorer.CreateInstance(di);
                // The password has to be set before Open, and every device gets the same
                // program-wide password.
                device.Password = Program.Password;
                try
                {
                    // An open failure is reported but does not skip the device: its node is still
                    // added, so it shows up in the tree even though it could not be opened.
                    device.Open();
                }
                catch (System.ComponentModel.Win32Exception ex)
                {
                    ShowException(ex);
                }
                TreeNode node_ecr = new EcrTreeNode(device);
                // Image 0 is the cashier icon and image 1, used for the root, is the workstation
                // icon, following the key order in imageList1.
                node_ecr.ImageIndex = 0;
                node_list[i++] = node_ecr;
            }
            TreeNode root = new TreeNode(Resources.IDS_TREE_ROOT);
            root.ImageIndex = 1;
            root.SelectedImageIndex = 1;
            root.Nodes.AddRange(node_list);
            treeView1.Nodes.Add(root);
        }

        /// <summary>
        /// DeviceRemovedEvent and DeviceAddedEvent both funnel into OnDeviceStateChanged, with the
        /// flag choosing the branch.
        /// </summary>
        void explorer_DeviceRemovedEvent(object sender, DeviceChangedEventArgs e)
        {
            OnDeviceStateChanged(false, e.Device);
        }

        void explorer_DeviceAddedEvent(object sender, DeviceChangedEventArgs e)
        {
            OnDeviceStateChanged(true, e.Device);
        }

        /// <summary>
        /// Keeps the tree in step with hot-plugged devices. An insert opens a new device exactly as
        /// RebuildDeviceTree does and appends its node under the root. A removal closes every node
        /// whose device matches the DeviceInfo and removes it. The method assumes the root node at
        /// Nodes[0] exists, which RebuildDeviceTree guarantees after construction.
        /// </summary>
        private void OnDeviceStateChanged(bool bInsert, DeviceInfo di)
        {
            // Explorer events may be raised off the UI thread, so the call is re-posted to the UI
            // thread with BeginInvoke, which returns without waiting for it to run.
            if (this.InvokeRequired)
            {
                OnDeviceStateChangedDelegate d = new OnDeviceStateChangedDelegate(OnDeviceStateChanged);
                this.BeginInvoke(d, bInsert, di);
            }
            else
            {
                if (bInsert)
                {
                    EcrDevice device = explorer.CreateInstance(di);
                    device.Password = Program.Password;
                    try
                    {
                        device.Open();
                    }
                    catch (System.ComponentModel.Win32Exception ex)
                    {
                        ShowException(ex);
                    }
                    treeView1.Nodes[0].Nodes.Add(new EcrTreeNode(device));
                }
                else
                {
                    foreach (EcrTreeNode node in treeView1.Nodes[0].Nodes)
                    {
                        if (di.IsDeviceInfoOf(node.Device))
                        {
                            node.Device.Close();
                            treeView1.Nodes[0].Nodes.Remove(node);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Matches the signature of OnDeviceStateChanged so that BeginInvoke can marshal the call
        /// together with its two arguments.
        /// </summary>
        private delegate void OnDeviceStateChangedDelegate(bool bInsert, DeviceInfo di);

        #region IMessageFilter Members

        /// <summary>
        /// Returning true removes a message before it is dispatched. When the selected device is
        /// busy, every message below WM.USER is swallowed except those listed: painting, moving,
        /// focus, enable, timers, hover/leave, non-client mouse moves and left clicks, and system
        /// commands. In practice, keyboard and client-area clicks are ignored while the window can
        /// still repaint, be dragged and react to timers. Application-defined messages at or above
        /// WM.USER always pass through. When no device is selected, nothing is filtered.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            EcrDevice ecr = GetSelectedEcr();
            if (ecr == null)
            {
                return false;
            }
            else
            {
                if (ecr.IsBusy && m.Msg < (int)WM.USER)
                    switch ((WM)m.Msg)
                    {
                        case WM.MOVE:
                        case WM.SETFOCUS:
                        case WM.ENABLE:
                        case WM.PAINT:
                        case WM.MOUSEFIRST:
                        case WM.NCMOUSEMOVE:
                        case WM.NCLBUTTONDOWN:
                        case WM.NCLBUTTONUP:
                        case WM.SYSCOMMAND:
                        // Timer messages must pass, or progressBarTimer would never tick during a
                        // busy operation.
                        case WM.TIMER:
                        case WM.SYSTIMER:
                        case WM.MOUSEHOVER:
                        case WM.MOUSELEAVE:
                        case WM.NCMOUSELEAVE:
                            break;
                        default:
                            return true;
                    }
            }
            return false;
        }

        #endregion

        #region TreeView Overrides

        /// <summary>
        /// Tree node that carries the EcrDevice it represents. The node's text is fixed to the
        /// device name when the node is built. Code that removes such nodes is responsible for
        /// closing the device.
        /// </summary>
        class EcrTreeNode : TreeNode
        {
            private EcrDevice ecr_device;

            public EcrTreeNode(EcrDevice ecr_device)
            {
                this.ecr_device = ecr_device;
                this.Text = ecr_device.DeviceName;
            }

            public EcrDevice Device { get { return ecr_device; } }

        }

        /// <summary>
        /// Runs while the old node is still selected, so GetSelectedEcr returns the outgoing
        /// device, whose handlers are detached here.
        /// </summary>
        private void treeView1_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            EcrDevice ecr_device = GetSelectedEcr();
            if (ecr_device != null)
            {
                ecr_device.ProgressChanged -= progressChangedHandler;
                ecr_device.PropertyChanged -= propertyChangedHandler;
                ecr_device.RunWorkerCompleted -= runWorkerCompletedHandler;
                toolStripProgressBar.Visible = false;
            }
        }

        /// <summary>
        /// Attaches the handlers before a possible first options read, so the progress and
        /// completion of that read reach this form. If the read cannot start, the method returns
        /// without switching the grid or the menus to the new device.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Exact type comparison: the root is a plain TreeNode and falls through to the else
            // branch.
            if (e.Node.GetType() == typeof(EcrTreeNode))
            {
                EcrDevice ecr_device = ((EcrTreeNode)e.Node).Device;
                ecr_device.ProgressChanged += progressChangedHandler;
                ecr_device.PropertyChanged += propertyChangedHandler;
                ecr_device.RunWorkerCompleted += runWorkerCompletedHandler;
                if (ecr_device.EcrOptions == null)
                {
                    if (!LoadEcrOptions(ecr_device))
                        return;
                }
                propertyGrid1.SelectedObject = ecr_device;
                treeView1.ContextMenuStrip = EcrContextMenu;
                propertyGrid1.ContextMenuStrip = EcrContextMenu;
                // Reselecting a device that is still busy keeps the wait cursor; an idle device
                // gets the busy UI reset and its menus refreshed.
                propertyGrid1.UseWaitCursor = ecr_device.IsBusy;
                if (!ecr_device.IsBusy)
                    EndAsyncIO();
            }
            else
            {
                propertyGrid1.SelectedObject = null;
                treeView1.ContextMenuStrip = RootTreeViewContextMenuStrip;
            }
        }

        #endregion

        #region PropertyChanged Events Handlers

        /// <summary>
        /// Refreshes the grid whenever the device reports a property change, marshalling the call
        /// to the UI thread first if needed.
        /// </summary>
        void ecr_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                EventHandler<PropertyChangedEventArgs> d = new EventHandler<PropertyChangedEventArgs>(ecr_PropertyChanged);
                this.BeginInvoke(d, sender, e);
            }
            else
            {
                propertyGrid1.Refresh();
            }
        }

        #endregion

        #region ProgressChangedHandler Members

        /// <summary>
        /// Mirrors the percentage on both the status-strip bar and the dialog bar. The status text
        /// changes only when UserState is a string; any other state leaves the previous text in
        /// place. Unlike the property handler, this method updates controls directly without
        /// checking InvokeRequired.
        /// </summary>
        void ecr_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            toolStripProgressBar.Value = e.ProgressPercentage;
            progressBar.progress.Value = e.ProgressPercentage;
            if (e.UserState is string)
                toolStripStatusLabel1.Text = (string)e.UserState;
            toolStripProgressBar.Visible = true;
        }

        #endregion

        /// <summary>
        /// Returns null when nothing is selected or when the root is selected, and most callers
        /// treat null as "do nothing".
        /// </summary>
        private EcrDevice GetSelectedEcr()
        {
            if (treeView1.SelectedNode != null && treeView1.SelectedNode.GetType() == typeof(EcrTreeNode))
                return ((EcrTreeNode)treeView1.SelectedNode).Device;
            return null;
        }
        #region Form events handlers

        /// <summary>
        /// Saves the layout. When the window is maximized or minimized, RestoreBounds gives the
        /// normal-state size and location, so the next start can restore a sensible normal window.
        /// Save also persists a font chosen through the Tools menu.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            Settings.Default.WindowState = WindowState;
            Settings.Default.SplitterDistance = splitContainer1.SplitterDistance;
            if (WindowState == FormWindowState.Normal)
            {
                Settings.Default.Size = this.Size;
                Settings.Default.Location = this.Location;
            }
            else
            {
                Settings.Default.Size = this.RestoreBounds.Size;
                Settings.Default.Location = this.RestoreBounds.Location;
            }
            Settings.Default.Save();
        }

        /// <summary>
        /// Location is applied before WindowState and Size, so a window restored as maximized still
        /// keeps its normal bounds for later.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            this.Location = Settings.Default.Location;
            WindowState = Settings.Default.WindowState;
            Size = Settings.Default.Size;
            splitContainer1.SplitterDistance = Settings.Default.SplitterDistance;
            SetControlsFont(Settings.Default.Font);
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// EcrDevice.Font is a static setting shared by all devices and is also passed to the PLU
        /// record editor. Menu items are set one by one, so any item added to a menu must also be
        /// added here to follow the font.
        /// </summary>
        private void SetControlsFont(System.Drawing.Font font)
        {
            EcrDevice.Font = font;
            treeView1.Font = font;
            propertyGrid1.Font = font;
            menuStrip1.Font = font;
            statusStrip1.Font = font;
            ecrToolStripMenuItem.Font = font;
            OptionsMenuItem.Font = font;
            JournalMenuItem.Font = font;
            PLUMenuItem.Font = font;
            ReadOptionsItem.Font = font;
            WriteOptionsItem.Font = font;
            LoadOptionsMenuItem.Font = font;
            SaveOptionsMenuItem.Font = font;
            SaveOptionsDumpMenuItem.Font = font;
            ReadPLUItem.Font = font;
            WritePluItem.Font = font;
            LoadPLUMenuItem.Font = font;
            SavePLUMenuItem.Font = font;
            AddItemMenuItem.Font = font;
            DeleteItemMenuItem.Font = font;
            ClearPLUMenuItem.Font = font;
            SaveZReportMenuItem.Font = font;
            ReadJournalItem.Font = font;
            LoadJournalMenuItem.Font = font;
            SaveJournalMenuItem.Font = font;
        }

        /// <summary>
        /// The dialog opens on the current tree font. The choice is applied at once, but it reaches
        /// disk only when MainForm_FormClosing calls Save.
        /// </summary>
        private void fontToolStripMenuItem_Click(object sender, EventArgs e)
        {
            fontDialog1.Font = treeView1.Font;
            if (fontDialog1.ShowDialog() == DialogResult.OK)
            {
                Settings.Default.Font = fontDialog1.Font;
                SetControlsFont(Settings.Default.Font);
            }
        }

        private void readOptionsToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (treeView1.SelectedNode is EcrTreeNode)
            {
                EcrDevice ecr_device = ((EcrTreeNode)treeView1.SelectedNode).Device;
                LoadEcrOptions(ecr_device);
            }
            else
            {
                propertyGrid1.SelectedObject = null;
            }
        }

        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RebuildDeviceTree();
        }

        /// <summary>
        /// Selects the node under the cursor for any mouse button, so a right-click selects a
        /// device before its context menu acts on GetSelectedEcr. A click on empty space assigns
        /// null.
        /// </summary>
        private void treeView1_MouseClick(object sender, MouseEventArgs e)
        {
            TreeView tv = (TreeView)sender;
            Point point = tv.PointToClient(Cursor.Position);
            TreeNode node = tv.GetNodeAt(point);
            tv.SelectedNode = node;
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The about box receives the explorer.
            AboutForm frm = new AboutForm(explorer);
            frm.ShowDialog(this);
            frm.Focus();
        }

        /// <summary>
        /// Every error path ends here, so besides reporting the message it also calls EndAsyncIO to
        /// leave the busy state and re-enable the menus.
        /// </summary>
        private void ShowException(Exception ex)
        {
            MessageBox.Show(ex.Message, Resources.IDS_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
            EndAsyncIO();
        }

        /// <summary>
        /// Returns the UI to idle: it resets the status text, cursor and bar, stops the pending
        /// dialog timer, closes any progress dialog and recomputes which menu items are enabled.
        /// </summary>
        private void EndAsyncIO()
        {
            toolStripStatusLabel1.Text = Resources.IDS_IDLE;
            propertyGrid1.UseWaitCursor = false;
            toolStripProgressBar.Visible = false;
            toolStripProgressBar.Value = 0;
            progressBarTimer.Stop();
            progressBar.Close();
            UpdateContext();
        }

        /// <summary>
        /// Only arms the timer rather than showing the dialog, so an operation that finishes within
        /// a second never flashes it.
        /// </summary>
        private void StartAsyncIO()
        {
            propertyGrid1.UseWaitCursor = true;
            progressBarTimer.Start();
        }

      
        /// <summary>
        /// A failed operation is reported through ShowException, which already calls EndAsyncIO, so
        /// EndAsyncIO runs twice on error; both calls only reset UI state.
        /// </summary>
        void ecr_WorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                ShowException(e.Error);
            }
            EndAsyncIO();
        }
        #endregion

        /// <summary>
        /// Has an effect only when a device is selected; with no device selected, the enabled
        /// states stay as they were.
        /// </summary>
        private void UpdateContext()
        {
            EcrDevice ecr = GetSelectedEcr();
            if (ecr != null)
            {
                UpdateOptionsContext(ecr);
                UpdatePLUContext(ecr);
                UpdateJournalContext(ecr);
            }
        }

        #region EcrDevice Sync and Async Methods

        /// <summary>
        /// Returns true when ReadOptions returns without throwing; the read's completion is then
        /// reported through RunWorkerCompleted. A synchronous exception is shown, the busy UI is
        /// reset, and false is returned, which AfterSelect uses to stop switching to the device.
        /// The other Load/Save helpers below follow the same pattern without a result.
        /// </summary>
        private bool LoadEcrOptions(EcrDevice device)
        {
            try
            {
                StartAsyncIO();
                device.ReadOptions();
            }
            catch (Exception e)
            {
                ShowException(e);
                return false;
            }
            return true;
        }

        private void SaveEcrOptions(EcrDevice device)
        {
            try
            {
                StartAsyncIO();
                device.WriteOptions();
            }
            catch (Exception e)
            {
                ShowException(e);
            }
        }

        private void LoadEcrPlu(EcrDevice device)
        {
            try
            {
                StartAsyncIO();
                device.ReadPLU();
            }
            catch (Exception e)
            {
                ShowException(e);
            }
        }

        private void SaveEcrPLU(EcrDevice device)
        {
            try
            {
                StartAsyncIO();
                device.WritePLU();
            }
            catch (Exception e)
            {
                ShowException(e);
            }
        }

        private void LoadEcrJournal(EcrDevice device)
        {
            try
            {
                StartAsyncIO();
                device.ReadJournal();
            }
            catch (Exception e)
            {
                ShowException(e);
            }
        }
        #endregion

        private void ReadOptionsItem_Click(object sender, EventArgs e)
        {
            EcrDevice ecr = GetSelectedEcr();
            if (ecr != null)
                LoadEcrOptions(ecr);
        }

        private void ReadPLUItem_Click(object sender, EventArgs e)
        {
            EcrDevice ecr = GetSelectedEcr();
            if (ecr != null)
                LoadEcrPlu(ecr);
        }

        private void ReadJournalItem_Click(object sender, EventArgs e)
        {
            EcrDevice ecr = GetSelectedEcr();
            if (ecr != null)
                LoadEcrJournal(ecr);
        }

        private void WriteOptionsItem_Click(object sender, EventArgs e)
        {
            EcrDevice ecr = GetSelectedEcr();
            if (ecr != null)
            {
                SaveEcrOptions(ecr);
            }
        }

        private void WritePluItem_Click(object sender, EventArgs e)
        {
            EcrDevice ecr = GetSelectedEcr();
            if (ecr != null)
            {
                SaveEcrPLU(ecr);
            }
        }

        /// <summary>
        /// Maps a grid value to the menu for that kind of data, returning null for any other type
        /// so the caller can keep searching.
        /// </summary>
        private ContextMenuStrip GetContextMenu(object ob)
        {
            ContextMenuStrip cm_mnu = null;
            if (ob is PluCollection)
            {
                cm_mnu = PLUContextMenu;
            }
            else
                if (ob is Options)
                {
                    cm_mnu = OptionsContextMenu;
                }
                else
                    if (ob is Journal)
                    {
                        cm_mnu = JournalContextMenu;
                    }
            return cm_mnu;
        }

        /// <summary>
        /// Chooses the grid's context menu from the nearest selected item or ancestor whose value
        /// is a PLU collection, options or journal. For example, a field inside a record of the PLU
        /// collection walks up to the PluCollection and gets the PLU menu. When nothing matches,
        /// the ECR menu is used. Category rows get no menu at all.
        /// </summary>
        private void propertyGrid1_SelectedGridItemChanged(object sender, SelectedGridItemChangedEventArgs e)
        {
            ContextMenuStrip cm_mnu = null;
            if (e.NewSelection.GridItemType != GridItemType.Category)
            {
                for (GridItem item = e.NewSelection; item != null; item = item.Parent)
                {
                    cm_mnu = GetContextMenu(item.Value);
                    if (cm_mnu != null)
                        break;
                }
                if (cm_mnu == null)
                {
                    cm_mnu = EcrContextMenu;
                }
            }
            propertyGrid1.ContextMenuStrip = cm_mnu;
        }

        #region Context Menu Strip

        /// <summary>
        /// The enable rules are recomputed at each menu opening and after each operation: reading
        /// needs only an idle device, while writing, saving and dumping also need options that have
        /// already been read.
        /// </summary>
        private void UpdateOptionsContext(EcrDevice device)
        {
            if (device != null)
            {
                ReadOptionsItem.Enabled = !device.IsBusy;
                WriteOptionsItem.Enabled = (device.EcrOptions != null) && !device.IsBusy;
                LoadOptionsMenuItem.Enabled = !device.IsBusy;
                SaveOptionsMenuItem.Enabled = (device.EcrOptions != null) && !device.IsBusy;
                SaveOptionsDumpMenuItem.Enabled = (device.EcrOptions != null) && !device.IsBusy;
            }
        }

        /// <summary>
        /// Every PLU action except Read needs a loaded EcrPLU collection and an idle device.
        /// </summary>
        private void UpdatePLUContext(EcrDevice device)
        {
            if (device != null)
            {
                ReadPLUItem.Enabled = !device.IsBusy;
                WritePluItem.Enabled = (device.EcrPLU != null) && !device.IsBusy;
                LoadPLUMenuItem.Enabled = (device.EcrPLU != null) && !device.IsBusy;
                SavePLUMenuItem.Enabled = (device.EcrPLU != null) && !device.IsBusy;
                AddItemMenuItem.Enabled = (device.EcrPLU != null) && !device.IsBusy;
                DeleteItemMenuItem.Enabled = (device.EcrPLU != null) && !device.IsBusy;
                ClearPLUMenuItem.Enabled = (device.EcrPLU != null) && !device.IsBusy;
                SaveZReportMenuItem.Enabled = (device.EcrPLU != null) && !device.IsBusy;
            }
        }

        /// <summary>
        /// Read needs only an idle device; Load and Save need an EcrJournal to read into or write
        /// from.
        /// </summary>
        private void UpdateJournalContext(EcrDevice device)
        {
            if (device != null)
            {
                ReadJournalItem.Enabled = !device.IsBusy;
                LoadJournalMenuItem.Enabled = (device.EcrJournal != null) && !device.IsBusy;
                SaveJournalMenuItem.Enabled = (device.EcrJournal != null) && !device.IsBusy;
            }
        }

        private void OptionsContextMenu_Opening(object sender, CancelEventArgs e)
        {
            UpdateOptionsContext(GetSelectedEcr());
        }

        private void PLUContextMenu_Opening(object sender, CancelEventArgs e)
        {
            UpdatePLUContext(GetSelectedEcr());
        }

        private void JournalContextMenu_Opening(object sender, CancelEventArgs e)
        {
            UpdateJournalContext(GetSelectedEcr());
        }

        /// <summary>
        /// Allocates a blank record from the device, lets the user fill it in a modal editor and
        /// adds it only on OK. Busy state is set around the dialog and cleared right after it,
        /// because nothing asynchronous is started here.
        /// </summary>
        private void AddItemMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                EcrDevice device = GetSelectedEcr();
                if (device != null)
                {
                    if (device.EcrPLU != null)
                    {
                        StartAsyncIO();
                        PluRecord rec = device.AllocatePLURecord();
                        PluRecordEditor editor = new PluRecordEditor(EcrDevice.Font);
                        editor.DataSource = rec;
                        if (editor.ShowDialog(this) == DialogResult.OK)
                        {
                            device.EcrPLU.Add(rec);
                        }
                        EndAsyncIO();
                    }
                }
            }
            catch (Exception ex)
            {
                ShowException(ex);
            }
        }

        /// <summary>
        /// Acts only when the grid selection is itself a PluRecord. The editor is shown with that
        /// record, and it is removed from the collection only if the user confirms with OK.
        /// </summary>
        private void DeleteItemMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (propertyGrid1.SelectedGridItem.Value is PluRecord)
                {
                    EcrDevice device = GetSelectedEcr();
                    if (device != null)
                    {
                        if (device.EcrPLU != null)
                        {
                            PluRecord rec = (PluRecord)(propertyGrid1.SelectedGridItem.Value);
                            PluRecordEditor editor = new PluRecordEditor(Settings.Default.Font);
                            editor.DataSource = rec;
                            if (editor.ShowDialog(this) == DialogResult.OK)
                            {
                                device.EcrPLU.Remove(rec);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ShowException(ex);
            }
        }

        /// <summary>
        /// Empties the EcrPLU collection immediately, without any dialog.
        /// </summary>
        private void ClearPLUMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                EcrDevice device = GetSelectedEcr();
                if (device != null)
                {
                    if (device.EcrPLU != null)
                    {
                        device.EcrPLU.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                ShowException(ex);
            }
        }

        /// <summary>
        /// The Z report is written to the chosen file by the device. The busy state set here is
        /// cleared only by EndAsyncIO, through the completion handler or an error.
        /// </summary>
        private void SaveZReportMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                EcrDevice device = GetSelectedEcr();
                if (device != null)
                {
                    SaveFileDialog dlg = new SaveFileDialog();
                    dlg.Filter = Resources.IDS_EXCEL_FILE_FILTER;
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        StartAsyncIO();
                        device.ZReportPLU(dlg.FileName);
                    }
                }
            }
            catch (Exception ex)
            {
                ShowException(ex);
            }
        }

        /// <summary>
        /// Asks for the file before checking the device, and restores into the existing options
        /// object using the device password. Nothing happens if the options have not been read yet.
        /// </summary>
        private void LoadOptionsMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Filter = Resources.IDS_XML_FILE_FILTER;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    EcrDevice device = GetSelectedEcr();
                    if (device != null)
                    {
                        if (device.EcrOptions != null)
                        {
                            device.EcrOptions.Restore(dlg.FileName, device.Password);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ShowException(ex);
            }
        }

        private void SaveOptionsMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.Filter = Resources.IDS_XML_FILE_FILTER;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    EcrDevice device = GetSelectedEcr();
                    if (device != null)
                    {
                        if (device.EcrOptions != null)
                        {
                            device.EcrOptions.Save(dlg.FileName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ShowException(ex);
            }
        }

        /// <summary>
        /// Writes the journal synchronously; File.Create replaces an existing file, and the using
        /// block closes the stream even if WriteTo throws.
        /// </summary>
        private void SaveJournalMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                EcrDevice device = GetSelectedEcr();
                if (device != null)
                {
                    if (device.EcrJournal != null)
                    {
                        SaveFileDialog dlg = new SaveFileDialog();
                        dlg.Filter = Resources.IDS_BIN_FILE_FILTER;
                        if (dlg.ShowDialog(this) == DialogResult.OK)
                        {
                            using (IO.FileStream file = IO.File.Create(dlg.FileName))
                            {
                                device.EcrJournal.WriteTo(file);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ShowException(ex);
            }
        }

        /// <summary>
        /// Reads a journal file into the existing EcrJournal object, opening the file read-only.
        /// </summary>
        private void LoadJournalMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                EcrDevice device = GetSelectedEcr();
                if (device != null)
                {
                    if (device.EcrJournal != null)
                    {
                        OpenFileDialog dlg = new OpenFileDialog();
                        dlg.Filter = Resources.IDS_BIN_FILE_FILTER;
                        if (dlg.ShowDialog(this) == DialogResult.OK)
                        {
                            using (IO.FileStream file = IO.File.OpenRead(dlg.FileName))
                            {
                                device.EcrJournal.ReadFrom(file);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ShowException(ex);
            }
        }

        /// <summary>
        /// Both PLU file commands use the Excel filter and end their busy state through the
        /// completion handler.
        /// </summary>
        private void SavePLUMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                EcrDevice device = GetSelectedEcr();
                if (device == null)
                    return;
                if (device.EcrPLU == null)
                    return;

                SaveFileDialog dlg = new SaveFileDialog();
                dlg.Filter = Resources.IDS_EXCEL_FILE_FILTER;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    StartAsyncIO();
                    device.SavePLU(dlg.FileName);
                }
            }
            catch (Exception ex)
            {
                ShowException(ex);
            }
        }

        private void LoadPLUMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                EcrDevice device = GetSelectedEcr();
                if (device == null)
                    return;
                if (device.EcrPLU == null)
                    return;

                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Filter = Resources.IDS_EXCEL_FILE_FILTER;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    StartAsyncIO();
                    device.LoadPLU(dlg.FileName);
                }
            }
            catch (Exception ex)
            {
                ShowException(ex);
            }
        }

        #endregion

        private void MainForm_Resize(object sender, EventArgs e)
        {
            CenterProgressBar();
        }

        /// <summary>
        /// Centers the dialog on the form using integer division. For example, Left 100, Width 800
        /// and dialog width 200 give x = 100 + 400 - 100 = 400.
        /// </summary>
        private void CenterProgressBar()
        {
            progressBar.Location = new Point(this.Left + this.Width / 2 - progressBar.Width / 2,
                this.Top + this.Height / 2 - progressBar.Height / 2);
        }

        private void MainForm_LocationChanged(object sender, EventArgs e)
        {
            CenterProgressBar();
        }

        /// <summary>
        /// Before closing, pumps messages until the selected device is no longer busy, so its
        /// completion events can still be handled. While waiting, PreFilterMessage keeps dropping
        /// input. Only the selected device is waited on.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            EcrDevice device = GetSelectedEcr();
            if (device != null)
            {
                while (device.IsBusy)
                    Application.DoEvents();
            }
            base.OnClosing(e);
        }

        /// <summary>
        /// Writes the raw options to a binary file through the device, using the same busy-state
        /// handling as the other device operations.
        /// </summary>
        private void SaveOptionsDumpMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                EcrDevice device = GetSelectedEcr();
                if (device == null)
                    return;
                if (device.EcrOptions == null)
                    return;
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.Filter = Resources.IDS_BIN_FILE_FILTER;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    StartAsyncIO();
                    device.DumpOptions(dlg.FileName);
                }
            }
            catch (Exception ex)
            {
                ShowException(ex);
            }
        }

    }
}
