/*
 * Collects the current PIN and a new PIN entered twice, and shows the retry count the caller
 * passes in. Keys other than digits and backspace are dropped, and OK is enabled only while all
 * three boxes hold at least four characters. On OK, the dialog closes with DialogResult.OK only
 * when the new and confirmed codes match; the caller then reads m_currPinCode and m_newPinCode.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;

namespace ConnectionMgr
{
    public partial class ChangePinCodeDialog : Form
    {
        public string m_currPinCode;
        public string m_newPinCode;

        public ChangePinCodeDialog(string pinCounter)
        {
            InitializeComponent();

            lPinCounter.Text = "Remaining retries: " + pinCounter;

            m_currPinCode = "";
            m_newPinCode = "";
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            // The fields are set before the match check, so after a failed confirmation they
            // already hold the typed codes while the dialog stays open.
            m_currPinCode = tCurrPinCode.Text;
            m_newPinCode = tNewPinCode.Text;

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

        /// <summary>
        /// Returns true to mark the key as handled, which discards it. Backspace (8) passes, and so
        /// does a single character that parses as an integer: '7' is kept and 'a' is dropped.
        /// </summary>
        private bool onlyNumbers(KeyPressEventArgs e)
        {
            int i;

            if (e.KeyChar == 8)
                return false;

            return !Int32.TryParse((e.KeyChar).ToString(), out i);
        }

        private void tNewPinCode_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = onlyNumbers(e);
        }

        private void tCurrPinCode_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = onlyNumbers(e);
        }

        private void tConfirmPinCode_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = onlyNumbers(e);
        }

        private void checkIfEnableOk()
        {
            // A length above 3 means at least four characters; with MaxLength 8 set in the
            // designer, this allows 4 to 8.
            if (tCurrPinCode.Text.Length > 3 && tNewPinCode.Text.Length > 3 && tConfirmPinCode.Text.Length > 3)
            {
                bOK.Enabled = true;
            }
            else
            {
                bOK.Enabled = false;
            }
        }

        private void tCurrPinCode_TextChanged(object sender, EventArgs e)
        {
            checkIfEnableOk();
        }

        private void tNewPinCode_TextChanged(object sender, EventArgs e)
        {
            checkIfEnableOk();
        }

        private void tConfirmPinCode_TextChanged(object sender, EventArgs e)
        {
            checkIfEnableOk();
        }

        private void ChangePinCodeDialog_Shown(object sender, EventArgs e)
        {
            this.CenterToParent();
        }

    }
}
