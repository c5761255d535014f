/*
 * Handles the main form's menu commands and runs the device work behind them on BackgroundWorkers.
 * Menu handlers on the UI thread call m_device directly or start a worker. The workers shown here
 * make blocking device calls, store results in shared fields such as m_plmnList, m_connectedToPlmn
 * and the SIM status fields, and post UI changes through invoke_ methods built on BeginInvoke.
 * Their RunWorkerCompleted handlers restore the form, push m_extData to listeners and re-enable
 * polling. Card start-up runs bgwCardStatus first, which starts bgwEnableConnect to wait for chip
 * initialisation before Connect is enabled, and the periodic poll spreads its queries over timer
 * ticks.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Management;
using System.Threading;
using System.Net.Sockets;
using System.IO;
using System.Text.RegularExpressions;
using System.Collections.Generic;

using System.Net.NetworkInformation;
using System.ComponentModel;
using System.Text;

namespace ConnectionMgr
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Toggles developer mode, but only after the user agrees to restart the card. Answering No
        /// leaves the mode and the device untouched.
        /// </summary>
        private void developerModeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only the switch into developer mode is gated by the supervisor check; leaving
            // developer mode needs no permission.
            if (m_developerMode == false)
            {
                if (isSupervisorActionsPermitted() == false)
                    return;
            }


            DialogResult result = MessageBox.Show(this, "Card must be restarted to complete transition.\n\nDo you wish to restart card?", "User Mode Changed",MessageBoxButtons.YesNo);
            if ( result == DialogResult.Yes )
            {
                // The flag is flipped before the view update and the reset, so both see the new
                // mode.
                m_developerMode = !m_developerMode;
                if (m_developerMode == false)
                {
                    // Leaving developer mode also turns off an active SIM simulator, because the
                    // simulator menu is only meant for developer mode; the SIM label is set to the
                    // not-inserted state at once, without waiting for the next poll.
                    if (m_deviceSimEnabled == true)
                    {
                        m_device.enableSimSimulator(false);
                        enableSimSimulatorToolStripMenuItem.Text = "Enable Sim Simulator";
                        lUsimStatus.Text = "SIM not inserted!";
                        lUsimStatus.ForeColor = Color.Red;
                    }
                }

                // The view is rearranged first, then the card reset completes the transition.
                updateViewAcordingToDeveloperMode();
                invoke_resetCard();
                
            }
        }

        /// <summary>
        /// Brings the simulator menu text in line with m_deviceSimEnabled. If the simulator is
        /// found enabled outside developer mode, it is switched off on the device and the menu text
        /// is left as it was instead of offering Disable.
        /// </summary>
        private void updateSimSimulatorMenu()
        {
            if (m_deviceSimEnabled == true)
            {
                if (m_developerMode == false)
                {
                    m_device.enableSimSimulator(false);
                    lUsimStatus.Text = "SIM not inserted!";
                    lUsimStatus.ForeColor = Color.Red;
                }
                else
                    enableSimSimulatorToolStripMenuItem.Text = "Disable Sim Simulator";
            }
            else
                enableSimSimulatorToolStripMenuItem.Text = "Enable Sim Simulator";
        }

        /// <summary>
        /// The menu text is the only record of the current choice: text containing Enable means the
        /// click turns the simulator on. The device is changed even if the user then declines the
        /// restart, and updateSimStatus refreshes the display in both cases.
        /// </summary>
        private void enableSimSimulatorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // we need to set it to opposite
            if (enableSimSimulatorToolStripMenuItem.Text.IndexOf("Enable") != -1)
                m_device.enableSimSimulator(true);
            else
                m_device.enableSimSimulator(false);

            DialogResult result = MessageBox.Show(this, "Card must be restarted to complete transition.\n\nDo you wish to restart card?","USIM Simulator Status Updated", MessageBoxButtons.YesNo);
            if ( result == DialogResult.Yes )
            {
                invoke_resetCard();
            }
            updateSimStatus();
        }
        
        /// <summary>
        /// Stores the auto connect choice in the registry under Auto Connect Mode so it persists,
        /// then mirrors it in m_systemAutoConnect for the running session.
        /// </summary>
        private void setCMConnectMode(bool autoConnect)
        {
            CommonUtilities.WriteConnectionManagerKeyToRegistry("Auto Connect Mode", autoConnect);
            m_systemAutoConnect = autoConnect;
        
        }

        private void automaticConnectModeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The item has CheckOnClick set, so Checked already holds the new state when Click
            // fires.
            setCMConnectMode(automaticConnectModeToolStripMenuItem.Checked);
        }

        /// <summary>
        /// Runs off the UI thread. A disconnected device shows an error and returns early;
        /// otherwise it asks the device to disconnect and then checks isConnectedToPLMN every 300
        /// ms, ending only when the device reports it is no longer connected.
        /// m_timerIsActiveSemaphore is released on both the early return and the normal end.
        /// </summary>
        private void bgwRunDisconnect_DoWork(object sender, DoWorkEventArgs e)
        {
            if (isDeviceConnected() == false)
            {
                invoke_ShowErrorMessageBox("Device not connected");
                m_timerIsActiveSemaphore.Release();
                return;
            } 
            m_device.disconnectFromPlmn(true);

            // This sample, taken right after the request, is what the completion handler later
            // reads.
            m_connectedToPlmn = m_device.isConnectedToPLMN();

            while (m_device.isConnectedToPLMN() == true)
            {
                System.Threading.Thread.Sleep(300);
            }

            m_timerIsActiveSemaphore.Release();
        }

        /// <summary>
        /// Runs on the UI thread after the disconnect worker. Whatever the outcome, it clears
        /// m_connectedToPlmn, re-enables both context menus, resumes polling and clears the
        /// registration label.
        /// </summary>
        private void bgwRunDisconnect_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            restoreMainForm(DialogResult.OK);
            if (e.Error != null)
            {
                invoke_ShowErrorMessageBox("CM: Error while disconnect:\n" + e.Error.ToString());
            }
            if (e.Cancelled == false)
            {
                if (m_connectedToPlmn == true)
                {
                }
            }
            m_connectedToPlmn = false;
            cmsTrayIcon.Enabled = true;
            cmTitleBarMenu.Enabled = true;
            enablePolling();
            lcregStatus.Text = "";
        }
        
        
        /// <summary>
        /// Stops the polling timer and flips both the tray menu and the menu bar label to Enable
        /// Polling, so the toggle handler reads the new state. ExtInfoUpdated is invoked directly,
        /// so a handler must be attached before this runs.
        /// </summary>
        private void setPollingDisabled()
        {
            m_pollingEnabled = false;
            tPollingTimer.Enabled = false;
            disablePollingToolStripMenuItem.Text = "Enable Polling";
            menuBarDisablePollingMenuItem.Text = "Enable Polling";
            m_extData.lConnectionStatus = POLLING_DISABLED_TEXT;
            ExtInfoUpdated.Invoke(this, m_extData);
        }

        /// <summary>
        /// Asks the device service, through its text message channel, to show the LTE manager
        /// window.
        /// </summary>
        private void lTEManagerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            sendMessageToDeviceService("Please show LTE manager");
        }

        private void startDisablePolling()
        {
            setPollingDisabled();
            lcregStatus.Text = POLLING_DISABLED_TEXT;
            // A blue status text keeps its colour; any other colour is turned red to mark polling
            // as stopped.
            if (lcregStatus.ForeColor == Color.Blue)
                ;
            else
            lcregStatus.ForeColor = Color.Red;
        }

        /// <summary>
        /// Resets the timer Interval to REGULAR_POLLING_TIME before enabling it, so polling resumes
        /// at the regular rate even if another path changed the interval. Both menu labels go back
        /// to Disable Polling.
        /// </summary>
        private void startEnablePolling()
        {
            tPollingTimer.Interval = MainForm.REGULAR_POLLING_TIME;
            m_pollingEnabled = true;
            tPollingTimer.Enabled = true;
            disablePollingToolStripMenuItem.Text = "Disable Polling";
            menuBarDisablePollingMenuItem.Text = "Disable Polling";
        }

        private void disablePollingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The label doubles as the state: Disable Polling on the menu means polling is
            // currently running.
            if (disablePollingToolStripMenuItem.Text == "Disable Polling")
            {
                startDisablePolling();
            } else
            {
                startEnablePolling();
            }
        }

        private void showVersionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string versionInfo = "";
            string packageReleaseVer = "2013.05.09";
            string connectionMgrVer = "01.28.05.02";


            // The firmware version is only read from a connected device; an empty reply or no
            // device shows No card detected.
            if (isDeviceConnected() == true)
            {
                m_device.readVersion(out versionInfo);
            }
            if (versionInfo == "")
            {
                versionInfo = "No card detected";
            }
            MessageBox.Show(  "ObreMex version:    \t" + connectionMgrVer
                            + "\n\nPackage release date: \t" + packageReleaseVer
                            + "\n\nCurrent firmware version:\t" + versionInfo, "Version info", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Docks the extended form against the right edge of the main form. TopMost is set and then
        /// cleared so the form comes to the front without staying above other windows.
        /// </summary>
        private void extendedInfoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (m_extendedForm != null)
            {
                m_extendedForm.Location = new Point(Location.X + this.Width, Location.Y);
                m_extendedForm.TopMost = true;
                m_extendedForm.Show() ;
                m_extendedForm.TopMost = false;
            }
        }

        private void pbSignalStrength_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Keeps the docked extended form following the main form while it is visible.
        /// </summary>
        private void MainForm_Move(object sender, EventArgs e)
        {
            if ((m_extendedForm != null) && (m_extendedForm.Visible == true))
            {
                m_extendedForm.Location = new Point(Location.X + this.Width, Location.Y);
            }
        }

        private void resetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            invoke_resetCard();
        }

        /// <summary>
        /// Runs the network search off the UI thread. Setting e.Cancel makes the completion handler
        /// see Cancelled and close the search dialog instead of filling it.
        /// </summary>
        private void bgwRunSearch_DoWork(object sender, DoWorkEventArgs e)
        {
            if (isDeviceConnected() == false)
            {
                invoke_ShowErrorMessageBox("Device not connected");
                return;
            }

            // Developer mode runs its own connect commands before searching; if they fail, their
            // response text is shown and the search is cancelled.
            if (m_developerMode)
            {
                String out_response;
                if (!runDeveloperConnectCommands(out out_response))
                {
                    e.Cancel = true;
                    invoke_ShowErrorMessageBox(out_response);

                    return;
                }

                // The first search after card initialisation (bgwCardStatus sets m_firstSearch)
                // waits one medium receive timeout in 20 slices, checking for cancellation after
                // each. Example: a 10000 ms timeout gives 20 sleeps of 500 ms; integer division
                // makes a timeout under 20 ms sleep 0 ms each time.
                if (m_firstSearch)
                {
                    for (int i = 0; i < 20; i++)
                    {
                        System.Threading.Thread.Sleep(m_device.getMediumRecvTimeout() / 20);

                        if (bgwRunSearch.CancellationPending == true)
                        {
                            e.Cancel = true;
                            return;
                        }
                    }
                    m_firstSearch = false;
                }
            }

            // Cancellation is checked before and after the PLMN query, because that query can take
            // a long time and the user may cancel the dialog meanwhile.
            if (bgwRunSearch.CancellationPending == true)
            {
                e.Cancel = true;
                return;
            }
            // Fills the shared m_plmnList, which the completion handler and completeSearchingPlmn
            // read later on the UI thread.
            if (m_device.getAvailablePlmnList(out m_plmnList) == false)
            {
                invoke_ShowErrorMessageBox("Device Failed to Search Network");
                e.Cancel = true;
                return;
            }
            if (bgwRunSearch.CancellationPending == true)
            {
                e.Cancel = true;
                return;
            }
        }

        /// <summary>
        /// On success the list is handed to the still-open search dialog and the hourglass is
        /// hidden, leaving the choice to the user. On cancel the dialog is hidden and the main form
        /// restored. Polling resumes in both cases, since startSearchingPlmn stopped the timer.
        /// </summary>
        private void bgwRunSearch_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

            if (!e.Cancelled)
            {
                m_searchDialog.BuildPlmnList(m_plmnList);
                m_searchDialog.SetHourGlassVisibilty(false);
            }
            else
            {
                m_searchDialog.Hide();
                restoreMainForm(DialogResult.Cancel);
            }

            enablePolling();
        


            
        }

        /// <summary>
        /// Drives an interactive search: it disables Connect, shows the searching text, stops
        /// polling, starts bgwRunSearch and then blocks in the modal search dialog, which the
        /// worker's completion fills while it is shown. Returns false only when the user cancels.
        /// </summary>
        private Boolean startSearchingPlmn(bool silent)
        {
            Boolean ok = bConnect.Enabled;
            invoke_enableConnect(false, CONECT_TEXT);
            lcregStatus.Text = SEARCHING_TEXT;
            lcregStatus.ForeColor = Color.Peru;

            // Waits on the UI thread until a previous search worker finishes, because
            // RunWorkerAsync throws if the worker is still busy. The worker's completion is a UI
            // message, so messages are handled while waiting.
            while (bgwRunSearch.IsBusy == true)
            {
                // Waits on the UI thread for a previous search to finish, because RunWorkerAsync
                // throws while the worker is busy; DoEvents lets the worker's completion message
                // be handled during the wait.
                Application.DoEvents();
                Thread.Sleep(10);
            }

            // The polling timer is stopped so polling device queries do not run alongside the
            // search.
            tPollingTimer.Enabled = false;

            bgwRunSearch.RunWorkerAsync();
            m_searchDialog.ClearPlmnList();
            m_searchDialog.SetHourGlassVisibilty(true);
            m_searchDialog.StartPosition = FormStartPosition.CenterParent;
            DialogResult result = m_searchDialog.ShowDialog(this);
            if (result == DialogResult.OK)
            {
                m_plmnName = m_searchDialog.getSelectedPlmn();
                // Dialog entries are expected to carry a suffix starting with " (" that is cut off
                // to leave the network name, e.g. "Net A (x)" becomes "Net A". An entry without "
                // (" makes IndexOf return -1 and Remove throw.
                m_plmnName = m_plmnName.Remove(m_plmnName.IndexOf(" ("));
                // Mode 4 is one of the values that bgwCardStatus_RunWorkerCompleted later shows as
                // Manual PLMN.
                connectToNetwork(4);
            }
            else if (result == DialogResult.Cancel)
            {
                // Cancel first aborts the AT command in progress on the device, then asks the
                // worker to stop, and gives Connect back to the user.
                m_device.cancelCurrentAtCommand();
                bgwRunSearch.CancelAsync();
                invoke_enableConnect(true, CONECT_TEXT);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Non-interactive end of a search: it takes the first listed network instead of asking the
        /// user, connects to it, and reports the result as text over the VCOM socket when one is
        /// connected.
        /// </summary>
        private void completeSearchingPlmn()
        {
            m_manualConnectFromSocket = false;
            m_plmnName = m_searchDialog.getFirstPlmnInList();
            // An empty search result or an empty first name sends the failure text and returns
            // without connecting.
            if ((m_plmnList.Count == 0) || (m_plmnName == ""))
            {
                if (m_clientSocketToVCom != null)
                {
                    if (m_clientSocketToVCom.Connected == true)
                    {
                        Byte[] cmdToSend = System.Text.Encoding.ASCII.GetBytes("\nFailed To Manually connected\n");
                        m_clientSocketToVCom.Send(cmdToSend);
                    }
                }
                return;
            }
            m_plmnName = m_plmnName.Remove(m_plmnName.IndexOf(" ("));
            connectToNetwork(4);
            if (m_clientSocketToVCom != null)
            {
                if (m_clientSocketToVCom.Connected == true)
                {
                    Byte[] cmdToSend = System.Text.Encoding.ASCII.GetBytes("\nManually connected to [ " + m_plmnName + " ]\n");               
                    m_clientSocketToVCom.Send(cmdToSend);
                }
            }
        }

        /// <summary>
        /// Scrolls a long network name one character left every tick. The first tick seeds the
        /// buffer with the label text plus four spaces, so repeats are separated by a gap, e.g.
        /// "ABC    " becomes "BC    A" and then "C    AB".
        /// </summary>
        private void tScrollPlmnName_Tick(object sender, EventArgs e)
        {
            if (m_scrollPlmn == null)
                m_scrollPlmn = lPlmnMode.Text + "    ";
            m_scrollPlmn = m_scrollPlmn.Substring(1, m_scrollPlmn.Length - 1) + m_scrollPlmn.Substring(0,1);
            lPlmnMode.Text = m_scrollPlmn;
        }

        private void setPlmnModeText(string newText)
        {
            // Clearing the buffer makes the next scroll tick reseed from the new text instead of
            // continuing to rotate the old name.
            m_scrollPlmn = null;
            lPlmnMode.Text = newText;
            // Only texts longer than 26 characters scroll; shorter ones stay still and stop any
            // scrolling in progress.
            if (lPlmnMode.Text.Length > 26)
                tScrollPlmnName.Enabled = true;
            else
                tScrollPlmnName.Enabled = false;

        }

        /// <summary>
        /// Switches the device to automatic network selection off the UI thread; the completion
        /// handler then updates the mode label and restores the form.
        /// </summary>
        private void bwgSetAutomaticConnectionMode_DoWork(object sender, DoWorkEventArgs e)
        {
            m_device.setConnectionToAutomaticPlmnMode();
        }

        private void bwgSetAutomaticConnectionMode_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            setPlmnModeText(AUTOMATIC_PLMN_SELECTION_TEXT);
            restoreMainForm(DialogResult.OK);
        }

        /// <summary>
        /// One-shot timeout for a card reset: the timer disables itself on the first tick. If the
        /// reset is still flagged, the card status is checked again; when the flag is still set
        /// afterwards and the device answers, the reset is reported as failed. The flag is then
        /// cleared and the tray Connect and Reset items are restored.
        /// </summary>
        private void tResetTimeoutTimer_Tick(object sender, EventArgs e)
        {

            tResetTimeoutTimer.Enabled = false;
            if (m_resetCardInProccess == true)
            {
                checkAndUpdateCardStatus();
                if ((m_resetCardInProccess == true) && (isDeviceConnected()))
                {
                    invoke_ShowErrorMessageBox("Reset process failed");
                }
                m_resetCardInProccess = false;
                restoreMainForm(DialogResult.OK);
                tsmiConnect.Enabled = bConnect.Enabled;
                tsmiReset.Enabled = true;
            }
        }

        
        /// <summary>
        /// Finds the IPv6 address of the modem's network adapter and returns true when found;
        /// ipV6Address stays None otherwise.
        /// </summary>
        public bool getIpV6Address(out string ipV6Address)
        {
            ipV6Address = "None";

            try
            {
                // The registry value is used as a regular expression against each adapter
                // description, so characters with a regex meaning in it act as patterns.
                String cdcDeviceName = CommonUtilities.ReadFromLocalRegistry("Device Information", "Cdc Name");

                Regex nameRegex = new Regex(cdcDeviceName);
                NetworkInterface[] n = NetworkInterface.GetAllNetworkInterfaces();
                foreach (NetworkInterface nif in n)
                {
                    // check the interface using regular expression
                    Match nameMatch = nameRegex.Match(nif.Description);
                    if (nameMatch.Success == true)
                    {
                        UnicastIPAddressInformationCollection coll = nif.GetIPProperties().UnicastAddresses;
                        // PhysicalAddress.ToString gives the address as hex digits without
                        // separators; characters from position 8 on are lowercased and used as the
                        // required ending of the address. Example: MAC 001122AABBCC gives bbcc,
                        // which matches an address such as 2001:db8::aa:bbcc.
                        String interfaceMAC = nif.GetPhysicalAddress().ToString().Substring(8).ToLower();
                        for (int j = 0; j < coll.Count; j++)
                        {
                            if (coll[j].Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6)
                            {
                                if (coll[j].Address.ToString().EndsWith(interfaceMAC))
                                {
                                    ipV6Address = coll[j].Address.ToString();
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any exception, such as a missing registry value or an address shorter than 8
                // characters, makes the lookup report false.
                return false;
            }

            return false;
        }

        private void invoke_updateDeviceStatus()
        {
            // BeginInvoke queues the update on the UI thread and returns at once, so the polling
            // worker does not wait for it.
            this.BeginInvoke(new updateDeviceStatusDelegate(updateDeviceStatus));
        }

        /// <summary>
        /// Enables the Device Mode menu, which starts disabled, and sets the on/off and flight mode
        /// labels and the flight icon from the device's current mode. If the mode cannot be read or
        /// is not one of the three handled values, the labels stay as they were.
        /// </summary>
        private void updateDeviceStatus()
        {
            deviceModeToolStripMenuItem.Enabled = true;
            UInt32 cfunValue;
            if (m_device.getCfunCurrValue(false, out cfunValue) == true)
            {
                switch (cfunValue)
                {
                    case CommonUtilities.DEVICE_MODE_DETACHED:
                        {
                            switchDeviceOnOffToolStripMenuItem.Text = "Switch On Device";
                            enterFlightModeToolStripMenuItem.Text = "Enter Flight Mode";
                            pbFlightIcon.Visible = false;
                            // A detached device after a failed connection attempt gives Connect
                            // back to the user and clears the failure flag, so this happens once
                            // per failure.
                            if (m_lastConnectionAttemptFailed == true)
                            {
                                m_lastConnectionAttemptFailed = false;
                                invoke_enableConnect(true, CONECT_TEXT);
                            }
                            break;
                        }
                    case CommonUtilities.DEVICE_MODE_ATTACHED:
                        {
                            switchDeviceOnOffToolStripMenuItem.Text = "Switch Off Device";
                            enterFlightModeToolStripMenuItem.Text = "Enter Flight Mode";
                            pbFlightIcon.Visible = false;
                            break;
                        }
                    case CommonUtilities.DEVICE_MODE_FLIGHT_MODE:
                        {
                            switchDeviceOnOffToolStripMenuItem.Text = "Switch On Device";
                            enterFlightModeToolStripMenuItem.Text = "Exit Flight Mode";
                            pbFlightIcon.Visible = true;
                            break;
                        }
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Toggles power from the device's current mode: detached or flight mode attaches and
        /// enables Connect, attached detaches. The menu labels are then refreshed from the device.
        /// </summary>
        private void switchDeviceOnOffToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UInt32 cfunValue;

            if (m_device.getCfunCurrValue(false, out cfunValue) == true)
            {
                switch (cfunValue)
                {
                    case CommonUtilities.DEVICE_MODE_DETACHED:
                    case CommonUtilities.DEVICE_MODE_FLIGHT_MODE:
                        {
                            m_device.attachDevice();
                            invoke_enableConnect(true, CONECT_TEXT);
                            break;
                        }
                    case CommonUtilities.DEVICE_MODE_ATTACHED:
                        {
                            m_device.detachDevice();
                            
                            break;
                        }
                    default:
                        break;
                }
            }
            updateDeviceStatus();
        }

        /// <summary>
        /// Enters flight mode from detached or attached and disables Connect. Leaving flight mode
        /// attaches the device and starts bgwEnableConnect, which enables Connect only once the
        /// chip reports initialisation complete.
        /// </summary>
        private void enterFlightModeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UInt32 cfunValue;

            if (m_device.getCfunCurrValue(false, out cfunValue) == true)
            {
                switch (cfunValue)
                {
                    case CommonUtilities.DEVICE_MODE_DETACHED:
                    case CommonUtilities.DEVICE_MODE_ATTACHED:
                        {
                            m_device.enterFlightMode();
                            invoke_enableConnect(false, CONECT_TEXT);
                            break;
                        }
                    case CommonUtilities.DEVICE_MODE_FLIGHT_MODE:
                        {
                            m_device.attachDevice();
                            if (bgwEnableConnect.IsBusy == false)
                            {
                                bgwEnableConnect.RunWorkerAsync();
                            }
                            break;
                        }
                    default:
                        break;

                }
            }
            updateDeviceStatus();
        }
        
        /// <summary>
        /// Runs one polling cycle off the UI thread. m_pollingTimerTicks spreads the work over
        /// ticks: traffic every 3rd tick, signal every 6th, SIM every POLL_SIM_STATUS_PERIOD and
        /// statistics every POLL_CONNECTED_STATISTICS_PERIOD while connected. Example: on tick 6
        /// both traffic and signal are queried.
        /// </summary>
        private void bgwPollStatus_DoWork(object sender, DoWorkEventArgs e)
        {
            if (isDeviceConnected())
            {
                if (m_pollingTimerTicks % 3 == 0)
                {
                    invoke_pollPeriodicTrafficInfo();
                }

                // In OpenPlatform and AndroidTablet modes the rest of the cycle runs only on ticks
                // that are multiples of POLL_OP_DEVICE_STATUS_PERIOD; traffic polling above still
                // runs every 3rd tick.
                if (((CommonUtilities.m_deviceLocationMode == "OpenPlatform") || (CommonUtilities.m_deviceLocationMode == "AndroidTablet")) 
                && (m_pollingTimerTicks % POLL_OP_DEVICE_STATUS_PERIOD != 0) )
                        return;

                bool deviceFound;

                // A device that does not answer the AT check is reported as disconnected and the
                // rest of the cycle is skipped.
                if (m_device.checkATresponseOK(out deviceFound, false) == false)
                {
                    Debug.WriteLine("pollConnectionStatus : Device Not Responding");
                    reportDeviceNotConnected();
                }
                else
                {
                        // The device mode menu is refreshed on every full cycle, except in
                        // OpenPlatform mode, where it is refreshed only on every 60th tick.
                        if (CommonUtilities.m_deviceLocationMode != "OpenPlatform")
                            invoke_updateDeviceStatus();
                        else if ((m_pollingTimerTicks % 60) == 0)
                            invoke_updateDeviceStatus();

                        string plmnString = "";
                        CommonUtilities.CREGStat iRegStatus = CommonUtilities.CREGStat.UNKNOWN;
                        if (m_device.getCregParameters(out iRegStatus, out plmnString) == true)
                        {
                            invoke_updateRegistrationStatus(iRegStatus, plmnString);
                        }
                        if ((m_pollingTimerTicks % POLL_SIM_STATUS_PERIOD) == 0)
                        {
                            String pinStatus;
                            // These SIM fields are written here on the worker thread and then
                            // evaluated on the UI thread by checkUsimStatus.
                            m_device.getUsimStatus(out m_deviceNewSimStatus);
                            m_device.getPinInfo(out pinStatus, out m_devicePinCounter, out m_devicePukCounter);
                            m_device.isSimSimSimulatorEnabled(out m_deviceSimEnabled);
                            m_devicePinStatus = m_device.checkPinStatus();
                            invoke_checkUsimStatus();
                        }
                        if ((m_pollingTimerTicks % 6) == 0)
                        {
                            
                                invoke_pollSignalStrength();
                        }

                        // Refreshed on every full cycle; other code, such as the wait loop in
                        // setAutomaticPlmnSelectionMode, relies on this field.
                        m_connectedToPlmn = m_device.isConnectedToPLMN();
                        if (m_connectedToPlmn == true)
                        {
                            m_extendedForm.invoke_setPreConnectActions(false, false);
                            bool checkChipStatus = false;
                            if (m_pollingTimerTicks % POLL_CONNECTED_STATISTICS_PERIOD == 0)
                            {
                                invoke_pollPeriodicStatistics();
                                invoke_pollPeriodicIPInfo();
                            }
                        }
                }
            }
            else
            {
                // With no device, only a card status check is queued, which can start card
                // initialisation again.
                invoke_checkAndUpdateCardStatus();
                return;
            }
        }

        /// <summary>
        /// Runs on the UI thread after each poll: it updates the connected or disconnected display,
        /// pushes m_extData to listeners and clears the timer-busy flag read through isTimerIsBusy.
        /// </summary>
        private void bgwPollStatus_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            invoke_showConnectedOrDisconnected();
            ExtInfoUpdated.Invoke(this, m_extData);
            setTimerIsBusy(false);
        }

        /// <summary>
        /// Card start-up: opens the device interface, checks that it answers AT commands, then
        /// reads SIM status and network mode and starts bgwEnableConnect. Each failure sets
        /// e.Cancel and marks the USB link down.
        /// </summary>
        private void bgwCardStatus_DoWork(object sender, DoWorkEventArgs e)
        {
            if (m_device.connectIntefrace() == false)
            {
                Debug.WriteLine("bgwCardStatus_DoWork - DEVICE_NOT_FOUND_TEXT");
                // A blue status text is left as it is; otherwise the not-found text is shown.
                if (lcregStatus.ForeColor == Color.Blue)
                    ;
                else
                invoke_updateCregStatus(DEVICE_NOT_FOUND_TEXT);
                setUsbConnectedStatus(false);
                e.Cancel = true;
                return;
            }
            
            
            Debug.WriteLine("bgwCardStatus_DoWork - INITIALIZING_TEXT");
            invoke_updateCregStatus(INITIALIZING_TEXT);
            // These controls are set on the UI thread, like the invoked status updates around them.
            BeginInvoke((MethodInvoker)delegate
            {
                lcregStatus.ForeColor = Color.Red;
                bConnect.Enabled = false;
            });
            bool deviceFound;

            if (m_device.checkATresponseOK(out deviceFound, true) == false)
            {
                // deviceFound separates a device that is present but not answering (error text)
                // from one that is missing (not-found text).
                if (deviceFound == true)
                {
                    invoke_updateCregStatus(DEVICE_ERROR_TEXT);
                }
                else
                {
                    invoke_updateCregStatus(DEVICE_NOT_FOUND_TEXT);
                }
                setUsbConnectedStatus(false);
                e.Cancel = true;
                return;
            }
            if (isLocalDevice())
                m_device.synchronizeResponses();
            // Start-up resets the chip-ready flag and makes the next developer search wait one
            // receive timeout before querying.
            m_systemInitChipComplete = false;
            m_firstSearch = true;
            setUsbConnectedStatus(true);

            m_device.getUsimStatus(out m_deviceNewSimStatus);
            invoke_checkUsimStatus();

            m_device.getPlmn(out m_deviceConnectMode, out m_devicePlmnName);
            if (bgwEnableConnect.IsBusy == false)
                bgwEnableConnect.RunWorkerAsync();
        }

        /// <summary>
        /// Runs even after a cancelled start-up, but the mode label, polling and script options are
        /// only touched when the device is connected. Mode 1 or 4 shows Manual PLMN and mode 0
        /// automatic selection; any other value leaves the label unchanged.
        /// </summary>
        private void bgwCardStatus_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (isDeviceConnected())
            {
                if (m_deviceConnectMode == 1 ||
                    m_deviceConnectMode == 4)
                    setPlmnModeText("Manual PLMN ");
                else if (m_deviceConnectMode == 0)
                    setPlmnModeText(AUTOMATIC_PLMN_SELECTION_TEXT);
                enablePolling();
                if (isLocalDevice())
                {
                    // The script radio buttons are offered only on a local device whose UE control
                    // directory contains cell_search.py.
                    if (File.Exists(CommonUtilities.getUeControlDir() + "cell_search.py") == true)
                        m_extendedForm.setScriptRadioBattonsAvailbility(true);
                    else
                        m_extendedForm.setScriptRadioBattonsAvailbility(false);
                }
            }
            ExtInfoUpdated.Invoke(this, m_extData);
            Debug.WriteLine("showConneD_TEXT");
            // Clearing the busy flag at the end lets the next card status update start.
            setUpdateCardBusy(false);
        }

        
        /// <summary>
        /// Sends a user AT command and waits for a reply ending in OK or ERROR. Holding
        /// m_timerIsActiveSemaphore for the whole exchange keeps it from overlapping other work
        /// that takes the same semaphore.
        /// </summary>
        private void bgwSendCommand_DoWork(object sender, DoWorkEventArgs e)
        {
            string response_string = "";
            tPollingTimer.Enabled = false;
            m_timerIsActiveSemaphore.WaitOne();

            // If the send fails, response_string stays empty and only the terminating zero byte is
            // forwarded.
            if (m_device.sendCommandToDevice(m_commandToSend, true) == true)
            {
                m_device.readResponseFromDevice(m_commandToSend, m_device.ERROR_OR_OK_REGEXP, out response_string, true);
            } 
            m_timerIsActiveSemaphore.Release();

            invoke_enablePolling();
                try
                {
                    

                    if (m_clientSocketToVCom != null)
                    {
                        if (m_clientSocketToVCom.Connected == true)
                        {
                            // The reply goes back over the VCOM socket with a trailing zero byte,
                            // and m_waitResponseFromChip is then set so anything waiting on the
                            // chip's reply can continue. Socket errors are only logged.
                            Byte[] cmdToSend = System.Text.Encoding.ASCII.GetBytes(response_string + "\0");
                            try
                            {
                                m_clientSocketToVCom.Send(cmdToSend);
                                m_waitResponseFromChip.Set();
                            } catch (Exception) {Debug.WriteLine("SendCommandThread: 1-Empty Exception"); }

                        }
                    }
                }
                catch (Exception) { Debug.WriteLine("SendCommandThread: 2-Empty Exception"); }
        }

        /// <summary>
        /// Releases m_sendThreadSemaphore so another command can be sent, and resets the Send
        /// button on the AT command display before telling its listeners.
        /// </summary>
        private void bgwSendCommand_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            m_sendThreadSemaphore.Release();
            m_atCommandsDisplay.bSendAtCommand.Text = "Send";
            m_atCommandsDisplay.bSendAtCommand.Enabled = true;
            AtCommButtUpdated.Invoke(this, m_atCommandsDisplay);
        }

        /// <summary>
        /// The timer-busy flag is read and written under a lock because polling workers and UI
        /// handlers use it from different threads.
        /// </summary>
        public bool isTimerIsBusy()
        {
            Boolean flag;

            lock (m_timerIsBusyLock)
            {
                flag = m_timerIsBusy;
            }
            return flag;
        }

        private void setTimerIsBusy(bool value)
        {
            lock (m_timerIsBusyLock)
            {
                m_timerIsBusy = value;
            }
        }

        /// <summary>
        /// Same locked pattern for the card-update flag, which bgwCardStatus_RunWorkerCompleted
        /// clears.
        /// </summary>
        public bool isUpdateCardBusy()
        {
            Boolean flag;

            lock (m_updateCardBusyLock)
            {
                flag = m_updateCardBusy;
            }
            return flag;
        }

        private void setUpdateCardBusy(bool value)
        {
            lock (m_updateCardBusyLock)
            {
                m_updateCardBusy = value;
            }
        }

        /// <summary>
        /// Waits for the chip to finish initialising, checking every REGULAR_POLLING_TIME, and
        /// gives up quietly if the device disappears meanwhile. Then it refreshes SIM status and
        /// marks initialisation complete.
        /// </summary>
        private void bgwEnableConnect_DoWork(object sender, DoWorkEventArgs e)
        {
            while ( m_device.isInitChipComplete() == false )
            {
                if (isDeviceConnected() == false)
                    return;
                System.Threading.Thread.Sleep(REGULAR_POLLING_TIME);
            }

            m_device.getUsimStatus(out m_deviceNewSimStatus);
            invoke_checkUsimStatus();

            m_systemInitChipComplete = true;

            // Outside developer mode the device is attached automatically unless it is in flight
            // mode; a failed attach sets m_limitedService, and nothing in this method clears it
            // again.
            if (m_developerMode == false)
            {
                UInt32 cfunValue;

                if (m_device.getCfunCurrValue(false, out cfunValue) == true)
                {
                    if (cfunValue != CommonUtilities.DEVICE_MODE_FLIGHT_MODE)
                    {
                        Boolean noError = m_device.attachDevice();
                        if ((m_limitedService == false) && (noError == false))
                        {
                            m_limitedService = true;
                        }
                    }
                }
            }
            
            // Connect is enabled and the PIN menu text updated only when service is not limited.
            if (m_limitedService == false)
            {
                invoke_updatePinManagmentMenuText();
                invoke_enableConnect(true, CONECT_TEXT);
            }
            
        }

        public void invoke_updateCregStatus(string status)
        {
            this.BeginInvoke(new updateCregStatusDelegate(updateCregStatus),  new object[]{status});
        }

        /// <summary>
        /// Writes only while polling is enabled, so the polling-disabled text is not overwritten by
        /// later status updates.
        /// </summary>
        private void updateCregStatus(string status)
        {
            if (m_pollingEnabled)
                lcregStatus.Text = status;
        }
        
        public void invoke_setAutomaticPlmnSelectionMode(bool silent)
        {
            this.BeginInvoke(new setAutomaticPlmnSelectionModeDelegate(setAutomaticPlmnSelectionMode), new object[]{silent});
        }

        /// <summary>
        /// Switches to automatic network selection. When registered, it asks first unless silent,
        /// disconnects, pauses 5 seconds and then waits in REGULAR_POLLING_TIME steps until
        /// m_connectedToPlmn, which the poll worker writes, turns false. Mode 0 is the value shown
        /// as automatic selection.
        /// </summary>
        private void setAutomaticPlmnSelectionMode(bool silent)
        {
            if (m_connectedToPlmn == true)
            {
                if (silent == false)
                {
                    DialogResult result = MessageBox.Show(this, "Changing mode to Automatic mode while Registered\nDo you wish to Disconnect?", "Changing To Automatic Mode", MessageBoxButtons.YesNo);
                    if (result == DialogResult.No)
                        return;
                }

                disconnectFromNetwork(false);
                System.Threading.Thread.Sleep(5000);
                
                while (m_connectedToPlmn == true)
                {
                    Thread.Sleep(MainForm.REGULAR_POLLING_TIME);
                }
            }
            connectToNetwork(0);
            
            


            // The silent path reports success or failure over the VCOM socket, judged by
            // m_connectedToPlmn right after the connect call.
            if (silent == true)
            {
                if (m_clientSocketToVCom != null)
                {
                    if (m_clientSocketToVCom.Connected == true)
                    {
                        if (m_connectedToPlmn == true)
                        {
                            Byte[] cmdToSend = System.Text.Encoding.ASCII.GetBytes("\n Succecfuly selected Automatic PLMN mode\n");
                            m_clientSocketToVCom.Send(cmdToSend);
                        }
                        else
                        {
                            Byte[] cmdToSend = System.Text.Encoding.ASCII.GetBytes("\n Failed to select Automatic PLMN mode\n");
                            m_clientSocketToVCom.Send(cmdToSend);
                        }
                    }
                }
            }
        }

        private void selectAutomaticallyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setAutomaticPlmnSelectionMode(false);
        }

        /// <summary>
        /// Lists the device's active radio bearers; with at least one, the user picks one to close
        /// and a failure is reported. With none, an error message is shown instead of the dialog.
        /// </summary>
        private void closeExistingRBToolStripMenuItem_Click(object sender, EventArgs e)
        {
            List<string> trafficInfo = null;

            m_device.getActiveRadioBearerPdpList(out trafficInfo);
            if (trafficInfo.Count > 0)
            {
                CloseExistingRBDialog closeExistingRBDialog = new CloseExistingRBDialog(trafficInfo);
                closeExistingRBDialog.StartPosition = FormStartPosition.CenterParent;
                DialogResult result = closeExistingRBDialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    string rbToClose = closeExistingRBDialog.getRBIndex();
                    if (false == m_device.closeRadioBearer(rbToClose))
                    {
                        invoke_ShowErrorMessageBox("Failed to close radio bearer");
                    }
                }
            }
            else
            {
                invoke_ShowErrorMessageBox("There is no open radio bearer");
            }
        }
        public void invoke_setManualPlmnSelectionMode(bool silent)
        {
            this.BeginInvoke(new setManualPlmnSelectionModeDelegate(setManualPlmnSelectionMode), new object[] { silent });
        }

        /// <summary>
        /// Starts a network search. When registered, it asks first unless silent and disconnects,
        /// then starts the search at once without waiting for the disconnect to finish.
        /// </summary>
        private void setManualPlmnSelectionMode(bool silent)
        {
            if (m_connectedToPlmn == true)
            {
                if (silent == false)
                {
                    DialogResult result = MessageBox.Show(this, "Can Not Search Network while Registered\nDo you wish to Disconnect?", "Changing To Automatic Mode", MessageBoxButtons.YesNo);
                    if (result == DialogResult.No)
                        return;
                }

                disconnectFromNetwork(false);
            }
            startSearchingPlmn(silent);
        }

        private void searchNetworkToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setManualPlmnSelectionMode(false);
        }


        
        /// <summary>
        /// Passes through the device result; messLocation is whatever the device call writes.
        /// </summary>
        public bool sendSmsMessage(string recNumber, string smsMessage, out int messLocation)
        {
        if (false == m_device.sendSmsMessage(recNumber, smsMessage, out messLocation))
                return false;

            return true;
       }
        /// <summary>
        /// Raises SmsMessageReceived with the raw line; a handler must be attached, since the event
        /// is invoked directly.
        /// </summary>
        public void ReceivedSMSMessage(string readLine)
        {
            SmsMessageReceived.Invoke(this, readLine);
        }
    
        public bool getReceivedSmsMessage(string smsLocation, out string messResponse )
        {
        if (false == m_device.getReceivedSmsMessage(smsLocation, out messResponse))
                return false;

            return true;
        }

        public bool getAllReceivedSmsMessages(out string commResponse)
        {
            if (false == m_device.getAllReceivedSmsMessages(out commResponse))
                return false;

            return true;
        }
        /// <summary>
        /// Queues all three periodic queries at once, regardless of the polling tick count.
        /// </summary>
        public void refreshExtendedDisplay()
        {
            invoke_pollPeriodicTrafficInfo();
            invoke_pollPeriodicStatistics();
            invoke_pollPeriodicIPInfo();
        }

        #region Supervisor mode onley
        /// <summary>
        /// The menu bar items reuse the context menu handlers, passing null sender and arguments,
        /// which those handlers do not read.
        /// </summary>
        private void menuBarDeveloperModeMenuItem_Click(object sender, EventArgs e)
        {
            developerModeToolStripMenuItem_Click(null, null);
        }

        
        private void goToolStripMenuItem_Click(object sender, EventArgs e)
        {
            lTEManagerToolStripMenuItem_Click(null, null);
        }

        private void menuBarSelectAutomaticallyMenuItem_Click(object sender, EventArgs e)
        {
            selectAutomaticallyToolStripMenuItem_Click(null, null);
        }

        private void menuBarSearchNetworkMenuItem_Click(object sender, EventArgs e)
        {
            searchNetworkToolStripMenuItem_Click(null, null);
        }
        #endregion
        #region Normal mode onley
        private void menuBarAboutMenuItem_Click(object sender, EventArgs e)
        {
            aboutToolStripMenuItem_Click(null, null);
        }

        private void menuBarShowVersionsMenuItem_Click(object sender, EventArgs e)
        {
            showVersionsToolStripMenuItem_Click(null, null);
        }

        private void resetToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            resetToolStripMenuItem_Click(null, null);
        }

        private void menuBarQuitMenuItem_Click(object sender, EventArgs e)
        {
            quitToolStripMenuItem_Click(null, null);
        }

        #endregion

        private void menuBarResetMenuItem_Click(object sender, EventArgs e)
        {
            resetToolStripMenuItem_Click(null, null);
        }

        /// <summary>
        /// Toggles auto connect from the registry value: only the exact text of true.ToString()
        /// counts as on, so a missing key means the click turns it on. The menu check, button
        /// image, registry key and m_systemAutoConnect are kept in step.
        /// </summary>
        private void bAutoConnect_Click(object sender, EventArgs e)
        {
            string mode = CommonUtilities.ReadConnectionManagerKeyFromRegistry("Auto Connect Mode");
            if ((mode != null) && (mode == true.ToString()))
            {
                automaticConnectModeToolStripMenuItem.Checked = false;
                bAutoConnect.Image = ConnectionMgr.Properties.Resources.search000;
                CommonUtilities.WriteConnectionManagerKeyToRegistry("Auto Connect Mode", false);
                m_systemAutoConnect = false;
                CommonUtilities.WriteConnectionManagerKeyToRegistry("Auto Connect Mode", automaticConnectModeToolStripMenuItem.Checked);
                m_systemAutoConnect = automaticConnectModeToolStripMenuItem.Checked;

            }
            else
            {
                automaticConnectModeToolStripMenuItem.Checked = true;
                bAutoConnect.Image = ConnectionMgr.Properties.Resources.search;
                CommonUtilities.WriteConnectionManagerKeyToRegistry("Auto Connect Mode", true);
                m_systemAutoConnect = true;
                CommonUtilities.WriteConnectionManagerKeyToRegistry("Auto Connect Mode", automaticConnectModeToolStripMenuItem.Checked);
                m_systemAutoConnect = automaticConnectModeToolStripMenuItem.Checked;

                
                // attempt to connect automatically 
                if (bConnect.Enabled == true)
                {
                    connectToNetwork(m_deviceConnectMode);
                    bAutoConnect.Image = ConnectionMgr.Properties.Resources.search222;
                }
            }
        }

        /// <summary>
        /// Opens the docked extended form and selects its first tab.
        /// </summary>
        private void bConfiguration_Click(object sender, EventArgs e)
        {

            extendedInfoToolStripMenuItem_Click(null, null);
            m_extendedForm.tabControl1.SelectedIndex = 0;
        }

  
    }
}
