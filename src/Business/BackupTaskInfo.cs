using System;
using System.Linq;
using Csla;
using Softbiz.Business;

namespace RalnoVel.BakTracker.Business
{
    /// <summary>A backup task as the main window lists it, with its last run.</summary>
    [Serializable]
    public class BackupTaskInfo : ReadOnlyBase<BackupTaskInfo>
    {
        public static readonly PropertyInfo<Guid> IdProperty = RegisterProperty<Guid>(nameof(Id));
        public static readonly PropertyInfo<string> NameProperty = RegisterProperty<string>(nameof(Name));
        public static readonly PropertyInfo<string> InstanceNameProperty = RegisterProperty<string>(nameof(InstanceName));
        public static readonly PropertyInfo<string> DatabaseNameProperty = RegisterProperty<string>(nameof(DatabaseName));
        public static readonly PropertyInfo<string> DestinationFolderProperty = RegisterProperty<string>(nameof(DestinationFolder));
        public static readonly PropertyInfo<DateTime?> LastRunDateProperty = RegisterProperty<DateTime?>(nameof(LastRunDate));
        public static readonly PropertyInfo<string> LastRunResultProperty = RegisterProperty<string>(nameof(LastRunResult));

        internal BackupTaskInfo(BackupTask task)
        {
            LoadProperty(IdProperty, task.Id);
            LoadProperty(NameProperty, task.Name);
            LoadProperty(InstanceNameProperty, task.InstanceName);
            LoadProperty(DatabaseNameProperty, task.DatabaseName);
            LoadProperty(DestinationFolderProperty, task.DestinationFolder);
            SetLastBackupLogItem();
        }

        public Guid Id { get { return GetProperty(IdProperty); } }
        public string Name { get { return GetProperty(NameProperty); } }
        public string InstanceName { get { return GetProperty(InstanceNameProperty); } }
        public string DatabaseName { get { return GetProperty(DatabaseNameProperty); } }
        public string DestinationFolder { get { return GetProperty(DestinationFolderProperty); } }
        public DateTime? LastRunDate { get { return GetProperty(LastRunDateProperty); } }
        public string LastRunResult { get { return GetProperty(LastRunResultProperty); } }

        /// <summary>Reloads the last run from the task's log; a failure is dumped.</summary>
        public void TrySetLastBackupLogItem()
        {
            try
            {
                SetLastBackupLogItem();
                OnPropertyChanged(string.Empty);
            }
            catch (Exception ex)
            {
                ex.Dump();
            }
        }

        private void SetLastBackupLogItem()
        {
            BackupLogItem item = BackupLog.Load(Id).LastOrDefault();
            LoadProperty(LastRunDateProperty, item == null ? (DateTime?)null : item.Date);
            LoadProperty(LastRunResultProperty, item == null ? null : item.Result);
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
