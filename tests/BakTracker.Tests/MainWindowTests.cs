/*
 * Drives the main window and its dialogs. Tasks are saved straight to the task store with a
 * default instance, database and destination, and the window is shown inside m_ui.Run. The tests
 * cover listing, search, creating, editing, deleting, opening folders, About, Exit settings and
 * the editor's controls. Forms that a click opens are handled by callbacks registered with
 * m_ui.Expect before that click, and message boxes by m_ui.ExpectMessage. Several steps wait on
 * button states or the current-change timer, because the window updates some controls after a
 * delay. SaveTask and WaitForCurrentChanged are also used by the other test classes.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RalnoVel.BakTracker.Business;
using RalnoVel.BakTracker.WindowsUI;
using Softbiz.Windows;
using Xunit;

namespace BakTracker.Tests
{
    public class MainWindowTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own Ui, and Dispose
        /// releases it afterwards.
        /// </summary>
        private readonly Ui m_ui = new Ui();

        public void Dispose()
        {
            m_ui.Dispose();
        }

        /// <summary>
        /// Saves a task called name with instance localhost,1, database name plus "Db" and the temp
        /// folder as destination. setUp runs after these defaults, so it can override any of them
        /// before Save. For example, SaveTask("Alpha") stores database AlphaDb.
        /// </summary>
        internal static BackupTask SaveTask(string name, Action<BackupTask> setUp = null)
        {
            BackupTask task = BackupTask.NewBackupTask();
            task.Name = name;
            task.InstanceName = "localhost,1";
            task.DatabaseName = name + "Db";
            task.DestinationFolder = Path.GetTempPath();
            if (setUp != null) setUp(task);
            return task.Save();
        }

        private static string[] Names(FormMain main)
        {
            // Reads the first column's formatted text for each row in grid order, so assertions
            // see the window's sorting and filtering.
            return Ui.Find<Grid>(main, "grid").Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[0].FormattedValue)).ToArray();
        }

        private void WithMain(Action<FormMain> body)
        {
            m_ui.Run(() =>
            {
                using (var main = new FormMain())
                {
                    main.Show();
                    // Waits until the window is visible and handles pending messages once, so
                    // start-up work has run before body. Closing afterwards lets m_ui.Run finish.
                    Ui.WaitFor(() => main.Visible);
                    Application.DoEvents();
                    body(main);
                    main.Close();
                }
            });
        }

        [Fact]
        public void StartListsStoredTasksOrShowsTheOverlay()
        {
            // With no stored task the overlay is shown. With two tasks it is hidden, and the grid
            // lists them by name: Alpha before Beta, though Beta was saved first.
            WithMain(main => Assert.True(Ui.Find<Panel>(main, "pnlOverlay").Visible));
            SaveTask("Beta");
            SaveTask("Alpha");
            WithMain(main =>
            {
                Assert.False(Ui.Find<Panel>(main, "pnlOverlay").Visible);
                Assert.Equal(new[] { "Alpha", "Beta" }, Names(main));
            });
        }
    
        private static T Open<T>(Ui ui, Action click, Action<T> handle) where T : Form
        {
            T opened = null;
            ui.Expect<T>(f => { opened = f; handle(f); });
            click();
            return opened;
        }

        private static void Click(Control root, string name)
        {
            Ui.Find<Button>(root, name).PerformClick();
        }

        private static void WaitForButtons(FormMain main)
        {
            // Edit being enabled is used as the signal that the window has a current task.
            Ui.WaitFor(() => Ui.Find<Button>(main, "btnEdit").Enabled);
        }

        /// <summary>Waits until the main window has handled the last change of the current task.</summary>
        internal static void WaitForCurrentChanged(FormMain main)
        {
            // The timer is reached by reflection. While it is enabled, a change of the current
            // task has not been handled yet.
            var timer = Ui.Field<Timer>(main, "m_timerCurrentChanged");
            Ui.WaitFor(() => !timer.Enabled);
        }

        [Fact]
        public void SearchBoxFiltersByName()
        {
            SaveTask("Alpha");
            SaveTask("Beta");
            WithMain(main =>
            {
                // Filtering ignores case: "ALP" keeps Alpha.
                Ui.Find<Control>(main, "searchBox").Text = "ALP";
                Assert.Equal(new[] { "Alpha" }, Names(main));
                WaitForCurrentChanged(main);
                Ui.Find<Control>(main, "searchBox").Text = "none";
                Assert.Empty(Names(main));
                // With no match there is no current task, so Edit turns off and the overlay comes
                // back. This may happen only after the timer fires, hence the wait.
                Ui.WaitFor(() => !Ui.Find<Button>(main, "btnEdit").Enabled && Ui.Find<Panel>(main, "pnlOverlay").Visible);
                Ui.Find<Control>(main, "searchBox").Text = "";
                Assert.Equal(new[] { "Alpha", "Beta" }, Names(main));
                WaitForButtons(main);
            });
        }

        [Fact]
        public void NewTaskFromOverlayToolbarAndContextMenuIsSavedAndListed()
        {
            // The connection-strings folder exists but is empty. New must still open the editor
            // directly, with no connection-string picker.
            Directory.CreateDirectory(Path.Combine(m_ui.DataFolder, "Softbiz", "Cooperative", "ConnectionStrings"));
            WithMain(main =>
            {
                // Each handler names the editor's task and clicks OK. The editor for "One" opens
                // from the overlay's button, "Two" from the toolbar, and "Three" from the grid's
                // context menu.
                Action<string> save = name => m_ui.Expect<FormBackupTaskEdit>(f =>
                {
                    Ui.Find<TextBox>(f, "txtName").Text = name;
                    Click(f, "btnOK");
                });
                save("One");
                Click(main, "btnCreateNewBackupTask");
                save("Two");
                Click(main, "btnNew");
                save("Three");
                Ui.Find<Grid>(main, "grid").ContextMenuStrip.Items[0].PerformClick();
                Assert.False(Application.OpenForms.OfType<FormConnectionStringSelect>().Any());
                // Listed by name, so Three comes before Two.
                Assert.Equal(new[] { "One", "Three", "Two" }, Names(main));
            });
            Assert.Equal(3, BackupTaskList.GetList().Count);
        }

        [Fact]
        public void EditSavesOnOKAndApplyAndCancelDropsTheChangesAndAMissingTaskOpensNoEditor()
        {
            BackupTask task = SaveTask("Old");
            WithMain(main =>
            {
                WaitForButtons(main);
                // Apply stores "Applied", and the later Cancel drops "Dropped", so the list shows
                // "Applied".
                m_ui.Expect<FormBackupTaskEdit>(f =>
                {
                    Ui.Find<TextBox>(f, "txtName").Text = "Applied";
                    Click(f, "btnApply");
                    Ui.Find<TextBox>(f, "txtName").Text = "Dropped";
                    Click(f, "btnCancel");
                });
                Click(main, "btnEdit");
                Assert.Equal(new[] { "Applied" }, Names(main));

                m_ui.Expect<FormBackupTaskEdit>(f =>
                {
                    Ui.Find<TextBox>(f, "txtName").Text = "Renamed";
                    Click(f, "btnOK");
                });
                var grid = Ui.Find<Grid>(main, "grid");
                // Simulates a double-click by calling DataGridView's protected
                // OnCellMouseDoubleClick for cell (0,0) with a left-button double click. It opens
                // the editor just as Edit does.
                typeof(DataGridView).GetMethod("OnCellMouseDoubleClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(grid, new object[] { new DataGridViewCellMouseEventArgs(0, 0, 1, 1, new MouseEventArgs(MouseButtons.Left, 2, 1, 1, 0)) });
                Assert.Equal(new[] { "Renamed" }, Names(main));

                // With the task's XML file deleted, Edit shows a message instead of the editor.
                File.Delete(task.FileName);
                m_ui.ExpectMessage(DialogResult.OK);
                Click(main, "btnEdit");
                m_ui.WaitForDialogs();
                Assert.False(Application.OpenForms.OfType<FormBackupTaskEdit>().Any());
            });
        }

        [Fact]
        public void DeleteAsksByNameOrCountAndNoKeepsTheTasks()
        {
            // Alpha also gets a scheduled task, so the final check can show that the schedules
            // folder is emptied too.
            SaveTask("Alpha").CreateOrUpdateScheduledTask();
            SaveTask("Beta");
            SaveTask("Gamma");
            WithMain(main =>
            {
                WaitForButtons(main);
                var grid = Ui.Find<Grid>(main, "grid");
                // With one task selected, the prompt names it in quotes. Answering No keeps all
                // three tasks.
                m_ui.ExpectMessage(DialogResult.No, text => Assert.Contains("\"Alpha\"", text));
                Click(main, "btnDelete");
                Assert.Equal(3, Names(main).Length);

                // Row 2 is Gamma in name order.
                grid.CurrentCell = grid.Rows[2].Cells[0];
                m_ui.ExpectMessage(DialogResult.Yes, text => Assert.Contains("\"Gamma\"", text));
                Click(main, "btnDelete");
                Assert.Equal(new[] { "Alpha", "Beta" }, Names(main));
                grid.CurrentCell = grid.Rows[1].Cells[0];
                Assert.Equal("Beta", grid.GetSelectedDataBoundItems<BackupTaskInfo>(true).Single().Name);

                // Once all rows are selected, the prompt gives a count instead of a name: "2
                // backup tasks".
                grid.SelectAll();
                WaitForCurrentChanged(main);
                m_ui.ExpectMessage(DialogResult.Yes, text => Assert.Contains("2 backup tasks", text));
                Click(main, "btnDelete");
                Assert.Empty(Names(main));
                Ui.WaitFor(() => !Ui.Find<Button>(main, "btnEdit").Enabled && Ui.Find<Panel>(main, "pnlOverlay").Visible);
            });
            // Both the task files and the scheduled-task files are gone, including Alpha's
            // schedule.
            Assert.Empty(Directory.GetFiles(m_ui.TasksFolder));
            Assert.Empty(Directory.GetFiles(m_ui.SchtasksFolder));
        }

        [Fact]
        public void OpenDestinationFolderAndXmlFileLocation()
        {
            // The destination is set to the data folder so the opened path can be compared
            // exactly.
            BackupTask task = SaveTask("Alpha", t => t.DestinationFolder = m_ui.DataFolder);
            WithMain(main =>
            {
                WaitForButtons(main);
                Click(main, "btnOpenDestinationFolderLocation");
                Ui.WaitFor(() => File.Exists(m_ui.OpenLog));
                m_ui.Expect<FormBackupTaskEdit>(f =>
                {
                    Click(f, "btnOpenXmlFileLocation");
                    // A second line in OpenLog shows the editor's button was handled. The final
                    // assertion expects the destination folder and the tasks folder, in click
                    // order.
                    Ui.WaitFor(() => File.ReadAllLines(m_ui.OpenLog).Length == 2);
                    Click(f, "btnCancel");
                });
                Click(main, "btnEdit");
            });
            Assert.Equal(new[] { m_ui.DataFolder, m_ui.TasksFolder }, File.ReadAllLines(m_ui.OpenLog));
        }

        [Fact]
        public void AboutShowsTheVersion()
        {
            WithMain(main =>
            {
                m_ui.Expect<FormAbout>(f =>
                {
                    Assert.Contains("1.0.0", Ui.Find<Label>(f, "lblVersion").Text);
                    Click(f, "btnOK");
                });
                Ui.Field<ToolStripMenuItem>(main, "menuAbout").PerformClick();
            });
        }

        [Fact]
        public void ExitSavesColumnWidthsThatTheNextStartApplies()
        {
            // Program.Main is a non-public static method, so it is found and invoked by reflection
            // with an empty argument array, like a fresh start of the application.
            var main = typeof(FormMain).Assembly.GetType("RalnoVel.BakTracker.WindowsUI.Program")
                .GetMethod("Main", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
            m_ui.Run(() =>
            {
                m_ui.Expect<FormMain>(f =>
                {
                    // Sets the name column's width to 211 and then exits through the menu. Main
                    // must return 0.
                    Ui.Find<Grid>(f, "grid").Columns["colName"].Width = 211;
                    Ui.Field<ToolStripMenuItem>(f, "menuExit").PerformClick();
                });
                Assert.Equal(0, main.Invoke(null, new object[] { new string[0] }));
                m_ui.Expect<FormMain>(f =>
                {
                    // The second start must apply the width saved when the first one exited.
                    Assert.Equal(211, Ui.Find<Grid>(f, "grid").Columns["colName"].Width);
                    Ui.Field<ToolStripMenuItem>(f, "menuExit").PerformClick();
                });
                main.Invoke(null, new object[] { new string[0] });
            });
        }

        [Fact]
        public void GenerateNameCompressionNoteAndDeleteTooltips()
        {
            SaveTask("Alpha");
            WithMain(main =>
            {
                WaitForButtons(main);
                m_ui.Expect<FormBackupTaskEdit>(f =>
                {
                    Ui.Find<ComboBox>(f, "cboInstanceName").Text = "srv";
                    Ui.Find<ComboBox>(f, "cboDatabaseName").Text = "Sales";
                    // The generated name is the database name, " on ", then the instance: "Sales
                    // on srv".
                    Click(f, "btnGenerateName");
                    Assert.Equal("Sales on srv", Ui.Find<TextBox>(f, "txtName").Text);

                    var compression = Ui.Find<ComboBox>(f, "cboCompressionType");
                    // The extraction note shows for SevenZip and hides for Zip.
                    compression.SelectedValue = CompressionType.SevenZip;
                    Assert.True(Ui.Find<Label>(f, "lblToExtract").Visible);
                    compression.SelectedValue = CompressionType.Zip;
                    Assert.False(Ui.Find<Label>(f, "lblToExtract").Visible);

                    var days = Ui.Find<NumericUpDown>(f, "ctlDeleteBackupsOlderThanXDays");
                    var toolTip = Ui.Field<ToolTip>(f, "toolTip");
                    // The tooltip for 3 spells the number out, 1 uses a separate one-day string,
                    // and 0 shows "(Never)" with an empty tooltip.
                    days.Value = 3;
                    Assert.Equal("Backups older than three days are deleted after each run.", toolTip.GetToolTip(days));
                    days.Value = 1;
                    Assert.Equal(StringsBtb.DeleteBackupsOlderThanOneDayMessage, toolTip.GetToolTip(days));
                    days.Value = 0;
                    Assert.Equal("(Never)", days.Text);
                    Assert.Equal("", toolTip.GetToolTip(days));
                    Click(f, "btnOK");
                });
                Click(main, "btnEdit");
            });
            // OK stored the generated name and the last compression choice, Zip.
            BackupTask task = BackupTask.GetBackupTask(BackupTaskList.GetList()[0].Id);
            Assert.Equal("Sales on srv", task.Name);
            Assert.Equal(CompressionType.Zip, task.CompressionType);
        }
    
        [Fact]
        public void SavedTaskFieldsLoadBackAndAMissingTaskIsAnError()
        {
            // Today at 21:15, so the StartTime round trip also checks the hours and minutes.
            DateTime start = DateTime.Today.AddHours(21).AddMinutes(15);
            BackupTask saved = SaveTask("Alpha", t =>
            {
                t.IntegratedSecurity = true;
                t.UserName = "user";
                t.Password = "secret";
                t.AppendTimestamp = false;
                t.DeleteBackupsOlderThanXDays = 7;
                t.CompressionType = CompressionType.SevenZip;
                t.IsScheduledTask = true;
                t.ScheduleFrequency = ScheduleFrequency.Every6Hours;
                t.StartTime = start;
                t.MaxNumberOfBackupsPerDay = 3;
            });
            BackupTask loaded = BackupTask.GetBackupTask(saved.Id);
            // A task just loaded from storage is neither new nor dirty.
            Assert.False(loaded.IsNew || loaded.IsDirty);
            // Every field set above must come back unchanged, along with the defaults from
            // SaveTask: the instance, AlphaDb and the temp folder.
            Assert.Equal(new object[] { "Alpha", "localhost,1", "AlphaDb", true, "user", "secret", Path.GetTempPath(), false, 7,
                    CompressionType.SevenZip, true, ScheduleFrequency.Every6Hours, start, 3 },
                new object[] { loaded.Name, loaded.InstanceName, loaded.DatabaseName, loaded.IntegratedSecurity, loaded.UserName, loaded.Password,
                    loaded.DestinationFolder, loaded.AppendTimestamp, loaded.DeleteBackupsOlderThanXDays, loaded.CompressionType,
                    loaded.IsScheduledTask, loaded.ScheduleFrequency, loaded.StartTime, loaded.MaxNumberOfBackupsPerDay });
            // The stored file is the Id plus ".xml" in the tasks folder.
            Assert.Equal(saved.FileName, Path.Combine(m_ui.TasksFolder, saved.Id + ".xml"));

            BackupTask.DeleteBackupTask(saved.Id);
            // Once the task is deleted, loading it by Id throws FileNotFoundException.
            Assert.Throws<FileNotFoundException>(() => BackupTask.GetBackupTask(saved.Id));
        }
    }
}
