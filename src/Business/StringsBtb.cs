/*
 * Holds the fixed English texts the user interface shows, as static read-only properties that keep
 * no state and return the same literal on each call.
 */
namespace RalnoVel.BakTracker.Business
{
    public static class StringsBtb
    {
        public static string BackupTask { get { return "Backup task"; } }
        public static string BackupTasks { get { return "Backup tasks"; } }
        /// <summary>
        /// FormAbout puts "About " in front of this name to build its title.
        /// </summary>
        public static string BakTracker { get { return "BakTracker"; } }
        public static string BakTrackerIsUpToDate { get { return "BakTracker is up to date."; } }
        public static string Never { get { return "Never"; } }
        public static string NoMaximum { get { return "No maximum"; } }
        public static string DeleteBackupsNever { get { return "Backups are never deleted."; } }
        public static string DeleteBackupsOlderThanOneDayMessage { get { return "Backups older than one day are deleted after each run."; } }
        /// <summary>
        /// A composite format string: string.Format puts the day count in place of {0}. The one-day
        /// text above is separate so that it reads in the singular.
        /// </summary>
        public static string DeleteBackupsOlderThanXDaysMessage { get { return "Backups older than {0} days are deleted after each run."; } }
        public static string TaskSchedulerUpdatedSuccessfully { get { return "Task Scheduler updated successfully."; } }
        public static string TaskSchedulerUpdateFailed { get { return "Task Scheduler update failed."; } }
        public static string ScheduledTaskDeletedSuccessfully { get { return "Scheduled task deleted successfully."; } }
    }
}
