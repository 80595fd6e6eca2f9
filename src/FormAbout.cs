/*
 * Builds the About dialog entirely in code. It is a fixed-size dialog, centred on its parent, that
 * shows the logo, the programme name followed by the running assembly's version, and an OK button
 * that closes it. It turns off the base form's title suffix, so the title stays exactly "About"
 * plus the programme name.
 */
using System.Drawing;
using System.Windows.Forms;
using RalnoVel.BakTracker.Business;
using RalnoVel.BakTracker.WindowsUI.Properties;
using Softbiz.Windows.Base;

namespace RalnoVel.BakTracker.WindowsUI
{
    public class FormAbout : FormBase
    {
        public FormAbout()
        {
            Text = "About " + StringsBtb.BakTracker;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 150);

            var picLogo = new PictureBox { Image = Resources.BakTracker150x57, Location = new Point(12, 12), Size = new Size(150, 57) };
            // The version is read from the assembly that holds FormAbout, so it follows whatever
            // build is running rather than a stored text.
            var lblVersion = new LblLabel
            {
                Name = "lblVersion",
                Location = new Point(12, 78),
                AutoSize = true,
                Text = StringsBtb.BakTracker + " " + typeof(FormAbout).Assembly.GetName().Version
            };
            var btnOK = new BtnButton { Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(233, 115) };
            Controls.AddRange(new Control[] { picLogo, lblVersion, btnOK });
            // OK is both the accept and the cancel button, so Enter and Esc each close the dialog
            // with DialogResult.OK.
            AcceptButton = CancelButton = btnOK;
        }

        public override bool UseFormTextSuffix
        {
            get { return false; }
        }
    }
}
