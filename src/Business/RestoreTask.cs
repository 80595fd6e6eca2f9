using System;
using System.ComponentModel;
using Csla;

namespace RalnoVel.BakTracker.Business
{
    /// <summary>What to restore and where; not stored.</summary>
    [Serializable]
    public class RestoreTask : BusinessBase<RestoreTask>
    {
        public static readonly PropertyInfo<string> InstanceNameProperty = RegisterProperty(nameof(InstanceName), string.Empty);
        public static readonly PropertyInfo<string> DatabaseNameProperty = RegisterProperty(nameof(DatabaseName), string.Empty);
        public static readonly PropertyInfo<bool> IntegratedSecurityProperty = RegisterProperty<bool>(nameof(IntegratedSecurity));
        public static readonly PropertyInfo<string> UserNameProperty = RegisterProperty(nameof(UserName), string.Empty);
        public static readonly PropertyInfo<string> PasswordProperty = RegisterProperty(nameof(Password), string.Empty);
        public static readonly PropertyInfo<string> BackupFileNameProperty = RegisterProperty(nameof(BackupFileName), string.Empty);

        private RestoreTask() { }

        public static RestoreTask NewRestoreTask()
        {
            return new RestoreTask();
        }

        public string InstanceName
        {
            get { return GetProperty(InstanceNameProperty); }
            set { SetProperty(InstanceNameProperty, value); }
        }

        /// <summary>The database to restore, which may not exist yet.</summary>
        public string DatabaseName
        {
            get { return GetProperty(DatabaseNameProperty); }
            set { SetProperty(DatabaseNameProperty, value); }
        }

        public bool IntegratedSecurity
        {
            get { return GetProperty(IntegratedSecurityProperty); }
            set { SetProperty(IntegratedSecurityProperty, value); }
        }

        public string UserName
        {
            get { return GetProperty(UserNameProperty); }
            set { SetProperty(UserNameProperty, value); }
        }

        public string Password
        {
            get { return GetProperty(PasswordProperty); }
            set { SetProperty(PasswordProperty, value); }
        }

        public string BackupFileName
        {
            get { return GetProperty(BackupFileNameProperty); }
            set { SetProperty(BackupFileNameProperty, value); }
        }

        /// <summary>Replace the database when it exists.</summary>
        [Browsable(false)]
        public bool DropDatabase { get; set; }

        /// <summary>Names master: the database to restore may not exist yet.</summary>
        [Browsable(false)]
        public string ConnectionString
        {
            get { return BackupTask.GetConnectionString(InstanceName, "master", IntegratedSecurity, UserName, Password); }
        }

        public void CopyFrom(BackupTask backupTask)
        {
            InstanceName = backupTask.InstanceName;
            DatabaseName = backupTask.DatabaseName;
            IntegratedSecurity = backupTask.IntegratedSecurity;
            UserName = backupTask.UserName;
            Password = backupTask.Password;
        }
    }
}
