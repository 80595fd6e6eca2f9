namespace RalnoVel.BakTracker.WindowsUI
{
	partial class FormMain
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.btnViewBackupLog = new System.Windows.Forms.BtnLightweight();
            this.btnRestoreDatabase = new System.Windows.Forms.BtnLightweight();
            this.searchBox = new Softbiz.Windows.Csla.SearchBox();
            this.btnRunBackupTask = new System.Windows.Forms.BtnLightweight();
            this.btnOpenDestinationFolderLocation = new System.Windows.Forms.BtnLightweight();
            this.btnDelete = new System.Windows.Forms.BtnLightweight();
            this.btnEdit = new System.Windows.Forms.BtnLightweight();
            this.btnNew = new System.Windows.Forms.BtnLightweight();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.splitContainer = new System.Windows.Forms.SpltContainer();
            this.grid = new Softbiz.Windows.Grid();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colInstanceName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDatabaseName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDestinationFolder = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLastRunDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLastRunResult = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bindList = new System.Windows.Forms.BindingSource(this.components);
            this.txtOutput = new System.Windows.Forms.TxtTextBox();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.progressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.pnlOverlay = new System.Windows.Forms.Panel();
            this.btnCreateNewBackupTask = new System.Windows.Forms.BtnLightweight();
            this.menuMain = new System.Windows.Forms.MenuStrip();
            this.menuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.menuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCeckForUpdates = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlMenu = new System.Windows.Forms.Panel();
            this.pnlTop.SuspendLayout();
            this.pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindList)).BeginInit();
            this.statusStrip.SuspendLayout();
            this.pnlOverlay.SuspendLayout();
            this.menuMain.SuspendLayout();
            this.pnlMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.btnViewBackupLog);
            this.pnlTop.Controls.Add(this.btnRestoreDatabase);
            this.pnlTop.Controls.Add(this.searchBox);
            this.pnlTop.Controls.Add(this.btnRunBackupTask);
            this.pnlTop.Controls.Add(this.btnOpenDestinationFolderLocation);
            this.pnlTop.Controls.Add(this.btnDelete);
            this.pnlTop.Controls.Add(this.btnEdit);
            this.pnlTop.Controls.Add(this.btnNew);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 19);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(964, 29);
            this.pnlTop.TabIndex = 0;
            // 
            // btnViewBackupLog
            // 
            this.btnViewBackupLog.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.btnViewBackupLog.IsLightweight = true;
            this.btnViewBackupLog.Location = new System.Drawing.Point(139, 3);
            this.btnViewBackupLog.Name = "btnViewBackupLog";
            this.btnViewBackupLog.Size = new System.Drawing.Size(150, 23);
            this.btnViewBackupLog.TabIndex = 5;
            this.btnViewBackupLog.Text = "View backup log";
            this.btnViewBackupLog.UseVisualStyleBackColor = true;
            this.btnViewBackupLog.Click += new System.EventHandler(this.ViewBackupLog);
            // 
            // btnRestoreDatabase
            // 
            this.btnRestoreDatabase.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.btnRestoreDatabase.IsLightweight = true;
            this.btnRestoreDatabase.Location = new System.Drawing.Point(295, 3);
            this.btnRestoreDatabase.Name = "btnRestoreDatabase";
            this.btnRestoreDatabase.Size = new System.Drawing.Size(150, 23);
            this.btnRestoreDatabase.TabIndex = 6;
            this.btnRestoreDatabase.Text = "Restore database...";
            this.btnRestoreDatabase.UseVisualStyleBackColor = true;
            this.btnRestoreDatabase.Click += new System.EventHandler(this.RestoreDatabase);
            // 
            // searchBox
            // 
            this.searchBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.searchBox.BackColor = System.Drawing.Color.Transparent;
            this.searchBox.Cue = "Search";
            this.searchBox.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.searchBox.Location = new System.Drawing.Point(722, 3);
            this.searchBox.MinimumSize = new System.Drawing.Size(230, 23);
            this.searchBox.Name = "searchBox";
            this.searchBox.Size = new System.Drawing.Size(230, 23);
            this.searchBox.TabIndex = 7;
            // 
            // btnRunBackupTask
            // 
            this.btnRunBackupTask.Enabled = false;
            this.btnRunBackupTask.Image = global::RalnoVel.BakTracker.WindowsUI.Properties.Resources.TriangleRight16;
            this.btnRunBackupTask.IsLightweight = true;
            this.btnRunBackupTask.Location = new System.Drawing.Point(87, 3);
            this.btnRunBackupTask.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.btnRunBackupTask.Name = "btnRunBackupTask";
            this.btnRunBackupTask.Size = new System.Drawing.Size(23, 23);
            this.btnRunBackupTask.TabIndex = 4;
            this.toolTip.SetToolTip(this.btnRunBackupTask, "Run backup task");
            this.btnRunBackupTask.UseVisualStyleBackColor = true;
            this.btnRunBackupTask.Click += new System.EventHandler(this.RunBackupTask);
            // 
            // btnOpenDestinationFolderLocation
            // 
            this.btnOpenDestinationFolderLocation.Enabled = false;
            this.btnOpenDestinationFolderLocation.Image = global::RalnoVel.BakTracker.WindowsUI.Properties.Resources.OpenFileLocation16;
            this.btnOpenDestinationFolderLocation.IsLightweight = true;
            this.btnOpenDestinationFolderLocation.Location = new System.Drawing.Point(110, 3);
            this.btnOpenDestinationFolderLocation.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.btnOpenDestinationFolderLocation.Name = "btnOpenDestinationFolderLocation";
            this.btnOpenDestinationFolderLocation.Size = new System.Drawing.Size(23, 23);
            this.btnOpenDestinationFolderLocation.TabIndex = 3;
            this.toolTip.SetToolTip(this.btnOpenDestinationFolderLocation, "Open destination folder");
            this.btnOpenDestinationFolderLocation.UseVisualStyleBackColor = true;
            this.btnOpenDestinationFolderLocation.Click += new System.EventHandler(this.OpenDestinationFolderLocation);
            // 
            // btnDelete
            // 
            this.btnDelete.Enabled = false;
            this.btnDelete.Image = global::RalnoVel.BakTracker.WindowsUI.Properties.Resources.Delete16;
            this.btnDelete.IsLightweight = true;
            this.btnDelete.Location = new System.Drawing.Point(58, 3);
            this.btnDelete.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(23, 23);
            this.btnDelete.TabIndex = 2;
            this.toolTip.SetToolTip(this.btnDelete, "Delete backup task");
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.Delete);
            // 
            // btnEdit
            // 
            this.btnEdit.Enabled = false;
            this.btnEdit.Image = global::RalnoVel.BakTracker.WindowsUI.Properties.Resources.Edit16;
            this.btnEdit.IsLightweight = true;
            this.btnEdit.Location = new System.Drawing.Point(35, 3);
            this.btnEdit.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(23, 23);
            this.btnEdit.TabIndex = 1;
            this.toolTip.SetToolTip(this.btnEdit, "Edit backup task");
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.Edit);
            // 
            // btnNew
            // 
            this.btnNew.Image = global::RalnoVel.BakTracker.WindowsUI.Properties.Resources.New16;
            this.btnNew.IsLightweight = true;
            this.btnNew.Location = new System.Drawing.Point(12, 3);
            this.btnNew.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(23, 23);
            this.btnNew.TabIndex = 0;
            this.toolTip.SetToolTip(this.btnNew, "New backup task");
            this.btnNew.UseVisualStyleBackColor = true;
            this.btnNew.Click += new System.EventHandler(this.New);
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.splitContainer);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 48);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Padding = new System.Windows.Forms.Padding(12, 0, 12, 12);
            this.pnlMain.Size = new System.Drawing.Size(964, 531);
            this.pnlMain.TabIndex = 1;
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(12, 0);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.grid);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.txtOutput);
            this.splitContainer.Panel2Collapsed = true;
            this.splitContainer.Size = new System.Drawing.Size(940, 519);
            this.splitContainer.SplitterDistance = 304;
            this.splitContainer.TabIndex = 0;
            // 
            // grid
            // 
            this.grid.AllowUserToOrderColumns = false;
            this.grid.AutoGenerateColumns = false;
            this.grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colName,
            this.colInstanceName,
            this.colDatabaseName,
            this.colDestinationFolder,
            this.colLastRunDate,
            this.colLastRunResult});
            this.grid.DataSource = this.bindList;
            this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid.Location = new System.Drawing.Point(0, 0);
            this.grid.MultiSelect = true;
            this.grid.Name = "grid";
            this.grid.Size = new System.Drawing.Size(940, 519);
            this.grid.TabIndex = 0;
            this.grid.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.OnGridCellMouseDoubleClick);
            // 
            // colName
            // 
            this.colName.DataPropertyName = "Name";
            this.colName.HeaderText = "Backup task";
            this.colName.MinimumWidth = 120;
            this.colName.Name = "colName";
            this.colName.ReadOnly = true;
            this.colName.Width = 120;
            // 
            // colInstanceName
            // 
            this.colInstanceName.DataPropertyName = "InstanceName";
            this.colInstanceName.HeaderText = "Instance name";
            this.colInstanceName.MinimumWidth = 120;
            this.colInstanceName.Name = "colInstanceName";
            this.colInstanceName.ReadOnly = true;
            this.colInstanceName.Width = 120;
            // 
            // colDatabaseName
            // 
            this.colDatabaseName.DataPropertyName = "DatabaseName";
            this.colDatabaseName.HeaderText = "Database name";
            this.colDatabaseName.MinimumWidth = 120;
            this.colDatabaseName.Name = "colDatabaseName";
            this.colDatabaseName.ReadOnly = true;
            this.colDatabaseName.Width = 120;
            // 
            // colDestinationFolder
            // 
            this.colDestinationFolder.DataPropertyName = "DestinationFolder";
            this.colDestinationFolder.HeaderText = "Destination folder";
            this.colDestinationFolder.MinimumWidth = 130;
            this.colDestinationFolder.Name = "colDestinationFolder";
            this.colDestinationFolder.ReadOnly = true;
            this.colDestinationFolder.Width = 130;
            // 
            // colLastRunDate
            // 
            this.colLastRunDate.DataPropertyName = "LastRunDate";
            this.colLastRunDate.HeaderText = "Last run date";
            this.colLastRunDate.Name = "colLastRunDate";
            this.colLastRunDate.ReadOnly = true;
            // 
            // colLastRunResult
            // 
            this.colLastRunResult.DataPropertyName = "LastRunResult";
            this.colLastRunResult.HeaderText = "Last run result";
            this.colLastRunResult.Name = "colLastRunResult";
            this.colLastRunResult.ReadOnly = true;
            this.colLastRunResult.Width = 180;
            // 
            // bindList
            // 
            this.bindList.DataSource = typeof(RalnoVel.BakTracker.Business.BackupTaskList);
            this.bindList.CurrentChanged += new System.EventHandler(this.OnBindListCurrentChanged);
            // 
            // txtOutput
            // 
            this.txtOutput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtOutput.Editable = false;
            this.txtOutput.Font = new System.Drawing.Font("Consolas", 9F);
            this.txtOutput.Location = new System.Drawing.Point(0, 0);
            this.txtOutput.Multiline = true;
            this.txtOutput.Name = "txtOutput";
            this.txtOutput.ReadOnly = true;
            this.txtOutput.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtOutput.Size = new System.Drawing.Size(150, 46);
            this.txtOutput.TabIndex = 1;
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.progressBar});
            this.statusStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.statusStrip.Location = new System.Drawing.Point(0, 579);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(964, 22);
            this.statusStrip.TabIndex = 2;
            this.statusStrip.Text = "statusStrip1";
            // 
            // progressBar
            // 
            this.progressBar.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(100, 16);
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar.Visible = false;
            // 
            // pnlOverlay
            // 
            this.pnlOverlay.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pnlOverlay.Controls.Add(this.btnCreateNewBackupTask);
            this.pnlOverlay.Location = new System.Drawing.Point(350, 220);
            this.pnlOverlay.Name = "pnlOverlay";
            this.pnlOverlay.Size = new System.Drawing.Size(280, 35);
            this.pnlOverlay.TabIndex = 0;
            this.pnlOverlay.Visible = false;
            // 
            // btnCreateNewBackupTask
            // 
            this.btnCreateNewBackupTask.BackColor = System.Drawing.SystemColors.Window;
            this.btnCreateNewBackupTask.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnCreateNewBackupTask.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btnCreateNewBackupTask.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.btnCreateNewBackupTask.IsLightweight = true;
            this.btnCreateNewBackupTask.Location = new System.Drawing.Point(0, 0);
            this.btnCreateNewBackupTask.Name = "btnCreateNewBackupTask";
            this.btnCreateNewBackupTask.Size = new System.Drawing.Size(280, 35);
            this.btnCreateNewBackupTask.TabIndex = 6;
            this.btnCreateNewBackupTask.Text = "Create a backup task";
            this.btnCreateNewBackupTask.UseVisualStyleBackColor = false;
            this.btnCreateNewBackupTask.Click += new System.EventHandler(this.New);
            // 
            // menuMain
            // 
            this.menuMain.BackColor = System.Drawing.SystemColors.Control;
            this.menuMain.GripMargin = new System.Windows.Forms.Padding(0);
            this.menuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFile,
            this.helpToolStripMenuItem});
            this.menuMain.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.menuMain.Location = new System.Drawing.Point(0, 0);
            this.menuMain.Name = "menuMain";
            this.menuMain.Padding = new System.Windows.Forms.Padding(0);
            this.menuMain.Size = new System.Drawing.Size(964, 19);
            this.menuMain.TabIndex = 0;
            // 
            // menuFile
            // 
            this.menuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuExit});
            this.menuFile.Name = "menuFile";
            this.menuFile.Size = new System.Drawing.Size(37, 19);
            this.menuFile.Text = "&File";
            // 
            // menuExit
            // 
            this.menuExit.Name = "menuExit";
            this.menuExit.ShortcutKeyDisplayString = "Alt+F4";
            this.menuExit.Size = new System.Drawing.Size(134, 22);
            this.menuExit.Text = "E&xit";
            this.menuExit.Click += new System.EventHandler(this.Exit);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuCeckForUpdates,
            this.toolStripSeparator1,
            this.menuAbout});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 19);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // menuCeckForUpdates
            // 
            this.menuCeckForUpdates.Name = "menuCeckForUpdates";
            this.menuCeckForUpdates.Size = new System.Drawing.Size(170, 22);
            this.menuCeckForUpdates.Text = "Check for updates";
            this.menuCeckForUpdates.Click += new System.EventHandler(this.CheckForProgrammeUpdates);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(167, 6);
            // 
            // menuAbout
            // 
            this.menuAbout.Name = "menuAbout";
            this.menuAbout.Size = new System.Drawing.Size(170, 22);
            this.menuAbout.Text = "About BakTracker";
            this.menuAbout.Click += new System.EventHandler(this.About);
            // 
            // pnlMenu
            // 
            this.pnlMenu.Controls.Add(this.menuMain);
            this.pnlMenu.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlMenu.Location = new System.Drawing.Point(0, 0);
            this.pnlMenu.Name = "pnlMenu";
            this.pnlMenu.Size = new System.Drawing.Size(964, 19);
            this.pnlMenu.TabIndex = 0;
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(964, 601);
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.pnlTop);
            this.Controls.Add(this.pnlMenu);
            this.Controls.Add(this.pnlOverlay);
            this.Controls.Add(this.statusStrip);
            this.MainMenuStrip = this.menuMain;
            this.MinimumSize = new System.Drawing.Size(800, 600);
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BakTracker";
            this.pnlTop.ResumeLayout(false);
            this.pnlMain.ResumeLayout(false);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindList)).EndInit();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.pnlOverlay.ResumeLayout(false);
            this.menuMain.ResumeLayout(false);
            this.menuMain.PerformLayout();
            this.pnlMenu.ResumeLayout(false);
            this.pnlMenu.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		private System.Windows.Forms.Panel pnlTop;
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.StatusStrip statusStrip;
		private System.Windows.Forms.ToolStripProgressBar progressBar;
		private System.Windows.Forms.BtnLightweight btnNew;
		private System.Windows.Forms.BtnLightweight btnEdit;
		private System.Windows.Forms.BtnLightweight btnDelete;
		private System.Windows.Forms.ToolTip toolTip;
		private Softbiz.Windows.Grid grid;
		private System.Windows.Forms.BindingSource bindList;
		private System.Windows.Forms.BtnLightweight btnOpenDestinationFolderLocation;
		private System.Windows.Forms.BtnLightweight btnRunBackupTask;
		private System.Windows.Forms.TxtTextBox txtOutput;
		private System.Windows.Forms.SpltContainer splitContainer;
		private Softbiz.Windows.Csla.SearchBox searchBox;
		private System.Windows.Forms.BtnLightweight btnRestoreDatabase;
		private System.Windows.Forms.Panel pnlOverlay;
		private System.Windows.Forms.BtnLightweight btnCreateNewBackupTask;
		private System.Windows.Forms.BtnLightweight btnViewBackupLog;
		private System.Windows.Forms.DataGridViewTextBoxColumn colName;
		private System.Windows.Forms.DataGridViewTextBoxColumn colInstanceName;
		private System.Windows.Forms.DataGridViewTextBoxColumn colDatabaseName;
		private System.Windows.Forms.DataGridViewTextBoxColumn colDestinationFolder;
		private System.Windows.Forms.DataGridViewTextBoxColumn colLastRunDate;
		private System.Windows.Forms.DataGridViewTextBoxColumn colLastRunResult;
		private System.Windows.Forms.MenuStrip menuMain;
		private System.Windows.Forms.Panel pnlMenu;
		private System.Windows.Forms.ToolStripMenuItem menuFile;
		private System.Windows.Forms.ToolStripMenuItem menuExit;
		private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem menuCeckForUpdates;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem menuAbout;
	}
}
