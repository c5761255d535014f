/*
 * Defines the data types and delegate signatures that the main form uses, and handles clicks on
 * its title-bar buttons. The extended-data, AT-command and PIN-code buttons each run the
 * extended-info menu handler first and then pick a tab on m_extendedForm. The PIN and menu buttons
 * refresh their context menu's contents first, then open it at the mouse pointer. The polling menu
 * item uses its own caption to decide which way to toggle.
 */
using System;
using System.Windows.Forms;
using System.Timers;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security;
using Microsoft.Win32;

using System.Runtime.CompilerServices;
using System.Management;
using ZedGraph;

namespace ConnectionMgr
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Only Level0 has an explicit value, so the six members are numbered 0 to 5 in order, for
        /// example Level3 is 3.
        /// </summary>
        private enum SignalLevel
        {
            Level0 = 0,
            Level1,
            Level2,
            Level3,
            Level4,
            Level5
        };
        /// <summary>
        /// Holds one snapshot of radio and connection readings. Radio values, addresses and status
        /// are kept as display text, while byte counts, rates and limits are doubles.
        /// </summary>
        public class ExtendedInformationData
        {
            public string lCellId;
            public string lBandWidth;
            public string lEarfcn;
            public string lRsrq;
            public string lRsrp;
            public string lSinr;
            public string lPLMN;
            public string lAPN;
            public string lIPAdress;
            public string lIPV6Adress;
            public double lBytesSent;
            public double lBytesReceived;
            public double lSentRate;
            public double lReceivedRate;
            public string lConnectionStatus;
            public string lConnectionTime;
            public double lRxLimitation;
            public double lTxLimitation;
            public bool isRoaming;
            public ulong connectionTimeInSec;
            public string lTransMode;

            /// <summary>
            /// Every text field starts as "None", except the connection status and the time, which
            /// starts as "00:00:00". The numbers start at zero and roaming starts as false.
            /// connectionTimeInSec is not set here, so it keeps the ulong default of 0.
            /// </summary>
            public ExtendedInformationData()
            {
                lConnectionStatus = NOT_CONECTED_TEXT;
                lCellId = "None";
                lBandWidth = "None";
                lEarfcn = "None";
                lRsrq = "None";
                lRsrp = "None";
                lSinr = "None";
                lPLMN = "None";
                lAPN = "None";
                lIPAdress = "None";
                lIPV6Adress = "None";
                lConnectionTime = "00:00:00";
                lBytesSent = 0;
                lBytesReceived = 0;
                lSentRate = 0;
                lReceivedRate = 0;
                lRxLimitation = 0;
                lTxLimitation = 0;
                isRoaming = false;
                lTransMode = "None";
            }
        }

        /// <summary>
        /// Pairs an AT-command text box with its send button. The constructor creates both, so
        /// neither is null on a newly built instance.
        /// </summary>
        public class AtCommandsButtonsStatus
        {
            public TextBox tbATCommand;
            public Button bSendAtCommand;

            public AtCommandsButtonsStatus()
            {
                tbATCommand = new TextBox();
                bSendAtCommand = new Button();
            }
        }

        /// <summary>
        /// Signatures for update events: one passes the AT-command controls, one passes an
        /// extended-data snapshot, and one passes the text of an incoming SMS.
        /// </summary>
        public delegate void AtCommButtUpdateHandler(object sender, MainForm.AtCommandsButtonsStatus e);
        public delegate void ExtInfoUpdateHandler(object sender, MainForm.ExtendedInformationData e);
        public delegate void SmsMessageReceivedHandler(object sender, string messageText);
        private delegate void checkUsimStatusDelegate();

        private delegate  void  enablePollingDelegate();
        private delegate void setManualPlmnSelectionModeDelegate(bool silent);
        private delegate void setAutomaticPlmnSelectionModeDelegate(bool silent);
        private delegate void updateCregStatusDelegate(string status);
        private delegate void resetCardDelegate();
        private delegate void closeAllBackgroundWorkersDelegate();
        private delegate void checkAndUpdateCardStatusDelegate();
        private delegate void sendAtCommandFromSocketDelegate(string cmd, Socket clientSocketToVCom);
        private delegate void HandleControlStringsDelegate(string cmdStr, Socket clientSocketToVCom);
        private delegate void UpdateProgressBarDelegate(int value);
        private delegate void HideProgressBarWindowDelegate(DialogResult dialogResult);


        private delegate void updateViewAcordingToDeveloperModeDelegate();
        private delegate void updateDeviceStatusDelegate();
        private delegate void updatePinManagmentMenuTextDelegate();

       
        /// <summary>
        /// Opens the extended-information form on tab 1 by running the same handler as the menu
        /// item, then selecting the tab on the form that handler leaves in m_extendedForm.
        /// </summary>
        private void bExtendedData_Click(object sender, EventArgs e)
        {
            extendedInfoToolStripMenuItem_Click(null, null);
            // Tab indexes 1, 2 and 3 are reached from bExtendedData, bAtCommands and bPincode, so reordering
            // the tabs changes which page each button shows.
            m_extendedForm.tabControl1.SelectedIndex = 1;
            // Looks for the Python 2.7 install-path key under the machine hive first. If
            // OpenSubKey returns null because that key is absent, it tries the current user's hive
            // instead.
            RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\Python\PythonCore\2.7\InstallPath");
            if (key == null)
            {
                key = Registry.CurrentUser.OpenSubKey(@"Software\Python\PythonCore\2.7\InstallPath");
            }
        }
        /// <summary>
        /// Refreshes the PIN-management menu text before showing the menu at the cursor, so the
        /// entries match the state at the time of the click.
        /// </summary>
        private void bPin_Click(object sender, EventArgs e)
        {
            var screen = Screen.FromControl(this);
            int horzOffsetForMultipleMonitor = 0;
            if (screen.Bounds.X < 0)
            {
                horzOffsetForMultipleMonitor = 0xFFFF;
            }
            updatePinManagmentMenuText();
            cmsPinManagment.Show(System.Windows.Forms.Cursor.Position);
        }

        private void bAtCommands_Click(object sender, EventArgs e)
        {
            extendedInfoToolStripMenuItem_Click(null, null);
            m_extendedForm.tabControl1.SelectedIndex = 2;
        }

        /// <summary>
        /// Reads the SIM-simulator state from the device into m_deviceSimEnabled first, so the flag
        /// is current when the simulator menu is updated and the title-bar menu is shown.
        /// </summary>
        private void bMenu_Click(object sender, EventArgs e)
        {
            m_device.isSimSimSimulatorEnabled(out m_deviceSimEnabled);
            var screen = Screen.FromControl(this);
            int horzOffsetForMultipleMonitor = 0;
            if (screen.Bounds.X < 0)
            {
                horzOffsetForMultipleMonitor = 0xFFFF;
            }
            updateSimSimulatorMenu();
            cmTitleBarMenu.Show(System.Windows.Forms.Cursor.Position);
            
        }

        /// <summary>
        /// The caption serves as the toggle state. Only the exact text "Disable Polling" starts
        /// disabling, and any other caption, including one with different spacing or case, starts
        /// enabling.
        /// </summary>
        private void menuBarDisablePollingMenuItem_Click(object sender, EventArgs e)
        {
            if (menuBarDisablePollingMenuItem.Text == "Disable Polling")
            {
                startDisablePolling();
            }
            else
            {
                startEnablePolling();
            }            
        }

        /// <summary>
        /// Opens the extended-information form on tab 3 the same way the extended-data button opens
        /// it on tab 1.
        /// </summary>
        private void bPincode_Click(object sender, EventArgs e)
        {
            extendedInfoToolStripMenuItem_Click(null, null);
            m_extendedForm.tabControl1.SelectedIndex = 3;
        }
        private void lSignalStrength_Click(object sender, EventArgs e)
        {

        }
    }
}
