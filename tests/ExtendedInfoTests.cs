/*
 * Exercises the extended info window owned by the main form (tabs, docking, polled data, AT
 * terminal, pre-connect configuration, EARFCN checks) and the switch between commercial and
 * developer user modes. Private fields and handlers of ExtendedInfoForm and MainForm are reached
 * by reflection with the ANY flags and used inside Ui calls. UiAsync is used where the call opens
 * a modal box, so the test thread stays free to answer it with AnswerBox. Developer view,
 * configuration controls and the simulator are put back in finally blocks. The second part uses
 * CannedReply, a fake link, to check how an HdkDevice parses extended data replies.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ConnectionMgr.Tests
{
    public class ExtendedInfoTests : IClassFixture<AppFixture>
    {
        /// <summary>
        /// Covers public and non-public instance members, so one lookup works whatever the member's
        /// visibility.
        /// </summary>
        private const BindingFlags ANY = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        private readonly AppFixture m_app;

        public ExtendedInfoTests(AppFixture app)
        {
            m_app = app;
        }

        /// <summary>
        /// Read again on every access, so it returns whichever ExtendedInfoForm the main form holds
        /// at that moment.
        /// </summary>
        private ExtendedInfoForm Ext
        {
            get { return m_app.Ui(() => m_app.Field<ExtendedInfoForm>("m_extendedForm")); }
        }

        private T ExtField<T>(string name)
        {
            ExtendedInfoForm ext = Ext;
            // The cast to T throws when the field holds another type; a missing name gives a null
            // FieldInfo.
            return m_app.Ui(() => (T)typeof(ExtendedInfoForm).GetField(name, ANY).GetValue(ext));
        }

        private string ExtText(string name)
        {
            Control control = ExtField<Control>(name);
            return m_app.Ui(() => control.Text);
        }

        private object CallExt(string method, params object[] args)
        {
            ExtendedInfoForm ext = Ext;
            // Reflection wraps exceptions thrown by the invoked handler in
            // TargetInvocationException. The args must match the handler's parameters.
            return m_app.Ui(() => typeof(ExtendedInfoForm).GetMethod(method, ANY).Invoke(ext, args));
        }

        private static string Reg(string name)
        {
            return CommonUtilities.ReadConnectionManagerKeyFromRegistry(name);
        }

        private void OpenTab(string button, string tab)
        {
            m_app.Click(button);
            // Waits until the window is visible and the named tab is selected, since the click may
            // return before either happens.
            AppFixture.WaitFor(() => m_app.Ui(() => Ext.Visible && Ext.tabControl1.SelectedTab.Text == tab));
        }

        private void AnswerBox(string text, string button)
        {
            // The message box's text is kept in a private msgbox_text field of the nested
            // MessageBoxForm type, not in a control. That field is read only when the dialog is of
            // that type.
            FieldInfo message = typeof(Form).Assembly.GetType("System.Windows.Forms.MessageBox+MessageBoxForm").GetField("msgbox_text", ANY);
            // Takes the first dialog whose control texts, or message field, contain the text, and
            // closes it with the named button.
            ImageUpgradeTests.Close(m_app, m_app.WaitForDialog(f => (m_app.AllText(f) + (message.DeclaringType.IsInstanceOfType(f) ? message.GetValue(f) : "")).Contains(text)), button);
        }

        /// <summary>Developer view without the card reset of the menu path (that one is tested once)</summary>
        private void SetDeveloperView(bool on)
        {
            m_app.Ui(() =>
            {
                // Sets the private flag and calls the view update directly, so the mode switch and
                // card reset of the menu path are not triggered.
                typeof(MainForm).GetField("m_developerMode", ANY).SetValue(m_app.Form, on);
                typeof(MainForm).GetMethod("updateViewAcordingToDeveloperMode", ANY).Invoke(m_app.Form, null);
            });
            // An extra round trip to the UI thread after the view update.
            m_app.Ui(() => { });
        }

        /// <summary>
        /// Clicks the mode item, enters the supervisor password when one is given, confirms the
        /// card restart and waits up to 90000 for the progress dialog to hide and registration to
        /// return.
        /// </summary>
        private void SwitchUserMode(string item, string password)
        {
            m_app.Click(item);
            if (password != null)
            {
                Form box = m_app.WaitForDialog(f => f.Text == "Supervisor Password");
                m_app.Ui(() => { foreach (Control c in box.Controls) if (c is TextBox) c.Text = password; });
                m_app.Answer(box, "OK");
            }
            AnswerBox("Card must be restarted", "Yes");
            m_app.WaitForDialog(f => f.Text == "Reset progress");
            AppFixture.WaitFor(() => m_app.Ui(() => !m_app.Field<Form>("m_progressBarDialogBox").Visible) && m_app.Text("lcregStatus") == "Registered", 90000);
        }

        private void Connect(string expected)
        {
            // The click only starts a connection when the button is enabled and reads "Connect".
            AppFixture.WaitFor(() => m_app.Ui(() => m_app.Field<Button>("bConnect").Enabled) && m_app.Text("bConnect") == "Connect");
            m_app.Click("bConnect");
            AppFixture.WaitFor(() => m_app.Text("bConnect") == expected, 60000);
        }

        private void Disconnect()
        {
            m_app.Click("bConnect");
            // Disconnecting is complete when the button reads "Connect" again and the device is
            // still registered.
            AppFixture.WaitFor(() => m_app.Text("bConnect") == "Connect" && m_app.Text("lcregStatus") == "Registered", 60000);
        }

        [Fact]
        public void DeveloperModeNeedsSupervisorPasswordAndResetsCard()
        {
            int width = m_app.Ui(() => m_app.Form.Width);
            m_app.Click("menuBarDeveloperModeMenuItem");
            Form box = m_app.WaitForDialog(f => f.Text == "Supervisor Password");
            // Every text box of the password dialog gets the wrong password "0000".
            m_app.Ui(() => { foreach (Control c in box.Controls) if (c is TextBox) c.Text = "0000"; });
            m_app.Answer(box, "OK");
            AnswerBox("Sorry, incorrect password!", "OK");
            // A rejected password leaves the stored mode and the hidden developer buttons
            // unchanged.
            Assert.Equal("Commercial", Reg("Device user mode"));
            Assert.False(m_app.Ui(() => m_app.Field<Button>("bAtCommands").Visible));

            SwitchUserMode("developerModeToolStripMenuItem", "1234");
            Assert.Equal("Developer", Reg("Device user mode"));
            Assert.True(m_app.Ui(() => m_app.Field<Button>("bAtCommands").Visible && m_app.Field<Button>("bMenu").Visible));
            // Developer view shows extra buttons and widens the form. Switching back restores the
            // recorded width exactly.
            Assert.True(m_app.Ui(() => m_app.Form.Width) > width);
            Assert.Equal("Change to Commercial Mode", m_app.Ui(() => m_app.Field<ToolStripMenuItem>("menuBarDeveloperModeMenuItem").Text));

            // Leaving developer mode from the menu bar asks for no password, only for the card
            // restart.
            SwitchUserMode("menuBarDeveloperModeMenuItem", null);
            Assert.Equal("Commercial", Reg("Device user mode"));
            Assert.Equal(width, m_app.Ui(() => m_app.Form.Width));
        }

        [Fact]
        public void ButtonsOpenTabsDockedAndRefreshRereadsPolledData()
        {
            OpenTab("bConfiguration", "Configuration");
            OpenTab("bPincode", "Pincode");
            m_app.Click("extendedInfoToolStripMenuItem");
            OpenTab("bExtendedData", "Extended Data");
            // The extended window is docked to the main form's right edge, aligned with its top.
            Assert.Equal(m_app.Ui(() => new Point(m_app.Form.Right, m_app.Form.Top)), m_app.Ui(() => Ext.Location));

            Connect("Disconnect");
            // These values are polled from the simulator after the connection; the wait ends once
            // RSRP and the IP address have arrived.
            AppFixture.WaitFor(() => ExtText("lRsrp") == "-85 dBm" && ExtText("tbIPAddress") == "10.0.0.5");
            Assert.Equal("123", ExtText("lCellId"));
            Assert.Equal("2750", ExtText("lEarfcn"));
            Assert.Equal("7", ExtText("lband"));
            Assert.Equal("-9 db", ExtText("lRsrq"));
            Assert.Equal("18 db", ExtText("lSinr"));
            Assert.Equal("Sim Operator", ExtText("lPLMN"));
            Assert.Equal("internet", ExtText("lAPN"));
            // Throughput fields fill in later than the cell data, so they have their own wait.
            AppFixture.WaitFor(() => ExtText("lReceivedRate") == "250kbp/s" && ExtText("lBytesReceived") != "0b");
            Assert.Equal("100.0kbp/s", ExtText("lRxLimitation"));
            Assert.Contains("DL: 250bp/s", m_app.Ui(() => ExtField<ZedGraph.ZedGraphControl>("zgThroughput").GraphPane.XAxis.Title.Text));

            // Sent with UiAsync so the test thread is not held while the command runs. The Send
            // caption returning marks the end of the command.
            m_app.UiAsync(() => m_app.Form.sendAtCommand("AT%EARFCN=1300"));
            AppFixture.WaitFor(() => m_app.Ui(() => ExtField<Button>("bSendAtCommand").Text) == "Send");
            // A manual refresh must read the new EARFCN, which changes the band from 7 to 3.
            CallExt("bExRefresh_Click", null, EventArgs.Empty);
            AppFixture.WaitFor(() => ExtText("lEarfcn") == "1300");
            Assert.Equal("3", ExtText("lband"));
            Disconnect();
            // After a disconnect the cell id is reset to "None".
            Assert.Equal("None", ExtText("lCellId"));
        }

        [Fact]
        public void AtTerminalSendsTypedCommandsWithHistoryAndCopy()
        {
            SetDeveloperView(true);
            try
            {
                OpenTab("bAtCommands", "At Commands");
                ArrayList captions = new ArrayList();
                // Records the send button caption on each AtCommButtUpdated event.
                MainForm.AtCommButtUpdateHandler record = (s, e) => captions.Add(e.bSendAtCommand.Text);
                m_app.Ui(() => m_app.Form.AtCommButtUpdated += record);
                ListBox log = ExtField<ListBox>("lbCommandsLog");
                TextBox input = ExtField<TextBox>("tbATCommand");
                Button send = ExtField<Button>("bSendAtCommand");
                // Joins the log lines with "|" and returns everything after the last "> command|".
                // The offset skips command.Length + 3 characters. Example: for ">
                // AT+CGSN|351234567890123|OK", at = 0 and Substring(10) gives
                // "351234567890123|OK".
                Func<string, string> replyTo = command => m_app.Ui(() =>
                {
                    string all = string.Join("|", log.Items.Cast<object>().Select(item => item.ToString().Trim()));
                    int at = all.LastIndexOf("> " + command + "|");
                    return at < 0 ? "" : all.Substring(at + command.Length + 3);
                });

                m_app.Ui(() => input.Text = "AT+CGSN");
                // Pressing Enter in the input box sends the command.
                CallExt("tbATCommand_KeyPress", input, new KeyPressEventArgs('\r'));
                AppFixture.WaitFor(() => replyTo("AT+CGSN").StartsWith("351234567890123|OK") && m_app.Ui(() => send.Text) == "Send");
                m_app.Ui(() => send.PerformClick());
                // Across the Enter send and the button click, the handler saw exactly one
                // "Busy..." then "Send" pair.
                Assert.Equal(new object[] { "Busy...", "Send" }, captions.ToArray());
                m_app.Ui(() => { input.Text = "AT+NOSUCH"; send.PerformClick(); });
                AppFixture.WaitFor(() => replyTo("AT+NOSUCH").StartsWith("ERROR") && m_app.Ui(() => send.Enabled));
                // Unsubscribed so the shared main form keeps no handler from this test.
                m_app.Ui(() => m_app.Form.AtCommButtUpdated -= record);

                // Up walks back through history from the newest command; the following Down leaves
                // AT+CGSN in place.
                CallExt("tbATCommand_KeyDown", input, new KeyEventArgs(Keys.Up));
                Assert.Equal("AT+NOSUCH", m_app.Ui(() => input.Text));
                CallExt("tbATCommand_KeyDown", input, new KeyEventArgs(Keys.Up));
                Assert.Equal("AT+CGSN", m_app.Ui(() => input.Text));
                CallExt("tbATCommand_KeyDown", input, new KeyEventArgs(Keys.Down));
                Assert.Equal("AT+CGSN", m_app.Ui(() => input.Text));

                int imei = m_app.Ui(() => log.Items.IndexOf("351234567890123"));
                m_app.Ui(() => { log.ClearSelected(); log.SetSelected(imei, true); });
                CallExt("toolStripCopyLine_Click", null, EventArgs.Empty);
                Assert.Equal("351234567890123", m_app.Ui(() => Clipboard.GetText()));
                // Adds the next log line (OK) to the selection, so "copy selected" joins two
                // lines.
                m_app.Ui(() => log.SetSelected(imei + 1, true));
                CallExt("toolStripCopySelected_Click", null, EventArgs.Empty);
                // Replacing Environment.NewLine makes the comparison independent of the platform's
                // line ending.
                Assert.Equal("351234567890123\r\nOK\r\n", m_app.Ui(() => Clipboard.GetText()).Replace(Environment.NewLine, "\r\n"));
                CallExt("toolStripCopyAll_Click", null, EventArgs.Empty);
                Assert.Contains("> AT+NOSUCH", m_app.Ui(() => Clipboard.GetText()));
                CallExt("clearToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal(0, m_app.Ui(() => log.Items.Count));
                m_app.Ui(() => input.Text = "");
            }
            finally
            {
                SetDeveloperView(false);
            }
        }

        [Fact]
        public void PreConnectSettingsPersistAndAreSentOnConnect()
        {
            SetDeveloperView(true);
            try
            {
                OpenTab("bConfiguration", "Configuration");
                m_app.Ui(() =>
                {
                    ExtField<CheckBox>("cbPreConnectActions").Checked = true;
                    ExtField<RadioButton>("rbEarfcnCommand").Checked = true;
                    ExtField<TextBox>("tDlEarfcn").Text = "4960";
                });
                CancelEventArgs validating = new CancelEventArgs();
                // The validating handler opens a modal box, so it runs through UiAsync while
                // AnswerBox answers it. Cancel is read only after the box is closed.
                m_app.UiAsync(() => typeof(ExtendedInfoForm).GetMethod("tDlEarfcn_Validating", ANY).Invoke(Ext, new object[] { null, validating }));
                AnswerBox("Illegal DL EARFCN value", "OK");
                AppFixture.WaitFor(() => validating.Cancel);
                m_app.Ui(() => ExtField<TextBox>("tDlEarfcn").Text = "1300");
                // The KeyUp handler recomputes the band label from the current text.
                CallExt("tDlEarfcn_KeyUp", null, new KeyEventArgs(Keys.D0));
                Assert.Equal("3", ExtText("lConfigBand"));
                m_app.Ui(() =>
                {
                    ExtField<CheckBox>("cbApn1").Checked = true;
                    ExtField<ComboBox>("cmbApn1IP").SelectedItem = "IPV4V6";
                    ExtField<TextBox>("tApn1Name").Text = "lab.apn";
                    ExtField<CheckBox>("cbAuth1").Checked = true;
                    ExtField<ComboBox>("cmbAuthType1").SelectedItem = "CHAP";
                    ExtField<TextBox>("tUserName1").Text = "user1";
                    ExtField<TextBox>("tPassword1").Text = "secret";
                });
                // The control changes alone have already written these registry values.
                Assert.Equal("1300", Reg("DL EARFCN Value"));
                Assert.Equal("True", Reg("Perform Pre Connect Actions"));
                Assert.Equal("Only send AT command", Reg("Pre Connect Options"));

                // A second ExtendedInfoForm is built to read back the stored APN settings. Its
                // constructor subscribes to the main form's events; an equal delegate over the
                // same target and method removes each one before the form is disposed.
                ExtendedInfoForm next = m_app.Ui(() =>
                {
                    ExtendedInfoForm form = new ExtendedInfoForm(m_app.Form);
                    m_app.Form.ExtInfoUpdated -= (MainForm.ExtInfoUpdateHandler)Delegate.CreateDelegate(typeof(MainForm.ExtInfoUpdateHandler), form, "updateExtDataHandler");
                    m_app.Form.AtCommButtUpdated -= (MainForm.AtCommButtUpdateHandler)Delegate.CreateDelegate(typeof(MainForm.AtCommButtUpdateHandler), form, "updateAtCommButtHandler");
                    return form;
                });
                Assert.Equal("IPV4V6 lab.apn CHAP user1 secret", m_app.Ui(() =>
                {
                    string apn, ip, auth, user, pass, host;
                    next.getAPNParameters(1, out ip, out apn);
                    next.getAPNAuthParameters(1, out auth, out user, out pass, out host);
                    return string.Join(" ", ip, apn, auth, user, pass);
                }));
                m_app.Ui(() => next.Dispose());

                Connect("Disconnect");
                // The simulator's private state shows that the EARFCN and the first APN context
                // were sent on connect.
                Assert.Equal(1300, (int)typeof(ModemSim.ModemSimulator).GetField("m_earfcn", ANY).GetValue(m_app.Sim));
                object ctx = ((IDictionary)typeof(ModemSim.ModemSimulator).GetField("m_contexts", ANY).GetValue(m_app.Sim))[1];
                Func<string, object> sim = name => ctx.GetType().GetField(name).GetValue(ctx);
                Assert.Equal("IPV4V6 lab.apn CHAP user1 secret", string.Join(" ", sim("Type"), sim("Apn"), sim("Auth"), sim("User"), sim("Pass")));
                Disconnect();
            }
            finally
            {
                m_app.Ui(() =>
                {
                    // The check box is re-enabled before it is unchecked, because its Enabled
                    // state may have changed while the test ran.
                    ExtField<CheckBox>("cbPreConnectActions").Enabled = true;
                    ExtField<CheckBox>("cbApn1").Checked = false;
                    ExtField<RadioButton>("rbNone").Checked = true;
                    ExtField<CheckBox>("cbPreConnectActions").Checked = false;
                });
                SetDeveloperView(false);
                // The restart clears the EARFCN and contexts the connect left in the simulator.
                m_app.Sim.Stop();
                m_app.StartSim();
                AppFixture.WaitFor(() => m_app.Text("lcregStatus") == "Registered" && m_app.Text("bConnect") == "Connect", 60000);
            }
        }

        [Fact]
        public void ConfigScriptOptionReportsMissingScript()
        {
            SetDeveloperView(true);
            try
            {
                // Everything runs in one UiAsync call because the connect click opens modal boxes
                // that the test thread must answer.
                m_app.UiAsync(() =>
                {
                    // The Hosted Device mode makes the script radio buttons available.
                    CommonUtilities.m_deviceLocationMode = "Hosted Device";
                    Ext.setScriptRadioBattonsAvailbility(true);
                    ExtField<RadioButton>("rbOnlyScript").Checked = true;
                    ExtField<CheckBox>("cbPreConnectActions").Checked = true;
                    ExtField<TextBox>("tDlEarfcn").Text = "2750";
                    m_app.Field<Button>("bConnect").PerformClick();
                });
                // The second box opens over the first; Mono's dialog disables the first, whose
                // button then takes no click, so the boxes are answered from the top
                AnswerBox("Cell_search script Failed", "OK");
                // The mode is set back before the second box is answered, so the rest of the
                // connect runs in TechPC mode.
                m_app.Ui(() => CommonUtilities.m_deviceLocationMode = "TechnitionPC");
                AnswerBox("Configuration script does not exist", "OK");
                // The connect continues after both boxes, and clicking again leaves a state the
                // finally block can wait out.
                AppFixture.WaitFor(() => m_app.Text("bConnect") != "Connect");
                m_app.Click("bConnect");
            }
            finally
            {
                m_app.Ui(() =>
                {
                    CommonUtilities.m_deviceLocationMode = "TechnitionPC";
                    ExtField<CheckBox>("cbPreConnectActions").Enabled = true;
                    ExtField<RadioButton>("rbNone").Checked = true;
                    ExtField<CheckBox>("cbPreConnectActions").Checked = false;
                    Ext.setScriptRadioBattonsAvailbility(false);
                });
                SetDeveloperView(false);
                AppFixture.WaitFor(() => m_app.Text("bConnect") == "Connect" && m_app.Text("lcregStatus") == "Registered", 60000);
            }
        }

        /// <summary>
        /// A band of -1 marks an illegal EARFCN, for which both labels show "N/A". The other rows
        /// give the band and downlink frequency label expected for each value.
        /// </summary>
        [Theory]
        [InlineData(0, 1, "2,110.0 Mhz")]
        [InlineData(599, 1, "2,169.9 Mhz")]
        [InlineData(1300, 3, "1,815.0 Mhz")]
        [InlineData(2750, 7, "2,620.0 Mhz")]
        [InlineData(38000, 38, "2,595.0 Mhz")]
        [InlineData(65300, 87, "1,464.0 Mhz")]
        [InlineData(4960, -1, "N/A")]
        [InlineData(20000, -1, "N/A")]
        public void DlEarfcnMapsToBandAndFrequency(int earfcn, int band, string frequency)
        {
            ExtendedInfoForm ext = Ext;
            TextBox box = ExtField<TextBox>("tDlEarfcn");
            // The box's text is saved here and written back at the end, so the shared form keeps
            // its configuration.
            string before = m_app.Ui(() => box.Text);
            m_app.Ui(() => box.Text = earfcn.ToString());
            Assert.Equal(band != -1, m_app.Ui(() => ext.isLegalDlEarfcnValues()));
            CallExt("tDlEarfcn_KeyUp", null, new KeyEventArgs(Keys.D0));
            Assert.Equal(band == -1 ? "N/A" : band.ToString(), ExtText("lConfigBand"));
            Assert.Equal(frequency, ExtText("lConfigFreq"));
            m_app.Ui(() => box.Text = before);
        }
    }

    /// <summary>A device link that answers every command with one fixed reply</summary>
    public class CannedReply : DeviceInterface
    {
        public string Reply;
        private bool m_sent;

        public override bool sendDataToInterface(string data) { m_sent = true; return true; }
        public override bool isInterfaceConnected() { return true; }
        public override bool connectInterface() { return true; }
        public override void resetInterface() { }
        public override void disconnectIntefrace() { }
        public override void sendResetCommand() { }
        public override void Close() { }
        public override void cancelCurrentRead() { }

        public override bool receiveFromDevice(out string response, int recvTimeout)
        {
            response = m_sent ? Reply : "";
            m_sent = false;
            return response != "";
        }
    }

    [Collection("app")]
    public class ExtendedDataParsingTests
    {
        private readonly AppFixture m_app;

        public ExtendedDataParsingTests(AppFixture app)
        {
            m_app = app;
        }

        private Device DeviceAnswering(string reply)
        {
            // The parsing is checked on an HdkDevice.
            Device device = new HdkDevice(m_app.Form);
            device.setInterface(new CannedReply { Reply = reply });
            return device;
        }

        /// <summary>
        /// The last two rows ask for a type the reply does not carry. Parsing then fails and the
        /// value is "N/A".
        /// </summary>
        [Theory]
        [InlineData((int)Device.MeasurementType.MEAS_RSRP, "\r\n%MEAS: RSRP: Reported = -85,-86,-84\r\n\r\nOK\r\n", "-85")]
        [InlineData((int)Device.MeasurementType.MEAS_RSRQ, "\r\n%MEAS: RSRQ: Reported = -9,-10,-8\r\n\r\nOK\r\n", "-9")]
        [InlineData((int)Device.MeasurementType.MEAS_SINR, "\r\n%MEAS: SINR: Reported = 18,17,19\r\n\r\nOK\r\n", "18")]
        [InlineData((int)Device.MeasurementType.MEAS_RSRP, "\r\n%MEAS: RSRQ: Reported = -9,-10,-8\r\n\r\nOK\r\n", null)]
        [InlineData((int)Device.MeasurementType.MEAS_SINR, "\r\nOK\r\n", null)]
        public void MeasurementTakesFirstReportedValue(int type, string reply, string expected)
        {
            string value;
            Assert.Equal(expected != null, DeviceAnswering(reply).getDeviceMeasurement((Device.MeasurementType)type, out value));
            Assert.Equal(expected ?? "N/A", value);
        }

        [Fact]
        public void TrafficCountersAndAmbrLimitsAreRead()
        {
            double rx, tx, rxRate, txRate, rxLimit, txLimit;
            // The counter values are returned as plain numbers, with no unit conversion. The same
            // holds for the kbps limits below.
            Assert.True(DeviceAnswering("\r\n%COUNT: PDM\r\nRX total number of bytes: 31250\r\nTX total number of bytes: 10000\r\n" +
                                        "RX Throughput: 250\r\nTX Throughput: 80\r\n\r\nOK\r\n").getTrafficCounters(out rx, out tx, out rxRate, out txRate));
            Assert.Equal(new double[] { 31250, 10000, 250, 80 }, new[] { rx, tx, rxRate, txRate });
            Assert.True(DeviceAnswering("\r\n%STATUS: AMBR\r\nAPN-AMBR downlink: 100000 kbps\r\nAPN-AMBR uplink: 50000 kbps\r\nOK\r\n")
                        .getOperatorLimitation(out rxLimit, out txLimit));
            Assert.Equal(new double[] { 100000, 50000 }, new[] { rxLimit, txLimit });
        }

        /// <summary>
        /// Bandwidth code 5 maps to "20 Mhz". Code 7 has no mapping and is passed through
        /// unchanged.
        /// </summary>
        [Theory]
        [InlineData("5", "20 Mhz")]
        [InlineData("7", "7")]
        public void CellConfigurationMapsBandwidthCode(string code, string bandwidth)
        {
            string duplex, mode, width, earfcn, cell;
            Assert.True(DeviceAnswering("\r\n%PCONI:\r\nduplexing mode: FDD\r\nTransmission mode: TM3 Open Loop\r\nBandwidth: " + code +
                                        "\r\nEARFCN: 2750\r\nPhysical Cell ID: 123\r\n\r\nOK\r\n")
                        .getUeBandConfiguration(out duplex, out mode, out width, out earfcn, out cell));
            Assert.Equal("FDD|TM3 Open Loop|" + bandwidth + "|2750|123", string.Join("|", duplex, mode, width, earfcn, cell));
        }
    }
}
