/*
 * Drives the image-upgrade flow of the running program and checks what reaches the simulated
 * device. startUpgrade writes a random file of the given size, walks the confirmation and Open
 * dialogs, and returns the bytes so a test can compare them with m_app.Sim.Image. The tests then
 * wait for whichever success, progress or error dialog follows. Close and MessageText are internal
 * static so other test classes reuse them for Mono's modal boxes. The class is in the "app"
 * collection, so it shares that collection's AppFixture and its tests run one after another with
 * the other classes there.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ConnectionMgr.Tests
{
    [Collection("app")]
    public class ImageUpgradeTests
    {
        private readonly AppFixture m_app;

        public ImageUpgradeTests(AppFixture app)
        {
            m_app = app;
        }

        /// <summary>
        /// Seeding Random with the size gives each size the same bytes on every run, and naming the
        /// file after the size keeps files of different sizes apart. The returned array is the
        /// image the device is expected to end up with.
        /// </summary>
        private byte[] startUpgrade(int size)
        {
            byte[] image = new byte[size];
            new Random(size).NextBytes(image);
            string file = Path.Combine(m_app.Folder, "image-" + size + ".bin");
            File.WriteAllBytes(file, image);

            // Mono's file dialog deadlocks when it is answered while its thread makes thumbnails of
            // the image files it lists: it opens in this folder, which holds none
            m_app.Ui(() => m_app.Field<OpenFileDialog>("ofdUpgradeImage").InitialDirectory = m_app.Folder);
            m_app.Click("upgradeImageToolStripMenuItem");
            // The dialogs come in a fixed order: the Open dialog appears only after the upgrade
            // confirmation is answered Yes.
            Close(m_app, m_app.WaitForDialog(f => f.Text == "Starting upgrade process"), "Yes");
            Form fileDialog = m_app.WaitForDialog(f => f.Text == "Open");
            // The path is typed into the dialog's editable combo box instead of being picked from
            // the list.
            m_app.Ui(() => findCombo(fileDialog).Text = file);
            Close(m_app, fileDialog, "Open");
            return image;
        }

        /// <summary>
        /// Depth-first search for the first editable (DropDown) combo box. A ComboBox with another
        /// style is passed over, and its children are not searched, because the ?? only recurses
        /// when the child is not a ComboBox. Returns null when no such box exists.
        /// </summary>
        private static ComboBox findCombo(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                ComboBox combo = child as ComboBox ?? findCombo(child);
                if (combo != null && combo.DropDownStyle == ComboBoxStyle.DropDown)
                    return combo;
            }
            return null;
        }

        /// <summary>Mono's message box draws its text itself, so it is read from the form</summary>
        internal static string MessageText(AppFixture app, Form box)
        {
            // The private field msgbox_text of the box is read by reflection, inside app.Ui like
            // the other form accesses here.
            return app.Ui(() => (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box));
        }

        /// <summary>Answers a modal dialog and waits for its modal loop to end (Mono pumps queued calls while hiding it)</summary>
        internal static void Close(AppFixture app, Form dialog, string button)
        {
            app.Answer(dialog, button);
            // Waiting for Modal to turn false keeps the next step from running while the dialog's
            // modal loop is still ending.
            AppFixture.WaitFor(() => !app.Ui(() => dialog.Modal));
        }

        private string failureText()
        {
            // Failures in these tests are reported in the box titled Connection Manager Error; its
            // text is read before OK closes it.
            Form box = m_app.WaitForDialog(f => f.Text == "Connection Manager Error");
            string text = MessageText(m_app, box);
            Close(m_app, box, "OK");
            return text;
        }

        /// <summary>
        /// The simulator is stopped first, and the test waits for isDeviceConnected to go false, so
        /// the program has noticed the old simulator before the new one starts. The last wait, up
        /// to 60000 ms, lasts until the device reconnects and shows as Registered.
        /// </summary>
        private void restartSim(params string[] options)
        {
            m_app.Sim.Stop();
            AppFixture.WaitFor(() => !m_app.Ui(() => m_app.Form.isDeviceConnected()));
            m_app.StartSim(options);
            AppFixture.WaitFor(() => m_app.Ui(() => m_app.Form.isDeviceConnected()) && m_app.Text("lcregStatus") == "Registered", 60000);
        }

        [Theory]
        [InlineData(1)]
        [InlineData(1024)]
        [InlineData(3000)]
        public void UpgradeSendsTheFileInPacketsAndAsksForRestart(int size)
        {
            // The sizes cover a single byte, exactly 1024 bytes, and 3000, which is not a multiple
            // of 1024.
            byte[] image = startUpgrade(size);

            Form done = m_app.WaitForDialog(f => f.Text == "Image upgraded successfully");
            Assert.Contains("Do you wish to restart card?", MessageText(m_app, done));
            // A byte-for-byte comparison shows that every packet arrived, in order.
            Assert.Equal(image, m_app.Sim.Image);
            Close(m_app, done, "No");
        }

        [Fact]
        public void CancelStopsTheUpload()
        {
            // At 20000000 bytes the upload runs long enough to see progress and press Cancel
            // before it ends.
            byte[] image = startUpgrade(20000000);

            Form progress = m_app.WaitForDialog(f => f.Text == "Upgrade in progress");
            ProgressBar bar = m_app.Ui(() => (ProgressBar)progress.Controls["pbConnection"]);
            // A value above zero means some data was sent before the cancel.
            AppFixture.WaitFor(() => m_app.Ui(() => bar.Value) > 0);
            Assert.Equal(ProgressBarStyle.Blocks, m_app.Ui(() => bar.Style));
            Close(m_app, progress, "Cancel");

            string text = failureText();
            Assert.Contains("Failed to upgrade image.", text);
            Assert.Contains("Due to Cancel request.", text);
            // The device keeps part of the image: at least one byte and fewer than all of them.
            Assert.InRange(m_app.Sim.Image.Length, 1, image.Length - 1);
        }

        [Fact]
        public void DeviceErrorMidwayFailsTheUpgrade()
        {
            // A 1024-byte flash on the simulator makes the 3000-byte image run out of room
            // partway, which the device reports as memory full.
            restartSim("--flash-size", "1024");
            try
            {
                startUpgrade(3000);

                string text = failureText();
                Assert.Contains("Failed to upgrade image.", text);
                Assert.Contains("Error loading to card chunk.2\n+CME ERROR: memory full", text);
                // An image length of exactly 1024 shows that the chunks before the failure were
                // written.
                Assert.Equal(1024, m_app.Sim.Image.Length);
            }
            finally
            {
                // Restarting with no options puts back the default simulator, so later tests in
                // the collection see a registered device.
                restartSim();
            }
        }

        [Theory]
        [InlineData("\r\n%DNLPK: 512\r\n\r\nOK\r\n", 512)]
        [InlineData("\r\n%DNLPK: 2,1024\r\n\r\nOK\r\n", 1024)]
        [InlineData("\r\n+CME ERROR: operation not allowed\r\n", -1)]
        public void PacketSizeIsTheLastNumberOfTheReply(string reply, int size)
        {
            // For example, "%DNLPK: 2,1024" yields 1024, the last number, and an error reply
            // yields -1.
            Assert.Equal(size, VersionTests.ReplyDevice(m_app, reply).getPacketSizeToWrite());
        }
    }
}
