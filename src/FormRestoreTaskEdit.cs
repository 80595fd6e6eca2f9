/*
 * Edits a restore task in a dialog: the constructor configures the file picker and creates a new
 * RestoreTask, optionally prefilled from a backup task, and OnLoad fills the instance list and
 * attaches the task to the bound controls. OK is refused while the task's connection string fails
 * its test, and RebindUIAsync detaches and reattaches the task around saves.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using RalnoVel.BakTracker.Business;
using Csla;
using Softbiz.Business;
using Softbiz.Windows;
using Softbiz.Windows.Csla;
using RalnoVel.BakTracker.WindowsUI.Properties;
using LblLabel = System.Windows.Forms.LblLabel;
using TxtTextBox = System.Windows.Forms.TxtTextBox;
using BtnButton = System.Windows.Forms.BtnButton;
using LblHeadingMed = System.Windows.Forms.LblHeadingMed;

namespace RalnoVel.BakTracker.WindowsUI
{
    public partial class FormRestoreTaskEdit : FormBaseEdit
    {
        /// <summary>
        /// Also admits 7z and zip archives, matching the drag-and-drop types set in the
        /// constructor.
        /// </summary>
        private const string FILE_FILTER = "Backup files (*.bak, *.7z, *.zip)|*.bak;*.7z;*.zip|All files (*.*)|*.*";
        public RestoreTask RestoreTask { get; private set; }

        public FormRestoreTaskEdit()
        {
            InitializeComponent();
            ctlFilePath.dlgFileOpen.Filter = FILE_FILTER;
            ctlFilePath.dragDropper.AllowedFileTypes = new[] { "bak", "7z", "zip" };
            SetUpBindings();
            RestoreTask = RestoreTask.NewRestoreTask();
        }

        public FormRestoreTaskEdit(Guid backupTaskId) : this()
        {
            // An empty id keeps the fresh, blank task from the parameterless constructor.
            if (backupTaskId.IsEmpty()) return;
            try
            {
                BackupTask backupTask = BackupTask.GetBackupTask(backupTaskId);
                RestoreTask.CopyFrom(backupTask);
                ctlFilePath.dlgFileOpen.InitialDirectory = backupTask.DestinationFolder;
            }
            catch (Exception ex)
            {
                // A failed lookup is only dumped, so the dialog still opens with the blank task.
                ex.Dump();
            }
        }

        private void SetUpBindings()
        {
            ctlFilePath.linkValue.Bind(bindObject, RestoreTask.BackupFileNameProperty);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            string[] instanceNames = DatabaseHelper.TryGetLocalInstanceNames();
            // Null leaves the combo without a list, so the instance name is typed by hand.
            if (instanceNames != null) cboInstanceName.DataSource = instanceNames;
            BindUI();
        }

        protected override void SetIcon()
        {
            if (!DesignMode) Icon = Resources.BakTracker;
        }

        private void BindUI()
        {
            BusinessObject = RestoreTask;
            bindObject.DataSource = RestoreTask;
        }

        protected override Task<bool> RebindUIAsync(bool saveObject, bool rebind)
        {
            // Stays false if Unbind throws, so the finally block still reattaches the task and the
            // form is not left unbound.
            bool binded = false;
            // Change events are muted during unbind and rebind, then ResetBindings refreshes the
            // controls once.
            bindObject.RaiseListChangedEvents = false;
            try
            {
                bindObject.Unbind(saveObject);
                binded = true;
            }
            finally
            {
                if (rebind || !binded) BindUI();
                bindObject.RaiseListChangedEvents = true;
                if (rebind || !binded) bindObject.ResetBindings(false);
            }
            return Task.FromResult(binded);
        }

        protected override Task OKAsync()
        {
            if (!UIHelper.TestDatabaseConnection(RestoreTask.ConnectionString, false))
            {
                // None keeps the dialog open for corrections instead of closing with OK.
                DialogResult = DialogResult.None;
                return Task.FromResult(false);
            }
            return base.OKAsync();
        }

        private void TestConnection(object sender, EventArgs e)
        {
            UIHelper.TestDatabaseConnection(RestoreTask.ConnectionString);
        }
    }
}
