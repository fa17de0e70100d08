/*
 * Upgrade dialog. Buy opens the product page through the shell, and Close closes the form.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace PowerDelete
{
    public partial class frmReg : Form
    {
        public frmReg()
        {
            InitializeComponent();
        }

        private void btnBuy_Click(object sender, EventArgs e)
        {
            string targetURL = "https://www.toolvendor.example/forcedelete.html";
            try
            {
                // With a URL string, Process.Start has the shell open it in the default browser.
                Process.Start(targetURL);
            }
            catch (System.ComponentModel.Win32Exception noBrowser)
            {
                // Only this one error code shows its message; every other Win32Exception is
                // swallowed silently.
                if (noBrowser.ErrorCode == -2147467259)
                    MessageBox.Show(noBrowser.Message);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
