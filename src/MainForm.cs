/*
 * Declares the main form's state: display strings and timing constants, the form's controls,
 * menus, timers and background workers, the locks, semaphores, wait handles, sockets and USB
 * objects, and cached values read from the device. Instance fields hold their language defaults
 * (null, false or zero) until they are assigned, while the static fields are shared by every
 * MainForm instance. Dispose releases the component container and then always runs Form's own
 * cleanup.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.IO.Ports;
using System.Diagnostics;
using System.Net.Sockets;
using DMSoft;
using System.Management;
using System.ComponentModel;

namespace ConnectionMgr
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// User-facing status and menu texts. Each value is the exact string shown, so comparing a
        /// control's text against one of these matches only on an exact, case-sensitive copy.
        /// </summary>
        public const String TECHNICIAN_PC_TEXT = "TechPC";
        public const String OPEN_PLATFORM_TEXT = "VcomPort";
        /// <summary>
        /// Unlike the display strings around them, these two values are upper-case tokens that
        /// match their own constant names.
        /// </summary>
        public const String TRIGGER_CONNECT_CTRL = "CONNECT_CMD";
        public const String RUN_CELL_SEARCH_SCRIPT_CTRL = "RUN_CELL_SEARCH_SCRIPT";
        public const String MANUAL_MODE_TEXT = "Manual PLMN";
        public const String CHANGE_TO_AUTOMATIC_MODE_TEXT = "Change to Automatic PLMN";
        public const String CONECTED_TEXT = "Connected";
        public const String NOT_CONECTED_TEXT = "Not connected";
        public const String LIMITED_SERVICE_TEXT = "Limited Service";
        public const String CONECT_TEXT = "Connect";
        public const String DISCONECT_TEXT = "Disconnect";
        /// <summary>
        /// The embedded newline splits this text over two lines wherever it is displayed.
        /// </summary>
        public const String CANCLE_CONNECT_TEXT = "Cancel Connect\n(Failed to connect)";
        public const String DEVELOPER_TEXT = "Developer";
        public const String COMMERCIAL_TEXT = "Commercial";
        public const String CHANGE_TO_DEVELOPER = "Change to Developer Mode";
        public const String CHANGE_TO_COMMERCIAL = "Change to Commercial Mode";
        /// <summary>
        /// Both relay paths begin and end with a backslash, so they can be placed between a base
        /// folder and a file name without adding separators.
        /// </summary>
        public const String RELAY_APPLICATION_PATH_OLD = "\\Tools\\Internals\\Relay\\";
        public const String RELAY_APPLICATION_PATH_NEW = "\\Debug\\Internals\\Relay\\";
        public const String REGISTERED_DENIED_TEXT = "Registration Denied!";
        public const String ROAMING_TEXT = "Registered and Roaming";
        public const String UNKNOWN_REG_STAT_TEXT = "Unknown Registration status";
        public const String DEVICE_NOT_FOUND_TEXT = "Device Not Found";
        public const String DEVICE_ERROR_TEXT = "Device Error";
        public const String INITIALIZING_TEXT = "Device Initializing";
        public const String NOT_VALID_SERVICE_AREA_TEXT = "Service Area Not Valid";
        public const String SEARCHING_TEXT = "Searching For Network";
        public const String REGISTERED_TEXT = "Registered";
        public const String UNKNOWN_CELL_TEXT = "Unknown";
        /// <summary>
        /// Being const, these strings are compiled into every assembly that reads them, so changing
        /// a value needs those assemblies rebuilt.
        /// </summary>
        public const String AUTOMATIC_PLMN_SELECTION_TEXT = "Automatic PLMN selection";
        public const String POLLING_DISABLED_TEXT = "Polling Disabled!";
        /// <summary>
        /// The three periods are plain counts with no unit attached here; the device status period
        /// (10) is one sixth of the other two (60).
        /// </summary>
        private const uint POLL_CONNECTED_STATISTICS_PERIOD = 60;
        private const uint POLL_SIM_STATUS_PERIOD = 60;
        private const uint POLL_OP_DEVICE_STATUS_PERIOD = 10;
        /// <summary>
        /// These constants give names to the literals true and false, so that a bool argument reads
        /// as its meaning at the call site.
        /// </summary>
        private const bool AUTO_PROGRESS_BAR = true;
        private const bool DONT_AUTO_PROGRESS_BAR = false;
        private const bool MANUAL_CONNECTION_MODE = true;
        private const bool AUTOMATIC_CONNECTION_MODE = false;
        /// <summary>
        /// Declared as UInt32 rather than int, unlike the polling times below.
        /// </summary>
        private const UInt32 MESSAGE_BOX_TIMEOUT = 15000;
        private const int REGULAR_POLLING_TIME = 1000;
        /// <summary>
        /// SLOW_POLLING_TIME is ten times REGULAR_POLLING_TIME (10000 against 1000).
        /// </summary>
        private const int SLOW_POLLING_TIME = 10000;
        /// <summary>
        /// Six signal level names, listed from no signal up to excellent.
        /// </summary>
        public const String SIGNAL_NO = "NoSignal";
        public const String SIGNAL_BAD = "BadSignal";
        public const String SIGNAL_LOW = "LowSignal";
        public const String SIGNAL_FAR = "FarSignal";
        public const String SIGNAL_GOOD = "GoodSignal";
        public const String SIGNAL_EXCELLENT = "ExcellentSignal";
        /// <summary>
        /// Starts with a backslash and has no trailing one, so a file name appended to it needs its
        /// own separator.
        /// </summary>
        public const String SOUNDS_FOLDER = "\\Pelrolia\\ALT3100\\ConnectionMgr\\Sounds";

        private NotifyIcon niTray;
        private Button bConnect;
        private ContextMenuStrip cmsTrayIcon;
        private ToolStripMenuItem tsmiQuit;
        /// <summary>
        /// Fully qualified because both System.Threading and System.Windows.Forms are imported and
        /// each defines a Timer, which would make a bare Timer ambiguous. A Forms timer raises Tick
        /// on the UI thread.
        /// </summary>
        private System.Windows.Forms.Timer tPollingTimer;
        /// <summary>
        /// A BackgroundWorker runs DoWork on a thread-pool thread and raises RunWorkerCompleted on
        /// the context that started it; calling RunWorkerAsync while IsBusy is true throws
        /// InvalidOperationException.
        /// </summary>
        private BackgroundWorker bgwRunConnect;
        private ToolStripMenuItem tsmiOpen;
        private ToolStripMenuItem tsmiConnect;
        private ToolStripMenuItem tsmiReset;
        private BackgroundWorker bwgUpgrageImage;
        private OpenFileDialog ofdUpgradeImage;
        private BackgroundWorker bgwSocketToVCOM;
        private BackgroundWorker bwgUsbUp;
        private BackgroundWorker bwgUsbDown;
        private BackgroundWorker bgwRunSearch;
        private ExtInfoUpdateHandler m_extInfoUpdateHandler;
        private AtCommButtUpdateHandler m_atCommButtUpdateHandler;
        private SmsMessageReceivedHandler m_smsMessageReceivedHandler;

        private BackgroundWorker bgwRunDisconnect;
       
        /// <summary>
        /// Holds DateTime.MinValue until it is first assigned, so any comparison against it treats
        /// the first sound as long overdue.
        /// </summary>
        private DateTime gLastSoundTime;
        
        /// <summary>
        /// Public, so other classes can read and change it without going through the form.
        /// </summary>
        public bool playSoundsOnSignalFlag;

        private ContextMenuStrip cmTitleBarMenu;
        private ToolStripMenuItem viewToolStripMenuItem;
        private ToolStripMenuItem oprionsToolStripMenuItem;
        private ToolStripMenuItem quitToolStripMenuItem;
        private ToolStripMenuItem extendedInfoToolStripMenuItem;
           
        /// <summary>
        /// This and the other bool fields start as false until code sets them.
        /// </summary>
        private bool m_manualConnectFromSocket;

        private String m_supervisorPassword;
        private ToolStripMenuItem lTEManagerToolStripMenuItem;
        private ToolStripMenuItem disablePollingToolStripMenuItem;
        private ContextMenuStrip cmsPinManagment;
        private ToolStripMenuItem pINInformationToolStripMenuItem;
        private ToolStripMenuItem enablePINUsageToolStripMenuItem;
        private ToolStripMenuItem enterPINCodeToolStripMenuItem;
        private ToolStripMenuItem developerModeToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem5;
        private ToolStripMenuItem changePINCodeToolStripMenuItem;
        private ToolStripMenuItem enableSimSimulatorToolStripMenuItem;
        private ToolStripMenuItem upgradeImageToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem6;
        private ToolStripMenuItem openNewRBToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem7;
        private ToolStripMenuItem deviceLocationToolStripMenuItem;
        private ToolStripMenuItem localToolStripMenuItem;
        private ToolStripMenuItem technicianPCToolStripMenuItem;
        private ToolStripMenuItem enableRemoteSupportToolStripMenuItem;
        private ToolStripMenuItem automaticConnectModeToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ToolStripMenuItem showVersionsToolStripMenuItem;
        private Label lUsimStatus;
        private PictureBox pbRoaming;
        private ToolStripMenuItem resetToolStripMenuItem;
        private Label lcregStatus;
        private ToolStripSeparator toolStripMenuItem1;
        private Label lPlmnMode;
        private ToolStripMenuItem mobileNetworksMenuItem;
        private PictureBox pbPelroliaLogo;

        private Device m_device;
        /// <summary>
        /// Static, so this value and m_plmnName below are shared by every MainForm instance rather
        /// than stored per form.
        /// </summary>
        private static String m_phytonOutput;
        private System.Windows.Forms.Timer tScrollPlmnName;
        private System.IO.Stream m_upgradeImageBinFile;
        private String m_upgradeErrorMessage;
        private bool m_silentModeUpgrade;        

        /// <summary>
        /// Public and static, so any code in the program can read or set this single flag without
        /// holding a form reference.
        /// </summary>
        public static bool m_quitApplication;
        private BackgroundWorker bwgSetAutomaticConnectionMode;
        private System.Windows.Forms.Timer tResetTimeoutTimer;

        /// <summary>
        /// These flags start as false.
        /// </summary>
        private bool m_firstTimeShown;
        private bool m_lastConnectionAttemptFailed;
        private bool m_lastConnectionCanceled;
        private bool m_resetCardInProccess; 
        private bool m_timerIsBusy;
        private bool m_updateCardBusy; 
        /// <summary>
        /// A Mutex has thread affinity: only the thread that acquired it may release it. The two
        /// Semaphores below have no owner and can be released from any thread.
        /// </summary>
        private System.Threading.Mutex m_guiConnectionStatusMutex;
        private System.Threading.Semaphore m_timerIsActiveSemaphore;
        private System.Threading.Semaphore m_sendThreadSemaphore;
        private Stopwatch m_elapsedConnectionTime;
        private int m_pollingTimerTicks;
        private static String m_plmnName;
        private bool m_connectedToPlmn;
        /// <summary>
        /// An EventWaitHandle blocks a thread in WaitOne until another thread calls Set; a
        /// manual-reset handle stays signalled until Reset, while an auto-reset one releases a
        /// single waiter.
        /// </summary>
        private System.Threading.EventWaitHandle m_waitResponseFromChip;
        private ProgressBarDialogBox m_progressBarDialogBox;
        private int m_currentProgressInterval;
        private int m_currentProgressValue;
        /// <summary>
        /// The server and client sockets are separate objects; closing the server socket does not
        /// close a client socket it has already accepted.
        /// </summary>
        private Socket m_serverSocketToVCom;
        private Socket m_clientSocketToVCom;
        private String m_commandToSend;
        private USBClass m_USBPort;
        private USBClass.DeviceProperties m_USBDeviceProperties;
        private bool m_isDeviceConnected;
        private System.Threading.Semaphore m_usbStatusSemaphore;
        private UsbVComDeviceInterface m_usbVComDeviceInterface;
        private ToolStripMenuItem multiUeToolStripMenuItem;
        private PictureBox pbFlightIcon;
        private ToolStripMenuItem deviceModeToolStripMenuItem;
        private ToolStripMenuItem flightModeMenuItem;
        private ToolStripMenuItem switchInOffMenuItem;
        private ToolStripMenuItem switchDeviceOnOffToolStripMenuItem;
        private ToolStripMenuItem enterFlightModeToolStripMenuItem;
        public OpenPlatformVComDeviceInterface m_OPVComDeviceInterface;
        private ToolStripMenuItem openPlatformToolStripMenuItem;
        private ToolStripMenuItem androidTabletToolStripMenuItem;

        /// <summary>
        /// Null until a list is assigned, so reading it first requires that assignment.
        /// </summary>
        private List<String> m_plmnList;
        private BackgroundWorker bgwSignalSounds;
        private BackgroundWorker bgwPollStatus;
        private BackgroundWorker bgwCardStatus;
        private BackgroundWorker bgwSendCommand;
        private BackgroundWorker bgwEnableConnect;
        private ToolStripMenuItem selectAutomaticallyToolStripMenuItem;
        private ToolStripMenuItem searchNetworkToolStripMenuItem;
        private ToolStripMenuItem closeExistingRBToolStripMenuItem;
        private uint m_myDeviceVID;
        /// <summary>
        /// Public, so other classes can read or change the list in place.
        /// </summary>
        public List<uint> m_myDevicePIDList;
        /// <summary>
        /// Same waiting rules as m_waitResponseFromChip above.
        /// </summary>
        private EventWaitHandle m_waitUsbUpEvent;
        private EventWaitHandle m_waitUsbDownEvent;
        private EventWaitHandle m_waitSendCommandEvent;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel lSignalStrength;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem menuBarViewMenuItem;
        private ToolStripMenuItem menuBarDeveloperModeMenuItem;
        private ToolStripMenuItem menuBarOptionsMenuItem;
        private ToolStripMenuItem menuBarSelectAutomaticallyMenuItem;
        private ToolStripMenuItem menuBarSearchNetworkMenuItem;
        private ToolStripMenuItem menuBarHelpMenuItem;
        private ToolStripMenuItem menuBarQuitMenuItem;
        private ToolStripMenuItem menuBarAboutMenuItem;
        private ToolStripMenuItem menuBarShowVersionsMenuItem;
        /// <summary>
        /// A lock to protect usb connect/disconnect status
        /// </summary>
        private object m_usbConnectStatusLock;
        /// <summary>
        /// The lock objects in this group are null until assigned; a lock statement on a null
        /// reference throws ArgumentNullException.
        /// </summary>
        private ToolStripStatusLabel dbmm;
        private object m_timerIsBusyLock;
        private object m_updateCardBusyLock;
        private ToolStripStatusLabel lConnectionTime1;
        private Button bConfiguration;
        private Button bExtendedData;
        private Button bAtCommands;
        private Button bMenu;
        private Button bPin;
        private Button bPincode;
        private Button bAutoConnect;
        private ToolStripMenuItem menuBarResetMenuItem;
        private ToolStripMenuItem menuBarDisablePollingMenuItem;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private bool m_limitedService;
        private bool m_developerMode;
        private bool m_firstSearch;
        private Button bDeveloperWidthMarker;
         
        private bool m_systemInitChipComplete;
        private bool m_systemAutoConnect;
        private bool m_pollingEnabled;

        private ExtendedInfoForm m_extendedForm;
        private ucSmsWindow m_ucSmsWindow;
        private ExtendedInformationData m_extData;
        private AtCommandsButtonsStatus m_atCommandsDisplay;

        private PlmnSearchDialog m_searchDialog;
        private String m_scrollPlmn;
        private FolderBrowserDialog folderBrowserDialog1;
        private SaveFileDialog saveFileDialog1;
        private System.Drawing.Printing.PrintDocument printDocument1;
        private SaveFileDialog saveFileDialog2;
        private SkinCrafter skinCrafter1;
        private InputPukCodeDialog pukCodeDialog;
        /// <summary>
        /// Paired with m_deviceNewSimStatus below, which holds the value read from the device,
        /// while this field holds the current one.
        /// </summary>
        private CommonUtilities.SimStatus m_currentSimStatus;
        private InputPinCodeDialog pinCodeDialog;
        private EnterOpenPlatformMode enterOpModeDialog;
        /// <summary>
        /// Starts at zero until assigned.
        /// </summary>
        private int m_deviceConnectMode;

        /// <summary>
        /// The new plmn name read from the device.  This value may be different from the current.
        /// </summary>
        private String m_devicePlmnName;
        /// <summary>
        /// Null until assigned.
        /// </summary>
        private String response;
        /// <summary>
        /// SIM status mode read from the device.  This value may be different from the current.
        /// </summary>
        private CommonUtilities.SimStatus m_deviceNewSimStatus;
        /// <summary>
        /// The counters are kept as strings, so any arithmetic on them needs parsing first.
        /// </summary>
        private String m_devicePinCounter;
        private String m_deviceinUse;
        private String m_devicePukCounter;
        private bool m_deviceSimEnabled;
        private Device.PinStatus m_devicePinStatus;
        /// <summary>
        /// Public and starts at zero.
        /// </summary>
        public int wflag;
        /// <summary>
        /// Called with disposing true from Dispose() and false from a finalizer; only the true path
        /// touches managed objects, because other managed objects may already be finalized during a
        /// finalizer run.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components stays null if it is never assigned; the check prevents a
            // NullReferenceException in that case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs on both paths so that Form releases its own handle and resources even when no
            // container exists.
            base.Dispose(disposing);
        }
    }
}
