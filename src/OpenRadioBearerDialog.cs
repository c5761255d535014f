/*
 * A form that collects the settings for opening a radio bearer and hands them back as text in an
 * OpenRadioBearerParameters value. KeyPress handlers limit what can be typed, and a Validating
 * handler caps the four bit-rate boxes. The CheckedChanged and TextChanged handlers enable the
 * port boxes and the bit-rate boxes. OK and Cancel set DialogResult and hide the form, after which
 * the caller reads the values with getDialogParameters, which applies the same QCI threshold and
 * port rules as the enabling handlers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ConnectionMgr
{
    public class OpenRadioBearerDialog : Form
    {
        
        /// <summary>
        /// Values handed to the caller as entered text. Port fields stay null when isPorts is
        /// false, and the four bit rates stay null when isQciParameters is false.
        /// </summary>
        public struct OpenRadioBearerParameters
        {
            public string newCidNum;
            public string contextID;
            public string packetFilterID;
            public string precedenceIndex;
            public string sourceIP;
            public string maskIP;
            public string protocolId;
            public string QCI;
            public string GuaranteedBitrateDl;
            public string GuaranteedBitrateUl;
            public string MaxBitRateDL;
            public string MaxBitRateUL;
            public string startPort;
            public string endPort;
            public bool isPorts;
            public bool isQciParameters;
        };

        private enum ProtocolID
        {
            ICMP = 1,
            TCP = 6,
            UDP = 17,
        };

        /// <summary>
        /// QCI values below this, 1 to 4, enable the bit-rate boxes and get them copied out; 5 to 9
        /// do neither.
        /// </summary>
        private const uint QCI_NON_GBR_BEARERS = 5;
        /// <summary>
        /// The bit-rate boxes allow six digits, so up to 999999 can be typed; maxValue_Validating
        /// rejects anything above this limit, for example 300000.
        /// </summary>
        private const uint MAX_VALUE = 256000;

        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private TextBox tNewCidNum;
        private Label label2;
        private TextBox tContextID;
        private Label label3;
        private TextBox tPacketFilterID;
        private Label label4;
        private TextBox tMaskIP;
        private Label label5;
        private TextBox tSourceIP;
        private Label label6;
        private TextBox tPrecedenceIndex;
        private Label label7;
        private GroupBox gbQosParameters;
        private Label label8;
        private TextBox tMaxBitRateUL;
        private Label label9;
        private Label label10;
        private TextBox tGuaranteedBitrateDl;
        private TextBox tMaxBitRateDL;
        private Label label11;
        private Label label12;
        private TextBox tGuaranteedBitrateUl;
        private GroupBox gbGeneralParameters;
        private Button bCancel;
        private Button bOK;
        private ComboBox cbQCI;
        private TextBox tStartPort;
        private TextBox tPort;
        private ComboBox cbProtocolID;
        private CheckBox cbPorts;
        private Label label13;
        private TextBox tEndPort;
        private RadioButton rbPortRange;
        private RadioButton rbSinglePort;

        /// <summary>
        /// Setting cbQCI.Text raises cbQCI_TextChanged, so QCI 1 leaves the bit-rate boxes enabled
        /// from the start.
        /// </summary>
        public OpenRadioBearerDialog() {
            InitializeComponent();
            cbQCI.Text = "1";
            cbProtocolID.Text = "ICMP";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Besides layout, this wires the handlers: digit filtering on the numeric boxes and both
        /// combos, IP filtering on source and mask, the limit check on the bit rates, and port
        /// enabling. The port boxes and radio buttons start disabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.tNewCidNum = new TextBox();
            this.label2 = new Label();
            this.tContextID = new TextBox();
            this.label3 = new Label();
            this.tPacketFilterID = new TextBox();
            this.label4 = new Label();
            this.tMaskIP = new TextBox();
            this.label5 = new Label();
            this.tSourceIP = new TextBox();
            this.label6 = new Label();
            this.tPrecedenceIndex = new TextBox();
            this.label7 = new Label();
            this.gbQosParameters = new GroupBox();
            this.cbQCI = new ComboBox();
            this.label8 = new Label();
            this.tMaxBitRateUL = new TextBox();
            this.label9 = new Label();
            this.label10 = new Label();
            this.tGuaranteedBitrateDl = new TextBox();
            this.tMaxBitRateDL = new TextBox();
            this.label11 = new Label();
            this.label12 = new Label();
            this.tGuaranteedBitrateUl = new TextBox();
            this.gbGeneralParameters = new GroupBox();
            this.label13 = new Label();
            this.tEndPort = new TextBox();
            this.rbPortRange = new RadioButton();
            this.rbSinglePort = new RadioButton();
            this.cbPorts = new CheckBox();
            this.cbProtocolID = new ComboBox();
            this.tStartPort = new TextBox();
            this.tPort = new TextBox();
            this.bCancel = new Button();
            this.bOK = new Button();
            this.gbQosParameters.SuspendLayout();
            this.gbGeneralParameters.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(6, 16);
            this.label1.Name = "label1";
            this.label1.Size = new Size(84, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "New cid number";
            // 
            // tNewCidNum
            // 
            this.tNewCidNum.Location = new Point(110, 12);
            this.tNewCidNum.Name = "tNewCidNum";
            this.tNewCidNum.Size = new Size(100, 20);
            this.tNewCidNum.TabIndex = 1;
            this.tNewCidNum.Text = "2";
            this.tNewCidNum.KeyPress += new KeyPressEventHandler(this.OnlyNumbers_KeyPress);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(6, 41);
            this.label2.Name = "label2";
            this.label2.Size = new Size(62, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "Primary CID";
            // 
            // tContextID
            // 
            this.tContextID.Location = new Point(110, 37);
            this.tContextID.Name = "tContextID";
            this.tContextID.Size = new Size(100, 20);
            this.tContextID.TabIndex = 2;
            this.tContextID.Text = "1";
            this.tContextID.KeyPress += new KeyPressEventHandler(this.OnlyNumbers_KeyPress);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(6, 66);
            this.label3.Name = "label3";
            this.label3.Size = new Size(77, 13);
            this.label3.TabIndex = 10;
            this.label3.Text = "Packet filter ID";
            // 
            // tPacketFilterID
            // 
            this.tPacketFilterID.Location = new Point(110, 62);
            this.tPacketFilterID.Name = "tPacketFilterID";
            this.tPacketFilterID.Size = new Size(100, 20);
            this.tPacketFilterID.TabIndex = 3;
            this.tPacketFilterID.Text = "1";
            this.tPacketFilterID.KeyPress += new KeyPressEventHandler(this.OnlyNumbers_KeyPress);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(6, 141);
            this.label4.Name = "label4";
            this.label4.Size = new Size(46, 13);
            this.label4.TabIndex = 16;
            this.label4.Text = "Mask IP";
            // 
            // tMaskIP
            // 
            this.tMaskIP.Location = new Point(110, 137);
            this.tMaskIP.Name = "tMaskIP";
            this.tMaskIP.Size = new Size(100, 20);
            this.tMaskIP.TabIndex = 6;
            this.tMaskIP.KeyPress += new KeyPressEventHandler(this.tMaskIP_KeyPress);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(6, 116);
            this.label5.Name = "label5";
            this.label5.Size = new Size(54, 13);
            this.label5.TabIndex = 14;
            this.label5.Text = "Source IP";
            // 
            // tSourceIP
            // 
            this.tSourceIP.Location = new Point(110, 112);
            this.tSourceIP.Name = "tSourceIP";
            this.tSourceIP.Size = new Size(100, 20);
            this.tSourceIP.TabIndex = 5;
            this.tSourceIP.KeyPress += new KeyPressEventHandler(this.tSourceIP_KeyPress);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(6, 91);
            this.label6.Name = "label6";
            this.label6.Size = new Size(93, 13);
            this.label6.TabIndex = 12;
            this.label6.Text = "Precedence index";
            // 
            // tPrecedenceIndex
            // 
            this.tPrecedenceIndex.Location = new Point(110, 87);
            this.tPrecedenceIndex.Name = "tPrecedenceIndex";
            this.tPrecedenceIndex.Size = new Size(100, 20);
            this.tPrecedenceIndex.TabIndex = 4;
            this.tPrecedenceIndex.Text = "1";
            this.tPrecedenceIndex.KeyPress += new KeyPressEventHandler(this.OnlyNumbers_KeyPress);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(6, 166);
            this.label7.Name = "label7";
            this.label7.Size = new Size(60, 13);
            this.label7.TabIndex = 20;
            this.label7.Text = "Protocol ID";
            // 
            // gbQosParameters
            // 
            this.gbQosParameters.Controls.Add(this.cbQCI);
            this.gbQosParameters.Controls.Add(this.label8);
            this.gbQosParameters.Controls.Add(this.tMaxBitRateUL);
            this.gbQosParameters.Controls.Add(this.label9);
            this.gbQosParameters.Controls.Add(this.label10);
            this.gbQosParameters.Controls.Add(this.tGuaranteedBitrateDl);
            this.gbQosParameters.Controls.Add(this.tMaxBitRateDL);
            this.gbQosParameters.Controls.Add(this.label11);
            this.gbQosParameters.Controls.Add(this.label12);
            this.gbQosParameters.Controls.Add(this.tGuaranteedBitrateUl);
            this.gbQosParameters.Location = new Point(12, 259);
            this.gbQosParameters.Name = "gbQosParameters";
            this.gbQosParameters.Size = new Size(292, 148);
            this.gbQosParameters.TabIndex = 20;
            this.gbQosParameters.TabStop = false;
            this.gbQosParameters.Text = "QA Parameters";
            // 
            // cbQCI
            // 
            this.cbQCI.FormattingEnabled = true;
            this.cbQCI.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9"});
            this.cbQCI.Location = new Point(131, 14);
            this.cbQCI.Name = "cbQCI";
            this.cbQCI.Size = new Size(100, 21);
            this.cbQCI.TabIndex = 20;
            this.cbQCI.TextChanged += new EventHandler(this.cbQCI_TextChanged);
            this.cbQCI.KeyPress += new KeyPressEventHandler(this.OnlyNumbers_KeyPress);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new Point(6, 123);
            this.label8.Name = "label8";
            this.label8.Size = new Size(79, 13);
            this.label8.TabIndex = 30;
            this.label8.Text = "Max bit rate UL";
            // 
            // tMaxBitRateUL
            // 
            this.tMaxBitRateUL.Location = new Point(131, 119);
            this.tMaxBitRateUL.MaxLength = 6;
            this.tMaxBitRateUL.Name = "tMaxBitRateUL";
            this.tMaxBitRateUL.Size = new Size(100, 20);
            this.tMaxBitRateUL.TabIndex = 24;
            this.tMaxBitRateUL.Text = "10";
            this.tMaxBitRateUL.KeyPress += new KeyPressEventHandler(this.OnlyNumbers_KeyPress);
            this.tMaxBitRateUL.Validating += new System.ComponentModel.CancelEventHandler(this.maxValue_Validating);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new Point(6, 23);
            this.label9.Name = "label9";
            this.label9.Size = new Size(25, 13);
            this.label9.TabIndex = 22;
            this.label9.Text = "QCI";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new Point(6, 98);
            this.label10.Name = "label10";
            this.label10.Size = new Size(79, 13);
            this.label10.TabIndex = 28;
            this.label10.Text = "Max bit rate DL";
            // 
            // tGuaranteedBitrateDl
            // 
            this.tGuaranteedBitrateDl.Location = new Point(131, 44);
            this.tGuaranteedBitrateDl.MaxLength = 6;
            this.tGuaranteedBitrateDl.Name = "tGuaranteedBitrateDl";
            this.tGuaranteedBitrateDl.Size = new Size(100, 20);
            this.tGuaranteedBitrateDl.TabIndex = 21;
            this.tGuaranteedBitrateDl.Text = "32";
            this.tGuaranteedBitrateDl.KeyPress += new KeyPressEventHandler(this.OnlyNumbers_KeyPress);
            this.tGuaranteedBitrateDl.Validating += new System.ComponentModel.CancelEventHandler(this.maxValue_Validating);
            // 
            // tMaxBitRateDL
            // 
            this.tMaxBitRateDL.Location = new Point(131, 94);
            this.tMaxBitRateDL.MaxLength = 6;
            this.tMaxBitRateDL.Name = "tMaxBitRateDL";
            this.tMaxBitRateDL.Size = new Size(100, 20);
            this.tMaxBitRateDL.TabIndex = 23;
            this.tMaxBitRateDL.Text = "32";
            this.tMaxBitRateDL.KeyPress += new KeyPressEventHandler(this.OnlyNumbers_KeyPress);
            this.tMaxBitRateDL.Validating += new System.ComponentModel.CancelEventHandler(this.maxValue_Validating);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new Point(6, 48);
            this.label11.Name = "label11";
            this.label11.Size = new Size(112, 13);
            this.label11.TabIndex = 24;
            this.label11.Text = "Guaranteed bitrate DL";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new Point(6, 73);
            this.label12.Name = "label12";
            this.label12.Size = new Size(112, 13);
            this.label12.TabIndex = 26;
            this.label12.Text = "Guaranteed bitrate UL";
            // 
            // tGuaranteedBitrateUl
            // 
            this.tGuaranteedBitrateUl.Location = new Point(131, 69);
            this.tGuaranteedBitrateUl.MaxLength = 6;
            this.tGuaranteedBitrateUl.Name = "tGuaranteedBitrateUl";
            this.tGuaranteedBitrateUl.Size = new Size(100, 20);
            this.tGuaranteedBitrateUl.TabIndex = 22;
            this.tGuaranteedBitrateUl.Text = "10";
            this.tGuaranteedBitrateUl.KeyPress += new KeyPressEventHandler(this.OnlyNumbers_KeyPress);
            this.tGuaranteedBitrateUl.Validating += new System.ComponentModel.CancelEventHandler(this.maxValue_Validating);
            // 
            // gbGeneralParameters
            // 
            this.gbGeneralParameters.Controls.Add(this.label13);
            this.gbGeneralParameters.Controls.Add(this.tEndPort);
            this.gbGeneralParameters.Controls.Add(this.rbPortRange);
            this.gbGeneralParameters.Controls.Add(this.rbSinglePort);
            this.gbGeneralParameters.Controls.Add(this.cbPorts);
            this.gbGeneralParameters.Controls.Add(this.cbProtocolID);
            this.gbGeneralParameters.Controls.Add(this.tStartPort);
            this.gbGeneralParameters.Controls.Add(this.tPort);
            this.gbGeneralParameters.Controls.Add(this.label1);
            this.gbGeneralParameters.Controls.Add(this.tNewCidNum);
            this.gbGeneralParameters.Controls.Add(this.label7);
            this.gbGeneralParameters.Controls.Add(this.tContextID);
            this.gbGeneralParameters.Controls.Add(this.label2);
            this.gbGeneralParameters.Controls.Add(this.tPacketFilterID);
            this.gbGeneralParameters.Controls.Add(this.label3);
            this.gbGeneralParameters.Controls.Add(this.label4);
            this.gbGeneralParameters.Controls.Add(this.tPrecedenceIndex);
            this.gbGeneralParameters.Controls.Add(this.tMaskIP);
            this.gbGeneralParameters.Controls.Add(this.label6);
            this.gbGeneralParameters.Controls.Add(this.label5);
            this.gbGeneralParameters.Controls.Add(this.tSourceIP);
            this.gbGeneralParameters.Location = new Point(12, 12);
            this.gbGeneralParameters.Name = "gbGeneralParameters";
            this.gbGeneralParameters.Size = new Size(292, 241);
            this.gbGeneralParameters.TabIndex = 10;
            this.gbGeneralParameters.TabStop = false;
            this.gbGeneralParameters.Text = "General Parameters";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label13.Location = new Point(216, 210);
            this.label13.Name = "label13";
            this.label13.Size = new Size(14, 20);
            this.label13.TabIndex = 29;
            this.label13.Text = "-";
            // 
            // tEndPort
            // 
            this.tEndPort.Enabled = false;
            this.tEndPort.Location = new Point(232, 212);
            this.tEndPort.Name = "tEndPort";
            this.tEndPort.Size = new Size(45, 20);
            this.tEndPort.TabIndex = 13;
            this.tEndPort.KeyPress += new KeyPressEventHandler(this.OnlyNumbers_KeyPress);
            // 
            // rbPortRange
            // 
            this.rbPortRange.AutoSize = true;
            this.rbPortRange.Enabled = false;
            this.rbPortRange.Location = new Point(89, 214);
            this.rbPortRange.Name = "rbPortRange";
            this.rbPortRange.Size = new Size(79, 17);
            this.rbPortRange.TabIndex = 11;
            this.rbPortRange.TabStop = true;
            this.rbPortRange.Text = "Port Range";
            this.rbPortRange.UseVisualStyleBackColor = true;
            this.rbPortRange.CheckedChanged += new EventHandler(this.rbSinglePort_CheckedChanged);
            // 
            // rbSinglePort
            // 
            this.rbSinglePort.AutoSize = true;
            this.rbSinglePort.Enabled = false;
            this.rbSinglePort.Location = new Point(89, 189);
            this.rbSinglePort.Name = "rbSinglePort";
            this.rbSinglePort.Size = new Size(76, 17);
            this.rbSinglePort.TabIndex = 9;
            this.rbSinglePort.TabStop = true;
            this.rbSinglePort.Text = "Single Port";
            this.rbSinglePort.UseVisualStyleBackColor = true;
            this.rbSinglePort.CheckedChanged += new EventHandler(this.rbSinglePort_CheckedChanged);
            // 
            // cbPorts
            // 
            this.cbPorts.AutoSize = true;
            this.cbPorts.Location = new Point(10, 189);
            this.cbPorts.Name = "cbPorts";
            this.cbPorts.Size = new Size(72, 17);
            this.cbPorts.TabIndex = 8;
            this.cbPorts.Text = "Add Ports";
            this.cbPorts.UseVisualStyleBackColor = true;
            this.cbPorts.CheckedChanged += new EventHandler(this.cbPorts_CheckedChanged);
            // 
            // cbProtocolID
            // 
            this.cbProtocolID.FormattingEnabled = true;
            this.cbProtocolID.Items.AddRange(new object[] {
            "ICMP ",
            "TCP ",
            "UDP"});
            this.cbProtocolID.Location = new Point(110, 162);
            this.cbProtocolID.Name = "cbProtocolID";
            this.cbProtocolID.Size = new Size(100, 21);
            this.cbProtocolID.TabIndex = 7;
            this.cbProtocolID.KeyPress += new KeyPressEventHandler(this.OnlyNumbers_KeyPress);
            // 
            // tStartPort
            // 
            this.tStartPort.Enabled = false;
            this.tStartPort.Location = new Point(170, 212);
            this.tStartPort.Name = "tStartPort";
            this.tStartPort.Size = new Size(45, 20);
            this.tStartPort.TabIndex = 12;
            this.tStartPort.KeyPress += new KeyPressEventHandler(this.OnlyNumbers_KeyPress);
            // 
            // tPort
            // 
            this.tPort.Enabled = false;
            this.tPort.Location = new Point(170, 187);
            this.tPort.Name = "tPort";
            this.tPort.Size = new Size(45, 20);
            this.tPort.TabIndex = 10;
            this.tPort.KeyPress += new KeyPressEventHandler(this.OnlyNumbers_KeyPress);
            // 
            // bCancel
            // 
            this.bCancel.DialogResult = DialogResult.Cancel;
            this.bCancel.Location = new Point(156, 437);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new Size(75, 23);
            this.bCancel.TabIndex = 104;
            this.bCancel.Text = "Cancel";
            this.bCancel.UseVisualStyleBackColor = true;
            this.bCancel.Click += new EventHandler(this.bCancel_Click);
            // 
            // bOK
            // 
            this.bOK.Location = new Point(237, 437);
            this.bOK.Name = "bOK";
            this.bOK.Size = new Size(75, 23);
            this.bOK.TabIndex = 103;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new EventHandler(this.bOK_Click);
            // 
            // OpenRadioBearerDialog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(320, 466);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.bOK);
            this.Controls.Add(this.gbGeneralParameters);
            this.Controls.Add(this.gbQosParameters);
            this.Name = "OpenRadioBearerDialog";
            this.ShowIcon = false;
            this.Text = "Open Radio Bearer";
            this.gbQosParameters.ResumeLayout(false);
            this.gbQosParameters.PerformLayout();
            this.gbGeneralParameters.ResumeLayout(false);
            this.gbGeneralParameters.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Reads the controls' current text, so it is meant for after OK has hidden the form.
        /// Fields that the rules below skip keep their default of null or false.
        /// </summary>
        public void getDialogParameters(out OpenRadioBearerParameters param) {
            param = new OpenRadioBearerParameters();
            param.newCidNum = tNewCidNum.Text;
            param.contextID = tContextID.Text;
            param.packetFilterID = tPacketFilterID.Text;
            param.precedenceIndex = tPrecedenceIndex.Text;
            param.sourceIP = tSourceIP.Text;
            param.maskIP = tMaskIP.Text;
            // The protocol is sent as its number, e.g. "TCP " becomes "6"; an erased one is sent empty.
            param.protocolId = cbProtocolID.Text == "" ? "" : getProtocolIDFromString(cbProtocolID.Text).ToString();
            // Ports count only when a port mode is chosen too.
            if (cbPorts.Checked && (rbSinglePort.Checked || rbPortRange.Checked)) {
                param.isPorts = true;
                // A single port is sent as a range of one, so port 80 gives start "80" and end
                // "80".
                if (rbSinglePort.Checked) {
                    param.startPort = tPort.Text;
                    param.endPort = tPort.Text;
                }
                else {
                    param.startPort = tStartPort.Text;
                    param.endPort = tEndPort.Text;
                }
            } else {
                param.isPorts = false;
            }
            param.QCI = cbQCI.Text;
            if (cbQCI.Text != "") {
                // Typing in the editable combo is limited to digits.
                uint qci = Convert.ToUInt32(cbQCI.Text);
                // For example, QCI 3 returns all four bit rates, while QCI 7 leaves them null.
                if (qci < QCI_NON_GBR_BEARERS) {
                    param.isQciParameters = true;
                    param.GuaranteedBitrateDl = tGuaranteedBitrateDl.Text;
                    param.GuaranteedBitrateUl = tGuaranteedBitrateUl.Text;
                    param.MaxBitRateDL = tMaxBitRateDL.Text;
                    param.MaxBitRateUL = tMaxBitRateUL.Text;
                }
                else {
                    param.isQciParameters = false;
                }
            }
            else {
                param.isQciParameters = false;
            }
        }

        /// <summary>
        /// Matching is by substring, so the list item "TCP " with its trailing space still maps to
        /// 6. Any other text is parsed as a number, so a typed "17" gives 17.
        /// </summary>
        private uint getProtocolIDFromString(String ProtocolIDStr) {
            if (ProtocolIDStr.IndexOf("ICMP") != -1)
                return Convert.ToUInt32(ProtocolID.ICMP);
            if (ProtocolIDStr.IndexOf("TCP") != -1)
                return Convert.ToUInt32(ProtocolID.TCP);
            if (ProtocolIDStr.IndexOf("UDP") != -1)
                return Convert.ToUInt32(ProtocolID.UDP);
            return Convert.ToUInt32(ProtocolIDStr);
        }

        /// <summary>
        /// Backspace always passes. Any other key is suppressed by Handled unless the single
        /// character parses as an integer, which leaves only digits.
        /// </summary>
        private void OnlyNumbers_KeyPress(object sender, KeyPressEventArgs e) {
            int num = 0;
            if (e.KeyChar != '\b') {
                e.Handled = !Int32.TryParse(e.KeyChar.ToString(), out num);
            }
        }

        private void tSourceIP_KeyPress(object sender, KeyPressEventArgs e) {
            CommonUtilities.checkIsIpAddr(tSourceIP, e);
        }

        private void tMaskIP_KeyPress(object sender, KeyPressEventArgs e) {
            CommonUtilities.checkIsIpAddr(tMaskIP, e);
        }

        private void bCancel_Click(object sender, EventArgs e)
        {
            // Hide rather than Close keeps the form alive, so its control values stay readable by
            // getDialogParameters.
            DialogResult = DialogResult.Cancel;
            Hide();
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
           Hide();
        }

        private void cbQCI_TextChanged(object sender, EventArgs e)
        {
            uint qci;
            // Empty text fails to parse and leaves the enabled state as it was.
            if (!UInt32.TryParse(cbQCI.Text, out qci))
                return;
            // For example, "4" enables the four bit-rate boxes and "5" disables them.
            if (qci < QCI_NON_GBR_BEARERS)
            {
                tGuaranteedBitrateDl.Enabled = true;
                tGuaranteedBitrateUl.Enabled = true;
                tMaxBitRateDL.Enabled = true;
                tMaxBitRateUL.Enabled = true;
            }
            else
            {
                tGuaranteedBitrateDl.Enabled = false;
                tGuaranteedBitrateUl.Enabled = false;
                tMaxBitRateDL.Enabled = false;
                tMaxBitRateUL.Enabled = false;
            }
        }

        private void cbPorts_CheckedChanged(object sender, EventArgs e)
        {
            rbSinglePort.Enabled = cbPorts.Checked;
            rbPortRange.Enabled = cbPorts.Checked;
            // Unchecking also clears both radio buttons, so getDialogParameters cannot report
            // ports from a stale mode.
            if (!cbPorts.Checked)
            {
                rbSinglePort.Checked = false;
                rbPortRange.Checked = false;
                tPort.Enabled = false;
                tStartPort.Enabled = false;
                tEndPort.Enabled = false;
            }
        }

        /// <summary>
        /// Both radio buttons share this handler, and it reads both of their states, so a change to
        /// either one sets all three port boxes consistently.
        /// </summary>
        private void rbSinglePort_CheckedChanged(object sender, EventArgs e)
        {
            tPort.Enabled = rbSinglePort.Checked;
            tStartPort.Enabled = rbPortRange.Checked;
            tEndPort.Enabled = rbPortRange.Checked;
        }

        private void maxValue_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            uint value;
            // Only text that parses and exceeds the limit is rejected, so empty text passes.
            // Setting Cancel keeps focus in the box until the value is corrected.
            if (UInt32.TryParse(tb.Text, out value) && value > MAX_VALUE)
            {
                tb.SelectAll();
                MessageBox.Show("Maximum Value is " + MAX_VALUE.ToString() + ":",
                    "Illegal Value", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                e.Cancel = true;
            }
        }


    }
}
