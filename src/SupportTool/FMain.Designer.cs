namespace SupportTool
{
    partial class FMain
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
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Operating System");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Computer");
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Network");
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("Software");
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("Config");
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("Support Tool v0.1", new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3,
            treeNode4,
            treeNode5});
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FMain));
            System.Windows.Forms.ListViewGroup listViewGroup1 = new System.Windows.Forms.ListViewGroup("Operating System Properties", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup2 = new System.Windows.Forms.ListViewGroup("Components Version", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem(new string[] {
            "asdfg",
            SupportTool.Properties.Resources.workingWelcome}, -1);
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem(new string[] {
            "item 2",
            "asdasdas"}, -1);
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tvCat = new System.Windows.Forms.TreeView();
            this.cmsInfo = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiRepairSelected = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRepairAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuStrip = new System.Windows.Forms.MenuStrip();
            this.tsmiFile = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiGather = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSpacer1 = new System.Windows.Forms.ToolStripSeparator();
            this.loadReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSaveReport = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSendReport = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSpacer = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiBasic = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExit = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStripMain = new System.Windows.Forms.StatusStrip();
            this.tsslModule = new System.Windows.Forms.ToolStripStatusLabel();
            this.tspbGather = new System.Windows.Forms.ToolStripProgressBar();
            this.tsslSpring = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsslInfo = new System.Windows.Forms.ToolStripStatusLabel();
            this.imageListBase = new System.Windows.Forms.ImageList(this.components);
            this.rtbMessage = new System.Windows.Forms.RichTextBox();
            this.tsmiSpacer2 = new System.Windows.Forms.ToolStripSeparator();
            this.nástrojeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSignTest = new System.Windows.Forms.ToolStripMenuItem();
            this.lvInfo = new SupportTool.OAKListView();
            this.chField = new System.Windows.Forms.ColumnHeader();
            this.chValue = new System.Windows.Forms.ColumnHeader();
            this.chStatus = new System.Windows.Forms.ColumnHeader();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.cmsInfo.SuspendLayout();
            this.mainMenuStrip.SuspendLayout();
            this.statusStripMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 24);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.tvCat);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.lvInfo);
            this.splitContainer1.Size = new System.Drawing.Size(584, 420);
            this.splitContainer1.SplitterDistance = 194;
            this.splitContainer1.TabIndex = 0;
            //
            // tvCat
            // 
            this.tvCat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvCat.FullRowSelect = true;
            this.tvCat.Location = new System.Drawing.Point(0, 0);
            this.tvCat.Name = "tvCat";
            treeNode1.Name = "nodeOS";
            treeNode1.Text = "Operating System";
            treeNode2.Name = "nodeComputer";
            treeNode2.Text = "Computer";
            treeNode3.Name = "nodeNet";
            treeNode3.Text = "Network";
            treeNode4.Name = "nodeSoft";
            treeNode4.Text = "Software";
            treeNode5.Name = "nodeConfig";
            treeNode5.Text = "Config";
            treeNode6.Name = "nodeRoot";
            treeNode6.Text = "Support Tool v0.1";
            this.tvCat.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode6});
            this.tvCat.ShowNodeToolTips = true;
            this.tvCat.ShowPlusMinus = false;
            this.tvCat.ShowRootLines = false;
            this.tvCat.Size = new System.Drawing.Size(194, 420);
            this.tvCat.TabIndex = 0;
            this.tvCat.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvCat_BeforeCollapse);
            this.tvCat.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvCat_AfterSelect);
            // 
            // cmsInfo
            // 
            this.cmsInfo.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiRepairSelected,
            this.tsmiRepairAll,
            this.toolStripSeparator1,
            this.tsmiRefresh});
            this.cmsInfo.Name = "contextMenuStrip";
            this.cmsInfo.Size = new System.Drawing.Size(168, 76);
            this.cmsInfo.Opening += new System.ComponentModel.CancelEventHandler(this.cmsInfo_Opening);
            //
            // tsmiRepairSelected
            // 
            this.tsmiRepairSelected.Name = "tsmiRepairSelected";
            this.tsmiRepairSelected.Size = new System.Drawing.Size(167, 22);
            this.tsmiRepairSelected.Text = "Opraviť označené";
            this.tsmiRepairSelected.Click += new System.EventHandler(this.tsmiRepairSelected_Click);
            //
            // tsmiRepairAll
            // 
            this.tsmiRepairAll.Name = "tsmiRepairAll";
            this.tsmiRepairAll.Size = new System.Drawing.Size(167, 22);
            this.tsmiRepairAll.Text = "Opraviť všetky";
            this.tsmiRepairAll.Click += new System.EventHandler(this.tsmiRepairAll_Click);
            //
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(164, 6);
            //
            // tsmiRefresh
            // 
            this.tsmiRefresh.Name = "tsmiRefresh";
            this.tsmiRefresh.Size = new System.Drawing.Size(167, 22);
            this.tsmiRefresh.Text = "Obnoviť";
            this.tsmiRefresh.Click += new System.EventHandler(this.tsmiRefresh_Click);
            // 
            // mainMenuStrip
            // 
            this.mainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiFile,
            this.nástrojeToolStripMenuItem,
            this.tsmiHelp});
            this.mainMenuStrip.Location = new System.Drawing.Point(0, 0);
            this.mainMenuStrip.Name = "mainMenuStrip";
            this.mainMenuStrip.Size = new System.Drawing.Size(584, 24);
            this.mainMenuStrip.TabIndex = 1;
            this.mainMenuStrip.Text = "menuStrip1";
            //
            // tsmiFile
            // 
            this.tsmiFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiGather,
            this.tsmiSpacer1,
            this.loadReportToolStripMenuItem,
            this.tsmiSaveReport,
            this.tsmiSendReport,
            this.tsmiSpacer,
            this.tsmiBasic,
            this.tsmiSpacer2,
            this.tsmiExit});
            this.tsmiFile.Name = "tsmiFile";
            this.tsmiFile.Size = new System.Drawing.Size(50, 20);
            this.tsmiFile.Text = "Súbor";
            //
            // tsmiGather
            // 
            this.tsmiGather.Name = "tsmiGather";
            this.tsmiGather.Size = new System.Drawing.Size(219, 22);
            this.tsmiGather.Text = "Zber informácii";
            this.tsmiGather.Click += new System.EventHandler(this.tsmiGather_Click);
            //
            // tsmiSpacer1
            // 
            this.tsmiSpacer1.Name = "tsmiSpacer1";
            this.tsmiSpacer1.Size = new System.Drawing.Size(216, 6);
            // 
            // loadReportToolStripMenuItem
            // 
            this.loadReportToolStripMenuItem.Name = "loadReportToolStripMenuItem";
            this.loadReportToolStripMenuItem.Size = new System.Drawing.Size(219, 22);
            this.loadReportToolStripMenuItem.Text = "Načítať protokol";
            this.loadReportToolStripMenuItem.Click += new System.EventHandler(this.loadReportToolStripMenuItem_Click);
            //
            // tsmiSaveReport
            // 
            this.tsmiSaveReport.Name = "tsmiSaveReport";
            this.tsmiSaveReport.Size = new System.Drawing.Size(219, 22);
            this.tsmiSaveReport.Text = "Uložiť protokol";
            this.tsmiSaveReport.Click += new System.EventHandler(this.tsmiSaveReport_Click);
            //
            // tsmiSendReport
            // 
            this.tsmiSendReport.Enabled = false;
            this.tsmiSendReport.Name = "tsmiSendReport";
            this.tsmiSendReport.Size = new System.Drawing.Size(219, 22);
            this.tsmiSendReport.Text = "Odoslať protokol e-mailom";
            this.tsmiSendReport.Click += new System.EventHandler(this.sendReportToolStripMenuItem_Click);
            //
            // tsmiSpacer
            // 
            this.tsmiSpacer.Name = "tsmiSpacer";
            this.tsmiSpacer.Size = new System.Drawing.Size(216, 6);
            // 
            // tsmiBasic
            // 
            this.tsmiBasic.Name = "tsmiBasic";
            this.tsmiBasic.Size = new System.Drawing.Size(219, 22);
            this.tsmiBasic.Text = "Základný mód";
            this.tsmiBasic.Click += new System.EventHandler(this.tsmiBasic_Click);
            //
            // tsmiExit
            // 
            this.tsmiExit.Name = "tsmiExit";
            this.tsmiExit.Size = new System.Drawing.Size(219, 22);
            this.tsmiExit.Text = "Zatvoriť";
            this.tsmiExit.Click += new System.EventHandler(this.tsmiExit_Click);
            //
            // tsmiHelp
            // 
            this.tsmiHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiAbout});
            this.tsmiHelp.Name = "tsmiHelp";
            this.tsmiHelp.Size = new System.Drawing.Size(57, 20);
            this.tsmiHelp.Text = "Pomoc";
            //
            // tsmiAbout
            // 
            this.tsmiAbout.Name = "tsmiAbout";
            this.tsmiAbout.Size = new System.Drawing.Size(129, 22);
            this.tsmiAbout.Text = "O aplikácii";
            this.tsmiAbout.Click += new System.EventHandler(this.tsmiAbout_Click);
            // 
            // statusStripMain
            // 
            this.statusStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsslModule,
            this.tspbGather,
            this.tsslSpring,
            this.tsslInfo});
            this.statusStripMain.Location = new System.Drawing.Point(0, 540);
            this.statusStripMain.Name = "statusStripMain";
            this.statusStripMain.Size = new System.Drawing.Size(584, 22);
            this.statusStripMain.TabIndex = 2;
            this.statusStripMain.Text = "StatusStripMain";
            //
            // tsslModule
            // 
            this.tsslModule.Name = "tsslModule";
            this.tsslModule.Size = new System.Drawing.Size(101, 17);
            this.tsslModule.Text = "Operating System";
            //
            // tspbGather
            // 
            this.tspbGather.AutoSize = false;
            this.tspbGather.Name = "tspbGather";
            this.tspbGather.Size = new System.Drawing.Size(300, 16);
            this.tspbGather.Step = 1;
            this.tspbGather.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.tspbGather.Visible = false;
            this.tspbGather.VisibleChanged += new System.EventHandler(this.tspbGather_VisibleChanged);
            //
            // tsslSpring
            // 
            this.tsslSpring.Name = "tsslSpring";
            this.tsslSpring.Size = new System.Drawing.Size(388, 17);
            this.tsslSpring.Spring = true;
            //
            // tsslInfo
            // 
            this.tsslInfo.Name = "tsslInfo";
            this.tsslInfo.Size = new System.Drawing.Size(80, 17);
            this.tsslInfo.Text = "(c) 2011 Example Soft";
            //
            // imageListBase
            // 
            this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
            this.imageListBase.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListBase.Images.SetKeyName(0, "delete.png");
            this.imageListBase.Images.SetKeyName(1, "warning.png");
            this.imageListBase.Images.SetKeyName(2, "accept.png");
            this.imageListBase.Images.SetKeyName(3, "info.png");
            this.imageListBase.Images.SetKeyName(4, "process.png");
            this.imageListBase.Images.SetKeyName(5, "help.png");
            //
            // rtbMessage
            // 
            this.rtbMessage.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.rtbMessage.Location = new System.Drawing.Point(0, 444);
            this.rtbMessage.Name = "rtbMessage";
            this.rtbMessage.Size = new System.Drawing.Size(584, 96);
            this.rtbMessage.TabIndex = 1;
            this.rtbMessage.Text = SupportTool.Properties.Resources.workingWelcome;
            //
            // tsmiSpacer2
            // 
            this.tsmiSpacer2.Name = "tsmiSpacer2";
            this.tsmiSpacer2.Size = new System.Drawing.Size(216, 6);
            //
            // nástrojeToolStripMenuItem
            // 
            this.nástrojeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiSignTest});
            this.nástrojeToolStripMenuItem.Name = "nástrojeToolStripMenuItem";
            this.nástrojeToolStripMenuItem.Size = new System.Drawing.Size(63, 20);
            this.nástrojeToolStripMenuItem.Text = "Nástroje";
            //
            // tsmiSignTest
            // 
            this.tsmiSignTest.Name = "tsmiSignTest";
            this.tsmiSignTest.Size = new System.Drawing.Size(152, 22);
            this.tsmiSignTest.Text = "Test podpisu";
            this.tsmiSignTest.Click += new System.EventHandler(this.tsmiSignTest_Click);
            //
            // lvInfo
            // 
            this.lvInfo.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chField,
            this.chValue,
            this.chStatus});
            this.lvInfo.ContextMenuStrip = this.cmsInfo;
            this.lvInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvInfo.FullRowSelect = true;
            listViewGroup1.Header = "Operating System Properties";
            listViewGroup1.Name = "lvgOSProperies";
            listViewGroup2.Header = "Components Version";
            listViewGroup2.Name = "lvgComponentsVer";
            this.lvInfo.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            listViewGroup1,
            listViewGroup2});
            this.lvInfo.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            listViewItem1.Group = listViewGroup1;
            listViewItem1.StateImageIndex = 0;
            listViewItem2.Group = listViewGroup2;
            listViewItem2.StateImageIndex = 0;
            this.lvInfo.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1,
            listViewItem2});
            this.lvInfo.Location = new System.Drawing.Point(0, 0);
            this.lvInfo.MultiSelect = false;
            this.lvInfo.Name = "lvInfo";
            this.lvInfo.ShowItemToolTips = true;
            this.lvInfo.Size = new System.Drawing.Size(386, 420);
            this.lvInfo.TabIndex = 0;
            this.lvInfo.UseCompatibleStateImageBehavior = false;
            this.lvInfo.View = System.Windows.Forms.View.Details;
            this.lvInfo.SelectedIndexChanged += new System.EventHandler(this.lvInfo_SelectedIndexChanged);
            this.lvInfo.SizeChanged += new System.EventHandler(this.ListView_SizeChanged);
            //
            // chField
            // 
            this.chField.Tag = "40";
            this.chField.Text = "Pole";
            this.chField.Width = 160;
            //
            // chValue
            // 
            this.chValue.Tag = "40";
            this.chValue.Text = "Hodnota";
            this.chValue.Width = 160;
            //
            // chStatus
            // 
            this.chStatus.Tag = "10";
            this.chStatus.Text = "Stav";
            this.chStatus.Width = 40;
            // 
            // FMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 562);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.rtbMessage);
            this.Controls.Add(this.statusStripMain);
            this.Controls.Add(this.mainMenuStrip);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(600, 600);
            this.Name = "FMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Support Tool";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.cmsInfo.ResumeLayout(false);
            this.mainMenuStrip.ResumeLayout(false);
            this.mainMenuStrip.PerformLayout();
            this.statusStripMain.ResumeLayout(false);
            this.statusStripMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TreeView tvCat;
        private System.Windows.Forms.MenuStrip mainMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem tsmiFile;
        private System.Windows.Forms.ToolStripMenuItem tsmiHelp;
        private System.Windows.Forms.ToolStripMenuItem tsmiSaveReport;
        private System.Windows.Forms.ToolStripSeparator tsmiSpacer;
        private System.Windows.Forms.ToolStripMenuItem tsmiExit;
        private OAKListView lvInfo;
        private System.Windows.Forms.ColumnHeader chField;
        private System.Windows.Forms.ColumnHeader chValue;
        private System.Windows.Forms.StatusStrip statusStripMain;
        private System.Windows.Forms.ToolStripStatusLabel tsslModule;
        private System.Windows.Forms.ToolStripStatusLabel tsslSpring;
        private System.Windows.Forms.ToolStripStatusLabel tsslInfo;
        private System.Windows.Forms.ToolStripMenuItem tsmiGather;
        private System.Windows.Forms.ToolStripProgressBar tspbGather;
        private System.Windows.Forms.ColumnHeader chStatus;
        private System.Windows.Forms.RichTextBox rtbMessage;
        private System.Windows.Forms.ToolStripSeparator tsmiSpacer1;
        private System.Windows.Forms.ToolStripMenuItem loadReportToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip cmsInfo;
        private System.Windows.Forms.ToolStripMenuItem tsmiRepairSelected;
        private System.Windows.Forms.ToolStripMenuItem tsmiRepairAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem tsmiRefresh;
        private System.Windows.Forms.ToolStripMenuItem tsmiSendReport;
        private System.Windows.Forms.ToolStripMenuItem tsmiAbout;
        public System.Windows.Forms.ImageList imageListBase;
        private System.Windows.Forms.ToolStripMenuItem tsmiBasic;
        private System.Windows.Forms.ToolStripSeparator tsmiSpacer2;
        private System.Windows.Forms.ToolStripMenuItem nástrojeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tsmiSignTest;
    }
}
