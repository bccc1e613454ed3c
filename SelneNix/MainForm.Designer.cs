using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SelneNix
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the components container, which holds the context menu created with it.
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
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabMain = new System.Windows.Forms.TabPage();
            this.lbMessages = new System.Windows.Forms.ListBox();
            this.tabSettings = new System.Windows.Forms.TabPage();
            this.txtIndexingAgeLimit = new System.Windows.Forms.TextBox();
            this.lblIndexingAgeLimit = new System.Windows.Forms.Label();
            this.removeArchive = new System.Windows.Forms.Button();
            this.addArchive = new System.Windows.Forms.Button();
            this.lbArchiveRoots = new System.Windows.Forms.ListBox();
            this.cmsAddDelete = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.txtListenPort = new System.Windows.Forms.TextBox();
            this.txtScanInterval = new System.Windows.Forms.TextBox();
            this.cbLogLevel = new System.Windows.Forms.ComboBox();
            this.lblScanInterval = new System.Windows.Forms.Label();
            this.lblListenPort = new System.Windows.Forms.Label();
            this.lblLogLevel = new System.Windows.Forms.Label();
            this.lblArchiveRoots = new System.Windows.Forms.Label();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.tsMain = new System.Windows.Forms.ToolStrip();
            this.tsBtnRefresh = new System.Windows.Forms.ToolStripButton();
            this.tsBtnStartService = new System.Windows.Forms.ToolStripButton();
            this.tsBtnStopService = new System.Windows.Forms.ToolStripButton();
            this.tsBtnRestartService = new System.Windows.Forms.ToolStripButton();
            this.bgwListenThread = new System.ComponentModel.BackgroundWorker();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.actionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMIStartService = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMIStopService = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMIRestartService = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsMIRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControl.SuspendLayout();
            this.tabMain.SuspendLayout();
            this.tabSettings.SuspendLayout();
            this.cmsAddDelete.SuspendLayout();
            this.tsMain.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Controls.Add(this.tabMain);
            this.tabControl.Controls.Add(this.tabSettings);
            this.tabControl.Location = new System.Drawing.Point(0, 52);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(399, 232);
            this.tabControl.TabIndex = 0;
            // 
            // tabMain
            // 
            this.tabMain.Controls.Add(this.lbMessages);
            this.tabMain.Location = new System.Drawing.Point(4, 22);
            this.tabMain.Name = "tabMain";
            this.tabMain.Padding = new System.Windows.Forms.Padding(3);
            this.tabMain.Size = new System.Drawing.Size(391, 206);
            this.tabMain.TabIndex = 0;
            this.tabMain.Text = "Main";
            this.tabMain.UseVisualStyleBackColor = true;
            // 
            // lbMessages
            // 
            this.lbMessages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbMessages.FormattingEnabled = true;
            this.lbMessages.HorizontalScrollbar = true;
            this.lbMessages.Location = new System.Drawing.Point(3, 3);
            this.lbMessages.Name = "lbMessages";
            this.lbMessages.Size = new System.Drawing.Size(385, 200);
            this.lbMessages.TabIndex = 0;
            // 
            // tabSettings
            // 
            this.tabSettings.Controls.Add(this.txtIndexingAgeLimit);
            this.tabSettings.Controls.Add(this.lblIndexingAgeLimit);
            this.tabSettings.Controls.Add(this.removeArchive);
            this.tabSettings.Controls.Add(this.addArchive);
            this.tabSettings.Controls.Add(this.lbArchiveRoots);
            this.tabSettings.Controls.Add(this.btnCancel);
            this.tabSettings.Controls.Add(this.btnApply);
            this.tabSettings.Controls.Add(this.txtListenPort);
            this.tabSettings.Controls.Add(this.txtScanInterval);
            this.tabSettings.Controls.Add(this.cbLogLevel);
            this.tabSettings.Controls.Add(this.lblScanInterval);
            this.tabSettings.Controls.Add(this.lblListenPort);
            this.tabSettings.Controls.Add(this.lblLogLevel);
            this.tabSettings.Controls.Add(this.lblArchiveRoots);
            this.tabSettings.Location = new System.Drawing.Point(4, 22);
            this.tabSettings.Name = "tabSettings";
            this.tabSettings.Padding = new System.Windows.Forms.Padding(3);
            this.tabSettings.Size = new System.Drawing.Size(391, 206);
            this.tabSettings.TabIndex = 1;
            this.tabSettings.Text = "Settings";
            this.tabSettings.UseVisualStyleBackColor = true;
            // 
            // txtIndexingAgeLimit
            // 
            this.txtIndexingAgeLimit.Location = new System.Drawing.Point(297, 143);
            this.txtIndexingAgeLimit.Name = "txtIndexingAgeLimit";
            this.txtIndexingAgeLimit.Size = new System.Drawing.Size(79, 20);
            this.txtIndexingAgeLimit.TabIndex = 19;
            this.txtIndexingAgeLimit.TextChanged += new System.EventHandler(this.txtIndexingAgeLimit_TextChanged);
            // 
            // lblIndexingAgeLimit
            // 
            this.lblIndexingAgeLimit.AutoSize = true;
            this.lblIndexingAgeLimit.Location = new System.Drawing.Point(191, 143);
            this.lblIndexingAgeLimit.Name = "lblIndexingAgeLimit";
            this.lblIndexingAgeLimit.Size = new System.Drawing.Size(106, 13);
            this.lblIndexingAgeLimit.TabIndex = 18;
            this.lblIndexingAgeLimit.Text = "Indexing Limit (hours)";
            // 
            // removeArchive
            // 
            this.removeArchive.Location = new System.Drawing.Point(325, 69);
            this.removeArchive.Name = "removeArchive";
            this.removeArchive.Size = new System.Drawing.Size(55, 28);
            this.removeArchive.TabIndex = 17;
            this.removeArchive.Text = "Remove";
            this.removeArchive.UseVisualStyleBackColor = true;
            this.removeArchive.Click += new System.EventHandler(this.removeArchive_Click);
            // 
            // addArchive
            // 
            this.addArchive.Location = new System.Drawing.Point(325, 28);
            this.addArchive.Name = "addArchive";
            this.addArchive.Size = new System.Drawing.Size(55, 28);
            this.addArchive.TabIndex = 16;
            this.addArchive.Text = "Add";
            this.addArchive.UseVisualStyleBackColor = true;
            this.addArchive.Click += new System.EventHandler(this.addArchive_Click);
            // 
            // lbArchiveRoots
            // 
            this.lbArchiveRoots.ContextMenuStrip = this.cmsAddDelete;
            this.lbArchiveRoots.FormattingEnabled = true;
            this.lbArchiveRoots.Location = new System.Drawing.Point(10, 28);
            this.lbArchiveRoots.Name = "lbArchiveRoots";
            this.lbArchiveRoots.Size = new System.Drawing.Size(307, 69);
            this.lbArchiveRoots.TabIndex = 2;
            this.lbArchiveRoots.SelectedIndexChanged += new System.EventHandler(this.lbArchiveRoots_SelectedIndexChanged);
            this.lbArchiveRoots.DoubleClick += new System.EventHandler(this.lbArchiveRoots_DoubleClick);
            this.lbArchiveRoots.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lbArchiveRoots_KeyDown);
            // 
            // cmsAddDelete
            // 
            this.cmsAddDelete.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.editToolStripMenuItem});
            this.cmsAddDelete.Name = "cmsAddDelete";
            this.cmsAddDelete.Size = new System.Drawing.Size(108, 70);
            this.cmsAddDelete.Opening += new System.ComponentModel.CancelEventHandler(this.cmsAddDelete_Opening);
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.Image = global::SelneNix.Properties.Resources.ADD;
            this.addToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            this.addToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.addToolStripMenuItem.Text = "Add";
            this.addToolStripMenuItem.Click += new System.EventHandler(this.addToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Image = global::SelneNix.Properties.Resources.MINUS;
            this.deleteToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.Image = global::SelneNix.Properties.Resources.OPEN;
            this.editToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.editToolStripMenuItem.Text = "Edit";
            this.editToolStripMenuItem.Click += new System.EventHandler(this.editToolStripMenuItem_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.CausesValidation = false;
            this.btnCancel.Location = new System.Drawing.Point(239, 173);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(122, 30);
            this.btnCancel.TabIndex = 15;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(31, 173);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(122, 30);
            this.btnApply.TabIndex = 14;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // txtListenPort
            // 
            this.txtListenPort.Location = new System.Drawing.Point(83, 143);
            this.txtListenPort.Name = "txtListenPort";
            this.txtListenPort.Size = new System.Drawing.Size(97, 20);
            this.txtListenPort.TabIndex = 12;
            this.txtListenPort.TextChanged += new System.EventHandler(this.txtListenPort_TextChanged);
            this.txtListenPort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtListenPort_KeyPress);
            // 
            // txtScanInterval
            // 
            this.txtScanInterval.Location = new System.Drawing.Point(297, 115);
            this.txtScanInterval.Name = "txtScanInterval";
            this.txtScanInterval.Size = new System.Drawing.Size(79, 20);
            this.txtScanInterval.TabIndex = 11;
            this.txtScanInterval.TextChanged += new System.EventHandler(this.txtScanInterval_TextChanged);
            this.txtScanInterval.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtScanInterval_KeyPress);
            // 
            // cbLogLevel
            // 
            this.cbLogLevel.FormattingEnabled = true;
            this.cbLogLevel.Location = new System.Drawing.Point(83, 115);
            this.cbLogLevel.Name = "cbLogLevel";
            this.cbLogLevel.Size = new System.Drawing.Size(97, 21);
            this.cbLogLevel.TabIndex = 10;
            this.cbLogLevel.SelectedIndexChanged += new System.EventHandler(this.cbLogLevel_SelectedIndexChanged);
            // 
            // lblScanInterval
            // 
            this.lblScanInterval.AutoSize = true;
            this.lblScanInterval.Location = new System.Drawing.Point(191, 115);
            this.lblScanInterval.Name = "lblScanInterval";
            this.lblScanInterval.Size = new System.Drawing.Size(103, 13);
            this.lblScanInterval.TabIndex = 5;
            this.lblScanInterval.Text = "Scan Interval (mins):";
            // 
            // lblListenPort
            // 
            this.lblListenPort.AutoSize = true;
            this.lblListenPort.Location = new System.Drawing.Point(7, 143);
            this.lblListenPort.Name = "lblListenPort";
            this.lblListenPort.Size = new System.Drawing.Size(60, 13);
            this.lblListenPort.TabIndex = 4;
            this.lblListenPort.Text = "Listen Port:";
            // 
            // lblLogLevel
            // 
            this.lblLogLevel.AutoSize = true;
            this.lblLogLevel.Location = new System.Drawing.Point(7, 115);
            this.lblLogLevel.Name = "lblLogLevel";
            this.lblLogLevel.Size = new System.Drawing.Size(57, 13);
            this.lblLogLevel.TabIndex = 3;
            this.lblLogLevel.Text = "Log Level:";
            // 
            // lblArchiveRoots
            // 
            this.lblArchiveRoots.AutoSize = true;
            this.lblArchiveRoots.Location = new System.Drawing.Point(7, 11);
            this.lblArchiveRoots.Name = "lblArchiveRoots";
            this.lblArchiveRoots.Size = new System.Drawing.Size(95, 13);
            this.lblArchiveRoots.TabIndex = 0;
            this.lblArchiveRoots.Text = "Archive Locations:";
            // 
            // folderBrowserDialog
            // 
            this.folderBrowserDialog.ShowNewFolderButton = false;
            // 
            // tsMain
            // 
            this.tsMain.AutoSize = false;
            this.tsMain.BackColor = System.Drawing.SystemColors.Control;
            this.tsMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsBtnRefresh,
            this.tsBtnStartService,
            this.tsBtnStopService,
            this.tsBtnRestartService});
            this.tsMain.Location = new System.Drawing.Point(0, 24);
            this.tsMain.Name = "tsMain";
            this.tsMain.Size = new System.Drawing.Size(399, 25);
            this.tsMain.Stretch = true;
            this.tsMain.TabIndex = 1;
            // 
            // tsBtnRefresh
            // 
            this.tsBtnRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnRefresh.Image = global::SelneNix.Properties.Resources.REFRESH;
            this.tsBtnRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnRefresh.Name = "tsBtnRefresh";
            this.tsBtnRefresh.Size = new System.Drawing.Size(23, 22);
            this.tsBtnRefresh.Text = "Refresh";
            this.tsBtnRefresh.Click += new System.EventHandler(this.tsBtnRefresh_Click);
            // 
            // tsBtnStartService
            // 
            this.tsBtnStartService.BackColor = System.Drawing.SystemColors.Control;
            this.tsBtnStartService.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnStartService.Image = global::SelneNix.Properties.Resources.PLAY;
            this.tsBtnStartService.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnStartService.Name = "tsBtnStartService";
            this.tsBtnStartService.Size = new System.Drawing.Size(23, 22);
            this.tsBtnStartService.Text = "Start";
            this.tsBtnStartService.ToolTipText = "Start Service";
            this.tsBtnStartService.Click += new System.EventHandler(this.tsBtnStartService_Click);
            // 
            // tsBtnStopService
            // 
            this.tsBtnStopService.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnStopService.Image = global::SelneNix.Properties.Resources.STOP;
            this.tsBtnStopService.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnStopService.Name = "tsBtnStopService";
            this.tsBtnStopService.Size = new System.Drawing.Size(23, 22);
            this.tsBtnStopService.Text = "Stop";
            this.tsBtnStopService.ToolTipText = "Stop Service";
            this.tsBtnStopService.Click += new System.EventHandler(this.tsBtnStopService_Click);
            // 
            // tsBtnRestartService
            // 
            this.tsBtnRestartService.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnRestartService.Image = global::SelneNix.Properties.Resources.RESTART;
            this.tsBtnRestartService.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnRestartService.Name = "tsBtnRestartService";
            this.tsBtnRestartService.Size = new System.Drawing.Size(23, 22);
            this.tsBtnRestartService.Text = "Restart";
            this.tsBtnRestartService.ToolTipText = "Restart Service";
            this.tsBtnRestartService.Click += new System.EventHandler(this.tsBtnRestartService_Click);
            // 
            // bgwListenThread
            // 
            this.bgwListenThread.WorkerReportsProgress = true;
            this.bgwListenThread.WorkerSupportsCancellation = true;
            this.bgwListenThread.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwListenThread_DoWork);
            this.bgwListenThread.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwListenThread_ProgressChanged);
            this.bgwListenThread.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwListenThread_RunWorkerCompleted);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.actionToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(399, 24);
            this.menuStrip1.TabIndex = 2;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // actionToolStripMenuItem
            // 
            this.actionToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsMIStartService,
            this.tsMIStopService,
            this.tsMIRestartService,
            this.toolStripSeparator1,
            this.tsMIRefresh});
            this.actionToolStripMenuItem.Name = "actionToolStripMenuItem";
            this.actionToolStripMenuItem.Size = new System.Drawing.Size(54, 20);
            this.actionToolStripMenuItem.Text = "Action";
            // 
            // tsMIStartService
            // 
            this.tsMIStartService.Name = "tsMIStartService";
            this.tsMIStartService.Size = new System.Drawing.Size(113, 22);
            this.tsMIStartService.Text = "Start";
            this.tsMIStartService.Click += new System.EventHandler(this.tsMIStartService_Click);
            // 
            // tsMIStopService
            // 
            this.tsMIStopService.Name = "tsMIStopService";
            this.tsMIStopService.Size = new System.Drawing.Size(113, 22);
            this.tsMIStopService.Text = "Stop";
            this.tsMIStopService.Click += new System.EventHandler(this.tsMIStopService_Click);
            // 
            // tsMIRestartService
            // 
            this.tsMIRestartService.Name = "tsMIRestartService";
            this.tsMIRestartService.Size = new System.Drawing.Size(113, 22);
            this.tsMIRestartService.Text = "Restart";
            this.tsMIRestartService.Click += new System.EventHandler(this.tsMIRestartService_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(110, 6);
            // 
            // tsMIRefresh
            // 
            this.tsMIRefresh.Name = "tsMIRefresh";
            this.tsMIRefresh.Size = new System.Drawing.Size(113, 22);
            this.tsMIRefresh.Text = "Refresh";
            this.tsMIRefresh.Click += new System.EventHandler(this.tsMIRefresh_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(399, 285);
            this.Controls.Add(this.tsMain);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.tabControl);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(407, 312);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Quantum PFR Index Configuration";
            this.tabControl.ResumeLayout(false);
            this.tabMain.ResumeLayout(false);
            this.tabSettings.ResumeLayout(false);
            this.tabSettings.PerformLayout();
            this.cmsAddDelete.ResumeLayout(false);
            this.tsMain.ResumeLayout(false);
            this.tsMain.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabMain;
        private System.Windows.Forms.TabPage tabSettings;
        private System.Windows.Forms.Label lblArchiveRoots;
        private System.Windows.Forms.Label lblScanInterval;
        private System.Windows.Forms.Label lblListenPort;
        private System.Windows.Forms.Label lblLogLevel;
        private System.Windows.Forms.ComboBox cbLogLevel;
        private System.Windows.Forms.TextBox txtScanInterval;
        private System.Windows.Forms.TextBox txtListenPort;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnApply;
        /// <summary>
        /// New-folder creation is turned off, so only existing folders can be chosen as archive
        /// roots.
        /// </summary>
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.ToolStrip tsMain;
        private System.Windows.Forms.ToolStripButton tsBtnStartService;
        private System.Windows.Forms.ToolStripButton tsBtnStopService;
        private System.Windows.Forms.ToolStripButton tsBtnRestartService;
        private System.Windows.Forms.ToolStripButton tsBtnRefresh;
        private System.Windows.Forms.ListBox lbMessages;
        /// <summary>
        /// Runs the network listener off the UI thread. The designer turns on progress reporting
        /// and cancellation, and ProgressChanged and StopListening depend on both.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bgwListenThread;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem actionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tsMIStartService;
        private System.Windows.Forms.ToolStripMenuItem tsMIStopService;
        private System.Windows.Forms.ToolStripMenuItem tsMIRestartService;
        private System.Windows.Forms.ToolStripMenuItem tsMIRefresh;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private ListBox lbArchiveRoots;
        /// <summary>
        /// Context menu attached to lbArchiveRoots. Its Opening handler enables Delete and Edit
        /// only when a folder is selected.
        /// </summary>
        private ContextMenuStrip cmsAddDelete;
        private ToolStripMenuItem addToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private ToolStripMenuItem editToolStripMenuItem;
        private Button removeArchive;
        private Button addArchive;
        private Label lblIndexingAgeLimit;
        private TextBox txtIndexingAgeLimit;
    }
}
