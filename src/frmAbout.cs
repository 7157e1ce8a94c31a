/*
 * Builds a fixed-size About dialog in code, with a label showing the assembly's name and version
 * and an OK button.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace updater
{
    public class frmAbout : Form
    {
        public frmAbout()
        {
            AssemblyName program = typeof(frmAbout).Assembly.GetName();
            Label lblAbout = new Label();
            lblAbout.Name = "lblAbout";
            lblAbout.AutoSize = true;
            lblAbout.Location = new Point(12, 12);
            // Label and title both come from the assembly name, which MenuTests expects to read
            // About updater.
            lblAbout.Text = string.Format("{0} {1}", program.Name, program.Version);
            Button btnOK = new Button();
            btnOK.Text = "OK";
            // DialogResult.OK closes the dialog when it is shown modally; AcceptButton lets Enter
            // do the same.
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Location = new Point(197, 40);
            this.Text = "About " + program.Name;
            this.ClientSize = new Size(284, 75);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.AcceptButton = btnOK;
            this.Controls.Add(lblAbout);
            this.Controls.Add(btnOK);
        }
    }
}
