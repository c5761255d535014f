using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Threading; 
using System.Text;
using ConnectionMgr.Properties;
using System.IO;

namespace ConnectionMgr
{
    public partial class MainForm : Form
    {
        #region Delegates

        private delegate void connectToNetworkDelegate(int copsMode);
        private delegate void updateRegistrationStatusDelegate(CommonUtilities.CREGStat stat, string CellId);
        private delegate void pollPeriodicStatisticsDelegate();
        private delegate void pollSignalStrengthDelegate();
        private delegate void pollPeriodicIPInfoDelegate();
        private delegate void pollPeriodicTrafficInfoDelegate();
        private delegate void ShowTheWindowDelegate();
        private delegate void DumpDataDelegate();
        private delegate void SetProgressBarStatusDelegate(string value);
        private delegate void ShowErrorMessageBoxDelegate(string message);
        private delegate void ShowErrorTimeoutMessageBoxDelegate(string message, uint timeout);
        private delegate void showDisconnectedDelegate();
        private delegate void showConnectedOrDisconnectedDelegate();

        #endregion Delegates


        #region Connect button events and methods

        /// <summary>
        /// This method runs the connect 'thread'. This will send the UE connect command.
        /// This function will set the COPS to auto/manual/automanual according to the 'explicitCopsMode'
        /// that was set.
        /// </summary>
        /// <param name="sender">Object sender (not used)</param>
        /// <param name="e">DoWorkEventArgs that holds the COPS mode parameter</param>
        private void bgwRunConnect_DoWork(object sender, DoWorkEventArgs e)
        {
            // The argument is the COPS mode that connectToNetwork passed to RunWorkerAsync.
            int explicitCopsMode = (int)e.Argument;
            string productType = "";

            // An early return here leaves m_connectedToPlmn as it was. The completion handler then
            // decides success from that old value.
            if (!isDeviceConnected())
            {
                invoke_ShowErrorMessageBox("Device not connected");
                return;
            }

            /*Checking the state of the device*/
            if (m_developerMode)
            {
                invoke_SetProgressBarStatus("Running Developer commands");
                string error;
                if (!runDeveloperConnectCommands(out error))
                {
                    invoke_ShowTimeoutErrorMessageBox(error, MainForm.MESSAGE_BOX_TIMEOUT);
                    return;
                }
            }
            else
            {
                // A failed attach does not stop the connect. It only marks limited service, and
                // the COPS steps still run.
                if (!m_device.attachDevice())
                {
                    m_limitedService = true;
                }
            }

            /*Checking the state of the background thread after every UE command*/
            if (bgwRunConnect.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            /*Checking COPS mode is according to the dhild window*/
            string dummy;
            // This refreshes the device's current COPS mode so the switch can compare it with the
            // requested one. The PLMN text is discarded.
            m_device.getPlmn(out m_deviceConnectMode, out dummy);

            string mccmnc;
            CommonUtilities.CREGStat stat;
            /*COPS mode is set to UI*/
            switch (explicitCopsMode)
            {
                case (int)CommonUtilities.CopsMode.AUTOMATIC:
                    // A connect is sent directly only when the device already runs in the
                    // requested mode. Otherwise the mode is switched first.
                    if (explicitCopsMode == m_deviceConnectMode)
                    {
                      invoke_SetProgressBarStatus("Sending connect command");
                      m_connectedToPlmn = m_device.connectToPlmn();
                    }
                    else
                    {
                        invoke_SetProgressBarStatus("Setting Automatic Connection To PLMN");
                        m_connectedToPlmn = m_device.setConnectionToAutomaticPlmnMode();
                        
                        /*Continue by sending connect commands*/
                        if (productType.IndexOf("ALT3100_04_05_06") == -1)
                        {
                            invoke_SetProgressBarStatus("Connecting....");
                            m_connectedToPlmn = m_device.connectToPlmn();
                        }
                    }
                    break;

                case (int)CommonUtilities.CopsMode.MANUAL:
                    // Manual mode needs a PLMN. With none known, the MCC/MNC from CREG is used
                    // instead. If that also fails, the worker returns without setting Cancel, so
                    // completion runs the not-cancelled path.
                    if (m_plmnName == "" || m_plmnName == MainForm.UNKNOWN_CELL_TEXT)
                    {
                        stat = CommonUtilities.CREGStat.UNKNOWN;
                        if (m_device.getCregParameters(out stat, out mccmnc))
                        {
                            m_plmnName = mccmnc;
                        }
                        else
                        {
                            invoke_ShowErrorMessageBox("Manual PLMN - but PLMN Unknown");
                            return;
                        }
                    }

                    if (explicitCopsMode == m_deviceConnectMode)
                    {
                        invoke_SetProgressBarStatus("Sending connect command");
                        m_connectedToPlmn = m_device.connectToPlmn();
                    }
                    else
                    {
                        invoke_SetProgressBarStatus("Setting Manual Connection To PLMN");
                        m_connectedToPlmn = m_device.setManualConnectionToPlmn(m_plmnName);
                        // The result of setting manual mode is overwritten, so only the connect
                        // command's result decides m_connectedToPlmn.
                        m_connectedToPlmn = m_device.connectToPlmn();
                    }

                    break;

                case (int)CommonUtilities.CopsMode.MANUAL_AUTOMATIC:
                    // The automatic-manual mode always sets manual COPS with the chosen PLMN,
                    // whatever mode the device reports.
                    if (m_plmnName == "" || m_plmnName == MainForm.UNKNOWN_CELL_TEXT)
                    {
                        stat = CommonUtilities.CREGStat.UNKNOWN;
                        if (m_device.getCregParameters(out stat, out mccmnc))
                        {
                            m_plmnName = mccmnc;
                        }
                        else
                        {
                            invoke_ShowErrorMessageBox("Manual PLMN - but PLMN Unknown");
                            return;
                        }
                    }

                    invoke_SetProgressBarStatus("Setting Manual Connection To PLMN");
                    m_connectedToPlmn = m_device.setManualConnectionToPlmn(m_plmnName);
                    m_connectedToPlmn = m_device.connectToPlmn();
                    break;

                // Any other mode value sends no COPS or connect command, and m_connectedToPlmn
                // keeps its previous value.
                default:
                    break;
            }

            /*Checking the state of the background thread after every UE command*/
            if (bgwRunConnect.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            /*Confirming the UE is connected to plmn 
             * Connect button is disabled until UE is both connected to PLMN and receives an IP address
             */
            if (CommonUtilities.m_deviceLocationMode == "Hosted Device")
                return;

            // This result replaces every earlier m_connectedToPlmn value and is the one the
            // completion handler reads.
            m_connectedToPlmn = m_device.activateDefaultPdn(out response);

        } //bgwRunConnect_DoWork


        public void restoreMainForm(DialogResult dialogResult)
        {
            /*Restore the mainDialog to connected/disconnected state
             */
            hideProgressBarWindow(dialogResult);
            m_currentProgressValue = 0;
            updateProgressBar(m_currentProgressValue);
        }


        private void bgwRunConnect_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            restoreMainForm(DialogResult.OK);

            /*If UE is connected to PLMN - this method starts polling timer & enables polling for UE status
             * Button name is changed to Disconnect
             */

            m_timerIsActiveSemaphore.Release();
            if (e.Error != null) invoke_ShowTimeoutErrorMessageBox("CM: Error while connect:\n" + e.Error.Message, MESSAGE_BOX_TIMEOUT);
            if (!e.Cancelled)
            {
                if (m_connectedToPlmn)
                {
                    // Success clears the first-search flag and the failure flag before the button
                    // becomes Disconnect.
                    m_firstSearch = false;

                    /* this is true when 1) PDP context mode is set to "Manual mode"
                        and 2) User selected "Preconnect actions" */
                    if (m_extendedForm.runPreConnectActions())
                    {
                        string apnActivateTrafficClass,
                                apnCid;

                        /*Activating PDP Context - after connection is established*/
                        if (m_extendedForm.getAPNParameters(2, out apnActivateTrafficClass, out apnCid))
                        {
                            // Context id 2 matches the APN index 2 whose parameters were just
                            // read.
                            m_device.activatePDPContext(2u);
                        }
                    }

                    /*UI changes*/
                    m_lastConnectionAttemptFailed = false;
                    if (m_extendedForm != null)
                    {
                        m_extendedForm.invoke_setPreConnectActions(false, false);
                    }

                    invoke_enableConnect(true, MainForm.DISCONECT_TEXT);

                    bConnect.Enabled = true;  /*This flag is critical for the polling thread; to run further.*/
                    
                }
                else
                {
                    m_lastConnectionAttemptFailed = true;
                    // This re-enables the pre-connect checkbox that connectToNetwork disabled
                    // before starting the worker.
                    m_extendedForm.setPreConnectCheckBox(true);

                    /*Failed to connect*/
                   invoke_enableConnect(true, MainForm.CANCLE_CONNECT_TEXT);
                }

                cmsTrayIcon.Enabled = true;       /*Enable Tray Icon - Right Click*/
                cmTitleBarMenu.Enabled = true;    /*Enables Title Bar Menu*/
                // Polling restarts on both success and failure, but never after a cancel.
                enablePolling();
            }
            else
            {
                m_lastConnectionAttemptFailed = false;
                // A cancelled connect is undone with a full disconnect, which takes the semaphore
                // released just above.
                disconnectFromNetwork(true);
                m_extendedForm.setPreConnectCheckBox(true);
            }
        } // bgwRunConnect_RunWorkerCompleted


        /// <summary>
        /// This is invoked when the 'Connect' button is pressed. This will start the connect
        /// and disconnect 'threads'.
        /// </summary>
        /// <param name="sender">Object sender (not used)</param>
        /// <param name="e">EventArgs that holds the parameters</param>
        private void bConnectAutomatically_Click(object sender, EventArgs e)
        {
            lcregStatus.Text = "";
            lcregStatus.ForeColor = System.Drawing.Color.Black;

            /*Prevents the dialogBox from open once again*/
            restoreMainForm(DialogResult.Cancel);

            m_lastConnectionCanceled = false;

            // The button caption doubles as the connection state, so these constants must match
            // the text set through invoke_enableConnect exactly.
            switch (bConnect.Text)
            {
                case MainForm.CONECT_TEXT:
                    lcregStatus.Text = "Connecting, please wait.";
                    lcregStatus.ForeColor = System.Drawing.Color.Blue;
                    // The mode passed is the one last read from the device by polling or by a
                    // previous connect.
                    connectToNetwork(m_deviceConnectMode);
                    break;

                case MainForm.CANCLE_CONNECT_TEXT:
                    lcregStatus.ForeColor = System.Drawing.Color.Blue;
                    m_lastConnectionAttemptFailed = false;

                    // Cancelling a failed attempt sends a disconnect command only for a hosted
                    // device. Otherwise it only clears the failure flag.
                    if (CommonUtilities.m_deviceLocationMode == "Hosted Device")
                    {
                        m_device.detachFromPlmn();
                    }
                    break;

                case MainForm.DISCONECT_TEXT:
                    lcregStatus.Text = "Disconnecting, please wait.";
                    lcregStatus.ForeColor = System.Drawing.Color.Blue;
                    disconnectFromNetwork(true);
                    // The signal icon and the status text are reset as soon as
                    // disconnectFromNetwork returns from its progress dialog.
                    lSignalStrength.Image = Resources.aSignalLevel0;
                    lcregStatus.Text = MainForm.REGISTERED_TEXT;
                    lcregStatus.ForeColor = System.Drawing.Color.Orange;
                    break;

                default:
                    break;
            }
        }


        #region Public functions

        /// <summary>
        /// This invokes the connectToNetwork method to execute on the correct 'thread'.
        /// It calls the connectToNetwork method.
        /// </summary>
        /// <param name="copsMode">COPS mode</param>
        private void invoke_connectToNetwork(int copsMode)
        {
            this.BeginInvoke(new connectToNetworkDelegate(connectToNetwork), new object[] { copsMode });
        }

        /// <summary>
        /// This will connect to the network.
        /// This function will set the COPS to auto/manual/automanual according to the 'explicitCopsMode'
        /// that was set.
        /// The connect button will be disabled immediately after pressing it. On successful connection,
        /// the button will be enabled with a Disconnect label. On unsuccessful connection, the button
        /// will be re-labeled 'Cancel connect (failed to attempt)' and re-enabled.
        /// </summary>
        /// <param name="copsMode">COPS mode</param>
        private void connectToNetwork(int copsMode)
        {
            // A second connect request while already connected does nothing.
            if (m_connectedToPlmn)
            {
                return;
            }

            if (m_extendedForm != null)
            {
                /*User decides to manually run CONNECT commands*/
                if (m_extendedForm.runPreConnectActions())
                {
                    // The DL EARFCN values are checked only when pre-connect actions are selected.
                    if (!m_extendedForm.isLegalDlEarfcnValues()) // allow empty values too
                    {
                        invoke_ShowErrorMessageBox("Illegal DL EARFCN value");
                        return;
                    }
                }
            }

            /*Both Disconnect and connect shouldn't be run together*/
            cmTitleBarMenu.Enabled = false;
            cmsTrayIcon.Enabled = false;
            // The polling timer is stopped before the semaphore is taken below, so no tick
            // competes with the connect worker for the device.
            tPollingTimer.Enabled = false;
            invoke_enableConnect(false, MainForm.CONECT_TEXT);
            int timeout = 0;

            /*If a connect thread is already in progress wait for that bkg worker to complete*/
            if (bgwRunConnect.IsBusy)
            {
                bgwRunConnect.CancelAsync();

                // This waits on the UI thread for at most about 1.2 s (twelve 100 ms sleeps) for
                // an older connect worker to finish. The worker's completion is a UI message, so
                // messages are handled while waiting.
                while (bgwRunConnect.IsBusy)
                {
                    Application.DoEvents();
                    Thread.Sleep(100);
                    if (timeout++ > 10)
                    {
                        invoke_ShowErrorMessageBox("Can not connect since connect thread is running");
                        invoke_enableConnect(true, MainForm.CONECT_TEXT);
                        return;
                    }
                }
            }

            /*Mutex taken until bkg thread is finished-- preventing the use of Device opject*/
            m_timerIsActiveSemaphore.WaitOne();

            m_extendedForm.setPreConnectCheckBox(false);
            bgwRunConnect.RunWorkerAsync(copsMode);
            
            /*Displays the connect progress*/
            DialogResult dialogResult = showProgressBar(m_device.getLongRecvTimeout(), 0, "Connection progress", "Please wait while UE is connecting...", true, true);

            /*Cancels the currentAtCommand then worker thread gets canceled*/
            if (dialogResult == DialogResult.Cancel)
            {
                // The pending AT command is cancelled first so the worker's blocking call returns
                // and reaches a CancellationPending check.
                m_device.cancelCurrentAtCommand();
                invoke_enableConnect(true, MainForm.CONECT_TEXT);

                if (bgwRunConnect.IsBusy)
                {
                    bgwRunConnect.CancelAsync();
                }
            }

            /*UI Changes*/
            bConnect.Enabled = true;
            return;
            
        }   // connectToNetwork

        #endregion Public functions


        #region Disconnect button events and methods

        /// <summary>
        /// This will disconnect from the network.
        /// The connect button will be disabled immediately after pressing it. On successful connection,
        /// the button will be enabled with a Disconnect label. On unsuccessful connection, the button
        /// will be re-labeled 'Cancel connect (failed to attempt)' and re-enabled.
        /// </summary>
        /// <param name="displayProgressBar">not used, the disconnect progressbar is always displayed</param>
        private void disconnectFromNetwork(bool displayProgressBar)
        {
            //form does not allow click on button if polling thread is running
            if (m_lastConnectionCanceled)
            {
                /*aborts connection once its running*/
                m_device.disconnectFromPlmn(false);
                invoke_enableConnect(true, MainForm.CONECT_TEXT);
                return;
            }

            /* m_timerIsActiveSemaphore handles mutexes in cases an ongoing chain of AT commands had received response
                It needs to be released  */
            m_timerIsActiveSemaphore.WaitOne();

            /* If there is an ongoing chain of AT commands having to do with connecting to network, this bgw was
                still not running yet. So waiting for the connection process to be finished            */
            if (bgwRunDisconnect.IsBusy)
            {
                bgwRunDisconnect.CancelAsync();
                // Unlike the connect path, this wait has no time limit and sleeps on the UI thread
                // until the old disconnect worker ends, handling messages so its completion runs.
                while (bgwRunDisconnect.IsBusy)
                {
                    Thread.Sleep(MainForm.REGULAR_POLLING_TIME);
                    Application.DoEvents();
                }
            }

            /*Disables polling*/
            tPollingTimer.Enabled = false;

            /*Disables right click options*/
            cmTitleBarMenu.Enabled = false;
            cmsTrayIcon.Enabled = false;

            /*Starts the worker_disconnect thread*/
            bgwRunDisconnect.RunWorkerAsync();

            /* show the progress bar and keep showing it until the disconnect finished OR
                until the user explicitly hits CANCEL */
            DialogResult dialogResult = showProgressBar(m_device.getLongRecvTimeout(), 0, "Disconnection in progress", "Please wait while UE is Disconnecting...", false, true);
            if (dialogResult == DialogResult.Cancel)
            {
                // The wait cursor covers only the cancel request. The worker may still be running
                // when the cursor is turned off.
                this.UseWaitCursor = true;
                if (bgwRunDisconnect.IsBusy)
                {
                    bgwRunDisconnect.CancelAsync();
                }
                this.UseWaitCursor = false;
            }
        }   // disconnectFromNetwork

        #endregion Disconnect button events and methods


        #region Update Registration status and Polling

        // GUI updating

        /// <summary>
        /// This will invoke a call to updateRegistrationStatus method.
        /// </summary>
        /// <param name="stat">CREG status</param>
        /// <param name="CellId">Cell Id</param>
        private void invoke_updateRegistrationStatus(CommonUtilities.CREGStat stat, string CellId)
        {
            this.BeginInvoke(new updateRegistrationStatusDelegate(updateRegistrationStatus), new object[] { stat, CellId });
        }

        /// <summary>
        /// This method will update the registration status based on the result of CREG?.
        /// </summary>
        /// <param name="stat">CREG status</param>
        /// <param name="CellId">Cell Id</param>
        private void updateRegistrationStatus(CommonUtilities.CREGStat stat, string CellId)
        {
            // An UNKNOWN status returns before the switch. The roaming icon and the button state
            // keep their previous values.
            if (stat == CommonUtilities.CREGStat.UNKNOWN)
            {
                lcregStatus.Text = "";
                lcregStatus.ForeColor = System.Drawing.Color.Black;
                m_extData.lCellId = UNKNOWN_CELL_TEXT;
                ExtInfoUpdated(this, m_extData);
                return;
            }

            // Roaming is cleared on every update and set again only in the REGISTERED_ROAMING
            // case.
            pbRoaming.Visible = false;
            m_extData.isRoaming = false;

            string plmn, msg;
            switch (stat)
            {
                case CommonUtilities.CREGStat.NOT_REGISTERED:
                    // A not-registered state with no known cell is shown as out of service. A blue
                    // in-progress message keeps its colour.
                    if (CellId == MainForm.UNKNOWN_CELL_TEXT)
                    {
                        lcregStatus.Text = MainForm.NOT_VALID_SERVICE_AREA_TEXT;
                        if (lcregStatus.ForeColor != System.Drawing.Color.Blue)
                        {
                            lcregStatus.ForeColor = System.Drawing.Color.Red;
                        }
                    }
                    else
                    {
                        msg = "Camped on ";
                        // Being camped on a cell is enough to enable the button, even without
                        // registration.
                        bConnect.Enabled = true;
                        if (m_device.getPlmn(out m_deviceConnectMode, out plmn))
                        {
                            if (plmn != MainForm.UNKNOWN_CELL_TEXT)
                            {
                                lcregStatus.Text = msg + plmn;
                            }
                            else
                            {
                                lcregStatus.Text = msg + CellId;
                                invoke_pollSignalStrength();
                            }
                        }
                        else
                        {
                            lcregStatus.Text = msg + MainForm.UNKNOWN_CELL_TEXT;
                        }

                        lcregStatus.ForeColor = System.Drawing.Color.Green;
                    }

                    break;

                case CommonUtilities.CREGStat.REGISTERED:
                    // The device is asked for its PLMN connection only while "Connected" is not
                    // yet shown. After that, the cached flag is trusted.
                    if (lcregStatus.Text != MainForm.CONECTED_TEXT)
                    {
                        m_connectedToPlmn = m_device.isConnectedToPLMN();
                    }

                    if (m_connectedToPlmn)
                    {
                        if (lcregStatus.Text != MainForm.CONECTED_TEXT)
                        {
                            invoke_updateCregStatus("");
                        }

                        lcregStatus.ForeColor = System.Drawing.Color.Green;
                        invoke_updateCregStatus(MainForm.CONECTED_TEXT);
                        refreshExtendedDisplay();
                        invoke_pollSignalStrength();  /*Update Signal Strength on Tool Strip*/
                    }
                    else
                    {
                        lcregStatus.ForeColor = System.Drawing.Color.Orange;
                        lcregStatus.Text = MainForm.REGISTERED_TEXT; /*Orange Color*/
                        invoke_pollSignalStrength();  /*Update Signal Strength on Tool Strip*/
                    }
                    break;

                case CommonUtilities.CREGStat.SEARCHING:
                    lcregStatus.Text = MainForm.SEARCHING_TEXT;
                    lcregStatus.ForeColor = System.Drawing.Color.Peru;
                    break;

                case CommonUtilities.CREGStat.REGISTRATION_DENIED:
                    lcregStatus.Text = MainForm.REGISTERED_DENIED_TEXT;
                    lcregStatus.ForeColor = System.Drawing.Color.Red;
                    break;

                case CommonUtilities.CREGStat.UNKNOWN:
                    lcregStatus.Text = MainForm.UNKNOWN_REG_STAT_TEXT;
                    lcregStatus.ForeColor = System.Drawing.Color.Red;
                    break;

                case CommonUtilities.CREGStat.REGISTERED_ROAMING:
                    lcregStatus.Text = MainForm.ROAMING_TEXT;
                    lcregStatus.ForeColor = System.Drawing.Color.Green;
                    pbRoaming.Visible = true;
                    m_extData.isRoaming = true;
                    break;
            } // switch stat

            /*Even if it is registered/roaming it does not necessarily mean we connected to the PCO
             *  ---- similarly- for deregistered - it does not mean you are disconnected - taking this into account =*/
            bool explicitCops = m_deviceConnectMode != 0;

            // In developer mode with COPS mode 0, the button is left unchanged by registration
            // updates.
            if (!m_developerMode || explicitCops)
            {
                if (stat == CommonUtilities.CREGStat.REGISTERED)
                {
                    invoke_enableConnect(true, MainForm.DISCONECT_TEXT);
                    bConnect.Enabled = true;
                }
                else
                {
                    // When not registered, Connect is enabled only while a cell is known.
                    invoke_enableConnect(CellId != MainForm.UNKNOWN_CELL_TEXT, MainForm.CONECT_TEXT);
                }
            }

            ExtInfoUpdated(this, m_extData);
        }   // updateRegistrationStatus


        /// <summary>
        /// This method will invoke pollPeriodicStatistics, so that it will be executed on the correct
        /// 'thread'.
        /// </summary>
        private void invoke_pollPeriodicStatistics()
        {
            this.BeginInvoke(new pollPeriodicStatisticsDelegate(pollPeriodicStatistics), new object[] { });
        }

        /// <summary>
        /// This method will periodically poll the device for MCC, MNC and Cell Id.
        /// </summary>
        private void pollPeriodicStatistics()
        {
            if (!isDeviceConnected()) // UI is not updated when the device is disconnected
                return;
            
            string transmissionMode, bandwidth, band, earfcn, cellId;

            // On a failed query the previous values remain in m_extData.
            if (m_device.getUeBandConfiguration(out earfcn, out transmissionMode, out bandwidth, out band, out cellId))
            {
                m_extData.lTransMode = transmissionMode;
                m_extData.lCellId = cellId;
                m_extData.lBandWidth = bandwidth;
            }

            int intEarfcn;
            if (m_device.readEarfcn(out intEarfcn))
            {
                if (m_extendedForm != null)
                {
                    m_extData.lEarfcn = intEarfcn.ToString();
                }
            }
            string rsrq;
            if (m_device.getDeviceMeasurement(Device.MeasurementType.MEAS_RSRQ, out rsrq))
            {
                m_extData.lRsrq = rsrq + " db";
            }

            string rsrp;
            if (m_device.getDeviceMeasurement(Device.MeasurementType.MEAS_RSRP, out rsrp))
            {
                m_extData.lRsrp = rsrp + " dBm";
            }

            string sinr;
            if (m_device.getDeviceMeasurement(Device.MeasurementType.MEAS_SINR, out sinr))
            {
                m_extData.lSinr = sinr + " db";
            }


            string plmnName;
            // This also refreshes m_deviceConnectMode, which the Connect button passes to
            // connectToNetwork.
            bool retVal = m_device.getPlmn(out m_deviceConnectMode, out plmnName);

            if (retVal == true)
            {
                m_extData.lPLMN = plmnName;
            }
            else
            {
                m_extData.lPLMN = MainForm.UNKNOWN_CELL_TEXT;
            }

            ExtInfoUpdated(this, m_extData);

        }   // pollPeriodicStatistics


        /// <summary>
        /// This method will invoke pollSignalStrength, so that it will be executed on the correct
        /// 'thread'
        /// </summary>
        private void invoke_pollSignalStrength()
        {
            this.BeginInvoke(new pollSignalStrengthDelegate(pollSignalStrength), new object[] { });
        }

        /// <summary>
        /// This method polls for the signal strength and updates the tool strip accordingly.
        /// </summary>
        private void pollSignalStrength()
        {
            int rssi, ber, numOfBars;
            string dbmmsig, signalStrengthUpdate;

            /*Obtain device signal Strength value*/
            if (m_device.getDeviceMeasurement(Device.MeasurementType.MEAS_RSRP, out dbmmsig))
            {
                signalStrengthUpdate = dbmmsig + " dBm";
                dbmm.Text = signalStrengthUpdate;

            }

            /*AT+CSQ? -- get the values of RSSI and Number of Bars*/
            if (!m_device.getSignalStrength(out rssi, out ber, out numOfBars))
            {
                // A failed CSQ query is shown as rssi 0, the same as having no signal.
                rssi = 0;
            }

            /*Show Number of Bars on the UI*/
            SignalLevel newSigLevel = getSignalLevel(rssi);

            if (newSigLevel == SignalLevel.Level0)
                lSignalStrength.Image = Resources.aSignalLevel0;
            else if (newSigLevel == SignalLevel.Level1)
                lSignalStrength.Image = Resources.aSignalLevel1;
            else if (newSigLevel == SignalLevel.Level2)
                lSignalStrength.Image = Resources.aSignalLevel2;
            else if (newSigLevel == SignalLevel.Level3)
                lSignalStrength.Image = Resources.aSignalLevel3;
            else if (newSigLevel == SignalLevel.Level4)
                lSignalStrength.Image = Resources.aSignalLevel4;
            else if (newSigLevel == SignalLevel.Level5)
                lSignalStrength.Image = Resources.aSignalLevel5;

            // currentSigLevel changes only while sounds are enabled. Turning sounds on later
            // compares against the last level that played a sound.
            if (newSigLevel != currentSigLevel && playSoundsOnSignalFlag)
            {
                soundOnSignal(rssi);
                currentSigLevel = newSigLevel;
            }

        } //pollSignalStrength


        /// <summary>
        /// This method will invoke pollPeriodicIPInfo, so that it will be executed on the correct
        /// 'thread'.
        /// </summary>
        public void invoke_pollPeriodicIPInfo()
        {
            this.BeginInvoke(new pollPeriodicIPInfoDelegate(pollPeriodicIPInfo), new object[] { });
        }


        /// <summary>
        /// This method will periodically poll the device for the IP address that was allocated to the host
        /// This will also update the IP address on the corresponding UI button.
        /// </summary>
        private void pollPeriodicIPInfo()
        {
            List<uint> activeApnIndex;
            
            /*Active = DEFINED*/
            if (m_device.getValidApnIndexs(out activeApnIndex))
            {
                m_extendedForm.updateActiveApns(activeApnIndex);
            }

            string APNName, ipAddress, apnIpV6;
            
            /*Get the PDP IP Address from the Device*/
            if (m_device.getUeApnAndIpAddress(m_extendedForm.getCurrentApnIndex(), out APNName, out ipAddress, out apnIpV6))
            {
                m_extData.lAPN = APNName;
                m_extData.lIPAdress = ipAddress;
                m_extData.lIPV6Adress = apnIpV6;

                // "None" marks an APN without IPv6, and only then is the host asked for its
                // address.
                if (apnIpV6 != "None")
                {
                    // The IPv6 address is read from the host only when the modem is local.
                    if (isLocalDevice())
                    {
                        if (getIpV6Address(out apnIpV6))
                        {
                            m_extData.lIPV6Adress = apnIpV6;
                        }
                    }
                    else
                    {
                        m_extData.lIPV6Adress = "Unavailable";
                    }
                }
            }
            else
            {
                m_extData.lAPN = "None";
                m_extData.lIPAdress = "None";
                m_extData.lIPV6Adress = "None";
            }

            ExtInfoUpdated(this, m_extData);

        }   // pollPeriodicIPInfo


        /// <summary>
        /// This method will invoke pollPeriodicTrafficInfo, so that it will be executed on the correct
        /// 'thread'.
        /// </summary>
        private void invoke_pollPeriodicTrafficInfo()
        {
            this.BeginInvoke(new pollPeriodicTrafficInfoDelegate(pollPeriodicTrafficInfo), new object[] { });
        }

        /// <summary>
        /// This method will periodically poll the device for traffic info (number of bytes sent and
        /// number of bytes received.
        /// This will also update the byte tally on the corresponding UI button.
        /// </summary>
        private void pollPeriodicTrafficInfo()
        {
            /*only works when there is a packet connection*/
            if (!isDeviceConnected()) // UI is not updated when the device is disconnected
                return;
            
            double rx, tx, rxRate, txRate;
            if (m_device.getTrafficCounters(out rx, out tx, out rxRate, out txRate))
            {
                m_extData.lBytesSent = tx;
                m_extData.lBytesReceived = rx;
                m_extData.lSentRate = txRate;
                m_extData.lReceivedRate = rxRate;
            }

            double operatorRxLimit, operatorTxLimit;
            if (m_device.getOperatorLimitation(out operatorRxLimit, out operatorTxLimit))
            {
                m_extData.lRxLimitation = operatorRxLimit;
                m_extData.lTxLimitation = operatorTxLimit;
            }
            else
            {
                // Limits are reset to 0 when the device reports none, so old limits are not shown.
                m_extData.lRxLimitation = 0;
                m_extData.lTxLimitation = 0;
            }

            ExtInfoUpdated(this, m_extData);

        } // pollPeriodicTrafficInfo

        /// <summary>
        /// Polls the device with AT commands periodically.
        /// This runs the polling thread (tPollingTimer).
        /// 
        /// For each tick : the backgroundworker is associated with calling necessary AT commands
        /// &Refreshing the UI with Signal strength, New SMS, etcs'
        /// </summary>
        /// <param name="sender">Object sender (not used)</param>
        /// <param name="e">EventArgs (not used)</param>
        private void pollingTimer_Tick(object sender, EventArgs e)
        {
            // The busy flag is cleared here only in the branches that do not start bgwPollStatus.
            // When the worker was started, the flag stays set after this tick.
            if (isTimerIsBusy())
                return;

            // The same semaphore is taken by connectToNetwork and disconnectFromNetwork on the UI
            // thread. A tick holds it only while it starts the status worker, so polling never
            // starts while a connect worker still owns it.
            m_timerIsActiveSemaphore.WaitOne();
            
            /*After Connection restore the polling timer to background thread processing*/
            if (tPollingTimer.Enabled)
                tPollingTimer.Interval = REGULAR_POLLING_TIME;

            setTimerIsBusy(true);

            m_pollingTimerTicks++;

            if (m_elapsedConnectionTime != null)
            {
               m_extData.connectionTimeInSec = Convert.ToUInt64(Math.Floor(m_elapsedConnectionTime.Elapsed.TotalSeconds));
               // Each elapsed part is printed as two digits, days:hours:minutes:seconds. For
               // example, 1 day, 2 h, 3 min and 4 s gives "01:02:03:04".
               m_extData.lConnectionTime = String.Format("{0:00}:{1:00}:{2:00}:{3:00}",
                        m_elapsedConnectionTime.Elapsed.Days,
                        m_elapsedConnectionTime.Elapsed.Hours,
                        m_elapsedConnectionTime.Elapsed.Minutes,
                        m_elapsedConnectionTime.Elapsed.Seconds);

               /*UI Update*/
                lConnectionTime1.Text = m_extData.lConnectionTime;
            }

            if (m_device != null)
            {
                if (!bgwPollStatus.IsBusy)
                {
                    bgwPollStatus.RunWorkerAsync();
                }
                else
                {
                    setTimerIsBusy(false);
                }
            }
            else
            {
                setTimerIsBusy(false);
            }

            ExtInfoUpdated(this, m_extData);

            m_timerIsActiveSemaphore.Release();
        }   //pollingTimer_Tick

        #endregion Update Registration status and Polling


        #region AT Commands Button Events 

        private void quitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_quitApplication = true;
            this.Close();
        }

        #endregion AT Commands Button Events 


        #region Utility functions

        public void sendAtCommand(string command)
        {
            if (!bgwSendCommand.IsBusy)
            {
                // The semaphore is taken before the worker starts, and this method never releases
                // it.
                m_sendThreadSemaphore.WaitOne();
                m_commandToSend = command;
                bgwSendCommand.RunWorkerAsync();
                m_atCommandsDisplay.bSendAtCommand.Text = "Busy...";
                m_atCommandsDisplay.bSendAtCommand.Enabled = false;
            } 
            else
            {
                // cancel ongoing command
                bgwSendCommand.CancelAsync();
                m_atCommandsDisplay.bSendAtCommand.Text = "Send";
                m_atCommandsDisplay.bSendAtCommand.Enabled = true;
            }

            AtCommButtUpdated(this, m_atCommandsDisplay);
        }
        
        #endregion Utility functions

        #endregion Connect button events and methods

        /// <summary>
        /// This is used to restrict specified characters to be entered.
        /// </summary>
        /// <param name="sender">Object sender (not used)</param>
        /// <param name="e">KeyPressEventArgs that holds the parameters</param>
        private void tDlEarfcn_KeyPress(object sender, KeyPressEventArgs e)
        {
            int i = 0;
            // backspace - just leave it (no parsing effect)
            if (e.KeyChar != 8)
            {
                e.Handled = !(int.TryParse(e.KeyChar.ToString(), out i));
            }
        }

        #region UI Events

        protected override void WndProc(ref Message message)
        {
            // These custom messages are checked one after another without returning, so each one
            // still falls through to base.WndProc.
            if (message.Msg == CommonUtilities.WM_SHOWFIRSTINSTANCE)
            {
                invoke_ShowTheWindow();
            }

             if (message.Msg == CommonUtilities.WM_TERMINATEINSTANCE)
             {
                 m_quitApplication = true;
                 this.Close();
             }

             if (message.Msg == CommonUtilities.WM_DUMPDATA)
             {
               invoke_DumpData();
             }

            // registered to WM_DEVICECHANGE messages by overwriting WndProc so that
            // OS removal of USB/WebUSB device can be caught and gracefully disconnected.
            if (message.Msg == 0x0219) // WM_DEVICECHANGE
            {
                if (m_USBPort != null)
                {
                    m_USBPort.ProcessWindowsMessage(ref message);
                }
            }

            // modify windows move capability to prevent 'restore' on double click
            if (message.Msg == 0x00A1) // WM_NCLBUTTONDOWN
            {
                Screen currentScreen = Screen.FromControl(this);

                /*DePending on the monitor or which side the window are moved--> there is Left positive or negative */
                int fixLeft=0;
                if (currentScreen.Bounds.X < 0)
                    fixLeft = 0xffff;

                // WM_NCLBUTTONDOWN packs the cursor's screen X into the low 16 bits of LParam and
                // Y into the high 16 bits. The shift keeps the sign, so Y can be negative. X is
                // masked to 16 bits, so on a monitor left of the primary one (Bounds.X < 0) the
                // value is pulled back down by 0xffff.
                Point cursor = new Point((message.LParam.ToInt32() & 0xffff) - fixLeft, (message.LParam.ToInt32() >> 16));
                int diffX = cursor.X - this.Location.X;
                int diffY = cursor.Y - this.Location.Y;
                // A left press within 20 pixels right of and below the window's top-left corner
                // never reaches base.WndProc. A double click there therefore cannot restore or
                // close the window.
                if ((diffX < 20) && (diffY < 20))
                {
                    // clicks on the top left corner of the window are swallowed
                    return;
                }
            }

            // right clicks on the non-client area are swallowed
            if (message.Msg == 0x00A4) // WM_NCRBUTTONDOWN
            {
                return;
            }

            // Setting the quit flag before base handling makes a session end follow the same path
            // as the Quit menu item and WM_TERMINATEINSTANCE.
            if (message.Msg == 0x0011) // WM_QUERYENDSESSION
            {
                m_quitApplication = true;
            }

            base.WndProc(ref message);
        } //wndProc

        /// <summary>
        /// This invokes ShowTheWindow so that it can be executed in the correct 'thread'.
        /// </summary>
        private void invoke_ShowTheWindow()
        {
            this.BeginInvoke(new ShowTheWindowDelegate(ShowTheWindow), new object[] { });
        }

        /// <summary>
        /// This shows the window.
        /// </summary>
        public void ShowTheWindow()
        {
            // Turning TopMost on and then off brings the window to the front without leaving it on
            // top.
            TopMost = true;
            Show();
            this.WindowState = FormWindowState.Normal;
            TopMost = false;
        }

        /// <summary>
        /// This will invoke a call to DumpData
        /// </summary>
        private void invoke_DumpData()
        {
            this.BeginInvoke(new DumpDataDelegate(DumpData), new object[] { });
        }
        
        /// <summary>
        /// This method will dump all data into the dump folder.
        /// This folder will hold the following:
        /// 1. MainImage.jpg - Image of the Main Dialog that is displayed to the user
        /// 2. ExtendedInfoImages.jpg - Image of the extended information window
        /// 3. ATCommandsPane.txt - text file - All Atcommands and their respective response read throughout the session
        /// </summary>
        public void DumpData()
        {
            String dumpFolderPath = CommonUtilities.getDumpDir();

            // Without a dump folder, nothing is written at all.
            if (dumpFolderPath == null || dumpFolderPath == "")
                return;

            if (!Directory.Exists(dumpFolderPath))
                Directory.CreateDirectory(dumpFolderPath);

            String logFileName = "CM_" + CommonUtilities.getProductOfThisConnectionManager() + "_";

            // add command file
            String cmdText = m_extendedForm.AtCommandsPaneText;

            // The product name prefix keeps the files of different products apart. Files of the
            // same product are overwritten on each dump.
            FileStream cmdFile = File.Create(dumpFolderPath + "\\" + logFileName + "ATCommandsPane.txt");
            Byte[] info1 = Encoding.UTF8.GetBytes(cmdText);
            cmdFile.Write(info1, 0, info1.Length);
            cmdFile.Close();

            // add picture file
            Image imageOfForm = m_extendedForm.ScreenShots;
            
            if (imageOfForm != null)
                imageOfForm.Save(dumpFolderPath + "\\" + logFileName + "ExtendedInfoImages.jpg", ImageFormat.Jpeg);
                
            // image of the main form - grabbed from the screen
            FormWindowState oldState = WindowState;
            bool oldTopMost = TopMost;
            bool oldVisible = Visible;
            // The main form must be visible and on top because its image is copied from screen
            // pixels.
            this.ShowTheWindow();
            Refresh();
            // The 200 ms pause lets the screen repaint before the copy.
            System.Threading.Thread.Sleep(200); // sleep to allow monitor refresh to occur
            

            Rectangle thisBounds = this.Bounds;
          
            using (Bitmap img = new Bitmap(thisBounds.Width, thisBounds.Height))
            {
                using (Graphics gfxImage = Graphics.FromImage(img))
                {
                    try
                    {
                      // CopyFromScreen copies whatever is on screen inside the bounds, including
                      // any window overlapping the form.
                      gfxImage.CopyFromScreen(new Point(thisBounds.Left, thisBounds.Top), Point.Empty, thisBounds.Size);
                    }
                    catch (Exception) { /* catch the case the screen has no working hardware so a blank image is saved*/ }

                }
                img.Save(dumpFolderPath + "\\" + logFileName + "MainImage.jpg", ImageFormat.Jpeg);
            }

            // restore show/hide settings
            TopMost = oldTopMost;
            WindowState = oldState;
            if (!oldVisible) this.Hide();
        }

        #endregion UI Events


        #region Methods from Tool strip popups

        /// <summary>
        /// This invokes SetProgressBarStatus to run on the correct 'thread'
        /// </summary>
        /// <param name="value"></param>
        private void invoke_SetProgressBarStatus(string value)
        {
            this.BeginInvoke(new SetProgressBarStatusDelegate(SetProgressBarStatus), new object[]{value});
        }

        /// <summary>
        /// This sets the progress bar in the client dialog
        /// </summary>
        /// <param name="value"></param>
        public void SetProgressBarStatus(string value)
        {
            m_progressBarDialogBox.setProgressBarStatus(value);
        }

        /// <summary>
        /// This invokes ShowErrorMessageBox to run on the correct 'thread'
        /// </summary>
        /// <param name="message"></param>
        private void invoke_ShowErrorMessageBox(string message)
        {
            // The progress dialog is closed before the error is queued, so the message box is not
            // hidden behind it.
            restoreMainForm(DialogResult.Cancel);
            this.BeginInvoke(new ShowErrorMessageBoxDelegate(ShowErrorMessageBox), new object[] { message });
        }

        /// <summary>
        /// This shows an error message box 
        /// </summary>
        /// <param name="message"></param>
        public void ShowErrorMessageBox(string message)
        {
            TopMost = true;
            MessageBox.Show(this, message, "Connection Manager Error",
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            TopMost = false;
        }

        /// <summary>
        /// This invokes ShowTimeoutErrorMessageBox to run on the correct 'thread'
        /// </summary>
        /// <param name="message">The timeout message box content</param>
        /// <param name="timeout">Timeout while showing the message box</param>
        private void invoke_ShowTimeoutErrorMessageBox(string message, uint timeout)
        {
            restoreMainForm(DialogResult.Cancel);
            this.BeginInvoke(new ShowErrorTimeoutMessageBoxDelegate(ShowTimeoutErrorMessageBox), new object[] { message, timeout });
        }

        /// <summary>
        /// This will show the timeout error message box to the user
        /// </summary>
        /// <param name="message">The error box content</param>
        /// <param name="timeout">Timeout before closing the message box</param>
        public void ShowTimeoutErrorMessageBox(string message, uint timeout)
        {
            TopMost = true;
            MessageBoxEx.Show(this, message, "Connection Manager Error",
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation, timeout);
            TopMost = false;
        }


        /// <summary>
        ///  Add to log to extended window
        /// </summary>
        /// <param name="log"></param>
        public void addToLogListBox(string log)
        {
            if (m_extendedForm != null)
            {
                m_extendedForm.invoke_addToLogListBox(log);
            }
        }

        /// <summary>
        /// This method invoked by the search & lock PLMNS to handle COMMTIMEOUT / Unhandled Errors
        /// </summary>
        private void invoke_showDisconnected()
        {
            // Null arguments fit the parameterless delegate.
            this.BeginInvoke(new showDisconnectedDelegate(showDisconnected), null);
        }

        private void showDisconnected()
        {
            this.lcregStatus.Text = "Device not found";
            menuBarOptionsMenuItem.Enabled = false;
            m_connectedToPlmn = false;
            this.Icon = Resources.Red;
            this.niTray.Icon = Resources.Red;
            this.niTray.Text = "No LTE card detected";
            this.bConnect.Enabled = false;
            lSignalStrength.Image = Resources.aSignalLevel0;
            
            dbmm.Text = "0 dbmm";
            
            // A blue in-progress status message keeps its colour.
            if (this.lcregStatus.ForeColor != System.Drawing.Color.Blue)
            {
                this.lcregStatus.ForeColor = System.Drawing.Color.Red;
            }

            lUsimStatus.Text = "";
            dbmm.Text = "0 dBm";
            pbFlightIcon.Visible = false;
            pbRoaming.Visible = false;
        }

        /// <summary>
        /// This method invoked by the search & lock PLMNS to handle COMMTIMEOUT / Unhandled Errors
        /// </summary>
        private void invoke_showConnectedOrDisconnected()
        {
            this.BeginInvoke(new showConnectedOrDisconnectedDelegate(showConnectedOrDisconnected), null);
        }
        #endregion Methods from Tool strip popups
    } // MainForm
}
