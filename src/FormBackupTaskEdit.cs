/*
 * Edits a BackupTask business object in a tabbed dialog covering the database connection, backup
 * options, Windows Task Scheduler settings and a manual run. The constructor builds the controls
 * and their lists. OnLoad fills the SQL instance list and calls BindUI, which opens an edit level
 * on the task and binds it. RebindUIAsync closes that edit: on save it applies, saves, replaces
 * the instance and syncs the scheduled task; on cancel it rolls back. The Run tab starts a
 * background worker and shows its output, and a shared timer clears the status label four seconds
 * after each scheduler action.
 */
using Csla;
using RalnoVel.BakTracker.Business;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Softbiz.Business;
using Softbiz.Windows;
using Softbiz.Windows.Csla;
using RalnoVel.BakTracker.WindowsUI.Properties;
using System.IO;
using System.Xml.Serialization;

namespace RalnoVel.BakTracker.WindowsUI
{
    /// <summary>
    /// Builds on FormBaseEdit, which supplies bindObject, BusinessObject, ewiProvider and the
    /// RebindUIAsync hook that this form overrides to load and save the task.
    /// </summary>
    public class FormBackupTaskEdit : FormBaseEdit
    {
        /// <summary>
        /// The task being edited. The public constructor sets it, and each successful save replaces
        /// it with the object Save returns. It must be non-null before OnLoad, because BindUI calls
        /// BeginEdit on it.
        /// </summary>
        private BackupTask m_instance;

        private TxtTextBox txtName;
        private LblLabel lblName;
        private LblLabel lblDestinationFolder;
        private LblHeadingMed lblBackupOptions;
        private CheckBox chkAppendTimestamp;
        private ToolTip toolTip;
        private LblLabel lblDeleteBackupsOlderThanXDays;
        private CtlNumericUpDownDisplayValue ctlDeleteBackupsOlderThanXDays;
        private CheckBox chkScheduledTask;
        private LblLabel lblFrequency;
        private LblLabel lblMaxNumberOfBackupsPerDay;
        private CtlNumericUpDownDisplayValue ctlMaxNumberOfBackupsPerDay;
        private DateTimePicker ctlStartTime;
        private LblLabel lblStartTime;
        private CboComboBox cboScheduleFrequency;
        private FolderBrowserDialog dlgBrowse;
        private LblLabel lblStatus;
        private FileDragDropper dragDropperDestinationFolder;
        private BtnLightweight btnGenerateName;
        private TxtTextBox txtScheduleTaskName;
        private BtnLightweight btnUpdateTaskScheduler;
        private BtnLightweight btnRunBackupTask;
        private TxtTextBox txtOutput;
        private ProgressBar progressBar;
        private BtnLightweight btnOpenBackupFileLocation;
        private Panel pnlRun;
        private Panel pnlOutput;
        private Panel pnlRightTop;
        private BtnLightweight btnDeleteScheduledTask;
        private Panel pnlScheduledTask2;
        private Panel pnlScheduledTask1;
        private CboComboBox cboInstanceName;
        private BtnButton btnTestConnection;
        private LblLabel lblInstanceName;
        private LblLabel lblDatabaseName;
        private TxtTextBox txtPassword;
        private CtlRadioButton ctlWindowsAuthentication;
        private CtlRadioButton ctlSqlServerAuthentication;
        private TxtTextBox txtUserName;
        private LblHeadingMed lblDatabaseConnection;
        private TabControl tabs;
        private TabPage tabBackupTask;
        private TabPage tabRun;
        private BtnLightweight btnViewBackupLog;
        private BtnLightweight btnOpenXmlFileLocation;
        private LblLabel lblId;
        private TxtTextBox txtId;
        private TabPage tabTaskScheduler;
        private LblLabel lblScheduledTaskName;
        private LblLabel lblCompressionType;
        private CboComboBox cboCompressionType;
        private LblLabel lblAuthentication;
        private LblLabel lblPassword;
        private LblLabel lblUserName;
        private LnkLabel link7ZipOrg;
        private LblLabel lblToExtract;
        private CboComboBox cboDatabaseName;
        private BtnLightweight btnLoadDatabaseNames;
        private Softbiz.Windows.CtlFileFolderBrowser ctlFolder;
        private LnkLabel lnkSelectDatabaseConnectionString;

        /// <summary>
        /// One-shot timer that clears lblStatus. StartTimerStatus arms it and OnStatusTimerTick
        /// disarms it.
        /// </summary>
        private System.Windows.Forms.Timer m_timerStatus = new System.Windows.Forms.Timer();


        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Leaves m_instance null; callers go through the public constructor, which assigns it
        /// right after this one runs.
        /// </summary>
        protected FormBackupTaskEdit()
        {
            InitializeComponent();
            // Registering the timer in components makes the form's Dispose dispose it too.
            components.Add(m_timerStatus);
            // A value of 0 in both numeric controls shows as a bracketed word instead of the digit
            // 0.
            this.ctlDeleteBackupsOlderThanXDays.AddDisplayValue("(" + StringsBtb.Never + ")", 0);
            this.ctlMaxNumberOfBackupsPerDay.AddDisplayValue("(" + StringsBtb.NoMaximum + ")", 0);
            cboCompressionType.DataSource = CompressionTypeExtensions.GetList(CompressionType.Bak);
            cboScheduleFrequency.DataSource = ScheduleFrequencyExtensions.GetList(ScheduleFrequency.Never);
            SetUpBindings();
            this.ApplyVisible = true;
        }

        public FormBackupTaskEdit(BackupTask backupTask)
            : this()
        {
            m_instance = backupTask;
        }


        /// <summary>
        /// The folder browser's value is bound here in code, since the designer bindings cover only
        /// standard control properties.
        /// </summary>
        private void SetUpBindings()
        {
            ctlFolder.linkValue.Bind(bindObject, BackupTask.DestinationFolderProperty);
        }

        /// <summary>
        /// If the instance lookup returns null, the combo keeps an empty list but still accepts
        /// typed text, because it is not a DropDownList.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            string[] instanceNames = DatabaseHelper.TryGetLocalInstanceNames();
            if (instanceNames != null) cboInstanceName.DataSource = instanceNames;

            BindUI();
        }

        /// <summary>
        /// For a task that has never been saved, the form offers the connection string picker once
        /// it is visible. Passing true skips the picker when no saved connection string files
        /// exist.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            if (this.m_instance != null)
            {
                if (this.m_instance.IsNew)
                    SelectDatabaseConnectionString(true);
            }
        }

        protected override void SetIcon()
        {
            if (!DesignMode) this.Icon = Resources.BakTracker;
        }

        /// <summary>
        /// BeginEdit comes before binding so that CancelEdit in RebindUIAsync can roll back every
        /// change made through the controls. The method runs again after each save or cancel to
        /// open a fresh edit level.
        /// </summary>
        private void BindUI()
        {
            m_instance.BeginEdit();
            this.BusinessObject = m_instance;
            this.bindObject.DataSource = m_instance;
        }

        /// <summary>
        /// Returns true when the save or cancel succeeded. If Save throws, the error is shown,
        /// false is returned and the form is rebound to the unsaved instance so the user can retry.
        /// </summary>
        protected override Task<bool> RebindUIAsync(bool saveObject, bool rebind)
        {
            var success = false;

            // Change events stay off while unbinding so the controls do not react to half-detached
            // data.
            bindObject.RaiseListChangedEvents = false;

            try
            {
                bindObject.Unbind(saveObject);

                if (saveObject)
                {
                    m_instance.ApplyEdit();

                    try
                    {
                        // Save returns the saved object, so both the field and BusinessObject
                        // point to it. Later handlers, such as running the backup, then use the
                        // persisted copy.
                        this.BusinessObject = m_instance = m_instance.Save();

                        success = true;

                        // Runs only after a successful save. It catches its own errors, so a Task
                        // Scheduler failure does not turn a completed save into a failure.
                        TryCreateOrUpdateScheduledTask();
                    }
                    catch (Exception ex)
                    {
                        FormMain.ShowError(ex);
                    }
                }
                else
                {
                    m_instance.CancelEdit();
                    success = true;
                }
            }
            finally
            {
                // Rebinding also happens on failure, so the form never stays without an open edit
                // level on its instance.
                if (rebind || !success) BindUI();

                bindObject.RaiseListChangedEvents = true;
                if (rebind || !success)
                    bindObject.ResetBindings(false);
            }

            return Task.FromResult(success);
        }

        private void OpenXmlFileLocation(object sender, EventArgs e)
        {
            ProcessHelper.TryOpenFileLocation(m_instance.FileName);
        }

        private void GenerateName(object sender, EventArgs e)
        {
            m_instance.GenerateName();
        }

        private void SelectDatabaseConnectionString(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SelectDatabaseConnectionString(false);
        }

        /// <summary>
        /// With checkFilesExist, the method looks for *.xml files in the ApplicationData connection
        /// string folder and returns quietly if there are none. If the lookup throws, for example
        /// because the folder does not exist, the error is dumped and the picker is shown anyway.
        /// </summary>
        private void SelectDatabaseConnectionString(bool checkFilesExist)
        {
            if (checkFilesExist)
            {
                try
                {
                    string folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    folder = Path.Combine(folder, @"Softbiz\Cooperative\ConnectionStrings");

                    var files = Directory.GetFiles(folder, "*.xml");
                    if (files.Length == 0)
                        return;
                }
                catch (Exception ex)
                {
                    ex.Dump();
                }
            }

            using (var form = new FormConnectionStringSelect("Softbiz", "Cooperative"))
            {
                if (form.ShowDialog() != DialogResult.OK)
                    return;

                var connectionString = form.Selected;
                if (connectionString == null)
                    return;

                // These assignments overwrite the task's name and all connection fields, and the
                // bound controls pick up the new values.
                m_instance.Name = connectionString.Name;
                m_instance.InstanceName = connectionString.InstanceName;
                m_instance.DatabaseName = connectionString.DatabaseName;
                m_instance.IntegratedSecurity = connectionString.IntegratedSecurity;
                m_instance.UserName = connectionString.UserName;
                m_instance.Password = connectionString.Password;
            }
        }

        /// <summary>
        /// Lists databases through the master connection of the current instance and credentials.
        /// On error the message is shown and the combo keeps its previous list.
        /// </summary>
        private void LoadDatabaseNames(object sender, EventArgs e)
        {
            try
            {
                var databaseNames = SqlHelper.GetDatabaseNames(m_instance.ConnectionStringMaster);
                cboDatabaseName.DataSource = databaseNames;
            }
            catch (Exception ex)
            {
                FormMain.ShowError(ex);
            }
        }

        private void TestConnection(object sender, EventArgs e)
        {
            UIHelper.TestDatabaseConnection(m_instance.ConnectionString);
        }

        /// <summary>
        /// Keeps the tooltips on the label and numeric control in step with the day count: 0 clears
        /// them, 1 uses the singular text, and 7 formats the friendly name of 7 in lower case into
        /// the message. The null check covers ValueChanged events raised before m_instance is
        /// assigned.
        /// </summary>
        private void UpdateDeleteBackupsMessage(object sender, EventArgs e)
        {
            if (m_instance == null) return;

            int days = (int)ctlDeleteBackupsOlderThanXDays.Value;

            if (days == 0)
            {
                toolTip.SetToolTip(lblDeleteBackupsOlderThanXDays, StringsBtb.DeleteBackupsNever);
                toolTip.SetToolTip(ctlDeleteBackupsOlderThanXDays, StringsBtb.DeleteBackupsNever);

                toolTip.SetToolTip(lblDeleteBackupsOlderThanXDays, string.Empty);
                toolTip.SetToolTip(ctlDeleteBackupsOlderThanXDays, string.Empty);
                // Also hides a tooltip that may already be on screen for the control.
                toolTip.Hide(ctlDeleteBackupsOlderThanXDays);
                return;
            }

            string msg;
            if (days == 1)
                msg = StringsBtb.DeleteBackupsOlderThanOneDayMessage;
            else
            {
                string daysText = NumberHelper.GetZeroToTenFriendlyName(days).ToLower();
                msg = String.Format(StringsBtb.DeleteBackupsOlderThanXDaysMessage, daysText);
            }

            toolTip.SetToolTip(lblDeleteBackupsOlderThanXDays, msg);
            toolTip.SetToolTip(ctlDeleteBackupsOlderThanXDays, msg);
        }

        /// <summary>
        /// The 7-Zip hint and link appear only while SevenZip is selected. A null SelectedValue, as
        /// during list or binding setup, changes nothing.
        /// </summary>
        private void OnCompressionTypeSelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboCompressionType.SelectedValue == null) return;

            bool show = cboCompressionType.SelectedValue.Equals(CompressionType.SevenZip);
            lblToExtract.Visible = show;
            link7ZipOrg.Visible = show;
        }

        /// <summary>
        /// The website address is the link's tooltip text set in the designer.
        /// </summary>
        private void Open7ZipOrg(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var url = toolTip.GetToolTip(link7ZipOrg);
            ProcessHelper.TryOpenWebsite(url);
        }

        private void UpdateTaskScheduler(object sender, EventArgs e)
        {
            TryCreateOrUpdateScheduledTask();
        }

        /// <summary>
        /// Stops any pending status clear before acting. A success message appears only when
        /// DeleteScheduledTask returns true, and the timer is restarted to clear it after four
        /// seconds.
        /// </summary>
        private void DeleteScheduledTask(object sender, EventArgs e)
        {
            m_timerStatus.Stop();

            lblStatus.Text = string.Empty;

            try
            {
                if (m_instance.DeleteScheduledTask())
                    lblStatus.Text = StringsBtb.ScheduledTaskDeletedSuccessfully;
                StartTimerStatus();
            }
            catch (Exception ex)
            {
                FormMessage.ShowError(StringsBtb.TaskSchedulerUpdateFailed, StringsBtb.BakTracker, ex);
            }
        }

        /// <summary>
        /// Follows the IsScheduledTask flag: when set it creates or updates the task, otherwise it
        /// removes any existing one. Any error is shown in a message box instead of being thrown,
        /// which lets RebindUIAsync call it after a save.
        /// </summary>
        private void TryCreateOrUpdateScheduledTask()
        {
            m_timerStatus.Stop();

            lblStatus.Text = string.Empty;

            try
            {
                if (m_instance.IsScheduledTask)
                {
                    m_instance.CreateOrUpdateScheduledTask();
                    lblStatus.Text = StringsBtb.TaskSchedulerUpdatedSuccessfully;
                }
                else
                {
                    if (m_instance.DeleteScheduledTask())
                        lblStatus.Text = StringsBtb.ScheduledTaskDeletedSuccessfully;
                }

                StartTimerStatus();
            }
            catch (Exception ex)
            {
                FormMessage.ShowError(StringsBtb.TaskSchedulerUpdateFailed, StringsBtb.BakTracker, ex);
            }
        }

        /// <summary>
        /// Each start attaches the tick handler, and that handler detaches itself on its first
        /// tick.
        /// </summary>
        private void StartTimerStatus()
        {
            m_timerStatus.Interval = 4000;
            m_timerStatus.Tick += OnStatusTimerTick;
            m_timerStatus.Start();
        }

        private void OnStatusTimerTick(object sender, EventArgs e)
        {
            m_timerStatus.Stop();
            m_timerStatus.Tick -= OnStatusTimerTick;
            lblStatus.Text = string.Empty;
        }

        /// <summary>
        /// The worker receives only the task Id, not the edited object. The run button stays
        /// disabled until the completion handler turns it back on.
        /// </summary>
        private void RunBackupTask(object sender, EventArgs e)
        {
            txtOutput.Text = string.Empty;

            var worker = new BackupCreatorWorker(m_instance.Id);
            worker.ProgressChanged += OnBackupCreatorWorkerProgressChanged;
            worker.RunWorkerCompleted += OnBackupCreatorWorkerRunWorkerCompleted;
            worker.RunWorkerAsync();

            btnRunBackupTask.Enabled = false;
            progressBar.Visible = true;
            btnOpenBackupFileLocation.Enabled = false;
        }

        /// <summary>
        /// Each progress report replaces the whole output text with the latest UserState.
        /// </summary>
        private void OnBackupCreatorWorkerProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            var output = e.UserState.ToString();
            txtOutput.Text = output;
        }

        /// <summary>
        /// After a successful run, the backup file's path is stored in the open-location button's
        /// Tag: the .bak file for CompressionType.Bak, otherwise the zip file. The worker's final
        /// output is written in every case.
        /// </summary>
        private void OnBackupCreatorWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            btnRunBackupTask.Enabled = true;
            progressBar.Visible = false;

            var worker = (BackupCreatorWorker)sender;
            var backupCreator = worker.BackupCreator;

            worker.RunWorkerCompleted -= OnBackupCreatorWorkerRunWorkerCompleted;

            if (e.Error != null)
                FormMessage.ShowError(e.Error);
            else
            {
                btnOpenBackupFileLocation.Enabled = true;

                if (backupCreator.BackupTask.CompressionType == CompressionType.Bak)
                    btnOpenBackupFileLocation.Tag = backupCreator.DestinationBakFileName;
                else
                    btnOpenBackupFileLocation.Tag = backupCreator.DestinationZipFileName;
            }

            txtOutput.Text = backupCreator.Output;
        }

        /// <summary>
        /// Opens the last backup file's location if a path is stored in Tag. Otherwise it falls
        /// back to the task's destination folder.
        /// </summary>
        private void OpenBackupFileLocation(object sender, EventArgs e)
        {
            if (btnOpenBackupFileLocation.Tag != null)
            {
                var fileName = btnOpenBackupFileLocation.Tag.ToString();
                if (!String.IsNullOrEmpty(fileName))
                {
                    ProcessHelper.TryOpenFileLocation(fileName);
                    return;
                }
            }

            ProcessHelper.TryOpenFileLocation(m_instance.DestinationFolder);
        }

        /// <summary>
        /// Shows the task's log modally and disposes the dialog once it closes.
        /// </summary>
        private void ViewBackupLog(object sender, EventArgs e)
        {
            var form = new FormBackupLogItems(m_instance);
            form.SetAsCentredSmallerDialog(this);
            form.ShowDialog();
            form.Dispose();
        }

        /// <summary>
        /// The XML location exists only for saved tasks. Running is allowed only with no unsaved
        /// changes, because the worker receives the Id and not the edited object.
        /// </summary>
        protected override void OnCurrentItemChanged()
        {
            base.OnCurrentItemChanged();

            btnOpenXmlFileLocation.Enabled = !m_instance.IsNew;
            btnRunBackupTask.Enabled = !m_instance.IsDirty;
        }


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposing components also disposes the status timer and the tooltip.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblUserName = new System.Windows.Forms.LblLabel();
            this.lblPassword = new System.Windows.Forms.LblLabel();
            this.lblAuthentication = new System.Windows.Forms.LblLabel();
            this.lblName = new System.Windows.Forms.LblLabel();
            this.txtName = new System.Windows.Forms.TxtTextBox();
            this.lblDestinationFolder = new System.Windows.Forms.LblLabel();
            this.lblBackupOptions = new System.Windows.Forms.LblHeadingMed();
            this.chkAppendTimestamp = new System.Windows.Forms.CheckBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.chkScheduledTask = new System.Windows.Forms.CheckBox();
            this.btnGenerateName = new System.Windows.Forms.BtnLightweight();
            this.txtScheduleTaskName = new System.Windows.Forms.TxtTextBox();
            this.btnUpdateTaskScheduler = new System.Windows.Forms.BtnLightweight();
            this.btnOpenBackupFileLocation = new System.Windows.Forms.BtnLightweight();
            this.btnDeleteScheduledTask = new System.Windows.Forms.BtnLightweight();
            this.btnRunBackupTask = new System.Windows.Forms.BtnLightweight();
            this.btnOpenXmlFileLocation = new System.Windows.Forms.BtnLightweight();
            this.link7ZipOrg = new System.Windows.Forms.LnkLabel();
            this.btnLoadDatabaseNames = new System.Windows.Forms.BtnLightweight();
            this.btnTestConnection = new System.Windows.Forms.BtnButton();
            this.ctlDeleteBackupsOlderThanXDays = new System.Windows.Forms.CtlNumericUpDownDisplayValue();
            this.lblDeleteBackupsOlderThanXDays = new System.Windows.Forms.LblLabel();
            this.lblFrequency = new System.Windows.Forms.LblLabel();
            this.ctlMaxNumberOfBackupsPerDay = new System.Windows.Forms.CtlNumericUpDownDisplayValue();
            this.lblMaxNumberOfBackupsPerDay = new System.Windows.Forms.LblLabel();
            this.ctlStartTime = new System.Windows.Forms.DateTimePicker();
            this.lblStartTime = new System.Windows.Forms.LblLabel();
            this.cboScheduleFrequency = new System.Windows.Forms.CboComboBox();
            this.dlgBrowse = new System.Windows.Forms.FolderBrowserDialog();
            this.lblStatus = new System.Windows.Forms.LblLabel();
            this.dragDropperDestinationFolder = new System.Windows.Forms.FileDragDropper();
            this.txtOutput = new System.Windows.Forms.TxtTextBox();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.lblId = new System.Windows.Forms.LblLabel();
            this.txtId = new System.Windows.Forms.TxtTextBox();
            this.pnlScheduledTask2 = new System.Windows.Forms.Panel();
            this.pnlScheduledTask1 = new System.Windows.Forms.Panel();
            this.lblScheduledTaskName = new System.Windows.Forms.LblLabel();
            this.cboInstanceName = new System.Windows.Forms.CboComboBox();
            this.lblInstanceName = new System.Windows.Forms.LblLabel();
            this.lblDatabaseName = new System.Windows.Forms.LblLabel();
            this.txtPassword = new System.Windows.Forms.TxtTextBox();
            this.ctlWindowsAuthentication = new System.Windows.Forms.CtlRadioButton();
            this.ctlSqlServerAuthentication = new System.Windows.Forms.CtlRadioButton();
            this.txtUserName = new System.Windows.Forms.TxtTextBox();
            this.lblDatabaseConnection = new System.Windows.Forms.LblHeadingMed();
            this.pnlRun = new System.Windows.Forms.Panel();
            this.pnlOutput = new System.Windows.Forms.Panel();
            this.pnlRightTop = new System.Windows.Forms.Panel();
            this.btnViewBackupLog = new System.Windows.Forms.BtnLightweight();
            this.tabs = new System.Windows.Forms.TabControl();
            this.tabBackupTask = new System.Windows.Forms.TabPage();
            this.lnkSelectDatabaseConnectionString = new System.Windows.Forms.LnkLabel();
            this.ctlFolder = new Softbiz.Windows.CtlFileFolderBrowser();
            this.cboDatabaseName = new System.Windows.Forms.CboComboBox();
            this.lblToExtract = new System.Windows.Forms.LblLabel();
            this.lblCompressionType = new System.Windows.Forms.LblLabel();
            this.cboCompressionType = new System.Windows.Forms.CboComboBox();
            this.tabTaskScheduler = new System.Windows.Forms.TabPage();
            this.tabRun = new System.Windows.Forms.TabPage();
            ((System.ComponentModel.ISupportInitialize)(this.bindObject)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ewiProvider)).BeginInit();
            this.pnlMain.SuspendLayout();
            this.pnlBottomBaseDialog.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ctlDeleteBackupsOlderThanXDays)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctlMaxNumberOfBackupsPerDay)).BeginInit();
            this.pnlScheduledTask2.SuspendLayout();
            this.pnlScheduledTask1.SuspendLayout();
            this.pnlRun.SuspendLayout();
            this.pnlOutput.SuspendLayout();
            this.pnlRightTop.SuspendLayout();
            this.tabs.SuspendLayout();
            this.tabBackupTask.SuspendLayout();
            this.tabTaskScheduler.SuspendLayout();
            this.tabRun.SuspendLayout();
            this.SuspendLayout();
            // 
            // bindObject
            // 
            this.bindObject.DataSource = typeof(RalnoVel.BakTracker.Business.BackupTask);
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.tabs);
            this.pnlMain.Padding = new System.Windows.Forms.Padding(12, 12, 10, 6);
            this.pnlMain.Size = new System.Drawing.Size(784, 526);
            // 
            // pnlBottomBaseDialog
            // 
            this.pnlBottomBaseDialog.Controls.Add(this.progressBar);
            this.pnlBottomBaseDialog.Controls.Add(this.lblStatus);
            this.pnlBottomBaseDialog.Location = new System.Drawing.Point(0, 526);
            this.pnlBottomBaseDialog.Size = new System.Drawing.Size(784, 35);
            this.pnlBottomBaseDialog.Controls.SetChildIndex(this.lblStatus, 0);
            this.pnlBottomBaseDialog.Controls.SetChildIndex(this.progressBar, 0);
            // 
            // lblUserName
            // 
            this.lblUserName.AutoSize = true;
            this.lblUserName.Location = new System.Drawing.Point(27, 235);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(66, 15);
            this.lblUserName.TabIndex = 16;
            this.lblUserName.Text = "User name:";
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(27, 264);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(60, 15);
            this.lblPassword.TabIndex = 18;
            this.lblPassword.Text = "Password:";
            // 
            // lblAuthentication
            // 
            this.lblAuthentication.AutoSize = true;
            this.lblAuthentication.Location = new System.Drawing.Point(9, 184);
            this.lblAuthentication.Name = "lblAuthentication";
            this.lblAuthentication.Size = new System.Drawing.Size(89, 15);
            this.lblAuthentication.TabIndex = 13;
            this.lblAuthentication.Text = "Authentication:";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(9, 44);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(42, 15);
            this.lblName.TabIndex = 3;
            this.lblName.Text = "Name:";
            // 
            // txtName
            // 
            this.txtName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bindObject, "Name", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.txtName.Editable = true;
            this.ewiProvider.SetIconPadding(this.txtName, 23);
            this.txtName.Location = new System.Drawing.Point(150, 41);
            this.txtName.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(400, 23);
            this.txtName.TabIndex = 4;
            // 
            // lblDestinationFolder
            // 
            this.lblDestinationFolder.AutoSize = true;
            this.lblDestinationFolder.Location = new System.Drawing.Point(9, 329);
            this.lblDestinationFolder.Name = "lblDestinationFolder";
            this.lblDestinationFolder.Size = new System.Drawing.Size(104, 15);
            this.lblDestinationFolder.TabIndex = 22;
            this.lblDestinationFolder.Text = "Destination folder:";
            // 
            // lblBackupOptions
            // 
            this.lblBackupOptions.AutoSize = true;
            this.lblBackupOptions.Location = new System.Drawing.Point(7, 299);
            this.lblBackupOptions.Margin = new System.Windows.Forms.Padding(3, 12, 3, 0);
            this.lblBackupOptions.Name = "lblBackupOptions";
            this.lblBackupOptions.Size = new System.Drawing.Size(116, 21);
            this.lblBackupOptions.TabIndex = 21;
            this.lblBackupOptions.Text = "Backup options";
            // 
            // chkAppendTimestamp
            // 
            this.chkAppendTimestamp.AutoSize = true;
            this.chkAppendTimestamp.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.bindObject, "AppendTimestamp", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.chkAppendTimestamp.Location = new System.Drawing.Point(12, 370);
            this.chkAppendTimestamp.Name = "chkAppendTimestamp";
            this.chkAppendTimestamp.Size = new System.Drawing.Size(128, 19);
            this.chkAppendTimestamp.TabIndex = 24;
            this.chkAppendTimestamp.Text = "Append t&imestamp";
            this.toolTip.SetToolTip(this.chkAppendTimestamp, "Without a timestamp, the same file will be\r\noverwritten each time a backup is cr" +
        "eated");
            this.chkAppendTimestamp.UseVisualStyleBackColor = true;
            // 
            // chkScheduledTask
            // 
            this.chkScheduledTask.AutoSize = true;
            this.chkScheduledTask.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.bindObject, "IsScheduledTask", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.chkScheduledTask.Location = new System.Drawing.Point(12, 14);
            this.chkScheduledTask.Name = "chkScheduledTask";
            this.chkScheduledTask.Size = new System.Drawing.Size(142, 19);
            this.chkScheduledTask.TabIndex = 0;
            this.chkScheduledTask.Text = "Enable scheduled &task";
            this.toolTip.SetToolTip(this.chkScheduledTask, "Creates a task in Windows Task Scheduler");
            this.chkScheduledTask.UseVisualStyleBackColor = true;
            // 
            // btnGenerateName
            // 
            this.btnGenerateName.Image = global::RalnoVel.BakTracker.WindowsUI.Properties.Resources.Reset16;
            this.btnGenerateName.IsLightweight = true;
            this.btnGenerateName.Location = new System.Drawing.Point(550, 41);
            this.btnGenerateName.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.btnGenerateName.Name = "btnGenerateName";
            this.btnGenerateName.Size = new System.Drawing.Size(23, 23);
            this.btnGenerateName.TabIndex = 5;
            this.btnGenerateName.TabStop = false;
            this.toolTip.SetToolTip(this.btnGenerateName, "Generate name");
            this.btnGenerateName.UseVisualStyleBackColor = true;
            this.btnGenerateName.Click += new System.EventHandler(this.GenerateName);
            // 
            // txtScheduleTaskName
            // 
            this.txtScheduleTaskName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bindObject, "ScheduledTaskName", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.txtScheduleTaskName.Editable = false;
            this.txtScheduleTaskName.Location = new System.Drawing.Point(150, 0);
            this.txtScheduleTaskName.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.txtScheduleTaskName.Multiline = true;
            this.txtScheduleTaskName.Name = "txtScheduleTaskName";
            this.txtScheduleTaskName.ReadOnly = true;
            this.txtScheduleTaskName.Size = new System.Drawing.Size(400, 38);
            this.txtScheduleTaskName.TabIndex = 1;
            this.txtScheduleTaskName.TabStop = false;
            this.toolTip.SetToolTip(this.txtScheduleTaskName, "Scheduled task name");
            // 
            // btnUpdateTaskScheduler
            // 
            this.btnUpdateTaskScheduler.Image = global::RalnoVel.BakTracker.WindowsUI.Properties.Resources.Save16;
            this.btnUpdateTaskScheduler.IsLightweight = true;
            this.btnUpdateTaskScheduler.Location = new System.Drawing.Point(550, 0);
            this.btnUpdateTaskScheduler.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.btnUpdateTaskScheduler.Name = "btnUpdateTaskScheduler";
            this.btnUpdateTaskScheduler.Size = new System.Drawing.Size(23, 23);
            this.btnUpdateTaskScheduler.TabIndex = 2;
            this.btnUpdateTaskScheduler.TabStop = false;
            this.toolTip.SetToolTip(this.btnUpdateTaskScheduler, "Update Task Scheduler");
            this.btnUpdateTaskScheduler.UseVisualStyleBackColor = true;
            this.btnUpdateTaskScheduler.Click += new System.EventHandler(this.UpdateTaskScheduler);
            // 
            // btnOpenBackupFileLocation
            // 
            this.btnOpenBackupFileLocation.Enabled = false;
            this.btnOpenBackupFileLocation.Image = global::RalnoVel.BakTracker.WindowsUI.Properties.Resources.OpenFileLocation16;
            this.btnOpenBackupFileLocation.IsLightweight = true;
            this.btnOpenBackupFileLocation.Location = new System.Drawing.Point(35, 12);
            this.btnOpenBackupFileLocation.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.btnOpenBackupFileLocation.Name = "btnOpenBackupFileLocation";
            this.btnOpenBackupFileLocation.Size = new System.Drawing.Size(23, 23);
            this.btnOpenBackupFileLocation.TabIndex = 1;
            this.toolTip.SetToolTip(this.btnOpenBackupFileLocation, "Open backup file location");
            this.btnOpenBackupFileLocation.UseVisualStyleBackColor = true;
            this.btnOpenBackupFileLocation.Click += new System.EventHandler(this.OpenBackupFileLocation);
            // 
            // btnDeleteScheduledTask
            // 
            this.btnDeleteScheduledTask.Image = global::RalnoVel.BakTracker.WindowsUI.Properties.Resources.Delete16;
            this.btnDeleteScheduledTask.IsLightweight = true;
            this.btnDeleteScheduledTask.Location = new System.Drawing.Point(573, 0);
            this.btnDeleteScheduledTask.Margin = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.btnDeleteScheduledTask.Name = "btnDeleteScheduledTask";
            this.btnDeleteScheduledTask.Size = new System.Drawing.Size(23, 23);
            this.btnDeleteScheduledTask.TabIndex = 3;
            this.btnDeleteScheduledTask.TabStop = false;
            this.toolTip.SetToolTip(this.btnDeleteScheduledTask, "Delete from Task Scheduler");
            this.btnDeleteScheduledTask.UseVisualStyleBackColor = true;
            this.btnDeleteScheduledTask.Click += new System.EventHandler(this.DeleteScheduledTask);
            // 
            // btnRunBackupTask
            // 
            this.btnRunBackupTask.Image = global::RalnoVel.BakTracker.WindowsUI.Properties.Resources.TriangleRight16;
            this.btnRunBackupTask.IsLightweight = true;
            this.btnRunBackupTask.Location = new System.Drawing.Point(12, 12);
            this.btnRunBackupTask.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.btnRunBackupTask.Name = "btnRunBackupTask";
            this.btnRunBackupTask.Size = new System.Drawing.Size(23, 23);
            this.btnRunBackupTask.TabIndex = 0;
            this.toolTip.SetToolTip(this.btnRunBackupTask, "Run backup task");
            this.btnRunBackupTask.UseVisualStyleBackColor = true;
            this.btnRunBackupTask.Click += new System.EventHandler(this.RunBackupTask);
            // 
            // btnOpenXmlFileLocation
            // 
            this.btnOpenXmlFileLocation.Enabled = false;
            this.btnOpenXmlFileLocation.Image = global::RalnoVel.BakTracker.WindowsUI.Properties.Resources.OpenFileLocation16;
            this.btnOpenXmlFileLocation.IsLightweight = true;
            this.btnOpenXmlFileLocation.Location = new System.Drawing.Point(550, 12);
            this.btnOpenXmlFileLocation.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.btnOpenXmlFileLocation.Name = "btnOpenXmlFileLocation";
            this.btnOpenXmlFileLocation.Size = new System.Drawing.Size(23, 23);
            this.btnOpenXmlFileLocation.TabIndex = 2;
            this.btnOpenXmlFileLocation.TabStop = false;
            this.toolTip.SetToolTip(this.btnOpenXmlFileLocation, "Open backup task XML file location");
            this.btnOpenXmlFileLocation.UseVisualStyleBackColor = true;
            this.btnOpenXmlFileLocation.Click += new System.EventHandler(this.OpenXmlFileLocation);
            // 
            // link7ZipOrg
            // 
            this.link7ZipOrg.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
            this.link7ZipOrg.AutoSize = true;
            this.link7ZipOrg.Location = new System.Drawing.Point(368, 456);
            this.link7ZipOrg.Name = "link7ZipOrg";
            this.link7ZipOrg.Size = new System.Drawing.Size(105, 15);
            this.link7ZipOrg.TabIndex = 30;
            this.link7ZipOrg.TabStop = true;
            this.link7ZipOrg.Text = "7-Zip for Windows";
            this.toolTip.SetToolTip(this.link7ZipOrg, "http://www.7-zip.org");
            this.link7ZipOrg.Visible = false;
            this.link7ZipOrg.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.Open7ZipOrg);
            // 
            // btnLoadDatabaseNames
            // 
            this.btnLoadDatabaseNames.Image = global::RalnoVel.BakTracker.WindowsUI.Properties.Resources.Reset16;
            this.btnLoadDatabaseNames.IsLightweight = true;
            this.btnLoadDatabaseNames.Location = new System.Drawing.Point(380, 153);
            this.btnLoadDatabaseNames.Margin = new System.Windows.Forms.Padding(0, 3, 13, 3);
            this.btnLoadDatabaseNames.Name = "btnLoadDatabaseNames";
            this.btnLoadDatabaseNames.Size = new System.Drawing.Size(23, 23);
            this.btnLoadDatabaseNames.TabIndex = 12;
            this.btnLoadDatabaseNames.TabStop = false;
            this.toolTip.SetToolTip(this.btnLoadDatabaseNames, "Load database names");
            this.btnLoadDatabaseNames.UseVisualStyleBackColor = true;
            this.btnLoadDatabaseNames.Click += new System.EventHandler(this.LoadDatabaseNames);
            // 
            // btnTestConnection
            // 
            this.btnTestConnection.BackColor = System.Drawing.SystemColors.Control;
            this.btnTestConnection.Image = global::RalnoVel.BakTracker.WindowsUI.Properties.Resources.Database32;
            this.btnTestConnection.Location = new System.Drawing.Point(450, 176);
            this.btnTestConnection.Name = "btnTestConnection";
            this.btnTestConnection.Size = new System.Drawing.Size(100, 108);
            this.btnTestConnection.TabIndex = 20;
            this.btnTestConnection.Text = "&Test\r\nconnection";
            this.btnTestConnection.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnTestConnection.UseVisualStyleBackColor = false;
            this.btnTestConnection.Click += new System.EventHandler(this.TestConnection);
            // 
            // ctlDeleteBackupsOlderThanXDays
            // 
            this.ctlDeleteBackupsOlderThanXDays.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.bindObject, "DeleteBackupsOlderThanXDays", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.ctlDeleteBackupsOlderThanXDays.Location = new System.Drawing.Point(150, 398);
            this.ctlDeleteBackupsOlderThanXDays.Maximum = new decimal(new int[] {
            365,
            0,
            0,
            0});
            this.ctlDeleteBackupsOlderThanXDays.Name = "ctlDeleteBackupsOlderThanXDays";
            this.ctlDeleteBackupsOlderThanXDays.Size = new System.Drawing.Size(105, 23);
            this.ctlDeleteBackupsOlderThanXDays.TabIndex = 26;
            this.ctlDeleteBackupsOlderThanXDays.ValueChanged += new System.EventHandler(this.UpdateDeleteBackupsMessage);
            // 
            // lblDeleteBackupsOlderThanXDays
            // 
            this.lblDeleteBackupsOlderThanXDays.AutoSize = true;
            this.lblDeleteBackupsOlderThanXDays.Location = new System.Drawing.Point(9, 395);
            this.lblDeleteBackupsOlderThanXDays.Name = "lblDeleteBackupsOlderThanXDays";
            this.lblDeleteBackupsOlderThanXDays.Size = new System.Drawing.Size(117, 30);
            this.lblDeleteBackupsOlderThanXDays.TabIndex = 25;
            this.lblDeleteBackupsOlderThanXDays.Text = "Delete backups older\r\nthan (days):";
            // 
            // lblFrequency
            // 
            this.lblFrequency.AutoSize = true;
            this.lblFrequency.Location = new System.Drawing.Point(9, 32);
            this.lblFrequency.Name = "lblFrequency";
            this.lblFrequency.Size = new System.Drawing.Size(65, 15);
            this.lblFrequency.TabIndex = 2;
            this.lblFrequency.Text = "Frequency:";
            // 
            // ctlMaxNumberOfBackupsPerDay
            // 
            this.ctlMaxNumberOfBackupsPerDay.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.bindObject, "MaxNumberOfBackupsPerDay", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.ctlMaxNumberOfBackupsPerDay.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.bindObject, "IsScheduleFrequencyMoreThanOncePerDay", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.ctlMaxNumberOfBackupsPerDay.Location = new System.Drawing.Point(150, 58);
            this.ctlMaxNumberOfBackupsPerDay.Maximum = new decimal(new int[] {
            24,
            0,
            0,
            0});
            this.ctlMaxNumberOfBackupsPerDay.Name = "ctlMaxNumberOfBackupsPerDay";
            this.ctlMaxNumberOfBackupsPerDay.Size = new System.Drawing.Size(105, 23);
            this.ctlMaxNumberOfBackupsPerDay.TabIndex = 5;
            // 
            // lblMaxNumberOfBackupsPerDay
            // 
            this.lblMaxNumberOfBackupsPerDay.AutoSize = true;
            this.lblMaxNumberOfBackupsPerDay.Location = new System.Drawing.Point(9, 55);
            this.lblMaxNumberOfBackupsPerDay.Name = "lblMaxNumberOfBackupsPerDay";
            this.lblMaxNumberOfBackupsPerDay.Size = new System.Drawing.Size(120, 30);
            this.lblMaxNumberOfBackupsPerDay.TabIndex = 4;
            this.lblMaxNumberOfBackupsPerDay.Text = "Maximum number of\r\nbackups per day:";
            // 
            // ctlStartTime
            // 
            this.ctlStartTime.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.bindObject, "StartTime", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.ctlStartTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.ctlStartTime.Location = new System.Drawing.Point(150, 0);
            this.ctlStartTime.Name = "ctlStartTime";
            this.ctlStartTime.ShowUpDown = true;
            this.ctlStartTime.Size = new System.Drawing.Size(105, 23);
            this.ctlStartTime.TabIndex = 1;
            // 
            // lblStartTime
            // 
            this.lblStartTime.AutoSize = true;
            this.lblStartTime.Location = new System.Drawing.Point(9, 6);
            this.lblStartTime.Name = "lblStartTime";
            this.lblStartTime.Size = new System.Drawing.Size(61, 15);
            this.lblStartTime.TabIndex = 0;
            this.lblStartTime.Text = "Start time:";
            // 
            // cboScheduleFrequency
            // 
            this.cboScheduleFrequency.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.bindObject, "ScheduleFrequency", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.cboScheduleFrequency.DisplayMember = "Display";
            this.cboScheduleFrequency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboScheduleFrequency.FormattingEnabled = true;
            this.cboScheduleFrequency.Location = new System.Drawing.Point(150, 29);
            this.cboScheduleFrequency.Name = "cboScheduleFrequency";
            this.cboScheduleFrequency.Size = new System.Drawing.Size(230, 23);
            this.cboScheduleFrequency.TabIndex = 3;
            this.cboScheduleFrequency.ValueMember = "Value";
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblStatus.Location = new System.Drawing.Point(9, 4);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(0, 15);
            this.lblStatus.TabIndex = 101;
            // 
            // dragDropperDestinationFolder
            // 
            this.dragDropperDestinationFolder.AllowedFileTypes = new string[] {
        @"\"};
            this.dragDropperDestinationFolder.DropOnText = true;
            // 
            // txtOutput
            // 
            this.txtOutput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtOutput.Editable = false;
            this.txtOutput.Font = new System.Drawing.Font("Consolas", 9F);
            this.ewiProvider.SetIconPadding(this.txtOutput, 23);
            this.txtOutput.Location = new System.Drawing.Point(12, 0);
            this.txtOutput.Multiline = true;
            this.txtOutput.Name = "txtOutput";
            this.txtOutput.ReadOnly = true;
            this.txtOutput.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtOutput.Size = new System.Drawing.Size(730, 430);
            this.txtOutput.TabIndex = 0;
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.Location = new System.Drawing.Point(373, 0);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(156, 23);
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar.TabIndex = 1;
            this.progressBar.Visible = false;
            // 
            // lblId
            // 
            this.lblId.AutoSize = true;
            this.lblId.Location = new System.Drawing.Point(9, 15);
            this.lblId.Name = "lblId";
            this.lblId.Size = new System.Drawing.Size(20, 15);
            this.lblId.TabIndex = 0;
            this.lblId.Text = "Id:";
            // 
            // txtId
            // 
            this.txtId.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bindObject, "Id", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.txtId.Editable = false;
            this.ewiProvider.SetIconPadding(this.txtId, 23);
            this.txtId.Location = new System.Drawing.Point(150, 12);
            this.txtId.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.txtId.Name = "txtId";
            this.txtId.ReadOnly = true;
            this.txtId.Size = new System.Drawing.Size(400, 23);
            this.txtId.TabIndex = 1;
            this.txtId.TabStop = false;
            // 
            // pnlScheduledTask2
            // 
            this.pnlScheduledTask2.Controls.Add(this.lblStartTime);
            this.pnlScheduledTask2.Controls.Add(this.lblFrequency);
            this.pnlScheduledTask2.Controls.Add(this.ctlMaxNumberOfBackupsPerDay);
            this.pnlScheduledTask2.Controls.Add(this.lblMaxNumberOfBackupsPerDay);
            this.pnlScheduledTask2.Controls.Add(this.ctlStartTime);
            this.pnlScheduledTask2.Controls.Add(this.cboScheduleFrequency);
            this.pnlScheduledTask2.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.bindObject, "IsScheduledTask", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.pnlScheduledTask2.Location = new System.Drawing.Point(0, 83);
            this.pnlScheduledTask2.Name = "pnlScheduledTask2";
            this.pnlScheduledTask2.Size = new System.Drawing.Size(650, 93);
            this.pnlScheduledTask2.TabIndex = 2;
            // 
            // pnlScheduledTask1
            // 
            this.pnlScheduledTask1.Controls.Add(this.lblScheduledTaskName);
            this.pnlScheduledTask1.Controls.Add(this.txtScheduleTaskName);
            this.pnlScheduledTask1.Controls.Add(this.btnDeleteScheduledTask);
            this.pnlScheduledTask1.Controls.Add(this.btnUpdateTaskScheduler);
            this.pnlScheduledTask1.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.bindObject, "IsScheduledTask", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.pnlScheduledTask1.Location = new System.Drawing.Point(0, 39);
            this.pnlScheduledTask1.Name = "pnlScheduledTask1";
            this.pnlScheduledTask1.Size = new System.Drawing.Size(650, 38);
            this.pnlScheduledTask1.TabIndex = 1;
            // 
            // lblScheduledTaskName
            // 
            this.lblScheduledTaskName.AutoSize = true;
            this.lblScheduledTaskName.Location = new System.Drawing.Point(9, 4);
            this.lblScheduledTaskName.Name = "lblScheduledTaskName";
            this.lblScheduledTaskName.Size = new System.Drawing.Size(42, 15);
            this.lblScheduledTaskName.TabIndex = 0;
            this.lblScheduledTaskName.Text = "Name:";
            // 
            // cboInstanceName
            // 
            this.cboInstanceName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bindObject, "InstanceName", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.cboInstanceName.FormattingEnabled = true;
            this.cboInstanceName.Location = new System.Drawing.Point(150, 124);
            this.cboInstanceName.Name = "cboInstanceName";
            this.cboInstanceName.Size = new System.Drawing.Size(230, 23);
            this.cboInstanceName.TabIndex = 9;
            // 
            // lblInstanceName
            // 
            this.lblInstanceName.AutoSize = true;
            this.lblInstanceName.Location = new System.Drawing.Point(9, 127);
            this.lblInstanceName.Name = "lblInstanceName";
            this.lblInstanceName.Size = new System.Drawing.Size(87, 15);
            this.lblInstanceName.TabIndex = 8;
            this.lblInstanceName.Text = "Instance name:";
            // 
            // lblDatabaseName
            // 
            this.lblDatabaseName.AutoSize = true;
            this.lblDatabaseName.Location = new System.Drawing.Point(9, 156);
            this.lblDatabaseName.Name = "lblDatabaseName";
            this.lblDatabaseName.Size = new System.Drawing.Size(91, 15);
            this.lblDatabaseName.TabIndex = 10;
            this.lblDatabaseName.Text = "Database name:";
            // 
            // txtPassword
            // 
            this.txtPassword.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bindObject, "Password", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.txtPassword.DataBindings.Add(new System.Windows.Forms.Binding("ReadOnly", this.bindObject, "IntegratedSecurity", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.txtPassword.Editable = true;
            this.txtPassword.Location = new System.Drawing.Point(150, 261);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(230, 23);
            this.txtPassword.TabIndex = 19;
            this.txtPassword.UseSystemPasswordChar = true;
            // 
            // ctlWindowsAuthentication
            // 
            this.ctlWindowsAuthentication.AutoSize = true;
            this.ctlWindowsAuthentication.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.bindObject, "IntegratedSecurity", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.ctlWindowsAuthentication.Location = new System.Drawing.Point(150, 182);
            this.ctlWindowsAuthentication.Name = "ctlWindowsAuthentication";
            this.ctlWindowsAuthentication.Size = new System.Drawing.Size(156, 19);
            this.ctlWindowsAuthentication.TabIndex = 14;
            this.ctlWindowsAuthentication.Text = "&Windows Authentication";
            // 
            // ctlSqlServerAuthentication
            // 
            this.ctlSqlServerAuthentication.AutoSize = true;
            this.ctlSqlServerAuthentication.Checked = true;
            this.ctlSqlServerAuthentication.Location = new System.Drawing.Point(150, 207);
            this.ctlSqlServerAuthentication.Name = "ctlSqlServerAuthentication";
            this.ctlSqlServerAuthentication.Size = new System.Drawing.Size(163, 19);
            this.ctlSqlServerAuthentication.TabIndex = 15;
            this.ctlSqlServerAuthentication.TabStop = true;
            this.ctlSqlServerAuthentication.Text = "&SQL Server Authentication";
            // 
            // txtUserName
            // 
            this.txtUserName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bindObject, "UserName", true));
            this.txtUserName.DataBindings.Add(new System.Windows.Forms.Binding("ReadOnly", this.bindObject, "IntegratedSecurity", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.txtUserName.Editable = true;
            this.txtUserName.Location = new System.Drawing.Point(150, 232);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(230, 23);
            this.txtUserName.TabIndex = 17;
            // 
            // lblDatabaseConnection
            // 
            this.lblDatabaseConnection.AutoSize = true;
            this.lblDatabaseConnection.Location = new System.Drawing.Point(7, 79);
            this.lblDatabaseConnection.Margin = new System.Windows.Forms.Padding(3, 12, 3, 0);
            this.lblDatabaseConnection.Name = "lblDatabaseConnection";
            this.lblDatabaseConnection.Size = new System.Drawing.Size(154, 21);
            this.lblDatabaseConnection.TabIndex = 6;
            this.lblDatabaseConnection.Text = "Database connection";
            // 
            // pnlRun
            // 
            this.pnlRun.Controls.Add(this.pnlOutput);
            this.pnlRun.Controls.Add(this.pnlRightTop);
            this.pnlRun.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlRun.Location = new System.Drawing.Point(0, 0);
            this.pnlRun.Name = "pnlRun";
            this.pnlRun.Size = new System.Drawing.Size(754, 480);
            this.pnlRun.TabIndex = 0;
            // 
            // pnlOutput
            // 
            this.pnlOutput.Controls.Add(this.txtOutput);
            this.pnlOutput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlOutput.Location = new System.Drawing.Point(0, 38);
            this.pnlOutput.Name = "pnlOutput";
            this.pnlOutput.Padding = new System.Windows.Forms.Padding(12, 0, 12, 12);
            this.pnlOutput.Size = new System.Drawing.Size(754, 442);
            this.pnlOutput.TabIndex = 1;
            // 
            // pnlRightTop
            // 
            this.pnlRightTop.Controls.Add(this.btnViewBackupLog);
            this.pnlRightTop.Controls.Add(this.btnRunBackupTask);
            this.pnlRightTop.Controls.Add(this.btnOpenBackupFileLocation);
            this.pnlRightTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlRightTop.Location = new System.Drawing.Point(0, 0);
            this.pnlRightTop.Name = "pnlRightTop";
            this.pnlRightTop.Size = new System.Drawing.Size(754, 38);
            this.pnlRightTop.TabIndex = 0;
            // 
            // btnViewBackupLog
            // 
            this.btnViewBackupLog.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.btnViewBackupLog.IsLightweight = true;
            this.btnViewBackupLog.Location = new System.Drawing.Point(64, 12);
            this.btnViewBackupLog.Name = "btnViewBackupLog";
            this.btnViewBackupLog.Size = new System.Drawing.Size(150, 23);
            this.btnViewBackupLog.TabIndex = 6;
            this.btnViewBackupLog.Text = "View backup log";
            this.btnViewBackupLog.UseVisualStyleBackColor = true;
            this.btnViewBackupLog.Click += new System.EventHandler(this.ViewBackupLog);
            // 
            // tabs
            // 
            this.tabs.Controls.Add(this.tabBackupTask);
            this.tabs.Controls.Add(this.tabTaskScheduler);
            this.tabs.Controls.Add(this.tabRun);
            this.tabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabs.Location = new System.Drawing.Point(12, 12);
            this.tabs.Name = "tabs";
            this.tabs.SelectedIndex = 0;
            this.tabs.Size = new System.Drawing.Size(762, 508);
            this.tabs.TabIndex = 2;
            // 
            // tabBackupTask
            // 
            this.tabBackupTask.Controls.Add(this.lnkSelectDatabaseConnectionString);
            this.tabBackupTask.Controls.Add(this.ctlFolder);
            this.tabBackupTask.Controls.Add(this.cboDatabaseName);
            this.tabBackupTask.Controls.Add(this.btnLoadDatabaseNames);
            this.tabBackupTask.Controls.Add(this.link7ZipOrg);
            this.tabBackupTask.Controls.Add(this.lblToExtract);
            this.tabBackupTask.Controls.Add(this.lblCompressionType);
            this.tabBackupTask.Controls.Add(this.cboCompressionType);
            this.tabBackupTask.Controls.Add(this.btnOpenXmlFileLocation);
            this.tabBackupTask.Controls.Add(this.lblId);
            this.tabBackupTask.Controls.Add(this.txtId);
            this.tabBackupTask.Controls.Add(this.chkAppendTimestamp);
            this.tabBackupTask.Controls.Add(this.ctlDeleteBackupsOlderThanXDays);
            this.tabBackupTask.Controls.Add(this.lblBackupOptions);
            this.tabBackupTask.Controls.Add(this.lblDeleteBackupsOlderThanXDays);
            this.tabBackupTask.Controls.Add(this.lblName);
            this.tabBackupTask.Controls.Add(this.lblDatabaseConnection);
            this.tabBackupTask.Controls.Add(this.txtName);
            this.tabBackupTask.Controls.Add(this.lblDestinationFolder);
            this.tabBackupTask.Controls.Add(this.cboInstanceName);
            this.tabBackupTask.Controls.Add(this.txtUserName);
            this.tabBackupTask.Controls.Add(this.btnTestConnection);
            this.tabBackupTask.Controls.Add(this.lblAuthentication);
            this.tabBackupTask.Controls.Add(this.lblInstanceName);
            this.tabBackupTask.Controls.Add(this.lblPassword);
            this.tabBackupTask.Controls.Add(this.lblDatabaseName);
            this.tabBackupTask.Controls.Add(this.ctlSqlServerAuthentication);
            this.tabBackupTask.Controls.Add(this.lblUserName);
            this.tabBackupTask.Controls.Add(this.btnGenerateName);
            this.tabBackupTask.Controls.Add(this.ctlWindowsAuthentication);
            this.tabBackupTask.Controls.Add(this.txtPassword);
            this.tabBackupTask.Location = new System.Drawing.Point(4, 24);
            this.tabBackupTask.Name = "tabBackupTask";
            this.tabBackupTask.Size = new System.Drawing.Size(754, 480);
            this.tabBackupTask.TabIndex = 0;
            this.tabBackupTask.Text = "Backup task";
            this.tabBackupTask.UseVisualStyleBackColor = true;
            // 
            // lnkSelectDatabaseConnectionString
            // 
            this.lnkSelectDatabaseConnectionString.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
            this.lnkSelectDatabaseConnectionString.AutoSize = true;
            this.lnkSelectDatabaseConnectionString.Location = new System.Drawing.Point(147, 103);
            this.lnkSelectDatabaseConnectionString.Name = "lnkSelectDatabaseConnectionString";
            this.lnkSelectDatabaseConnectionString.Size = new System.Drawing.Size(193, 15);
            this.lnkSelectDatabaseConnectionString.TabIndex = 7;
            this.lnkSelectDatabaseConnectionString.TabStop = true;
            this.lnkSelectDatabaseConnectionString.Text = "Select database connection string...";
            this.lnkSelectDatabaseConnectionString.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.SelectDatabaseConnectionString);
            // 
            // ctlFolder
            // 
            this.ctlFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ctlFolder.ErrorProvider = this.ewiProvider;
            this.ctlFolder.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.ewiProvider.SetIconPadding(this.ctlFolder, -16);
            this.ctlFolder.Location = new System.Drawing.Point(150, 326);
            this.ctlFolder.Name = "ctlFolder";
            this.ctlFolder.Size = new System.Drawing.Size(601, 38);
            this.ctlFolder.TabIndex = 23;
            this.ctlFolder.Type = Softbiz.Windows.CtlFileFolderBrowser.FileFolderBrowserType.Folder;
            // 
            // cboDatabaseName
            // 
            this.cboDatabaseName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bindObject, "DatabaseName", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.cboDatabaseName.FormattingEnabled = true;
            this.ewiProvider.SetIconPadding(this.cboDatabaseName, 23);
            this.cboDatabaseName.Location = new System.Drawing.Point(150, 153);
            this.cboDatabaseName.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.cboDatabaseName.Name = "cboDatabaseName";
            this.cboDatabaseName.Size = new System.Drawing.Size(230, 23);
            this.cboDatabaseName.TabIndex = 11;
            // 
            // lblToExtract
            // 
            this.lblToExtract.AutoSize = true;
            this.lblToExtract.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblToExtract.Location = new System.Drawing.Point(147, 456);
            this.lblToExtract.Name = "lblToExtract";
            this.lblToExtract.Size = new System.Drawing.Size(220, 15);
            this.lblToExtract.TabIndex = 29;
            this.lblToExtract.Text = "To extract 7z files, you will need to install";
            this.lblToExtract.Visible = false;
            // 
            // lblCompressionType
            // 
            this.lblCompressionType.AutoSize = true;
            this.lblCompressionType.Location = new System.Drawing.Point(9, 430);
            this.lblCompressionType.Name = "lblCompressionType";
            this.lblCompressionType.Size = new System.Drawing.Size(106, 15);
            this.lblCompressionType.TabIndex = 27;
            this.lblCompressionType.Text = "Compression type:";
            // 
            // cboCompressionType
            // 
            this.cboCompressionType.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.bindObject, "CompressionType", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.cboCompressionType.DisplayMember = "Display";
            this.cboCompressionType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCompressionType.FormattingEnabled = true;
            this.cboCompressionType.Location = new System.Drawing.Point(150, 427);
            this.cboCompressionType.Name = "cboCompressionType";
            this.cboCompressionType.Size = new System.Drawing.Size(230, 23);
            this.cboCompressionType.TabIndex = 28;
            this.cboCompressionType.ValueMember = "Value";
            this.cboCompressionType.SelectedIndexChanged += new System.EventHandler(this.OnCompressionTypeSelectedIndexChanged);
            // 
            // tabTaskScheduler
            // 
            this.tabTaskScheduler.Controls.Add(this.chkScheduledTask);
            this.tabTaskScheduler.Controls.Add(this.pnlScheduledTask1);
            this.tabTaskScheduler.Controls.Add(this.pnlScheduledTask2);
            this.tabTaskScheduler.Location = new System.Drawing.Point(4, 24);
            this.tabTaskScheduler.Name = "tabTaskScheduler";
            this.tabTaskScheduler.Size = new System.Drawing.Size(754, 480);
            this.tabTaskScheduler.TabIndex = 2;
            this.tabTaskScheduler.Text = "Task Scheduler";
            this.tabTaskScheduler.UseVisualStyleBackColor = true;
            // 
            // tabRun
            // 
            this.tabRun.Controls.Add(this.pnlRun);
            this.tabRun.Location = new System.Drawing.Point(4, 24);
            this.tabRun.Name = "tabRun";
            this.tabRun.Size = new System.Drawing.Size(754, 480);
            this.tabRun.TabIndex = 1;
            this.tabRun.Text = "Run";
            this.tabRun.UseVisualStyleBackColor = true;
            // 
            // FormBackupTaskEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 561);
            this.MinimumSize = new System.Drawing.Size(800, 600);
            this.Name = "FormBackupTaskEdit";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Backup Task";
            ((System.ComponentModel.ISupportInitialize)(this.bindObject)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ewiProvider)).EndInit();
            this.pnlMain.ResumeLayout(false);
            this.pnlBottomBaseDialog.ResumeLayout(false);
            this.pnlBottomBaseDialog.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ctlDeleteBackupsOlderThanXDays)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctlMaxNumberOfBackupsPerDay)).EndInit();
            this.pnlScheduledTask2.ResumeLayout(false);
            this.pnlScheduledTask2.PerformLayout();
            this.pnlScheduledTask1.ResumeLayout(false);
            this.pnlScheduledTask1.PerformLayout();
            this.pnlRun.ResumeLayout(false);
            this.pnlOutput.ResumeLayout(false);
            this.pnlOutput.PerformLayout();
            this.pnlRightTop.ResumeLayout(false);
            this.tabs.ResumeLayout(false);
            this.tabBackupTask.ResumeLayout(false);
            this.tabBackupTask.PerformLayout();
            this.tabTaskScheduler.ResumeLayout(false);
            this.tabTaskScheduler.PerformLayout();
            this.tabRun.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
