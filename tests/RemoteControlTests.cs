/*
 * Drives the program from outside, over a TCP socket to its remote listener and by posting window
 * messages. The listener test writes the listen port to the registry and switches to the
 * open-platform socket. It then sends AT commands and PELROLIA control strings in order; Send
 * reads each fixed reply up to its end marker, and after many replies the test checks registry
 * values, the simulator or the device mode. The message test hides the window, brings it back with
 * WM_SHOWFIRSTINSTANCE and makes it dump its pane and images with WM_DUMPDATA.
 * TerminateMessageTests has a collection of its own, so its quit does not reach the fixture other
 * classes use.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace ConnectionMgr.Tests
{
    public class RemoteControlTests : IClassFixture<AppFixture>
    {
        private readonly AppFixture m_app;

        public RemoteControlTests(AppFixture app)
        {
            m_app = app;
        }

        /// <summary>
        /// Reads until the end marker appears, because a reply may arrive in several pieces; the
        /// 30000 ms receive timeout makes Receive throw instead of waiting forever. AT replies here
        /// end with a NUL and control replies with a newline.
        /// </summary>
        private static string Send(Socket client, string text, string end)
        {
            client.Send(Encoding.ASCII.GetBytes(text));
            string reply = "";
            byte[] buffer = new byte[4096];
            while (!reply.Contains(end))
                reply += Encoding.ASCII.GetString(buffer, 0, client.Receive(buffer));
            return reply;
        }

        [Fact]
        public void ListenerPassesAtCommandsAndControlStrings()
        {
            // The port is written to the registry before the mode switch, so the listener opens on
            // it.
            int listenPort = AppFixture.FreePort();
            CommonUtilities.WriteConnectionManagerKeyToRegistry("Sockets\\Ports", "ConnectionManager_To_Remote", listenPort.ToString());
            string image = Path.Combine(m_app.Folder, "image.bin");
            File.WriteAllBytes(image, Encoding.ASCII.GetBytes("IMAGE-0123456789"));
            try
            {
                DeviceLocationTests.SwitchToOpenPlatformSocket(m_app);
                using (Socket client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                {
                    client.ReceiveTimeout = 30000;
                    client.Connect("127.0.0.1", listenPort);
                    // AT+CGSN asks for the device serial number, which the simulator gives as
                    // 351234567890123.
                    string reply = Send(client, "AT+CGSN", "\0");
                    Assert.Contains("351234567890123", reply);
                    Assert.Contains("OK", reply);

                    Assert.Equal("Disable Polling\n", Send(client, "PELROLIA DISABLE POLLING", "\n"));
                    AppFixture.WaitFor(() => m_app.Text("lcregStatus") == "Polling Disabled!");
                    Assert.Equal("Enable Polling\n", Send(client, "PELROLIA ENABLE POLLING", "\n"));
                    Assert.True(m_app.Field<bool>("m_pollingEnabled"));

                    Assert.Equal("CM Automatic Connect Mode\n", Send(client, "PELROLIA SET CM AUTOMATIC CONNECT", "\n"));
                    Assert.Equal("True", CommonUtilities.ReadConnectionManagerKeyFromRegistry("Auto Connect Mode"));
                    Assert.Equal("CM Manual Connect Mode\n", Send(client, "PELROLIA SET CM MANUAL CONNECT", "\n"));
                    Assert.Equal("False", CommonUtilities.ReadConnectionManagerKeyFromRegistry("Auto Connect Mode"));

                    Assert.Equal("Starting Manual PLMN mode...\n", Send(client, "PELROLIA SET MANUAL PLMN MODE", "\n"));
                    // Manual PLMN mode opens the search dialog; it is cancelled so the next
                    // command can switch back.
                    m_app.Answer(m_app.WaitForDialog(f => f is PlmnSearchDialog), "Cancel");
                    // The automatic-mode reply comes in two parts, so Send waits for the end of
                    // the second.
                    Assert.Equal("Starting Automatic PLMN mode...\n\n Succecfuly selected Automatic PLMN mode\n", Send(client, "PELROLIA SET AUTOMATIC PLMN MODE", "selected Automatic PLMN mode\n"));
                    AppFixture.WaitFor(() => m_app.Text("bConnect") == "Disconnect", 60000);
                    m_app.Click("bConnect");
                    AppFixture.WaitFor(() => m_app.Text("bConnect") == "Connect", 60000);

                    // The 16-byte image goes through the listener, and the reply starts and ends
                    // with fixed lines.
                    reply = Send(client, "PELROLIA UPGRADE IMAGE FILE=" + image, "Finished\n");
                    Assert.StartsWith("\nStarting To Upgrade Image\n", reply);
                    Assert.EndsWith("\nUpgrade Image Finished\n", reply);
                    Assert.Equal("IMAGE-0123456789", Encoding.ASCII.GetString(m_app.Sim.Image));
                    FieldInfo flashSize = typeof(ModemSim.ModemSimulator).GetField("m_flashSize", BindingFlags.Instance | BindingFlags.NonPublic);
                    // Shrinking m_flashSize to 4 bytes makes the 16-byte image fail; the marker
                    // "d\n" ends both "Finished" and "Failed". long.MaxValue is set back right
                    // after.
                    flashSize.SetValue(m_app.Sim, 4L);
                    reply = Send(client, "PELROLIA UPGRADE IMAGE FILE=" + image, "d\n");
                    flashSize.SetValue(m_app.Sim, long.MaxValue);
                    Assert.EndsWith("\nUpgrade Image Failed\n", reply);

                    Assert.Equal("Changed to Open Platform Mode", Send(client, "PELROLIA DEVICE MODE OPEN PLATFORM, IP=127.0.0.1, PORT=" + m_app.DevicePort, "Mode"));
                    AppFixture.WaitFor(() => m_app.Ui(() => m_app.Form.isDeviceConnected()), 60000);
                    object device = m_app.Field<object>("m_device");
                    // Without a PORT the command is refused, and m_device stays the same object.
                    Assert.Equal("Failed Changed to Open Platform  Mode - wrong parameters", Send(client, "PELROLIA DEVICE MODE OPEN PLATFORM, IP=127.0.0.1", "parameters"));
                    Assert.Same(device, m_app.Field<object>("m_device"));

                    Stopwatch answered = Stopwatch.StartNew();
                    Assert.Equal("Changed to Local Mode", Send(client, "PELROLIA DEVICE MODE LOCAL", "Mode"));
                    // The local-mode reply must arrive within 5000 ms.
                    Assert.True(answered.ElapsedMilliseconds < 5000);
                    Assert.Equal("LTE - Local", m_app.Ui(() => m_app.Form.Text));
                    Assert.Equal("Changed to Technician PC Mode", Send(client, "PELROLIA DEVICE MODE TECH PC, IP=127.0.0.1, PORT=" + m_app.DevicePort, "Mode"));
                    // Technician PC mode stores the location and writes the given port under the
                    // same registry value the listener port used.
                    Assert.Equal("TechnitionPC", CommonUtilities.ReadConnectionManagerKeyFromRegistry("Device Location"));
                    Assert.Equal(m_app.DevicePort.ToString(), CommonUtilities.ReadConnectionManagerKeyFromRegistry("Sockets\\Ports", "ConnectionManager_To_Remote"));
                }
            }
            finally
            {
                // finally brings back technician PC mode, whichever step failed.
                DeviceLocationTests.RestoreTechPc(m_app);
            }
        }

        [Fact]
        public void ShowAndDumpMessagesReachTheWindow()
        {
            // Dump files are named CM_ plus the product plus the part name, in the dump folder;
            // old ones are deleted so the waits only see new files.
            string dumpPrefix = CommonUtilities.getDumpDir() + "\\CM_" + CommonUtilities.getProductOfThisConnectionManager() + "_";
            string[] names = { "ATCommandsPane.txt", "ExtendedInfoImages.jpg", "MainImage.jpg" };
            foreach (string name in names)
                File.Delete(dumpPrefix + name);
            m_app.Ui(() => m_app.Form.Hide());
            // 0xFFFF as the window handle is HWND_BROADCAST, so the message goes to every
            // top-level window.
            Win32Api.PostMessage(new IntPtr(0xFFFF), CommonUtilities.WM_SHOWFIRSTINSTANCE, IntPtr.Zero, IntPtr.Zero);
            AppFixture.WaitFor(() => m_app.Ui(() => m_app.Form.Visible));
            Win32Api.PostMessage(new IntPtr(0xFFFF), CommonUtilities.WM_DUMPDATA, IntPtr.Zero, IntPtr.Zero);
            AppFixture.WaitFor(() => File.Exists(dumpPrefix + "MainImage.jpg"));
            Assert.True(File.Exists(dumpPrefix + "ExtendedInfoImages.jpg"));
            // The hidden extended form is shown for its capture, so a page of the copy holds its light background, not the black screen
            // (any page: Xvfb may map the window only after the first page is copied)
            int pages = m_app.Ui(() => m_app.Field<ExtendedInfoForm>("m_extendedForm").tabControl1.TabCount);
            // Each page has its own horizontal slot, and the pixel 5 in from the slot's left edge
            // and 5 down is sampled. With 4 pages and a width of 800, x is 5, 205, 405 and 605.
            using (Bitmap shot = new Bitmap(dumpPrefix + "ExtendedInfoImages.jpg"))
                Assert.Contains(Enumerable.Range(0, pages), page => shot.GetPixel(page * shot.Width / pages + 5, 5).GetBrightness() > 0.5);
            Assert.True(File.Exists(dumpPrefix + "ATCommandsPane.txt"));
            // The files leave the working folder, where Mono's file dialog would make thumbnails of the images
            foreach (string name in names)
                File.Delete(dumpPrefix + name);
        }
    }

    /// <summary>
    /// A separate collection gives the quitting test its own AppFixture.
    /// </summary>
    [CollectionDefinition("terminate")]
    public class TerminateCollection : ICollectionFixture<AppFixture>
    {
    }

    [Collection("terminate")]
    public class TerminateMessageTests
    {
        private readonly AppFixture m_app;

        public TerminateMessageTests(AppFixture app)
        {
            m_app = app;
        }

        [Fact]
        public void TerminateMessageQuitsProgram()
        {
            // After exitApplication the main form must be disposed and the static quit flag set.
            CommonUtilities.exitApplication();
            AppFixture.WaitFor(() => m_app.Form.IsDisposed);
            Assert.True(MainForm.m_quitApplication);
        }
    }
}
