/*
 * Checks the task editor's connection buttons against m_sql from the base class. Each test creates
 * databases, saves a task whose connection fields m_sql.Connect fills in, and opens the editor
 * modally through WithEditDialog. There the test body clicks buttons and answers the message boxes
 * they raise, using expectations registered before each click.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using RalnoVel.BakTracker.Business;
using RalnoVel.BakTracker.WindowsUI;
using Softbiz.Windows;
using Xunit;

namespace BakTracker.Tests
{
    public class DatabaseConnectionTests : SqlTestBase
    {

        private void WithEditDialog(BackupTask task, Action<FormBackupTaskEdit> body)
        {
            // The handler is registered before ShowDialog, which blocks until the form closes. The
            // handler closes the form after body, so ShowDialog returns and the test can finish.
            m_ui.Run(() =>
            {
                using (var form = new FormBackupTaskEdit(task))
                {
                    m_ui.Expect<FormBackupTaskEdit>(f => { body(f); f.Close(); });
                    form.ShowDialog();
                }
            });
        }

        [Fact]
        public void TestConnectionSaysWhetherTheLoginWorks()
        {
            m_sql.CreateDatabase("Sales", "data");
            // SaveTask from MainWindowTests supplies the defaults, and then the setUp lambda
            // points the task at m_sql's server and the Sales database.
            BackupTask task = MainWindowTests.SaveTask("Sales", t => m_sql.Connect(t, "Sales"));
            WithEditDialog(task, f =>
            {
                m_ui.ExpectMessage(DialogResult.OK, text => Assert.Contains("succeeded", text));
                Ui.Find<Button>(f, "btnTestConnection").PerformClick();
            });
        }

        [Fact]
        public void TestConnectionShowsTheError()
        {
            m_sql.CreateDatabase("Sales", "data");
            BackupTask task = MainWindowTests.SaveTask("Sales", t => m_sql.Connect(t, "Sales"));
            WithEditDialog(task, f =>
            {
                var password = Ui.Find<TextBox>(f, "txtPassword");
                // Each check changes one field and expects its own error text: first a wrong
                // password, then an unknown database, then an instance that cannot be reached.
                password.Text = "wrong";
                m_ui.ExpectMessage(DialogResult.OK, text => Assert.Contains("Login failed", text));
                Ui.Find<Button>(f, "btnTestConnection").PerformClick();

                // The correct password is restored, so the next failure comes only from the
                // database name.
                password.Text = SqlStandIn.Password;
                Ui.Find<ComboBox>(f, "cboDatabaseName").Text = "Unknown";
                m_ui.ExpectMessage(DialogResult.OK, text => Assert.Contains("Cannot open database \"Unknown\"", text));
                Ui.Find<Button>(f, "btnTestConnection").PerformClick();

                // localhost,1 is the default instance set by MainWindowTests.SaveTask; here it is
                // expected to make the connection fail.
                Ui.Find<ComboBox>(f, "cboInstanceName").Text = "localhost,1";
                m_ui.ExpectMessage(DialogResult.OK, text => Assert.Contains("connection failed", text));
                Ui.Find<Button>(f, "btnTestConnection").PerformClick();
            });
        }

        [Fact]
        public void LoadDatabaseNamesFillsTheCombo()
        {
            m_sql.CreateDatabase("Sales", "data");
            m_sql.CreateDatabase("Accounts", "data");
            // The connection is set up with an empty database name before the list is loaded.
            BackupTask task = MainWindowTests.SaveTask("Sales", t => m_sql.Connect(t, ""));
            WithEditDialog(task, f =>
            {
                Ui.Find<Button>(f, "btnLoadDatabaseNames").PerformClick();
                var names = Ui.Find<ComboBox>(f, "cboDatabaseName").Items.Cast<object>().Select(o => o.ToString());
                // The names are expected in sorted order, so Accounts comes before Sales although
                // it was created second.
                Assert.Equal(new[] { "Accounts", "Sales" }, names);
            });
        }
    }
}
