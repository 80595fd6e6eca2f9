using System;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace RalnoVel.BakTracker.Business
{
    /// <summary>
    /// Runs a backup task: BACKUP DATABASE to a .bak in the destination folder, compresses it when
    /// asked, deletes this task's older backups and logs the run, failed or not.
    /// </summary>
    public class BackupCreator : BackupOperation
    {
        private readonly Guid m_taskId;

        public BackupCreator(Guid taskId)
        {
            m_taskId = taskId;
        }

        public BackupTask BackupTask { get; private set; }
        public string DestinationBakFileName { get; private set; }

        /// <summary>The .zip or .7z file.</summary>
        public string DestinationZipFileName { get; private set; }

        public override void Run()
        {
            BackupTask = BackupTask.GetBackupTask(m_taskId);
            var item = new BackupLogItem { Date = DateTime.Now };
            try
            {
                CreateBackup();
                item.FileName = Compress();
                DeleteOlderBackups(item.FileName);
                item.Succeeded = true;
                WriteLine("Backup task completed.");
            }
            catch (Exception ex)
            {
                item.Message = ex.Message;
                WriteLine("Error: " + ex.Message);
                throw;
            }
            finally
            {
                BackupLog.Append(m_taskId, item);
            }
        }

        private void CreateBackup()
        {
            string timestamp = BackupTask.AppendTimestamp ? DateTime.Now.ToString("_yyyyMMdd_HHmmss") : string.Empty;
            DestinationBakFileName = Path.Combine(BackupTask.DestinationFolder, BackupTask.DatabaseName + timestamp + ".bak");

            WriteLine(string.Format("Backing up database {0} to {1}...", BackupTask.DatabaseName, DestinationBakFileName));
            ExecuteDatabaseFileStatement(BackupTask.ConnectionString, "BACKUP DATABASE @database TO DISK = @file WITH INIT",
                BackupTask.DatabaseName, DestinationBakFileName);
        }

        /// <summary>Returns the file that the run leaves: the .bak, or the .zip or .7z that replaces it.</summary>
        private string Compress()
        {
            if (BackupTask.CompressionType == CompressionType.Bak)
                return DestinationBakFileName;

            DestinationZipFileName = Path.ChangeExtension(DestinationBakFileName, BackupTask.CompressionType == CompressionType.Zip ? ".zip" : ".7z");
            WriteLine(string.Format("Compressing to {0}...", DestinationZipFileName));
            File.Delete(DestinationZipFileName);
            if (BackupTask.CompressionType == CompressionType.Zip)
            {
                using (ZipArchive archive = ZipFile.Open(DestinationZipFileName, ZipArchiveMode.Create))
                    archive.CreateEntryFromFile(DestinationBakFileName, Path.GetFileName(DestinationBakFileName));
            }
            else
                Run7Zip(string.Format("a -t7z \"{0}\" \"{1}\"", DestinationZipFileName, DestinationBakFileName));

            File.Delete(DestinationBakFileName);
            return DestinationZipFileName;
        }

        /// <summary>Deletes the files of this task's earlier runs that are older than DeleteBackupsOlderThanXDays.</summary>
        private void DeleteOlderBackups(string currentFileName)
        {
            int days = BackupTask.DeleteBackupsOlderThanXDays;
            if (days == 0) return;

            DateTime cutoff = DateTime.Now.AddDays(-days);
            var fileNames = BackupLog.Load(m_taskId).Where(i => i.Succeeded).Select(i => i.FileName).Distinct()
                .Where(f => f != currentFileName && File.Exists(f) && File.GetLastWriteTime(f) < cutoff);
            foreach (string fileName in fileNames)
            {
                File.Delete(fileName);
                WriteLine("Deleted " + fileName);
            }
        }
    }

    public class BackupCreatorWorker : BackupOperationWorker
    {
        public BackupCreatorWorker(Guid taskId) : base(new BackupCreator(taskId)) { }

        public BackupCreator BackupCreator
        {
            get { return (BackupCreator)Operation; }
        }
    }
}
