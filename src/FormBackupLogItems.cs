/*
 * Shows one backup task's run log in a grid. The constructor loads the task's entries by its Id,
 * sorts them newest first and binds them to three fixed columns. It then hands the grid to SetGrid
 * so that saved column settings can be applied.
 */
using System.Linq;
using System.Windows.Forms;
using RalnoVel.BakTracker.Business;
using Softbiz.Windows;
using Softbiz.Windows.Base;

namespace RalnoVel.BakTracker.WindowsUI
{
    /// <summary>A backup task's runs, newest first.</summary>
    public class FormBackupLogItems : FormBase
    {
        public FormBackupLogItems(BackupTask backupTask)
        {
            // SetGrid receives this form's Name, so the name is set before that call.
            Name = "FormBackupLogItems";
            Text = "Backup Log: " + backupTask.Name;
            // AutoGenerateColumns is off, so only the three columns below appear; each reads its
            // log-item property through DataPropertyName.
            var grid = new Grid { Name = "grid", Dock = DockStyle.Fill, AutoGenerateColumns = false };
            grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "colDate", DataPropertyName = "Date", HeaderText = "Date", Width = 140 });
            grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "colResult", DataPropertyName = "Result", HeaderText = "Result", Width = 200 });
            grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "colFileName", DataPropertyName = "FileName", HeaderText = "File", AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            // ToList materialises the sorted entries for binding. OrderByDescending is stable, so
            // entries with equal dates keep their loaded order.
            grid.DataSource = BackupLog.Load(backupTask.Id).OrderByDescending(i => i.Date).ToList();
            var btnClose = new BtnButton { Name = "btnClose", Text = "Close", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            Controls.Add(grid);
            // Added after the filling grid, so it is docked first and the grid fills only the
            // space above it.
            Controls.Add(btnClose);
            CancelButton = btnClose;
            SetGrid(grid);
        }
    }
}
