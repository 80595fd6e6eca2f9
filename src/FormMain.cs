/*
 * Main window that lists backup tasks in a grid bound through bindList and runs the actions
 * offered by the toolbar, the grid's context menu and the main menu. Edit and delete handlers
 * change stored tasks and then reload the whole list through BindUI. Backup and restore jobs run
 * on background workers, whose progress text and final output are written into the output pane
 * that RunBackupTask and RestoreDatabase uncover. Selection changes reach the button states only
 * after a 100-interval timer settles, and m_isBackupRunning keeps the run button off while a
 * backup is in progress. The update check started when the window is shown runs on another
 * background worker and stays silent on failure unless the user asked for it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RalnoVel.BakTracker.Business;
using Softbiz.Business;
using Softbiz.Windows;
using Softbiz.Windows.Base;

namespace RalnoVel.BakTracker.WindowsUI
{
	public partial class FormMain : FormBase
	{
		/// <summary>
		/// Location of the update description that the background update check passes to
		/// ProgrammeUpdateChecker.
		/// </summary>
		private const string UPDATE_INFO_URI = @"http://updates.example/BakTracker/RalnoVel.BakTracker.UpdateInfo.txt";
		/// <summary>
		/// Debounce timer: every CurrentChanged restarts it, so button states are worked out once,
		/// after the selection stops changing.
		/// </summary>
		private System.Windows.Forms.Timer m_timerCurrentChanged = new System.Windows.Forms.Timer();
		/// <summary>
		/// True from the start of a backup worker until its completion handler runs;
		/// OnDelayedCurrentChanged reads it so a selection change cannot re-enable the run button
		/// mid-backup.
		/// </summary>
		private bool m_isBackupRunning;
		/// <summary>
		/// Set only by the Help menu handler, so the automatic check at startup shows neither
		/// errors nor the up-to-date message.
		/// </summary>
		private bool m_isManualCheckForProgrammeUpdates = false;

		public FormMain()
		{
			InitializeComponent();

			SetGrid( grid );
			// Must follow InitializeComponent because the menu entries are built from the toolbar
			// buttons and the tooltip created there.
			SetUpContextMenu();
		}

		public override bool UseFormTextSuffix
		{
			get { return false; }
		}
	
		#region Form Events
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad( e );

			BindUI();
		}

		protected override void OnShown( EventArgs e )
		{
			base.OnShown( e );

			// Runs after OnLoad has bound the list, so an empty list shows the centred "Create a
			// backup task" button.
			SetUpOverlay();
			CheckForProgrammeUpdates();
		}

		protected override void OnClosing( CancelEventArgs e )
		{
			base.OnClosing( e );

			// Errors while saving the grid layout are caught and handed to Dump, and e.Cancel is
			// not set, so the window still closes.
			try
			{
				if ( Softbiz.Windows.Grid.Manager != null )
				{
					Softbiz.Windows.Grid.Manager.SaveSettings( grid );
					Softbiz.Windows.Grid.Manager.Save();
				}
			}
			catch ( Exception ex )
			{
				ex.Dump();
			}
		} 
		#endregion

		#region Bind UI

		/// <summary>
		/// Reloads the full list from storage and rebinds it with the grid and search box; called
		/// after every edit dialog and delete so the grid matches stored data.
		/// </summary>
		private void BindUI()
		{
			try
			{
				BackupTaskList list = BackupTaskList.GetList();
                bindList.BindUI(list, BackupTaskInfo.NameProperty, grid, searchBox);
			}
			catch ( Exception ex )
			{
				ShowError( ex );
			}
		}

		/// <summary>
		/// Read-only info item of the current row, or null when no row is current or the item is
		/// not a BackupTaskInfo.
		/// </summary>
		private BackupTaskInfo BackupTaskInfo
		{
			get { return bindList.Current as BackupTaskInfo; }
		} 

		#endregion

		#region Backup Tasks
		/// <summary>
		/// A new task is not saved here; it goes through the same dialog as an existing one.
		/// </summary>
		private void New( object sender, EventArgs e )
		{
			BackupTask backupTask = BackupTask.NewBackupTask();
			Edit( backupTask );
		}

		private void Edit( object sender, EventArgs e )
		{
			Edit();
		}

		/// <summary>
		/// Shared by the Edit button and double-click; returns quietly when nothing is selected or
		/// loading failed, since BackupTask has already shown the error.
		/// </summary>
		private void Edit()
		{
			BackupTask backupTask = BackupTask;
			if ( backupTask == null )
				return;

			Edit( backupTask );
		}

		/// <summary>
		/// The dialog result is not checked, so the list is reloaded after both save and cancel.
		/// </summary>
		private void Edit( BackupTask backupTask )
		{
			FormBackupTaskEdit f = new FormBackupTaskEdit( backupTask );
			f.ShowDialog();
			f.Dispose();

			BindUI();
		}

		/// <summary>
		/// Loads the full editable task by the current row's Id; a load failure is shown here and
		/// turned into null, so callers only need a null check.
		/// </summary>
		private BackupTask BackupTask
		{
			get
			{
				BackupTaskInfo info = BackupTaskInfo;
				if ( info == null )
					return null;

				try
				{
					return BackupTask.GetBackupTask( info.Id );
				}
				catch ( Exception ex )
				{
					ShowError( ex );
					return null;
				}
			}
		}

		private void OnGridCellMouseDoubleClick( object sender, DataGridViewCellMouseEventArgs e )
		{
			// Row index -1 is the column header row, so double-clicking a header does not open the
			// editor.
			if ( e.RowIndex < 0 )
				return;

			Edit();
		}

		private void Delete( object sender, EventArgs e )
		{
			// Delete acts on every selected row, while edit, run and view-log use only the current
			// row.
			BackupTaskInfo[] infos = grid.GetSelectedDataBoundItems<BackupTaskInfo>( true );
			if ( infos.Length == 0 )
				return;

			if ( infos.Length == 1 )
			{
				if ( !UIHelper.ShowConfirmDeleteMessageBox( StringsBtb.BackupTask, infos[0] ) )
					return;
			}
			else
			{
				if ( !UIHelper.ShowConfirmDeleteMessageBox( StringsBtb.BackupTasks, infos.Length ) )
					return;
			}

			// Tasks are deleted one at a time; if one throws, the loop stops, earlier deletions
			// stay done, and the list is still reloaded below.
			try
			{
				foreach ( BackupTaskInfo info in infos )
					BackupTask.DeleteBackupTask( info.Id );
			}
			catch ( Exception ex )
			{
				ShowError( ex );
			}

			BindUI();
		}

		private void OpenDestinationFolderLocation( object sender, EventArgs e )
		{
			BackupTaskInfo info = BackupTaskInfo;
			if ( info == null )
				return;

			ProcessHelper.TryOpenFileLocation( info.DestinationFolder );
		}

		private void RunBackupTask( object sender, EventArgs e )
		{
			BackupTaskInfo info = BackupTaskInfo;
			if ( info == null )
				return;

			// Tag keeps the info row so the completion handler can update that same row after the
			// worker finishes.
			var worker = new BackupCreatorWorker( info.Id );
			worker.Tag = info;
			worker.ProgressChanged += OnBackupCreatorWorkerProgressChanged;
			worker.RunWorkerCompleted += OnBackupCreatorWorkerRunWorkerCompleted;

			btnRunBackupTask.Enabled = false;
			m_isBackupRunning = true;
			progressBar.Visible = true;

			// The output pane starts collapsed in the designer and is opened here before any
			// progress arrives.
			splitContainer.Panel2Collapsed = false;
			txtOutput.Text = string.Empty;

			worker.RunWorkerAsync();
		}

		/// <summary>
		/// Each report replaces the whole output text with the worker's UserState rather than
		/// appending to it.
		/// </summary>
		private void OnBackupCreatorWorkerProgressChanged( object sender, ProgressChangedEventArgs e )
		{
			string progressText = e.UserState.ToString();
			txtOutput.Text = progressText;
		}

		/// <summary>
		/// Clears the running state first, so the run button comes back even when the worker
		/// failed; the creator's final Output then replaces the progress text.
		/// </summary>
		private void OnBackupCreatorWorkerRunWorkerCompleted( object sender, RunWorkerCompletedEventArgs e )
		{
			btnRunBackupTask.Enabled = true;
			m_isBackupRunning = false;
			progressBar.Visible = false;

			BackupCreatorWorker worker = ( BackupCreatorWorker ) sender;
			BackupCreator creator = worker.BackupCreator;
			worker.RunWorkerCompleted -= OnBackupCreatorWorkerRunWorkerCompleted;

			if ( e.Error != null )
				FormMessage.ShowError( e.Error );

			txtOutput.Text = creator.Output;

			BackupTaskInfo backupTaskInfo = ( BackupTaskInfo ) worker.Tag;
			// Updates the row captured when the run started, which may differ from the current row
			// by now.
			backupTaskInfo.TrySetLastBackupLogItem();
		}

		private void ViewBackupLog( object sender, EventArgs e )
		{
			var backupTask = BackupTask;
			if ( backupTask == null )
				return;

			var f = new FormBackupLogItems( backupTask );
			f.SetAsCentredSmallerDialog( this );
			f.ShowDialog();
			f.Dispose();
		}

		private void RestoreDatabase( object sender, EventArgs e )
		{
			// Stays the default Guid when no row is current and is passed to the restore dialog as
			// is.
			Guid backupTaskInfoId = new Guid();

			var backupTaskInfo = BackupTaskInfo;
			if ( backupTaskInfo != null )
				backupTaskInfoId = backupTaskInfo.Id;

			var editFormRestoreTask = new FormRestoreTaskEdit( backupTaskInfoId );
			if ( editFormRestoreTask.ShowDialog() != DialogResult.OK )
				return;

			RestoreTask restoreTask = editFormRestoreTask.RestoreTask;

			try
			{
				// An existing target database needs extra confirmation; only then is DropDatabase
				// set, and declining ends the restore with nothing started.
				if ( SqlHelper.DatabaseExists( restoreTask.ConnectionString, restoreTask.DatabaseName ) )
				{
					var formConfirmDrop = new FormConfirmDropDatabase( restoreTask.DatabaseName, restoreTask.InstanceName );
					if ( formConfirmDrop.ShowDialog() != DialogResult.OK )
						return;

					restoreTask.DropDatabase = true;
				}

				// Unlike a backup, a restore does not set m_isBackupRunning or disable the run
				// button.
				var worker = new BackupRestorerWorker( restoreTask );
				worker.ProgressChanged += OnBackupRestorerWorkerProgressChanged;
				worker.RunWorkerCompleted += OnBackupRestorerWorkerRunWorkerCompleted;

				progressBar.Visible = true;

				splitContainer.Panel2Collapsed = false;
				txtOutput.Text = string.Empty;

				worker.RunWorkerAsync();
			}
			catch ( Exception ex )
			{
				ShowError( ex );
			}
		}

		private void OnBackupRestorerWorkerProgressChanged( object sender, ProgressChangedEventArgs e )
		{
			string progressText = e.UserState.ToString();
			txtOutput.Text = progressText;
		}

		private void OnBackupRestorerWorkerRunWorkerCompleted( object sender, RunWorkerCompletedEventArgs e )
		{
			btnRunBackupTask.Visible = true;
			progressBar.Visible = false;

			BackupRestorerWorker worker = ( BackupRestorerWorker ) sender;
			BackupRestorer restorer = worker.BackupRestorer;
			worker.RunWorkerCompleted -= OnBackupRestorerWorkerRunWorkerCompleted;

			if ( e.Error != null )
				FormMessage.ShowError( e.Error );

			txtOutput.Text = restorer.Output;
		}
		#endregion

		#region Context Menu, CurrentChanged
		/// <summary>
		/// Separators ("-") group the entries as new/edit/delete, run/open folder, view log, and
		/// restore.
		/// </summary>
		private void SetUpContextMenu()
		{
			var cms = new ContextMenuStrip();
			var items = cms.Items;

			items.Add( btnNew, toolTip, New );
			items.Add( btnEdit, toolTip, Edit );
			items.Add( btnDelete, toolTip, Delete );
			items.Add( "-" );

			items.Add( btnRunBackupTask, toolTip, RunBackupTask );
			items.Add( btnOpenDestinationFolderLocation, toolTip, OpenDestinationFolderLocation );

			items.Add( "-" );
			items.Add( btnViewBackupLog, ViewBackupLog );

			items.Add( "-" );
			items.Add( btnRestoreDatabase, RestoreDatabase );

			grid.ContextMenuStrip = cms;
		}

		/// <summary>
		/// OnDelayedCurrentChanged attaches itself here and detaches on its first tick.
		/// </summary>
		private void OnBindListCurrentChanged( object sender, EventArgs e )
		{
			m_timerCurrentChanged.Stop();
			m_timerCurrentChanged.Interval = 100;
			m_timerCurrentChanged.Tick += OnDelayedCurrentChanged;
			m_timerCurrentChanged.Start();
		}

		/// <summary>
		/// Stops and detaches first so the button update runs once per settled selection.
		/// </summary>
		void OnDelayedCurrentChanged( object sender, EventArgs e )
		{
			m_timerCurrentChanged.Stop();
			m_timerCurrentChanged.Tick -= OnDelayedCurrentChanged;

			// A null current item means an empty or filtered-out list; every button that needs a
			// selected task is disabled then, and the run button while a backup runs.
			bool enabled = bindList.Current != null;
			btnEdit.Enabled = enabled;
			btnDelete.Enabled = enabled;
			btnOpenDestinationFolderLocation.Enabled = enabled;
			btnRunBackupTask.Enabled = enabled && !m_isBackupRunning;
			btnViewBackupLog.Enabled = enabled;

			SetUpOverlay();
		}

		/// <summary>
		/// With bindList.Count of 0 the overlay is brought in front of the empty grid; otherwise it
		/// is hidden behind it.
		/// </summary>
		private void SetUpOverlay()
		{
			bool hasItems = bindList.Count > 0;
			if ( hasItems )
			{
				pnlOverlay.SendToBack();
				pnlOverlay.Visible = false;
			}
			else
			{
				pnlOverlay.BringToFront();
				pnlOverlay.Visible = true;
			}
		}
		#endregion

		#region Programme Updates
		/// <summary>
		/// Menu handler: marks the check as manual before starting the same background check used
		/// at startup.
		/// </summary>
		private void CheckForProgrammeUpdates( object sender, EventArgs e )
		{
			m_isManualCheckForProgrammeUpdates = true;
			CheckForProgrammeUpdates();
		}

		private void CheckForProgrammeUpdates()
		{
			// DoWork binds to the DoWorkEventArgs overload below, which runs on the worker thread.
			var worker = new BackgroundWorker();
			worker.DoWork += CheckForProgrammeUpdates;
			worker.RunWorkerCompleted += OnCheckForProgrammeUpdatesCompleted;
			worker.RunWorkerAsync();
		}

		/// <summary>
		/// Exceptions are stored in e.Result instead of thrown, so the completion handler tells
		/// failure from success by the result's type.
		/// </summary>
		private void CheckForProgrammeUpdates( object sender, DoWorkEventArgs e )
		{
			try
			{
				var programmeLocation = System.Reflection.Assembly.GetExecutingAssembly().Location;
				e.Result = new ProgrammeUpdateChecker().CheckForProgrammeUpdates( StringsBtb.BakTracker, programmeLocation, ProgrammeUpdateType.SelfAssemblyVersion, UPDATE_INFO_URI, null, 60000 );
			}
			catch ( Exception ex )
			{
				e.Result = ex;
			}
		}

		/// <summary>
		/// An exception result is shown only for a manual check; any other result is treated as
		/// update info, where null means no newer version.
		/// </summary>
		private void OnCheckForProgrammeUpdatesCompleted( object sender, RunWorkerCompletedEventArgs e )
		{
			object result = e.Result;
			var ex = result as Exception;
			if ( ex != null )
			{
				if ( m_isManualCheckForProgrammeUpdates )
					FormMessage.ShowError( ex );
			}
			else
			{
				var updateInfo = result as ProgrammeUpdateInfo;
				ProcessProgrammeUpdates( updateInfo );
			}
		}

		private void ProcessProgrammeUpdates( ProgrammeUpdateInfo updateInfo )
		{
			if ( updateInfo == null )
			{
				if ( m_isManualCheckForProgrammeUpdates )
				{
					m_isManualCheckForProgrammeUpdates = false;
					MessageBox.Show( StringsBtb.BakTrackerIsUpToDate, StringsWin.CheckForUpdatesCaption, MessageBoxButtons.OK, MessageBoxIcon.Information );
				}
			}
			else
			{
				// Centres the window over the main form, e.g. main X 100, width 964 and form width
				// 400 give x = 100 + 482 - 200 = 382; Show keeps it non-modal.
				var form = new FormNewVersionDownload( updateInfo );

				var formLocation = Location;
				int x = formLocation.X + ( Width / 2 ) - ( form.Width / 2 );
				int y = formLocation.Y + ( Height / 2 ) - ( form.Height / 2 );
				form.Location = new Point( x, y );

				form.ShowIcon = false; //otherwise taskbar icon shows child itself

				form.Show();
			}
		}
		#endregion

		#region Misc

		private void Exit( object sender, EventArgs e )
		{
			Application.Exit();
		}

		private void About( object sender, EventArgs e )
		{
			FormAbout f = new FormAbout();
			f.ShowDialog();
		}

		/// <summary>
		/// Public static so other code can show an error with the message text and the programme
		/// name as caption.
		/// </summary>
		public static void ShowError( Exception ex )
		{
			FormMessage.ShowError( ex.Message, StringsBtb.BakTracker, ex );
		} 
		#endregion
	}
}
