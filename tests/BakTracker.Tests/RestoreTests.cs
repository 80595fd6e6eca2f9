/*
 * Backs up the Sales database with a stored task and restores the resulting file, then compares
 * the restored database file with the original "sales data". Restores run either directly through
 * BackupRestorer or through the main window's restore dialog. The constructor saves one task whose
 * destination is the test data folder. Backup reloads that task by Id, sets its compression type
 * and runs it, and Restore copies its connection settings into a new RestoreTask. The tests cover
 * each file type, the drop confirmation for an existing database, a failing login in the dialog
 * and a missing backup file.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using RalnoVel.BakTracker.Business;
using RalnoVel.BakTracker.WindowsUI;
using Softbiz.Windows;
using Xunit;

namespace BakTracker.Tests
{
    public class RestoreTests : SqlTestBase
    {
        private readonly BackupTask m_task;

        public RestoreTests()
        {
            m_sql.CreateDatabase("Sales", "sales data");
            m_task = SaveSalesTask(m_ui.DataFolder);
        }

        private string Backup(CompressionType compressionType)
        {
            // The task is reloaded and saved before the creator is built, because the creator gets
            // only the Id and must see the new compression type.
            BackupTask task = BackupTask.GetBackupTask(m_task.Id);
            task.CompressionType = compressionType;
            task.Save();
            var creator = new BackupCreator(task.Id);
            creator.Run();
            // For Bak the .bak path is returned. Zip and SevenZip return the archive path, since
            // no .bak file remains.
            return compressionType == CompressionType.Bak ? creator.DestinationBakFileName : creator.DestinationZipFileName;
        }

        private BackupRestorer Restore(string fileName, string database, bool dropDatabase = false)
        {
            RestoreTask task = RestoreTask.NewRestoreTask();
            // CopyFrom takes the connection from the backup task, and then the target database,
            // file and drop flag are set.
            task.CopyFrom(m_task);
            task.DatabaseName = database;
            task.BackupFileName = fileName;
            task.DropDatabase = dropDatabase;
            var restorer = new BackupRestorer(task);
            // Exceptions from the restore reach the caller, which the error tests rely on.
            restorer.Run();
            return restorer;
        }

        /// <summary>Restore database from the main window, answering the restore dialog (and the drop confirmation when given).</summary>
        private string RestoreFromMainWindow(string fileName, string database, DialogResult? drop)
        {
            string output = null;
            m_ui.Run(() =>
            {
                using (var main = new FormMain())
                {
                    main.Show();
                    Ui.WaitFor(() => Ui.Find<Button>(main, "btnEdit").Enabled);
                    m_ui.Expect<FormRestoreTaskEdit>(f =>
                    {
                        // The dialog is prefilled from the current task: m_sql's instance, the
                        // Sales database, and the task's destination as the open dialog's start
                        // folder.
                        Assert.Equal(m_sql.InstanceName, Ui.Find<ComboBox>(f, "cboInstanceName").Text);
                        Assert.Equal("Sales", Ui.Find<TextBox>(f, "txtDatabaseName").Text);
                        var browser = Ui.Find<CtlFileFolderBrowser>(f, "ctlFilePath");
                        Assert.Equal(m_ui.DataFolder, browser.dlgFileOpen.InitialDirectory);
                        // Simulates dropping fileName on the browser by invoking its protected
                        // OnDragDrop with a FileDrop data object.
                        typeof(CtlFileFolderBrowser).GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(browser,
                            new object[] { new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { fileName }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) });
                        Ui.Find<TextBox>(f, "txtDatabaseName").Text = database;
                        Ui.Find<Button>(f, "btnOK").PerformClick();
                    });
                    // A null drop means no confirmation is expected, for a new database. OK or
                    // Cancel answers the confirmation, which must name both the database and the
                    // instance.
                    if (drop != null)
                        m_ui.Expect<FormConfirmDropDatabase>(f =>
                        {
                            Assert.Contains(database, Ui.Find<Label>(f, "lblMessage").Text);
                            Assert.Contains(m_sql.InstanceName, Ui.Find<Label>(f, "lblMessage").Text);
                            Ui.Find<Button>(f, drop == DialogResult.OK ? "btnOK" : "btnCancel").PerformClick();
                        });
                    Ui.Find<Button>(main, "btnRestoreDatabase").PerformClick();
                    // After Cancel no restore runs, so there is no progress bar to wait for.
                    // Otherwise the wait lasts until the progress bar hides.
                    if (drop != DialogResult.Cancel)
                        Ui.WaitFor(() => !Ui.Field<ToolStripProgressBar>(main, "progressBar").Visible);
                    output = Ui.Find<TextBox>(main, "txtOutput").Text;
                    main.Close();
                }
            });
            return output;
        }

        [Fact]
        public void RestoreFromTheMainWindowIntoANewDatabase()
        {
            string fileName = Backup(CompressionType.Zip);
            string output = RestoreFromMainWindow(fileName, "SalesCopy", null);
            Assert.Contains("Restore completed.", output);
            Assert.Equal("sales data", File.ReadAllText(m_sql.DatabaseFile("SalesCopy")));
        }

        [Fact]
        public void RestoreOverAnExistingDatabaseOnlyWhenTheDropIsConfirmed()
        {
            string fileName = Backup(CompressionType.Bak);
            // Recreating Sales with new content makes the target an existing database whose
            // content can be told apart from the backup.
            m_sql.CreateDatabase("Sales", "changed since");
            RestoreFromMainWindow(fileName, "Sales", DialogResult.Cancel);
            Assert.Equal("changed since", File.ReadAllText(m_sql.DatabaseFile("Sales")));
            RestoreFromMainWindow(fileName, "Sales", DialogResult.OK);
            Assert.Equal("sales data", File.ReadAllText(m_sql.DatabaseFile("Sales")));
        }

        [Fact]
        public void OKWithAFailingConnectionKeepsTheDialogOpen()
        {
            m_ui.Run(() =>
            {
                using (var form = new FormRestoreTaskEdit(m_task.Id))
                {
                    m_ui.Expect<FormRestoreTaskEdit>(f =>
                    {
                        Ui.Find<TextBox>(f, "txtPassword").Text = "wrong";
                        m_ui.ExpectMessage(DialogResult.OK, text => Assert.Contains("Login failed", text));
                        Ui.Find<Button>(f, "btnOK").PerformClick();
                        // After the failed login the dialog stays open with DialogResult None.
                        // Closing it makes ShowDialog return Cancel.
                        Assert.True(f.Visible);
                        Assert.Equal(DialogResult.None, f.DialogResult);
                        f.Close();
                    });
                    Assert.Equal(DialogResult.Cancel, form.ShowDialog());
                }
            });
        }

        [Fact]
        public void EachBackupFileTypeRestoresTheDatabaseBytes()
        {
            foreach (CompressionType type in new[] { CompressionType.Bak, CompressionType.Zip, CompressionType.SevenZip })
            {
                string database = "Restored" + type;
                BackupRestorer restorer = Restore(Backup(type), database);
                Assert.Equal("sales data", File.ReadAllText(m_sql.DatabaseFile(database)));
                Assert.Contains("Restore completed.", restorer.Output);
            }
            // After the restores, the temp folder holds no directory whose name starts with
            // BakTracker.
            Assert.Empty(Directory.GetDirectories(Path.GetTempPath(), "BakTracker*"));
        }

        [Fact]
        public void ExistingDatabaseNeedsTheDropAndAMissingFileIsAnError()
        {
            string fileName = Backup(CompressionType.Bak);
            m_sql.CreateDatabase("Sales", "changed since");
            // Without DropDatabase, restoring over the existing Sales throws and leaves its
            // content as it was.
            Assert.ThrowsAny<Exception>(() => Restore(fileName, "Sales"));
            Assert.Equal("changed since", File.ReadAllText(m_sql.DatabaseFile("Sales")));

            // A backup file that does not exist fails with the server's "Cannot open backup
            // device" error, and no Other database is created.
            var error = Assert.ThrowsAny<Exception>(() => Restore(Path.Combine(m_ui.DataFolder, "missing.bak"), "Other"));
            Assert.Contains("Cannot open backup device", error.Message);
            Assert.False(File.Exists(m_sql.DatabaseFile("Other")));
        }
    }
}
