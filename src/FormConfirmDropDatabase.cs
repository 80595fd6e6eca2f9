/*
 * Builds a fixed modal dialog that names the database and the server instance, then asks whether
 * to drop and restore. The answer comes back only as OK or Cancel through the buttons'
 * DialogResult; the caller decides what to do with it.
 */
using System.Drawing;
using System.Windows.Forms;
using Softbiz.Windows.Base;

namespace RalnoVel.BakTracker.WindowsUI
{
    /// <summary>Asks before an existing database is replaced by a restore.</summary>
    public class FormConfirmDropDatabase : FormBase
    {
        public FormConfirmDropDatabase(string databaseName, string instanceName)
        {
            Text = "Drop Database";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 120);

            // string.Format writes a null argument as empty text, so a null name shows as empty
            // quotes rather than failing.
            var lblMessage = new LblLabel
            {
                Name = "lblMessage",
                Location = new Point(12, 12),
                Size = new Size(396, 60),
                Text = string.Format("The database \"{0}\" already exists on \"{1}\". Drop it and restore it from the backup?", databaseName, instanceName)
            };
            var btnOK = new BtnButton { Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(252, 85) };
            var btnCancel = new BtnButton { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(333, 85) };
            Controls.AddRange(new Control[] { lblMessage, btnOK, btnCancel });
            // Enter picks OK and Esc picks Cancel. Closing a modal dialog from its title bar also
            // yields DialogResult.Cancel, so anything other than OK means no.
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }
    }
}
