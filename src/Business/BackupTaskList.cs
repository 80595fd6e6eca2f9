using System;
using System.IO;
using System.Linq;
using Csla;
using Softbiz.Business;

namespace RalnoVel.BakTracker.Business
{
    /// <summary>Every stored backup task, by name.</summary>
    [Serializable]
    public class BackupTaskList : ReadOnlyListBase<BackupTaskList, BackupTaskInfo>
    {
        private BackupTaskList() { }

        public static BackupTaskList GetList()
        {
            var list = new BackupTaskList();
            list.IsReadOnly = false;
            string folder = BackupTask.DataFolder;
            var infos = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.xml").Select(Load).Where(i => i != null) : Enumerable.Empty<BackupTaskInfo>();
            foreach (BackupTaskInfo info in infos.OrderBy(i => i.Name, StringComparer.CurrentCultureIgnoreCase))
                list.Add(info);
            list.IsReadOnly = true;
            return list;
        }

        private static BackupTaskInfo Load(string fileName)
        {
            try
            {
                return new BackupTaskInfo(BackupTask.GetBackupTask(new Guid(Path.GetFileNameWithoutExtension(fileName))));
            }
            catch (Exception ex)
            {
                // A file that is not a readable task is left out of the list.
                ex.Dump();
                return null;
            }
        }
    }
}
