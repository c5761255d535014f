/*
 * Opens and closes radio bearers through the program's dialogs while connected. refused sends a
 * key press straight to a dialog box and reports whether the box handled it, which is how a
 * rejected character shows. closeBearer returns the bearer ids listed in the close dialog and then
 * closes the chosen one, so each call both checks and changes the list. The class shares the "app"
 * collection fixture, and finally re-enables polling and waits for the disconnected, Registered
 * state.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ConnectionMgr.Tests
{
    [Collection("app")]
    public class RadioBearerTests
    {
        private readonly AppFixture m_app;

        public RadioBearerTests(AppFixture app)
        {
            m_app = app;
        }

        private T dialogField<T>(Form dialog, string name)
        {
            // Dialog controls are read by reflection from the dialog's private fields, by name.
            return (T)dialog.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
        }

        private bool refused(Form dialog, string box, char key)
        {
            KeyPressEventArgs args = new KeyPressEventArgs(key);
            // OnKeyPress is protected on Control, so it is invoked by reflection; a KeyPress
            // handler sets Handled to reject the key.
            m_app.Ui(() => typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic)
                                          .Invoke(dialogField<Control>(dialog, box), new object[] { args }));
            return args.Handled;
        }

        private string[] closeBearer(string cid)
        {
            m_app.Click("closeExistingRBToolStripMenuItem");
            Form dialog = m_app.WaitForDialog(f => f is CloseExistingRBDialog);
            ComboBox list = dialogField<ComboBox>(dialog, "cbRBIndex");
            // The ids are read before the selection, so the caller sees which bearers were open.
            string[] cids = m_app.Ui(() => list.Items.Cast<string>().ToArray());
            m_app.Ui(() => list.SelectedItem = cid);
            ImageUpgradeTests.Close(m_app, dialog, "OK");
            return cids;
        }

        [Fact]
        public void OpenAndCloseRadioBearers()
        {
            AppFixture.WaitFor(() => m_app.Ui(() => m_app.Field<Button>("bConnect").Enabled));
            m_app.Click("bConnect");
            // The bearer menu becomes enabled only once the connection is up.
            AppFixture.WaitFor(() => m_app.Ui(() => m_app.Field<ToolStripMenuItem>("openNewRBToolStripMenuItem").Enabled));
            try
            {
                m_app.Click("openNewRBToolStripMenuItem");
                Form dialog = m_app.WaitForDialog(f => f is OpenRadioBearerDialog);
                Assert.True(refused(dialog, "tNewCidNum", 'a'));
                Assert.False(refused(dialog, "tNewCidNum", '5'));
                Assert.True(refused(dialog, "tSourceIP", 'x'));
                Assert.True(refused(dialog, "tMaskIP", '-'));
                m_app.Ui(() => dialogField<TextBox>(dialog, "tSourceIP").Text = "10.0.0.0");
                m_app.Ui(() => dialogField<TextBox>(dialog, "tMaskIP").Text = "255.0.0.0");
                ImageUpgradeTests.Close(m_app, dialog, "OK");

                Assert.Equal(new[] { "1", "2" }, closeBearer("2"));
                // The last bearer is closed with polling disabled; finally turns polling back on.
                m_app.Click("menuBarDisablePollingMenuItem");
                Assert.Equal(new[] { "1" }, closeBearer("1"));

                // With no bearer left, the menu shows an error instead of the dialog.
                m_app.Click("closeExistingRBToolStripMenuItem");
                Form box = m_app.WaitForDialog(f => f.Text == "Connection Manager Error");
                Assert.Equal("There is no open radio bearer", ImageUpgradeTests.MessageText(m_app, box));
                ImageUpgradeTests.Close(m_app, box, "OK");

                // Letters stay out of the QCI box; an erased protocol is sent empty, and the device refuses it
                m_app.Click("openNewRBToolStripMenuItem");
                dialog = m_app.WaitForDialog(f => f is OpenRadioBearerDialog);
                Assert.True(refused(dialog, "cbQCI", 'a'));
                m_app.Ui(() => dialogField<ComboBox>(dialog, "cbProtocolID").Text = "");
                ImageUpgradeTests.Close(m_app, dialog, "OK");
                box = m_app.WaitForDialog(f => f.Text == "Connection Manager Error");
                Assert.Equal("Failed to open new radio bearer", ImageUpgradeTests.MessageText(m_app, box));
                ImageUpgradeTests.Close(m_app, box, "OK");
            }
            finally
            {
                // Polling is re-enabled only if the menu still offers Enable Polling, so a test
                // that failed before disabling it is not toggled the wrong way.
                if (m_app.Ui(() => m_app.Field<ToolStripMenuItem>("menuBarDisablePollingMenuItem").Text) == "Enable Polling")
                    m_app.Click("menuBarDisablePollingMenuItem");
                AppFixture.WaitFor(() => m_app.Text("bConnect") == "Connect" && m_app.Text("lcregStatus") == "Registered");
            }
        }
    }
}
