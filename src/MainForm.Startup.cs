// MainForm.Startup.cs
// Connection Mgr - main form
//
// This controls the operation of the spinning wheel, button, and basic USB
// detection logic.  This also launches the trayicon stuff, and sets up all
// the events.
//
// Update 03/31/2009
//   - registered to get notified of physical devices being inserted and
//		removed.

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZedGraph;
using System.Threading;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Net.Sockets;
using Microsoft.Win32;

namespace ConnectionMgr
{
    public partial class MainForm : Form
    {
        public event ExtInfoUpdateHandler ExtInfoUpdated;
        public event AtCommButtUpdateHandler AtCommButtUpdated;
        public event SmsMessageReceivedHandler SmsMessageReceived;

        private System.ComponentModel.IContainer components = null;
        public uint AutoOnce = 3;
        private SignalLevel currentSigLevel = SignalLevel.Level0;
        private bool m_notifiedUserPortTaken = false;

        /// <summary>
        /// Builds the tray application's whole startup state in a fixed order. It creates the local
        /// registry, loads the regular PID/VID list, and then parses the relay port. Only after
        /// those succeed does it create the device, the locks, the dialogs and the mode-specific
        /// interface, and finally start the USB workers and the watchdog thread. A bad relay port
        /// shows a warning and closes the form, and everything in the else branch is skipped.
        /// </summary>
        public MainForm()
        {
            // Runs first because every registry read below, including the one inside SetPidVid,
            // expects the local registry area to exist.
            CommonUtilities.CreateLocalRegistry();
            InitializeComponent();
             Win32Api.WindowsVersions detectedOSVersion = Win32Api.GetCurrentWindowsVersion();
            // The form stays hidden from the start; it only becomes visible through the tray icon
            // handlers, which call restoreFromTray.
            Hide();
          m_serverSocketToVCom = null;
          m_usbVComDeviceInterface = null;
          m_OPVComDeviceInterface = null;
          m_firstTimeShown = true;
          m_isDeviceConnected = false;
          m_pollingTimerTicks = 0;
          m_connectedToPlmn = false;
          m_lastConnectionAttemptFailed = false;
          m_lastConnectionCanceled = false;
          m_resetCardInProccess = false;

          // Set this false to keep the application ALIVE when closing!
          // This *is* a valid application, it just doesn't have a UI
          m_quitApplication = false;
          
          m_timerIsBusy = false;
          m_updateCardBusy = false;
          m_plmnName = "";
          m_limitedService = false;
          m_manualConnectFromSocket = false;
          m_developerMode = false;
          m_firstSearch = true;
          m_systemInitChipComplete = false;
          m_systemAutoConnect = false;
          m_pollingEnabled = true;
          m_scrollPlmn = null;
          m_currentSimStatus = CommonUtilities.SimStatus.UNKNOWN;
          // These are manual-reset handles, so a Set from the USB attach or remove callback stays
          // signaled until something explicitly resets it, instead of releasing a single waiter.
          m_waitUsbUpEvent = new EventWaitHandle(false, EventResetMode.ManualReset);
          m_waitUsbDownEvent = new EventWaitHandle(false, EventResetMode.ManualReset);
          m_waitSendCommandEvent = new EventWaitHandle(false, EventResetMode.ManualReset);
          // Loads the regular (non-OP) PID list and VID. If parsing fails, SetPidVid sets
          // m_quitApplication and calls Close, and construction still continues to the relay port
          // check below.
          SetPidVid(true);

          // The value is parsed straight into the static
          // DeviceInterface.remote_control_port_number. A missing or non-numeric value makes
          // TryParse return false and takes the shutdown branch.
          String portStr = CommonUtilities.ReadConnectionManagerKeyFromRegistry(
            "Sockets\\Ports", "ConnectionManager_To_Relay");
          if (!Int32.TryParse(portStr, out DeviceInterface.remote_control_port_number))
          {
              // m_quitApplication is set before Close so that MainForm_FormClosing takes its real
              // shutdown path instead of hiding the form and cancelling the close.
              MessageBox.Show("CM: Illegal ConnectionManager_To_Relay in registry ( " + portStr + " )" +
                      "\nConnection Manager Existing", "Critical Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);

              // Kill the app
              m_quitApplication = true;
              Close();
          }
          else
          {
              // Create the HDK device instance
              m_device = new HdkDevice(this);

              //create mutexes/ semaphores
              m_timerIsActiveSemaphore = new Semaphore(1, 1);
              // Each semaphore has an initial and maximum count of 1, so it works as a binary
              // lock; m_usbStatusSemaphore serializes the reset and worker-start section of
              // checkAndUpdateCardStatus.
              m_sendThreadSemaphore = new Semaphore(1, 1);
              m_guiConnectionStatusMutex = new Mutex();
              m_usbStatusSemaphore = new Semaphore(1, 1);
              m_elapsedConnectionTime = new System.Diagnostics.Stopwatch();
              m_progressBarDialogBox = new ProgressBarDialogBox();
              // Auto-reset, unlike the USB events above: each Set releases one waiter and then the
              // handle returns to unsignaled by itself.
              m_waitResponseFromChip = new EventWaitHandle(false, EventResetMode.AutoReset);
              m_usbConnectStatusLock = new object();
              m_timerIsBusyLock = new object();
              m_updateCardBusyLock = new object();

              // lcregStatus initial display
              if (lcregStatus.ForeColor == Color.Blue)
              {
              }
              else
              {
                // Until a device is detected, the status label shows the not-found text in red.
                lcregStatus.Text = DEVICE_NOT_FOUND_TEXT;
                lcregStatus.ForeColor = Color.Red;
              }

              menuBarOptionsMenuItem.Enabled = false;

              m_extData = new ExtendedInformationData();
              m_atCommandsDisplay = new AtCommandsButtonsStatus();

              // These dialogs must exist before initializeDeviceAccordingToMode runs, because
              // every mode initializer calls m_extendedForm.setScriptRadioBattonsAvailbility.
              m_searchDialog = new PlmnSearchDialog();
              m_extendedForm = new ExtendedInfoForm(this);
              enterOpModeDialog = new EnterOpenPlatformMode();
              m_ucSmsWindow = new ucSmsWindow();

              Graphics g = this.CreateGraphics();

              // Needs m_device, created above, because it starts by calling
              // m_device.disconnectIntefrace before replacing the device.
              initializeDeviceAccordingToMode();

              Hide();

              // Both USB workers are started only after the device interface has been set up for
              // the current mode.
              bwgUsbUp.RunWorkerAsync();
              bwgUsbDown.RunWorkerAsync();

              // The watchdog is a plain Thread, which is a foreground thread by default, and it
              // loops until m_quitApplication becomes true.
              Thread cardWatchDogThr = new Thread(cardWatchDogThread);
              cardWatchDogThr.Start();

              updatePinManagmentMenuText();
          }
        }


        /// <summary>
        /// Fills m_myDevicePIDList and m_myDeviceVID from the "Device Information" registry values;
        /// true selects the regular keys and false the OP keys. The PID value is a
        /// semicolon-separated list, and each entry is trimmed, has its first two characters
        /// dropped, and is parsed as hex. For example "0x1234; 0x5678" gives [0x1234, 0x5678]. A
        /// null value, an entry shorter than two characters, or non-hex text ends in the catch,
        /// which warns and closes the form.
        /// </summary>
        private void SetPidVid(bool regularOrOp)
        {
            String pid = regularOrOp ? "Device PID" : "Device PID OP";
            String vid = regularOrOp ? "Device VID" : "Device VID OP";
            String pidStr = CommonUtilities.ReadFromLocalRegistry("Device Information", pid);
            try {
                // A fresh list on every call means switching modes replaces the previous PIDs
                // instead of adding to them; a parse failure leaves whatever entries were added
                // before it.
                m_myDevicePIDList = new List<uint>();
                String[] pidStrArr = pidStr.Split(';');
                for (int i = 0; i < pidStrArr.Length; i++) {
                    String pidStrArrElement = pidStrArr[i];
                    pidStrArrElement = pidStrArrElement.Trim();
                    // Exactly two characters are removed whatever they are, so "1234" without a
                    // prefix would be parsed as 0x34.
                    String pidVal = pidStrArrElement.Substring(2);
                    m_myDevicePIDList.Add(UInt32.Parse(pidVal, NumberStyles.HexNumber));
                }              
            } catch (Exception) {
                MessageBox.Show("CM: Illegal PID in registry ( " + pidStr + " )" +
                        "\nConnection Manager Existing", "Critical Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                // Kill the app
                m_quitApplication = true;
                Close();
                return;
            }

            String vidStr = CommonUtilities.ReadFromLocalRegistry("Device Information", vid);
            try
            {
                // Like the PIDs, the VID's first two characters are dropped before the rest is
                // parsed as hex, so "0x1A2B" becomes 0x1A2B.
                vidStr = vidStr.Substring(2);
                m_myDeviceVID = UInt32.Parse(vidStr, NumberStyles.HexNumber);
            }
            catch (Exception)
            {
                MessageBox.Show("CM: Illegal VID in registry ( " + vidStr + " )" +
                        "\nConnection Manager Existing", "Critical Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                // Kill the app
                m_quitApplication = true;
                Close();
                return;
            }
        }

        /// <summary>
        /// This function mark a checkmark by the given text, used for
        /// the context menu options.
        /// </summary>
        /// <param name="toCheck">the menu item that we wish to check</param>
        private void MarkModeMenuItemChecked(ToolStripMenuItem toCheck)
        {
            // Iterate over all the different options, and set the checkmark
            foreach (ToolStripMenuItem menu in deviceLocationToolStripMenuItem.DropDownItems)
                menu.Checked = false;

            // Check the given value.
            toCheck.Checked = true;
        }

        /// <summary>
        /// Rebuilds the device for the mode stored in the registry. It drops the current interface
        /// and USB registration, creates a fresh HdkDevice, and reads the auto-connect, user-mode
        /// and location keys. It then dispatches to one mode initializer, starts the socket worker
        /// if it is idle, and finally runs an immediate card check.
        /// </summary>
        private void initializeDeviceAccordingToMode()
        {
            // The old device's interface is disconnected before m_device is replaced, so the
            // replaced instance does not keep it open.
            m_device.disconnectIntefrace();
            setUsbConnectedStatus(false);
            // Cleared so registerToUsbEvent starts from a new USBClass, and so
            // deregisterFromUsbEvent is a no-op for modes that never register.
            m_USBPort = null;
            m_connectedToPlmn = false;
            m_device = new HdkDevice(this);
            string autoConnect = CommonUtilities.ReadConnectionManagerKeyFromRegistry("Auto Connect Mode");
            // Only the exact string "True" turns auto-connect on; any other value leaves
            // m_systemAutoConnect as it was, which is false after the constructor.
            if ((autoConnect != null) && (autoConnect == "True"))
            {
                m_systemAutoConnect = true;
                automaticConnectModeToolStripMenuItem.Checked = true;
                bAutoConnect.Image = ConnectionMgr.Properties.Resources.search;
            }
            string mode = CommonUtilities.ReadConnectionManagerKeyFromRegistry("Device user mode");
            // Any value other than DEVELOPER_TEXT, including a missing key, means non-developer
            // mode.
            if ((mode != null) && (mode == DEVELOPER_TEXT))
            {
                m_developerMode = true;
            }
            else
            {
                m_developerMode = false;
            }
            updateViewAcordingToDeveloperMode();
            technicianPCToolStripMenuItem.Text = TECHNICIAN_PC_TEXT;
            openPlatformToolStripMenuItem.Text = OPEN_PLATFORM_TEXT;

            // Stored in the static CommonUtilities field because checkAndUpdateCardStatus later
            // compares it against "OpenPlatform" to decide whether to scan the USB bus.
            CommonUtilities.m_deviceLocationMode = CommonUtilities.ReadConnectionManagerKeyFromRegistry("Device Location"); 

            // Restores the regular PID/VID on every call; the MultiUE and OpenPlatform
            // initializers then overwrite them with the OP values through SetPidVid(false).
            SetPidVid(true); //device at beginning of execution always regular

            // Initialize the object, pass on the EventHandle objects
            switch (CommonUtilities.m_deviceLocationMode)
            {
                // Hosted Device is the local USB virtual COM setup, with USB event registration.
                case "Hosted Device": // Hosted Device
                    initializeLocalMode();
                    break;
                case "TechnitionPC": // Tecnician PC
                    initializeTecPcMode();
                    break;
                case "RemoteDiagnostics": // Remote support
                    initializeRemoteSupportMode();
                    break;
                case "MultiUE":
                    initializeMultiUEMode();
                    break;
                case "OpenPlatform":
                    initializeOpenPlatformMode();
                    break;
                case "AndroidTablet":
                    initializeAndroidTabletMode();
                    break;
                // For a missing or unknown value, the registry is rewritten to "TechnitionPC", but
                // this run initializes OpenPlatform mode; only the next run reads the new value.
                default:
                    CommonUtilities.WriteConnectionManagerKeyToRegistry("Device Location", "TechnitionPC");
                    initializeOpenPlatformMode();
                    break;
            }

            setFormDisplayAccordingToDeviceLocation();
            // RunWorkerAsync throws InvalidOperationException on a BackgroundWorker that is
            // already running, so the worker is only started when idle.
            if (!bgwSocketToVCOM.IsBusy)
            {
                bgwSocketToVCOM.RunWorkerAsync();
            }
            // Runs a card check right away instead of waiting up to five seconds for the watchdog.
            checkAndUpdateCardStatus();

        }

        /// <summary>
        /// Creates a new USBClass on each call, subscribes both callbacks, and then registers this
        /// form for device-change notifications.
        /// </summary>
        private void registerToUsbEvent()
        {
            m_USBPort = new USBClass();
            m_USBDeviceProperties = new USBClass.DeviceProperties();
            // Register for the USB device events
            m_USBPort.USBDeviceAttached += new USBClass.USBDeviceEventHandler(USBPort_USBDeviceAttachedCallBack);
            m_USBPort.USBDeviceRemoved += new USBClass.USBDeviceEventHandler(USBPort_USBDeviceRemovedCallBack);
            m_USBPort.RegisterForDeviceChange(true, this);
        }

        /// <summary>
        /// Removing a handler with a new delegate instance still works, because C# delegate removal
        /// matches by target and method.
        /// </summary>
        private void deregisterFromUsbEvent()
        {
            if (m_USBPort != null)
            {
                // UnRegister from the USB device events
                m_USBPort.USBDeviceAttached -= new USBClass.USBDeviceEventHandler(USBPort_USBDeviceAttachedCallBack);
                m_USBPort.USBDeviceRemoved -= new USBClass.USBDeviceEventHandler(USBPort_USBDeviceRemovedCallBack);
                m_USBPort.RegisterForDeviceChange(false, this);
            }
        }

        /// <summary>
        /// Local mode registers for USB events before creating the virtual COM interface, and it
        /// allows script actions in the extended form.
        /// </summary>
        private void initializeLocalMode()
        {
            MarkModeMenuItemChecked(localToolStripMenuItem);
            m_extendedForm.setScriptRadioBattonsAvailbility(true);
            registerToUsbEvent();
            // Create the USB virtual COM device interface
            m_usbVComDeviceInterface = new UsbVComDeviceInterface(m_device.getDefaultSendTimeout(), m_device.getDefaultRecvTimeout());

            m_device.setInterface(m_usbVComDeviceInterface);

        }

        /// <summary>
        /// Runs on its own thread, and every five seconds, while no device is connected and polling
        /// is enabled, it queues a card status check on the UI thread. The loop only notices
        /// m_quitApplication at the start of each pass, so it can take up to five seconds to exit.
        /// </summary>
        private void cardWatchDogThread()
        {
            while (!m_quitApplication)
            {
                if (!isDeviceConnected())
                {
                    if (m_pollingEnabled)
                    {
                        // Marshalled through BeginInvoke, because checkAndUpdateCardStatus touches
                        // form controls and cannot run on this thread.
                        invoke_checkAndUpdateCardStatus();
                    }
                }
                Thread.Sleep(5000);
            }
        }

        /// <summary>
        /// This app will check the RSRP connection
        /// strength, and determine when to generate
        /// connection strength sounds.  The thread
        /// is configured to process single band bars.
        /// It will check the RSRP strength 1/sec, and
        /// will sound the appropriate beep.  Also, it
        /// plays the 'No Service' RSRP level at a min
        /// of 1/min, so this ends up being a 'heartbeat'
        /// until the signal strengthens.
        /// </summary>
        /// <param name="playSignalSoundsOn">true to start the sounds, false to stop them</param>
        public void playSignalLevelSounds(bool playSignalSoundsOn)
        {
            // The IsBusy checks make repeated on or off calls harmless: starting a running worker
            // would throw, and cancelling an idle one is skipped.
            if (playSignalSoundsOn)
            {
                if (!bgwSignalSounds.IsBusy)
                {
                    bgwSignalSounds.RunWorkerAsync();
                }
            }
            else
            {
                if (bgwSignalSounds.IsBusy)
                {
                    // CancelAsync only sets CancellationPending; the loop in
                    // bgwSignalSounds_DoWork sees it at its next check, up to REGULAR_POLLING_TIME
                    // later.
                    bgwSignalSounds.CancelAsync();
                }
            }
        }

        /// <summary>
        /// This is the worker thread for the signal strength
        /// sounds.
        /// It will check the RSRP strength 1/sec, and
        /// will sound the appropriate beep.  Also, it
        /// plays the 'No Service' RSRP level at a min
        /// of 1/min, so this ends up being a 'heartbeat'
        /// until the signal strengthens.
        /// </summary>
        /// <param name="sender">standard c# sender</param>
        /// <param name="e">standard c# event information</param>
        private void bgwSignalSounds_DoWork(object sender, DoWorkEventArgs e)
        {
            // Seconds since gLastSoundTime after which the current level's sound is replayed,
            // which gives a heartbeat at least once a minute.
            int noSignalTimeThreshold = 60;

            // start by checking the signal strength, and play the appropriate sound.
            soundOnSignal(-1);

            while (!bgwSignalSounds.CancellationPending)
            {
                // check to see if it's been a minute since we played the zero RSRP level.. if so, play it again.
                DateTime localTime = DateTime.Now;
                // gLastSoundTime only changes when a sound file is actually played, so if the file
                // is missing this condition stays true and the replay is attempted on every poll.
                if ((localTime - gLastSoundTime).TotalSeconds >= noSignalTimeThreshold)
                {
                    soundOnSignal(-1);
                }

                // sleep for the regular polling time, so the above logic runs periodically
                Thread.Sleep(REGULAR_POLLING_TIME);
            }

        }

        /// <summary>
        /// Plays the sound matching the signal level.  A positive RSRP index
        /// is used as given, otherwise the signal strength is read from the device.
        /// </summary>
        /// <param name="curRsrpIndex">the RSRP index, or a non positive value to query the device</param>
        /// <returns>true if the sound file was found and played</returns>
        private bool soundOnSignal(int curRsrpIndex)
        {
            int rsrpIndex, rsrqIndex, sinrIndex;
            string soundName;
            string soundsFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + SOUNDS_FOLDER;

            // A positive index is used as given; zero or a negative value, such as the -1 the
            // worker passes, queries the device instead.
            if (curRsrpIndex > 0)
            {
                rsrpIndex = curRsrpIndex;
            }
            else
            {
                if (!m_device.getSignalStrength(out rsrpIndex, out rsrqIndex, out sinrIndex))
                {
                    soundName = SIGNAL_NO;
                }
            }

            // The level from getSignalLevel selects one of six sound names; any level outside
            // Level0 to Level5 falls back to SIGNAL_NO.
            SignalLevel level = getSignalLevel(rsrpIndex);
            if (level == SignalLevel.Level0)
            {
                soundName = SIGNAL_NO;
            }
            else if (level == SignalLevel.Level1)
            {
                soundName = SIGNAL_BAD;
            }
            else if (level == SignalLevel.Level2)
            {
                soundName = SIGNAL_LOW;
            }
            else if (level == SignalLevel.Level3)
            {
                soundName = SIGNAL_FAR;
            }
            else if (level == SignalLevel.Level4)
            {
                soundName = SIGNAL_GOOD;
            }
            else if (level == SignalLevel.Level5)
            {
                soundName = SIGNAL_EXCELLENT;
            }
            else
            {
                soundName = SIGNAL_NO;
            }

            // The sound is looked up under the program files installation folder; when the (x86)
            // installation folder exists, that path is used instead.
            string soundFile = "C:\\Program Files\\Zalvevia\\ZalveviaLCM\\Tools\\ConnectionMgr\\Sounds\\" + soundName + ".wav";
            if (Directory.Exists("C:\\Program Files (x86)\\Zalvevia\\ZalveviaLCM"))
            {
                soundFile = "C:\\Program Files (x86)\\Zalvevia\\ZalveviaLCM\\Tools\\ConnectionMgr\\Sounds\\" + soundName + ".wav";
            }

            // When the file is missing, the method returns false without playing anything or
            // updating gLastSoundTime.
            if (!File.Exists(soundFile))
            {
                return false;
            }

            CommonUtilities.playMediaFile(soundFile);
            gLastSoundTime = DateTime.Now;
            return true;
        }

        /// <summary>
        /// This is a helper function, it returns the signal level
        /// from the RSRP value.  This helps to isolate modified values
        /// for different modems
        /// </summary>
        /// <param name="rsrpIndex">the input from the modem in RSRP</param>
        /// <returns>the signal level, from 0 to 5</returns>
        private SignalLevel getSignalLevel(int rsrpIndex)
        {
            // The module uses 0, 1 and 99 for no service
            if ((rsrpIndex == 0) || (rsrpIndex == 1) || (rsrpIndex == 99))
            {
                // This is emergancy calling only, which isn't really connected to service.
                return SignalLevel.Level0;
            }
            else
            {
                // Worked mapping: 0, 1 and 99 give Level0; 2 to 6 give Level1; 7 to 11 give
                // Level2; 12 to 16 give Level3; and 17 to 21 give Level4. Everything from 22
                // upward, including 98 and 100, gives Level5, and negative values reach the final
                // else and give Level0.
                if ((rsrpIndex >= 2) && (rsrpIndex < 7))
                {
                    return SignalLevel.Level1;
                }
                else if ((rsrpIndex >= 7) && (rsrpIndex < 12))
                {
                    return SignalLevel.Level2;
                }
                else if ((rsrpIndex >= 12) && (rsrpIndex < 17))
                {
                    return SignalLevel.Level3;
                }
                else if ((rsrpIndex >= 17) && (rsrpIndex < 22))
                {
                    return SignalLevel.Level4;
                }
                else if (rsrpIndex >= 22)
                {
                    return SignalLevel.Level5;
                }
                else
                {
                    return SignalLevel.Level0;
                }
            }
        }

        /// <summary>
        /// Technician PC mode reads the remote IP and port from the registry, falling back to fixed
        /// defaults when either is missing or empty. It then shows the IP in the menu and gives the
        /// device a RemoteDeviceInterface; no USB events are registered in this mode.
        /// </summary>
        private void initializeTecPcMode()
        {             
           
            string remoteIP = CommonUtilities.ReadConnectionManagerKeyFromRegistry(
                "Sockets\\IPAddresses", "ConnectionManager_To_Remote");
            string remotePortStr = CommonUtilities.ReadConnectionManagerKeyFromRegistry(
            "Sockets\\Ports", "ConnectionManager_To_Remote");

            // A missing key and an empty string are handled the same way: both values are replaced
            // together.
            if (remoteIP == null || remotePortStr == null || remoteIP == "" || remotePortStr == "")
            {
                remoteIP = "10.0.0.1";
                remotePortStr = "5555";
            }

            if ((remoteIP == null) || (remotePortStr == null) || (remoteIP == "") || (remotePortStr == ""))
            {
                MessageBox.Show("CM: Remote IP or Port not found in registry" +
                    "\nNo connection to Remote device" +
                    "\nInitializing in Local mode", "Critical Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                //initialize as a regular local PC connection.
                CommonUtilities.WriteConnectionManagerKeyToRegistry("Device Location", "TechnitionPC");
                initializeLocalMode();
            }
            else
            {
                //update GUI
                MarkModeMenuItemChecked(technicianPCToolStripMenuItem);
                // Only the IP appears in the menu text; the port is read here but not passed on by
                // this method.
                technicianPCToolStripMenuItem.Text = "TechPC(" + remoteIP.ToString() + ")";
                m_extendedForm.setScriptRadioBattonsAvailbility(false);
                // The remote interface is built from the default timeouts alone, and m_USBPort
                // stays null from initializeDeviceAccordingToMode.
                m_device.setInterface(new RemoteDeviceInterface(m_device.getDefaultSendTimeout(), m_device.getDefaultRecvTimeout()));
            }
        }

        /// <summary>
        /// Remote support sets up the same USB virtual COM interface as local mode, but it checks
        /// the remote support menu item instead.
        /// </summary>
        private void initializeRemoteSupportMode()
        {
            MarkModeMenuItemChecked(enableRemoteSupportToolStripMenuItem);
            m_extendedForm.setScriptRadioBattonsAvailbility(true);            
            registerToUsbEvent();
            m_usbVComDeviceInterface = new UsbVComDeviceInterface(m_device.getDefaultSendTimeout(), m_device.getDefaultRecvTimeout());
            m_device.setInterface(m_usbVComDeviceInterface);
        }

        /// <summary>
        /// MultiUE mode sets no device interface. It closes any connected VCom client socket,
        /// removes USB registration, reports the device as disconnected, and loads the OP PID/VID.
        /// </summary>
        private void initializeMultiUEMode()
        {
            MarkModeMenuItemChecked(multiUeToolStripMenuItem);
            m_extendedForm.setScriptRadioBattonsAvailbility(false);

            // Close the client socket
            if (m_clientSocketToVCom != null && m_clientSocketToVCom.Connected)
            {
                m_clientSocketToVCom.Shutdown(SocketShutdown.Both);
                m_clientSocketToVCom.Close();
            }
            // When called from initializeDeviceAccordingToMode, m_USBPort has just been set to
            // null, so this does nothing there.
            deregisterFromUsbEvent();
            // Reports the device as not connected, which also stops the timers and background
            // workers and drops the device interface.
            reportDeviceNotConnected();
            SetPidVid(false);
        }

        /// <summary>
        /// Open platform mode disables the connect button and looks for a serial port that is both
        /// present and listed as a device port. When "OP AT Interface" is not "Socket", it stores
        /// that port in the registry. It then loads the OP PID/VID, registers for USB events, and
        /// builds either a remote socket interface or a serial VCom interface from the stored
        /// value.
        /// </summary>
        private void initializeOpenPlatformMode()
        {
          invoke_enableConnect(false, CONECT_TEXT);
          // Look for a serial port that belongs to the device
          string foundPortName = "";
          // Every port is checked; when several match, the last one in GetPortNames order is used.
          string[] portNames = SerialPort.GetPortNames();
          List<string> devicePortNames = CommonUtilities.GetPelroliaPortNames(true);
          foreach (string portName in portNames)
          {
              if (devicePortNames.Contains(portName))
              {
                  foundPortName = portName;
              }
          }
          // A socket AT interface is kept; only a serial one follows the port found.
          if (foundPortName != "" && CommonUtilities.ReadConnectionManagerKeyFromRegistry("OP AT Interface") != "Socket")
          {
              // The stored interface is only overwritten when a port was found and the setting is
              // not "Socket", so a socket configuration always survives.
              CommonUtilities.WriteConnectionManagerKeyToRegistry("OP AT Interface", foundPortName);
          }
          // Re-read so the value covers both the port just written and one stored earlier when no
          // port was found.
          string opAtInterface = CommonUtilities.ReadConnectionManagerKeyFromRegistry("OP AT Interface");
          // The OP PID/VID must be loaded before USB registration and before the next card check
          // scans for these IDs.
          SetPidVid(false);
          registerToUsbEvent();
          if (opAtInterface == "Socket")
          {
              string remoteIP = CommonUtilities.ReadConnectionManagerKeyFromRegistry(
                    "Sockets\\IPAddresses", "AT_Interface");
              string remotePortStr = CommonUtilities.ReadConnectionManagerKeyFromRegistry(
                    "Sockets\\Ports", "AT_Interface");

              if ((remoteIP == null) || (remotePortStr == null) || (remoteIP == "") || (remotePortStr == ""))
              {
                  MessageBox.Show("CM: Remote IP or Port not found in registry" +
                       "\nNo connection to Remote device" +
                       "\nInitializing in Local mode", "Critical Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                  // On missing socket settings, the location is rewritten to Hosted Device and
                  // local mode is initialized. The early return skips checking the OpenPlatform
                  // menu item.
                  CommonUtilities.WriteConnectionManagerKeyToRegistry("Device Location", "Hosted Device");
                  initializeLocalMode();
                  return;
              }
              else
              {
                  openPlatformToolStripMenuItem.Text = "VcomPort (" + remoteIP.ToString() + ")";
                  m_device.setInterface(new RemoteDeviceInterface(m_device.getDefaultSendTimeout(), m_device.getDefaultRecvTimeout()));
              }
          }
          else 
          {
              // Any value other than "Socket" is used as the serial port name for the VCom
              // interface.
              openPlatformToolStripMenuItem.Text = "VcomPort (" + opAtInterface + ")";
              m_OPVComDeviceInterface = new OpenPlatformVComDeviceInterface(m_device.getDefaultSendTimeout(), m_device.getDefaultRecvTimeout(), opAtInterface);
              m_device.setInterface(m_OPVComDeviceInterface);
          }

          MarkModeMenuItemChecked(openPlatformToolStripMenuItem);
          m_extendedForm.setScriptRadioBattonsAvailbility(false);
        }

        /// <summary>
        /// Uses the same remote registry keys as Technician PC mode but has no default fallback, so
        /// missing values switch the stored location to Hosted Device and run local mode.
        /// </summary>
        private void initializeAndroidTabletMode()
        {
            string remoteIP = CommonUtilities.ReadConnectionManagerKeyFromRegistry("Sockets\\IPAddresses", "ConnectionManager_To_Remote");
            string remotePortStr = CommonUtilities.ReadConnectionManagerKeyFromRegistry("Sockets\\Ports", "ConnectionManager_To_Remote");


            if ((remoteIP == null) || (remotePortStr == null) || (remoteIP == "") || (remotePortStr == ""))
            {
                MessageBox.Show("CM: Remote IP or Port not found in registry" +
                        "\nNo connection to Android device" +
                        "\nInitializing in Local mode", "Critical Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                CommonUtilities.WriteConnectionManagerKeyToRegistry("Device Location", "Hosted Device");
                initializeLocalMode();
            }
            else
            {
                MarkModeMenuItemChecked(androidTabletToolStripMenuItem);
                m_extendedForm.setScriptRadioBattonsAvailbility(false);
                m_device.setInterface(new RemoteDeviceInterface(m_device.getDefaultSendTimeout(), m_device.getDefaultRecvTimeout()));
            }
        }

        /// <summary>
        /// Callback for the USB event listener
        /// </summary>
        private void USBPort_USBDeviceAttachedCallBack(object sender, USBClass.USBDeviceEventArgs e)
        {
            // The callback does nothing but signal the manual-reset event.
            m_waitUsbUpEvent.Set();
        }

      /// <summary>
      /// Clears the connection state in a fixed order: status, timers, failure and cancel flags,
      /// background workers, then the interface itself, and finally refreshes the
      /// connected/disconnected display.
      /// </summary>
      public void reportDeviceNotConnected()
      {
        setUsbConnectedStatus(false);
        invoke_disableMainFormTimers();
        m_lastConnectionAttemptFailed = false;
        m_lastConnectionCanceled = false;
        invoke_closeAllBackgroundWorkers();
        m_device.disconnectIntefrace();
        invoke_showConnectedOrDisconnected();
      }

        private void USBPort_USBDeviceRemovedCallBack(object sender, USBClass.USBDeviceEventArgs e)
        {
            // Like the attach callback, this one only signals, here the USB-down event.
            m_waitUsbDownEvent.Set();
        }

        /// <summary>
        /// BeginInvoke queues the call on the form's UI thread and returns at once, so it can be
        /// called from the watchdog thread; it needs the form's window handle to exist.
        /// </summary>
        public void invoke_checkAndUpdateCardStatus()
        {
            this.BeginInvoke(new checkAndUpdateCardStatusDelegate(checkAndUpdateCardStatus));
        }

        #region card status logic

        /// <summary>
        /// Checks for the card and starts bgwCardStatus when one is present. A busy flag drops
        /// overlapping calls, and a USB scan by VID and PIDs runs only for local and OpenPlatform
        /// modes. The method stops early when no device is found or one is already connected;
        /// otherwise, under m_usbStatusSemaphore, it completes any pending card reset and starts
        /// the worker if it is idle.
        /// </summary>
        private void checkAndUpdateCardStatus()
        {
            // If already busy, ignore this call
            if (isUpdateCardBusy())
            {
                return;
            }
            // Set busy, so a multiple call doesn't occur
            setUpdateCardBusy(true);

            // Step 1: Scan the USB bus
            bool foundDevice = false;
            // Remote modes skip the scan and go straight to the connection check. The |= queries
            // every PID even after a match, so foundDevice is true if any PID matched.
            if (isLocalDevice() || CommonUtilities.m_deviceLocationMode == "OpenPlatform")
            {
                foreach (UInt32 pid in m_myDevicePIDList)
                {
                    foundDevice |= USBClass.GetUSBDevice(m_myDeviceVID, pid, ref m_USBDeviceProperties, true);
                }
                if (!foundDevice)
                {
                    // Each early return must clear the busy flag; otherwise every later check
                    // would be ignored by the guard above.
                    setUpdateCardBusy(false);
                    return;
                }
            }

            if (isDeviceConnected())
            {
                setUpdateCardBusy(false);
                return;
            }

            m_usbStatusSemaphore.WaitOne();
            // Finding the card again completes a pending reset: the reset timeout timer stops, the
            // connect and reset menu items are restored, and the main form is restored with OK.
            if (m_resetCardInProccess)
            {
                m_resetCardInProccess = false;
                tResetTimeoutTimer.Enabled = false;
                tsmiConnect.Enabled = bConnect.Enabled;
                tsmiReset.Enabled = true;
                restoreMainForm(DialogResult.OK);
            }
            // When the worker starts, the busy flag stays set; this method does not clear it on
            // that path.
            if (!bgwCardStatus.IsBusy)
            {
                bgwCardStatus.RunWorkerAsync();
            }
            else
            {
                setUpdateCardBusy(false);
            }
            m_usbStatusSemaphore.Release();
        }

        #endregion

        /// <summary>
        /// For any close reason other than the user closing the window, m_quitApplication is forced
        /// true so the form really shuts down. On a user close it hides the form, cancels the
        /// close, and resets Form's private closeReason field to None through reflection. Signal
        /// sounds are cancelled in both cases.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason != CloseReason.UserClosing)
            {
                m_quitApplication = true;
            }
            if (bgwSignalSounds.IsBusy)
            {
                bgwSignalSounds.CancelAsync();
            }

            if (m_quitApplication == false)
            {
                // App closing, but not Windows shutting down
                Hide();
                // Cancelling the close keeps the process and the tray icon alive after the window
                // is closed.
                e.Cancel = true;
                // Needed so the spinning wheel still works
                // property_changed() is private :-(
                System.Reflection.FieldInfo idField = typeof(Form).GetField("closeReason",
                    System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                // The reflection step is skipped when the closeReason field is not found.
                if (idField != null) // Mono's Form has no closeReason field
                    idField.SetValue(this, CloseReason.None);
            }
            else
            {
                // The real shutdown disposes the extended form, stops the timers and threads, and
                // closes the VCom client socket before cancelling its worker.
                m_extendedForm.Dispose();
                disableMainFormTimers(); // shutting down timers.
                closeMainFormThreads();
                // Kill the socket, and the background worker thread
                if (bgwSocketToVCOM.IsBusy)
                {
                    //close socket to VCOM if it exist
                    if (m_clientSocketToVCom != null)
                    {
                        m_clientSocketToVCom.Close();
                    }
                    bgwSocketToVCOM.CancelAsync();
                }
            }
        }

        private void MainForm_Resize(object sender, EventArgs e)
        {
            //if the form is minimized
            //hide it from the task bar
            //and show the system tray icon (represented by the NotifyIcon control)
            if (WindowState == FormWindowState.Minimized)
            {
                // Minimizing hides the window, which also removes it from the taskbar, leaving
                // only the tray icon.
                Hide();
            }
        }

        private void restoreFromTray()
        {
            invoke_ShowTheWindow();
        }

        private void notifyIcon_DoubleClick(Object sender, EventArgs e)
        {
            restoreFromTray();
        }

        private void niTray_MouseClick(object sender, MouseEventArgs e)
        {
            // Only a left click restores the window; other buttons are ignored here.
            if (e.Button == MouseButtons.Left)
            {
                restoreFromTray();
            }
        }

        private void tsmiQuit_Click(object sender, EventArgs e)
        {
            // The complete, actual application quits here
            m_quitApplication = true;
            // Setting the flag first makes MainForm_FormClosing take the shutdown branch instead
            // of hiding the window.
            Close();
        }

        /// <summary>
        /// Shared handler for both stdout and stderr. It appends each non-empty line to the static
        /// m_phytonOutput with a leading newline, and skips the null Data that marks the end of a
        /// stream.
        /// </summary>
        private static void processDataReceivedEvent(Object sendingObject, DataReceivedEventArgs outLine)
        {
            // Collect the process output.
            if (!String.IsNullOrEmpty(outLine.Data))
            {
                m_phytonOutput += "\n" + outLine.Data;
            }
        }

        /// <summary>
        /// Runs a Python 2.7 script synchronously. It finds the install folder under HKLM and then
        /// HKCU, starts "python" from that folder with the command and arguments joined by a space,
        /// and collects all output into m_phytonOutput. It blocks until the process exits and
        /// returns true only for exit code 0. It returns false when the application is quitting,
        /// when no install key exists, or when any exception occurs, which also shows a warning
        /// box.
        /// </summary>
        public static bool ExecutePythonCommandSync(string command, string arguments, string workingDir)
        {
            bool isSucceeded = false;
            Process process = new Process();
            string phytonPath = "";
            try
            {
                // avoid trying to resolve path when the application is closing.
                if (m_quitApplication)
                {
                    return isSucceeded;
                }
                RegistryKey findPython = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Python\PythonCore\2.7\InstallPath");
                if (findPython == null) // fall back to the current user's installation
                {
                    findPython = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Python\PythonCore\2.7\InstallPath");
                }
                if (findPython == null)
                {
                    return isSucceeded;
                }
                // GetValue("") reads the key's default value. "python" is appended without a
                // separator, so the stored folder is expected to end with one.
                phytonPath = findPython.GetValue("").ToString(); // (default) value
                findPython.Close();
                phytonPath = phytonPath + "python";
                // Cleared before each run so the output only covers this process; the field is
                // static and shared by every call.
                m_phytonOutput = "";
                // Configure the process using the StartInfo properties.
                process.StartInfo.FileName = phytonPath;
                process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                process.StartInfo.WorkingDirectory = workingDir;
                // No quoting is added, so arguments containing spaces split into separate
                // arguments.
                process.StartInfo.Arguments = command + " " + arguments;
                // UseShellExecute must be false for standard output and error to be redirected.
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.RedirectStandardOutput = true;
                process.StartInfo.RedirectStandardError = true;
                process.EnableRaisingEvents = true;
                process.ErrorDataReceived += new DataReceivedEventHandler(processDataReceivedEvent);
                process.OutputDataReceived += new DataReceivedEventHandler(processDataReceivedEvent);
                process.Start(); // probably python path is wrongful or no python installed on computer.
                // The asynchronous reads must begin after Start; they drain both pipes so a full
                // buffer cannot stall the child.
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
                // WaitForExit without a timeout blocks the caller until the process ends, and it
                // also waits for the redirected streams to finish.
                process.WaitForExit();
                isSucceeded = (process.ExitCode == 0);
                process.Close();
            }
            catch (Exception exception)
            {
                MessageBox.Show("CM: Error running python process:\n" + command + "\n" + exception, "Connection Manager Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return isSucceeded;
        }

        private void updateProgressBar(int value)
        {
            // BeginInvoke needs the dialog's handle, so updates are dropped while the dialog has
            // not been created.
            if (m_progressBarDialogBox.Created) m_progressBarDialogBox.BeginInvoke(new UpdateProgressBarDelegate(m_progressBarDialogBox.setProgressBarValue), value);
        }

        private void hideProgressBarWindow(DialogResult dialogResult)
        {
            if (m_progressBarDialogBox.Created) m_progressBarDialogBox.BeginInvoke(new HideProgressBarWindowDelegate(m_progressBarDialogBox.hideWindow), dialogResult);
        }

        /// <summary>
        /// Runs the cell search configuration script with the selected EARFCN.
        /// </summary>
        /// <returns>true if the script ran successfully</returns>
        private bool runConfigScript()
        {
            // Requires cell_search.py in the UE control folder, with the folder string
            // concatenated directly so it must end in a separator. It disconnects the device
            // interface first and runs the script with "-f" and the EARFCN from the extended form.
            bool isSucceeded = false;
            string scriptDir = CommonUtilities.getUeControlDir();
            if (!File.Exists(scriptDir + "cell_search.py"))
            {
                invoke_ShowErrorMessageBox("Configuration script does not exist");
                return false;
            }

            // The interface is dropped before the script runs and is not reconnected in this
            // method.
            m_device.disconnectIntefrace();
            isSucceeded = ExecutePythonCommandSync("cell_search.py", "-f " + m_extendedForm.getEarFcnValue(), scriptDir);
            return isSucceeded;
        }

        /// <summary>
        /// Applies the pre-connect EARFCN action that is selected in the extended form.
        /// </summary>
        /// <param name="errorMsg">the failure reason, empty on success</param>
        /// <returns>true if the selected action succeeded</returns>
        private bool setErfcn(out string errorMsg)
        {
            // Returns true with an empty message when there is no extended form or when the
            // selected action needs nothing.
            errorMsg = "";
            if (m_extendedForm == null)
            {
                return true;
            }

            bool isSucceeded = false;
            string selectedAction = m_extendedForm.getCheckedRadioButton();
            if (isLocalDevice())
            {
                // On a local device, the four named actions are handled; any other selection
                // leaves isSucceeded false with an empty errorMsg.
                switch (selectedAction)
                {
                    case "No Pre Connect Earfcn action":
                        isSucceeded = true;
                        break;
                    case "Only send AT command":
                        isSucceeded = m_device.setEarFcn(m_extendedForm.getEarFcnValue());
                        if (!isSucceeded)
                        {
                            errorMsg = "Setting Earfcn Value Failed";
                        }
                        break;
                    case "Only Run Config Script":
                        isSucceeded = runConfigScript();
                        if (!isSucceeded)
                        {
                            errorMsg = "Cell_search script Failed";
                        }
                        break;
                    // The AT command runs first, and the script only runs if that command
                    // succeeded, so a failed command leaves the script unrun.
                    case "Send AT command Run Config Script":
                        if (m_device.setEarFcn(m_extendedForm.getEarFcnValue()))
                        {
                            isSucceeded = runConfigScript();
                            if (!isSucceeded)
                            {
                                errorMsg = "Cell_search script Failed";
                            }
                        }
                        else
                        {
                            errorMsg = "Setting Earfcn Value Failed";
                        }
                        break;
                }
            }
            else
            {
                // Scripts can only run on a local device
                if (selectedAction == "Only send AT command")
                {
                    // On non-local devices only the AT command action is carried out; every other
                    // selection, including the script ones, counts as success.
                    isSucceeded = m_device.setEarFcn(m_extendedForm.getEarFcnValue());
                    if (!isSucceeded)
                    {
                        errorMsg = "Setting Earfcn Value Failed";
                    }
                }
                else
                {
                    isSucceeded = true;
                }
            }
            return isSucceeded;
        }

        /// <summary>
        /// Sends the APN and authentication settings of both APN entries to the device.
        /// </summary>
        private void setApn()
        {
            // The outputs start empty and are overwritten by the out calls for each of the two APN
            // entries.
            string apnName = "";
            string authType = "";
            string pdpType = "";
            string userName = "";
            string password = "";
            string authProtocol = "";

            // Handles APN entries 1 and 2. Authentication is only sent for an entry whose APN
            // parameters were available and sent first.
            for (int apnIndex = 1; apnIndex <= 2; apnIndex++)
            {
                if (m_extendedForm.getAPNParameters(apnIndex, out apnName, out pdpType))
                {
                    m_device.setDeviceApnConfiguration(apnIndex, apnName, pdpType);
                    if (m_extendedForm.getAPNAuthParameters(apnIndex, out authType, out userName, out password, out authProtocol))
                    {
                        m_device.setDeviceAuthConfiguration(apnIndex, authType, userName, password, authProtocol);
                    }
                }
            }
        }

        /// <summary>
        /// Runs the extended form's pre-connect steps when they are enabled: the EARFCN action and
        /// then the APN settings. It then always attaches the device. A failed attach sets
        /// m_limitedService and reports "CFUN command failed".
        /// </summary>
        private bool runDeveloperConnectCommands(out string error)
        {
            error = "";
            if (m_extendedForm != null)
            {
                if (m_extendedForm.runPreConnectActions())
                {
                    // An EARFCN failure returns before the APN settings and the attach, and error
                    // keeps the message from setErfcn.
                    if (setErfcn(out error) == false)
                    {
                        return false;
                    }
                    // setApn returns nothing, so APN failures never stop the connect.
                    setApn();
                }
            }

            if (m_device.attachDevice() == false)
            {
                m_limitedService = true;
                error = "CFUN command failed";
                return false;
            }
            return true;
        }
    }
}
