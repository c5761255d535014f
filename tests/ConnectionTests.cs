/*
 * UI tests that drive the one program the class fixture starts, reading control, tray and menu
 * state by field name on the UI thread, clicking through BeginInvoke and then polling with WaitFor
 * until the expected text appears. The program is shared by every test in the class, so the tests
 * end with it back in the fixture's starting state: device registered and the button reading
 * Connect. Tests that restart the simulator with other options put the default simulator back in a
 * finally block.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace ConnectionMgr.Tests
{
    public class ConnectionTests : IClassFixture<AppFixture>
    {
        private readonly AppFixture m_app;

        public ConnectionTests(AppFixture app)
        {
            m_app = app;
        }

        private bool Enabled(string control)
        {
            return m_app.Ui(() => m_app.Field<Control>(control).Enabled);
        }

        /// <summary>
        /// Waiting for "Device Not Found" before starting the new simulator makes sure the program
        /// has seen the old device go away, so the caller's next wait for "Registered" cannot pass
        /// on the state left from before the restart.
        /// </summary>
        private void RestartSim(params string[] options)
        {
            m_app.Sim.Stop();
            AppFixture.WaitFor(() => m_app.Text("lcregStatus") == "Device Not Found");
            m_app.StartSim(options);
        }

        [Fact]
        public void StatusShowsSignalAndWatchdogFindsRestartedDevice()
        {
            // This is the signal text expected from a simulator started with default options.
            AppFixture.WaitFor(() => m_app.Ui(() => m_app.Field<ToolStripItem>("dbmm").Text) == "-85 dBm");
            Assert.Equal("LTE Card detected", m_app.Ui(() => m_app.Field<NotifyIcon>("niTray").Text));
            RestartSim();
            Assert.False(Enabled("bConnect"));
            Assert.Equal("No LTE card detected", m_app.Ui(() => m_app.Field<NotifyIcon>("niTray").Text));
            // The 60 s limit leaves time for the program's card check to find the restarted device
            // and register it again.
            AppFixture.WaitFor(() => m_app.Text("lcregStatus") == "Registered" && Enabled("bConnect"), 60000);
            Assert.Equal("SIM inserted", m_app.Text("lUsimStatus"));
        }

        [Fact]
        public void ConnectThenDisconnect()
        {
            m_app.Click("bConnect");
            // Click is asynchronous, so the progress dialog can be waited for while it is open
            // instead of blocking the test.
            m_app.WaitForDialog(f => f.Text == "Connection progress");
            AppFixture.WaitFor(() => m_app.Text("lcregStatus") == "Connected" && m_app.Text("bConnect") == "Disconnect");
            Assert.Equal("LTE Connected", m_app.Ui(() => m_app.Field<NotifyIcon>("niTray").Text));
            // The connection time leaving zero shows that the timer is running while connected.
            AppFixture.WaitFor(() => m_app.Ui(() => m_app.Field<ToolStripItem>("lConnectionTime1").Text) != "00:00:00:00");
            // This is the same button, which now reads Disconnect.
            m_app.Click("bConnect");
            AppFixture.WaitFor(() => m_app.Text("lcregStatus") == "Registered" && m_app.Text("bConnect") == "Connect");
        }

        [Fact]
        public void RefusedConnectShowsCancelConnect()
        {
            // With "--sim no" the simulator reports no SIM, which the next wait checks through
            // lUsimStatus.
            RestartSim("--sim", "no");
            try
            {
                AppFixture.WaitFor(() => m_app.Text("lUsimStatus") == "SIM not inserted!" && Enabled("bConnect"), 60000);
                m_app.Click("bConnect");
                // MainForm's constant is used as named; a second click on that button must bring
                // back Connect.
                AppFixture.WaitFor(() => m_app.Text("bConnect") == MainForm.CANCLE_CONNECT_TEXT);
                m_app.Click("bConnect");
                AppFixture.WaitFor(() => m_app.Text("bConnect") == "Connect");
            }
            finally
            {
                // This runs even when an assertion fails, so the later tests again start with a
                // registered device.
                RestartSim();
                AppFixture.WaitFor(() => m_app.Text("lcregStatus") == "Registered" && Enabled("bConnect"), 60000);
            }
        }

        [Fact]
        public void AutoConnectButtonStoresModeAndConnects()
        {
            AppFixture.WaitFor(() => Enabled("bConnect"));
            m_app.Click("bAutoConnect");
            AppFixture.WaitFor(() => m_app.Text("bConnect") == "Disconnect");
            // The mode is stored in the registry as the text "True" or "False".
            Assert.Equal("True", CommonUtilities.ReadConnectionManagerKeyFromRegistry("Auto Connect Mode"));
            Assert.True(m_app.Ui(() => m_app.Field<ToolStripMenuItem>("automaticConnectModeToolStripMenuItem").Checked));
            m_app.Click("bAutoConnect");
            AppFixture.WaitFor(() => CommonUtilities.ReadConnectionManagerKeyFromRegistry("Auto Connect Mode") == "False");
            // Clicking bConnect disconnects, which brings the program back to Registered and
            // Connect for the other tests.
            m_app.Click("bConnect");
            AppFixture.WaitFor(() => m_app.Text("lcregStatus") == "Registered" && m_app.Text("bConnect") == "Connect");
        }

        [Fact]
        public void PollingToggleStopsAndRestartsCommands()
        {
            StringWriter simOutput = new StringWriter();
            TextWriter console = Console.Out;
            // Console.Out is process-wide, so this captures the simulator's lines along with the
            // rest; Synchronized guards writes from other threads while the test reads the text.
            Console.SetOut(TextWriter.Synchronized(simOutput));
            try
            {
                m_app.Click("menuBarDisablePollingMenuItem");
                AppFixture.WaitFor(() => m_app.Text("lcregStatus") == "Polling Disabled!");
                // The pause lets an exchange already in progress finish before the baseline count
                // of "<< " is taken.
                System.Threading.Thread.Sleep(1500);
                int before = Regex.Matches(simOutput.ToString(), "<< ").Count;
                System.Threading.Thread.Sleep(3000);
                // An unchanged count over 3 s is what shows that polling has stopped.
                Assert.Equal(before, Regex.Matches(simOutput.ToString(), "<< ").Count);
                m_app.Click("menuBarDisablePollingMenuItem");
                AppFixture.WaitFor(() => m_app.Text("lcregStatus") == "Registered" && Regex.Matches(simOutput.ToString(), "<< ").Count > before);
            }
            finally
            {
                // Restoring the console here keeps later tests from writing into this test's
                // buffer.
                Console.SetOut(console);
            }
        }

        [Fact]
        public void CloseBoxHidesAndTrayClickRestores()
        {
            // The private tray click handler is called through reflection, because no real tray
            // icon can be clicked.
            MethodInfo trayClick = typeof(MainForm).GetMethod("niTray_MouseClick", BindingFlags.Instance | BindingFlags.NonPublic);
            m_app.Ui(() => m_app.Form.Close());
            // Closing the main form leaves it existing but hidden; the fixture's Dispose closes it
            // for real through m_quitApplication.
            Assert.False(m_app.Ui(() => m_app.Form.Visible));
            // This passes a single left click with a null sender.
            m_app.Ui(() => trayClick.Invoke(m_app.Form, new object[] { null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) }));
            AppFixture.WaitFor(() => m_app.Ui(() => m_app.Form.Visible));
        }
    }
}
