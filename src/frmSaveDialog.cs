using System;
using System.IO;
using System.Windows.Forms;

namespace iScribe
{
    /// <summary>
    /// Asks for the name that goes into the saved folder and file, MAC_name_stamp. A valid name is
    /// kept in sFileName and the master saves; any other name saves nothing.
    /// </summary>
    public partial class frmSaveDialog : Form
    {
        /// <summary>
        /// Static, so frmMaster.Save reads the name given last.
        /// </summary>
        public static string sFileName = string.Empty;

        readonly frmMaster oMaster;

        public frmSaveDialog(frmMaster Master)
        {
            InitializeComponent();
            oMaster = Master;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtFileName.Text) || txtFileName.Text.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                MessageBox.Show("Invalid file name.", "rennoNix");
            }
            else
            {
                sFileName = txtFileName.Text;
                oMaster.Save();
            }
            Close();
        }
    }
}
