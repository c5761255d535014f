// Stand-in for the missing Open Platform confirmation dialog: OK switches the device location to
// Open Platform mode, Cancel keeps the current mode.
using System;
using System.Windows.Forms;

namespace ConnectionMgr
{
    public partial class EnterOpenPlatformMode : Form
    {
        public EnterOpenPlatformMode()
        {
            InitializeComponent();
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Hide();
        }

        private void bCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Hide();
        }
    }
}
