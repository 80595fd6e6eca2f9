using System;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace RalnoVel.BakTracker.Business
{
    /// <summary>
    /// Restores a database from a .bak file, or from the .bak in a .zip or .7z, which is extracted to a
    /// temporary folder first and removed after.
    /// </summary>
    public class BackupRestorer : BackupOperation
    {
        private readonly RestoreTask m_task;

        public BackupRestorer(RestoreTask task)
        {
            m_task = task;
        }

        public override void Run()
        {
            string tempFolder = null;
            try
            {
                string fileName = m_task.BackupFileName;
                string extension = Path.GetExtension(fileName).ToLowerInvariant();
                if (extension == ".zip" || extension == ".7z")
                {
                    tempFolder = Path.Combine(Path.GetTempPath(), "BakTracker" + Guid.NewGuid());
                    Directory.CreateDirectory(tempFolder);
                    WriteLine(string.Format("Extracting {0}...", fileName));
                    if (extension == ".zip")
                        ZipFile.ExtractToDirectory(fileName, tempFolder);
                    else
                        Run7Zip(string.Format("e -o\"{0}\" \"{1}\"", tempFolder, fileName));

                    fileName = Directory.GetFiles(tempFolder, "*.bak").FirstOrDefault();
                    if (fileName == null)
                        throw new InvalidDataException("The archive holds no .bak file.");
                }

                WriteLine(string.Format("Restoring database {0} from {1}...", m_task.DatabaseName, fileName));
                ExecuteDatabaseFileStatement(m_task.ConnectionString,
                    "RESTORE DATABASE @database FROM DISK = @file" + (m_task.DropDatabase ? " WITH REPLACE" : string.Empty),
                    m_task.DatabaseName, fileName);
                WriteLine("Restore completed.");
            }
            catch (Exception ex)
            {
                WriteLine("Error: " + ex.Message);
                throw;
            }
            finally
            {
                if (tempFolder != null) Directory.Delete(tempFolder, true);
            }
        }
    }

    public class BackupRestorerWorker : BackupOperationWorker
    {
        public BackupRestorerWorker(RestoreTask task) : base(new BackupRestorer(task)) { }

        public BackupRestorer BackupRestorer
        {
            get { return (BackupRestorer)Operation; }
        }
    }
}
