/*
 * Checks FormMain's update check against UpdateServer, and the path from a saved connection string
 * to a new task's edit form. WithMain runs each body on the UI thread with the main form shown,
 * after the start-up update request has reached the server, and closes the form afterwards. The
 * connection-string test writes a serialized ConnectionString into the per-test data folder before
 * the form starts. It then drives the picker and edit dialogs through queued expectations.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using RalnoVel.BakTracker.WindowsUI;
using Softbiz.Windows;
using Xunit;

namespace BakTracker.Tests
{
    public class UpdateAndConnectionStringTests : IDisposable
    {
        private readonly Ui m_ui = new Ui();

        public void Dispose()
        {
            m_ui.Dispose();
        }

        private void WithMain(Action<FormMain> body)
        {
            m_ui.Run(() =>
            {
                using (var main = new FormMain())
                {
                    // Counting requests before Show lets the wait see the start-up check arrive,
                    // so the body never races it.
                    int requests = UpdateServer.Requests;
                    main.Show();
                    Ui.WaitFor(() => UpdateServer.Requests > requests);
                    body(main);
                    main.Close();
                }
            });
        }

        private static void CheckManually(FormMain main)
        {
            // The menu item is not in Controls, so it is read through its field.
            Ui.Field<ToolStripMenuItem>(main, "menuCeckForUpdates").PerformClick();
        }

        [Fact]
        public void ANewerVersionIsShownAtStartAndDownloaded()
        {
            // The host in DownloadUri is reached through http_proxy, so UpdateServer answers the
            // request and returns the Download text for any ".zip".
            UpdateServer.UpdateInfo = "Version=9.1.0.0\r\nDownloadUri=http://updates.example/BakTracker/BakTracker-9.1.zip\r\n";
            WithMain(main =>
            {
                // A newer version opens FormNewVersionDownload at start-up without any click.
                Ui.WaitFor(() => Application.OpenForms.OfType<FormNewVersionDownload>().Any());
                var form = Application.OpenForms.OfType<FormNewVersionDownload>().Single();
                Assert.Contains("9.1.0.0", Ui.Find<Label>(form, "lblMessage").Text);
                Ui.Find<Button>(form, "btnDownload").PerformClick();
                // The opener's log appears once the programme has asked for a folder to be opened.
                Ui.WaitFor(() => File.Exists(m_ui.OpenLog));
                form.Close();
            });
            // The file is saved in the temporary folder under the name taken from DownloadUri, and
            // that folder, without its trailing slash, is what gets opened.
            Assert.Equal(UpdateServer.Download, File.ReadAllText(Path.Combine(Path.GetTempPath(), "BakTracker-9.1.zip")));
            Assert.Equal(new[] { Path.GetTempPath().TrimEnd('/') }, File.ReadAllLines(m_ui.OpenLog));
        }

        [Fact]
        public void SameVersionOrAnUnreachableAddressSaySoOnlyOnAManualCheck()
        {
            UpdateServer.UpdateInfo = "Version=1.0.0.0";
            WithMain(main =>
            {
                // Lets any start-up dialog appear, so Single proves that a check finding no newer
                // version stays silent.
                Application.DoEvents();
                Assert.Single(Application.OpenForms);
                m_ui.ExpectMessage(DialogResult.OK, text => Assert.Contains("up to date", text));
                CheckManually(main);
                m_ui.WaitForDialogs();
            });
            // A null UpdateInfo makes the server answer 404; the start-up check is silent again,
            // and only the manual check reports the status code.
            UpdateServer.UpdateInfo = null;
            WithMain(main =>
            {
                Application.DoEvents();
                Assert.Single(Application.OpenForms);
                m_ui.ExpectMessage(DialogResult.OK, text => Assert.Contains("404", text));
                CheckManually(main);
                m_ui.WaitForDialogs();
            });
        }

        [Fact]
        public void SavedConnectionStringFillsTheTaskAndCancelChangesNothing()
        {
            // Sits under XDG_CONFIG_HOME, which is the per-test data folder, so the saved file is
            // seen only by this test.
            string folder = Path.Combine(m_ui.DataFolder, "Softbiz", "Cooperative", "ConnectionStrings");
            Directory.CreateDirectory(folder);
            var saved = new ConnectionString { Name = "Shop", InstanceName = "srv,1433", DatabaseName = "ShopDb", UserName = "shop", Password = "pw" };
            using (var stream = File.Create(Path.Combine(folder, "Shop.xml")))
                new XmlSerializer(typeof(ConnectionString)).Serialize(stream, saved);

            WithMain(main =>
            {
                // Clicking New opens the picker first and then the edit form; both expectations
                // are queued before the click at the end.
                m_ui.Expect<FormConnectionStringSelect>(f => Ui.Find<Button>(f, "btnOK").PerformClick());
                m_ui.Expect<FormBackupTaskEdit>(f =>
                {
                    Assert.Equal("Shop", Ui.Find<TextBox>(f, "txtName").Text);
                    Assert.Equal("srv,1433", Ui.Find<ComboBox>(f, "cboInstanceName").Text);
                    Assert.Equal("ShopDb", Ui.Find<ComboBox>(f, "cboDatabaseName").Text);
                    Assert.Equal("shop", Ui.Find<TextBox>(f, "txtUserName").Text);
                    Ui.Find<TextBox>(f, "txtName").Text = "Changed";
                    // Queued from inside a handler, which works because this handler's own
                    // expectation was dequeued before it ran.
                    m_ui.Expect<FormConnectionStringSelect>(picker => Ui.Find<Button>(picker, "btnCancel").PerformClick());
                    // Enables the link, then invokes the protected OnLinkClicked by reflection to
                    // raise LinkClicked as a click would.
                    Ui.Find<LinkLabel>(f, "lnkSelectDatabaseConnectionString").Links[0].Enabled = true;
                    typeof(LinkLabel).GetMethod("OnLinkClicked", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .Invoke(Ui.Find<LinkLabel>(f, "lnkSelectDatabaseConnectionString"), new object[] { new LinkLabelLinkClickedEventArgs(null) });
                    // Cancelling the picker leaves the edited name as it was.
                    Assert.Equal("Changed", Ui.Find<TextBox>(f, "txtName").Text);
                    Ui.Find<Button>(f, "btnCancel").PerformClick();
                });
                Ui.Find<Button>(main, "btnNew").PerformClick();
            });
        }
    }
}
