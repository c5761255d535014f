namespace ConnectionMgr
{
    partial class MainForm
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.niTray = new System.Windows.Forms.NotifyIcon(this.components);
            this.cmsTrayIcon = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiConnect = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiReset = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiQuit = new System.Windows.Forms.ToolStripMenuItem();
            this.cmTitleBarMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.extendedInfoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lTEManagerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.oprionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.developerModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.disablePollingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.enableSimSimulatorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.upgradeImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            this.openNewRBToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeExistingRBToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
            this.deviceLocationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.localToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.technicianPCToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.enableRemoteSupportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.multiUeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openPlatformToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.androidTabletToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.automaticConnectModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mobileNetworksMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectAutomaticallyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.searchNetworkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deviceModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.switchDeviceOnOffToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.enterFlightModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showVersionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.quitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsPinManagment = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.pINInformationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.enablePINUsageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.enterPINCodeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.changePINCodeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.menuBarViewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuBarDeveloperModeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuBarQuitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuBarOptionsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuBarSelectAutomaticallyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuBarSearchNetworkMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuBarDisablePollingMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuBarResetMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuBarHelpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuBarAboutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuBarShowVersionsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.lSignalStrength = new System.Windows.Forms.ToolStripStatusLabel();
            this.dbmm = new System.Windows.Forms.ToolStripStatusLabel();
            this.lConnectionTime1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.lcregStatus = new System.Windows.Forms.Label();
            this.lPlmnMode = new System.Windows.Forms.Label();
            this.pbRoaming = new System.Windows.Forms.PictureBox();
            this.pbFlightIcon = new System.Windows.Forms.PictureBox();
            this.lUsimStatus = new System.Windows.Forms.Label();
            this.bConnect = new System.Windows.Forms.Button();
            this.bAutoConnect = new System.Windows.Forms.Button();
            this.bConfiguration = new System.Windows.Forms.Button();
            this.bExtendedData = new System.Windows.Forms.Button();
            this.bPin = new System.Windows.Forms.Button();
            this.bPincode = new System.Windows.Forms.Button();
            this.bAtCommands = new System.Windows.Forms.Button();
            this.bMenu = new System.Windows.Forms.Button();
            this.bDeveloperWidthMarker = new System.Windows.Forms.Button();
            this.pbPelroliaLogo = new System.Windows.Forms.PictureBox();
            this.tPollingTimer = new System.Windows.Forms.Timer(this.components);
            this.tScrollPlmnName = new System.Windows.Forms.Timer(this.components);
            this.tResetTimeoutTimer = new System.Windows.Forms.Timer(this.components);
            this.bgwRunConnect = new System.ComponentModel.BackgroundWorker();
            this.bgwRunDisconnect = new System.ComponentModel.BackgroundWorker();
            this.bgwRunSearch = new System.ComponentModel.BackgroundWorker();
            this.bwgUpgrageImage = new System.ComponentModel.BackgroundWorker();
            this.bgwSocketToVCOM = new System.ComponentModel.BackgroundWorker();
            this.bwgUsbUp = new System.ComponentModel.BackgroundWorker();
            this.bwgUsbDown = new System.ComponentModel.BackgroundWorker();
            this.bwgSetAutomaticConnectionMode = new System.ComponentModel.BackgroundWorker();
            this.bgwSignalSounds = new System.ComponentModel.BackgroundWorker();
            this.bgwPollStatus = new System.ComponentModel.BackgroundWorker();
            this.bgwCardStatus = new System.ComponentModel.BackgroundWorker();
            this.bgwSendCommand = new System.ComponentModel.BackgroundWorker();
            this.bgwEnableConnect = new System.ComponentModel.BackgroundWorker();
            this.ofdUpgradeImage = new System.Windows.Forms.OpenFileDialog();
            this.cmsTrayIcon.SuspendLayout();
            this.cmTitleBarMenu.SuspendLayout();
            this.cmsPinManagment.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbRoaming)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbFlightIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPelroliaLogo)).BeginInit();
            this.SuspendLayout();

            this.niTray.ContextMenuStrip = this.cmsTrayIcon;
            this.niTray.Icon = ConnectionMgr.Properties.Resources.Red;
            this.niTray.Text = "No LTE card detected";
            this.niTray.Visible = true;
            this.niTray.MouseClick += new System.Windows.Forms.MouseEventHandler(this.niTray_MouseClick);
            this.niTray.DoubleClick += new System.EventHandler(this.notifyIcon_DoubleClick);

            this.cmsTrayIcon.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiOpen,
            this.tsmiConnect,
            this.tsmiReset,
            this.toolStripMenuItem1,
            this.tsmiQuit});
            this.cmsTrayIcon.Name = "cmsTrayIcon";
            this.cmsTrayIcon.Size = new System.Drawing.Size(120, 98);

            this.tsmiOpen.Name = "tsmiOpen";
            this.tsmiOpen.Size = new System.Drawing.Size(119, 22);
            this.tsmiOpen.Text = "Open";
            this.tsmiOpen.Click += new System.EventHandler(this.tsmiOpen_Click);

            this.tsmiConnect.Enabled = false;
            this.tsmiConnect.Name = "tsmiConnect";
            this.tsmiConnect.Size = new System.Drawing.Size(119, 22);
            this.tsmiConnect.Text = "Connect";
            this.tsmiConnect.Click += new System.EventHandler(this.tsmiConnect_Click);

            this.tsmiReset.Name = "tsmiReset";
            this.tsmiReset.Size = new System.Drawing.Size(119, 22);
            this.tsmiReset.Text = "Reset";
            this.tsmiReset.Click += new System.EventHandler(this.tsmiReset_Click);

            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(116, 6);

            this.tsmiQuit.Name = "tsmiQuit";
            this.tsmiQuit.Size = new System.Drawing.Size(119, 22);
            this.tsmiQuit.Text = "Quit";
            this.tsmiQuit.Click += new System.EventHandler(this.tsmiQuit_Click);

            this.cmTitleBarMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewToolStripMenuItem,
            this.oprionsToolStripMenuItem,
            this.helpToolStripMenuItem,
            this.quitToolStripMenuItem});
            this.cmTitleBarMenu.Name = "cmTitleBarMenu";
            this.cmTitleBarMenu.Size = new System.Drawing.Size(117, 92);

            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.extendedInfoToolStripMenuItem,
            this.lTEManagerToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.viewToolStripMenuItem.Text = "View";

            this.extendedInfoToolStripMenuItem.Name = "extendedInfoToolStripMenuItem";
            this.extendedInfoToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.extendedInfoToolStripMenuItem.Text = "Extended Info";
            this.extendedInfoToolStripMenuItem.Click += new System.EventHandler(this.extendedInfoToolStripMenuItem_Click);

            this.lTEManagerToolStripMenuItem.Name = "lTEManagerToolStripMenuItem";
            this.lTEManagerToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.lTEManagerToolStripMenuItem.Text = "LTE Manager";
            this.lTEManagerToolStripMenuItem.Click += new System.EventHandler(this.lTEManagerToolStripMenuItem_Click);

            this.oprionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.developerModeToolStripMenuItem,
            this.disablePollingToolStripMenuItem,
            this.toolStripMenuItem5,
            this.enableSimSimulatorToolStripMenuItem,
            this.upgradeImageToolStripMenuItem,
            this.toolStripMenuItem6,
            this.openNewRBToolStripMenuItem,
            this.closeExistingRBToolStripMenuItem,
            this.toolStripMenuItem7,
            this.deviceLocationToolStripMenuItem,
            this.automaticConnectModeToolStripMenuItem,
            this.mobileNetworksMenuItem,
            this.deviceModeToolStripMenuItem,
            this.resetToolStripMenuItem});
            this.oprionsToolStripMenuItem.Name = "oprionsToolStripMenuItem";
            this.oprionsToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.oprionsToolStripMenuItem.Text = "Options";

            this.developerModeToolStripMenuItem.Name = "developerModeToolStripMenuItem";
            this.developerModeToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.developerModeToolStripMenuItem.Text = "Change to Developer Mode";
            this.developerModeToolStripMenuItem.Click += new System.EventHandler(this.developerModeToolStripMenuItem_Click);

            this.disablePollingToolStripMenuItem.Name = "disablePollingToolStripMenuItem";
            this.disablePollingToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.disablePollingToolStripMenuItem.Text = "Disable Polling";
            this.disablePollingToolStripMenuItem.Click += new System.EventHandler(this.disablePollingToolStripMenuItem_Click);

            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(211, 6);

            this.enableSimSimulatorToolStripMenuItem.Name = "enableSimSimulatorToolStripMenuItem";
            this.enableSimSimulatorToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.enableSimSimulatorToolStripMenuItem.Text = "Enable Sim Simulator";
            this.enableSimSimulatorToolStripMenuItem.Visible = false;
            this.enableSimSimulatorToolStripMenuItem.Click += new System.EventHandler(this.enableSimSimulatorToolStripMenuItem_Click);

            this.upgradeImageToolStripMenuItem.Name = "upgradeImageToolStripMenuItem";
            this.upgradeImageToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.upgradeImageToolStripMenuItem.Text = "Upgrade Image...";
            this.upgradeImageToolStripMenuItem.Click += new System.EventHandler(this.upgradeImageToolStripMenuItem_Click);

            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(211, 6);

            this.openNewRBToolStripMenuItem.Enabled = false;
            this.openNewRBToolStripMenuItem.Name = "openNewRBToolStripMenuItem";
            this.openNewRBToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.openNewRBToolStripMenuItem.Text = "Open New Radio Bearer...";
            this.openNewRBToolStripMenuItem.Click += new System.EventHandler(this.openNewRBToolStripMenuItem_Click);

            this.closeExistingRBToolStripMenuItem.Enabled = false;
            this.closeExistingRBToolStripMenuItem.Name = "closeExistingRBToolStripMenuItem";
            this.closeExistingRBToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.closeExistingRBToolStripMenuItem.Text = "Close Existing Radio Bearer...";
            this.closeExistingRBToolStripMenuItem.Click += new System.EventHandler(this.closeExistingRBToolStripMenuItem_Click);

            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(211, 6);

            this.deviceLocationToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.localToolStripMenuItem,
            this.technicianPCToolStripMenuItem,
            this.enableRemoteSupportToolStripMenuItem,
            this.multiUeToolStripMenuItem,
            this.openPlatformToolStripMenuItem,
            this.androidTabletToolStripMenuItem});
            this.deviceLocationToolStripMenuItem.Name = "deviceLocationToolStripMenuItem";
            this.deviceLocationToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.deviceLocationToolStripMenuItem.Text = "Device Location";

            this.localToolStripMenuItem.CheckOnClick = true;
            this.localToolStripMenuItem.Name = "localToolStripMenuItem";
            this.localToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.localToolStripMenuItem.Text = "Local";
            this.localToolStripMenuItem.Click += new System.EventHandler(this.modeChoiceToolStripMenuItem_Click);

            this.technicianPCToolStripMenuItem.CheckOnClick = true;
            this.technicianPCToolStripMenuItem.Name = "technicianPCToolStripMenuItem";
            this.technicianPCToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.technicianPCToolStripMenuItem.Text = "TechPC";
            this.technicianPCToolStripMenuItem.Click += new System.EventHandler(this.modeChoiceToolStripMenuItem_Click);

            this.enableRemoteSupportToolStripMenuItem.CheckOnClick = true;
            this.enableRemoteSupportToolStripMenuItem.Name = "enableRemoteSupportToolStripMenuItem";
            this.enableRemoteSupportToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.enableRemoteSupportToolStripMenuItem.Text = "Remote Support";
            this.enableRemoteSupportToolStripMenuItem.Click += new System.EventHandler(this.modeChoiceToolStripMenuItem_Click);

            this.multiUeToolStripMenuItem.CheckOnClick = true;
            this.multiUeToolStripMenuItem.Name = "multiUeToolStripMenuItem";
            this.multiUeToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.multiUeToolStripMenuItem.Text = "Multi UE";
            this.multiUeToolStripMenuItem.Click += new System.EventHandler(this.modeChoiceToolStripMenuItem_Click);

            this.openPlatformToolStripMenuItem.CheckOnClick = true;
            this.openPlatformToolStripMenuItem.Name = "openPlatformToolStripMenuItem";
            this.openPlatformToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.openPlatformToolStripMenuItem.Text = "VcomPort";
            this.openPlatformToolStripMenuItem.Click += new System.EventHandler(this.modeChoiceToolStripMenuItem_Click);

            this.androidTabletToolStripMenuItem.CheckOnClick = true;
            this.androidTabletToolStripMenuItem.Name = "androidTabletToolStripMenuItem";
            this.androidTabletToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.androidTabletToolStripMenuItem.Text = "Android Tablet";
            this.androidTabletToolStripMenuItem.Click += new System.EventHandler(this.modeChoiceToolStripMenuItem_Click);

            this.automaticConnectModeToolStripMenuItem.CheckOnClick = true;
            this.automaticConnectModeToolStripMenuItem.Name = "automaticConnectModeToolStripMenuItem";
            this.automaticConnectModeToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.automaticConnectModeToolStripMenuItem.Text = "Automatic Connect Mode";
            this.automaticConnectModeToolStripMenuItem.Click += new System.EventHandler(this.automaticConnectModeToolStripMenuItem_Click);

            this.mobileNetworksMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectAutomaticallyToolStripMenuItem,
            this.searchNetworkToolStripMenuItem});
            this.mobileNetworksMenuItem.Name = "mobileNetworksMenuItem";
            this.mobileNetworksMenuItem.Size = new System.Drawing.Size(214, 22);
            this.mobileNetworksMenuItem.Text = "Mobile Networks";

            this.selectAutomaticallyToolStripMenuItem.Name = "selectAutomaticallyToolStripMenuItem";
            this.selectAutomaticallyToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.selectAutomaticallyToolStripMenuItem.Text = "Select Automatically";
            this.selectAutomaticallyToolStripMenuItem.Click += new System.EventHandler(this.selectAutomaticallyToolStripMenuItem_Click);

            this.searchNetworkToolStripMenuItem.Name = "searchNetworkToolStripMenuItem";
            this.searchNetworkToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.searchNetworkToolStripMenuItem.Text = "Search Network...";
            this.searchNetworkToolStripMenuItem.Click += new System.EventHandler(this.searchNetworkToolStripMenuItem_Click);

            this.deviceModeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.switchDeviceOnOffToolStripMenuItem,
            this.enterFlightModeToolStripMenuItem});
            this.deviceModeToolStripMenuItem.Enabled = false;
            this.deviceModeToolStripMenuItem.Name = "deviceModeToolStripMenuItem";
            this.deviceModeToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.deviceModeToolStripMenuItem.Text = "Device Mode";

            this.switchDeviceOnOffToolStripMenuItem.Name = "switchDeviceOnOffToolStripMenuItem";
            this.switchDeviceOnOffToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.switchDeviceOnOffToolStripMenuItem.Text = "Switch Off Device";
            this.switchDeviceOnOffToolStripMenuItem.Click += new System.EventHandler(this.switchDeviceOnOffToolStripMenuItem_Click);

            this.enterFlightModeToolStripMenuItem.Name = "enterFlightModeToolStripMenuItem";
            this.enterFlightModeToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.enterFlightModeToolStripMenuItem.Text = "Enter Flight Mode";
            this.enterFlightModeToolStripMenuItem.Click += new System.EventHandler(this.enterFlightModeToolStripMenuItem_Click);

            this.resetToolStripMenuItem.Name = "resetToolStripMenuItem";
            this.resetToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.resetToolStripMenuItem.Text = "Reset Device";
            this.resetToolStripMenuItem.Click += new System.EventHandler(this.resetToolStripMenuItem_Click);

            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem,
            this.showVersionsToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.helpToolStripMenuItem.Text = "Help";

            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);

            this.showVersionsToolStripMenuItem.Name = "showVersionsToolStripMenuItem";
            this.showVersionsToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this.showVersionsToolStripMenuItem.Text = "Show Versions";
            this.showVersionsToolStripMenuItem.Click += new System.EventHandler(this.showVersionsToolStripMenuItem_Click);

            this.quitToolStripMenuItem.Name = "quitToolStripMenuItem";
            this.quitToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.quitToolStripMenuItem.Text = "Quit";
            this.quitToolStripMenuItem.Click += new System.EventHandler(this.quitToolStripMenuItem_Click);

            this.cmsPinManagment.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pINInformationToolStripMenuItem,
            this.enablePINUsageToolStripMenuItem,
            this.enterPINCodeToolStripMenuItem,
            this.changePINCodeToolStripMenuItem});
            this.cmsPinManagment.Name = "cmsPinManagment";
            this.cmsPinManagment.Size = new System.Drawing.Size(167, 92);

            this.pINInformationToolStripMenuItem.Name = "pINInformationToolStripMenuItem";
            this.pINInformationToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.pINInformationToolStripMenuItem.Text = "PIN Information";
            this.pINInformationToolStripMenuItem.Click += new System.EventHandler(this.pINInformationToolStripMenuItem_Click);

            this.enablePINUsageToolStripMenuItem.Name = "enablePINUsageToolStripMenuItem";
            this.enablePINUsageToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.enablePINUsageToolStripMenuItem.Text = "Enable PIN Usage";
            this.enablePINUsageToolStripMenuItem.Click += new System.EventHandler(this.enablePINUsageToolStripMenuItem_Click);

            this.enterPINCodeToolStripMenuItem.Name = "enterPINCodeToolStripMenuItem";
            this.enterPINCodeToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.enterPINCodeToolStripMenuItem.Text = "Enter PIN Code";
            this.enterPINCodeToolStripMenuItem.Click += new System.EventHandler(this.enterPINCodeToolStripMenuItem_Click);

            this.changePINCodeToolStripMenuItem.Name = "changePINCodeToolStripMenuItem";
            this.changePINCodeToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.changePINCodeToolStripMenuItem.Text = "Change PIN Code";
            this.changePINCodeToolStripMenuItem.Click += new System.EventHandler(this.changePINCodeToolStripMenuItem_Click);

            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuBarViewMenuItem,
            this.menuBarOptionsMenuItem,
            this.menuBarHelpMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(284, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";

            this.menuBarViewMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuBarDeveloperModeMenuItem,
            this.menuBarQuitMenuItem});
            this.menuBarViewMenuItem.Name = "menuBarViewMenuItem";
            this.menuBarViewMenuItem.Size = new System.Drawing.Size(44, 20);
            this.menuBarViewMenuItem.Text = "View";

            this.menuBarDeveloperModeMenuItem.Name = "menuBarDeveloperModeMenuItem";
            this.menuBarDeveloperModeMenuItem.Size = new System.Drawing.Size(214, 22);
            this.menuBarDeveloperModeMenuItem.Text = "Change to Developer Mode";
            this.menuBarDeveloperModeMenuItem.Click += new System.EventHandler(this.menuBarDeveloperModeMenuItem_Click);

            this.menuBarQuitMenuItem.Name = "menuBarQuitMenuItem";
            this.menuBarQuitMenuItem.Size = new System.Drawing.Size(214, 22);
            this.menuBarQuitMenuItem.Text = "Quit";
            this.menuBarQuitMenuItem.Click += new System.EventHandler(this.menuBarQuitMenuItem_Click);

            this.menuBarOptionsMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuBarSelectAutomaticallyMenuItem,
            this.menuBarSearchNetworkMenuItem,
            this.menuBarDisablePollingMenuItem,
            this.menuBarResetMenuItem});
            this.menuBarOptionsMenuItem.Name = "menuBarOptionsMenuItem";
            this.menuBarOptionsMenuItem.Size = new System.Drawing.Size(61, 20);
            this.menuBarOptionsMenuItem.Text = "Options";

            this.menuBarSelectAutomaticallyMenuItem.Name = "menuBarSelectAutomaticallyMenuItem";
            this.menuBarSelectAutomaticallyMenuItem.Size = new System.Drawing.Size(214, 22);
            this.menuBarSelectAutomaticallyMenuItem.Text = "Select Network Automatically";
            this.menuBarSelectAutomaticallyMenuItem.Click += new System.EventHandler(this.menuBarSelectAutomaticallyMenuItem_Click);

            this.menuBarSearchNetworkMenuItem.Name = "menuBarSearchNetworkMenuItem";
            this.menuBarSearchNetworkMenuItem.Size = new System.Drawing.Size(214, 22);
            this.menuBarSearchNetworkMenuItem.Text = "Search Network...";
            this.menuBarSearchNetworkMenuItem.Click += new System.EventHandler(this.menuBarSearchNetworkMenuItem_Click);

            this.menuBarDisablePollingMenuItem.Name = "menuBarDisablePollingMenuItem";
            this.menuBarDisablePollingMenuItem.Size = new System.Drawing.Size(214, 22);
            this.menuBarDisablePollingMenuItem.Text = "Disable Polling";
            this.menuBarDisablePollingMenuItem.Click += new System.EventHandler(this.menuBarDisablePollingMenuItem_Click);

            this.menuBarResetMenuItem.Name = "menuBarResetMenuItem";
            this.menuBarResetMenuItem.Size = new System.Drawing.Size(214, 22);
            this.menuBarResetMenuItem.Text = "Reset Device";
            this.menuBarResetMenuItem.Click += new System.EventHandler(this.menuBarResetMenuItem_Click);

            this.menuBarHelpMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuBarAboutMenuItem,
            this.menuBarShowVersionsMenuItem});
            this.menuBarHelpMenuItem.Name = "menuBarHelpMenuItem";
            this.menuBarHelpMenuItem.Size = new System.Drawing.Size(44, 20);
            this.menuBarHelpMenuItem.Text = "Help";

            this.menuBarAboutMenuItem.Name = "menuBarAboutMenuItem";
            this.menuBarAboutMenuItem.Size = new System.Drawing.Size(149, 22);
            this.menuBarAboutMenuItem.Text = "About";
            this.menuBarAboutMenuItem.Click += new System.EventHandler(this.menuBarAboutMenuItem_Click);

            this.menuBarShowVersionsMenuItem.Name = "menuBarShowVersionsMenuItem";
            this.menuBarShowVersionsMenuItem.Size = new System.Drawing.Size(149, 22);
            this.menuBarShowVersionsMenuItem.Text = "Show Versions";
            this.menuBarShowVersionsMenuItem.Click += new System.EventHandler(this.menuBarShowVersionsMenuItem_Click);

            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lSignalStrength,
            this.dbmm,
            this.lConnectionTime1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 339);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(284, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 13;
            this.statusStrip1.Text = "statusStrip1";

            this.lSignalStrength.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.lSignalStrength.Image = ConnectionMgr.Properties.Resources.aSignalLevel0;
            this.lSignalStrength.Name = "lSignalStrength";
            this.lSignalStrength.Size = new System.Drawing.Size(32, 17);
            this.lSignalStrength.Click += new System.EventHandler(this.lSignalStrength_Click);

            this.dbmm.Name = "dbmm";
            this.dbmm.Size = new System.Drawing.Size(40, 17);
            this.dbmm.Text = "0 dBm";

            this.lConnectionTime1.Name = "lConnectionTime1";
            this.lConnectionTime1.Size = new System.Drawing.Size(70, 17);
            this.lConnectionTime1.Text = "00:00:00:00";

            this.lcregStatus.Location = new System.Drawing.Point(12, 36);
            this.lcregStatus.Name = "lcregStatus";
            this.lcregStatus.Size = new System.Drawing.Size(260, 20);
            this.lcregStatus.TabIndex = 1;

            this.lPlmnMode.Location = new System.Drawing.Point(12, 64);
            this.lPlmnMode.Name = "lPlmnMode";
            this.lPlmnMode.Size = new System.Drawing.Size(180, 20);
            this.lPlmnMode.TabIndex = 2;

            this.pbRoaming.Location = new System.Drawing.Point(204, 62);
            this.pbRoaming.Name = "pbRoaming";
            this.pbRoaming.Size = new System.Drawing.Size(20, 20);
            this.pbRoaming.TabIndex = 3;
            this.pbRoaming.TabStop = false;
            this.pbRoaming.Visible = false;

            this.pbFlightIcon.Location = new System.Drawing.Point(232, 62);
            this.pbFlightIcon.Name = "pbFlightIcon";
            this.pbFlightIcon.Size = new System.Drawing.Size(20, 20);
            this.pbFlightIcon.TabIndex = 4;
            this.pbFlightIcon.TabStop = false;
            this.pbFlightIcon.Visible = false;

            this.lUsimStatus.Location = new System.Drawing.Point(12, 92);
            this.lUsimStatus.Name = "lUsimStatus";
            this.lUsimStatus.Size = new System.Drawing.Size(260, 20);
            this.lUsimStatus.TabIndex = 5;

            this.bConnect.Enabled = false;
            this.bConnect.Image = ConnectionMgr.Properties.Resources.a55;
            this.bConnect.Location = new System.Drawing.Point(12, 124);
            this.bConnect.Name = "bConnect";
            this.bConnect.Size = new System.Drawing.Size(196, 56);
            this.bConnect.TabIndex = 6;
            this.bConnect.Text = "Connect";
            this.bConnect.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.bConnect.UseVisualStyleBackColor = true;
            this.bConnect.Click += new System.EventHandler(this.bConnectAutomatically_Click);

            this.bAutoConnect.Image = ConnectionMgr.Properties.Resources.search000;
            this.bAutoConnect.Location = new System.Drawing.Point(214, 124);
            this.bAutoConnect.Name = "bAutoConnect";
            this.bAutoConnect.Size = new System.Drawing.Size(58, 56);
            this.bAutoConnect.TabIndex = 7;
            this.bAutoConnect.Text = "Auto";
            this.bAutoConnect.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.bAutoConnect.UseVisualStyleBackColor = true;
            this.bAutoConnect.Click += new System.EventHandler(this.bAutoConnect_Click);

            this.bConfiguration.Location = new System.Drawing.Point(12, 196);
            this.bConfiguration.Name = "bConfiguration";
            this.bConfiguration.Size = new System.Drawing.Size(95, 23);
            this.bConfiguration.TabIndex = 8;
            this.bConfiguration.Text = "Configuration";
            this.bConfiguration.UseVisualStyleBackColor = true;
            this.bConfiguration.Click += new System.EventHandler(this.bConfiguration_Click);

            this.bExtendedData.Location = new System.Drawing.Point(113, 196);
            this.bExtendedData.Name = "bExtendedData";
            this.bExtendedData.Size = new System.Drawing.Size(95, 23);
            this.bExtendedData.TabIndex = 9;
            this.bExtendedData.Text = "Extended Data";
            this.bExtendedData.UseVisualStyleBackColor = true;
            this.bExtendedData.Click += new System.EventHandler(this.bExtendedData_Click);

            this.bPin.Location = new System.Drawing.Point(12, 225);
            this.bPin.Name = "bPin";
            this.bPin.Size = new System.Drawing.Size(95, 23);
            this.bPin.TabIndex = 10;
            this.bPin.Text = "PIN";
            this.bPin.UseVisualStyleBackColor = true;
            this.bPin.Click += new System.EventHandler(this.bPin_Click);

            this.bPincode.Location = new System.Drawing.Point(113, 225);
            this.bPincode.Name = "bPincode";
            this.bPincode.Size = new System.Drawing.Size(95, 23);
            this.bPincode.TabIndex = 11;
            this.bPincode.Text = "Pincode";
            this.bPincode.UseVisualStyleBackColor = true;
            this.bPincode.Click += new System.EventHandler(this.bPincode_Click);

            this.bAtCommands.Location = new System.Drawing.Point(220, 196);
            this.bAtCommands.Name = "bAtCommands";
            this.bAtCommands.Size = new System.Drawing.Size(95, 23);
            this.bAtCommands.TabIndex = 14;
            this.bAtCommands.Text = "AT Commands";
            this.bAtCommands.UseVisualStyleBackColor = true;
            this.bAtCommands.Visible = false;
            this.bAtCommands.Click += new System.EventHandler(this.bAtCommands_Click);

            this.bMenu.Location = new System.Drawing.Point(220, 225);
            this.bMenu.Name = "bMenu";
            this.bMenu.Size = new System.Drawing.Size(95, 23);
            this.bMenu.TabIndex = 15;
            this.bMenu.Text = "Menu";
            this.bMenu.UseVisualStyleBackColor = true;
            this.bMenu.Visible = false;
            this.bMenu.Click += new System.EventHandler(this.bMenu_Click);

            this.bDeveloperWidthMarker.Location = new System.Drawing.Point(330, 196);
            this.bDeveloperWidthMarker.Name = "bDeveloperWidthMarker";
            this.bDeveloperWidthMarker.Size = new System.Drawing.Size(20, 23);
            this.bDeveloperWidthMarker.TabIndex = 16;
            this.bDeveloperWidthMarker.UseVisualStyleBackColor = true;
            this.bDeveloperWidthMarker.Visible = false;

            this.pbPelroliaLogo.Location = new System.Drawing.Point(12, 262);
            this.pbPelroliaLogo.Name = "pbPelroliaLogo";
            this.pbPelroliaLogo.Size = new System.Drawing.Size(260, 60);
            this.pbPelroliaLogo.TabIndex = 12;
            this.pbPelroliaLogo.TabStop = false;
            this.pbPelroliaLogo.DoubleClick += new System.EventHandler(this.pbPelroliaLogo_DoubleClick);

            this.tPollingTimer.Interval = REGULAR_POLLING_TIME;
            this.tPollingTimer.Tick += new System.EventHandler(this.pollingTimer_Tick);

            this.tScrollPlmnName.Interval = 300;
            this.tScrollPlmnName.Tick += new System.EventHandler(this.tScrollPlmnName_Tick);

            this.tResetTimeoutTimer.Tick += new System.EventHandler(this.tResetTimeoutTimer_Tick);

            this.bgwRunConnect.WorkerSupportsCancellation = true;
            this.bgwRunConnect.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwRunConnect_DoWork);
            this.bgwRunConnect.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwRunConnect_RunWorkerCompleted);

            this.bgwRunDisconnect.WorkerSupportsCancellation = true;
            this.bgwRunDisconnect.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwRunDisconnect_DoWork);
            this.bgwRunDisconnect.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwRunDisconnect_RunWorkerCompleted);

            this.bgwRunSearch.WorkerSupportsCancellation = true;
            this.bgwRunSearch.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwRunSearch_DoWork);
            this.bgwRunSearch.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwRunSearch_RunWorkerCompleted);

            this.bwgUpgrageImage.WorkerSupportsCancellation = true;
            this.bwgUpgrageImage.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwgUpgrageImage_DoWork);
            this.bwgUpgrageImage.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwgUpgrageImage_RunWorkerCompleted);

            this.bgwSocketToVCOM.WorkerSupportsCancellation = true;
            this.bgwSocketToVCOM.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwSocketToVCOM_DoWork);
            this.bgwSocketToVCOM.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwSocketToVCOM_RunWorkerCompleted);

            this.bwgUsbUp.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwgUsbUp_DoWork);

            this.bwgUsbDown.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwgUsbDown_DoWork);

            this.bwgSetAutomaticConnectionMode.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwgSetAutomaticConnectionMode_DoWork);
            this.bwgSetAutomaticConnectionMode.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwgSetAutomaticConnectionMode_RunWorkerCompleted);

            this.bgwSignalSounds.WorkerSupportsCancellation = true;
            this.bgwSignalSounds.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwSignalSounds_DoWork);

            this.bgwPollStatus.WorkerSupportsCancellation = true;
            this.bgwPollStatus.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwPollStatus_DoWork);
            this.bgwPollStatus.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwPollStatus_RunWorkerCompleted);

            this.bgwCardStatus.WorkerSupportsCancellation = true;
            this.bgwCardStatus.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwCardStatus_DoWork);
            this.bgwCardStatus.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwCardStatus_RunWorkerCompleted);

            this.bgwSendCommand.WorkerSupportsCancellation = true;
            this.bgwSendCommand.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwSendCommand_DoWork);
            this.bgwSendCommand.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwSendCommand_RunWorkerCompleted);

            this.bgwEnableConnect.WorkerSupportsCancellation = true;
            this.bgwEnableConnect.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwEnableConnect_DoWork);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 361);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.lcregStatus);
            this.Controls.Add(this.lPlmnMode);
            this.Controls.Add(this.pbRoaming);
            this.Controls.Add(this.pbFlightIcon);
            this.Controls.Add(this.lUsimStatus);
            this.Controls.Add(this.bConnect);
            this.Controls.Add(this.bAutoConnect);
            this.Controls.Add(this.bConfiguration);
            this.Controls.Add(this.bExtendedData);
            this.Controls.Add(this.bPin);
            this.Controls.Add(this.bPincode);
            this.Controls.Add(this.bAtCommands);
            this.Controls.Add(this.bMenu);
            this.Controls.Add(this.bDeveloperWidthMarker);
            this.Controls.Add(this.pbPelroliaLogo);
            this.Controls.Add(this.statusStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ConnectionMgr.Properties.Resources.Red;
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Northwind LTE";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.Move += new System.EventHandler(this.MainForm_Move);
            this.Resize += new System.EventHandler(this.MainForm_Resize);
            this.cmsTrayIcon.ResumeLayout(false);
            this.cmTitleBarMenu.ResumeLayout(false);
            this.cmsPinManagment.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbRoaming)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbFlightIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPelroliaLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
