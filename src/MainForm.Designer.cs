using System.Drawing;
using Alpha400Expert.Properties;
namespace Alpha400Expert
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.EcrContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.OptionsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PLUMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.JournalMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ecrToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fontToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OptionsContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ReadOptionsItem = new System.Windows.Forms.ToolStripMenuItem();
            this.WriteOptionsItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LoadOptionsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SaveOptionsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SaveOptionsDumpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PLUContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ReadPLUItem = new System.Windows.Forms.ToolStripMenuItem();
            this.WritePluItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LoadPLUMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SavePLUMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AddItemMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteItemMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ClearPLUMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SaveZReportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.JournalContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ReadJournalItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LoadJournalMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SaveJournalMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.fontDialog1 = new System.Windows.Forms.FontDialog();
            this.RootTreeViewContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.EcrContextMenu.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.OptionsContextMenu.SuspendLayout();
            this.PLUContextMenu.SuspendLayout();
            this.JournalContextMenu.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.RootTreeViewContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
            this.splitContainer1.Panel1.Controls.Add(this.treeView1);
            // 
            // splitContainer1.Panel2
            // 
            resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
            this.splitContainer1.Panel2.Controls.Add(this.propertyGrid1);
            // 
            // treeView1
            // 
            resources.ApplyResources(this.treeView1, "treeView1");
            this.treeView1.FullRowSelect = true;
            this.treeView1.HideSelection = false;
            this.treeView1.ImageList = this.imageList1;
            this.treeView1.Name = "treeView1";
            this.treeView1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.treeView1_MouseClick);
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            this.treeView1.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView1_BeforeSelect);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "cashier.ico");
            this.imageList1.Images.SetKeyName(1, "workstation1.ico");
            // 
            // propertyGrid1
            // 
            resources.ApplyResources(this.propertyGrid1, "propertyGrid1");
            this.propertyGrid1.ContextMenuStrip = this.EcrContextMenu;
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.SelectedGridItemChanged += new System.Windows.Forms.SelectedGridItemChangedEventHandler(this.propertyGrid1_SelectedGridItemChanged);
            // 
            // EcrContextMenu
            // 
            resources.ApplyResources(this.EcrContextMenu, "EcrContextMenu");
            this.EcrContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OptionsMenuItem,
            this.PLUMenuItem,
            this.JournalMenuItem});
            this.EcrContextMenu.Name = "contextMenuStrip1";
            // 
            // OptionsMenuItem
            // 
            this.OptionsMenuItem.Image = global::Alpha400Expert.Properties.Resources.gears;
            resources.ApplyResources(this.OptionsMenuItem, "OptionsMenuItem");
            this.OptionsMenuItem.Name = "OptionsMenuItem";
            // 
            // PLUMenuItem
            // 
            this.PLUMenuItem.Image = global::Alpha400Expert.Properties.Resources.data;
            resources.ApplyResources(this.PLUMenuItem, "PLUMenuItem");
            this.PLUMenuItem.Name = "PLUMenuItem";
            // 
            // JournalMenuItem
            // 
            this.JournalMenuItem.Image = global::Alpha400Expert.Properties.Resources.scroll;
            resources.ApplyResources(this.JournalMenuItem, "JournalMenuItem");
            this.JournalMenuItem.Name = "JournalMenuItem";
            // 
            // menuStrip1
            // 
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.ecrToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Name = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Image = global::Alpha400Expert.Properties.Resources.delete2;
            resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // ecrToolStripMenuItem
            // 
            resources.ApplyResources(this.ecrToolStripMenuItem, "ecrToolStripMenuItem");
            this.ecrToolStripMenuItem.Name = "ecrToolStripMenuItem";
            // 
            // toolsToolStripMenuItem
            // 
            resources.ApplyResources(this.toolsToolStripMenuItem, "toolsToolStripMenuItem");
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fontToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            // 
            // fontToolStripMenuItem
            // 
            this.fontToolStripMenuItem.Image = global::Alpha400Expert.Properties.Resources.font;
            resources.ApplyResources(this.fontToolStripMenuItem, "fontToolStripMenuItem");
            this.fontToolStripMenuItem.Name = "fontToolStripMenuItem";
            this.fontToolStripMenuItem.Click += new System.EventHandler(this.fontToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Image = global::Alpha400Expert.Properties.Resources.about;
            resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // OptionsContextMenu
            // 
            resources.ApplyResources(this.OptionsContextMenu, "OptionsContextMenu");
            this.OptionsContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ReadOptionsItem,
            this.WriteOptionsItem,
            this.LoadOptionsMenuItem,
            this.SaveOptionsMenuItem,
            this.SaveOptionsDumpMenuItem});
            this.OptionsContextMenu.Name = "OptionsContextMenu";
            this.OptionsContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.OptionsContextMenu_Opening);
            // 
            // ReadOptionsItem
            // 
            this.ReadOptionsItem.Image = global::Alpha400Expert.Properties.Resources.arrow_up_green;
            resources.ApplyResources(this.ReadOptionsItem, "ReadOptionsItem");
            this.ReadOptionsItem.Name = "ReadOptionsItem";
            this.ReadOptionsItem.Click += new System.EventHandler(this.ReadOptionsItem_Click);
            // 
            // WriteOptionsItem
            // 
            this.WriteOptionsItem.Image = global::Alpha400Expert.Properties.Resources.arrow_down_green;
            resources.ApplyResources(this.WriteOptionsItem, "WriteOptionsItem");
            this.WriteOptionsItem.Name = "WriteOptionsItem";
            this.WriteOptionsItem.Click += new System.EventHandler(this.WriteOptionsItem_Click);
            // 
            // LoadOptionsMenuItem
            // 
            resources.ApplyResources(this.LoadOptionsMenuItem, "LoadOptionsMenuItem");
            this.LoadOptionsMenuItem.Name = "LoadOptionsMenuItem";
            this.LoadOptionsMenuItem.Click += new System.EventHandler(this.LoadOptionsMenuItem_Click);
            // 
            // SaveOptionsMenuItem
            // 
            resources.ApplyResources(this.SaveOptionsMenuItem, "SaveOptionsMenuItem");
            this.SaveOptionsMenuItem.Name = "SaveOptionsMenuItem";
            this.SaveOptionsMenuItem.Click += new System.EventHandler(this.SaveOptionsMenuItem_Click);
            // 
            // SaveOptionsDumpMenuItem
            // 
            resources.ApplyResources(this.SaveOptionsDumpMenuItem, "SaveOptionsDumpMenuItem");
            this.SaveOptionsDumpMenuItem.Name = "SaveOptionsDumpMenuItem";
            this.SaveOptionsDumpMenuItem.Click += new System.EventHandler(this.SaveOptionsDumpMenuItem_Click);
            // 
            // PLUContextMenu
            // 
            resources.ApplyResources(this.PLUContextMenu, "PLUContextMenu");
            this.PLUContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ReadPLUItem,
            this.WritePluItem,
            this.LoadPLUMenuItem,
            this.SavePLUMenuItem,
            this.AddItemMenuItem,
            this.DeleteItemMenuItem,
            this.ClearPLUMenuItem,
            this.SaveZReportMenuItem});
            this.PLUContextMenu.Name = "PLUContextMenu";
            this.PLUContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.PLUContextMenu_Opening);
            // 
            // ReadPLUItem
            // 
            this.ReadPLUItem.Image = global::Alpha400Expert.Properties.Resources.data_up;
            resources.ApplyResources(this.ReadPLUItem, "ReadPLUItem");
            this.ReadPLUItem.Name = "ReadPLUItem";
            this.ReadPLUItem.Click += new System.EventHandler(this.ReadPLUItem_Click);
            // 
            // WritePluItem
            // 
            this.WritePluItem.Image = global::Alpha400Expert.Properties.Resources.data_down;
            resources.ApplyResources(this.WritePluItem, "WritePluItem");
            this.WritePluItem.Name = "WritePluItem";
            this.WritePluItem.Click += new System.EventHandler(this.WritePluItem_Click);
            // 
            // LoadPLUMenuItem
            // 
            resources.ApplyResources(this.LoadPLUMenuItem, "LoadPLUMenuItem");
            this.LoadPLUMenuItem.Name = "LoadPLUMenuItem";
            this.LoadPLUMenuItem.Click += new System.EventHandler(this.LoadPLUMenuItem_Click);
            // 
            // SavePLUMenuItem
            // 
            resources.ApplyResources(this.SavePLUMenuItem, "SavePLUMenuItem");
            this.SavePLUMenuItem.Name = "SavePLUMenuItem";
            this.SavePLUMenuItem.Click += new System.EventHandler(this.SavePLUMenuItem_Click);
            // 
            // AddItemMenuItem
            // 
            this.AddItemMenuItem.Image = global::Alpha400Expert.Properties.Resources.data_add;
            resources.ApplyResources(this.AddItemMenuItem, "AddItemMenuItem");
            this.AddItemMenuItem.Name = "AddItemMenuItem";
            this.AddItemMenuItem.Click += new System.EventHandler(this.AddItemMenuItem_Click);
            // 
            // DeleteItemMenuItem
            // 
            this.DeleteItemMenuItem.Image = global::Alpha400Expert.Properties.Resources.data_delete;
            resources.ApplyResources(this.DeleteItemMenuItem, "DeleteItemMenuItem");
            this.DeleteItemMenuItem.Name = "DeleteItemMenuItem";
            this.DeleteItemMenuItem.Click += new System.EventHandler(this.DeleteItemMenuItem_Click);
            // 
            // ClearPLUMenuItem
            // 
            resources.ApplyResources(this.ClearPLUMenuItem, "ClearPLUMenuItem");
            this.ClearPLUMenuItem.Name = "ClearPLUMenuItem";
            this.ClearPLUMenuItem.Click += new System.EventHandler(this.ClearPLUMenuItem_Click);
            // 
            // SaveZReportMenuItem
            // 
            resources.ApplyResources(this.SaveZReportMenuItem, "SaveZReportMenuItem");
            this.SaveZReportMenuItem.Name = "SaveZReportMenuItem";
            this.SaveZReportMenuItem.Click += new System.EventHandler(this.SaveZReportMenuItem_Click);
            // 
            // JournalContextMenu
            // 
            resources.ApplyResources(this.JournalContextMenu, "JournalContextMenu");
            this.JournalContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ReadJournalItem,
            this.LoadJournalMenuItem,
            this.SaveJournalMenuItem});
            this.JournalContextMenu.Name = "EJContextMenu";
            this.JournalContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.JournalContextMenu_Opening);
            // 
            // ReadJournalItem
            // 
            this.ReadJournalItem.Image = global::Alpha400Expert.Properties.Resources.scroll_refresh;
            resources.ApplyResources(this.ReadJournalItem, "ReadJournalItem");
            this.ReadJournalItem.Name = "ReadJournalItem";
            this.ReadJournalItem.Click += new System.EventHandler(this.ReadJournalItem_Click);
            // 
            // LoadJournalMenuItem
            // 
            resources.ApplyResources(this.LoadJournalMenuItem, "LoadJournalMenuItem");
            this.LoadJournalMenuItem.Name = "LoadJournalMenuItem";
            this.LoadJournalMenuItem.Click += new System.EventHandler(this.LoadJournalMenuItem_Click);
            // 
            // SaveJournalMenuItem
            // 
            resources.ApplyResources(this.SaveJournalMenuItem, "SaveJournalMenuItem");
            this.SaveJournalMenuItem.Name = "SaveJournalMenuItem";
            this.SaveJournalMenuItem.Click += new System.EventHandler(this.SaveJournalMenuItem_Click);
            // 
            // statusStrip1
            // 
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripProgressBar});
            this.statusStrip1.Name = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            resources.ApplyResources(this.toolStripStatusLabel1, "toolStripStatusLabel1");
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Spring = true;
            // 
            // toolStripProgressBar
            // 
            resources.ApplyResources(this.toolStripProgressBar, "toolStripProgressBar");
            this.toolStripProgressBar.Name = "toolStripProgressBar";
            // 
            // fontDialog1
            // 
            this.fontDialog1.AllowScriptChange = false;
            this.fontDialog1.AllowSimulations = false;
            this.fontDialog1.AllowVectorFonts = false;
            this.fontDialog1.AllowVerticalFonts = false;
            this.fontDialog1.ShowEffects = false;
            // 
            // RootTreeViewContextMenuStrip
            // 
            resources.ApplyResources(this.RootTreeViewContextMenuStrip, "RootTreeViewContextMenuStrip");
            this.RootTreeViewContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.refreshToolStripMenuItem});
            this.RootTreeViewContextMenuStrip.Name = "RootTreeNodeMenuStrip";
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Image = global::Alpha400Expert.Properties.Resources.refresh;
            resources.ApplyResources(this.refreshToolStripMenuItem, "refreshToolStripMenuItem");
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainForm";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Resize += new System.EventHandler(this.MainForm_Resize);
            this.LocationChanged += new System.EventHandler(this.MainForm_LocationChanged);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.EcrContextMenu.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.OptionsContextMenu.ResumeLayout(false);
            this.PLUContextMenu.ResumeLayout(false);
            this.JournalContextMenu.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.RootTreeViewContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.PropertyGrid propertyGrid1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripMenuItem ecrToolStripMenuItem;
        private System.Windows.Forms.FontDialog fontDialog1;
        private System.Windows.Forms.ContextMenuStrip RootTreeViewContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip OptionsContextMenu;
        private System.Windows.Forms.ToolStripMenuItem ReadOptionsItem;
        private System.Windows.Forms.ToolStripMenuItem WriteOptionsItem;
        private System.Windows.Forms.ContextMenuStrip PLUContextMenu;
        private System.Windows.Forms.ToolStripMenuItem ReadPLUItem;
        private System.Windows.Forms.ToolStripMenuItem WritePluItem;
        private System.Windows.Forms.ContextMenuStrip JournalContextMenu;
        private System.Windows.Forms.ToolStripMenuItem ReadJournalItem;
        private System.Windows.Forms.ToolStripMenuItem LoadJournalMenuItem;
        private System.Windows.Forms.ToolStripMenuItem SaveJournalMenuItem;
        private System.Windows.Forms.ToolStripMenuItem LoadPLUMenuItem;
        private System.Windows.Forms.ToolStripMenuItem SavePLUMenuItem;
        private System.Windows.Forms.ToolStripMenuItem LoadOptionsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem SaveOptionsMenuItem;
        private System.Windows.Forms.ContextMenuStrip EcrContextMenu;
        private System.Windows.Forms.ToolStripMenuItem OptionsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem PLUMenuItem;
        private System.Windows.Forms.ToolStripMenuItem JournalMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fontToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem AddItemMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DeleteItemMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ClearPLUMenuItem;
        private System.Windows.Forms.ToolStripMenuItem SaveZReportMenuItem;
        private System.Windows.Forms.ToolStripMenuItem SaveOptionsDumpMenuItem;

    }
}
