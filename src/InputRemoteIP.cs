// Stand-in for the missing Technician PC address dialog: on OK it stores the address and port
// that Technician PC mode connects to.
using System;
using System.Windows.Forms;

namespace ConnectionMgr
{
    public partial class InputRemoteIP : Form
    {
        public InputRemoteIP()
        {
            InitializeComponent();
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            // Both values are written to the registry before the dialog closes, so OK persists
            // them whatever the caller does next; the port is stored as text.
            CommonUtilities.WriteConnectionManagerKeyToRegistry("Sockets\\IPAddresses", "ConnectionManager_To_Remote", tRemoteIP.Text);
            CommonUtilities.WriteConnectionManagerKeyToRegistry("Sockets\\Ports", "ConnectionManager_To_Remote", tRemotePort.Text);

            this.DialogResult = DialogResult.OK;
            this.Hide();
        }

        private void bCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Hide();
        }

        private void tRemoteIP_KeyPress(object sender, KeyPressEventArgs e)
        {
            CommonUtilities.checkIsIpAddr(tRemoteIP, e);
        }

        private void tRemotePort_KeyPress(object sender, KeyPressEventArgs e)
        {
            int i;

            // Backspace (character code 8) is let through; any other key that is not a single
            // digit is dropped.
            if (e.KeyChar == 8)
                return;

            e.Handled = !Int32.TryParse((e.KeyChar).ToString(), out i);
        }

        private void checkIfEnableOk(object sender, EventArgs e)
        {
            // OK enables only when IsValidIP accepts the address and the port parses to 1-65535;
            // for example, "0" or "" keeps OK disabled, while "8080" enables it once the address
            // is valid.
            bOK.Enabled = CommonUtilities.IsValidIP(tRemoteIP.Text) && Int32.TryParse(tRemotePort.Text, out int port) && port >= 1 && port <= 65535;
        }
    }
}
