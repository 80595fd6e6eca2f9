using System;
using System.IO;
using System.Windows.Forms;
using RalnoVel.BakTracker.Business;
using Softbiz.Windows;

namespace RalnoVel.BakTracker.WindowsUI
{
    internal static class Program
    {
        /// <summary>
        /// With a backup task Id argument (the command of a Task Scheduler entry), runs that backup
        /// without a window and exits non-zero on failure; else opens the main window.
        /// </summary>
        [STAThread]
        private static int Main(string[] args)
        {
            Guid taskId;
            if (args.Length > 0 && Guid.TryParse(args[0], out taskId))
                return RunBackupTask(taskId);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "RalnoVel", "BakTracker");
            Grid.Manager = new GridManager(Path.Combine(folder, "GridSettings.txt"));
            Application.Run(new FormMain());
            return 0;
        }

        internal static int RunBackupTask(Guid taskId)
        {
            var creator = new BackupCreator(taskId);
            try
            {
                creator.Run();
                Console.Write(creator.Output);
                return 0;
            }
            catch (Exception ex)
            {
                Console.Write(creator.Output);
                Console.Error.WriteLine(ex.Message);
                return 1;
            }
        }
    }
}
