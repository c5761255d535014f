// Stand-in for the missing PIN entry dialog: asks for the SIM PIN, showing the PIN usage and the
// remaining retries when the caller has them.
using System;
using System.Windows.Forms;

namespace ConnectionMgr
{
    public partial class InputPinCodeDialog : Form
    {
        /// <summary>
        /// This holds the PIN only after OK, because the constructor clears it; after Cancel it
        /// stays empty.
        /// </summary>
        public string m_pinCode;

        public InputPinCodeDialog(string inUse, string pinCounter, string prompt)
        {
            InitializeComponent();

            lPrompt.Text = prompt;
            if (!String.IsNullOrEmpty(inUse))
            {
                // Only "1" reads as Enabled; any other non-empty value, such as "0", shows
                // Disabled.
                lInUse.Text = "PIN Code usage: " + (inUse == "1" ? "Enabled" : "Disabled");
            }
            if (!String.IsNullOrEmpty(pinCounter))
            {
                lPinCounter.Text = "Remaining retries: " + pinCounter;
            }

            m_pinCode = "";
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            m_pinCode = tPinCode.Text;
            this.DialogResult = DialogResult.OK;
            this.Hide();
        }

        private void bCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Hide();
        }

        private void tPinCode_KeyPress(object sender, KeyPressEventArgs e)
        {
            int i;

            // Backspace (character code 8) is let through so digits can be deleted.
            if (e.KeyChar == 8)
                return;

            // Marking a key handled drops it, so only characters that parse as a single digit
            // reach the box.
            e.Handled = !Int32.TryParse((e.KeyChar).ToString(), out i);
        }

        private void tPinCode_TextChanged(object sender, EventArgs e)
        {
            // OK needs at least 4 characters, and MaxLength 8 caps the top, giving the 4-8 digit
            // range on the label.
            bOK.Enabled = tPinCode.Text.Length > 3;
        }
    }
}
