/*
 * Drives the running application through the AppFixture to switch the device location mode
 * (TechPC, Open Platform, local, remote diagnostics, multi UE, Android tablet). For each mode it
 * checks the stored registry value, the checked menu item, the window title and the runtime type
 * of the device interface. Private members of the main form are read by reflection through Field
 * and InterfaceType, and UI state is touched inside Ui calls. A completed switch is detected when
 * the form's m_device reference changes and the new device is connected and shows "Registered".
 * Each test that leaves TechPC mode goes back to it in a finally block, so later tests find the
 * application in that mode.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace ConnectionMgr.Tests
{
    /// <summary>
    /// xUnit creates the fixture once for this class and passes the same instance to every test in
    /// it, so all tests act on one application and one simulator.
    /// </summary>
    public class DeviceLocationTests : IClassFixture<AppFixture>
    {
        private readonly AppFixture m_app;

        public DeviceLocationTests(AppFixture app)
        {
            m_app = app;
        }

        /// <summary>
        /// Reads the private m_deviceInterface field of the Device held in the form's m_device
        /// field and returns the simple name of its runtime type. Returns null when the device has
        /// no interface, as the multi UE row of LocalModesChooseTheirInterface expects.
        /// </summary>
        private string InterfaceType()
        {
            object deviceInterface = typeof(Device).GetField("m_deviceInterface", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(m_app.Field<object>("m_device"));
            return deviceInterface == null ? null : deviceInterface.GetType().Name;
        }

        private ToolStripMenuItem Item(string name)
        {
            // Menu items belong to the form, so the field is fetched inside a Ui call.
            return m_app.Ui(() => m_app.Field<ToolStripMenuItem>(name));
        }

        /// <summary>Waits until the device object was re-created, has reached the simulator and shows registration</summary>
        internal static void WaitForNewDevice(AppFixture app, object oldDevice)
        {
            // The reference comparison only succeeds once the form has replaced its Device object.
            // The connection and "Registered" checks then show that the replacement has reached
            // the simulator. A longer limit of 60000 is passed for this wait.
            AppFixture.WaitFor(() => app.Ui(() => app.Field<object>("m_device") != oldDevice && app.Form.isDeviceConnected() && app.Field<Control>("lcregStatus").Text == "Registered"), 60000);
        }

        /// <summary>Back to TechnitionPC mode at the simulator through the address dialog</summary>
        internal static void SwitchToTechPc(AppFixture app)
        {
            // Captured before the click so that WaitForNewDevice can tell the replacement apart
            // from the current device.
            object oldDevice = app.Field<object>("m_device");
            app.Click("technicianPCToolStripMenuItem");
            Form dialog = app.WaitForDialog(f => f is InputRemoteIP);
            // Loopback address plus the fixture's DevicePort is where the simulator is reached.
            app.Ui(() => dialog.Controls["tRemoteIP"].Text = "127.0.0.1");
            app.Ui(() => dialog.Controls["tRemotePort"].Text = app.DevicePort.ToString());
            app.Answer(dialog, "OK");
            WaitForNewDevice(app, oldDevice);
        }

        /// <summary>Open Platform with the Socket interface, the simulator plugged in as an Open Platform product</summary>
        internal static void SwitchToOpenPlatformSocket(AppFixture app)
        {
            // The interface choice is written to the registry before the switch, so the device
            // created by the switch uses the Socket interface.
            CommonUtilities.WriteConnectionManagerKeyToRegistry("OP AT Interface", "Socket");
            app.Sim.Stop();
            // The simulator is restarted with a --pid argument; the summary above describes it as
            // plugged in as an Open Platform product.
            app.StartSim("--pid", "0042");
            object oldDevice = app.Field<object>("m_device");
            app.Click("openPlatformToolStripMenuItem");
            app.Answer(app.WaitForDialog(f => f is EnterOpenPlatformMode), "OK");
            WaitForNewDevice(app, oldDevice);
        }

        /// <summary>
        /// Restarts the simulator with its default arguments, which drops any --pid or --reset
        /// options an earlier test used, and then switches back through the address dialog.
        /// </summary>
        internal static void RestoreTechPc(AppFixture app)
        {
            app.Sim.Stop();
            app.StartSim();
            SwitchToTechPc(app);
        }

        [Fact]
        public void TechPcAsksAddressAndReachesDevice()
        {
            object oldDevice = m_app.Field<object>("m_device");
            m_app.Click("technicianPCToolStripMenuItem");
            Form dialog = m_app.WaitForDialog(f => f is InputRemoteIP);
            // Only one lookup of the OK button is needed; its Enabled flag is read again after
            // each edit.
            Control ok = m_app.Ui(() => dialog.Controls["bOK"]);
            // A valid port is entered first, so the address is the only invalid field when OK is
            // checked next. The value 256 is outside the 0–255 range of an IPv4 octet.
            m_app.Ui(() => dialog.Controls["tRemotePort"].Text = m_app.DevicePort.ToString());
            m_app.Ui(() => dialog.Controls["tRemoteIP"].Text = "256.0.0.1");
            Assert.False(m_app.Ui(() => ok.Enabled));
            m_app.Ui(() => dialog.Controls["tRemoteIP"].Text = "127.0.0.1");
            // Now the address is valid and the port is not: 99999 is above 65535, the largest TCP
            // port.
            m_app.Ui(() => dialog.Controls["tRemotePort"].Text = "99999");
            Assert.False(m_app.Ui(() => ok.Enabled));
            m_app.Ui(() => dialog.Controls["tRemotePort"].Text = m_app.DevicePort.ToString());
            m_app.Answer(dialog, "OK");
            WaitForNewDevice(m_app, oldDevice);
            Assert.Equal("TechnitionPC", CommonUtilities.ReadConnectionManagerKeyFromRegistry("Device Location"));
            Assert.True(m_app.Ui(() => Item("technicianPCToolStripMenuItem").Checked));
            Assert.Equal("TechPC(127.0.0.1)", m_app.Ui(() => Item("technicianPCToolStripMenuItem").Text));
            Assert.Equal("Northwind LTE ", m_app.Ui(() => m_app.Form.Text));
            // The TechPC mode talks to the device through the remote interface.
            Assert.Equal("RemoteDeviceInterface", InterfaceType());
        }

        [Fact]
        public void OpenPlatformSocketReachesDevice()
        {
            // A serial port of the device is present (where this machine has one); the socket interface stays
            string deviceKey = @"SYSTEM\CurrentControlSet\Enum\USB\VID_216F&PID_0045";
            string[] ports = System.IO.Ports.SerialPort.GetPortNames();
            // The enumeration key and its PortName value are created only when the machine reports
            // at least one serial port.
            if (ports.Length > 0)
                Registry.LocalMachine.CreateSubKey(deviceKey + @"\1\Device Parameters").SetValue("PortName", ports[0]);
            try
            {
                SwitchToOpenPlatformSocket(m_app);
                Assert.Equal("OpenPlatform", CommonUtilities.ReadConnectionManagerKeyFromRegistry("Device Location"));
                Assert.Equal("Socket", CommonUtilities.ReadConnectionManagerKeyFromRegistry("OP AT Interface"));
                Assert.True(m_app.Ui(() => Item("openPlatformToolStripMenuItem").Checked));
                // The menu text shows the mode with the address it reached.
                Assert.Equal("VcomPort (127.0.0.1)", m_app.Ui(() => Item("openPlatformToolStripMenuItem").Text));
                Assert.Equal("RemoteDeviceInterface", InterfaceType());
            }
            finally
            {
                // With false as the second argument, DeleteSubKeyTree does not throw when the key
                // is absent. That covers machines where nothing was created.
                Registry.LocalMachine.DeleteSubKeyTree(deviceKey, false);
                RestoreTechPc(m_app);
            }
        }

        /// <summary>
        /// Each row gives the menu item, the expected registry location, window title, interface
        /// type name and registration status text. The multi UE row expects no interface at all and
        /// an empty status.
        /// </summary>
        [Theory]
        [InlineData("localToolStripMenuItem", "Hosted Device", "LTE - Local", "UsbVComDeviceInterface", "Device Not Found")]
        [InlineData("enableRemoteSupportToolStripMenuItem", "RemoteDiagnostics", "LTE - Remote Diagnostics", "UsbVComDeviceInterface", "Device Not Found")]
        [InlineData("multiUeToolStripMenuItem", "MultiUE", "LTE - Multi UE", null, "")]
        public void LocalModesChooseTheirInterface(string item, string location, string title, string interfaceType, string status)
        {
            try
            {
                m_app.Click(item);
                // The window title is the signal that the switch has been applied.
                AppFixture.WaitFor(() => m_app.Ui(() => m_app.Form.Text) == title);
                Assert.Equal(location, CommonUtilities.ReadConnectionManagerKeyFromRegistry("Device Location"));
                Assert.True(m_app.Ui(() => Item(item).Checked && !Item("technicianPCToolStripMenuItem").Checked));
                Assert.Equal(interfaceType, InterfaceType());
                AppFixture.WaitFor(() => m_app.Text("lcregStatus") == status);
                // None of these modes ends up connected.
                Assert.False(m_app.Ui(() => m_app.Form.isDeviceConnected()));
            }
            finally
            {
                // The simulator was not restarted here, so switching back through the address
                // dialog is enough.
                SwitchToTechPc(m_app);
            }
        }

        [Fact]
        public void AndroidTabletNeedsAdbAndReachesDevice()
        {
            string path = Environment.GetEnvironmentVariable("PATH");
            // Resolves a stubs/Cmd directory four levels above the test binaries.
            string cmd = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "stubs", "Cmd"));
            try
            {
                // With PATH holding only the stub directory, the adb lookup has to fail. The error
                // box appears and the location stays TechnitionPC.
                Environment.SetEnvironmentVariable("PATH", cmd);
                m_app.Click("androidTabletToolStripMenuItem");
                Form box = m_app.WaitForDialog(f => f.Text == "Connection Manager Error");
                Assert.Contains("can't find adb Path", ImageUpgradeTests.MessageText(m_app, box));
                m_app.Answer(box, "OK");
                Assert.Equal("TechnitionPC", CommonUtilities.ReadConnectionManagerKeyFromRegistry("Device Location"));

                // The original PATH is appended after the stub directory. The second click is
                // expected to find adb this way and create a new device.
                Environment.SetEnvironmentVariable("PATH", cmd + Path.PathSeparator + path);
                object oldDevice = m_app.Field<object>("m_device");
                m_app.Click("androidTabletToolStripMenuItem");
                WaitForNewDevice(m_app, oldDevice);
                Assert.Equal("AndroidTablet", CommonUtilities.ReadConnectionManagerKeyFromRegistry("Device Location"));
                Assert.True(m_app.Ui(() => Item("androidTabletToolStripMenuItem").Checked && !Item("technicianPCToolStripMenuItem").Checked));
                Assert.Equal("RemoteDeviceInterface", InterfaceType());
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
                // Asks adb to stop its server and waits for that command to exit before the switch
                // back.
                Process.Start("adb", "kill-server").WaitForExit();
                SwitchToTechPc(m_app);
            }
        }

        [Fact]
        public void FlightModeAndOnOffFollowCfun()
        {
            // Entering flight mode shows the flight icon, relabels the item as "Exit Flight Mode",
            // disables Connect and offers "Switch On Device".
            m_app.Click("enterFlightModeToolStripMenuItem");
            AppFixture.WaitFor(() => m_app.Ui(() => m_app.Field<PictureBox>("pbFlightIcon").Visible && Item("enterFlightModeToolStripMenuItem").Text == "Exit Flight Mode"));
            Assert.False(m_app.Ui(() => m_app.Field<Button>("bConnect").Enabled));
            Assert.Equal("Switch On Device", m_app.Ui(() => Item("switchDeviceOnOffToolStripMenuItem").Text));
            m_app.Click("enterFlightModeToolStripMenuItem");
            // Leaving flight mode must hide the icon and enable Connect again.
            AppFixture.WaitFor(() => m_app.Ui(() => !m_app.Field<PictureBox>("pbFlightIcon").Visible && m_app.Field<Button>("bConnect").Enabled));
            Assert.Equal("Enter Flight Mode", m_app.Ui(() => Item("enterFlightModeToolStripMenuItem").Text));
            m_app.Click("switchDeviceOnOffToolStripMenuItem");
            // After switching the device off, the item offers to switch it on.
            AppFixture.WaitFor(() => m_app.Ui(() => Item("switchDeviceOnOffToolStripMenuItem").Text) == "Switch On Device");
            m_app.Click("switchDeviceOnOffToolStripMenuItem");
            AppFixture.WaitFor(() => m_app.Ui(() => Item("switchDeviceOnOffToolStripMenuItem").Text) == "Switch Off Device");
            // After switching the device on, registration has to return before Connect is enabled.
            // The longer limit covers that.
            AppFixture.WaitFor(() => m_app.Text("lcregStatus") == "Registered" && m_app.Ui(() => m_app.Field<Button>("bConnect").Enabled), 60000);
        }

        [Fact]
        public void TrayResetRestartsDeviceAndClosesProgress()
        {
            // tsmiReset is the reset entry of the tray menu.
            m_app.Click("tsmiReset");
            Form progress = m_app.WaitForDialog(f => f.Text == "Reset progress");
            // The progress dialog must close by itself, and registration must come back
            // afterwards.
            AppFixture.WaitFor(() => !m_app.Ui(() => progress.Visible), 60000);
            AppFixture.WaitFor(() => m_app.Text("lcregStatus") == "Registered", 60000);
            Assert.True(m_app.Ui(() => m_app.Field<ToolStripMenuItem>("tsmiReset").Enabled));
        }

        [Fact]
        public void ResetFailsWhenDeviceDoesNotRestart()
        {
            try
            {
                SwitchToOpenPlatformSocket(m_app);
                // The simulator is stopped and the form must notice the disconnect first. That way
                // the later connect is known to come from the new simulator.
                m_app.Sim.Stop();
                AppFixture.WaitFor(() => !m_app.Ui(() => m_app.Form.isDeviceConnected()));
                // The simulator is restarted with a --reset off option. The test expects the reset
                // that follows to fail.
                m_app.StartSim("--pid", "0042", "--reset", "off");
                AppFixture.WaitFor(() => m_app.Ui(() => m_app.Form.isDeviceConnected()), 60000);
                m_app.Click("menuBarResetMenuItem");
                Form progress = m_app.WaitForDialog(f => f.Text == "Reset progress");
                Form error = m_app.WaitForDialog(f => f.Text == "Connection Manager Error");
                // The message text sits in the error box's private msgbox_text field, so it is
                // read by reflection.
                Assert.Equal("Reset process failed", m_app.Ui(() => error.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(error)));
                // By the time the error box is shown, the progress dialog is already hidden.
                Assert.False(m_app.Ui(() => progress.Visible));
                m_app.Answer(error, "OK");
            }
            finally
            {
                RestoreTechPc(m_app);
            }
        }
    }
}
