// Stand-in for the missing PUK entry dialog: asks for the SIM PUK and a new PIN, showing the
// remaining PUK retries when the caller has them.
using System;
using System.Windows.Forms;

namespace ConnectionMgr
{
    public partial class InputPukCodeDialog : Form
    {
        /// <summary>
        /// Both codes are copied on every OK click, even when confirmation fails, so they are
        /// meaningful only when the dialog returns OK.
        /// </summary>
        public string m_pukCode;
        public string m_pinCode;

        public InputPukCodeDialog(string message, string pukCounter)
        {
            InitializeComponent();

            lMessage.Text = message;
            // A null or empty counter leaves the retries label blank.
            if (!String.IsNullOrEmpty(pukCounter))
            {
                lPukCounter.Text = "Remaining retries: " + pukCounter;
            }

            m_pukCode = "";
            m_pinCode = "";
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            m_pukCode = tPukCode.Text;
            m_pinCode = tNewPinCode.Text;

            // On a mismatch the dialog shows an error and stays open, so the user can correct the
            // fields and press OK again.
            if (tNewPinCode.Text != tConfirmPinCode.Text)
            {
                MessageBox.Show(this, "PIN Code Confirmation Failed", "Confirmation Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                this.DialogResult = DialogResult.OK;
                this.Hide();
            }
        }

        private void bCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Hide();
        }

        private void onlyNumbers_KeyPress(object sender, KeyPressEventArgs e)
        {
            int i;

            // Backspace (character code 8) is let through so digits can be deleted.
            if (e.KeyChar == 8)
                return;

            e.Handled = !Int32.TryParse((e.KeyChar).ToString(), out i);
        }

        private void checkIfEnableOk(object sender, EventArgs e)
        {
            // OK enables only when all three fields hold at least 4 digits; the two PIN entries
            // are compared only on click.
            bOK.Enabled = tPukCode.Text.Length > 3 && tNewPinCode.Text.Length > 3 && tConfirmPinCode.Text.Length > 3;
        }
    }
}
