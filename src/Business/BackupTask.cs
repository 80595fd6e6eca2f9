using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Csla;

namespace RalnoVel.BakTracker.Business
{
    /// <summary>
    /// A backup task, stored as one XML file per task in a folder under the application data folder.
    /// </summary>
    [Serializable]
    public class BackupTask : BusinessBase<BackupTask>
    {
        public static readonly PropertyInfo<Guid> IdProperty = RegisterProperty<Guid>(nameof(Id));
        public static readonly PropertyInfo<string> NameProperty = RegisterProperty(nameof(Name), string.Empty);
        public static readonly PropertyInfo<string> InstanceNameProperty = RegisterProperty(nameof(InstanceName), string.Empty);
        public static readonly PropertyInfo<string> DatabaseNameProperty = RegisterProperty(nameof(DatabaseName), string.Empty);
        public static readonly PropertyInfo<bool> IntegratedSecurityProperty = RegisterProperty<bool>(nameof(IntegratedSecurity));
        public static readonly PropertyInfo<string> UserNameProperty = RegisterProperty(nameof(UserName), string.Empty);
        public static readonly PropertyInfo<string> PasswordProperty = RegisterProperty(nameof(Password), string.Empty);
        public static readonly PropertyInfo<string> DestinationFolderProperty = RegisterProperty(nameof(DestinationFolder), string.Empty);
        public static readonly PropertyInfo<bool> AppendTimestampProperty = RegisterProperty(nameof(AppendTimestamp), true);
        public static readonly PropertyInfo<int> DeleteBackupsOlderThanXDaysProperty = RegisterProperty<int>(nameof(DeleteBackupsOlderThanXDays));
        public static readonly PropertyInfo<CompressionType> CompressionTypeProperty = RegisterProperty(nameof(CompressionType), CompressionType.Bak);
        public static readonly PropertyInfo<bool> IsScheduledTaskProperty = RegisterProperty<bool>(nameof(IsScheduledTask));
        public static readonly PropertyInfo<ScheduleFrequency> ScheduleFrequencyProperty = RegisterProperty(nameof(ScheduleFrequency), ScheduleFrequency.Never);
        public static readonly PropertyInfo<DateTime> StartTimeProperty = RegisterProperty<DateTime>(nameof(StartTime));
        public static readonly PropertyInfo<int> MaxNumberOfBackupsPerDayProperty = RegisterProperty<int>(nameof(MaxNumberOfBackupsPerDay));

        private static readonly IPropertyInfo[] s_storedProperties =
        {
            IdProperty, NameProperty, InstanceNameProperty, DatabaseNameProperty, IntegratedSecurityProperty, UserNameProperty,
            PasswordProperty, DestinationFolderProperty, AppendTimestampProperty, DeleteBackupsOlderThanXDaysProperty,
            CompressionTypeProperty, IsScheduledTaskProperty, ScheduleFrequencyProperty, StartTimeProperty, MaxNumberOfBackupsPerDayProperty
        };

        private BackupTask() { }

        public Guid Id
        {
            get { return GetProperty(IdProperty); }
        }

        public string Name
        {
            get { return GetProperty(NameProperty); }
            set { SetProperty(NameProperty, value); }
        }

        public string InstanceName
        {
            get { return GetProperty(InstanceNameProperty); }
            set { SetProperty(InstanceNameProperty, value); }
        }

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

        public string DestinationFolder
        {
            get { return GetProperty(DestinationFolderProperty); }
            set { SetProperty(DestinationFolderProperty, value); }
        }

        public bool AppendTimestamp
        {
            get { return GetProperty(AppendTimestampProperty); }
            set { SetProperty(AppendTimestampProperty, value); }
        }

        /// <summary>0: backups are never deleted.</summary>
        public int DeleteBackupsOlderThanXDays
        {
            get { return GetProperty(DeleteBackupsOlderThanXDaysProperty); }
            set { SetProperty(DeleteBackupsOlderThanXDaysProperty, value); }
        }

        public CompressionType CompressionType
        {
            get { return GetProperty(CompressionTypeProperty); }
            set { SetProperty(CompressionTypeProperty, value); }
        }

        public bool IsScheduledTask
        {
            get { return GetProperty(IsScheduledTaskProperty); }
            set { SetProperty(IsScheduledTaskProperty, value); }
        }

        public ScheduleFrequency ScheduleFrequency
        {
            get { return GetProperty(ScheduleFrequencyProperty); }
            set { SetProperty(ScheduleFrequencyProperty, value); }
        }

        /// <summary>Its time of day is when the scheduled task first runs each day.</summary>
        public DateTime StartTime
        {
            get { return GetProperty(StartTimeProperty); }
            set { SetProperty(StartTimeProperty, value); }
        }

        /// <summary>0: no maximum.</summary>
        public int MaxNumberOfBackupsPerDay
        {
            get { return GetProperty(MaxNumberOfBackupsPerDayProperty); }
            set { SetProperty(MaxNumberOfBackupsPerDayProperty, value); }
        }

        public bool IsScheduleFrequencyMoreThanOncePerDay
        {
            get { return ScheduleFrequency != ScheduleFrequency.Never; }
        }

        /// <summary>Stable for the task, so a rename leaves no entry behind.</summary>
        public string ScheduledTaskName
        {
            get { return "BakTracker_" + Id; }
        }

        /// <summary>The task's own XML file.</summary>
        [Browsable(false)]
        public string FileName
        {
            get { return GetFileName(Id); }
        }

        [Browsable(false)]
        public string ConnectionString
        {
            get { return GetConnectionString(InstanceName, DatabaseName, IntegratedSecurity, UserName, Password); }
        }

        /// <summary>The same server and login, database master.</summary>
        [Browsable(false)]
        public string ConnectionStringMaster
        {
            get { return GetConnectionString(InstanceName, "master", IntegratedSecurity, UserName, Password); }
        }

        internal static string GetConnectionString(string instanceName, string databaseName, bool integratedSecurity, string userName, string password)
        {
            var builder = new SqlConnectionStringBuilder { DataSource = instanceName, InitialCatalog = databaseName, IntegratedSecurity = integratedSecurity };
            if (!integratedSecurity)
            {
                builder.UserID = userName;
                builder.Password = password;
            }
            return builder.ConnectionString;
        }

        public void GenerateName()
        {
            Name = string.Format("{0} on {1}", DatabaseName, InstanceName);
        }

        #region Task Scheduler

        /// <summary>Creates or replaces the Task Scheduler entry that runs this task daily from StartTime.</summary>
        public void CreateOrUpdateScheduledTask()
        {
            string programme = typeof(BackupTask).Assembly.Location;
            string arguments = string.Format(CultureInfo.InvariantCulture, "/Create /F /TN \"{0}\" /TR \"\\\"{1}\\\" {2}\" /SC DAILY /ST {3:HH:mm}",
                ScheduledTaskName, programme, Id, StartTime);
            if (IsScheduleFrequencyMoreThanOncePerDay)
            {
                var interval = TimeSpan.FromHours((int)ScheduleFrequency);
                var duration = TimeSpan.FromDays(1) - StartTime.TimeOfDay;
                if (MaxNumberOfBackupsPerDay != 0)
                {
                    // The last of the runs falls one minute before the repetition ends.
                    var maxDuration = TimeSpan.FromTicks(interval.Ticks * (MaxNumberOfBackupsPerDay - 1)) + TimeSpan.FromMinutes(1);
                    if (maxDuration < duration) duration = maxDuration;
                }
                arguments += string.Format(CultureInfo.InvariantCulture, " /RI {0} /DU {1:00}:{2:00}",
                    (int)interval.TotalMinutes, (int)duration.TotalHours, duration.Minutes);
            }
            RunSchtasks(arguments, true);
        }

        /// <summary>Removes the Task Scheduler entry; true when there was one.</summary>
        public bool DeleteScheduledTask()
        {
            if (RunSchtasks(string.Format("/Query /TN \"{0}\"", ScheduledTaskName), false) != 0)
                return false;
            RunSchtasks(string.Format("/Delete /TN \"{0}\" /F", ScheduledTaskName), true);
            return true;
        }

        private static int RunSchtasks(string arguments, bool throwOnError)
        {
            string output;
            int exitCode = BackupOperation.RunProcess("schtasks", arguments, out output);
            if (exitCode != 0 && throwOnError)
                throw new InvalidOperationException(output);
            return exitCode;
        }

        #endregion

        #region Data Access

        internal static string DataFolder
        {
            get
            {
                string folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                return Path.Combine(folder, "RalnoVel", "BakTracker", "BackupTasks");
            }
        }

        internal static string GetFileName(Guid id)
        {
            return Path.Combine(DataFolder, id + ".xml");
        }

        public static BackupTask NewBackupTask()
        {
            var task = new BackupTask();
            task.LoadProperty(IdProperty, Guid.NewGuid());
            task.LoadProperty(StartTimeProperty, DateTime.Today);
            return task;
        }

        public static BackupTask GetBackupTask(Guid id)
        {
            string fileName = GetFileName(id);
            if (!File.Exists(fileName))
                throw new FileNotFoundException("The backup task was not found.", fileName);

            var task = new BackupTask();
            XElement root = XElement.Load(fileName);
            foreach (IPropertyInfo property in s_storedProperties)
            {
                XElement element = root.Element(property.Name);
                if (element != null)
                    task.LoadProperty(property, TypeDescriptor.GetConverter(property.Type).ConvertFromInvariantString(element.Value));
            }
            task.MarkOld();
            return task;
        }

        /// <summary>Deletes the task's Task Scheduler entry, when there is one, then its files.</summary>
        public static void DeleteBackupTask(Guid id)
        {
            GetBackupTask(id).DeleteScheduledTask();
            File.Delete(GetFileName(id));
            File.Delete(BackupLog.GetFileName(id));
        }

        protected override void DataPortal_Insert()
        {
            DataPortal_Update();
        }

        protected override void DataPortal_Update()
        {
            Directory.CreateDirectory(DataFolder);
            new XElement("BackupTask", s_storedProperties.Select(p => new XElement(p.Name,
                TypeDescriptor.GetConverter(p.Type).ConvertToInvariantString(ReadProperty(p)))))
                .Save(FileName);
        }

        #endregion
    }
}
