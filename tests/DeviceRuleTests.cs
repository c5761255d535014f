/*
 * Checks how Device parses AT replies, without a simulator, by giving it CannedDevice as its
 * interface. On each send the fake looks up the trimmed command in its reply table and queues
 * "\r\n" plus that reply, or an OK, for exactly one following receive. The tests cover
 * registration, signal, measurement and PDN activation parsing, and the failure paths of an
 * unconnected RemoteDeviceInterface. The app fixture only supplies the MainForm that Device needs.
 */
using System.Collections.Generic;
using Xunit;

namespace ConnectionMgr.Tests
{
    /// <summary>A device link that answers each command with a fixed reply (OK when none is given)</summary>
    internal class CannedDevice : DeviceInterface
    {
        private readonly Dictionary<string, string> m_replies = new Dictionary<string, string>();
        /// <summary>
        /// Holds the queued reply for one receive; null means nothing is waiting.
        /// </summary>
        private string m_pending;

        /// <summary>
        /// Builds a Device whose interface answers the given command with the given reply and
        /// answers every other command with OK.
        /// </summary>
        public static Device Create(MainForm form, string command, string reply)
        {
            CannedDevice link = new CannedDevice();
            link.m_replies[command] = reply;
            Device device = new Device(form);
            device.setInterface(link);
            return device;
        }

        public override bool sendDataToInterface(string data)
        {
            // Trimming drops the line ending, so a sent "AT+CREG?\r\n" matches the key "AT+CREG?".
            m_pending = m_replies.ContainsKey(data.Trim()) ? "\r\n" + m_replies[data.Trim()] : "\r\nOK\r\n";
            return true;
        }

        public override bool receiveFromDevice(out string response, int recvTimeout)
        {
            response = m_pending;
            // Clearing the field makes a second receive without a new send return false.
            m_pending = null;
            return response != null;
        }

        public override bool isInterfaceConnected() { return true; }
        public override bool connectInterface() { return true; }
        public override void resetInterface() { }
        public override void disconnectIntefrace() { }
        public override void sendResetCommand() { }
        public override void Close() { }
        public override void cancelCurrentRead() { }
    }

    /// <summary>
    /// Joins the "app" collection, so the shared fixture is used and these tests do not run in
    /// parallel with the others in that collection.
    /// </summary>
    [Collection("app")]
    public class DeviceRuleTests
    {
        private readonly AppFixture m_app;

        public DeviceRuleTests(AppFixture app)
        {
            m_app = app;
        }

        /// <summary>
        /// The first three rows are the long form carrying stat, area code and cell id. The last
        /// row has only the mode and stat, so the cell id falls back to "Unknown".
        /// </summary>
        [Theory]
        [InlineData("+CREG: 2, 1, 00C3, 1A2D001\r\n\r\nOK\r\n", 1, "1A2D001")]
        [InlineData("+CREG: 2, 5, 01F4, 2B3E002\r\n\r\nOK\r\n", 5, "2B3E002")]
        [InlineData("+CREG: 2, 3, 0A11, 3C4F003\r\n\r\nOK\r\n", 3, "3C4F003")]
        [InlineData("+CREG: 0,2\r\n\r\nOK\r\n", 2, "Unknown")]
        public void RegistrationParsing(string reply, int stat, string cell)
        {
            CommonUtilities.CREGStat parsed;
            string cellId;
            Assert.True(CannedDevice.Create(m_app.Form, "AT+CREG?", reply).getCregParameters(out parsed, out cellId));
            Assert.Equal((CommonUtilities.CREGStat)stat, parsed);
            Assert.Equal(cell, cellId);
        }

        [Fact]
        public void SignalParsing()
        {
            int rssi, ber, bars;
            string rsrp;
            Assert.True(CannedDevice.Create(m_app.Form, "AT%CSQ", "%CSQ: 20,99,3\r\n\r\nOK\r\n").getSignalStrength(out rssi, out ber, out bars));
            Assert.Equal(new[] { 20, 99, 3 }, new[] { rssi, ber, bars });
            // For RSRP the command sent is AT%MEAS="0"; the first of the reported values, -85, is
            // the result.
            Assert.True(CannedDevice.Create(m_app.Form, "AT%MEAS=\"0\"", "%MEAS: RSRP: Reported = -85,-86,-84\r\n\r\nOK\r\n")
                        .getDeviceMeasurement(Device.MeasurementType.MEAS_RSRP, out rsrp));
            Assert.Equal("-85", rsrp);
        }

        [Fact]
        public void FailedSendsAreReportedAndFreeTheDevice()
        {
            Device device = new Device(m_app.Form);
            // This Device never had an interface set, and the disconnect reports failure.
            Assert.False(device.disconnectFromPlmn(false));
            // A new RemoteDeviceInterface that was never connected reports a failed send.
            Assert.False(new RemoteDeviceInterface(1000, 1000).sendDataToInterface("AT\r\n"));

            // A location without a remote address leaves the interface without endpoint and sockets
            string location = CommonUtilities.ReadConnectionManagerKeyFromRegistry("Device Location");
            // The registry value is swapped only for the constructor call. The finally block
            // restores it before any assertion can fail.
            CommonUtilities.WriteConnectionManagerKeyToRegistry("Device Location", "Hosted Device");
            RemoteDeviceInterface link;
            try
            {
                link = new RemoteDeviceInterface(1000, 1000);
            }
            finally
            {
                CommonUtilities.WriteConnectionManagerKeyToRegistry("Device Location", location);
            }
            Assert.False(link.connectInterface());
            // The test only requires this call to return without throwing on an interface that has
            // no endpoint.
            link.sendResetCommand();
        }

        /// <summary>
        /// An OK reply activates the default PDN, and a CME error does not. The DPDNACT query then
        /// reports 1 or 0 to match.
        /// </summary>
        [Theory]
        [InlineData("OK\r\n", true)]
        [InlineData("+CME ERROR: SIM not inserted\r\n", false)]
        public void ConnectResult(string reply, bool connected)
        {
            string response;
            Assert.Equal(connected, CannedDevice.Create(m_app.Form, "AT%DPDNACT=1", reply).activateDefaultPdn(out response));
            Assert.Equal(connected, CannedDevice.Create(m_app.Form, "AT%DPDNACT?", "%DPDNACT: " + (connected ? 1 : 0) + "\r\n\r\nOK\r\n").isConnectedToPLMN());
        }
    }
}
