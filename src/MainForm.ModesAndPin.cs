using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;
using System.Net.Sockets;
using System.IO.Pipes;
using System.Security.Principal;
using System.Security.AccessControl;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using Microsoft.Win32;
using ConnectionMgr;
using Microsoft.Win32.SafeHandles;
using System.Runtime.ConstrainedExecution;
using System.Resources;
using System.Management;
using ZedGraph;

namespace ConnectionMgr
{
    public partial class MainForm : Form
    {
        #region ManageTestMachine

        /// <summary>
        /// Runs one "PELROLIA ..." control command that arrived on the VCOM socket and sends the
        /// resulting text back on that socket. Commands are matched by prefix and checked in order,
        /// so the first matching branch wins. Any command that matches no branch, or whose
        /// parameters fail to parse, leaves bData as an empty array, so an empty reply is still
        /// sent.
        /// </summary>
        private void HandleControlStrings(string cmdStr, Socket clientSocketToVCom)
        {
            // Stored in a field because the upgrade and reply steps below send through
            // m_clientSocketToVCom, not through the parameter.
            m_clientSocketToVCom = clientSocketToVCom;

            bool retVal = false;
            // Default reply is an empty byte array; each branch replaces it with its status text.
            byte[] bData = Encoding.ASCII.GetBytes("");
           
            if (cmdStr.StartsWith("PELROLIA DEVICE MODE LOCAL"))
            {
                retVal = modeChoiceToolStripMenuItem_AfterClick(localToolStripMenuItem);
                if (retVal == true)
                {
                    bData = Encoding.ASCII.GetBytes("Changed to Local Mode");
                }
                else
                {
                    bData = Encoding.ASCII.GetBytes("Failed Changed to Local Mode");
                }
            }
            else if (cmdStr.StartsWith("PELROLIA DEVICE MODE TECH PC"))
            {
                Regex reg = new Regex(@"\DEVICE MODE TECH PC, IP=(\d+\.\d+\.\d+\.\d+), PORT=(\d+)", RegexOptions.Compiled | RegexOptions.RightToLeft);
                Match match = reg.Match(cmdStr);
                if (match.Success)
                {
                    string strRemoteIP = match.Groups[1].Value;
                    // \d+ only ensures digits are present; a run longer than the int range makes
                    // Convert.ToInt32 throw OverflowException.
                    int    port        = Convert.ToInt32(match.Groups[2].Value);

                    // The remote endpoint must be in the registry before
                    // changeDeviceModeToTechnicianPC re-initializes the device, because that call
                    // reads its settings from there.
                    CommonUtilities.WriteConnectionManagerKeyToRegistry("Sockets\\IPAddresses", "ConnectionManager_To_Remote", strRemoteIP);
                    CommonUtilities.WriteConnectionManagerKeyToRegistry("Sockets\\Ports", "ConnectionManager_To_Remote", port.ToString());

                    retVal = changeDeviceModeToTechnicianPC();
                    if (retVal == true)
                    {
                        bData = Encoding.ASCII.GetBytes("Changed to Technician PC Mode");
                    }
                    else
                    {
                        bData = Encoding.ASCII.GetBytes("Failed Changed to Technician PC Mode");
                    }
                }
            }
            else if (cmdStr.StartsWith("PELROLIA DEVICE MODE OPEN PLATFORM"))
            {
                // Two accepted forms: one gives an IP address and port for a socket AT interface,
                // the other gives a COM port. The COM pattern captures everything after "COM=".
                Regex regSocket = new Regex(@"\DEVICE MODE OPEN PLATFORM, IP=(\d+\.\d+\.\d+\.\d+), PORT=(\d+)", RegexOptions.Compiled | RegexOptions.RightToLeft);
                Regex regComm = new Regex(@"\DEVICE MODE OPEN PLATFORM, COM=(.*)", RegexOptions.Compiled | RegexOptions.RightToLeft);

                // matchComm holds the IP/port result and matchSocket holds the COM result. The
                // if-chain below tests them in that order, so the IP/port form is tried first.
                Match matchComm = regSocket.Match(cmdStr);
                Match matchSocket = regComm.Match(cmdStr);

                if (matchComm.Success)
                {
                    string strRemoteIP = matchComm.Groups[1].Value;
                    string port = matchComm.Groups[2].Value;

                    // Records that the AT interface is a socket, then stores its address and port
                    // under the AT_Interface keys.
                    CommonUtilities.WriteConnectionManagerKeyToRegistry("OP AT Interface", "Socket");
                    CommonUtilities.WriteConnectionManagerKeyToRegistry("Sockets\\IPAddresses", "AT_Interface", strRemoteIP);
                    CommonUtilities.WriteConnectionManagerKeyToRegistry("Sockets\\Ports", "AT_Interface", port);
                }
                else if (matchSocket.Success)
                {
                    string strComPort = matchSocket.Groups[1].Value;
                    if (strComPort != null)
                    {
                        // In the COM form, the captured text itself is stored as the "OP AT
                        // Interface" value in place of "Socket".
                        CommonUtilities.WriteConnectionManagerKeyToRegistry("OP AT Interface", strComPort);
                    }
                }
                else
                {
                    bData = Encoding.ASCII.GetBytes("Failed Changed to Open Platform  Mode - wrong parameters");
                }

                // The mode switch happens only when one of the two forms parsed. Otherwise the
                // "wrong parameters" reply set above is the one sent.
                if (matchComm.Success || matchSocket.Success)
                {
                    retVal = changeDeviceModeToOpenPlatformMode();
                    if (retVal == true)
                    {
                        bData = Encoding.ASCII.GetBytes("Changed to Open Platform Mode");
                    }
                    else
                    {
                        bData = Encoding.ASCII.GetBytes("Failed Changed to Open Platform  Mode");
                    }
                }
            }
            else if (cmdStr.StartsWith("PELROLIA DISABLE POLLING"))
            {
                startDisablePolling();
                bData = Encoding.ASCII.GetBytes("Disable Polling\n");
            }
            else if (cmdStr.StartsWith("PELROLIA ENABLE POLLING"))
            {
                startEnablePolling();
                bData = Encoding.ASCII.GetBytes("Enable Polling\n");
            }
            else if (cmdStr.StartsWith("PELROLIA UPGRADE IMAGE"))
            {
                Regex reg = new Regex(@"PELROLIA UPGRADE IMAGE FILE=(.*)", RegexOptions.Compiled | RegexOptions.RightToLeft);
                Match match = reg.Match(cmdStr);

                if (match.Success)
                {
                    // This status line goes out immediately, before the upgrade starts. The shared
                    // reply at the end then sends bData, which is still empty for this branch. If
                    // the FILE= form does not match, nothing starts and only that empty reply goes
                    // out.
                    m_clientSocketToVCom.Send(Encoding.ASCII.GetBytes("\nStarting To Upgrade Image\n"));
                    startUpgradeImage(match.Groups[1].Value);
                }
            }
            else if (cmdStr.StartsWith("PELROLIA SET AUTOMATIC PLMN MODE"))
            {
                // The reply text is set before the PLMN call; the call's outcome does not change
                // the reply.
                bData = Encoding.ASCII.GetBytes("Starting Automatic PLMN mode...\n");
                invoke_setAutomaticPlmnSelectionMode(true);
            }
            else if (cmdStr.StartsWith("PELROLIA SET MANUAL PLMN MODE"))
            {
                bData = Encoding.ASCII.GetBytes("Starting Manual PLMN mode...\n");
                invoke_setManualPlmnSelectionMode(true);
            }
            else if (cmdStr.StartsWith("PELROLIA SET CM AUTOMATIC CONNECT"))
            {
                // Sets the menu check mark along with the mode so the UI matches the mode chosen
                // remotely.
                automaticConnectModeToolStripMenuItem.Checked = true;
                setCMConnectMode(true);
                bData = Encoding.ASCII.GetBytes("CM Automatic Connect Mode\n");
            }
            else if (cmdStr.StartsWith("PELROLIA SET CM MANUAL CONNECT"))
            {
                automaticConnectModeToolStripMenuItem.Checked = false;
                setCMConnectMode(false);
                bData = Encoding.ASCII.GetBytes("CM Manual Connect Mode\n");

            }

            // The reply is sent only while the socket is still connected. m_waitResponseFromChip
            // is signalled only after a reply has actually been sent.
            if ((m_clientSocketToVCom != null) && (m_clientSocketToVCom.Connected))
            {
                m_clientSocketToVCom.Send(bData);
                m_waitResponseFromChip.Set();
            }

        }

        #endregion

        #region BackGroundWorkers

        /// <summary>
        /// Restarts the VCOM socket worker each time it finishes, but only while the device is in
        /// local mode. In any other mode the worker stays stopped.
        /// </summary>
        private void bgwSocketToVCOM_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (isLocalDevice())
            {
                bgwSocketToVCOM.RunWorkerAsync();
            }
        }
        #endregion

        #region Miscallenous

        /// <summary>
        /// May be called from any thread; the cancellation requests are queued onto the UI thread.
        /// </summary>
        public void invoke_closeAllBackgroundWorkers()
        {
            BeginInvoke(new closeAllBackgroundWorkersDelegate(closeAllBackgroundWorkers), null);
        }
        /// <summary>
        /// CancelAsync only sets CancellationPending. Each worker stops only when its own DoWork
        /// checks that flag, so this method returns without waiting for any worker.
        /// </summary>
        private void closeAllBackgroundWorkers()
        {
            if (bgwRunConnect.IsBusy)
            {
                bgwRunConnect.CancelAsync();
            }

            if (bwgUpgrageImage.IsBusy)
            {
                bwgUpgrageImage.CancelAsync();
            }

            if (bgwRunSearch.IsBusy)
            {
                bgwRunSearch.CancelAsync();
            }
        }

        #region Named Pipes Client Stream
        /// <summary>
        /// Sends one text message to the device service on the local pipe "PelroliaDeviceService"
        /// ("." means this machine). Every failure is swallowed and only written to the debug
        /// output, so a missing or unresponsive service never reaches the caller.
        /// </summary>
        static private void sendMessageToDeviceService(string strMessage)
        {
            int BUFFER_LENGTH = 4096;
            string serverAddress = ".";
            string netName        = "PelroliaDeviceService";

            NamedPipeClientStream client = null;

            try
            {
                client = new NamedPipeClientStream(serverAddress, netName, PipeDirection.InOut, PipeOptions.None, TokenImpersonationLevel.Anonymous);
                // Waits up to REGULAR_POLLING_TIME milliseconds for the server; on timeout the
                // exception goes to the catch block.
                client.Connect(REGULAR_POLLING_TIME);

                client.ReadMode = PipeTransmissionMode.Message;

                // Writing
                byte[] data = new byte[BUFFER_LENGTH];
                // The message is encoded as UTF-16, so the service has to decode it the same way.
                // The array assigned on the line above is replaced here.
                data = Encoding.Unicode.GetBytes(strMessage);
                int length = data.Length;
                if (client.CanWrite)
                {
                    client.Write(data, 0, length);
                }
                client.Flush();
                // Polls every 100 ms until the pipe reports the message as complete.
                while (!client.IsMessageComplete)
                {
                    Thread.Sleep(100);
                }
            }
            catch
            {
                Debug.WriteLine("sendMessageToDeviceService: Empty Exception");
            }
            finally
            {
                // The finally block closes the pipe even when connecting or writing failed.
                if (client != null) client.Close();
            }
        }
        #endregion

        #endregion

        #region EventHandlers

        #region Extended Tabs Event Handlers

        /// <summary>
        /// Opens the radio-bearer dialog and, on OK, passes the parameters it collected to
        /// m_device. An error box is shown only when the device rejects the request; Cancel does
        /// nothing.
        /// </summary>
        private void openNewRBToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenRadioBearerDialog dialog = new OpenRadioBearerDialog();
            dialog.StartPosition = FormStartPosition.CenterParent;
            DialogResult retVal = dialog.ShowDialog(this);
            if (retVal == DialogResult.OK)
            {
                OpenRadioBearerDialog.OpenRadioBearerParameters radioBearerParameters;
                dialog.getDialogParameters(out radioBearerParameters);
                if (!m_device.openNewRadioBearer(radioBearerParameters))
                {
                    invoke_ShowErrorMessageBox("Failed to open new radio bearer");
                }
            }
        }
        #endregion

        #region Menus Event Handlers

        #region ModeChoiceMenu

        /// <summary>
        /// Technician PC and Open Platform always go through the full switch, because each needs
        /// its own dialog. Any other item goes through the switch only if it was already checked
        /// when clicked; an unchecked one is just checked here.
        /// </summary>
        private void modeChoiceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
            if (menuItem.Name == technicianPCToolStripMenuItem.Name ||
                menuItem.Name == openPlatformToolStripMenuItem.Name ||
                menuItem.Checked == true)
            {
                modeChoiceToolStripMenuItem_AfterClick(sender);
                return;
            }

            // toggle the item
            menuItem.Checked = true;
        }

        #region Helper functions

        /// <summary>
        /// Switch path used by the remote "TECH PC" command: clears the other mode check marks,
        /// saves the location, re-initializes and notifies the service. Unlike
        /// modeChoiceToolStripMenuItem_AfterClick, it does not set
        /// CommonUtilities.m_deviceLocationMode or update the title, and it returns true
        /// unconditionally.
        /// </summary>
        private bool changeDeviceModeToTechnicianPC()
        {
            enableRemoteSupportToolStripMenuItem.Checked = false;
            localToolStripMenuItem.Checked = false;
            openPlatformToolStripMenuItem.Checked = false;
            androidTabletToolStripMenuItem.Checked = false;

            CommonUtilities.WriteConnectionManagerKeyToRegistry("Device Location", "TechnitionPC");

            initializeDeviceAccordingToMode();
            sendMessageToDeviceService("Device Mode Changed");

            return true;
        }

        /// <summary>
        /// Same sequence as changeDeviceModeToTechnicianPC, but stores "OpenPlatform". The AT
        /// interface settings must already be in the registry, as HandleControlStrings writes them
        /// before calling.
        /// </summary>
        private bool changeDeviceModeToOpenPlatformMode()
        {
            enableRemoteSupportToolStripMenuItem.Checked = false;
            localToolStripMenuItem.Checked = false;
            technicianPCToolStripMenuItem.Checked = false;
            androidTabletToolStripMenuItem.Checked = false;

            CommonUtilities.WriteConnectionManagerKeyToRegistry("Device Location", "OpenPlatform");

            initializeDeviceAccordingToMode();
            sendMessageToDeviceService("Device Mode Changed");

            return true;
        }

        /// <summary>
        /// Performs a mode switch for the selected menu item and returns whether it happened. It
        /// returns false when sender is not a menu item, when the IP or Open Platform dialog is
        /// cancelled, or when adb cannot run. In those cases the item is unchecked and the registry
        /// is left unchanged. Every other path returns true.
        /// </summary>
        private bool modeChoiceToolStripMenuItem_AfterClick(object sender)
        {
            bool retVal = true;
            ToolStripMenuItem    menuItem = sender as ToolStripMenuItem;
            if (menuItem == null) return false;

            // Each branch fills in the location tag that is saved to the registry. An item that
            // matches no branch leaves the tag empty, and the switch still proceeds with it.
            string newLocationTag = "";

            if (menuItem.Name == localToolStripMenuItem.Name)
            {
                newLocationTag = "Hosted Device";
            }
            else if (menuItem.Name == technicianPCToolStripMenuItem.Name)
            {
                // Input Remote IP Form
                InputRemoteIP inputForm = new InputRemoteIP();
                inputForm.StartPosition = FormStartPosition.CenterParent;
                DialogResult inputRetVal = inputForm.ShowDialog(this);
                if (inputRetVal == DialogResult.OK)
                {
                    // The dialog handles the remote address itself; this branch only records the
                    // location tag.
                    newLocationTag = "TechnitionPC";
                }
                else
                {
                    technicianPCToolStripMenuItem.Checked = false;
                    return false;
                }
            }
            else if (menuItem.Name == openPlatformToolStripMenuItem.Name)
            {
                // Enter Open platform mode form
                enterOpModeDialog.StartPosition = FormStartPosition.CenterParent;
                DialogResult opModeRetVal = enterOpModeDialog.ShowDialog(this);
                if (opModeRetVal == DialogResult.OK)
                {
                    newLocationTag = "OpenPlatform";
                }
                else
                {
                    openPlatformToolStripMenuItem.Checked = false;
                    return false;
                }
            }
            else if (menuItem.Name == enableRemoteSupportToolStripMenuItem.Name)
            {
                newLocationTag = "RemoteDiagnostics";
            }
            else if (menuItem.Name == multiUeToolStripMenuItem.Name)
            {
                newLocationTag = "MultiUE";
            }
            else if (menuItem.Name == androidTabletToolStripMenuItem.Name)
            {
                // Checks that adb can be launched by running "adb devices" through a hidden
                // cmd.exe and waiting for it to finish. A non-zero exit code is treated as adb not
                // being on the PATH.
                Process process = new Process();
                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.UseShellExecute = false;
                startInfo.CreateNoWindow = true;
                startInfo.FileName = "cmd.exe";
                startInfo.Arguments = "/C adb devices";
                process.StartInfo = startInfo;
                process.Start();
                process.WaitForExit();

                if (process.ExitCode != 0)
                {
                    invoke_ShowErrorMessageBox("Can't move to Android Tablet Location because can't find adb Path\n" +
                                               "Pleas add adb path to system environment PATH variable\n");
                    androidTabletToolStripMenuItem.Checked = false;
                    return false;
                }





                // In Android mode the remote endpoint is the loopback address. The Android
                // dispatcher port is fixed at 18555.
                CommonUtilities.WriteConnectionManagerKeyToRegistry("Sockets\\IPAddresses", "ConnectionManager_To_Remote", "127.0.0.1");
                CommonUtilities.WriteConnectionManagerKeyToRegistry("Sockets\\Ports", "Dispatcher_To_Android", "18555");

                newLocationTag = "AndroidTablet";
            }


            // Saves the location first, so initializeDeviceAccordingToMode reads the new mode. The
            // title is updated last because it is chosen from
            // CommonUtilities.m_deviceLocationMode, which is set two lines below.
            CommonUtilities.WriteConnectionManagerKeyToRegistry("Device Location", newLocationTag);
            MarkModeMenuItemChecked(menuItem);
            CommonUtilities.m_deviceLocationMode = newLocationTag;

            initializeDeviceAccordingToMode();
            sendMessageToDeviceService("Device Mode Changed");
            setFormDisplayAccordingToDeviceLocation();

            return retVal;
        }

        /// <summary>
        /// Sets the title from the current location tag. The tags must match the strings stored by
        /// modeChoiceToolStripMenuItem_AfterClick exactly, including "TechnitionPC"; an unknown tag
        /// leaves the title as it was.
        /// </summary>
        private void setFormDisplayAccordingToDeviceLocation()
        {
            // Visible by default; only Open Platform hides the automatic-connect option.
            automaticConnectModeToolStripMenuItem.Visible = true;

            switch(CommonUtilities.m_deviceLocationMode)
            {
                case "Hosted Device":
                    this.Text = "LTE - Local";
                    break;
                case "TechnitionPC":
                    this.Text = "LTE - Technician PC";
                    // The second assignment wins, so in this mode the title ends up as "Northwind
                    // LTE ".
                    this.Text = "Northwind LTE ";
                    break;
                case "RemoteDiagnostics":
                    this.Text = "LTE - Remote Diagnostics";
                    break;
                case "MultiUE":
                    this.Text = "LTE - Multi UE";
                    break;
                case "OpenPlatform":
                    if (m_extendedForm != null)
                    {
                        // Open Platform forces the extended form into its non-developer view,
                        // whatever m_developerMode is.
                        m_extendedForm.updateViewAcordingToDeveloperMode(false);
                    }
                    automaticConnectModeToolStripMenuItem.Visible = false;
                    this.Text = "LTE - Open Platform";
                    this.Text = "Northwind LTE ";
                    break;
                case "AndroidTablet":
                    this.Text = "LTE - Android Tablet";
                    break;
                default:
                    break;
            }
        }


        #endregion
        #endregion

        /// <summary>
        /// Shows an info box with the card's IMSI, IMEI and supported bands. When no device is
        /// connected, the IMSI and IMEI show "No Card detected" and the bands are left empty.
        /// </summary>
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string strVersion = "";
            string strSIMStatus = "", strIMSI = "", strIMEI = "";
            double testDeviceMinRSSI, testDeviceMaxRSSI;
            m_device.getOperatorLimitation(out testDeviceMinRSSI, out testDeviceMaxRSSI);

            if (isDeviceConnected())
            {
                m_device.readVersion(out strVersion);
                m_device.readGeneralString(ATCommandStrings.getImsiString(), out strIMSI);
                m_device.readGeneralString(ATCommandStrings.getImeiString(), out strIMEI);
            }
            else
            {
                strIMSI = "No Card detected"; strIMEI = "No Card detected"; strVersion = "No Card detected";
            }
            // strVersion is overwritten here with the application version, whatever the device
            // returned.
            strVersion = CommonUtilities.getApplicationVersion();
            string bands = "";
            if (isDeviceConnected())
            {
                m_device.getUeBands(out bands);
            }
            MessageBox.Show(this, "Manufacturer\t\t" + "NORTHWIND DEVICES" + "\t\t\n" +
                                  "IMSI number\t\t" + strIMSI + "\t\t\n\n" +
                                  "IMEI number\t\t" + strIMEI + "\t\t\n\n" +
                                  "Supported Bands:" + "\t\t" + bands,
                                  "LTE Card Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        #endregion

        #region USB detection

        /// <summary>
        /// Reads the USB-connected flag under m_usbConnectStatusLock, because the USB workers and
        /// the UI thread both use this flag.
        /// </summary>
        public bool isDeviceConnected()
        {
            bool retVal;
            lock(m_usbConnectStatusLock)
            {
                retVal = m_isDeviceConnected;
            }
            return retVal;
        }

        /// <summary>
        /// Writes the flag under the same lock that isDeviceConnected uses.
        /// </summary>
        private void setUsbConnectedStatus(bool value)
        {
            lock (m_usbConnectStatusLock)
            {
                m_isDeviceConnected = value;
            }

        }
        /// <summary>
        /// Never-ending worker that wakes each time m_waitUsbUpEvent is set. It then checks for the
        /// device under the configured VID and every known PID; a match on any PID counts as
        /// attached. If none is found the wake-up is ignored.
        /// </summary>
        private void bwgUsbUp_DoWork(object sender, DoWorkEventArgs e)
        {
            while (true)
            {
                m_waitUsbUpEvent.WaitOne();
                bool usbDeviceFound = false;
                foreach (uint pid in m_myDevicePIDList)
                {
                    // Each lookup uses |=, so a later failed PID cannot clear a match found
                    // earlier. m_USBDeviceProperties is filled in by each call.
                    usbDeviceFound |= USBClass.GetUSBDevice(m_myDeviceVID, pid, ref m_USBDeviceProperties, true);
                }
                if (!usbDeviceFound)
                {
                    // Resetting before waiting again makes the next wait block until another
                    // attach event arrives.
                    m_waitUsbUpEvent.Reset();
                    continue;
                }
                Debug.WriteLine("CM Received USBDeviceAttached");
                // No UI updates are queued once the application is quitting.
                if (!m_quitApplication)
                {
                    invoke_updateViewAcordingToDeveloperMode();
                    invoke_checkAndUpdateCardStatus();
                }
                m_waitUsbUpEvent.Reset();
            }
        }
        /// <summary>
        /// Counterpart of bwgUsbUp_DoWork for removal. The wake-up is ignored while any known PID
        /// is still present, so only the disappearance of every matching device counts as a
        /// removal.
        /// </summary>
        private void bwgUsbDown_DoWork(object sender, DoWorkEventArgs e)
        {
            while (true)
            {
                m_waitUsbDownEvent.WaitOne();
                Debug.WriteLine("0");
                bool usbDeviceFound = false;
                foreach (uint pid in m_myDevicePIDList)
                {
                    usbDeviceFound |= USBClass.GetUSBDevice(m_myDeviceVID, pid, ref m_USBDeviceProperties, true);
                }
                if (usbDeviceFound)
                {
                    m_waitUsbDownEvent.Reset();
                    continue;
                }
                Debug.WriteLine("Received USBDeviceRemoved");
                invoke_closeOpenDialogs();
                Debug.WriteLine("1");
                // m_usbStatusSemaphore makes the connected check and the not-connected report one
                // step, so a concurrent status change cannot slip between them. The report is sent
                // only if the device was still marked connected, so a repeated removal does not
                // report twice.
                m_usbStatusSemaphore.WaitOne();
                if (isDeviceConnected())
                {
                    reportDeviceNotConnected();
                }
                m_usbStatusSemaphore.Release();
                m_waitUsbDownEvent.Reset();
            }
        }

        #endregion
        #region Polling


        /// <summary>
        /// Queues enablePolling onto the UI thread so tPollingTimer is only changed there.
        /// </summary>
        public void invoke_enablePolling()
        {
            BeginInvoke(new enablePollingDelegate(enablePolling), null);
        }

        /// <summary>
        /// Starts polling at REGULAR_POLLING_TIME when m_pollingEnabled is set. Otherwise it calls
        /// setPollingDisabled, so this method also turns polling off.
        /// </summary>
        private void enablePolling()
        {
            if (m_pollingEnabled)
            {
                tPollingTimer.Interval = REGULAR_POLLING_TIME;
                tPollingTimer.Enabled = true;
            }
            else
            {
                setPollingDisabled();
            }
        }
        #endregion
        #region SIM managment

        /// <summary>
        /// Prompts for the PIN until the card accepts it (true), the user cancels (false), or the
        /// PIN retry counter reaches "0" (false). inUse and pinCounter are ref parameters and are
        /// refreshed after each failure, so the caller sees the final counters. Example: counter
        /// "3", wrong PIN → card reports "2" → re-prompt with "Incorrect PIN Code!", and so on
        /// until "0".
        /// </summary>
        private bool inquirePinCodeFromUser(ref string inUse, ref string pinCounter)
        {
            bool retValue = true;
            string displayStr = "Please Enter PIN Code";

            while (retValue)
            {
                // A new dialog is built each round so it shows the latest counter and message.
                pinCodeDialog = new InputPinCodeDialog(inUse, pinCounter, displayStr);
                pinCodeDialog.StartPosition = FormStartPosition.CenterParent;
                DialogResult retVal = pinCodeDialog.ShowDialog(this);
                if (retVal == DialogResult.OK)
                {
                    if (m_device.sendPinCode(pinCodeDialog.m_pinCode))
                    {
                        return true;
                    }

                    string pukCounter = "";
                    m_device.getPinInfo(out inUse, out pinCounter, out pukCounter);
                    // A counter of "0" ends the loop. The caller then sees pinCounter == "0" and
                    // can move on to PUK entry.
                    if (pinCounter == "0") //Limited Service
                    {
                        retValue = false;
                    }
                    displayStr = "Incorrect PIN Code!";
                }
                else
                {
                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Prompts for the PUK and a new PIN until the card accepts them (true), the user cancels
        /// (false), or the PUK retry counter reaches "0" (false, after an error box). failedPin
        /// only adds a prefix telling the user that PIN entry has just failed.
        /// </summary>
        private bool inquirePukCodeFromUser(bool failedPin, string pukCounter)
        {
            bool retValue = true;
            string displayStr = "Current SIM PIN in now locked";

            while (retValue)
            {
                if (failedPin)
                {
                    pukCodeDialog = new InputPukCodeDialog("Failed to enter SIM PIN number, " + displayStr, pukCounter);
                }
                else
                {
                    pukCodeDialog = new InputPukCodeDialog(displayStr, pukCounter);
                }
                pukCodeDialog.StartPosition = FormStartPosition.CenterParent;
                DialogResult retVal = pukCodeDialog.ShowDialog(this);
                if (retVal == DialogResult.OK)
                {
                    // setPukNewCode receives both the PUK and the new PIN entered in the dialog.
                    if (m_device.setPukNewCode(pukCodeDialog.m_pukCode, pukCodeDialog.m_pinCode))
                    {
                        return true;
                    }
                }
                else
                {
                    return false;
                }

                string strInuse = "";
                string strPinCounter = "";
                // After a rejected PUK the counters are read again. pukCounter is overwritten so
                // the next dialog shows the remaining tries.
                m_device.getPinInfo(out strInuse, out strPinCounter, out pukCounter);

                if (pukCounter == "0") //Limited Service
                {
                    retValue = false;
                    MessageBox.Show(this, "PUK retries are exhausted, the SIM card is no longer usable.", "PIN Information", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            return false;
        }
        #endregion
        #region PIN Management

        /// <summary>
        /// Shows PIN usage and the PIN/PUK retry counters. The "+CPIN:" prefix is removed from the
        /// status reply and the rest is cut at the first newline. The reply must contain a newline:
        /// without one, IndexOf returns -1 and Remove throws ArgumentOutOfRangeException.
        /// </summary>
        private void pINInformationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string pinInUse = "";
            string pinCounter = "";
            string pukCounter = "";
            string status = "";

            m_device.getPinStatus(out status);
            status = status.Replace("+CPIN:", "");
            status = status.Remove(status.IndexOf("\n"));

            if (m_device.getPinInfo(out pinInUse, out pinCounter, out pukCounter))
            {
                // "0" from getPinInfo means PIN is not in use; in that case the status line is
                // left out.
                if (pinInUse == "0")
                {
                    MessageBox.Show(this, "PIN is not in use." + "\n\n" + "PIN retry counter:\t" + pinCounter + "\t\t\n\n" +
                                          "PUK retry counter:\t" + pukCounter, "PIN Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show(this, "PIN is in use." + "\n\n" + "Pin Status: " + status + "\n\n" + "PIN retry counter:\t" + pinCounter + "\t\t\n\n" +
                                          "PUK retry counter:\t" + pukCounter, "PIN Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else
            {
                MessageBox.Show(this, "Error in retrieving PIN Information from card", "PIN Information", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public void invoke_updatePinManagmentMenuText()
        {
            BeginInvoke(new updatePinManagmentMenuTextDelegate(updatePinManagmentMenuText), null);
        }

        /// <summary>
        /// Updates the PIN menu from the card's current state. While PIN is in use the toggle reads
        /// "Disable" and Change PIN is enabled. In limited service only Enter PIN stays usable. If
        /// the card's PIN info cannot be read, every PIN item is disabled.
        /// </summary>
        private void updatePinManagmentMenuText()
        {
            string isInUse = "";
            string pinCounter = "";
            string pukCounter = "";

            if (m_device.getPinInfo(out isInUse, out pinCounter, out pukCounter))
            {
                pINInformationToolStripMenuItem.Enabled = true;
                enablePINUsageToolStripMenuItem.Enabled = true;
                enterPINCodeToolStripMenuItem.Enabled = false;

                if (isInUse == "0")
                {
                    enablePINUsageToolStripMenuItem.Text = "Enable PIN Usage";
                    changePINCodeToolStripMenuItem.Enabled = false;
                }
                else
                {
                    enablePINUsageToolStripMenuItem.Text = "Disable PIN Usage";
                    changePINCodeToolStripMenuItem.Enabled = true;
                }
                // Limited service is checked last, so it overrides the enable states set above.
                if (m_limitedService)
                {
                    enterPINCodeToolStripMenuItem.Enabled = true;
                    enablePINUsageToolStripMenuItem.Enabled = false;
                    changePINCodeToolStripMenuItem.Enabled = false;
                }
            }
            else
            {
                enablePINUsageToolStripMenuItem.Text = "Enable PIN Usage";
                enablePINUsageToolStripMenuItem.Enabled = false;
                pINInformationToolStripMenuItem.Enabled = false;
                changePINCodeToolStripMenuItem.Enabled = false;
                enterPINCodeToolStripMenuItem.Enabled = false;
            }
        }

        /// <summary>
        /// Toggles PIN usage: when the card reports "0" (not in use) it enables the PIN, otherwise
        /// it disables it, using the PIN the user enters to confirm. The menu is refreshed whatever
        /// the outcome. Cancelling also shows "PIN Usage Unchanged", because success stays false.
        /// </summary>
        private void enablePINUsageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string inUse = "";
            string pinCounter = "";
            string pukCounter = "";
            bool success = false;

            m_device.getPinInfo(out inUse, out pinCounter, out pukCounter);

            pinCodeDialog = new InputPinCodeDialog(inUse, pinCounter, "Please Enter PIN Code");
            pinCodeDialog.StartPosition = FormStartPosition.CenterParent;
            DialogResult retVal = pinCodeDialog.ShowDialog(this);
            if (retVal == DialogResult.OK)
            {
                string pincode = pinCodeDialog.m_pinCode;

                if (inUse == "0")
                {
                    success = m_device.setPinUsage(true, pincode);
                }
                else
                {
                    success = m_device.setPinUsage(false, pincode);
                }
            }
            updatePinManagmentMenuText();
            if (!success)
            {
                MessageBox.Show("PIN Usage Unchanged");
            }
        }

        /// <summary>
        /// Changes the PIN using the current and new codes from the dialog. The dialog shows the
        /// remaining PIN tries. Cancelling also shows the failure message, because isSuccess stays
        /// false.
        /// </summary>
        private void changePINCodeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string isInUse = "";
            string pinCounter = "";
            string pukCounter = "";
            bool isSuccess = false;

            m_device.getPinInfo(out isInUse, out pinCounter, out pukCounter);

            ChangePinCodeDialog changePinDialog = new ChangePinCodeDialog(pinCounter);
            changePinDialog.StartPosition = FormStartPosition.CenterParent;
            DialogResult retVal = changePinDialog.ShowDialog(this);
            if (retVal == DialogResult.OK)
            {
                isSuccess = m_device.setPinNewCode(changePinDialog.m_currPinCode, changePinDialog.m_newPinCode);
            }

            if (!isSuccess)
            {
                MessageBox.Show("Fail to update PIN Code");
            }
        }

        #endregion
        /// <summary>
        /// Sets the SIM label text and color from m_currentSimStatus. The SIM-simulator menu item
        /// follows developer mode only for NO_SIM, SIM_SIMULATOR and UNKNOWN. A real or remote SIM
        /// turns off the extended form's script radio buttons. UNKNOWN leaves the label color as it
        /// was.
        /// </summary>
        private void updateSimStatus()
        {
            switch (m_currentSimStatus)
            {
                case CommonUtilities.SimStatus.NO_SIM:
                    lUsimStatus.Text = "SIM not inserted!";
                    lUsimStatus.ForeColor = Color.Red;
                    enableSimSimulatorToolStripMenuItem.Visible = m_developerMode;
                    break;
                case CommonUtilities.SimStatus.REAL_SIM_ACTIVE:
                    lUsimStatus.Text = "SIM inserted";
                    lUsimStatus.ForeColor = Color.Green;
                    if (m_extendedForm != null)
                    {
                        m_extendedForm.setScriptRadioBattonsAvailbility(false);
                    }
                    break;
                case CommonUtilities.SimStatus.REAL_SIM_DEACTIVATED:
                    lUsimStatus.Text = "SIM inserted (Deactivated)";
                    lUsimStatus.ForeColor = Color.Green;
                    if (m_extendedForm != null)
                    {
                        m_extendedForm.setScriptRadioBattonsAvailbility(false);
                    }
                    break;
                case CommonUtilities.SimStatus.SIM_SIMULATOR:
                    lUsimStatus.Text = "* SIM Simulator *";
                    lUsimStatus.ForeColor = Color.Peru;
                    enableSimSimulatorToolStripMenuItem.Visible = m_developerMode;
                    break;
                case CommonUtilities.SimStatus.REMOTE_USIM:
                    lUsimStatus.Text = "Remote SIM";
                    lUsimStatus.ForeColor = Color.Green;
                    if (m_extendedForm != null)
                    {
                        m_extendedForm.setScriptRadioBattonsAvailbility(false);
                    }
                    break;
                case CommonUtilities.SimStatus.UNKNOWN:
                    lUsimStatus.Text = "Unknown SIM status";
                    enableSimSimulatorToolStripMenuItem.Visible = m_developerMode;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Acts on m_devicePinStatus and clears m_limitedService only when the SIM has been
        /// unlocked or needs no unlock. A failed PIN flow moves on to PUK entry only when the PIN
        /// counter has reached "0". Statuses other than the four listed leave m_limitedService
        /// unchanged. The caller must load m_devicePinStatus and the counter fields before calling.
        /// </summary>
        private void checkPinStatus()
        {

                    cmsPinManagment.Enabled = true;
                    switch (m_devicePinStatus)
                    {
                        case Device.PinStatus.REQ_PIN:
                            if (!inquirePinCodeFromUser(ref m_deviceinUse, ref m_devicePinCounter))
                            {
                                if (m_devicePinCounter == "0") //Limited service
                                {

                                    if (inquirePukCodeFromUser(true, m_devicePukCounter))
                                    {
                                        m_limitedService = false;
                                    }
                                }
                            }
                            else
                            {
                                m_limitedService = false;
                            }
                            break;
                        case Device.PinStatus.REQ_PUK:
                            if (inquirePukCodeFromUser(false, m_devicePukCounter))
                            {
                                m_limitedService = false;
                            }
                            break;
                        case Device.PinStatus.READY:
                        // INVALID is treated like READY, so the device can still connect.
                        case Device.PinStatus.INVALID: //operate anyway
                            m_limitedService = false;
                            break;
                    }
                    // Connect is enabled only once limited service has been cleared.
                    if (!m_limitedService)
                    {
                        invoke_enableConnect(true, CONECT_TEXT);
                    }
        }
        /// <summary>
        /// Queues checkUsimStatus onto the UI thread, because it updates controls and shows modal
        /// dialogs.
        /// </summary>
        private void invoke_checkUsimStatus()
        {
            BeginInvoke(new checkUsimStatusDelegate(checkUsimStatus));
        }
        /// <summary>
        /// If the SIM status has not changed, only the label is refreshed. On a change, the new
        /// status is stored and the simulator menu is refreshed. m_limitedService is then set to
        /// true before the PIN check, so it is cleared only when the PIN or PUK flow succeeds or no
        /// PIN is needed.
        /// </summary>
        private void checkUsimStatus()
        {
            if (m_currentSimStatus == m_deviceNewSimStatus)
            {
                updateSimStatus();
                return;
            }
            m_currentSimStatus = m_deviceNewSimStatus;
            updateSimStatus();
            m_device.isSimSimSimulatorEnabled(out m_deviceSimEnabled);
            updateSimSimulatorMenu();
            m_limitedService = true;
            m_devicePinStatus = m_device.checkPinStatus();
            checkPinStatus();
            showConnectedOrDisconnected();
        }

        /// <summary>
        /// Reads fresh counters into the fields that checkPinStatus uses, then runs the PIN/PUK
        /// flow again and refreshes the PIN menu.
        /// </summary>
        private void enterPINCodeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string usingPin;
            m_device.getPinInfo(out usingPin, out m_devicePinCounter, out m_devicePukCounter);
            m_devicePinStatus = m_device.checkPinStatus();
            checkPinStatus();
            updatePinManagmentMenuText();
        }

        #region Developer/Commercial mode

        /// <summary>
        /// Queues updateViewAcordingToDeveloperMode onto the UI thread; the USB-attach worker calls
        /// it for this reason.
        /// </summary>
        public void invoke_updateViewAcordingToDeveloperMode()
        {
            BeginInvoke(new updateViewAcordingToDeveloperModeDelegate(updateViewAcordingToDeveloperMode), null);
        }

        /// <summary>
        /// Applies m_developerMode to the form: menu captions, the "Device user mode" registry
        /// value, form width, and the Menu/AT Commands buttons. The width is measured from marker
        /// controls, either 50 px past bDeveloperWidthMarker or 80 px past bAtCommands.
        /// </summary>
        private void updateViewAcordingToDeveloperMode()
        {
            if (m_developerMode)
            {
                developerModeToolStripMenuItem.Text = CHANGE_TO_COMMERCIAL;
                menuBarDeveloperModeMenuItem.Text = CHANGE_TO_COMMERCIAL;
                CommonUtilities.WriteConnectionManagerKeyToRegistry("Device user mode", DEVELOPER_TEXT);
                this.Width = bDeveloperWidthMarker.Location.X + 50;
                bMenu.Visible = true;
                bAtCommands.Visible = true;
            }
            else
            {
                developerModeToolStripMenuItem.Text = CHANGE_TO_DEVELOPER;
                menuBarDeveloperModeMenuItem.Text = CHANGE_TO_DEVELOPER;
                CommonUtilities.WriteConnectionManagerKeyToRegistry("Device user mode", COMMERCIAL_TEXT);
                this.Width = bAtCommands.Location.X + 80;
                bMenu.Visible = false;
                bAtCommands.Visible = false;
            }
            if (m_extendedForm != null)
            {
                m_extendedForm.updateViewAcordingToDeveloperMode(m_developerMode);
            }
            disablePollingToolStripMenuItem.Visible = m_developerMode;
            if (m_extendedForm != null)
            {
                // In developer mode, settings saved in the registry are restored to the extended
                // form: EARFCN, pre-connect actions (on only when the value is exactly "True";
                // missing means off), and the selected pre-connect option.
                if (m_developerMode)
                {
                    string str = CommonUtilities.ReadConnectionManagerKeyFromRegistry("DL EARFCN Value");
                    if (str != null)
                    {
                        m_extendedForm.setEarFcnValue(str);
                    }
                    str = CommonUtilities.ReadConnectionManagerKeyFromRegistry("Perform Pre Connect Actions");
                    if (str != null)
                    {
                        m_extendedForm.invoke_setPreConnectActions(true, str == "True");
                    }
                    else
                    {
                        m_extendedForm.invoke_setPreConnectActions(true, false);
                    }
                    m_extendedForm.checkCheckedRadioButton(CommonUtilities.ReadConnectionManagerKeyFromRegistry("Pre Connect Options"));
                }
            }
        }
        #endregion
        #endregion
    }
}
