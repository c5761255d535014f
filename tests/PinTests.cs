/*
 * Exercises PIN handling end to end. The simulator is restarted with the PIN lock on or without a
 * SIM, the tests answer the PIN, PUK and change dialogs the program opens, and they check the PIN
 * menu, the labels and the simulator's stored PIN. MenuState opens the PIN menu and writes each
 * item as its text followed by + or -. Tests that restart the simulator restore the default one in
 * finally and wait for registration, so the next test starts from a connected device. The last
 * theories skip the window: Replies feeds fixed AT replies to an HdkDevice so Device's parsers can
 * be checked on their own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ConnectionMgr.Tests
{
    public class PinTests : IClassFixture<AppFixture>
    {
        private readonly AppFixture m_app;

        public PinTests(AppFixture app)
        {
            m_app = app;
        }

        /// <summary>
        /// Matches a dialog of type T whose text contains the prompt. For example, "Remaining
        /// retries: 2" tells a second PIN attempt apart from the first.
        /// </summary>
        private Form WaitFor<T>(string text) where T : Form
        {
            return m_app.WaitForDialog(f => f is T && m_app.AllText(f).Contains(text));
        }

        private void Type(Form dialog, string control, string text)
        {
            // Find searches nested controls too; [0] takes the first match, so the control name
            // must exist in the dialog.
            m_app.Ui(() => dialog.Controls.Find(control, true)[0].Text = text);
        }

        private bool OkEnabled(Form dialog)
        {
            return m_app.Ui(() => dialog.Controls.Find("bOK", true)[0].Enabled);
        }

        /// <summary>
        /// Answers without waiting for the dialog to close; the caller's next WaitFor picks up
        /// whatever dialog follows.
        /// </summary>
        private void AnswerPin(string prompt, string pin)
        {
            Form dialog = WaitFor<InputPinCodeDialog>(prompt);
            Type(dialog, "tPinCode", pin);
            m_app.Answer(dialog, "OK");
        }

        private string MessageText(Form form)
        {
            // Returns "" for any form without msgbox_text, so the predicate can be tried against
            // every open form while waiting.
            return form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(form) as string ?? "";
        }

        private Form MessageBox(string text)
        {
            return m_app.WaitForDialog(f => MessageText(f).Contains(text));
        }

        private void CloseMessageBox(string text)
        {
            Form box = MessageBox(text);
            m_app.Answer(box, "OK");
            // Waits until the box has left Application.OpenForms, so a later MessageBox search
            // cannot find the same box again.
            AppFixture.WaitFor(() => m_app.Ui(() => !Application.OpenForms.Cast<Form>().Contains(box)));
        }

        private void ChangePin(string oldPin, string newPin)
        {
            m_app.Click("changePINCodeToolStripMenuItem");
            Form dialog = WaitFor<ChangePinCodeDialog>("Current PIN Code");
            Type(dialog, "tCurrPinCode", oldPin);
            Type(dialog, "tNewPinCode", newPin);
            Type(dialog, "tConfirmPinCode", newPin);
            m_app.Answer(dialog, "OK");
            // Waiting until the dialog is hidden makes sure OK was taken before the caller checks
            // the result.
            AppFixture.WaitFor(() => !m_app.Ui(() => dialog.Visible));
        }

        private string SimPin()
        {
            // Reads the simulator's private m_pin to confirm that a change reached the device, not
            // only the window.
            return (string)typeof(ModemSim.ModemSimulator).GetField("m_pin", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(m_app.Sim);
        }

        /// <summary>
        /// For example, "PIN Information+;Enable PIN Usage+;Enter PIN Code-;Change PIN Code-;"
        /// means only Enter and Change are disabled. The menu is closed again inside the same call,
        /// so the next click starts from a closed menu.
        /// </summary>
        private string MenuState()
        {
            m_app.Click("bPin");
            return m_app.Ui(() =>
            {
                string state = "";
                foreach (ToolStripItem item in m_app.Field<ContextMenuStrip>("cmsPinManagment").Items)
                    state += item.Text + (item.Enabled ? "+" : "-") + ";";
                m_app.Field<ContextMenuStrip>("cmsPinManagment").Close();
                return state;
            });
        }

        private bool ConnectEnabled()
        {
            return m_app.Ui(() => m_app.Field<Button>("bConnect").Enabled);
        }

        private bool LimitedService()
        {
            return m_app.Ui(() => m_app.Field<bool>("m_limitedService"));
        }

        /// <summary>
        /// Does not wait; callers wait for the state they need, such as a PIN dialog or the
        /// missing-SIM label.
        /// </summary>
        private void RestartSim(params string[] options)
        {
            m_app.Sim.Stop();
            m_app.StartSim(options);
        }

        private void RestoreSim()
        {
            RestartSim();
            // Waits up to 60000 ms for SIM inserted, Registered and an enabled Connect button,
            // which is the state the other tests start from.
            AppFixture.WaitFor(() => m_app.Text("lUsimStatus") == "SIM inserted" && m_app.Text("lcregStatus") == "Registered" && ConnectEnabled(), 60000);
        }

        [Fact]
        public void LockedSimAsksPinByItselfThenPukUnlocks()
        {
            try
            {
                // With the lock on, the program opens the PIN dialog by itself, without a menu
                // click.
                RestartSim("--pin-lock", "on");
                Form dialog = WaitFor<InputPinCodeDialog>("Please Enter PIN Code");
                Type(dialog, "tPinCode", "123");
                // A three-digit PIN keeps OK disabled, and the four-digit one below lets it be
                // pressed.
                Assert.False(OkEnabled(dialog));
                Type(dialog, "tPinCode", "1111");
                m_app.Answer(dialog, "OK");
                // 1111 is wrong, so the dialog returns showing 2 retries and the incorrect-PIN
                // message.
                dialog = WaitFor<InputPinCodeDialog>("Remaining retries: 2");
                Assert.Contains("Incorrect PIN Code!", m_app.AllText(dialog));
                m_app.Answer(dialog, "Cancel");
                // After the cancel, the menu updates some time later: Disable PIN Usage and Change
                // PIN Code are disabled, and the program stays in limited service.
                AppFixture.WaitFor(() => MenuState() == "PIN Information+;Disable PIN Usage-;Enter PIN Code+;Change PIN Code-;");
                Assert.True(LimitedService());

                m_app.Click("enterPINCodeToolStripMenuItem");
                // Two more wrong PINs use up the retries, 2 and then 1, after which the PUK dialog
                // opens with 10 PUK retries.
                AnswerPin("Remaining retries: 2", "1111");
                AnswerPin("Remaining retries: 1", "2222");
                dialog = WaitFor<InputPukCodeDialog>("Failed to enter SIM PIN number");
                Assert.Contains("Remaining retries: 10", m_app.AllText(dialog));
                Type(dialog, "tPukCode", "11111111");
                Type(dialog, "tNewPinCode", "4321");
                Type(dialog, "tConfirmPinCode", "4321");
                m_app.Answer(dialog, "OK");
                // The first PUK was wrong and left 9 retries; the second one is accepted, which
                // the wait below shows.
                dialog = WaitFor<InputPukCodeDialog>("Remaining retries: 9");
                Type(dialog, "tPukCode", "12345678");
                Type(dialog, "tNewPinCode", "4321");
                Type(dialog, "tConfirmPinCode", "4321");
                m_app.Answer(dialog, "OK");
                // Success ends limited service and enables Connect again.
                AppFixture.WaitFor(() => !LimitedService() && ConnectEnabled());
                Assert.Equal("Connect", m_app.Text("bConnect"));
            }
            finally
            {
                // Restarting without options turns the lock back off.
                RestoreSim();
            }
        }

        [Fact]
        public void PinMenuEnablesShowsChangesAndDisablesPin()
        {
            // The test starts with PIN usage disabled; enabling it asks for the PIN under a prompt
            // that shows the current usage.
            Assert.Equal("PIN Information+;Enable PIN Usage+;Enter PIN Code-;Change PIN Code-;", MenuState());
            m_app.Click("enablePINUsageToolStripMenuItem");
            AnswerPin("PIN Code usage: Disabled", "1234");
            AppFixture.WaitFor(() => MenuState() == "PIN Information+;Disable PIN Usage+;Enter PIN Code-;Change PIN Code+;");

            m_app.Click("pINInformationToolStripMenuItem");
            // With the PIN in use, the information lists 3 PIN retries and 10 PUK retries.
            string info = m_app.Ui(() => MessageText(MessageBox("PIN is in use.")));
            Assert.Contains("Pin Status:  READY", info);
            Assert.Contains("PIN retry counter:\t3", info);
            Assert.Contains("PUK retry counter:\t10", info);
            CloseMessageBox("PIN is in use.");

            // A wrong current PIN must show a failure box; only the next change, with the right
            // PIN, reaches the simulator.
            ChangePin("9999", "4321");
            CloseMessageBox("Fail to update PIN Code");
            ChangePin("1234", "4321");
            AppFixture.WaitFor(() => SimPin() == "4321");
            // Changing back to 1234 and disabling usage leave the simulator as the other tests
            // expect.
            ChangePin("4321", "1234");
            AppFixture.WaitFor(() => SimPin() == "1234");
            m_app.Click("enablePINUsageToolStripMenuItem");
            AnswerPin("PIN Code usage: Enabled", "1234");
            AppFixture.WaitFor(() => MenuState() == "PIN Information+;Enable PIN Usage+;Enter PIN Code-;Change PIN Code-;");
        }

        [Fact]
        public void SimStatusShowsMissingSim()
        {
            try
            {
                RestartSim("--sim", "no");
                AppFixture.WaitFor(() => m_app.Text("lUsimStatus") == "SIM not inserted!", 60000);
                // The missing-SIM status is also shown in red.
                Assert.Equal(System.Drawing.Color.Red, m_app.Ui(() => m_app.Field<Label>("lUsimStatus").ForeColor));
            }
            finally
            {
                RestoreSim();
            }
        }

        /// <summary>
        /// Answers Yes to the named reset prompt and then waits twice: first for
        /// m_resetCardInProccess to turn on, then for it to turn off with the device connected and
        /// chip init complete. Waiting for the start first keeps the second wait from passing on
        /// the state from before the reset. The reset timeout timer must be off afterwards.
        /// </summary>
        private void ResetCard(string caption)
        {
            m_app.Answer(m_app.WaitForDialog(f => f.Text == caption), "Yes");
            AppFixture.WaitFor(() => m_app.Ui(() => m_app.Field<bool>("m_resetCardInProccess")), 60000);
            AppFixture.WaitFor(() => m_app.Ui(() => !m_app.Field<bool>("m_resetCardInProccess") && m_app.Field<bool>("m_isDeviceConnected") && m_app.Field<bool>("m_systemInitChipComplete")), 60000);
            Assert.False(m_app.Ui(() => m_app.Field<Timer>("tResetTimeoutTimer").Enabled));
        }

        /// <summary>
        /// Opens the title-bar menu to check that the item reads Enable or Disable as expected,
        /// closes the menu, then clicks the item. Each toggle ends in a card reset prompt.
        /// </summary>
        private void ToggleSimSimulator(string item)
        {
            m_app.Click("bMenu");
            AppFixture.WaitFor(() => m_app.Ui(() => m_app.Field<ToolStripItem>("enableSimSimulatorToolStripMenuItem").Text) == item);
            m_app.Ui(() => m_app.Field<ContextMenuStrip>("cmTitleBarMenu").Close());
            m_app.Click("enableSimSimulatorToolStripMenuItem");
            ResetCard("USIM Simulator Status Updated");
        }

        [Fact]
        public void SimSimulatorIsSwitchedOnAndOffInDeveloperMode()
        {
            try
            {
                RestartSim("--sim", "no");
                AppFixture.WaitFor(() => m_app.Text("lUsimStatus") == "SIM not inserted!", 60000);
                m_app.Click("developerModeToolStripMenuItem");
                Form password = m_app.WaitForDialog(f => f.Text == "Supervisor Password");
                // The password is typed into the dialog's second control.
                m_app.Ui(() => password.Controls[1].Text = "1234");
                m_app.Answer(password, "OK");
                // Entering developer mode resets the card as well.
                ResetCard("User Mode Changed");

                ToggleSimSimulator("Enable Sim Simulator");
                AppFixture.WaitFor(() => m_app.Text("lUsimStatus") == "* SIM Simulator *", 60000);
                ToggleSimSimulator("Disable Sim Simulator");
                AppFixture.WaitFor(() => m_app.Text("lUsimStatus") == "SIM not inserted!", 60000);

                m_app.Click("developerModeToolStripMenuItem");
                ResetCard("User Mode Changed");
                // Leaving developer mode hides bMenu again.
                Assert.False(m_app.Ui(() => m_app.Field<Button>("bMenu").Visible));
            }
            finally
            {
                RestoreSim();
            }
        }

        /// <summary>Answers each AT command with a fixed reply, to drive Device's parsers</summary>
        private class Replies : DeviceInterface
        {
            /// <summary>
            /// Keys are commands without surrounding whitespace. Each reply is wrapped in CRLF and
            /// each | becomes CRLF, so "+CPIN: READY||OK" becomes CRLF, +CPIN: READY, CRLF, CRLF,
            /// OK, CRLF.
            /// </summary>
            private readonly Dictionary<string, string> m_replies = new Dictionary<string, string>();
            /// <summary>
            /// Holds the reply to the last command until it is read once.
            /// </summary>
            private string m_pending = "";

            public Replies(params string[] commandsAndReplies)
            {
                // Arguments come as command/reply pairs; a repeated command keeps its last reply.
                for (int i = 0; i < commandsAndReplies.Length; i += 2)
                    m_replies[commandsAndReplies[i]] = "\r\n" + commandsAndReplies[i + 1].Replace("|", "\r\n") + "\r\n";
            }

            public override bool sendDataToInterface(string data)
            {
                // Any command without a canned reply gets a plain ERROR reply.
                m_pending = m_replies.ContainsKey(data.Trim()) ? m_replies[data.Trim()] : "\r\nERROR\r\n";
                return true;
            }

            public override bool receiveFromDevice(out string response, int recvTimeout)
            {
                // Hands out the pending reply once and clears it, so a second read returns false
                // as if nothing had arrived.
                response = m_pending;
                m_pending = "";
                return response != "";
            }

            public override bool isInterfaceConnected() { return true; }
            public override bool connectInterface() { return true; }
            public override void resetInterface() { }
            public override void disconnectIntefrace() { }
            public override void sendResetCommand() { }
            public override void Close() { }
            public override void cancelCurrentRead() { }
        }

        private Device DeviceAnswering(params string[] commandsAndReplies)
        {
            // An HdkDevice is built on the main form and given Replies in place of a real
            // interface.
            Device device = new HdkDevice(m_app.Form);
            device.setInterface(new Replies(commandsAndReplies));
            return device;
        }

        [Theory]
        [InlineData("+CPIN: READY||OK", "READY")]
        [InlineData("+CPIN: SIM PIN||OK", "REQ_PIN")]
        [InlineData("+CPIN: SIM PUK||OK", "REQ_PUK")]
        [InlineData("+CME ERROR: SIM not inserted", "INVALID")]
        public void CpinReplyGivesPinStatus(string reply, string expected)
        {
            // For example, "+CPIN: SIM PIN" maps to REQ_PIN, and a CME error maps to INVALID.
            Assert.Equal(expected, DeviceAnswering("AT+CPIN?", reply).checkPinStatus().ToString());
        }

        [Theory]
        [InlineData("%CPININFO: 2,9,3,10||OK", true, "1", "2", "9")]
        [InlineData("+CME ERROR: SIM not inserted", false, "1", "", "")]
        public void PinInfoRepliesGiveUsageAndCounters(string reply, bool ok, string inUse, string pin, string puk)
        {
            string gotInUse, gotPin, gotPuk;
            // The usage query and the counters are separate commands. With %CPININFO: 2,9,3,10 the
            // PIN and PUK counters come out as 2 and 9. An error reply returns false with both
            // counters empty, while usage still reads 1 from the CLCK reply.
            Device device = DeviceAnswering("AT+CLCK=\"SC\",2", "+CLCK: 1||OK", "AT%CPININFO", reply);
            Assert.Equal(ok, device.getPinInfo(out gotInUse, out gotPin, out gotPuk));
            Assert.Equal(new[] { inUse, pin, puk }, new[] { gotInUse, gotPin, gotPuk });
        }

        [Theory]
        [InlineData("REAL USIM", "0", "REAL_SIM_ACTIVE")]
        [InlineData("REAL USIM DEACTIVATED", "0", "REAL_SIM_DEACTIVATED")]
        [InlineData("USIM SIMULATOR", "1", "SIM_SIMULATOR")]
        [InlineData("USIM SIMULATOR", "0", "NO_SIM")]
        [InlineData("REMOTE USIM", "0", "REMOTE_USIM")]
        [InlineData("NO USIM", "1", "NO_SIM")]
        public void UsimStatusReplyGivesSimKind(string status, string simulatorCfg, string expected)
        {
            // USIM SIMULATOR counts as SIM_SIMULATOR only when USIM_SIMULATOR is 1; with 0 it
            // reads as NO_SIM, and NO USIM stays NO_SIM even with 1.
            CommonUtilities.SimStatus got;
            Device device = DeviceAnswering("AT%STATUS=\"USIM\"", "%STATUS: USIM: " + status + "||OK",
                                            "AT%GETCFG=\"USIM_SIMULATOR\"", "%GETCFG: \"USIM_SIMULATOR\",\"" + simulatorCfg + "\"||OK");
            Assert.True(device.getUsimStatus(out got));
            Assert.Equal(expected, got.ToString());
        }
    }
}
