namespace ConnectionMgr
{
    partial class InputRemoteIP
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tRemoteIP = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tRemotePort = new System.Windows.Forms.TextBox();
            this.bCancel = new System.Windows.Forms.Button();
            this.bOK = new System.Windows.Forms.Button();
            this.SuspendLayout();

            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(22, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(200, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Enter the Technician PC address";

            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(22, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(58, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "IP Address";

            this.tRemoteIP.Location = new System.Drawing.Point(159, 38);
            this.tRemoteIP.MaxLength = 15;
            this.tRemoteIP.Name = "tRemoteIP";
            this.tRemoteIP.Size = new System.Drawing.Size(120, 20);
            this.tRemoteIP.TabIndex = 2;
            this.tRemoteIP.TextChanged += new System.EventHandler(this.checkIfEnableOk);
            this.tRemoteIP.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tRemoteIP_KeyPress);

            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(22, 73);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(26, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Port";

            this.tRemotePort.Location = new System.Drawing.Point(159, 69);
            this.tRemotePort.MaxLength = 5;
            this.tRemotePort.Name = "tRemotePort";
            this.tRemotePort.Size = new System.Drawing.Size(60, 20);
            this.tRemotePort.TabIndex = 4;
            this.tRemotePort.TextChanged += new System.EventHandler(this.checkIfEnableOk);
            this.tRemotePort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tRemotePort_KeyPress);

            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(230, 111);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(75, 23);
            this.bCancel.TabIndex = 6;
            this.bCancel.Text = "Cancel";
            this.bCancel.UseVisualStyleBackColor = true;
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);

            this.bOK.Enabled = false;
            this.bOK.Location = new System.Drawing.Point(149, 111);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 5;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(317, 146);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tRemoteIP);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tRemotePort);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.bOK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InputRemoteIP";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Technician PC";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tRemoteIP;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tRemotePort;
        private System.Windows.Forms.Button bCancel;
        private System.Windows.Forms.Button bOK;
    }
}
