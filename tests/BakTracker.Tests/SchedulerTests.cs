/*
 * Tests how a backup task for the Sales database becomes a scheduler entry and is removed again,
 * both through the edit form's scheduler tab and through BackupTask's own methods. The constructor
 * saves the task with a 02:30 start. Each test reads the entry file that the schtasks program
 * first on PATH leaves under SchtasksFolder, and asserts on its argument lines. One test sets
 * SCHTASKS_DIR to force a failure, so Dispose clears it before the base class removes the database
 * server and the temporary folders.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using RalnoVel.BakTracker.Business;
using RalnoVel.BakTracker.WindowsUI;
using Xunit;

namespace BakTracker.Tests
{
    public class SchedulerTests : SqlTestBase
    {
        private readonly BackupTask m_task;

        public SchedulerTests()
        {
            m_sql.CreateDatabase("Sales", "sales data");
            // Start time 02:30 today, which the first test expects to find as "/ST 02:30".
            m_task = SaveSalesTask(m_ui.DataFolder, t => t.StartTime = DateTime.Today.AddHours(2).AddMinutes(30));
        }

        public override void Dispose()
        {
            // Environment variables are process-wide and all tests share one process, so the
            // failing path set by the first test would otherwise break every later entry.
            Environment.SetEnvironmentVariable("SCHTASKS_DIR", null);
            base.Dispose();
        }

        /// <summary>
        /// Returns the entry file's text, one argument per line, or null when no entry exists for
        /// the task's ScheduledTaskName.
        /// </summary>
        private string Entry(BackupTask task)
        {
            string file = Path.Combine(m_ui.SchtasksFolder, task.ScheduledTaskName);
            return File.Exists(file) ? File.ReadAllText(file) : null;
        }

        private static void ClickCheckBox(CheckBox checkBox)
        {
            // Invokes the protected OnClick so the box toggles and the form's Click handlers run
            // as they would for a user click; setting Checked alone would not raise Click.
            typeof(CheckBox).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(checkBox, new object[] { EventArgs.Empty });
        }

        [Fact]
        public void TaskSchedulerTabCreatesUpdatesAndDeletesTheEntry()
        {
            m_ui.Run(() =>
            {
                using (var form = new FormBackupTaskEdit(BackupTask.GetBackupTask(m_task.Id)))
                {
                    // Queued before ShowDialog; the handler runs once the dialog is visible, and a
                    // failed assert inside it fails the whole Run.
                    m_ui.Expect<FormBackupTaskEdit>(f =>
                    {
                        Ui.Find<TabControl>(f, "tabs").SelectedIndex = 1;
                        var scheduled = Ui.Find<CheckBox>(f, "chkScheduledTask");
                        var status = Ui.Find<Label>(f, "lblStatus");
                        // Ticks the box, so the next Apply creates the entry.
                        ClickCheckBox(scheduled);
                        Ui.Find<Button>(f, "btnApply").PerformClick();
                        Assert.Equal(StringsBtb.TaskSchedulerUpdatedSuccessfully, status.Text);
                        Assert.Contains("/ST 02:30", Entry(m_task));
                        // Waits up to 6 s for the status text to clear, so the later status
                        // asserts start from an empty label.
                        Ui.WaitFor(() => status.Text == "", 6000);

                        Ui.Find<ComboBox>(f, "cboScheduleFrequency").SelectedValue = ScheduleFrequency.EveryHour;
                        Ui.Find<Button>(f, "btnUpdateTaskScheduler").PerformClick();
                        Assert.Contains("/RI 60", Entry(m_task));

                        // With the box unticked, Apply deletes the entry; a second Apply finds
                        // nothing to delete and leaves the status empty.
                        ClickCheckBox(scheduled);
                        Ui.Find<Button>(f, "btnApply").PerformClick();
                        Assert.Null(Entry(m_task));
                        Assert.Equal(StringsBtb.ScheduledTaskDeletedSuccessfully, status.Text);
                        Ui.Find<Button>(f, "btnApply").PerformClick();
                        Assert.Equal("", status.Text);

                        ClickCheckBox(scheduled);
                        Ui.Find<Button>(f, "btnApply").PerformClick();
                        Assert.NotNull(Entry(m_task));
                        Ui.Find<Button>(f, "btnDeleteScheduledTask").PerformClick();
                        Assert.Null(Entry(m_task));

                        // A path under /dev/null cannot be a folder, so the scheduler update that
                        // OK runs fails; the message is answered with OK, and the dialog still
                        // closes with OK.
                        Environment.SetEnvironmentVariable("SCHTASKS_DIR", "/dev/null/schtasks");
                        m_ui.ExpectMessage(DialogResult.OK, text => Assert.Contains(StringsBtb.TaskSchedulerUpdateFailed, text));
                        Ui.Find<Button>(f, "btnOK").PerformClick();
                    });
                    Assert.Equal(DialogResult.OK, form.ShowDialog());
                }
            });
            // The box ended up ticked, so the saved task is still a scheduled one even though its
            // scheduler update failed.
            Assert.True(BackupTask.GetBackupTask(m_task.Id).IsScheduledTask);
        }

        [Fact]
        public void TheEntrysCommandRunsTheBackupWithoutAWindow()
        {
            m_task.CreateOrUpdateScheduledTask();
            // Takes the single "/TR " line and drops its 4-character prefix, leaving the quoted
            // assembly path and the task id that the third test checks.
            string command = Entry(m_task).Split('\n').Single(l => l.StartsWith("/TR ")).Substring(4);
            Func<int> run = () =>
            {
                var process = Process.Start(new ProcessStartInfo("mono", command) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
                // Both streams are read to the end before WaitForExit, so a full pipe cannot stall
                // the child process.
                process.StandardOutput.ReadToEnd();
                process.StandardError.ReadToEnd();
                process.WaitForExit();
                return process.ExitCode;
            };
            Assert.Equal(0, run());
            // Without the database file the second run exits with 1, and the log then holds one
            // success followed by one failure, in run order.
            File.Delete(m_sql.DatabaseFile("Sales"));
            Assert.Equal(1, run());
            Assert.Equal(new[] { true, false }, BackupLog.Load(m_task.Id).Select(i => i.Succeeded));
        }

        [Fact]
        public void CreateArgumentsFollowTheFrequencyAndTheMaximum()
        {
            m_task.CreateOrUpdateScheduledTask();
            // The default frequency gives a daily entry with no repeat interval.
            Assert.Contains("/SC DAILY", Entry(m_task));
            Assert.DoesNotContain("/RI", Entry(m_task));

            BackupTask task = BackupTask.GetBackupTask(m_task.Id);
            task.ScheduleFrequency = ScheduleFrequency.Every2Hours;
            task.StartTime = DateTime.Today.AddHours(20);
            task.CreateOrUpdateScheduledTask();
            // Every 2 hours from 20:00 gives a 120-minute repeat lasting 4 hours.
            Assert.Contains("/ST 20:00\n/RI 120\n/DU 04:00", Entry(task));

            task.ScheduleFrequency = ScheduleFrequency.Every4Hours;
            task.StartTime = DateTime.Today.AddHours(2);
            task.MaxNumberOfBackupsPerDay = 3;
            task.CreateOrUpdateScheduledTask();
            // Every 4 hours from 02:00 with at most 3 backups gives 240-minute repeats over 08:01,
            // which spans the runs at 02:00, 06:00 and 10:00.
            Assert.Contains("/RI 240\n/DU 08:01", Entry(task));
            Assert.Contains("\"" + typeof(BackupTask).Assembly.Location + "\" " + task.Id, Entry(task));
        }

        [Fact]
        public void DeleteWithoutAnEntryReturnsFalse()
        {
            // Returns false while there is no entry to delete, and true once one has been made,
            // after which the file is gone.
            Assert.False(m_task.DeleteScheduledTask());
            m_task.CreateOrUpdateScheduledTask();
            Assert.True(m_task.DeleteScheduledTask());
            Assert.Null(Entry(m_task));
        }
    }
}
