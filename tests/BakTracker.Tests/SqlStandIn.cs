using System;
using System.IO;
using RalnoVel.BakTracker.Business;
using SqlServerStandIn;

namespace BakTracker.Tests
{
    /// <summary>The SQL Server stand-in on a free loopback port with a temporary data folder.</summary>
    public class SqlStandIn : IDisposable
    {
        public const string User = "sa";
        public const string Password = "Test-pw1";
        private readonly TdsServer m_server;

        public SqlStandIn()
        {
            DataFolder = Path.Combine(Path.GetTempPath(), "bt-sql-" + Guid.NewGuid().ToString("N"));
            m_server = new TdsServer(0, User, Password, DataFolder);
            m_server.Start();
        }

        public string DataFolder { get; private set; }

        public string InstanceName { get { return "localhost," + m_server.Port; } }

        public string DatabaseFile(string name)
        {
            return m_server.DatabaseFileName(name);
        }

        public void CreateDatabase(string name, string content)
        {
            File.WriteAllText(DatabaseFile(name), content);
        }

        /// <summary>Points the task at this server with the right login.</summary>
        public void Connect(BackupTask task, string database)
        {
            task.InstanceName = InstanceName;
            task.DatabaseName = database;
            task.IntegratedSecurity = false;
            task.UserName = User;
            task.Password = Password;
        }

        public void Dispose()
        {
            m_server.Stop();
            try { Directory.Delete(DataFolder, true); } catch (IOException) { }
        }
    }

    /// <summary>A test class's UI environment and SQL Server stand-in, both disposed after each test.</summary>
    public abstract class SqlTestBase : IDisposable
    {
        protected readonly Ui m_ui = new Ui();
        protected readonly SqlStandIn m_sql = new SqlStandIn();

        /// <summary>Saves a task that backs up the stand-in's database Sales to the destination folder.</summary>
        protected BackupTask SaveSalesTask(string destinationFolder, Action<BackupTask> setUp = null)
        {
            return MainWindowTests.SaveTask("Sales", t =>
            {
                m_sql.Connect(t, "Sales");
                t.DestinationFolder = destinationFolder;
                if (setUp != null) setUp(t);
            });
        }

        public virtual void Dispose()
        {
            m_sql.Dispose();
            m_ui.Dispose();
        }
    }
}
