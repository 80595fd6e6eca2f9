/*
 * Tests the backup path from start to finish against m_sql from the base class. Each test saves a
 * Sales backup task aimed at a Backups folder under the test data folder. It runs the task through
 * BackupCreator, either directly or from the main window and the task editor, and then checks the
 * resulting files, output text and log entries. The constructor creates that folder and a Sales
 * database whose content is "sales data", so every backup, zip entry or extracted file can be
 * compared with that text. Run builds a creator from a saved task's Id, so a task must be saved
 * before it is run.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using RalnoVel.BakTracker.Business;
using RalnoVel.BakTracker.WindowsUI;
using Softbiz.Windows;
using Xunit;

namespace BakTracker.Tests
{
    public class BackupTests : SqlTestBase
    {
        /// <summary>
        /// Destination of every task saved through SaveTask. The file-count and retention
        /// assertions look only inside this folder.
        /// </summary>
        private readonly string m_destination;

        public BackupTests()
        {
            m_destination = Path.Combine(m_ui.DataFolder, "Backups");
            // Created up front because a destination folder that does not exist makes a run fail,
            // as FailedRunsAreLoggedAsFailed shows with its "missing" subfolder.
            Directory.CreateDirectory(m_destination);
            // "sales data" is the text later compared against the .bak file, the zip entry and the
            // file extracted from the 7z archive.
            m_sql.CreateDatabase("Sales", "sales data");
        }

        /// <summary>
        /// The optional setUp is passed through so a test can change fields such as Name or
        /// CompressionType before the save. The saved task is returned so its Id can be used.
        /// </summary>
        private BackupTask SaveTask(Action<BackupTask> setUp = null)
        {
            return SaveSalesTask(m_destination, setUp);
        }

        /// <summary>
        /// Only the task's Id reaches the creator, so the run works from what was saved under that
        /// Id. The creator is returned so tests can read DestinationBakFileName,
        /// DestinationZipFileName and Output. Exceptions from Run reach the caller.
        /// </summary>
        private static BackupCreator Run(BackupTask task)
        {
            var creator = new BackupCreator(task.Id);
            creator.Run();
            return creator;
        }

        [Fact]
        public void RunFromTheMainWindowShowsTheOutputAndTheLastRunAndRunsOneAtATime()
        {
            // Two tasks are needed so the selection can move to a second row while the first one
            // is still running.
            SaveTask();
            SaveTask(t => t.Name = "Stock");
            m_ui.Run(() =>
            {
                using (var main = new FormMain())
                {
                    main.Show();
                    var run = Ui.Find<Button>(main, "btnRunBackupTask");
                    Ui.WaitFor(() => run.Enabled);
                    // The stand-in's backup waits for its file lock, held here until the selection has moved.
                    object files = Ui.Field<object>(Ui.Field<object>(m_sql, "m_server"), "m_filesLock");
                    System.Threading.Monitor.Enter(files);
                    // The click happens while the lock is held, so the run cannot finish before
                    // the checks below look at the in-progress state.
                    run.PerformClick();
                    // Starting a run must open the lower panel of the split container, where the
                    // output appears.
                    Assert.False(Ui.Find<SplitContainer>(main, "splitContainer").Panel2Collapsed);
                    var grid = Ui.Find<Grid>(main, "grid");
                    // Selecting the other task while the first still runs must leave Run disabled:
                    // only one run at a time, whichever task is current.
                    grid.CurrentCell = grid.Rows[1].Cells[0];
                    // Waits for the delayed selection handling, so the Enabled check below sees
                    // the state after the move.
                    MainWindowTests.WaitForCurrentChanged(main);
                    Assert.False(run.Enabled);
                    // Releasing the lock lets the backup finish. Run becomes enabled again once
                    // the run has ended.
                    System.Threading.Monitor.Exit(files);
                    Ui.WaitFor(() => run.Enabled);
                    string output = Ui.Find<TextBox>(main, "txtOutput").Text;
                    Assert.Contains("Backing up database Sales", output);
                    Assert.Contains("Backup task completed.", output);
                    // Row 0 is the task that was run; its last-run result and date columns are now
                    // filled.
                    var row = Ui.Find<Grid>(main, "grid").Rows[0];
                    Assert.Equal("Succeeded", row.Cells["colLastRunResult"].FormattedValue);
                    Assert.NotEqual("", row.Cells["colLastRunDate"].FormattedValue);
                    main.Close();
                }
            });
            // Exactly one timestamped Sales backup exists, which shows that the second task never
            // ran.
            Assert.Single(Directory.GetFiles(m_destination, "Sales_*.bak"));
        }

        [Fact]
        public void RunTabRunsOpensTheBackupFileLocationAndViewsTheLog()
        {
            // Zip is chosen so the output includes a compression step that can be asserted.
            BackupTask task = SaveTask(t => t.CompressionType = CompressionType.Zip);
            m_ui.Run(() =>
            {
                // The task is reloaded by Id, so the editor works on a fresh copy of the stored
                // task.
                using (var form = new FormBackupTaskEdit(BackupTask.GetBackupTask(task.Id)))
                {
                    m_ui.Expect<FormBackupTaskEdit>(f =>
                    {
                        var open = Ui.Find<Button>(f, "btnOpenBackupFileLocation");
                        // Selects the third tab, the one this test uses for running the task and
                        // showing its output.
                        Ui.Find<TabControl>(f, "tabs").SelectedIndex = 2;
                        Ui.Find<Button>(f, "btnRunBackupTask").PerformClick();
                        // The open-location button being enabled is the signal that the run has
                        // finished.
                        Ui.WaitFor(() => open.Enabled);
                        Assert.Contains("Compressing to", Ui.Find<TextBox>(f, "txtOutput").Text);
                        open.PerformClick();
                        // The click is checked through m_ui.OpenLog. The final assertion expects
                        // that file to hold only the destination folder.
                        Ui.WaitFor(() => File.Exists(m_ui.OpenLog));

                        // Registered before the View log click that opens the log form. The single
                        // run gives exactly one row, marked Succeeded.
                        m_ui.Expect<FormBackupLogItems>(log =>
                        {
                            var rows = Ui.Find<Grid>(log, "grid").Rows;
                            Assert.Equal(1, rows.Count);
                            Assert.Equal("Succeeded", rows[0].Cells["colResult"].FormattedValue);
                            log.Close();
                        });
                        Ui.Find<Button>(f, "btnViewBackupLog").PerformClick();
                        f.Close();
                    });
                    form.ShowDialog();
                }
            });
            // Only one path was opened, and it is the destination folder, not the zip file.
            Assert.Equal(new[] { m_destination }, File.ReadAllLines(m_ui.OpenLog));
        }

        [Fact]
        public void ViewBackupLogFromTheMainWindowListsTheRunsNewestFirst()
        {
            BackupTask task = SaveTask();
            // The first run succeeds. Disposing m_sql makes the second run throw, which adds a
            // failed entry to the task's log.
            Run(task);
            m_sql.Dispose();
            Assert.ThrowsAny<Exception>(() => Run(task));
            m_ui.Run(() =>
            {
                using (var main = new FormMain())
                {
                    main.Show();
                    var view = Ui.Find<Button>(main, "btnViewBackupLog");
                    Ui.WaitFor(() => view.Enabled);
                    m_ui.Expect<FormBackupLogItems>(log =>
                    {
                        // Reads each row's result text in grid order. Newest first puts the failed
                        // second run in row 0 and the success in row 1.
                        var results = Ui.Find<Grid>(log, "grid").Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["colResult"].FormattedValue).ToArray();
                        Assert.Equal(2, results.Length);
                        Assert.StartsWith("Failed: ", results[0]);
                        Assert.Equal("Succeeded", results[1]);
                        log.Close();
                    });
                    view.PerformClick();
                    main.Close();
                }
            });
        }

        [Fact]
        public void FileNameHasATimestampOnlyWhenAsked()
        {
            BackupCreator creator = Run(SaveTask());
            // By default the name is Sales_ followed by eight date digits, an underscore, six time
            // digits and .bak.
            Assert.Matches(@"Sales_\d{8}_\d{6}\.bak$", creator.DestinationBakFileName);

            BackupTask plain = SaveTask(t => t.AppendTimestamp = false);
            // With AppendTimestamp false the file name is just Sales.bak in the destination
            // folder.
            Assert.Equal(Path.Combine(m_destination, "Sales.bak"), Run(plain).DestinationBakFileName);
            // Recreating Sales with "newer data" and running again shows that the second run
            // overwrote the same Sales.bak instead of leaving the first copy.
            m_sql.CreateDatabase("Sales", "newer data");
            Run(plain);
            Assert.Equal("newer data", File.ReadAllText(Path.Combine(m_destination, "Sales.bak")));
        }

        [Fact]
        public void EachCompressionTypeLeavesOneFileHoldingTheBackup()
        {
            // For the Bak type, the .bak file itself holds the database bytes.
            Assert.Equal("sales data", File.ReadAllText(Run(SaveTask(t => t.AppendTimestamp = false)).DestinationBakFileName));

            BackupCreator zip = Run(SaveTask(t => t.CompressionType = CompressionType.Zip));
            // With Zip, the intermediate .bak is gone, and the archive holds a single entry with
            // the database bytes.
            Assert.False(File.Exists(zip.DestinationBakFileName));
            using (ZipArchive archive = ZipFile.OpenRead(zip.DestinationZipFileName))
            using (var reader = new StreamReader(archive.Entries.Single().Open()))
                Assert.Equal("sales data", reader.ReadToEnd());

            BackupCreator sevenZip = Run(SaveTask(t => t.CompressionType = CompressionType.SevenZip));
            Assert.False(File.Exists(sevenZip.DestinationBakFileName));
            Assert.EndsWith(".7z", sevenZip.DestinationZipFileName);
            string extracted = Path.Combine(m_ui.DataFolder, "Extracted");
            // Extracts with the 7za command-line tool. The e command flattens paths into the
            // Extracted folder. Standard output is read to its end before WaitForExit so a full
            // output pipe cannot block the process.
            var process = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("7za",
                string.Format("e -o\"{0}\" \"{1}\"", extracted, sevenZip.DestinationZipFileName)) { UseShellExecute = false, RedirectStandardOutput = true });
            process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            // The extracted file keeps the .bak file name that the creator reported.
            Assert.Equal("sales data", File.ReadAllText(Path.Combine(extracted, Path.GetFileName(sevenZip.DestinationBakFileName))));
        }

        [Fact]
        public void RetentionDeletesOnlyThisTasksOlderBackups()
        {
            // Retention is set to two days, so anything aged three days counts as old.
            BackupTask task = SaveTask(t => t.DeleteBackupsOlderThanXDays = 2);
            File.SetLastWriteTime(m_sql.DatabaseFile("Sales"), DateTime.Now.AddDays(-3));
            string old = Run(task).DestinationBakFileName;
            // Sleeps just over one second because the timestamp has one-second resolution; without
            // the sleep, the next run could produce the same file name.
            System.Threading.Thread.Sleep(1100);
            string today = Run(task).DestinationBakFileName;
            // After two runs, both backups are fresh, so nothing has been deleted yet.
            Assert.True(File.Exists(old));
            File.SetLastWriteTime(old, DateTime.Now.AddDays(-3));
            // Plants a file that matches Sales_*.bak and is also three days old, but that this
            // task never created.
            string other = Path.Combine(m_destination, "Sales_20200101_000000.bak");
            File.WriteAllText(other, "another task's backup");
            File.SetLastWriteTime(other, DateTime.Now.AddDays(-3));
            // Sleeps again so the third run gets a name of its own.
            System.Threading.Thread.Sleep(1100);

            BackupCreator creator = Run(task);
            Assert.False(File.Exists(old));
            // The planted file survives although it matches the name pattern and is past the
            // limit, so retention does not choose files by pattern and age alone.
            Assert.True(File.Exists(other));
            Assert.True(File.Exists(today));
            Assert.True(File.Exists(creator.DestinationBakFileName));
            // The output reports each deleted backup by its full path.
            Assert.Contains("Deleted " + old, creator.Output);
        }

        [Fact]
        public void FailedRunsAreLoggedAsFailed()
        {
            // An unknown database makes Run throw, and the creator's output still records the
            // error.
            BackupTask unknown = SaveTask(t => t.DatabaseName = "Unknown");
            var creator = new BackupCreator(unknown.Id);
            Assert.ThrowsAny<Exception>(() => creator.Run());
            Assert.Contains("Error: ", creator.Output);

            // The "missing" subfolder is never created, so the server cannot write the backup
            // there.
            BackupTask unwritable = SaveTask(t => t.DestinationFolder = Path.Combine(m_destination, "missing"));
            Assert.ThrowsAny<Exception>(() => Run(unwritable));

            // Each failure still writes exactly one log entry for its task, marked not succeeded
            // and with a result that starts with "Failed: ".
            foreach (BackupTask task in new[] { unknown, unwritable })
            {
                BackupLogItem item = BackupLog.Load(task.Id).Single();
                Assert.False(item.Succeeded);
                Assert.StartsWith("Failed: ", item.Result);
            }
            Assert.Contains("Cannot open backup device", BackupLog.Load(unwritable.Id).Single().Message);
        }
    }
}
