// Stand-in for the missing network search dialog: lists the PLMNs found by the search worker and
// returns the one the user picks.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ConnectionMgr
{
    public partial class PlmnSearchDialog : Form
    {
        public PlmnSearchDialog()
        {
            InitializeComponent();
        }

        public void ClearPlmnList()
        {
            lbPlmnList.Items.Clear();
            bOK.Enabled = false;
            // Mono keeps the last DialogResult across ShowDialog calls, so a Hide() from the
            // failed search would otherwise return the previous search's OK.
            this.DialogResult = DialogResult.None;
        }

        public void SetHourGlassVisibilty(bool visible)
        {
            lHourGlass.Visible = visible;
        }

        public void BuildPlmnList(List<string> plmnList)
        {
            lbPlmnList.Items.Clear();
            lbPlmnList.Items.AddRange(plmnList.ToArray());
        }

        public string getSelectedPlmn()
        {
            return (string)lbPlmnList.SelectedItem;
        }

        public string getFirstPlmnInList()
        {
            if (lbPlmnList.Items.Count == 0)
                return "";
            return (string)lbPlmnList.Items[0];
        }

        private void lbPlmnList_SelectedIndexChanged(object sender, EventArgs e)
        {
            bOK.Enabled = (lbPlmnList.SelectedIndex >= 0);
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
