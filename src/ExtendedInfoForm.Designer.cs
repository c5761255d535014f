namespace ConnectionMgr
{
    partial class ExtendedInfoForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Button bExRefresh;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExtendedInfoForm));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpConfiguration = new System.Windows.Forms.TabPage();
            this.chkSignalSounds = new System.Windows.Forms.CheckBox();
            this.gbPreConnectActions = new System.Windows.Forms.GroupBox();
            this.gbApn2Settings = new System.Windows.Forms.GroupBox();
            this.cbHostName2 = new System.Windows.Forms.CheckBox();
            this.tHostName2 = new System.Windows.Forms.TextBox();
            this.tPassword2 = new System.Windows.Forms.TextBox();
            this.tUserName2 = new System.Windows.Forms.TextBox();
            this.cmbAuthType2 = new System.Windows.Forms.ComboBox();
            this.cbAuth2 = new System.Windows.Forms.CheckBox();
            this.tApn2Name = new System.Windows.Forms.TextBox();
            this.cmbApn2IP = new System.Windows.Forms.ComboBox();
            this.cbApn2 = new System.Windows.Forms.CheckBox();
            this.rbNone = new System.Windows.Forms.RadioButton();
            this.gbApn1Settings = new System.Windows.Forms.GroupBox();
            this.cbHostName1 = new System.Windows.Forms.CheckBox();
            this.tHostName1 = new System.Windows.Forms.TextBox();
            this.tPassword1 = new System.Windows.Forms.TextBox();
            this.tUserName1 = new System.Windows.Forms.TextBox();
            this.cmbAuthType1 = new System.Windows.Forms.ComboBox();
            this.cbAuth1 = new System.Windows.Forms.CheckBox();
            this.tApn1Name = new System.Windows.Forms.TextBox();
            this.cmbApn1IP = new System.Windows.Forms.ComboBox();
            this.cbApn1 = new System.Windows.Forms.CheckBox();
            this.lConfigFreq = new System.Windows.Forms.Label();
            this.lConfigBand = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.rbEarfcnAndScript = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.rbOnlyScript = new System.Windows.Forms.RadioButton();
            this.tDlEarfcn = new System.Windows.Forms.TextBox();
            this.rbEarfcnCommand = new System.Windows.Forms.RadioButton();
            this.cbPreConnectActions = new System.Windows.Forms.CheckBox();
            this.tpExtendedData = new System.Windows.Forms.TabPage();
            this.zgThroughput = new ZedGraph.ZedGraphControl();
            this.gbActivity = new System.Windows.Forms.GroupBox();
            this.label10 = new System.Windows.Forms.Label();
            this.lTxLimitation = new System.Windows.Forms.Label();
            this.lRxLimitation = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.lSentRate = new System.Windows.Forms.Label();
            this.lReceivedRate = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.lBytesSent = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.lBytesReceived = new System.Windows.Forms.Label();
            this.lSentRcvLable = new System.Windows.Forms.Label();
            this.gbInformation = new System.Windows.Forms.GroupBox();
            this.tbIPV6Address = new System.Windows.Forms.TextBox();
            this.tbIPAddress = new System.Windows.Forms.TextBox();
            this.cmbApnIndex = new System.Windows.Forms.ComboBox();
            this.lTransMode = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.lEarfcn = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.lSinr = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.lBandWidth = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.lCellId = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.lRsrq = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lAPN = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.pbRoaming = new System.Windows.Forms.PictureBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.lFrequency = new System.Windows.Forms.Label();
            this.lPLMN = new System.Windows.Forms.Label();
            this.lband = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lRsrp = new System.Windows.Forms.Label();
            this.lBandCaption = new System.Windows.Forms.Label();
            this.lbRSRP = new System.Windows.Forms.Label();
            this.lConnectionStatus = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lConnectionTime = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.tpAtCommands = new System.Windows.Forms.TabPage();
            this.gbAdvancedInformation = new System.Windows.Forms.GroupBox();
            this.tbATCommand = new System.Windows.Forms.TextBox();
            this.bSendAtCommand = new System.Windows.Forms.Button();
            this.lbCommandsLog = new CommonUtilities.ScrollingListBox();
            this.contextMenuLBox = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripCopyLine = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripCopySelected = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripCopyAll = new System.Windows.Forms.ToolStripMenuItem();
            this.clearWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tpSMSMessages = new System.Windows.Forms.TabPage();
            this.ucSmsMessages = new ucSmsWindow();
            this.pincode = new System.Windows.Forms.TabPage();
            this.tScrollPlmnName = new System.Windows.Forms.Timer(this.components);
            bExRefresh = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tpConfiguration.SuspendLayout();
            this.gbPreConnectActions.SuspendLayout();
            this.gbApn2Settings.SuspendLayout();
            this.gbApn1Settings.SuspendLayout();
            this.tpExtendedData.SuspendLayout();
            this.gbActivity.SuspendLayout();
            this.gbInformation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbRoaming)).BeginInit();
            this.tpAtCommands.SuspendLayout();
            this.gbAdvancedInformation.SuspendLayout();
            this.contextMenuLBox.SuspendLayout();
            this.tpSMSMessages.SuspendLayout();
            this.SuspendLayout();
            // 
            // bExRefresh
            // 
            bExRefresh.AutoSize = true;
            bExRefresh.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            bExRefresh.Image = ((System.Drawing.Image)(resources.GetObject("bExRefresh.Image")));
            bExRefresh.Location = new System.Drawing.Point(341, 8);
            bExRefresh.Name = "bExRefresh";
            bExRefresh.Size = new System.Drawing.Size(38, 38);
            bExRefresh.TabIndex = 43;
            bExRefresh.UseVisualStyleBackColor = true;
            bExRefresh.Click += new System.EventHandler(this.bExRefresh_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tpConfiguration);
            this.tabControl1.Controls.Add(this.tpExtendedData);
            this.tabControl1.Controls.Add(this.tpAtCommands);
            this.tabControl1.Controls.Add(this.tpSMSMessages);
            this.tabControl1.Controls.Add(this.pincode);
            this.tabControl1.Location = new System.Drawing.Point(12, -1);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(413, 458);
            this.tabControl1.TabIndex = 16;
            // 
            // tpConfiguration
            // 
            this.tpConfiguration.Controls.Add(this.chkSignalSounds);
            this.tpConfiguration.Controls.Add(this.gbPreConnectActions);
            this.tpConfiguration.Controls.Add(this.cbPreConnectActions);
            this.tpConfiguration.Location = new System.Drawing.Point(4, 22);
            this.tpConfiguration.Name = "tpConfiguration";
            this.tpConfiguration.Padding = new System.Windows.Forms.Padding(3);
            this.tpConfiguration.Size = new System.Drawing.Size(405, 432);
            this.tpConfiguration.TabIndex = 1;
            this.tpConfiguration.Text = "Configuration";
            this.tpConfiguration.UseVisualStyleBackColor = true;
            // 
            // chkSignalSounds
            // 
            this.chkSignalSounds.AutoSize = true;
            this.chkSignalSounds.Location = new System.Drawing.Point(20, 386);
            this.chkSignalSounds.Name = "chkSignalSounds";
            this.chkSignalSounds.Size = new System.Drawing.Size(175, 16);
            this.chkSignalSounds.TabIndex = 46;
            this.chkSignalSounds.Text = "Turn On Signal Strength Sounds";
            this.chkSignalSounds.UseVisualStyleBackColor = true;
            this.chkSignalSounds.CheckedChanged += new System.EventHandler(this.chkSignalSounds_CheckedChanged);
            // 
            // gbPreConnectActions
            // 
            this.gbPreConnectActions.Controls.Add(this.gbApn2Settings);
            this.gbPreConnectActions.Controls.Add(this.rbNone);
            this.gbPreConnectActions.Controls.Add(this.gbApn1Settings);
            this.gbPreConnectActions.Controls.Add(this.lConfigFreq);
            this.gbPreConnectActions.Controls.Add(this.lConfigBand);
            this.gbPreConnectActions.Controls.Add(this.label20);
            this.gbPreConnectActions.Controls.Add(this.label21);
            this.gbPreConnectActions.Controls.Add(this.rbEarfcnAndScript);
            this.gbPreConnectActions.Controls.Add(this.label2);
            this.gbPreConnectActions.Controls.Add(this.rbOnlyScript);
            this.gbPreConnectActions.Controls.Add(this.tDlEarfcn);
            this.gbPreConnectActions.Controls.Add(this.rbEarfcnCommand);
            this.gbPreConnectActions.Location = new System.Drawing.Point(9, 33);
            this.gbPreConnectActions.Name = "gbPreConnectActions";
            this.gbPreConnectActions.Size = new System.Drawing.Size(375, 347);
            this.gbPreConnectActions.TabIndex = 45;
            this.gbPreConnectActions.TabStop = false;
            this.gbPreConnectActions.Tag = "";
            this.gbPreConnectActions.Text = "Pre Connect Actions:";
            // 
            // gbApn2Settings
            // 
            this.gbApn2Settings.Controls.Add(this.cbHostName2);
            this.gbApn2Settings.Controls.Add(this.tHostName2);
            this.gbApn2Settings.Controls.Add(this.tPassword2);
            this.gbApn2Settings.Controls.Add(this.tUserName2);
            this.gbApn2Settings.Controls.Add(this.cmbAuthType2);
            this.gbApn2Settings.Controls.Add(this.cbAuth2);
            this.gbApn2Settings.Controls.Add(this.tApn2Name);
            this.gbApn2Settings.Controls.Add(this.cmbApn2IP);
            this.gbApn2Settings.Controls.Add(this.cbApn2);
            this.gbApn2Settings.Location = new System.Drawing.Point(11, 252);
            this.gbApn2Settings.Name = "gbApn2Settings";
            this.gbApn2Settings.Size = new System.Drawing.Size(358, 83);
            this.gbApn2Settings.TabIndex = 54;
            this.gbApn2Settings.TabStop = false;
            this.gbApn2Settings.Text = "APN #2 Settings:";
            // 
            // cbHostName2
            // 
            this.cbHostName2.AutoSize = true;
            this.cbHostName2.Location = new System.Drawing.Point(11, 64);
            this.cbHostName2.Name = "cbHostName2";
            this.cbHostName2.Size = new System.Drawing.Size(149, 16);
            this.cbHostName2.TabIndex = 62;
            this.cbHostName2.Text = "Authentication Host Name:";
            this.cbHostName2.UseVisualStyleBackColor = true;
            this.cbHostName2.CheckedChanged += new System.EventHandler(this.cbHostName2_CheckedChanged);
            // 
            // tHostName2
            // 
            this.tHostName2.Enabled = false;
            this.tHostName2.Location = new System.Drawing.Point(164, 62);
            this.tHostName2.MaxLength = 100;
            this.tHostName2.Name = "tHostName2";
            this.tHostName2.ShortcutsEnabled = false;
            this.tHostName2.Size = new System.Drawing.Size(95, 22);
            this.tHostName2.TabIndex = 61;
            this.tHostName2.Visible = false;
            this.tHostName2.TextChanged += new System.EventHandler(this.tHostName2_TextChanged);
            // 
            // tPassword2
            // 
            this.tPassword2.Enabled = false;
            this.tPassword2.Location = new System.Drawing.Point(267, 38);
            this.tPassword2.MaxLength = 100;
            this.tPassword2.Name = "tPassword2";
            this.tPassword2.ShortcutsEnabled = false;
            this.tPassword2.Size = new System.Drawing.Size(84, 22);
            this.tPassword2.TabIndex = 60;
            this.tPassword2.Text = "Password";
            this.tPassword2.Visible = false;
            this.tPassword2.TextChanged += new System.EventHandler(this.tPassword2_TextChanged);
            // 
            // tUserName2
            // 
            this.tUserName2.Enabled = false;
            this.tUserName2.Location = new System.Drawing.Point(175, 38);
            this.tUserName2.MaxLength = 100;
            this.tUserName2.Name = "tUserName2";
            this.tUserName2.ShortcutsEnabled = false;
            this.tUserName2.Size = new System.Drawing.Size(84, 22);
            this.tUserName2.TabIndex = 59;
            this.tUserName2.Text = "UserName";
            this.tUserName2.Visible = false;
            this.tUserName2.TextChanged += new System.EventHandler(this.tUserName2_TextChanged);
            // 
            // cmbAuthType2
            // 
            this.cmbAuthType2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAuthType2.Enabled = false;
            this.cmbAuthType2.FormattingEnabled = true;
            this.cmbAuthType2.Items.AddRange(new object[] {
            "PAP",
            "CHAP"});
            this.cmbAuthType2.Location = new System.Drawing.Point(104, 38);
            this.cmbAuthType2.Name = "cmbAuthType2";
            this.cmbAuthType2.Size = new System.Drawing.Size(63, 20);
            this.cmbAuthType2.TabIndex = 58;
            this.cmbAuthType2.Visible = false;
            this.cmbAuthType2.SelectedIndexChanged += new System.EventHandler(this.cmbAuthType2_SelectedIndexChanged);
            // 
            // cbAuth2
            // 
            this.cbAuth2.AutoSize = true;
            this.cbAuth2.Location = new System.Drawing.Point(11, 40);
            this.cbAuth2.Name = "cbAuth2";
            this.cbAuth2.Size = new System.Drawing.Size(95, 16);
            this.cbAuth2.TabIndex = 57;
            this.cbAuth2.Text = "Authentication:";
            this.cbAuth2.UseVisualStyleBackColor = true;
            this.cbAuth2.CheckedChanged += new System.EventHandler(this.cbAuth2_CheckedChanged);
            // 
            // tApn2Name
            // 
            this.tApn2Name.Enabled = false;
            this.tApn2Name.Location = new System.Drawing.Point(145, 14);
            this.tApn2Name.MaxLength = 100;
            this.tApn2Name.Name = "tApn2Name";
            this.tApn2Name.ShortcutsEnabled = false;
            this.tApn2Name.Size = new System.Drawing.Size(207, 22);
            this.tApn2Name.TabIndex = 56;
            this.tApn2Name.Text = "defualt";
            this.tApn2Name.TextChanged += new System.EventHandler(this.tApn2Name_TextChanged);
            // 
            // cmbApn2IP
            // 
            this.cmbApn2IP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbApn2IP.Enabled = false;
            this.cmbApn2IP.FormattingEnabled = true;
            this.cmbApn2IP.Items.AddRange(new object[] {
            "IP",
            "IPV6",
            "IPV4V6"});
            this.cmbApn2IP.Location = new System.Drawing.Point(71, 14);
            this.cmbApn2IP.Name = "cmbApn2IP";
            this.cmbApn2IP.Size = new System.Drawing.Size(65, 20);
            this.cmbApn2IP.TabIndex = 55;
            this.cmbApn2IP.SelectedIndexChanged += new System.EventHandler(this.cmbApn2IP_SelectedIndexChanged);
            // 
            // cbApn2
            // 
            this.cbApn2.AutoSize = true;
            this.cbApn2.Location = new System.Drawing.Point(11, 16);
            this.cbApn2.Name = "cbApn2";
            this.cbApn2.Size = new System.Drawing.Size(59, 16);
            this.cbApn2.TabIndex = 54;
            this.cbApn2.Text = "apn #2:";
            this.cbApn2.UseVisualStyleBackColor = true;
            this.cbApn2.CheckedChanged += new System.EventHandler(this.cbApn2_CheckedChanged);
            // 
            // rbNone
            // 
            this.rbNone.AutoSize = true;
            this.rbNone.Location = new System.Drawing.Point(11, 76);
            this.rbNone.Name = "rbNone";
            this.rbNone.Size = new System.Drawing.Size(48, 16);
            this.rbNone.TabIndex = 50;
            this.rbNone.TabStop = true;
            this.rbNone.Text = "None";
            this.rbNone.UseVisualStyleBackColor = true;
            // 
            // gbApn1Settings
            // 
            this.gbApn1Settings.Controls.Add(this.cbHostName1);
            this.gbApn1Settings.Controls.Add(this.tHostName1);
            this.gbApn1Settings.Controls.Add(this.tPassword1);
            this.gbApn1Settings.Controls.Add(this.tUserName1);
            this.gbApn1Settings.Controls.Add(this.cmbAuthType1);
            this.gbApn1Settings.Controls.Add(this.cbAuth1);
            this.gbApn1Settings.Controls.Add(this.tApn1Name);
            this.gbApn1Settings.Controls.Add(this.cmbApn1IP);
            this.gbApn1Settings.Controls.Add(this.cbApn1);
            this.gbApn1Settings.Location = new System.Drawing.Point(11, 162);
            this.gbApn1Settings.Name = "gbApn1Settings";
            this.gbApn1Settings.Size = new System.Drawing.Size(358, 83);
            this.gbApn1Settings.TabIndex = 49;
            this.gbApn1Settings.TabStop = false;
            this.gbApn1Settings.Text = "APN #1 Settings:";
            // 
            // cbHostName1
            // 
            this.cbHostName1.AutoSize = true;
            this.cbHostName1.Location = new System.Drawing.Point(11, 62);
            this.cbHostName1.Name = "cbHostName1";
            this.cbHostName1.Size = new System.Drawing.Size(149, 16);
            this.cbHostName1.TabIndex = 47;
            this.cbHostName1.Text = "Authentication Host Name:";
            this.cbHostName1.UseVisualStyleBackColor = true;
            this.cbHostName1.CheckedChanged += new System.EventHandler(this.cbHostName1_CheckedChanged);
            // 
            // tHostName1
            // 
            this.tHostName1.Enabled = false;
            this.tHostName1.Location = new System.Drawing.Point(164, 60);
            this.tHostName1.MaxLength = 100;
            this.tHostName1.Name = "tHostName1";
            this.tHostName1.ShortcutsEnabled = false;
            this.tHostName1.Size = new System.Drawing.Size(95, 22);
            this.tHostName1.TabIndex = 46;
            this.tHostName1.Visible = false;
            this.tHostName1.TextChanged += new System.EventHandler(this.tHostName1_TextChanged);
            // 
            // tPassword1
            // 
            this.tPassword1.Enabled = false;
            this.tPassword1.Location = new System.Drawing.Point(267, 37);
            this.tPassword1.MaxLength = 100;
            this.tPassword1.Name = "tPassword1";
            this.tPassword1.ShortcutsEnabled = false;
            this.tPassword1.Size = new System.Drawing.Size(84, 22);
            this.tPassword1.TabIndex = 45;
            this.tPassword1.Text = "Password";
            this.tPassword1.Visible = false;
            this.tPassword1.TextChanged += new System.EventHandler(this.tPassword1_TextChanged);
            // 
            // tUserName1
            // 
            this.tUserName1.Enabled = false;
            this.tUserName1.Location = new System.Drawing.Point(175, 37);
            this.tUserName1.MaxLength = 100;
            this.tUserName1.Name = "tUserName1";
            this.tUserName1.ShortcutsEnabled = false;
            this.tUserName1.Size = new System.Drawing.Size(84, 22);
            this.tUserName1.TabIndex = 44;
            this.tUserName1.Text = "UserName";
            this.tUserName1.Visible = false;
            this.tUserName1.TextChanged += new System.EventHandler(this.tUserName1_TextChanged);
            // 
            // cmbAuthType1
            // 
            this.cmbAuthType1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAuthType1.Enabled = false;
            this.cmbAuthType1.FormattingEnabled = true;
            this.cmbAuthType1.Items.AddRange(new object[] {
            "PAP",
            "CHAP"});
            this.cmbAuthType1.Location = new System.Drawing.Point(104, 37);
            this.cmbAuthType1.Name = "cmbAuthType1";
            this.cmbAuthType1.Size = new System.Drawing.Size(63, 20);
            this.cmbAuthType1.TabIndex = 43;
            this.cmbAuthType1.Visible = false;
            this.cmbAuthType1.SelectedIndexChanged += new System.EventHandler(this.cmbAuthType1_SelectedIndexChanged);
            // 
            // cbAuth1
            // 
            this.cbAuth1.AutoSize = true;
            this.cbAuth1.Location = new System.Drawing.Point(11, 39);
            this.cbAuth1.Name = "cbAuth1";
            this.cbAuth1.Size = new System.Drawing.Size(95, 16);
            this.cbAuth1.TabIndex = 42;
            this.cbAuth1.Text = "Authentication:";
            this.cbAuth1.UseVisualStyleBackColor = true;
            this.cbAuth1.CheckedChanged += new System.EventHandler(this.cbAuth1_CheckedChanged);
            // 
            // tApn1Name
            // 
            this.tApn1Name.Enabled = false;
            this.tApn1Name.Location = new System.Drawing.Point(145, 14);
            this.tApn1Name.MaxLength = 100;
            this.tApn1Name.Name = "tApn1Name";
            this.tApn1Name.ShortcutsEnabled = false;
            this.tApn1Name.Size = new System.Drawing.Size(207, 22);
            this.tApn1Name.TabIndex = 41;
            this.tApn1Name.Text = "default";
            this.tApn1Name.TextChanged += new System.EventHandler(this.tApn1Name_TextChanged);
            // 
            // cmbApn1IP
            // 
            this.cmbApn1IP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbApn1IP.Enabled = false;
            this.cmbApn1IP.FormattingEnabled = true;
            this.cmbApn1IP.Items.AddRange(new object[] {
            "IP",
            "IPV6",
            "IPV4V6"});
            this.cmbApn1IP.Location = new System.Drawing.Point(71, 14);
            this.cmbApn1IP.Name = "cmbApn1IP";
            this.cmbApn1IP.Size = new System.Drawing.Size(65, 20);
            this.cmbApn1IP.TabIndex = 5;
            this.cmbApn1IP.SelectedIndexChanged += new System.EventHandler(this.cmbApn1IP_SelectedIndexChanged);
            // 
            // cbApn1
            // 
            this.cbApn1.AutoSize = true;
            this.cbApn1.Location = new System.Drawing.Point(11, 16);
            this.cbApn1.Name = "cbApn1";
            this.cbApn1.Size = new System.Drawing.Size(59, 16);
            this.cbApn1.TabIndex = 4;
            this.cbApn1.Text = "apn #1:";
            this.cbApn1.UseVisualStyleBackColor = true;
            this.cbApn1.CheckedChanged += new System.EventHandler(this.cbApn1_CheckedChanged);
            // 
            // lConfigFreq
            // 
            this.lConfigFreq.AutoSize = true;
            this.lConfigFreq.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.lConfigFreq.Location = new System.Drawing.Point(108, 39);
            this.lConfigFreq.Name = "lConfigFreq";
            this.lConfigFreq.Size = new System.Drawing.Size(37, 13);
            this.lConfigFreq.TabIndex = 47;
            this.lConfigFreq.Text = "None";
            // 
            // lConfigBand
            // 
            this.lConfigBand.AutoSize = true;
            this.lConfigBand.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.lConfigBand.Location = new System.Drawing.Point(108, 57);
            this.lConfigBand.Name = "lConfigBand";
            this.lConfigBand.Size = new System.Drawing.Size(37, 13);
            this.lConfigBand.TabIndex = 46;
            this.lConfigBand.Text = "None";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(11, 39);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(75, 12);
            this.label20.TabIndex = 45;
            this.label20.Text = "DL Frequency:";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(11, 57);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(33, 12);
            this.label21.TabIndex = 44;
            this.label21.Text = "Band:";
            // 
            // rbEarfcnAndScript
            // 
            this.rbEarfcnAndScript.AutoSize = true;
            this.rbEarfcnAndScript.Location = new System.Drawing.Point(11, 137);
            this.rbEarfcnAndScript.Name = "rbEarfcnAndScript";
            this.rbEarfcnAndScript.Size = new System.Drawing.Size(118, 16);
            this.rbEarfcnAndScript.TabIndex = 43;
            this.rbEarfcnAndScript.TabStop = true;
            this.rbEarfcnAndScript.Text = "EARFCN and Script";
            this.rbEarfcnAndScript.UseVisualStyleBackColor = true;
            this.rbEarfcnAndScript.CheckedChanged += new System.EventHandler(this.rbConnectionFlagCheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(11, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(71, 12);
            this.label2.TabIndex = 42;
            this.label2.Text = "DL EARFCN:";
            // 
            // rbOnlyScript
            // 
            this.rbOnlyScript.AutoSize = true;
            this.rbOnlyScript.Location = new System.Drawing.Point(11, 116);
            this.rbOnlyScript.Name = "rbOnlyScript";
            this.rbOnlyScript.Size = new System.Drawing.Size(99, 16);
            this.rbOnlyScript.TabIndex = 39;
            this.rbOnlyScript.TabStop = true;
            this.rbOnlyScript.Text = "Only Run Script";
            this.rbOnlyScript.UseVisualStyleBackColor = true;
            this.rbOnlyScript.CheckedChanged += new System.EventHandler(this.rbConnectionFlagCheckedChanged);
            // 
            // tDlEarfcn
            // 
            this.tDlEarfcn.Location = new System.Drawing.Point(108, 17);
            this.tDlEarfcn.MaxLength = 5;
            this.tDlEarfcn.Name = "tDlEarfcn";
            this.tDlEarfcn.ShortcutsEnabled = false;
            this.tDlEarfcn.Size = new System.Drawing.Size(39, 22);
            this.tDlEarfcn.TabIndex = 40;
            this.tDlEarfcn.Text = "0";
            this.tDlEarfcn.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tDlEarfcn_KeyPress);
            this.tDlEarfcn.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tDlEarfcn_KeyUp);
            this.tDlEarfcn.Validating += new System.ComponentModel.CancelEventHandler(this.tDlEarfcn_Validating);
            // 
            // rbEarfcnCommand
            // 
            this.rbEarfcnCommand.AutoSize = true;
            this.rbEarfcnCommand.Location = new System.Drawing.Point(11, 96);
            this.rbEarfcnCommand.Name = "rbEarfcnCommand";
            this.rbEarfcnCommand.Size = new System.Drawing.Size(111, 16);
            this.rbEarfcnCommand.TabIndex = 38;
            this.rbEarfcnCommand.TabStop = true;
            this.rbEarfcnCommand.Text = "Only Set EARFCN";
            this.rbEarfcnCommand.UseVisualStyleBackColor = true;
            this.rbEarfcnCommand.CheckedChanged += new System.EventHandler(this.rbConnectionFlagCheckedChanged);
            // 
            // cbPreConnectActions
            // 
            this.cbPreConnectActions.AutoSize = true;
            this.cbPreConnectActions.Location = new System.Drawing.Point(9, 12);
            this.cbPreConnectActions.Name = "cbPreConnectActions";
            this.cbPreConnectActions.Size = new System.Drawing.Size(162, 16);
            this.cbPreConnectActions.TabIndex = 40;
            this.cbPreConnectActions.Text = "Execute Pre Connect Actions:";
            this.cbPreConnectActions.UseVisualStyleBackColor = true;
            this.cbPreConnectActions.CheckedChanged += new System.EventHandler(this.cbPreConnectActions_CheckedChanged);
            // 
            // tpExtendedData
            // 
            this.tpExtendedData.Controls.Add(this.zgThroughput);
            this.tpExtendedData.Controls.Add(this.gbActivity);
            this.tpExtendedData.Controls.Add(this.gbInformation);
            this.tpExtendedData.Location = new System.Drawing.Point(4, 22);
            this.tpExtendedData.Name = "tpExtendedData";
            this.tpExtendedData.Size = new System.Drawing.Size(405, 432);
            this.tpExtendedData.TabIndex = 2;
            this.tpExtendedData.Text = "Extended Data";
            this.tpExtendedData.UseVisualStyleBackColor = true;
            // 
            // zgThroughput
            // 
            this.zgThroughput.BackColor = System.Drawing.Color.Transparent;
            this.zgThroughput.EditButtons = System.Windows.Forms.MouseButtons.Left;
            this.zgThroughput.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.zgThroughput.Location = new System.Drawing.Point(3, 315);
            this.zgThroughput.Margin = new System.Windows.Forms.Padding(8, 6, 5, 6);
            this.zgThroughput.Name = "zgThroughput";
            this.zgThroughput.PanModifierKeys = System.Windows.Forms.Keys.Shift;
            this.zgThroughput.ScrollGrace = 0D;
            this.zgThroughput.ScrollMaxX = 0D;
            this.zgThroughput.ScrollMaxY = 0D;
            this.zgThroughput.ScrollMaxY2 = 0D;
            this.zgThroughput.ScrollMinX = 0D;
            this.zgThroughput.ScrollMinY = 0D;
            this.zgThroughput.ScrollMinY2 = 0D;
            this.zgThroughput.Size = new System.Drawing.Size(380, 87);
            this.zgThroughput.TabIndex = 17;
            // 
            // gbActivity
            // 
            this.gbActivity.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.gbActivity.Controls.Add(this.label10);
            this.gbActivity.Controls.Add(this.lTxLimitation);
            this.gbActivity.Controls.Add(this.lRxLimitation);
            this.gbActivity.Controls.Add(this.label17);
            this.gbActivity.Controls.Add(this.label9);
            this.gbActivity.Controls.Add(this.lSentRate);
            this.gbActivity.Controls.Add(this.lReceivedRate);
            this.gbActivity.Controls.Add(this.label13);
            this.gbActivity.Controls.Add(this.lBytesSent);
            this.gbActivity.Controls.Add(this.label15);
            this.gbActivity.Controls.Add(this.lBytesReceived);
            this.gbActivity.Controls.Add(this.lSentRcvLable);
            this.gbActivity.Location = new System.Drawing.Point(3, 250);
            this.gbActivity.Name = "gbActivity";
            this.gbActivity.Size = new System.Drawing.Size(380, 60);
            this.gbActivity.TabIndex = 16;
            this.gbActivity.TabStop = false;
            this.gbActivity.Text = "Activity";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label10.Location = new System.Drawing.Point(190, 11);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(13, 13);
            this.label10.TabIndex = 36;
            this.label10.Text = "/";
            // 
            // lTxLimitation
            // 
            this.lTxLimitation.AutoSize = true;
            this.lTxLimitation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.lTxLimitation.Location = new System.Drawing.Point(206, 11);
            this.lTxLimitation.MinimumSize = new System.Drawing.Size(60, 0);
            this.lTxLimitation.Name = "lTxLimitation";
            this.lTxLimitation.Size = new System.Drawing.Size(60, 13);
            this.lTxLimitation.TabIndex = 35;
            this.lTxLimitation.Text = "0";
            this.lTxLimitation.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lRxLimitation
            // 
            this.lRxLimitation.AutoSize = true;
            this.lRxLimitation.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lRxLimitation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.lRxLimitation.Location = new System.Drawing.Point(118, 11);
            this.lRxLimitation.MinimumSize = new System.Drawing.Size(60, 0);
            this.lRxLimitation.Name = "lRxLimitation";
            this.lRxLimitation.Size = new System.Drawing.Size(60, 13);
            this.lRxLimitation.TabIndex = 34;
            this.lRxLimitation.Text = "0";
            this.lRxLimitation.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(6, 11);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(100, 12);
            this.label17.TabIndex = 33;
            this.label17.Text = "Operator Limitation:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label9.Location = new System.Drawing.Point(190, 28);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(13, 13);
            this.label9.TabIndex = 32;
            this.label9.Text = "/";
            // 
            // lSentRate
            // 
            this.lSentRate.AutoSize = true;
            this.lSentRate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.lSentRate.Location = new System.Drawing.Point(206, 28);
            this.lSentRate.MinimumSize = new System.Drawing.Size(60, 0);
            this.lSentRate.Name = "lSentRate";
            this.lSentRate.Size = new System.Drawing.Size(60, 13);
            this.lSentRate.TabIndex = 31;
            this.lSentRate.Text = "0";
            this.lSentRate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lReceivedRate
            // 
            this.lReceivedRate.AutoSize = true;
            this.lReceivedRate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lReceivedRate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.lReceivedRate.Location = new System.Drawing.Point(118, 28);
            this.lReceivedRate.MinimumSize = new System.Drawing.Size(60, 0);
            this.lReceivedRate.Name = "lReceivedRate";
            this.lReceivedRate.Size = new System.Drawing.Size(60, 13);
            this.lReceivedRate.TabIndex = 30;
            this.lReceivedRate.Text = "0";
            this.lReceivedRate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label13.Location = new System.Drawing.Point(190, 44);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(13, 13);
            this.label13.TabIndex = 29;
            this.label13.Text = "/";
            // 
            // lBytesSent
            // 
            this.lBytesSent.AutoSize = true;
            this.lBytesSent.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.lBytesSent.Location = new System.Drawing.Point(206, 44);
            this.lBytesSent.MinimumSize = new System.Drawing.Size(60, 0);
            this.lBytesSent.Name = "lBytesSent";
            this.lBytesSent.Size = new System.Drawing.Size(60, 13);
            this.lBytesSent.TabIndex = 28;
            this.lBytesSent.Text = "0";
            this.lBytesSent.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(6, 28);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(62, 12);
            this.label15.TabIndex = 27;
            this.label15.Text = "Rx/Tx Rate:";
            // 
            // lBytesReceived
            // 
            this.lBytesReceived.AutoSize = true;
            this.lBytesReceived.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lBytesReceived.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.lBytesReceived.Location = new System.Drawing.Point(118, 44);
            this.lBytesReceived.MinimumSize = new System.Drawing.Size(60, 0);
            this.lBytesReceived.Name = "lBytesReceived";
            this.lBytesReceived.Size = new System.Drawing.Size(60, 13);
            this.lBytesReceived.TabIndex = 26;
            this.lBytesReceived.Text = "0";
            this.lBytesReceived.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lSentRcvLable
            // 
            this.lSentRcvLable.AutoSize = true;
            this.lSentRcvLable.Location = new System.Drawing.Point(6, 44);
            this.lSentRcvLable.Name = "lSentRcvLable";
            this.lSentRcvLable.Size = new System.Drawing.Size(74, 12);
            this.lSentRcvLable.TabIndex = 25;
            this.lSentRcvLable.Text = "Received/Sent:";
            // 
            // gbInformation
            // 
            this.gbInformation.Controls.Add(bExRefresh);
            this.gbInformation.Controls.Add(this.tbIPV6Address);
            this.gbInformation.Controls.Add(this.tbIPAddress);
            this.gbInformation.Controls.Add(this.cmbApnIndex);
            this.gbInformation.Controls.Add(this.lTransMode);
            this.gbInformation.Controls.Add(this.label22);
            this.gbInformation.Controls.Add(this.label14);
            this.gbInformation.Controls.Add(this.lEarfcn);
            this.gbInformation.Controls.Add(this.label16);
            this.gbInformation.Controls.Add(this.lSinr);
            this.gbInformation.Controls.Add(this.label18);
            this.gbInformation.Controls.Add(this.lBandWidth);
            this.gbInformation.Controls.Add(this.label12);
            this.gbInformation.Controls.Add(this.lCellId);
            this.gbInformation.Controls.Add(this.label11);
            this.gbInformation.Controls.Add(this.lRsrq);
            this.gbInformation.Controls.Add(this.label7);
            this.gbInformation.Controls.Add(this.lAPN);
            this.gbInformation.Controls.Add(this.label6);
            this.gbInformation.Controls.Add(this.pbRoaming);
            this.gbInformation.Controls.Add(this.label4);
            this.gbInformation.Controls.Add(this.label8);
            this.gbInformation.Controls.Add(this.lFrequency);
            this.gbInformation.Controls.Add(this.lPLMN);
            this.gbInformation.Controls.Add(this.lband);
            this.gbInformation.Controls.Add(this.label5);
            this.gbInformation.Controls.Add(this.lRsrp);
            this.gbInformation.Controls.Add(this.lBandCaption);
            this.gbInformation.Controls.Add(this.lbRSRP);
            this.gbInformation.Controls.Add(this.lConnectionStatus);
            this.gbInformation.Controls.Add(this.label3);
            this.gbInformation.Controls.Add(this.lConnectionTime);
            this.gbInformation.Controls.Add(this.label1);
            this.gbInformation.Controls.Add(this.label19);
            this.gbInformation.Location = new System.Drawing.Point(3, 6);
            this.gbInformation.Name = "gbInformation";
            this.gbInformation.Size = new System.Drawing.Size(380, 242);
            this.gbInformation.TabIndex = 11;
            this.gbInformation.TabStop = false;
            this.gbInformation.Text = "Information";
            // 
            // tbIPV6Address
            // 
            this.tbIPV6Address.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.tbIPV6Address.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbIPV6Address.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.tbIPV6Address.Location = new System.Drawing.Point(116, 42);
            this.tbIPV6Address.Name = "tbIPV6Address";
            this.tbIPV6Address.ReadOnly = true;
            this.tbIPV6Address.Size = new System.Drawing.Size(258, 13);
            this.tbIPV6Address.TabIndex = 42;
            this.tbIPV6Address.Text = "None";
            // 
            // tbIPAddress
            // 
            this.tbIPAddress.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.tbIPAddress.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbIPAddress.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.tbIPAddress.Location = new System.Drawing.Point(116, 28);
            this.tbIPAddress.Name = "tbIPAddress";
            this.tbIPAddress.ReadOnly = true;
            this.tbIPAddress.Size = new System.Drawing.Size(185, 13);
            this.tbIPAddress.TabIndex = 41;
            this.tbIPAddress.Text = "None";
            // 
            // cmbApnIndex
            // 
            this.cmbApnIndex.DropDownHeight = 100;
            this.cmbApnIndex.DropDownWidth = 25;
            this.cmbApnIndex.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmbApnIndex.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbApnIndex.FormattingEnabled = true;
            this.cmbApnIndex.IntegralHeight = false;
            this.cmbApnIndex.ItemHeight = 13;
            this.cmbApnIndex.Items.AddRange(new object[] {
            "1"});
            this.cmbApnIndex.Location = new System.Drawing.Point(39, 24);
            this.cmbApnIndex.MaxLength = 2;
            this.cmbApnIndex.Name = "cmbApnIndex";
            this.cmbApnIndex.Size = new System.Drawing.Size(36, 21);
            this.cmbApnIndex.TabIndex = 39;
            this.cmbApnIndex.Text = "1";
            this.cmbApnIndex.SelectedIndexChanged += new System.EventHandler(this.cmbApnIndex_SelectedIndexChanged);
            // 
            // lTransMode
            // 
            this.lTransMode.AutoSize = true;
            this.lTransMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.lTransMode.Location = new System.Drawing.Point(113, 72);
            this.lTransMode.Name = "lTransMode";
            this.lTransMode.Size = new System.Drawing.Size(37, 13);
            this.lTransMode.TabIndex = 38;
            this.lTransMode.Text = "None";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(6, 72);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(98, 12);
            this.label22.TabIndex = 37;
            this.label22.Text = "Transmission mode:";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(76, 42);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(32, 12);
            this.label14.TabIndex = 35;
            this.label14.Text = "IPV6:";
            // 
            // lEarfcn
            // 
            this.lEarfcn.AutoSize = true;
            this.lEarfcn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.lEarfcn.Location = new System.Drawing.Point(113, 102);
            this.lEarfcn.Name = "lEarfcn";
            this.lEarfcn.Size = new System.Drawing.Size(37, 13);
            this.lEarfcn.TabIndex = 34;
            this.lEarfcn.Text = "None";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(6, 102);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(71, 12);
            this.label16.TabIndex = 33;
            this.label16.Text = "DL EARFCN:";
            // 
            // lSinr
            // 
            this.lSinr.AutoSize = true;
            this.lSinr.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.lSinr.Location = new System.Drawing.Point(113, 205);
            this.lSinr.Name = "lSinr";
            this.lSinr.Size = new System.Drawing.Size(33, 13);
            this.lSinr.TabIndex = 32;
            this.lSinr.Text = "0 dB";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(6, 205);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(34, 12);
            this.label18.TabIndex = 31;
            this.label18.Text = "SINR:";
            // 
            // lBandWidth
            // 
            this.lBandWidth.AutoSize = true;
            this.lBandWidth.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.lBandWidth.Location = new System.Drawing.Point(113, 87);
            this.lBandWidth.Name = "lBandWidth";
            this.lBandWidth.Size = new System.Drawing.Size(37, 13);
            this.lBandWidth.TabIndex = 30;
            this.lBandWidth.Text = "None";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(6, 87);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(62, 12);
            this.label12.TabIndex = 29;
            this.label12.Text = "BandWidth:";
            // 
            // lCellId
            // 
            this.lCellId.AutoSize = true;
            this.lCellId.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.lCellId.Location = new System.Drawing.Point(113, 161);
            this.lCellId.Name = "lCellId";
            this.lCellId.Size = new System.Drawing.Size(37, 13);
            this.lCellId.TabIndex = 28;
            this.lCellId.Text = "None";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(6, 161);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(83, 12);
            this.label11.TabIndex = 27;
            this.label11.Text = "Physical Cell ID:";
            // 
            // lRsrq
            // 
            this.lRsrq.AutoSize = true;
            this.lRsrq.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.lRsrq.Location = new System.Drawing.Point(113, 190);
            this.lRsrq.Name = "lRsrq";
            this.lRsrq.Size = new System.Drawing.Size(33, 13);
            this.lRsrq.TabIndex = 26;
            this.lRsrq.Text = "0 dB";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 190);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(38, 12);
            this.label7.TabIndex = 25;
            this.label7.Text = "RSRQ:";
            // 
            // lAPN
            // 
            this.lAPN.AutoSize = true;
            this.lAPN.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.lAPN.Location = new System.Drawing.Point(113, 57);
            this.lAPN.Name = "lAPN";
            this.lAPN.Size = new System.Drawing.Size(37, 13);
            this.lAPN.TabIndex = 24;
            this.lAPN.Text = "None";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 57);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(30, 12);
            this.label6.TabIndex = 23;
            this.label6.Text = "APN:";
            // 
            // pbRoaming
            // 
            this.pbRoaming.Image = ((System.Drawing.Image)(resources.GetObject("pbRoaming.Image")));
            this.pbRoaming.Location = new System.Drawing.Point(104, 147);
            this.pbRoaming.Name = "pbRoaming";
            this.pbRoaming.Size = new System.Drawing.Size(10, 9);
            this.pbRoaming.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbRoaming.TabIndex = 22;
            this.pbRoaming.TabStop = false;
            this.pbRoaming.Visible = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 146);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(39, 12);
            this.label4.TabIndex = 15;
            this.label4.Text = "PLMN:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(76, 28);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(32, 12);
            this.label8.TabIndex = 20;
            this.label8.Text = "IPV4:";
            // 
            // lFrequency
            // 
            this.lFrequency.AutoSize = true;
            this.lFrequency.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.lFrequency.Location = new System.Drawing.Point(113, 116);
            this.lFrequency.Name = "lFrequency";
            this.lFrequency.Size = new System.Drawing.Size(37, 13);
            this.lFrequency.TabIndex = 17;
            this.lFrequency.Text = "None";
            // 
            // lPLMN
            // 
            this.lPLMN.AutoSize = true;
            this.lPLMN.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.lPLMN.Location = new System.Drawing.Point(113, 146);
            this.lPLMN.Name = "lPLMN";
            this.lPLMN.Size = new System.Drawing.Size(37, 13);
            this.lPLMN.TabIndex = 13;
            this.lPLMN.Text = "None";
            // 
            // lband
            // 
            this.lband.AutoSize = true;
            this.lband.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.lband.Location = new System.Drawing.Point(113, 131);
            this.lband.Name = "lband";
            this.lband.Size = new System.Drawing.Size(37, 13);
            this.lband.TabIndex = 16;
            this.lband.Text = "None";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 116);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(75, 12);
            this.label5.TabIndex = 4;
            this.label5.Text = "DL Frequency:";
            // 
            // lRsrp
            // 
            this.lRsrp.AutoSize = true;
            this.lRsrp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.lRsrp.Location = new System.Drawing.Point(113, 175);
            this.lRsrp.Name = "lRsrp";
            this.lRsrp.Size = new System.Drawing.Size(42, 13);
            this.lRsrp.TabIndex = 15;
            this.lRsrp.Text = "0 dBm";
            // 
            // lBandCaption
            // 
            this.lBandCaption.AutoSize = true;
            this.lBandCaption.Location = new System.Drawing.Point(6, 131);
            this.lBandCaption.Name = "lBandCaption";
            this.lBandCaption.Size = new System.Drawing.Size(33, 12);
            this.lBandCaption.TabIndex = 3;
            this.lBandCaption.Text = "Band:";
            // 
            // lbRSRP
            // 
            this.lbRSRP.AutoSize = true;
            this.lbRSRP.Location = new System.Drawing.Point(6, 175);
            this.lbRSRP.Name = "lbRSRP";
            this.lbRSRP.Size = new System.Drawing.Size(36, 12);
            this.lbRSRP.TabIndex = 14;
            this.lbRSRP.Text = "RSRP:";
            // 
            // lConnectionStatus
            // 
            this.lConnectionStatus.AutoSize = true;
            this.lConnectionStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.lConnectionStatus.Location = new System.Drawing.Point(113, 13);
            this.lConnectionStatus.Name = "lConnectionStatus";
            this.lConnectionStatus.Size = new System.Drawing.Size(91, 13);
            this.lConnectionStatus.TabIndex = 7;
            this.lConnectionStatus.Text = "Not connected";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 13);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(92, 12);
            this.label3.TabIndex = 6;
            this.label3.Text = "Connection Status:";
            // 
            // lConnectionTime
            // 
            this.lConnectionTime.AutoSize = true;
            this.lConnectionTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.lConnectionTime.Location = new System.Drawing.Point(113, 220);
            this.lConnectionTime.Name = "lConnectionTime";
            this.lConnectionTime.Size = new System.Drawing.Size(57, 13);
            this.lConnectionTime.TabIndex = 5;
            this.lConnectionTime.Text = "00:00:00";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 220);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "Connection Time:";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(6, 28);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(31, 12);
            this.label19.TabIndex = 40;
            this.label19.Text = "#apn:";
            // 
            // tpAtCommands
            // 
            this.tpAtCommands.Controls.Add(this.gbAdvancedInformation);
            this.tpAtCommands.Location = new System.Drawing.Point(4, 22);
            this.tpAtCommands.Name = "tpAtCommands";
            this.tpAtCommands.Padding = new System.Windows.Forms.Padding(3);
            this.tpAtCommands.Size = new System.Drawing.Size(405, 432);
            this.tpAtCommands.TabIndex = 4;
            this.tpAtCommands.Text = "At Commands";
            this.tpAtCommands.UseVisualStyleBackColor = true;
            // 
            // gbAdvancedInformation
            // 
            this.gbAdvancedInformation.Controls.Add(this.tbATCommand);
            this.gbAdvancedInformation.Controls.Add(this.bSendAtCommand);
            this.gbAdvancedInformation.Controls.Add(this.lbCommandsLog);
            this.gbAdvancedInformation.Location = new System.Drawing.Point(6, 3);
            this.gbAdvancedInformation.Name = "gbAdvancedInformation";
            this.gbAdvancedInformation.Size = new System.Drawing.Size(377, 399);
            this.gbAdvancedInformation.TabIndex = 12;
            this.gbAdvancedInformation.TabStop = false;
            this.gbAdvancedInformation.Text = "AT Command Panel";
            // 
            // tbATCommand
            // 
            this.tbATCommand.Location = new System.Drawing.Point(6, 367);
            this.tbATCommand.Name = "tbATCommand";
            this.tbATCommand.Size = new System.Drawing.Size(284, 22);
            this.tbATCommand.TabIndex = 12;
            this.tbATCommand.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbATCommand_KeyDown);
            this.tbATCommand.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbATCommand_KeyPress);
            // 
            // bSendAtCommand
            // 
            this.bSendAtCommand.Location = new System.Drawing.Point(296, 366);
            this.bSendAtCommand.Name = "bSendAtCommand";
            this.bSendAtCommand.Size = new System.Drawing.Size(75, 18);
            this.bSendAtCommand.TabIndex = 11;
            this.bSendAtCommand.Text = "Send";
            this.bSendAtCommand.UseVisualStyleBackColor = true;
            this.bSendAtCommand.Click += new System.EventHandler(this.bSendAtCommand_Click);
            // 
            // lbCommandsLog
            // 
            this.lbCommandsLog.ContextMenuStrip = this.contextMenuLBox;
            this.lbCommandsLog.FormattingEnabled = true;
            this.lbCommandsLog.HorizontalScrollbar = true;
            this.lbCommandsLog.ItemHeight = 12;
            this.lbCommandsLog.Location = new System.Drawing.Point(6, 17);
            this.lbCommandsLog.Name = "lbCommandsLog";
            this.lbCommandsLog.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbCommandsLog.Size = new System.Drawing.Size(365, 340);
            this.lbCommandsLog.TabIndex = 10;
            // 
            // contextMenuLBox
            // 
            this.contextMenuLBox.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripCopyLine,
            this.toolStripCopySelected,
            this.toolStripCopyAll,
            this.clearWindowToolStripMenuItem});
            this.contextMenuLBox.Name = "contextMenuStrip1";
            this.contextMenuLBox.Size = new System.Drawing.Size(190, 92);
            // 
            // toolStripCopyLine
            // 
            this.toolStripCopyLine.Name = "toolStripCopyLine";
            this.toolStripCopyLine.Size = new System.Drawing.Size(189, 22);
            this.toolStripCopyLine.Text = "Copy Line";
            this.toolStripCopyLine.Click += new System.EventHandler(this.toolStripCopyLine_Click);
            // 
            // toolStripCopySelected
            // 
            this.toolStripCopySelected.Name = "toolStripCopySelected";
            this.toolStripCopySelected.Size = new System.Drawing.Size(189, 22);
            this.toolStripCopySelected.Text = "Copy Selected Lines";
            this.toolStripCopySelected.Click += new System.EventHandler(this.toolStripCopySelected_Click);
            // 
            // toolStripCopyAll
            // 
            this.toolStripCopyAll.Name = "toolStripCopyAll";
            this.toolStripCopyAll.Size = new System.Drawing.Size(189, 22);
            this.toolStripCopyAll.Text = "Copy All Text";
            this.toolStripCopyAll.Click += new System.EventHandler(this.toolStripCopyAll_Click);
            // 
            // clearWindowToolStripMenuItem
            // 
            this.clearWindowToolStripMenuItem.Name = "clearWindowToolStripMenuItem";
            this.clearWindowToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.clearWindowToolStripMenuItem.Text = "Clear Window";
            this.clearWindowToolStripMenuItem.Click += new System.EventHandler(this.clearToolStripMenuItem_Click);
            // 
            // tpSMSMessages
            // 
            this.tpSMSMessages.Controls.Add(this.ucSmsMessages);
            this.tpSMSMessages.Location = new System.Drawing.Point(4, 22);
            this.tpSMSMessages.Name = "tpSMSMessages";
            this.tpSMSMessages.Size = new System.Drawing.Size(405, 432);
            this.tpSMSMessages.TabIndex = 5;
            this.tpSMSMessages.Text = "SMS Messages";
            this.tpSMSMessages.UseVisualStyleBackColor = true;
            // 
            // ucSmsMessages
            // 
            this.ucSmsMessages.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ucSmsMessages.Location = new System.Drawing.Point(-2, -3);
            this.ucSmsMessages.Name = "ucSmsMessages";
            this.ucSmsMessages.Size = new System.Drawing.Size(369, 424);
            this.ucSmsMessages.TabIndex = 0;
            // 
            // pincode
            // 
            this.pincode.Location = new System.Drawing.Point(4, 22);
            this.pincode.Name = "pincode";
            this.pincode.Size = new System.Drawing.Size(405, 432);
            this.pincode.TabIndex = 5;
            this.pincode.Text = "Pincode";
            this.pincode.UseVisualStyleBackColor = true;
            // 
            // tScrollPlmnName
            // 
            this.tScrollPlmnName.Interval = 300;
            this.tScrollPlmnName.Tick += new System.EventHandler(this.tScrollPlmnName_Tick);
            // 
            // ExtendedInfoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(436, 486);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExtendedInfoForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Extended Information";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ExtendedInfoForm_FormClosing);
            this.tabControl1.ResumeLayout(false);
            this.tpConfiguration.ResumeLayout(false);
            this.tpConfiguration.PerformLayout();
            this.gbPreConnectActions.ResumeLayout(false);
            this.gbPreConnectActions.PerformLayout();
            this.gbApn2Settings.ResumeLayout(false);
            this.gbApn2Settings.PerformLayout();
            this.gbApn1Settings.ResumeLayout(false);
            this.gbApn1Settings.PerformLayout();
            this.tpExtendedData.ResumeLayout(false);
            this.gbActivity.ResumeLayout(false);
            this.gbActivity.PerformLayout();
            this.gbInformation.ResumeLayout(false);
            this.gbInformation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbRoaming)).EndInit();
            this.tpAtCommands.ResumeLayout(false);
            this.gbAdvancedInformation.ResumeLayout(false);
            this.gbAdvancedInformation.PerformLayout();
            this.contextMenuLBox.ResumeLayout(false);
            this.tpSMSMessages.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tpConfiguration;
        private System.Windows.Forms.TabPage tpExtendedData;
        private System.Windows.Forms.GroupBox gbActivity;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label lSentRate;
        private System.Windows.Forms.Label lReceivedRate;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label lBytesSent;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label lBytesReceived;
        private System.Windows.Forms.Label lSentRcvLable;
        private System.Windows.Forms.GroupBox gbInformation;
        private System.Windows.Forms.Label lBandWidth;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label lCellId;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label lRsrq;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lAPN;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.PictureBox pbRoaming;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label lFrequency;
        private System.Windows.Forms.Label lPLMN;
        private System.Windows.Forms.Label lband;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lRsrp;
        private System.Windows.Forms.Label lBandCaption;
        private System.Windows.Forms.Label lbRSRP;
        private System.Windows.Forms.Label lConnectionStatus;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lConnectionTime;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox gbPreConnectActions;
        private System.Windows.Forms.RadioButton rbEarfcnAndScript;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox cbPreConnectActions;
        private System.Windows.Forms.RadioButton rbOnlyScript;
        private System.Windows.Forms.TextBox tDlEarfcn;
        private System.Windows.Forms.RadioButton rbEarfcnCommand;
        private System.Windows.Forms.TabPage tpAtCommands;
        private System.Windows.Forms.GroupBox gbAdvancedInformation;
        private System.Windows.Forms.TextBox tbATCommand;
        private System.Windows.Forms.Button bSendAtCommand;
        private CommonUtilities.ScrollingListBox lbCommandsLog;
        private System.Windows.Forms.ContextMenuStrip contextMenuLBox;
        private System.Windows.Forms.ToolStripMenuItem toolStripCopyLine;
        private System.Windows.Forms.ToolStripMenuItem toolStripCopySelected;
        private System.Windows.Forms.ToolStripMenuItem toolStripCopyAll;
        private System.Windows.Forms.ToolStripMenuItem clearWindowToolStripMenuItem;
        private ZedGraph.ZedGraphControl zgThroughput;
        private System.Windows.Forms.Label lSinr;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label lTxLimitation;
        private System.Windows.Forms.Label lRxLimitation;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label lEarfcn;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label lConfigFreq;
        private System.Windows.Forms.Label lConfigBand;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Timer tScrollPlmnName;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label lTransMode;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.GroupBox gbApn1Settings;
        private System.Windows.Forms.ComboBox cmbApn1IP;
        private System.Windows.Forms.CheckBox cbApn1;
        private System.Windows.Forms.TextBox tApn1Name;
        private System.Windows.Forms.RadioButton rbNone;
        private System.Windows.Forms.ComboBox cmbApnIndex;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.CheckBox chkSignalSounds;
        private System.Windows.Forms.TextBox tbIPAddress;
        private System.Windows.Forms.TextBox tbIPV6Address;
        private System.Windows.Forms.GroupBox gbApn2Settings;
        private System.Windows.Forms.TextBox tApn2Name;
        private System.Windows.Forms.ComboBox cmbApn2IP;
        private System.Windows.Forms.CheckBox cbApn2;
        private System.Windows.Forms.ComboBox cmbAuthType1;
        private System.Windows.Forms.CheckBox cbAuth1;
        private System.Windows.Forms.TextBox tHostName1;
        private System.Windows.Forms.TextBox tPassword1;
        private System.Windows.Forms.TextBox tUserName1;
        private System.Windows.Forms.TextBox tHostName2;
        private System.Windows.Forms.TextBox tPassword2;
        private System.Windows.Forms.TextBox tUserName2;
        private System.Windows.Forms.ComboBox cmbAuthType2;
        private System.Windows.Forms.CheckBox cbAuth2;
        private System.Windows.Forms.CheckBox cbHostName2;
        private System.Windows.Forms.CheckBox cbHostName1;
        private System.Windows.Forms.TabPage pincode;
        private System.Windows.Forms.TabPage tpSMSMessages;
        private ucSmsWindow ucSmsMessages;
    }
}
