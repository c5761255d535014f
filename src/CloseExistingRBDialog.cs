// Stand-in for the missing close radio bearer dialog: lets the user pick one of the open radio
// bearers (their CIDs) to close.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ConnectionMgr
{
    public partial class CloseExistingRBDialog : Form
    {
        public CloseExistingRBDialog(List<string> cids)
        {
            InitializeComponent();

            cbRBIndex.Items.AddRange(cids.ToArray());
        }

        public string getRBIndex()
        {
            return (string)cbRBIndex.SelectedItem;
        }

        private void cbRBIndex_SelectedIndexChanged(object sender, EventArgs e)
        {
            bOK.Enabled = (cbRBIndex.SelectedIndex >= 0);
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
