/*
 * Tests version reporting through the running app's menus and message boxes, and through a
 * device's reply parsers fed fixed modem replies. ReplyDevice pairs an HdkDevice with the
 * ReplyInterface stub, so readVersion and getUeBands parse a canned string.
 */
using System.Windows.Forms;
using Xunit;

namespace ConnectionMgr.Tests
{
    [Collection("app")]
    public class VersionTests
    {
        private readonly AppFixture m_app;

        public VersionTests(AppFixture app)
        {
            m_app = app;
        }

        /// <summary>Answers every read with one fixed reply, for the reply parsers in Device</summary>
        private class ReplyInterface : DeviceInterface
        {
            private string m_reply;

            public ReplyInterface(string reply)
            {
                m_reply = reply;
            }

            public override bool receiveFromDevice(out string response, int recvTimeout)
            {
                response = m_reply ?? "";
                // Clearing here makes every later call return an empty response and false.
                m_reply = null;
                return response != "";
            }

            /// <summary>
            /// The remaining overrides report success or do nothing, so the device never touches
            /// real hardware.
            /// </summary>
            public override bool sendDataToInterface(string data) { return true; }
            public override bool isInterfaceConnected() { return true; }
            public override bool connectInterface() { return true; }
            public override void resetInterface() { }
            public override void disconnectIntefrace() { }
            public override void sendResetCommand() { }
            public override void Close() { }
            public override void cancelCurrentRead() { }
        }

        internal static Device ReplyDevice(AppFixture app, string reply)
        {
            // The device is built on the fixture's form, then its interface is replaced by the
            // stub before any parser runs.
            Device device = new HdkDevice(app.Form);
            device.setInterface(new ReplyInterface(reply));
            return device;
        }

        [Fact]
        public void VersionsAndAboutShowWhatTheDeviceReports()
        {
            m_app.Click("menuBarShowVersionsMenuItem");
            // Each dialog is matched by its title and closed with OK before the next menu item is
            // clicked.
            Form box = m_app.WaitForDialog(f => f.Text == "Version info");
            Assert.Contains("Current firmware version:\tMODEMSIM_01_00_00", ImageUpgradeTests.MessageText(m_app, box));
            ImageUpgradeTests.Close(m_app, box, "OK");

            m_app.Click("menuBarAboutMenuItem");
            box = m_app.WaitForDialog(f => f.Text == "LTE Card Info");
            string text = ImageUpgradeTests.MessageText(m_app, box);
            Assert.Contains("IMSI number\t\t001010123456789", text);
            Assert.Contains("IMEI number\t\t351234567890123", text);
            Assert.Contains("Supported Bands:\t\t3,7,20", text);
            ImageUpgradeTests.Close(m_app, box, "OK");
        }

        /// <summary>
        /// Per these cases, only the first reply yields true; a version word of 04.05.06 and an
        /// ERROR reply both fail and leave No Card detected in the out value.
        /// </summary>
        [Theory]
        [InlineData("\r\n%VER:\r\nMAC Package Version: MODEM_04_05\r\nPHY Version: 1_2\r\n\r\nOK\r\n", true, "MODEM_04_05")]
        [InlineData("\r\n%VER:\r\nMAC Package Version: 04.05.06\r\n\r\nOK\r\n", false, "No Card detected")]
        [InlineData("\r\nERROR\r\n", false, "No Card detected")]
        public void ReadVersionTakesTheMacPackageWord(string reply, bool ok, string version)
        {
            string read;
            Assert.Equal(ok, ReplyDevice(m_app, reply).readVersion(out read));
            Assert.Equal(version, read);
        }

        /// <summary>
        /// Expected bands keep the carriage return from the reply's CRLF ending; the Bands: and
        /// Band = forms both pass, and a reply with no bands line gives false and an empty string.
        /// </summary>
        [Theory]
        [InlineData("\r\n%GETCFG: BAND\r\nBands: 3,7,20\r\n\r\nOK\r\n", true, "3,7,20\r")]
        [InlineData("\r\nBand = 1 3\r\n\r\nOK\r\n", true, "1 3\r")]
        [InlineData("\r\n%GETCFG: BAND\r\n\r\nOK\r\n", false, "")]
        public void GetUeBandsTakesTheRestOfTheBandsLine(string reply, bool ok, string bands)
        {
            string read;
            Assert.Equal(ok, ReplyDevice(m_app, reply).getUeBands(out read));
            Assert.Equal(bands, read);
        }
    }
}
