using System;
using System.Windows.Forms;
using iScribe.Properties;

namespace iScribe
{
    /// <summary>
    /// Lets the user choose the folder where notes are saved and read. OK stores it in
    /// Settings.OutputPath and saves the settings, so it lasts to the next start.
    /// </summary>
    public partial class frmSourceLocation : Form
    {
        public frmSourceLocation()
        {
            InitializeComponent();
            txtSourcePath.Text = Settings.Default.OutputPath;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            SourceFolderDialog.SelectedPath = txtSourcePath.Text;
            if (SourceFolderDialog.ShowDialog(this) == DialogResult.OK)
                txtSourcePath.Text = SourceFolderDialog.SelectedPath;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Settings.Default.OutputPath = txtSourcePath.Text;
            Settings.Default.Save();
            DialogResult = DialogResult.OK;
        }
    }
}
