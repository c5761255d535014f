/*
 * Checks network (PLMN) search and selection in the running program, and the parsing of the search
 * reply. SearchDialog waits for the search dialog and its list of three entries. The window tests
 * then choose cancel, manual or automatic selection and wait for the labels and the Connect button
 * to settle. The last two tests call Device and ATCommandStrings directly, without the window.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace ConnectionMgr.Tests
{
    public class PlmnTests : IClassFixture<AppFixture>
    {
        private readonly AppFixture m_app;

        public PlmnTests(AppFixture app)
        {
            m_app = app;
        }

        private ListBox PlmnList(Form dialog)
        {
            return m_app.Ui(() => (ListBox)dialog.Controls.Find("lbPlmnList", true)[0]);
        }

        private Form SearchDialog()
        {
            Form dialog = m_app.WaitForDialog(f => f is PlmnSearchDialog);
            // The list fills after the dialog opens, so the wait lasts until all three entries
            // from the simulator are there.
            AppFixture.WaitFor(() => m_app.Ui(() => PlmnList(dialog).Items.Count) == 3);
            return dialog;
        }

        [Fact]
        public void SearchWhileConnectedAsksToDisconnectAndCancelRestoresConnect()
        {
            m_app.Click("bConnect");
            AppFixture.WaitFor(() => m_app.Text("lcregStatus") == "Connected" && m_app.Text("bConnect") == "Disconnect");
            m_app.Click("menuBarSearchNetworkMenuItem");
            // Searching while connected first asks to change to automatic mode.
            m_app.Answer(m_app.WaitForDialog(f => f.Text == "Changing To Automatic Mode"), "Yes");
            Form dialog = SearchDialog();
            Assert.Equal("00102 (Other Net [A])", m_app.Ui(() => PlmnList(dialog).Items[1]));
            // With no entry selected, OK is disabled.
            Assert.False(m_app.Ui(() => dialog.Controls.Find("bOK", true)[0].Enabled));
            m_app.Answer(dialog, "Cancel");
            // After Cancel the device is registered but not connected, and Connect is enabled
            // again.
            AppFixture.WaitFor(() => m_app.Text("lcregStatus") == "Registered" && m_app.Text("bConnect") == "Connect" &&
                                     m_app.Ui(() => m_app.Field<Button>("bConnect").Enabled));
        }

        [Fact]
        public void ManualSelectionThenAutomaticSelection()
        {
            m_app.Click("menuBarSearchNetworkMenuItem");
            Form dialog = SearchDialog();
            m_app.Ui(() => PlmnList(dialog).SelectedIndex = 0);
            m_app.Answer(dialog, "OK");
            // Manual selection connects, which the Disconnect caption shows, and the mode label
            // reads "Manual PLMN " with its trailing space.
            AppFixture.WaitFor(() => m_app.Text("bConnect") == "Disconnect" && m_app.Text("lPlmnMode") == "Manual PLMN ", 60000);
            m_app.Click("menuBarSelectAutomaticallyMenuItem");
            m_app.Answer(m_app.WaitForDialog(f => f.Text == "Changing To Automatic Mode"), "Yes");
            // Switching back to automatic keeps the connection, so bConnect is clicked afterwards
            // to disconnect.
            AppFixture.WaitFor(() => m_app.Text("lPlmnMode") == "Automatic PLMN selection" && m_app.Text("lcregStatus") == "Connected", 60000);
            m_app.Click("bConnect");
            AppFixture.WaitFor(() => m_app.Text("lcregStatus") == "Registered" && m_app.Text("bConnect") == "Connect");
        }

        [Fact]
        public void PlmnListParsesStatusTags()
        {
            List<string> list;
            // Status digits map to tags: 2 to C, 1 to A, 3 to F and 0 to U. The ranges after the
            // empty ",," entry do not become list items.
            Device device = CannedDevice.Create(m_app.Form, "AT+COPS=?", "+COPS: (2,\"Home\",\"H\",\"00101\"),(1,\"Other\",\"O\",\"00102\"),(3,\"Barred\",\"B\",\"00103\")," +
                                                            "(0,\"Unknown\",\"U\",\"00104\"),,(0,1,2,3,4),(0,1,2)\r\n\r\nOK\r\n");
            Assert.True(device.getAvailablePlmnList(out list));
            Assert.Equal(new[] { "00101 (Home [C])", "00102 (Other [A])", "00103 (Barred [F])", "00104 (Unknown [U])" }, list);
        }

        [Fact]
        public void ManualSelectionCommandText()
        {
            // The command is mode 1, format 0, then the quoted network code.
            Assert.Equal("AT+COPS=1,0,\"00102\"", ATCommandStrings.setManualConnectionToPlmnString("00102"));
        }
    }
}
