/*
 * Keeps the main window, tray icon and menus in step with the card's connection state, and runs
 * firmware upgrades, card resets and a local TCP command socket. showConnectedOrDisconnected is
 * the central refresh: it asks the device interface whether the card answers, picks red, yellow or
 * green status, starts automatic registration and connection, and publishes the result through
 * ExtInfoUpdated. Work that starts on background workers or socket threads is handed to the UI
 * thread through BeginInvoke wrappers named invoke_*. The upgrade worker streams the image to the
 * chip as hex chunks, and its completion handler leaves download mode and reports the outcome.
 * Reports go to the user or, in silent mode, to the socket client that asked for them.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using System.ComponentModel;
using System.Net;
using System.Net.Sockets;
using Microsoft.Win32;
using ZedGraph;
using System.Management;

namespace ConnectionMgr
{
    public partial class MainForm : Form
    {
        private void showConnectedOrDisconnected()
        {
            // The refresh does nothing while the polling timer is off, so disableMainFormTimers
            // and a stopped timer freeze the displayed state.
            if (!tPollingTimer.Enabled)
            {
                 return;
            }

            // Serialises the refresh, because several worker and UI paths post it and each one
            // rewrites the shared m_extData and the same controls.
            m_guiConnectionStatusMutex.WaitOne();

            string mode = "";
            bool buttonsEnabled    = false;
            // The card counts as usable only if the interface is open and it also returns an OK to
            // an AT probe; without the interface no probe is sent.
            bool connectedToDevice = m_device.isConnectedIntefrace();
            try
            {
                if (connectedToDevice)
                {
                    bool answerIsUnconditional;
                    buttonsEnabled = m_device.checkATresponseOK(out answerIsUnconditional, false);
                }

                if (buttonsEnabled)
                {
                    // Yellow means the card answers but no PLMN connection is up yet; the
                    // connected branch below may still switch the icon to green.
                    Icon            = Properties.Resources.Yellow;
                    niTray.Icon     = Properties.Resources.Yellow;
                    bConnect.Enabled = true;
                    menuBarOptionsMenuItem.Enabled = true;

                    // AutoOnce counts down on every refresh in which the card answers. When it
                    // reaches 1 the registration state is fetched and a new refresh is queued, so
                    // the next call sees 0 and can start the automatic connect.
                    AutoOnce--;
                    if(AutoOnce == 1)
                    {
                        string plmnOrder = "";
                        CommonUtilities.CREGStat t = CommonUtilities.CREGStat.UNKNOWN;
                        // The registration status and PLMN order are applied only when
                        // getCregParameters succeeds; if it fails the label is left as it was.
                        if (m_device.getCregParameters(out t, out plmnOrder))
                        {
                            invoke_updateRegistrationStatus(t, plmnOrder);

                        }
                        invoke_showConnectedOrDisconnected();
                    }

                    if (AutoOnce == 0 )
                    {
                        // Automatic connect starts only when it is enabled, no PLMN link exists,
                        // bgwRunConnect is idle and the previous attempt did not fail, so a failed
                        // attempt is not retried until m_lastConnectionAttemptFailed is cleared.
                        if (m_systemAutoConnect && (!m_connectedToPlmn) && (bgwRunConnect.IsBusy == false) && (m_lastConnectionAttemptFailed != true))
                        {
                            connectToNetwork(m_deviceConnectMode);
                            bAutoConnect.Image = Properties.Resources.search222;     //转检索   
                        }
                    }
                    if (m_systemAutoConnect && m_connectedToPlmn == true)
                    {
                        bAutoConnect.Image = Properties.Resources.search222;     //转检索   
                    }
                    

                    if (m_lastConnectionAttemptFailed)
                    {
                        niTray.Text = "LTE Connection Failed";
                    }
                    else
                    {
                        niTray.Text = "LTE Card detected";
                    }
                    
                    // Maps the connect mode to the PLMN label: 1 and 4 show manual, 0 shows
                    // automatic, 2 shows deregistered, and any other value clears the label.
                    switch (m_deviceConnectMode)
                    {
                        case 1:
                        case 4:
                            mode = "Manual PLMN ";
                            break;
                        case 0:
                            mode = AUTOMATIC_PLMN_SELECTION_TEXT;
                            break;
                        case 2:
                            mode = "De Register";
                            break;
                        default:
                            mode = "";
                            break;
                    }
                    wflag = 1;
                }
                else
                {
                    if (wflag == 1)
                    {
                        wflag = 0;
                    }
                    try
                    {
                        if (connectedToDevice == false)
                        {
                            // A blue registration label or a green USIM label is left untouched,
                            // so a status shown elsewhere is not replaced by the device-not-found
                            // text.
                            if ((lcregStatus.ForeColor == Color.Blue) || (lUsimStatus.ForeColor == Color.Green))
                            {

                            }
                            else
                            {
                                Debug.WriteLine("showConnectedOrDisconnected - DEVICE_NOT_FOUND_TEXT");
                                lcregStatus.Text = MainForm.DEVICE_NOT_FOUND_TEXT;
                            }

                        }

                        menuBarOptionsMenuItem.Enabled  = false;
                        // Forcing the PLMN flag off sends the shared tail below down the
                        // not-connected path, which resets every statistic shown in the extended
                        // data.
                        m_connectedToPlmn = false;
                        Icon = Properties.Resources.Red;
                        niTray.Icon = Properties.Resources.Red;
                        niTray.Text = "No LTE card detected";
                        bConnect.Enabled = false;

                        lSignalStrength.Image = Properties.Resources.aSignalLevel0;
                        dbmm.Text = "0 dbmm";

                        lcregStatus.Text = "";

                        // A blue registration colour is kept; any other colour is turned red to
                        // mark the missing card.
                        if (lcregStatus.ForeColor == Color.Blue)
                        {
                        }
                        else
                        {
                            lcregStatus.ForeColor = Color.Red;
                        }

                        lUsimStatus.Text = "";
                        dbmm.Text = "0 dBm";
                        pbFlightIcon.Visible = false;
                        pbRoaming.Visible = false;
                        mode = "";
                    }
                    catch
                    {
                    }
                }

                // Runs for both branches: the PLMN mode label and the upgrade, PIN and network
                // menus follow whether the card answered the AT probe.
                setPlmnModeText(mode);
                upgradeImageToolStripMenuItem.Enabled = buttonsEnabled;
                cmsPinManagment.Enabled = buttonsEnabled;
                mobileNetworksMenuItem.Enabled        = buttonsEnabled;

                if (m_connectedToPlmn)
                {
                    // A live connection clears the failed-attempt flag, so the connect button goes
                    // back to Disconnect and a later drop can start automatic connect again.
                    m_lastConnectionAttemptFailed = false;
                    m_extData.lConnectionStatus = CONECTED_TEXT;
                    bConnect.Text = DISCONECT_TEXT;
                    bConnect.Enabled = true;

                    tsmiConnect.Text = DISCONECT_TEXT;
                    // Start on a stopwatch that is already running has no effect, so repeated
                    // refreshes while connected keep counting from the first one.
                    m_elapsedConnectionTime.Start();
                    Icon = Properties.Resources.Green;
                    niTray.Icon = Properties.Resources.Green;
                    niTray.Text = "LTE Connected";


                    openNewRBToolStripMenuItem.Enabled = true;
                    closeExistingRBToolStripMenuItem.Enabled = true;
                }
                else
                {
                    // Limited service allows PIN entry and blocks PIN change, and it also changes
                    // the status text.
                    if (m_limitedService)
                    {
                        m_extData.lConnectionStatus = LIMITED_SERVICE_TEXT;
                        enterPINCodeToolStripMenuItem.Enabled = true;
                        changePINCodeToolStripMenuItem.Enabled = false;
                    }
                    else
                    {
                        m_extData.lConnectionStatus = NOT_CONECTED_TEXT;
                    }

                    // After a failed attempt the button offers to cancel, unless the registration
                    // label is blue. tsmiConnect_Click then reads that caption to decide what to
                    // do.
                    if (m_lastConnectionAttemptFailed)
                    {
                        if (lcregStatus.ForeColor != Color.Blue)
                        {
                            bConnect.Text = CANCLE_CONNECT_TEXT;
                            bConnect.Enabled = true;
                        }
                        tsmiConnect.Text = CANCLE_CONNECT_TEXT;
                    }
                    else
                    {
                        bConnect.Text = MainForm.CONECT_TEXT;
                        if (Icon == Properties.Resources.Yellow)
                        {
                            bConnect.Enabled = true;
                        }
                        tsmiConnect.Text = CONECT_TEXT;
                    }

                    // Reset followed by Stop puts the connection timer back to zero, and
                    // m_extData.lConnectionTime below shows that zero value.
                    m_elapsedConnectionTime.Reset();
                    m_elapsedConnectionTime.Stop();

                    m_extData.lEarfcn           = "None";
                    m_extData.lPLMN             = "None";
                    m_extData.lCellId           = "None";
                    m_extData.lBandWidth        = "None";
                    m_extData.lAPN              = "None";

                    m_extData.lRsrp             = "0 dBm";
                    m_extData.lRsrq             = "0 dB";
                    m_extData.lSinr             = "0 dB";

                    m_extData.lBytesSent        = 0;
                    m_extData.lBytesReceived    = 0;
                    m_extData.lReceivedRate     = 0;
                    m_extData.lSentRate         = 0;
                    m_extData.lIPAdress         = "None";
                    m_extData.lIPV6Adress = "None";

                    openNewRBToolStripMenuItem.Enabled = false;
                    closeExistingRBToolStripMenuItem.Enabled = false;

                    pbRoaming.Visible               = false;
                    m_extData.isRoaming             = false;
                    m_extData.lConnectionTime       = "00:00:00:00";
                    m_extData.lTransMode            = "None";
                }

                // Listeners get the filled m_extData on every refresh, connected or not.
                ExtInfoUpdated.Invoke(this, m_extData);

                m_guiConnectionStatusMutex.ReleaseMutex();
            }
            catch
            {
                // Any exception in the refresh is swallowed after the mutex is released, so a
                // failing control update leaves the GUI state partly updated.
                m_guiConnectionStatusMutex.ReleaseMutex();
            }

        }

        private bool isSupervisorActionsPermitted()
        {
            // Prompts for the supervisor password and accepts it only if it equals the value
            // stored in the registry. A wrong entry shows an error, and a cancelled prompt returns
            // false with no message.
            DialogResult dlgResult = CommonUtilities.PasswordBox("Supervisor Password", "Password is required to perform this operation:", ref m_supervisorPassword);
            if (dlgResult == DialogResult.OK)
            {
                if (m_supervisorPassword == CommonUtilities.ReadConnectionManagerKeyFromRegistry("Supervisor Password"))
                {
                    return true;
                }
                else
                {
                    invoke_ShowErrorMessageBox("Sorry, incorrect password!");
                }
            }
            return false;
        }

       private void showLteManagerStripMenuItem_Click(object sender, EventArgs e)
        {
            if (isSupervisorActionsPermitted())
            {
                sendMessageToDeviceService("Please show LTE manager");
            }
        }

        private bool isMinimaizedAtStartup()
        {
            bool rv = false;
            // Element 0 of the command line is the program itself, so only the first real argument
            // is checked, with case ignored, against "/minimized".
            String[] args = Environment.GetCommandLineArgs();
            if (args.Length > 1)
            {
                args[1] = args[1].ToLower();
                if (args[1] == "/minimized")
                {
                    rv = true;
                }
            }
            return rv;
        }

        private void MainForm_Load(Object sender, EventArgs e)
        {
            
            // When started minimized the form is hidden before it is first shown. The fixed
            // location below is applied in both cases.
            if (isMinimaizedAtStartup())
            {
                WindowState = FormWindowState.Minimized;
                Visible = false;
                CenterToScreen();
            }
            Location = new Point(300, 100);
        }

        private void MainForm_Shown(object sender, EventArgs e)
        {
            // Runs only on the first Shown event. The form hides again when started minimized;
            // otherwise a visible extended form is docked to the right edge of the main window.
            if (m_firstTimeShown)
            {
                m_firstTimeShown = false;
                if (isMinimaizedAtStartup())
                {
                    Hide();
                }
                else 
                {
                    if ((m_extendedForm != null) && (m_extendedForm.Visible == true))
                    {
                        m_extendedForm.Location = new Point(Location.X + Width, Location.Y);
                    }
                }
            }
        }

        private void closeMainFormThreads()
        {
            try
            {
                // Closes the device interface first and then asks each running worker to stop.
                // CancelAsync only sets CancellationPending, so the workers end when they next
                // check that flag.
                if (isDeviceConnected() && m_device.isConnectedIntefrace())
                {
                    m_device.disconnectIntefrace();
                }
            }
            catch (Exception ex)
            {
                invoke_ShowErrorMessageBox("DeviceInterface disconnectIntefrace \n" + ex.Message);
            }
            if (bgwRunConnect.IsBusy)
            {
                bgwRunConnect.CancelAsync();
            }
            if (bgwPollStatus.IsBusy)
            {
                bgwPollStatus.CancelAsync();
            }
            if (bgwCardStatus.IsBusy)
            {
                bgwCardStatus.CancelAsync();
            }
            if (bgwEnableConnect.IsBusy)
            {
                bgwEnableConnect.CancelAsync();
            }
            if (bgwSendCommand.IsBusy)
            {
                bgwSendCommand.CancelAsync();
            }
        }

        private void tsmiOpen_Click(object sender, EventArgs e)
        {
            invoke_ShowTheWindow();
        }

        private void tsmiConnect_Click(object sender, EventArgs e)
        {
            // The connect button's caption works as the connection state: Connect starts a
            // connection, Cancel clears the failed flag and disconnects, and Disconnect only
            // disconnects. Any other caption does nothing.
            switch (bConnect.Text)
            {
                case MainForm.CONECT_TEXT:
                    connectToNetwork(m_deviceConnectMode);
                    break;
                case MainForm.CANCLE_CONNECT_TEXT:
                    m_lastConnectionAttemptFailed = false;
                    disconnectFromNetwork(true);
                    break;
                case MainForm.DISCONECT_TEXT:
                    disconnectFromNetwork(true);
                    break;
            }

        }

        private void tsmiReset_Click(object sender, EventArgs e)
        {
            invoke_resetCard();            
        }

        private void pbPelroliaLogo_DoubleClick(object sender, EventArgs e)
        {
            Process PelroliaHomeProcess = new Process();
            PelroliaHomeProcess.StartInfo.FileName = "http://www.chipvendor.example";
            PelroliaHomeProcess.Start();
        }

        #region Progress Bar Box
        /// <summary>
        /// Queues the dialog on the UI thread and returns None at once, so callers on other threads
        /// never block and never see what the user chose.
        /// </summary>
        private DialogResult invoke_showProgressBar(int timeout, int progressValue, string winCapture, string lableCapture, bool cancelButton, bool automaticProgress)
        {
            BeginInvoke(new showProgressBarDelegate(showProgressBar), new object[] { timeout, progressValue, winCapture, lableCapture, cancelButton, automaticProgress });
            return DialogResult.None;
        }
        private delegate DialogResult showProgressBarDelegate(int timeout, int progressValue, string winCapture, string lableCapture, bool cancelButton, bool automaticProgress);
        /// <summary>
        /// Shows the shared progress dialog modally and blocks until it closes. Cancel aborts the
        /// AT command in progress.
        /// </summary>
        private DialogResult showProgressBar(int timeout, int progressValue, string winCapture, string lableCapture, bool cancelButton, bool automaticProgress)
        {
            m_progressBarDialogBox.Hide();
            // The timeout is stored in hundredths, with integer division: 10000 gives 100, and the
            // 0 passed for upgrades gives 0.
            m_currentProgressInterval = timeout / 100;
            m_currentProgressValue = progressValue;
            m_progressBarDialogBox.setProgressBarCaption(winCapture);
            m_progressBarDialogBox.setProgressBarText(lableCapture);
            // Automatic progress uses a marquee bar with no set end. Otherwise block steps are
            // used, which the upgrade worker advances through updateProgressBar.
            if (automaticProgress)
            {
                m_progressBarDialogBox.setProgressBarMarquee();
            }
            else
            {
                m_progressBarDialogBox.setProgressBarBlocks();
            }

            m_progressBarDialogBox.StartPosition = FormStartPosition.CenterScreen;
            DialogResult rv = m_progressBarDialogBox.ShowDialog();

            if (rv == DialogResult.Cancel)
            {
                m_device.cancelCurrentAtCommand();
            }
            return rv;
        }
        #endregion

        public bool isLocalDevice()
        {
            // Only the TechnitionPC, OpenPlatform and AndroidTablet location modes count as
            // remote; any other mode string, even an unknown one, counts as local.
            bool rv = (
                       (CommonUtilities.m_deviceLocationMode != "TechnitionPC") &&
                       (CommonUtilities.m_deviceLocationMode != "OpenPlatform")
                       && (CommonUtilities.m_deviceLocationMode != "AndroidTablet")
                      );
            return rv;
        }

        //********************** FIRMWARE UPGRADE *******************************************

        private void upgradeImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Clears the previous upgrade's state first, because the completion handler reads
            // m_silentModeUpgrade and m_upgradeErrorMessage to decide how and what to report.
            m_silentModeUpgrade = false;
            m_upgradeErrorMessage = "";
            m_upgradeImageBinFile = null;
            
            if (!isDeviceConnected())
            {
                return;
            }
            
            DialogResult result = MessageBox.Show(this, "NOTICE:\n\nImage upgrade may take a few minutes.\nPlease do not disconnect the card while upgrading\n\n\tDo you wish to continue?", "Starting upgrade process", MessageBoxButtons.YesNo);
            if (result == DialogResult.Yes)
            {
                if (ofdUpgradeImage.ShowDialog(this) == DialogResult.OK)
                {
                    try
                    {
                        m_upgradeImageBinFile = ofdUpgradeImage.OpenFile();
                    }
                    catch (Exception ex)
                    {
                        invoke_ShowErrorMessageBox("Error reading file from disk.\n" + ex.Message);
                        return;
                    }

                    // The worker has to start before the modal progress dialog opens, because
                    // ShowDialog blocks this handler until the dialog closes.
                    bwgUpgrageImage.RunWorkerAsync();

                    result = showProgressBar(0,0,"Upgrade in progress","Upgrade in progress...\nPlease do not remove the card while upgrading!", true, false);
                    // Cancel in the dialog only asks the worker to stop; the worker checks the
                    // flag between bytes and after each chunk.
                    if (result == DialogResult.Cancel)
                    {
                        bwgUpgrageImage.CancelAsync();
                    }
                }
            }
        }        

        /// <summary>
        /// Entry point for upgrades requested by a socket client. It uses silent mode, so progress
        /// and results go to m_clientSocketToVCom instead of message boxes, and the progress dialog
        /// has no cancel button.
        /// </summary>
        private void startUpgradeImage(string fileName)
        {
            if (!isDeviceConnected())
            {
                return;
            }
            if (!bwgUpgrageImage.IsBusy)
            {
                m_silentModeUpgrade = true;
                ofdUpgradeImage.FileName = fileName;
                m_upgradeImageBinFile = ofdUpgradeImage.OpenFile();
                bwgUpgrageImage.RunWorkerAsync();
                // Uses the BeginInvoke wrapper so this call returns while the dialog is shown
                // later on the UI thread.
                invoke_showProgressBar(0, 0, "Upgrade in progress", "Upgrade in progress...\nPlease do not remove the card while upgrading!", false, false);
            }
            else
            {
                // A second request while an upgrade runs is refused, and the refusal is sent back
                // to the socket client when one is connected.
                if ((m_clientSocketToVCom != null) && (m_clientSocketToVCom.Connected))
                {
                    byte[] data = Encoding.ASCII.GetBytes("\nFailed To Start Upgrade Image - Previous upgrade is still running\n");
                    m_clientSocketToVCom.Send(data);
                }
            }
        }

        private void bwgUpgrageImage_DoWork(object sender, DoWorkEventArgs e)
        {
            int i = 0;
            string error = "";
            // A packet size of -1 means the chip did not report one; the upgrade is then cancelled
            // before download mode is entered.
            int packetSize = m_device.getPacketSizeToWrite();
            if (packetSize == -1)
            {
                e.Cancel = true;
                m_upgradeErrorMessage = "Unable to read packet size from chip.";
            }
            if (bwgUpgrageImage.CancellationPending)
            {
                e.Cancel = true;
            }
            m_currentProgressValue = 0;

            // Chunks per progress step, so the bar moves about 100 times over the whole image.
            // Example: a 1,000,000-byte file with 1000-byte packets gives 1 + 10 = 11, so 1000
            // chunks make about 90 steps.
            long progressBarInterval = 1 + (m_upgradeImageBinFile.Length / 100 / packetSize);

            // Download mode is requested only if nothing has cancelled so far; because of the &&
            // it is never entered after a packet-size failure.
            if ((!e.Cancel) && (m_device.enterDownloadMode(out error)))
            {
                byte[] buffer = new byte[m_upgradeImageBinFile.Length];
                string fileDataStr = "";

                // The whole image is read in one call, and each byte then becomes two uppercase
                // hex digits, so a chunk of packetSize bytes is sent as 2×packetSize characters.
                m_upgradeImageBinFile.Read(buffer, 0, (int)m_upgradeImageBinFile.Length);
                for (int index = 0; index < buffer.Length; )
                {
                    if (bwgUpgrageImage.CancellationPending)
                    {
                        e.Cancel = true;
                        m_upgradeErrorMessage = "Due to Cancel request.";
                        break;
                    }

                    string item = Convert.ToInt32(buffer[index]).ToString("X2");
                    fileDataStr += item;
                    index++;

                    // A chunk is sent when packetSize bytes have built up or the last byte is
                    // reached. Example: 2500 bytes with packetSize 1000 sends chunks of 1000, 1000
                    // and 500 bytes.
                    if (((index % packetSize == 0) || (index >= buffer.Length)))
                    {
                        if (!m_device.downloadChunkToChip(fileDataStr, out error))
                        {
                            e.Cancel = true;
                            // i counts the chunks that were sent successfully, so it is the
                            // zero-based number of the chunk that failed. An empty error from the
                            // device is reported as a timeout.
                            m_upgradeErrorMessage = "Error loading to card chunk." + i + "\n";
                            if (error == "")
                            {
                                m_upgradeErrorMessage += "Command timeout";
                            }
                            else
                            {
                                m_upgradeErrorMessage += error;
                            }
                            break;
                        }
                        if (bwgUpgrageImage.CancellationPending)
                        {
                            e.Cancel = true;
                            m_upgradeErrorMessage = "Due to Cancel request.";
                            break;
                        }
                        i++;
                        fileDataStr = "";
                        // Every progressBarInterval chunks the bar moves one step. In silent mode
                        // the socket client gets a "." as a progress tick.
                        if (i % progressBarInterval == 0)
                        {
                            m_currentProgressValue++;
                            updateProgressBar(m_currentProgressValue);
                            if (m_silentModeUpgrade)
                            {
                                if ((m_clientSocketToVCom != null) && (m_clientSocketToVCom.Connected))
                                {
                                    byte[] data = Encoding.ASCII.GetBytes(".");
                                    m_clientSocketToVCom.Send(data);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Download-mode failure is recorded only when nothing earlier set Cancel, so a
                // packet-size or cancel message is not overwritten.
                if (!e.Cancel)
                {
                    e.Cancel = true;
                    m_upgradeErrorMessage = "Unable to enter download mode.\n" + error;
                }
            }
            m_currentProgressValue = 0;
            // The worker's Cancel result is passed to restoreMainForm, and e.Cancel also makes
            // RunWorkerCompleted see Cancelled.
            if (e.Cancel)
            {
                restoreMainForm(DialogResult.Cancel);
            }
            else
            {
                restoreMainForm(DialogResult.OK);
            }
            
        }
        
        private void bwgUpgrageImage_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs after every upgrade run, including cancelled ones. The image stream is closed,
            // and download mode is left even if the upload failed.
            m_upgradeImageBinFile.Close();
            restoreMainForm(DialogResult.OK);
            bool erroOcurred = false;
            string error;
            // A failure to leave download mode counts as an upgrade error and is appended to any
            // message the worker already recorded.
            if (!m_device.exitDownloadMode(out error))
            {
                erroOcurred = true;
                m_upgradeErrorMessage = m_upgradeErrorMessage + "\nUpgrading completion failed\n" + error;
            }
            // Silent upgrades report success or failure only to a connected socket client;
            // interactive ones show an error box or offer to restart the card.
            if (m_silentModeUpgrade)
            {
                if ((m_clientSocketToVCom != null) && (m_clientSocketToVCom.Connected))
                {
                    byte[] data;
                    if ((e.Cancelled) || (erroOcurred))
                    {
                        data = Encoding.ASCII.GetBytes("\nUpgrade Image Failed\n");
                    }
                    else
                    {
                        data = Encoding.ASCII.GetBytes("\nUpgrade Image Finished\n");
                    }
                    m_clientSocketToVCom.Send(data);
                }
            }
            else
            {
                if ((e.Cancelled) || (erroOcurred))
                {
                    invoke_ShowErrorMessageBox("ERROR:\n\nFailed to upgrade image.\n\n" + m_upgradeErrorMessage);
                }
                else
                {
                    DialogResult result = MessageBox.Show(this, "Image upgraded successfully.\n\nCard must be restarted.\n\nDo you wish to restart card?", "Image upgraded successfully", MessageBoxButtons.YesNo);
                    if (result == DialogResult.Yes)
                    {
                        invoke_resetCard();
                    }
                }
            }
        }

        #region public invoke functions

        private void invoke_enableConnect(bool enabled, string caption)
        {

            // Posts an update only when the enabled state or the caption differs from what the
            // button shows now.
            if (bConnect.Enabled == enabled && bConnect.Text == caption) 
            {
             }
            else BeginInvoke(new enableConnectDelegate(enableConnect), new object[] { enabled, caption });

        }

        private delegate void enableConnectDelegate(bool enabled, string caption);
        private void enableConnect(bool enabled, string caption)
        {
            // A null caption leaves the text alone and changes only the enabled state.
            if (caption != null)
            {
                bConnect.Text = caption;
                tsmiConnect.Text = caption;
            }
            if (enabled == false)
            {
                bConnect.Enabled = enabled;
                tsmiConnect.Enabled = enabled;
                bConnect.Image = Properties.Resources.a55;
            }
            else
            {
                // Enabling is skipped until chip initialisation is complete, so the button stays
                // as it was.
                if (m_systemInitChipComplete == false)
                {
                    return;
                }

                // In any mode other than automatic, enabling needs a PLMN connection or a
                // registration label containing "Camped". With auto-connect on, the device is
                // asked to attach first.
                if (m_deviceConnectMode != 0)
                {
                    if (m_systemAutoConnect == true)
                    {
                        m_device.attachDevice();
                    }
                    if ((m_connectedToPlmn == false) && ( lcregStatus.Text.IndexOf("Camped") == -1  ))
                    {
                       return;
                    }
                }
               bConnect.Enabled    = enabled;
               tsmiConnect.Enabled = enabled;
                bConnect.Image = Properties.Resources.b2;
            }
        }

        public void cardDisconnected()
        {
            // Acts only if the device is still flagged as connected: the status is refreshed, the
            // connect control is disabled with the Connect caption, and the USB status is cleared.
            if (isDeviceConnected())
            {
                invoke_showConnectedOrDisconnected();
                invoke_enableConnect(false, CONECT_TEXT);
                setUsbConnectedStatus(false);
            }
        }

        public void invoke_closeOpenDialogs()
        {
            BeginInvoke(new closeOpenDialogsDelegate(closeOpenDialogs), new object[] { });
        }

        private delegate void closeOpenDialogsDelegate();
        private void closeOpenDialogs()
        {
            // PIN and PUK dialogs are closed only once the device is gone; otherwise they stay
            // open.
            if (!isDeviceConnected())
            {
                if (null != pukCodeDialog)
                {
                    pukCodeDialog.Close();
                }
                if (null != pinCodeDialog)
                {
                    pinCodeDialog.Close();
                }
            }
        }

        /// <summary>
        /// Disable Main Form Timers invocation
        /// </summary>
        public void invoke_disableMainFormTimers()
        {
            BeginInvoke(new disableMainFormTimersDelegate(disableMainFormTimers), new object[] { });
        }

        private delegate void disableMainFormTimersDelegate();
        private void disableMainFormTimers()
        {
            // The semaphore keeps this change from overlapping other holders of
            // m_timerIsActiveSemaphore. The PLMN and SIM state are reset, and the polling timer
            // drops to its slow interval.
            m_timerIsActiveSemaphore.WaitOne();
            m_connectedToPlmn       = false;
            m_currentSimStatus      = CommonUtilities.SimStatus.UNKNOWN;
            tPollingTimer.Interval  = SLOW_POLLING_TIME;
            m_timerIsActiveSemaphore.Release();
        }


        public bool isRelayRunning()
        {
            // Matches by process name without extension, so any running process called relay
            // counts.
            Process[] ps = Process.GetProcessesByName("relay");
            if (ps.Length > 0)
            {
                return true;
            }
            return false;
        }

        public void invoke_resetCard()
        {
            BeginInvoke(new resetCardDelegate(resetCard), new object[] { });
        }

        /// <summary>
        /// Initiate card reset
        /// Invocation of Relay -r OR
        /// reset command to the device
        /// </summary>
        private void resetCard()
        {
            bool rv = false;
            string relayPath;
            // relay.exe is looked for first under the product directory, then under the base
            // directory. isNoRelayFile stays true only if neither path has it.
            relayPath = CommonUtilities.getProductDirectory() + RELAY_APPLICATION_PATH_NEW;
            bool isNoRelayFile = !File.Exists(relayPath + "relay.exe");
            if (isNoRelayFile)
            {
                relayPath = CommonUtilities.getBaseDirectory() + RELAY_APPLICATION_PATH_OLD;
                isNoRelayFile = !File.Exists(relayPath + "relay.exe");
            }
            // Polling is slowed and the PLMN state cleared before any reset path runs, including
            // the one that fails below and returns early.
            disableMainFormTimers();

            if (isNoRelayFile || !isLocalDevice())
            {
                {
                    // Without relay, or for a remote device, the reset goes through AT commands:
                    // OpenPlatform has its own command, and other modes need the device to be
                    // connected.
                    if (CommonUtilities.m_deviceLocationMode == "OpenPlatform")
                    {
                        m_device.resetOpenPlatformByAtCommand();
                    }
                    else if (m_isDeviceConnected)
                    {
                        m_device.resetDeviceByAtCommand();
                    }
                    else
                    {
                        invoke_ShowErrorMessageBox("Can Not Reset Device");
                        return;
                    }
                }
            }
            else if (isRelayRunning())
            {
                //因为relay下载使用，reset
                m_device.sendResetCommand();
            }
            else if (relayPath != "")
            {
                // Starts relay.exe from its own directory with -r, hidden and without the shell.
                ProcessStartInfo psi = new ProcessStartInfo();
                psi.WorkingDirectory = relayPath;
                psi.FileName = psi.WorkingDirectory + "relay.exe";
                psi.UseShellExecute = false;
                psi.CreateNoWindow = true;
                psi.Arguments = "-r";
                Process process = new Process();
                process.StartInfo = psi;
                process.Start();
            }
            // rv is never set true in this method, so the reset timeout timer is armed on every
            // path that gets here: 60 s for TechnitionPC, 10 s otherwise.
            if (!rv)
            {
            if (CommonUtilities.m_deviceLocationMode == "TechnitionPC")
            {
                tResetTimeoutTimer.Interval = 60000;
            }
            else
            {
                tResetTimeoutTimer.Interval = 10000;
            }
                tResetTimeoutTimer.Enabled = true;
            }
            // While a reset is in progress the connect and reset menu items are disabled, and the
            // failed-attempt flag is cleared so the next refresh does not show a Cancel caption.
            tsmiConnect.Enabled = false;
            tsmiReset.Enabled = false;
            m_resetCardInProccess = true;
            m_lastConnectionAttemptFailed = false;
            // Opens the marquee progress dialog modally on this thread, using the device's default
            // send timeout.
            showProgressBar(m_device.getDefaultSendTimeout(), 1, "Reset progress", "Please wait while UE is reseting...", false, true);
        }

        private void resetOverTelnet()
        {
            IPAddress diagIp;

            // The AT interface address comes from the registry. Nothing is sent if it is missing
            // or is not a valid IP address.
            string diagIpStr = CommonUtilities.ReadConnectionManagerKeyFromRegistry("Sockets\\IPAddresses", "AT_Interface");
            if ((diagIpStr != null) && (IPAddress.TryParse(diagIpStr, out diagIp)))
            {
                // Connects to port 23, the standard Telnet port, and waits at most 3 s for the
                // connection.
                IPEndPoint hostEndPoint = new IPEndPoint(diagIp, 23);
                Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                IAsyncResult result = s.BeginConnect(hostEndPoint, null, null);
                bool success = result.AsyncWaitHandle.WaitOne(3000, true);
                if (success)
                {
                    byte[] data = Encoding.ASCII.GetBytes("reboot\r\n");
                    s.Send(data);
                    // Waits one second after sending the reboot line so it can go out before the
                    // socket is closed.
                    Thread.Sleep(1000);
                }
                s.Close();
            }
        }

        public void invoke_sendAtCommandFromSocket(string cmd, Socket clientSocketToVCom)
        {
            BeginInvoke(new sendAtCommandFromSocketDelegate(sendAtCommandFromSocket), new object[] { cmd, clientSocketToVCom });
        }

        private void sendAtCommandFromSocket(string cmd, Socket clientSocketToVCom)
        {
            // Keeps the requesting client's socket so later replies and upgrade reports go back to
            // it, and shows the command in the AT command box.
            m_clientSocketToVCom = clientSocketToVCom;
            m_atCommandsDisplay.tbATCommand.Text = cmd;
            sendAtCommand(cmd);
        }


        private void bgwSocketToVCOM_DoWork(object sender, DoWorkEventArgs e)
        {
            int recv;
            String sStr;

            IPEndPoint RemoteEndPoint;
            IPAddress ipadd; 

            Socket clientSocketToVCom = null;

            // Listens on all IPv4 addresses on a port read from the registry. If binding fails,
            // the port-taken flag is set and the worker sleeps 1 s and returns.
            m_serverSocketToVCom = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            

              ipadd = IPAddress.Any;


            RemoteEndPoint = new IPEndPoint(ipadd, int.Parse(CommonUtilities.ReadConnectionManagerKeyFromRegistry("Sockets\\Ports", "ConnectionManager_To_Remote")));
            
            try
            {
                m_serverSocketToVCom.Bind(RemoteEndPoint);
                m_serverSocketToVCom.Listen(100);
            }
            catch (Exception)
            {
                if (!m_notifiedUserPortTaken)
                {
                    m_notifiedUserPortTaken = true;
                }

                m_serverSocketToVCom = null;
                Thread.Sleep(1000);
                return;
            }
            // The balloon tip appears only when a previous run had failed to bind, so it signals
            // that the socket has recovered.
            if (m_notifiedUserPortTaken == true)
            {
                niTray.ShowBalloonTip(200, "", "Successfully Opened Socket To VCOM", ToolTipIcon.Info);
            }
            m_notifiedUserPortTaken = false;
            while (true)
            {
                if (bgwSocketToVCOM.CancellationPending)
                {
                    break;
                }

                try
                {
                    // Clients are served one at a time: accept, check the peer, then read until it
                    // disconnects, then accept again. The cancel check above runs only after an
                    // exception leaves this loop.
                    while (true)
                    {
                        clientSocketToVCom = m_serverSocketToVCom.Accept();                        

                        // Only Remote Support serves other hosts; elsewhere only this machine is answered.
                        if (CommonUtilities.m_deviceLocationMode != "RemoteDiagnostics" &&
                            !IPAddress.IsLoopback(((IPEndPoint)clientSocketToVCom.RemoteEndPoint).Address))
                        {
                            clientSocketToVCom.Close();
                            continue;
                        }

                        if (CommonUtilities.m_deviceLocationMode == "RemoteDiagnostics")
                        {
                            // In RemoteDiagnostics mode the client's address, with the port cut
                            // off at the first ':', is stored in the registry. The device service
                            // is told only when the address has changed.
                            String remoteAddress = clientSocketToVCom.RemoteEndPoint.ToString();
                            remoteAddress = remoteAddress.Remove(remoteAddress.IndexOf(":"));
                            String ConnectionManagerIp = CommonUtilities.ReadConnectionManagerKeyFromRegistry("Sockets\\IPAddresses", "Extern_To_ConnectionManager");

                            if (ConnectionManagerIp != remoteAddress)
                            {
                                CommonUtilities.WriteConnectionManagerKeyToRegistry("Sockets\\IPAddresses", "Extern_To_ConnectionManager", remoteAddress);
                                sendMessageToDeviceService("Device Mode Changed");
                            }
                        }
                        while (clientSocketToVCom.Connected)
                        {
                            byte[] buffer = new byte[1500];
                            // A receive of 0 bytes means the peer closed, so the socket is closed
                            // and the worker goes back to Accept.
                            recv = clientSocketToVCom.Receive(buffer);
                            if (recv == 0)
                            {
                                clientSocketToVCom.Close();
                                break;
                            }
                            // Each receive uses a fresh 1500-byte buffer, and the trailing NUL
                            // padding is trimmed off.
                            sStr = Encoding.ASCII.GetString(buffer);
                            sStr = sStr.Trim('\0');
                            // Messages that contain CRLF are ignored. Others go to the
                            // control-string handler if they start with the fixed prefix, or are
                            // sent to the chip as AT commands.
                            if (sStr.IndexOf("\r\n") != -1)
                            {
                                continue;
                            } else
                            {
                                if (sStr.StartsWith("PELROLIA"))
                                {
                                    invoke_HandleControlStrings(sStr, clientSocketToVCom);
                                }
                                else
                                {
                                    invoke_sendAtCommandFromSocket(sStr, clientSocketToVCom);
                                }
                                // Waits up to 10 s for the chip's answer before reading the next
                                // message, so commands from one client do not overlap.
                                m_waitResponseFromChip.WaitOne(10000);
                            }
                        }
                    }
                }
                catch(Exception)
                {
                    // Any socket error closes the current client, and the outer loop checks for
                    // cancellation before accepting again.
                    Debug.WriteLine("bgwSocketToVCOM_DoWork: Empty Exception");
                    if (clientSocketToVCom != null)
                        clientSocketToVCom.Close();
                }

            }
        }

        public void invoke_HandleControlStrings(string cmdStr, Socket clientSocketToVCom)
        {
            // Runs the control-string handler on the UI thread with the client socket, so it can
            // reply to that client.
            BeginInvoke(new HandleControlStringsDelegate(HandleControlStrings), new object[] { cmdStr, clientSocketToVCom });
        }

        #endregion
    }
}
