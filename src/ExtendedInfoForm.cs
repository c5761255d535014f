/*
 * Drives the extended-information window. It restores the pre-connect and APN settings from the
 * registry and writes each user change straight back, and it shows live radio and traffic data
 * pushed by the owning MainForm. MainForm feeds it through the ExtInfoUpdated and
 * AtCommButtUpdated events. Their handlers fill the labels, run the EARFCN band and frequency
 * lookup, and append to a rolling ZedGraph throughput chart. The AT command tab sends typed
 * commands through MainForm.sendAtCommand and receives replies through addToLogListBox, with
 * invoke_ wrappers that queue calls onto the UI thread. MainForm reads the settings back through
 * getters such as getAPNParameters, getAPNAuthParameters and runPreConnectActions, and closing the
 * window only hides it unless MainForm.m_quitApplication is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using ZedGraph;

namespace ConnectionMgr
{
    public partial class ExtendedInfoForm : Form
    {
        /// <summary>
        /// Marker value that updateDlEarfcnValues shows as "Invalid", and that setEarFcnValue and
        /// cbPreConnectActions_CheckedChanged refuse to copy into the EARFCN box.
        /// </summary>
        private const string INVALID_DL_EARFCN_STR = "65535";

        /// <summary>
        /// One row of the downlink band table: band number, DL frequency of the lowest EARFCN in
        /// MHz, inclusive EARFCN range and duplex mode text.
        /// </summary>
        public struct channelNumbers
        {
            public int m_band;
            public double m_frequency;
            public int m_lowRange;
            public int m_highRange;
            public string m_txMode;

            public channelNumbers(int band, double frequency, int lowRange, int highRange, string txMode)
            {
                m_band = band;
                m_frequency = frequency;
                m_lowRange = lowRange;
                m_highRange = highRange;
                m_txMode = txMode;
            }
        }
        /// <summary>
        /// Lookup table searched in order by getChannelIndex. updateDlEarfcnValues takes a row's
        /// base frequency and adds 0.1 MHz for each EARFCN above the row's low bound. Values in the
        /// gaps between ranges, for example 4950-4999, match no row and are shown as N/A.
        /// </summary>
        private channelNumbers[] m_dlChannels = 
        {
                        // 	        Freq	    EARFCN	    Mode
            new channelNumbers(1, 2110.0,	0,	    599,	"FDD"),
            new channelNumbers(2, 1930.0,	600,	1199,	"FDD"),
            new channelNumbers(3, 1805.0,	1200,	1949,	"FDD"),
            new channelNumbers(4, 2110.0,	1950,	2399,	"FDD"),
            new channelNumbers(5, 869.0,	2400,	2649,	"FDD"),
            new channelNumbers(6, 875.0,	2650,	2749,	"FDD"),
            new channelNumbers(7, 2620.0,	2750,	3449,	"FDD"),
            new channelNumbers(8, 925.0,	3450,	3799,	"FDD"),
            new channelNumbers(9, 1844.9, 	3800,	4149,	"FDD"),
            new channelNumbers(10, 2110.0, 	4150,	4749,	"FDD"),
            new channelNumbers(11, 1475.9, 	4750,	4949,	"FDD"),
            new channelNumbers(12, 728.0,	5000,	5179,	"FDD"),
            new channelNumbers(13, 746.0,	5180,	5279,	"FDD"),
            new channelNumbers(14, 758.0,	5280,	5379,	"FDD"),
            new channelNumbers(17, 734.0,	5730,	5849,	"FDD"),
            new channelNumbers(18, 860.0,	5850,	5999,	"FDD"),
            new channelNumbers(19, 875.0,	6000,	6149,	"FDD"),
            new channelNumbers(20, 791.0,	6150,	6449,	"FDD"),
            new channelNumbers(21, 1495.9, 	7050,	7199,	"FDD"),
            new channelNumbers(33, 1900.0,	36000,	36199,	"TDD"),
            new channelNumbers(34, 2010.0,	36200,	36349,	"TDD"),
            new channelNumbers(35, 1850.0,	36350,	36949,	"TDD"),
            new channelNumbers(36, 1930.0,	36950,	37549,	"TDD"),
            new channelNumbers(37, 1910.0,	37550,	37749,	"TDD"),
            new channelNumbers(38, 2570.0,	37750,	38249,	"TDD"),
            new channelNumbers(39, 1880.0,	38250,	38649,	"TDD"),
            new channelNumbers(40, 2300.0,	38650,	39649,	"TDD"),
            new channelNumbers(41, 2496.0,	39650,	41589,	"TDD"),
            new channelNumbers(42, 3400.0,	41590,	43589,	"TDD"),
            new channelNumbers(43, 3600.0,	43590,	45589,	"TDD"),
            new channelNumbers(50, 2545.0,	59650,	60050,	"TDD"),
            new channelNumbers(87, 1447.0,	65130,	65329,	"TDD"),
            new channelNumbers(88, 1785.0,	65300,	65499,	"TDD")
        };
        /// <summary>
        /// Index of the log line the user scrolled to, or -1 to keep following the newest line; set
        /// by lbCommandsLog_Scrolled and read in addToLogListBox.
        /// </summary>
        private int m_atPaneIndexLocation;
        /// <summary>
        /// Every command sent from the AT tab, oldest first, browsed with the arrow keys in
        /// tbATCommand_KeyDown.
        /// </summary>
        private List<string> m_userCommandsHistory;
        /// <summary>
        /// Cursor into m_userCommandsHistory; it is reset to Count after each send, so it ranges
        /// from 0 to Count.
        /// </summary>
        private int m_commandIndex;
        private MainForm m_mainFrm;
        /// <summary>
        /// Rolling point buffers behind the UL and DL bars; created in CreateThroughputGraph and
        /// appended to in UpdateGraph.
        /// </summary>
        private RollingPointPairList m_ulThroughputList;
        private RollingPointPairList m_dlThroughputList;
        /// <summary>
        /// Largest DL or UL rate seen since the last reset, shown in the chart caption; reset to 0
        /// here and in updateViewAcordingToDeveloperMode.
        /// </summary>
        private double m_maxThroughput;
        /// <summary>
        /// Rotating copy of the PLMN text used by the scroll timer; null means the next tick
        /// rebuilds it from lPLMN.
        /// </summary>
        private string m_scrollPlmn;
        /// <summary>
        /// Cached selections of the IP type and auth type combo boxes. Their SelectedIndexChanged
        /// handlers keep them current, and getAPNParameters and getAPNAuthParameters return them.
        /// </summary>
        private string m_apn1IP, m_auth1Type;
        private string m_apn2IP, m_auth2Type;
        /// <summary>
        /// PDN index picked in cmbApnIndex, returned by getCurrentApnIndex.
        /// </summary>
        private uint m_currentApnIndex;

        /// <summary>
        /// Delegate types handed to BeginInvoke by the invoke_ methods below.
        /// </summary>
        private delegate void addToLogListBoxDelegate(string log);
        private delegate void setPreConnectActionsDelegate(bool enableVal, bool checkVal);

        /// <summary>
        /// Win32 call used to hide the text caret in the read-only IP address boxes.
        /// </summary>
        [DllImport("User32.dll")]
        static extern bool HideCaret(IntPtr hWnd);

        /*
         * C'tor
         */
        public ExtendedInfoForm(MainForm mainForm)
        { 
      
            // Builds every control and wires the designer's event handlers, so each control
            // assignment below can raise those handlers.
            InitializeComponent();

            // CreateGraphics forces the window handle to be created, which BeginInvoke in
            // invoke_addToLogListBox and invoke_setPreConnectActions needs even before the form is
            // first shown; the returned object is not kept.
            this.CreateGraphics();

            // The main pane owns this form
            this.Owner = mainForm;
            // Kept for sending AT commands, requesting IP polls, refreshing the display and
            // controlling signal sounds.
            m_mainFrm = mainForm;
            
            m_userCommandsHistory = new List<string>();

            // Load tabPages
            this.tabControl1.Appearance = TabAppearance.FlatButtons;
            // Fixed-size tabs one pixel high, drawn as flat buttons, leave the tab strip almost
            // invisible, so pages are switched by setting SelectedIndex in code, as the last line
            // of this constructor does.
            this.tabControl1.SizeMode = TabSizeMode.Fixed;
            this.tabControl1.ItemSize = new Size(0, 1);

            // Add a 'Scroll' event handler to the list box.
            this.lbCommandsLog.Scrolled += new ScrollEventHandler(lbCommandsLog_Scrolled);

            m_maxThroughput = 0;
            
            // Comands log list box initialization
            m_commandIndex = 0;
            // -1 starts the command log in follow-newest mode.
            m_atPaneIndexLocation = -1;
            // null makes the first timer tick build the scroll text from the label.
            m_scrollPlmn = null;

            // The PDN index starts at 1, matching the single "1" item the designer puts in
            // cmbApnIndex.
            m_currentApnIndex = 1;

            // load and set saved configuration
            string savedValue;


            // perform pre connect actions
            gbPreConnectActions.Enabled = cbPreConnectActions.Checked;

            // create throughput graph
            CreateThroughputGraph();

            //////////////////////////////////////////////////////////////////////////////////////////////////
            // APN1 Loading
            //////////////////////////////////////////////////////////////////////////////////////////////////
            if ((savedValue = CommonUtilities.ReadConnectionManagerKeyFromRegistry("apn1 selected")) != null)
            {
                // Setting Checked raises cbApn1_CheckedChanged whenever the value changes, which
                // restores the saved auth flag and writes "apn1 selected" back. A saved value
                // other than "true" or "false" makes Convert.ToBoolean throw here.
                cbApn1.Checked = Convert.ToBoolean(savedValue.ToLower());
            }
            else
            {
                cbApn1.Checked = false;
            }

            if ((savedValue = CommonUtilities.ReadConnectionManagerKeyFromRegistry("apn1 name")) != null)
            {
                // Assigning Text raises tApn1Name_TextChanged, which writes the same value back to
                // the registry; the other text boxes loaded below do the same.
                tApn1Name.Text = savedValue;
            }

            if ((savedValue = CommonUtilities.ReadConnectionManagerKeyFromRegistry("apn1 ip type")) != null)
            {
                // On a drop-down-list combo, a saved text that matches an item selects it and
                // raises cmbApn1IP_SelectedIndexChanged, which updates m_apn1IP and writes the key
                // back.
                cmbApn1IP.Text = savedValue;
            }
            else
            {
                cmbApn1IP.Text = "IP";
            }

            if ((savedValue = CommonUtilities.ReadConnectionManagerKeyFromRegistry("apn1 auth selected")) != null)
            {
                // The saved auth flag is applied only when APN1 is enabled; otherwise cbAuth1
                // keeps its unchecked designer state.
                if (cbApn1.Checked)
                {
                    cbAuth1.Checked = Convert.ToBoolean(savedValue.ToLower());
                }
            }
            else
            {
                cbAuth1.Checked = false;
            }
            
            // The auth keys are spelled "apn 1 ..." with a space, while the selection keys are
            // spelled "apn1 ..."; the handlers below write the same spellings, so each key must
            // stay matched between the reads here and the writes there.
            if ((savedValue = CommonUtilities.ReadConnectionManagerKeyFromRegistry("apn 1 auth type")) != null)
            {
                cmbAuthType1.Text = savedValue;
            }
            else
            {
                cmbAuthType1.Text = "None";
            }

            if ((savedValue = CommonUtilities.ReadConnectionManagerKeyFromRegistry("apn 1 auth name")) != null)
            {
                tUserName1.Text = savedValue;
            }

            if ((savedValue = CommonUtilities.ReadConnectionManagerKeyFromRegistry("apn 1 auth pass")) != null)
            {
                tPassword1.Text = savedValue;
            }

            if ((savedValue = CommonUtilities.ReadConnectionManagerKeyFromRegistry("apn1 host selected")) != null)
            {
                // The host flag is applied only under enabled authentication, which mirrors the
                // guard in cbAuth1_CheckedChanged.
                if (cbAuth1.Checked)
                {
                    cbHostName1.Checked = Convert.ToBoolean(savedValue.ToLower());
                }
            }
            else
            {
                cbHostName1.Checked = false;
            }

            if ((savedValue = CommonUtilities.ReadConnectionManagerKeyFromRegistry("apn 1 auth host")) != null)
            {
                tHostName1.Text = savedValue;
            }
            //////////////////////////////////////////////////////////////////////////////////////////////////
            // APN2 Loading
            //////////////////////////////////////////////////////////////////////////////////////////////////
            if ((savedValue = CommonUtilities.ReadConnectionManagerKeyFromRegistry("apn2 selected")) != null)
            {
                // APN2 loads with the same key pattern, order and event chains as APN1.
                cbApn2.Checked = Convert.ToBoolean(savedValue.ToLower());
            }
            else
            {
                cbApn2.Checked = false;
            }

            if ((savedValue = CommonUtilities.ReadConnectionManagerKeyFromRegistry("apn2 name")) != null)
            {
                tApn2Name.Text = savedValue;
            }

            if ((savedValue = CommonUtilities.ReadConnectionManagerKeyFromRegistry("apn2 ip type")) != null)
            {
                cmbApn2IP.Text = savedValue;
            }
            else
            {
                cmbApn2IP.Text = "IP";
            }

            if ((savedValue = CommonUtilities.ReadConnectionManagerKeyFromRegistry("apn2 auth selected")) != null)
            {
                if (cbApn2.Checked)
                {
                    cbAuth2.Checked = Convert.ToBoolean(savedValue.ToLower());
                }
            }
            else
            {
                cbAuth2.Checked = false;
            }

            if ((savedValue = CommonUtilities.ReadConnectionManagerKeyFromRegistry("apn 2 auth type")) != null)
            {
                cmbAuthType2.Text = savedValue;
            }
            else
            {
                cmbAuthType2.Text = "None";
            }

            if ((savedValue = CommonUtilities.ReadConnectionManagerKeyFromRegistry("apn 2 auth name")) != null)
            {
                tUserName2.Text = savedValue;
            }

            if ((savedValue = CommonUtilities.ReadConnectionManagerKeyFromRegistry("apn 2 auth pass")) != null)
            {
                tPassword2.Text = savedValue;
            }

            if ((savedValue = CommonUtilities.ReadConnectionManagerKeyFromRegistry("apn2 host selected")) != null)
            {
                if (cbAuth2.Checked)
                {
                    cbHostName2.Checked = Convert.ToBoolean(savedValue.ToLower());
                }
            }
            else
            {
                cbHostName2.Checked = false;
            }

            if ((savedValue = CommonUtilities.ReadConnectionManagerKeyFromRegistry("apn 2 auth host")) != null)
            {
                tHostName2.Text = savedValue;
            }

            // The combo texts are copied into the cached fields here because loading can leave a
            // combo unchanged, and then no SelectedIndexChanged handler fires to set them.
            m_apn1IP = cmbApn1IP.Text;
            m_apn2IP = cmbApn2IP.Text;
            m_auth1Type = cmbAuthType1.Text;
            m_auth2Type = cmbAuthType2.Text;

            // Register to AT-Commands buttons changes
            mainForm.AtCommButtUpdated += new MainForm.AtCommButtUpdateHandler(updateAtCommButtHandler);

            // Register to Extended information data changes
            m_mainFrm.ExtInfoUpdated += updateExtDataHandler;

            // Whenever a read-only IP box gets focus its caret is hidden, so the selectable
            // address shows no blinking cursor.
            tbIPAddress.GotFocus += delegate(object sender, EventArgs e) { HideCaret((sender as Control).Handle); };
            tbIPV6Address.GotFocus += delegate(object sender, EventArgs e) { HideCaret((sender as Control).Handle); };

            // Opens on index 1, the Extended Data page in the designer's tab order.
            tabControl1.SelectedIndex = 1;
        }

        public void setbExRefreshVisibility(bool visible)
        {
        }

        /* 
         * Set form view accroding to Dev Mode
         */
        public void updateViewAcordingToDeveloperMode(bool developerMode)
        {
            // Clears the chart's running maximum so the caption restarts from the next sample.
            m_maxThroughput = 0;

            if (developerMode)
            {
                // Removing and re-adding the Extended Data and AT Commands pages moves them to the
                // end of the tab list, in that order.
                if (!this.tabControl1.TabPages.Contains(this.tpConfiguration))
                {
                    this.tabControl1.TabPages.Remove(this.tpExtendedData);
                    this.tabControl1.TabPages.Remove(this.tpAtCommands);

                    this.tabControl1.TabPages.Add(this.tpExtendedData);
                    this.tabControl1.TabPages.Add(this.tpAtCommands);
                }
            }
            // The SMS page is removed in either mode.
            tabControl1.TabPages.Remove(tpSMSMessages);
        }

        /*
         * At Commands buttons update event handler
         */
        private void updateAtCommButtHandler(Object sender, MainForm.AtCommandsButtonsStatus e)
        {
            // Mirrors the main form's send button state and caption. This is the path by which
            // bSendAtCommand, which bSendAtCommand_Click disables, becomes enabled again. Any
            // exception is swallowed.
            try
            {
                this.bSendAtCommand.Enabled = e.bSendAtCommand.Enabled;
                this.bSendAtCommand.Text = e.bSendAtCommand.Text;
            }
            catch
            {

            }
        }

        /*
         * Extended info elements update event handler
         */
        private void updateExtDataHandler(Object sender, MainForm.ExtendedInformationData e)
        {
            // Only these four status strings change the colour; any other text keeps the previous
            // colour.
            switch (e.lConnectionStatus)
            {
                case "Connected":
                    this.lConnectionStatus.ForeColor = Color.Green;
                    break;

                case "Not connected":
                    this.lConnectionStatus.ForeColor = Color.Black;
                    break;
                case "Polling Disabled!":
                case "Limited Service":
                    this.lConnectionStatus.ForeColor = Color.Red;
                    break;

                default:
                    break;
            }

            /*
             * Fields update
             */
            lCellId.Text = e.lCellId;
            lBandWidth.Text = e.lBandWidth;
            lRsrq.Text = e.lRsrq;
            lRsrp.Text = e.lRsrp;
            lSinr.Text = e.lSinr;
            lAPN.Text = e.lAPN;
            tbIPAddress.Text = e.lIPAdress;
            tbIPV6Address.Text = e.lIPV6Adress;
            lTransMode.Text = e.lTransMode;
            // setPlmnModeText also starts or stops the scroll timer for long operator names.
            setPlmnModeText(e.lPLMN);
            // The EARFCN string goes through the band lookup, which also refreshes the band,
            // frequency and configuration labels.
            updateDlEarfcnValues(e.lEarfcn);

            // Counters are shortened by formatIPv4StatisticsForDisplay before the unit suffix is
            // added.
            lBytesSent.Text = formatIPv4StatisticsForDisplay(e.lBytesSent) + "b";
            lBytesReceived.Text = formatIPv4StatisticsForDisplay(e.lBytesReceived) + "b";
            lSentRate.Text = formatIPv4StatisticsForDisplay(e.lSentRate) + "kbp/s";
            lReceivedRate.Text = formatIPv4StatisticsForDisplay(e.lReceivedRate) + "kbp/s";

            lConnectionStatus.Text = e.lConnectionStatus;
            lConnectionTime.Text = e.lConnectionTime;

            /* Update operator limitations */
            if (e.lRxLimitation == 0 && e.lTxLimitation == 0)
            {
                // no limitation
                lRxLimitation.Text = "None";
                lTxLimitation.Text = "None";
            }
            else
            {
                // update limitation
                lRxLimitation.Text = formatIPv4StatisticsForDisplay(e.lRxLimitation) + "bp/s";
                // This branch runs when either limit is nonzero, so a zero limit in the other
                // direction shows as "0bp/s", because formatting 0 gives "0".
                lTxLimitation.Text = formatIPv4StatisticsForDisplay(e.lTxLimitation) + "bp/s";
            }

            /* Update roaming */
            pbRoaming.Visible = e.isRoaming;

            /* Update graph*/
            UpdateGraph(e.connectionTimeInSec, e.lReceivedRate, e.lSentRate);
        }

        /// <summary>
        /// Hides the owned window instead of closing it so it can be shown again. When
        /// MainForm.m_quitApplication is set, for example by WndProc at session end, Cancel stays
        /// false and the close goes ahead.
        /// </summary>
        private void ExtendedInfoForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            /* Preventing the user to close the form because this is a child (owned) form */
            this.Hide();
            if (!MainForm.m_quitApplication)
            {
                e.Cancel = true;
            }
        }


        /* Pre Connect Checkbox handler.
         */
        private void cbPreConnectActions_CheckedChanged(object sender, EventArgs e)
        {
            // The setting is written only while the checkbox is enabled; setPreConnectActions
            // disables the box before it changes Checked, so its changes are not written.
            if (cbPreConnectActions.Enabled)
            {
                CommonUtilities.WriteConnectionManagerKeyToRegistry("Perform Pre Connect Actions", cbPreConnectActions.Checked);
            }

            if (cbPreConnectActions.Checked)
            {
                // When actions are switched on, the last saved EARFCN is restored into the box,
                // unless it is missing or the invalid marker.
                string savedEarfcn = CommonUtilities.ReadConnectionManagerKeyFromRegistry("DL EARFCN Value");

                // set the latest com log for the new dl earfcn
                if (savedEarfcn != null && savedEarfcn != INVALID_DL_EARFCN_STR)
                {
                    tDlEarfcn.Text = savedEarfcn;
                    updateDlEarfcnValues(savedEarfcn);
                }
            }

            // The pre-connect group follows the checkbox. Disabling the group also disables
            // tDlEarfcn, which stops updateDlEarfcnValues from saving.
            gbPreConnectActions.Enabled = cbPreConnectActions.Checked;
        }

        /*
         * Release frequency handler.
         *	Param: Channel value
         *	Returns: The channel index
         */
        public int getChannelIndex(int channelValue)
        {
            // Linear scan of m_dlChannels that returns the row index, or -1 when no range covers
            // the value, for example 4975.
            for (int i = 0; i < m_dlChannels.Length; i++)
            {
                // Both bounds are inclusive, as the table lists each band's first and last EARFCN.
                // The first matching row wins, so table order matters: bands 87 and 88 share
                // 65300-65329, and those values resolve to band 87.
                if (m_dlChannels[i].m_lowRange <= (channelValue) && m_dlChannels[i].m_highRange >= (channelValue))
                    return i;
            }

            return -1;
        }

        /* Function that updates the Dl Earfcn values: the config frequency and band */
        private void updateDlEarfcnValues(string DlEarfcnStr)
        {
            // Resolves an EARFCN string to a band and frequency. It fills the configuration labels
            // (lConfigBand, lConfigFreq) and the live labels (lEarfcn, lband, lFrequency), and
            // echoes the shown value into tDlEarfcn.
            double dlFreq;
            int dlChannelIndx;
            int DlEarfcn;
            string dlEarfcnToShow = DlEarfcnStr;

            // An empty string, "None" and the invalid marker mean the modem reported no usable
            // channel.
            if (DlEarfcnStr == "" || DlEarfcnStr == "None" || DlEarfcnStr == INVALID_DL_EARFCN_STR)
            {
                /* The Earfcn is invalid */
                if (cbPreConnectActions.Checked) // and the check box is checked -> then take it from the configuration
                {
                    // With pre-connect actions on, the configured value in tDlEarfcn is shown
                    // instead; if that box is empty, every label stays as it was.
                    if (tDlEarfcn.Text == "")
                    {
                        return;
                    }
                    else
                    {
                        dlEarfcnToShow = tDlEarfcn.Text;
                        try
                        {
                            DlEarfcn = Convert.ToInt32(tDlEarfcn.Text);
                        }
                        catch (Exception)
                        {
                             // Non-numeric text becomes -1 and is shown as N/A below.
                             DlEarfcn = -1;
                        }
                    }
                }
                else
                {
                    /* Checking if the earfcn is blank as the result of a conection, or as the State of configuration */
                    if (DlEarfcnStr == INVALID_DL_EARFCN_STR)
                    {
                        // Only the live labels change on this path; the configuration labels keep
                        // their last values.
                        lEarfcn.Text = "Invalid";
                    }
                    else
                    {
                        lEarfcn.Text = "None";
                    }

                    lband.Text = "None";
                    lFrequency.Text = "None";
                    return;
                }
            }
            else
            {
                dlEarfcnToShow = DlEarfcnStr;
                try
                {
                    DlEarfcn = Convert.ToInt32(DlEarfcnStr);
                }
                catch (Exception)
                {
                    DlEarfcn = -1;
                }
            }

            if (DlEarfcn < 0)
            {
                /* The DLEarfcn is invalid */
                lConfigBand.Text = "N/A";
                lConfigFreq.Text = "N/A";
            }
            else
            {
                dlChannelIndx = getChannelIndex(DlEarfcn);
                
                if (dlChannelIndx != -1)
                {
                    // The frequency is the band's base plus 0.1 MHz for each EARFCN above its low
                    // bound. For example, 1300 falls in band 3 (1200-1949): 1805.0 + (1300 - 1200)
                    // * 0.1 = 1815.0, shown as "1,815.0 Mhz" with band "3".
                    dlFreq = m_dlChannels[dlChannelIndx].m_frequency + ((DlEarfcn - m_dlChannels[dlChannelIndx].m_lowRange) * 0.1);
                    lConfigFreq.Text = dlFreq.ToString("#,##.0") + " Mhz";
                    lConfigBand.Text = Convert.ToString(m_dlChannels[dlChannelIndx].m_band);

                    // save it in registry
                    if(tDlEarfcn.Enabled) // checking if the box is enabled, then update register
                    {
                        // Control.Enabled reads false while the pre-connect group is disabled, so
                        // only values seen while actions are on are saved.
                        CommonUtilities.WriteConnectionManagerKeyToRegistry("DL EARFCN Value", tDlEarfcn.Text);
                    }
                }
                else
                {
                    lConfigBand.Text = "N/A";
                    lConfigFreq.Text = "N/A";
                }
            }

            // Sets the receive band 
            tDlEarfcn.Text = dlEarfcnToShow;
            // One lookup serves both pages: the live EARFCN label shows the same string as the
            // configuration box, and the live band and frequency copy the configuration results.
            // tDlEarfcn has no TextChanged handler, so writing it above does not recurse.
            lEarfcn.Text = dlEarfcnToShow;
            lband.Text = lConfigBand.Text;
            lFrequency.Text = lConfigFreq.Text;
        }

        private void tDlEarfcn_KeyUp(object sender, KeyEventArgs e)
        {
            // Recomputes on every key release so the band and frequency follow the typing; an
            // empty box shows N/A in the live labels only.
            if (tDlEarfcn.Text != "")
            {
                updateDlEarfcnValues(tDlEarfcn.Text);
            }
            else
            {
                lFrequency.Text = "N/A";
                lband.Text = "N/A";
            }
        }

        /* enable or disable the script radio buttons*/
        public void setScriptRadioBattonsAvailbility(bool enable)
        {
            // Disabling also clears both script options so a disabled choice cannot stay selected.
            // Clearing them raises rbConnectionFlagCheckedChanged, which writes the current choice
            // to the registry.
            rbOnlyScript.Enabled = enable;
            rbEarfcnAndScript.Enabled = enable;
  
            if (!enable)
            {
                rbOnlyScript.Checked = false;
                rbEarfcnAndScript.Checked = false;
            }
        }
        public string getEarFcnValue()
        {
            // Raw box text, which may be empty.
            return tDlEarfcn.Text;
        }

        public string getCheckedRadioButton()
        {
            // These strings are the same values that rbConnectionFlagCheckedChanged stores and
            // checkCheckedRadioButton accepts, so all three places must spell them the same way.
            if (rbEarfcnCommand.Checked)
                return "Only send AT command";
            else if (rbEarfcnAndScript.Checked)
                return "Send AT command Run Config Script";
            else if (rbOnlyScript.Checked)
                return "Only Run Config Script";
            else
                return "No Pre Connect Earfcn action";
        }

        public void checkCheckedRadioButton(string rbChecked)
        {
            if (rbChecked != null)
            {
                // An unknown string leaves the buttons as they are; null selects None.
                switch (rbChecked)
                {
                    case "No Pre Connect Earfcn action":
                        rbNone.Checked = true;
                        break;

                    case "Only send AT command":
                        rbEarfcnCommand.Checked = true;
                        break;

                    case "Only Run Config Script":
                        rbOnlyScript.Checked = true;
                        break;

                    case "Send AT command Run Config Script":
                        rbEarfcnAndScript.Checked = true;
                        break;
                }
            }
            else
            {
                rbNone.Checked = true;
            }
        }

        public bool runPreConnectActions()
        {
   
            // Pre-connect actions count only while the Configuration page is part of the tab
            // control.
            if (tabControl1.TabPages.Contains(tpConfiguration))
            {
                return (cbPreConnectActions.Checked);
            }

            return false;
        }


        public void invoke_setPreConnectActions(bool enableVal, bool checkVal)
        {
            // Queues setPreConnectActions on the UI thread and returns without waiting for it.
            this.BeginInvoke(new setPreConnectActionsDelegate(setPreConnectActions), new object[] { enableVal, checkVal });
        }

        private void setPreConnectActions(bool enableVal, bool checkVal)
        {
            // Enabled is set before Checked so that cbPreConnectActions_CheckedChanged, raised by
            // the next line, sees the new enabled state when it decides whether to write to the
            // registry.
            cbPreConnectActions.Enabled = enableVal;
            cbPreConnectActions.Checked = checkVal;
        }

        public void setPreConnectCheckBox(bool enableVal)
        {
            // Enables or disables the checkbox and the group together, whether or not the box is
            // checked.
            cbPreConnectActions.Enabled = enableVal;
            gbPreConnectActions.Enabled = enableVal;
       }

        public void setEarFcnValue(string dlEarfcn)
        {
            // set the latest com log for the new dl earfcn
            if (dlEarfcn != INVALID_DL_EARFCN_STR)
            {
                tDlEarfcn.Text = dlEarfcn;
                updateDlEarfcnValues(dlEarfcn);
            }
        }

        private void rbConnectionFlagCheckedChanged(object sender, EventArgs e)
        {
            // Runs whenever one of the three wired script and EARFCN buttons changes. The final
            // else also covers the case where none of the buttons is checked.
            if (rbNone.Checked)
            {
                CommonUtilities.WriteConnectionManagerKeyToRegistry("Pre Connect Options", "No Pre Connect Earfcn action");
            }
            else if (rbEarfcnCommand.Checked)
            {
                CommonUtilities.WriteConnectionManagerKeyToRegistry("Pre Connect Options", "Only send AT command");
            }
            else if (rbOnlyScript.Checked)
            {
                CommonUtilities.WriteConnectionManagerKeyToRegistry("Pre Connect Options", "Only Run Config Script");
            }
            else
            {
                CommonUtilities.WriteConnectionManagerKeyToRegistry("Pre Connect Options", "Send AT command Run Config Script");
            }
        }

        private void bSendAtCommand_Click(object sender, EventArgs e)
        {
            // Blank or whitespace-only input is ignored.
            if (tbATCommand.Text.Trim() != "")
            {
                // Replace 'secondary' double quote char by a primary one
                this.tbATCommand.Text = this.tbATCommand.Text.Replace('“', '"');
                this.tbATCommand.Text = this.tbATCommand.Text.Replace('”', '"');

                // disable sending AT commands
                bSendAtCommand.Enabled = false;

                // save command in history (for up-down arrow option)
                m_userCommandsHistory.Add(this.tbATCommand.Text);
                // Placing the cursor past the end makes the next Up arrow recall this command.
                m_commandIndex = m_userCommandsHistory.Count;

                // Send the at commands
                m_mainFrm.sendAtCommand(this.tbATCommand.Text);
                this.tbATCommand.Text = "";

            }
        }

        private void tbATCommand_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter sends only while the button is enabled, so a second command cannot go out
            // before updateAtCommButtHandler enables the button again.
            if (bSendAtCommand.Enabled == true)
            {
                if (e.KeyChar == (char)Keys.Enter)
                {
                    bSendAtCommand_Click(this, null);
                }
            }
        }

        private void tbATCommand_KeyDown(object sender, KeyEventArgs e)
        {
            // History walk: with [a, b] and index 2, Up shows b (index 1) and then a (index 0).
            // Down shows the entry at the current index and then advances, and stops once the
            // index reaches Count.
            if (e.KeyValue == 38) // Up arrow key
            {
                if (m_commandIndex > 0)
                    this.tbATCommand.Text = m_userCommandsHistory[--m_commandIndex];
                else
                    e.Handled = false;
            }
            else if (e.KeyValue == 40) // Down arrow key
            {
                if (m_commandIndex < m_userCommandsHistory.Count)
                    this.tbATCommand.Text = m_userCommandsHistory[m_commandIndex++];
                else
                    e.Handled = false;
            }
        }

        public void invoke_addToLogListBox(string log)
        {
            // Queues addToLogListBox on the UI thread so code on other threads can log replies.
            this.BeginInvoke(new addToLogListBoxDelegate(this.addToLogListBox), new object[] { log });
        }

        public void addToLogListBox(string log)
        {
            try
            {
                // BeginUpdate and EndUpdate batch the redraw while the item is added and the view
                // is repositioned; any exception is swallowed.
                lbCommandsLog.BeginUpdate();
                lbCommandsLog.Items.Add(log);
                if (m_atPaneIndexLocation >= lbCommandsLog.Items.Count)
                    m_atPaneIndexLocation = -1; // The answer is no longer in the pane.
                // In follow mode the view jumps to the newest line; otherwise the line the user
                // scrolled to is selected, which keeps it in view.
                if (m_atPaneIndexLocation == -1)
                    lbCommandsLog.TopIndex = lbCommandsLog.Items.Count - 1;
                else
                    lbCommandsLog.SetSelected(m_atPaneIndexLocation, true);
                lbCommandsLog.EndUpdate();
            }
            catch (Exception)
            {
            }
        }

        private void lbCommandsLog_Scrolled(object sender, ScrollEventArgs e)
        {
            // Scrolling to a position inside the list pins the view there; a value at or past
            // Count returns to follow mode.
            if (e.NewValue < lbCommandsLog.Items.Count)
                m_atPaneIndexLocation = e.NewValue;
            else
                m_atPaneIndexLocation = -1;
        }

        private void clearToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Clearing leaves m_atPaneIndexLocation as it is; addToLogListBox resets it to -1 once
            // it is out of range.
            lbCommandsLog.BeginUpdate();
            lbCommandsLog.Items.Clear();
            lbCommandsLog.EndUpdate();
            
        }

        private void lbCommandsLog_MouseDown(object sender, MouseEventArgs e)
        {
            // Check which control button was pressed.
            if (e.Button == MouseButtons.Right)
            {
                // Set the SelectedIndex to the index of the item that was right-clicked.
                int index = this.lbCommandsLog.IndexFromPoint(e.X, e.Y);
                // Right-clicking outside the current selection replaces it with the clicked line;
                // right-clicking inside it keeps the multi-line selection for copying.
                if (index >= 0)
                {
                    // Check to see if the selectedIndices already contains the
                    // precent index.  
                    if (!this.lbCommandsLog.SelectedIndices.Contains(index))
                    {
                        this.lbCommandsLog.ClearSelected();
                        this.lbCommandsLog.SelectedIndex = index;
                    }
                    else
                    {
                        // Leave the SelectedIndex alone.
                    }
                }

                // Only one of the two copy items is shown, chosen by how many lines are selected.
                if (this.lbCommandsLog.SelectedIndices.Count > 1)
                {
                    this.toolStripCopyLine.Visible = false;
                    this.toolStripCopySelected.Visible = true;
                }
                else
                {
                    this.toolStripCopyLine.Visible = true;
                    this.toolStripCopySelected.Visible = false;
                }

                this.contextMenuLBox.Show(this.lbCommandsLog, e.Location);
            }
        }

        private void toolStripCopyLine_Click(object sender, EventArgs e)
        {
            // The clipboard is cleared first, so it is left empty when there is no selection or
            // the line is blank.
            Clipboard.Clear();
            
            if (this.lbCommandsLog.SelectedItem == null)
                return;

            string str = this.lbCommandsLog.SelectedItem.ToString();

            if (str.Trim() == string.Empty)
                return;

            // SetDataObject retries up to 5 times, 100 ms apart, while the clipboard is busy, and
            // false means the data is not kept after the application exits; failures are ignored.
            try
            {
                // Place text onto the clipboard
                Clipboard.SetDataObject(str, false, 5, 100);
            }
            catch (Exception)
            {
            }
        }

        private void toolStripCopySelected_Click(object sender, EventArgs e)
        {
            Clipboard.Clear();

            StringBuilder logs = new StringBuilder();

            // Returns with an empty clipboard when nothing is selected.
            if (this.lbCommandsLog.SelectedItem == null)
                return;

            for (int i = 0; i < this.lbCommandsLog.SelectedItems.Count; i++)
            {
                if (this.lbCommandsLog.SelectedItems[i] != null)
                {
                    // Each selected line is trimmed and ended with a newline.
                    logs.Append(this.lbCommandsLog.SelectedItems[i].ToString().Trim());
                    logs.Append(System.Environment.NewLine);
                }
            }

            if (logs.Length <= 0)
                return;

            try
            {
                // Place text onto the clipboard
                Clipboard.SetDataObject(logs.ToString(), false, 5, 100);
            }
            catch (Exception)
            {
            }
        }

        private void toolStripCopyAll_Click(object sender, EventArgs e)
        {
            // Copies every log line to the clipboard, trimmed and ended with a newline; with an
            // empty log the clipboard stays cleared. Any exception, such as the cast failing on a
            // non-string item, is swallowed.
            try
            {
                Clipboard.Clear();
                StringBuilder log = new StringBuilder();

                // Place text onto the clipboard
                this.lbCommandsLog.BeginUpdate();
                foreach (string s in this.lbCommandsLog.Items)
                {
                    // Lines that start with a null character are left out of the copy.
                    if (s.StartsWith("\0", StringComparison.Ordinal))
                        continue;

                    log.Append(s.ToString().Trim());
                    log.Append(System.Environment.NewLine);
                }
                this.lbCommandsLog.EndUpdate();

                Clipboard.Clear();

                if (log.Length > 0)
                {
                    Clipboard.SetText(log.ToString());
                }
            }
            catch (Exception)
            {
            }
        }

        private string formatIPv4StatisticsForDisplay(double value)
        {
            // Shortens a number with an M or k suffix. Above 1,000,000 it is divided by 1,000,000
            // and given 3, 2, 1 or 0 decimals as the quotient passes 10,000, 100,000 and
            // 1,000,000. Above 10,000 it is divided by 1,000 and given one decimal. Anything else
            // is printed as it is.
            string formatStr = "";
            
            // Examples: 2,500,000 becomes 2.5 and prints "2.500M"; 50,000 prints "50.0k"; 5,000
            // prints "5000".
            if (value > 1000 * 1000)
            {
                value = value / (1000 * 1000);

                if (value > 1000 * 1000)
                {
                    formatStr = value.ToString("#,##") + " M";
                }
                else if (value > 1000 * 100)
                {
                    formatStr = value.ToString("#,##.0") + "M";
                }
                else if (value > 1000 * 10)
                {
                        formatStr = value.ToString("#,##.00") + "M";
                }
                else
                {
                        formatStr = value.ToString("#,##.000") + "M";
                }
            }
            else if (value > 1000 * 10)
            {
                value = value / (1000);
                formatStr = value.ToString("#,##.0") + "k";
            }
            else
            {
                formatStr = value.ToString();
            }

            return formatStr;
        }

        /// <summary>
        /// Sets up the throughput chart once: gradient backgrounds based on the main form's colour,
        /// a hidden X scale up to 360, and two overlaid bar series, DL in red and UL in green, fed
        /// by m_dlThroughputList and m_ulThroughputList.
        /// </summary>
        private void CreateThroughputGraph()
        {
            int fontSize = 30;
            GraphPane pane = zgThroughput.GraphPane;
            pane.Fill = new Fill(Color.White, m_mainFrm.BackColor, 45.0f);
            pane.Chart.Fill = new Fill(Color.White, m_mainFrm.BackColor, -45.0f);
            pane.Title.Text = "Throughput";
            pane.Title.FontSpec.Size = fontSize;
            pane.YAxis.Title.Text = "kbp/s";
            pane.YAxis.MajorGrid.IsVisible = true;
            pane.YAxis.MajorGrid.Color = Color.Gray;
            pane.YAxis.Scale.Min = 0.0;
            pane.YAxis.Scale.FontSpec.Size = fontSize;
            pane.YAxis.Title.FontSpec.Size = fontSize;
            pane.YAxis.MajorTic.IsAllTics = true;
            pane.YAxis.MinorTic.IsAllTics = true;
            // Placeholder caption; UpdateGraph replaces it with the max, DL and UL figures on each
            // update.
            pane.XAxis.Title.Text = "(Max: 0.0 kbps) DL: 0.0 kbps UL: 0.0 kbps";
            pane.XAxis.MajorGrid.IsVisible = true;
            pane.XAxis.MajorGrid.Color = Color.Gray;
            pane.XAxis.Title.FontSpec.Size = fontSize;

            pane.XAxis.Scale.IsVisible = false;
            // LinearAsOrdinal places points by position rather than by X value, so bars stay
            // evenly spaced whatever the connection-time values are.
            pane.XAxis.Type = AxisType.LinearAsOrdinal;
            pane.XAxis.AxisGap = 0;
            pane.XAxis.Scale.Max = 360;

            // Each list keeps only the newest 360 points and drops the oldest when full, matching
            // the X scale maximum.
            m_ulThroughputList = new RollingPointPairList(360);
            m_dlThroughputList = new RollingPointPairList(360);

            // A starting (0, 0) point gives each series an initial entry.
            m_ulThroughputList.Add(0, 0);
            m_dlThroughputList.Add(0, 0);

            // Overlay draws the two series at the same positions, one over the other, instead of
            // side by side.
            pane.BarSettings.Type = BarType.Overlay;
            pane.BarSettings.MinBarGap = 0;
            pane.BarSettings.MinClusterGap = 0;
            pane.BarSettings.ClusterScaleWidthAuto = false;

            BarItem dlBarItem = pane.AddBar("DL", m_dlThroughputList, Color.Red);
            BarItem ulBarItem = pane.AddBar("UL", m_ulThroughputList, Color.Green);
            dlBarItem.Bar.Fill = new Fill(Color.Red, Color.Transparent, 45.0f);
            ulBarItem.Bar.Fill = new Fill(Color.Green, Color.Transparent, -45.0f);
            dlBarItem.Bar.Border.IsVisible = false;
            ulBarItem.Bar.Border.IsVisible = false;

            //set same font for legend of graph as the other labels
            dlBarItem.Label.FontSpec = pane.XAxis.Title.FontSpec;
            // The legend labels share the X axis title's FontSpec object, so they use the same
            // size.
            ulBarItem.Label.FontSpec = pane.XAxis.Title.FontSpec;

            // AxisChange recalculates the axis ranges after the setup.
            zgThroughput.AxisChange();
        }

        /// <summary>
        /// Appends one sample for each update, using the connection time in seconds as X. It then
        /// updates the running maximum, rewrites the caption, rescales the axes and redraws.
        /// </summary>
        private void UpdateGraph(ulong x, double dl, double ul)
        {
            // update max value
            if (this.m_maxThroughput < dl)
            {
                this.m_maxThroughput = dl;
            }
            if (this.m_maxThroughput < ul)
            {
                this.m_maxThroughput = ul;
            }

            m_ulThroughputList.Add(x, ul);
            m_dlThroughputList.Add(x, dl);

            // Example: dl 50,000 and ul 5,000 with an earlier maximum of 80,000 give "(Max:
            // 80.0kbp/s) DL: 50.0kbp/s UL: 5000bp/s".
            string maxStr = "(Max: " + this.formatIPv4StatisticsForDisplay(this.m_maxThroughput) + "bp/s)";
            string dlStr = " DL: " + this.formatIPv4StatisticsForDisplay(dl) + "bp/s";
            string ulStr = " UL: " + this.formatIPv4StatisticsForDisplay(ul) + "bp/s";
            zgThroughput.GraphPane.XAxis.Title.Text = maxStr + dlStr + ulStr;

            zgThroughput.AxisChange();
            // Invalidate schedules a repaint with the new data.
            zgThroughput.Invalidate();
        }

        private void tDlEarfcn_KeyPress(object sender, KeyPressEventArgs e)
        {
            int numVal = 0;

            // Rejects every key except single digits and backspace (char 8), so typing can add
            // only digits to the box.
            if (e.KeyChar != (char)8 && !Int32.TryParse(e.KeyChar.ToString(), out numVal))
            {
                e.Handled = true;
            }
        }

        public bool isLegalDlEarfcnValues()
        {
            // Empty text is illegal; otherwise the value must fall inside a band range of
            // m_dlChannels.
            if(tDlEarfcn.Text == "")
                return false;

            int dlChannelIndx = getChannelIndex(Convert.ToInt32(tDlEarfcn.Text));

            if (dlChannelIndx == -1)
            {
                return false;
            }

            return true;
        }

        private void tDlEarfcn_Validating(object sender, CancelEventArgs e)
        {
            // Cancelling keeps focus in the box, after the message, until a value inside a known
            // band range is entered.
            if (!isLegalDlEarfcnValues())
            {
                MessageBox.Show("Illegal DL EARFCN value", "Connection Manager Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                e.Cancel = true;
            }
        }
        /// <summary>
        /// Each 300 ms tick rotates the PLMN text left by one character. For example, "ABC" is
        /// padded to "ABC    ", becomes "BC    A", then "C    AB", and so on, wrapping round
        /// through the four padding spaces.
        /// </summary>
        private void tScrollPlmnName_Tick(object sender, EventArgs e)
        {
            if (m_scrollPlmn == null)
            {
                m_scrollPlmn = lPLMN.Text + "    ";
            }

            m_scrollPlmn = m_scrollPlmn.Substring(1, m_scrollPlmn.Length - 1) + m_scrollPlmn.Substring(0, 1);
            lPLMN.Text = m_scrollPlmn;
        }

        private void setPlmnModeText(string newText)
        {
            // Dropping the rotating copy makes the next tick start from the new text.
            m_scrollPlmn = null;
            lPLMN.Text = newText;

            // Names longer than 20 characters scroll; shorter ones stop the timer and stay as they
            // are set.
            if (lPLMN.Text.Length > 20)
            {
                tScrollPlmnName.Enabled = true;
            }
            else
            {
                tScrollPlmnName.Enabled = false;
            }
        }

        /*
         * Retreives text from graphic user
         */
        public string AtCommandsPaneText
        {
            get
            {
                // Log lines are joined with no separator between them.
                StringBuilder sbComands = new StringBuilder();

                foreach (String s in this.lbCommandsLog.Items)
                    sbComands.Append(s);

                return sbComands.ToString();
            }
        }

        /*
         * Retreives connection info form screen shots
         */
        public Image ScreenShots
        {
            get
            {
                // Captures the whole window once for each tab page and returns the shots side by
                // side in one bitmap, or null if no capture succeeded.
                List<Bitmap> shots = new List<Bitmap>();

                bool visible = this.Visible;
                bool topMost = this.TopMost;
                // A hidden form is shown for the capture, since the copy is taken from the screen.
                if (!visible) this.Show();
                // TopMost stops other windows from covering the area copied from the screen; both
                // it and the form's visibility are restored afterwards.
                this.TopMost = true;

                int currentTabIndex = this.tabControl1.SelectedIndex;

                int totalWidth = 0, maxHeight = 0;

                for (int i = 0; i < this.tabControl1.TabCount; i++)
                {
                    // A tab whose capture throws is skipped, and the remaining tabs are still
                    // captured.
                    try
                    {
                        this.tabControl1.SelectedIndex = i;
                        // Refresh repaints the newly selected page before its pixels are copied.
                        this.Refresh();

                        Rectangle r = this.Bounds;
                        Bitmap shot = new Bitmap(r.Width, r.Height);
                        Graphics g = Graphics.FromImage(shot);
                        try
                        {
                            // Copies the form's screen rectangle, frame included, into the bitmap.
                            g.CopyFromScreen(new Point(r.Left, r.Top), Point.Empty, r.Size);
                        }
                        finally
                        {
                            g.Dispose();
                        }
                        shots.Add(shot);
                        totalWidth += shot.Width;
                        // The widths of all shots are summed and the tallest height is kept, which
                        // sizes the combined image.
                        maxHeight = (shot.Height > maxHeight) ? shot.Height : maxHeight;
                    }
                    catch (Exception)
                    {
                    }
                }

                // Restores the tab the user had selected.
                this.tabControl1.SelectedIndex = currentTabIndex;
                if (!visible) this.Hide();
                this.TopMost = topMost;

                if (totalWidth > 0 && maxHeight > 0)
                {
                    Bitmap connectionInfo = new Bitmap(totalWidth, maxHeight);
                    Graphics g = Graphics.FromImage(connectionInfo);
                    try
                    {
                        // Black shows wherever a shot is shorter than the tallest one.
                        g.Clear(Color.Black);
                        int offset = 0;
                        foreach (Bitmap shot in shots)
                        {
                            g.DrawImage(shot, new Point(offset, 0));
                            offset += shot.Width;
                            // Each shot is disposed once drawn; the caller owns the returned
                            // bitmap.
                            shot.Dispose();
                        }
                    }
                    finally
                    {
                        g.Dispose();
                    }
                    return connectionInfo;
                }

                return null;
            }
        }
        /*
         * Windows session end event
         */
        protected override void WndProc(ref Message message)
        {
            const int WM_QUERYENDSESSION = 0x0011;

            // WM_QUERYENDSESSION is sent when Windows asks whether the session may end. Setting
            // the quit flag lets ExtendedInfoForm_FormClosing allow the close instead of
            // cancelling it.
            if (message.Msg == WM_QUERYENDSESSION)
            {
                MainForm.m_quitApplication = true;
            }

            // Every message, including this one, is still passed to the base handler.
            base.WndProc(ref message);
        }

        /// <summary>
        /// Enables APN1's IP type, name and auth checkbox together with the APN checkbox. Checking
        /// restores the saved auth choice. Unchecking forces auth off, which in turn clears the
        /// host flag through cbAuth1_CheckedChanged.
        /// </summary>
        private void cbApn1_CheckedChanged(object sender, EventArgs e)
        {
            cmbApn1IP.Enabled = cbApn1.Checked;
            tApn1Name.Enabled = cbApn1.Checked;
            cbAuth1.Enabled = cbApn1.Checked;


            if (cbApn1.Checked)
            {
                string savedAuth1 = CommonUtilities.ReadConnectionManagerKeyFromRegistry("apn1 auth selected");
                if (savedAuth1 != null)
                {
                    cbAuth1.Checked = Convert.ToBoolean(savedAuth1.ToLower());
                }
                else
                {
                    cbAuth1.Checked = false;
                }
            }
            else
            {
                cbAuth1.Checked = false;
            }
            // The APN flag is written on every change, including changes made while the
            // constructor loads.
            CommonUtilities.WriteConnectionManagerKeyToRegistry("apn1 selected", cbApn1.Checked.ToString());

        }

        /// <summary>
        /// Same pattern as cbApn1_CheckedChanged, for APN2, and it also enables cbHostName2.
        /// </summary>
        private void cbApn2_CheckedChanged(object sender, EventArgs e)
        {
            cmbApn2IP.Enabled = cbApn2.Checked;
            tApn2Name.Enabled = cbApn2.Checked;
            cbAuth2.Enabled = cbApn2.Checked;
            cbHostName2.Enabled = cbApn2.Checked;
            cbHostName2.Enabled = cbApn2.Checked;

            if (cbApn2.Checked)
            {
                string savedAuth2 = CommonUtilities.ReadConnectionManagerKeyFromRegistry("apn2 auth selected");
                if (savedAuth2 != null)
                {
                    cbAuth2.Checked = Convert.ToBoolean(savedAuth2.ToLower());
                }
                else
                {
                    cbAuth2.Checked = false;
                }
            }
            else
            {
                cbAuth2.Checked = false;
            }
            
            CommonUtilities.WriteConnectionManagerKeyToRegistry("apn2 selected", cbApn2.Checked.ToString());
        }

        /*
         * sets Apn parameters into the input strings
         */
        public bool getAPNParameters(int apnNum, out string defIP, out string defApnName)
        {
            // The outputs start empty, so callers get empty strings whenever false is returned.
            // True comes back only when that APN's checkbox is on, with the cached IP type and the
            // name text; an apnNum other than 1 or 2 returns false.
            defIP = "";
            defApnName = "";

            switch (apnNum)
            {
                case 1:
                    if (this.cbApn1.Checked)
                    {
                        defIP = m_apn1IP;
                        defApnName = this.tApn1Name.Text;
                        return true;
                    }
                    break;
                case 2:
                    if (this.cbApn2.Checked)
                    {
                        defIP = m_apn2IP;
                        defApnName = this.tApn2Name.Text;
                        return true;
                    }
                    break;
            }

            return false;
        }

        /*
         * sets APN authentication parameters into the input strings
         */
        public bool getAPNAuthParameters( int apnNum, out string authType, out string userName, out string password, out string hostName)
        {
            // Auth settings are returned only when authentication is on for that APN, and the host
            // name stays empty unless its own checkbox is checked.
            authType = "";
            userName = "";
            password = "";
            hostName = "";

            switch (apnNum)
            {
                case 1:
                    if (this.cbAuth1.Checked)
                    {
                        authType = m_auth1Type;
                        userName = this.tUserName1.Text;
                        password = this.tPassword1.Text;
                        if (cbHostName1.Checked)
                        {
                            hostName = this.tHostName1.Text;
                        }
                        return true;
                    }
                    break;
                case 2:
                    if (this.cbAuth2.Checked)
                    {
                        authType = m_auth2Type;
                        userName = this.tUserName2.Text;
                        password = this.tPassword2.Text;
                        if (cbHostName2.Checked)
                        {
                            hostName = this.tHostName2.Text;
                        }
                        return true;
                    }
                    break;
            }

            return false;
        }

        private void cmbApn1IP_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Keeps the cached IP type current and writes it to the registry.
            m_apn1IP = cmbApn1IP.Text;
            CommonUtilities.WriteConnectionManagerKeyToRegistry("apn1 ip type",cmbApn1IP.Text);

        }

        private void cmbApn2IP_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_apn2IP = cmbApn2IP.Text;
            CommonUtilities.WriteConnectionManagerKeyToRegistry("apn2 ip type",cmbApn2IP.Text);
        }

        private void tApn1Name_TextChanged(object sender, EventArgs e)
        {
            // Written on every text change under the key the constructor reads back.
            CommonUtilities.WriteConnectionManagerKeyToRegistry("apn1 name",tApn1Name.Text);
        }

        private void tApn2Name_TextChanged(object sender, EventArgs e)
        {
            CommonUtilities.WriteConnectionManagerKeyToRegistry("apn2 name",tApn2Name.Text);
        }

        public uint getCurrentApnIndex()
        {
            return m_currentApnIndex;
        }
        public void updateActiveApns(List<uint> apnIndexList)
        {
            // Replaces the index list with the given PDN indices; a null list leaves it empty and
            // also clears the text. Items are added without selecting one, so m_currentApnIndex
            // keeps its value until the user picks an entry.
            cmbApnIndex.Items.Clear();

            if (apnIndexList != null)
                {
                    foreach (uint item in apnIndexList)
                    {
                        cmbApnIndex.Items.Add(item);
                    }
                }
                else
                {
                    cmbApnIndex.Text = "";
                }
	      
        }

        private void cmbApnIndex_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignored while the list is empty. The text must parse as an unsigned number, as the
            // items from updateActiveApns do; the poll then fetches IP information for the new
            // index.
            if (cmbApnIndex.Items.Count > 0)
            {
                // save the PDN Index
                m_currentApnIndex = Convert.ToUInt32(cmbApnIndex.Text);

                // ask for IP information immediately
                m_mainFrm.invoke_pollPeriodicIPInfo();
            }
        }

        private void chkSignalSounds_CheckedChanged(object sender, EventArgs e)
        {
            // The flag lives on MainForm; this checkbox is not saved to the registry here.
            m_mainFrm.playSoundsOnSignalFlag = chkSignalSounds.Checked;

            // update the click already playing in thread (in order to stop)
            m_mainFrm.playSignalLevelSounds(chkSignalSounds.Checked);
        }

        /// <summary>
        /// Shows and enables APN1's auth type, user name and password together with the auth
        /// checkbox. It then restores or clears the host-name flag, the same way
        /// cbApn1_CheckedChanged handles auth.
        /// </summary>
        private void cbAuth1_CheckedChanged(object sender, EventArgs e)
        {
            cmbAuthType1.Enabled = cbAuth1.Checked;
            tUserName1.Enabled = cbAuth1.Checked;
            tPassword1.Enabled = cbAuth1.Checked;
            cmbAuthType1.Visible = cbAuth1.Checked;
            tUserName1.Visible = cbAuth1.Checked;
            tPassword1.Visible = cbAuth1.Checked;
            cbHostName1.Enabled = cbAuth1.Checked;



            if (cbAuth1.Checked)
            {
                string savedHost1 = CommonUtilities.ReadConnectionManagerKeyFromRegistry("apn1 host selected");
                if (savedHost1 != null)
                {
                    cbHostName1.Checked = Convert.ToBoolean(savedHost1.ToLower());
                }
                else
                {
                    cbHostName1.Checked = false;
                }
            }
            else
            {
                cbHostName1.Checked = false;
            }

            // The auth flag is written only while APN1 is on. This way the forced uncheck caused
            // by disabling APN1 does not overwrite the saved choice, which cbApn1_CheckedChanged
            // restores when APN1 is enabled again.
            if (cbApn1.Checked)
            {
                CommonUtilities.WriteConnectionManagerKeyToRegistry("apn1 auth selected", cbAuth1.Checked.ToString());
            }
        }

        private void cmbAuthType1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Caches the auth type for getAPNAuthParameters and writes it to the registry.
            m_auth1Type = cmbAuthType1.Text;
            CommonUtilities.WriteConnectionManagerKeyToRegistry("apn 1 auth type", cmbAuthType1.Text);
        }

        private void tUserName1_TextChanged(object sender, EventArgs e)
        {
            CommonUtilities.WriteConnectionManagerKeyToRegistry("apn 1 auth name", tUserName1.Text);
        }

        private void tPassword1_TextChanged(object sender, EventArgs e)
        {
            // Written on every text change under the key the constructor reads back.
            CommonUtilities.WriteConnectionManagerKeyToRegistry("apn 1 auth pass", tPassword1.Text);
        }

        private void tHostName1_TextChanged(object sender, EventArgs e)
        {
            CommonUtilities.WriteConnectionManagerKeyToRegistry("apn 1 auth host", tHostName1.Text);
        }

        /// <summary>
        /// Same pattern as cbAuth1_CheckedChanged, for APN2's controls and keys.
        /// </summary>
        private void cbAuth2_CheckedChanged(object sender, EventArgs e)
        {
            cmbAuthType2.Enabled = cbAuth2.Checked;
            tUserName2.Enabled = cbAuth2.Checked;
            tPassword2.Enabled = cbAuth2.Checked;
            cmbAuthType2.Visible = cbAuth2.Checked;
            tUserName2.Visible = cbAuth2.Checked;
            tPassword2.Visible = cbAuth2.Checked;
            cbHostName2.Enabled = cbAuth2.Checked;

            if (cbAuth2.Checked)
            {
                string savedHost2 = CommonUtilities.ReadConnectionManagerKeyFromRegistry("apn2 host selected");
                if (savedHost2 != null)
                {
                    cbHostName2.Checked = Convert.ToBoolean(savedHost2.ToLower());
                }
                else
                {
                    cbHostName2.Checked = false;
                }
            }
            else
            {
                cbHostName2.Checked = false;
            }

            if (cbApn2.Checked)
            {
                // Same guard as for APN1: disabling APN2 leaves the saved auth flag intact.
                CommonUtilities.WriteConnectionManagerKeyToRegistry("apn2 auth selected", cbAuth2.Checked.ToString());
            }
        }

        private void cmbAuthType2_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_auth2Type = cmbAuthType2.Text;
            CommonUtilities.WriteConnectionManagerKeyToRegistry("apn 2 auth type", cmbAuthType2.Text);
        }

        private void tUserName2_TextChanged(object sender, EventArgs e)
        {
            CommonUtilities.WriteConnectionManagerKeyToRegistry("apn 2 auth name", tUserName2.Text);
        }

        private void tPassword2_TextChanged(object sender, EventArgs e)
        {
            CommonUtilities.WriteConnectionManagerKeyToRegistry("apn 2 auth pass", tPassword2.Text);
        }

        private void tHostName2_TextChanged(object sender, EventArgs e)
        {
            CommonUtilities.WriteConnectionManagerKeyToRegistry("apn 2 auth host", tHostName2.Text);
        }

        private void cbHostName1_CheckedChanged(object sender, EventArgs e)
        {
            // The host box is shown and enabled only while its checkbox is checked.
            tHostName1.Enabled = cbHostName1.Checked;
            tHostName1.Visible = cbHostName1.Checked;

            // Written only under enabled authentication. Turning auth off unchecks this box, and
            // the guard keeps the saved host choice for cbAuth1_CheckedChanged to restore.
            if (cbAuth1.Checked)
            {
                CommonUtilities.WriteConnectionManagerKeyToRegistry("apn1 host selected", cbHostName1.Checked.ToString());
            }
        }

        private void cbHostName2_CheckedChanged(object sender, EventArgs e)
        {
            tHostName2.Enabled = cbHostName2.Checked;
            tHostName2.Visible = cbHostName2.Checked;

            // Same guard as for APN1, keyed on cbAuth2.
            if (cbAuth2.Checked)
            {
                CommonUtilities.WriteConnectionManagerKeyToRegistry("apn2 host selected",cbHostName2.Checked.ToString());
            }
        }

        private void bExRefresh_Click(object sender, EventArgs e)
        {
            // Asks the main form to refresh the extended display.
            m_mainFrm.refreshExtendedDisplay();
        }
    }
}
