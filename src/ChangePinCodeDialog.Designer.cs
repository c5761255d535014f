namespace ConnectionMgr
{
    partial class ChangePinCodeDialog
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
            this.label6 = new System.Windows.Forms.Label();
            this.tCurrPinCode = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tConfirmPinCode = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.lPinCounter = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tNewPinCode = new System.Windows.Forms.TextBox();
            this.bCancel = new System.Windows.Forms.Button();
            this.bOK = new System.Windows.Forms.Button();
            this.SuspendLayout();

            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(22, 73);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(90, 13);
            this.label6.TabIndex = 39;
            this.label6.Text = "Current PIN Code";

            this.tCurrPinCode.Location = new System.Drawing.Point(159, 69);
            this.tCurrPinCode.MaxLength = 8;
            this.tCurrPinCode.Name = "tCurrPinCode";
            this.tCurrPinCode.PasswordChar = '*';
            this.tCurrPinCode.Size = new System.Drawing.Size(96, 20);
            this.tCurrPinCode.TabIndex = 38;
            this.tCurrPinCode.TextChanged += new System.EventHandler(this.tCurrPinCode_TextChanged);
            this.tCurrPinCode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tCurrPinCode_KeyPress);

            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(22, 135);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(103, 13);
            this.label5.TabIndex = 37;
            this.label5.Text = "Confirmed PIN Code";

            this.tConfirmPinCode.Location = new System.Drawing.Point(159, 131);
            this.tConfirmPinCode.MaxLength = 8;
            this.tConfirmPinCode.Name = "tConfirmPinCode";
            this.tConfirmPinCode.PasswordChar = '*';
            this.tConfirmPinCode.Size = new System.Drawing.Size(96, 20);
            this.tConfirmPinCode.TabIndex = 36;
            this.tConfirmPinCode.TextChanged += new System.EventHandler(this.tConfirmPinCode_TextChanged);
            this.tConfirmPinCode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tConfirmPinCode_KeyPress);

            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(22, 11);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(171, 13);
            this.label4.TabIndex = 35;
            this.label4.Text = "Enter new PIN code, use 4-8 digits";

            this.lPinCounter.AutoSize = true;
            this.lPinCounter.Location = new System.Drawing.Point(22, 42);
            this.lPinCounter.Name = "lPinCounter";
            this.lPinCounter.Size = new System.Drawing.Size(91, 13);
            this.lPinCounter.TabIndex = 32;
            this.lPinCounter.Text = "Remaining retries:";

            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(22, 104);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(96, 13);
            this.label2.TabIndex = 31;
            this.label2.Text = "Modified PIN Code";

            this.tNewPinCode.Location = new System.Drawing.Point(159, 100);
            this.tNewPinCode.MaxLength = 8;
            this.tNewPinCode.Name = "tNewPinCode";
            this.tNewPinCode.PasswordChar = '*';
            this.tNewPinCode.Size = new System.Drawing.Size(96, 20);
            this.tNewPinCode.TabIndex = 30;
            this.tNewPinCode.TextChanged += new System.EventHandler(this.tNewPinCode_TextChanged);
            this.tNewPinCode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tNewPinCode_KeyPress);

            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(230, 191);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(75, 23);
            this.bCancel.TabIndex = 29;
            this.bCancel.Text = "Cancel";
            this.bCancel.UseVisualStyleBackColor = true;
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);

            this.bOK.Enabled = false;
            this.bOK.Location = new System.Drawing.Point(149, 191);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 28;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(317, 226);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.tCurrPinCode);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.tConfirmPinCode);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lPinCounter);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tNewPinCode);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.bOK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChangePinCodeDialog";
            this.ShowIcon = false;
            this.Text = "Change PIN Code";
            this.Shown += new System.EventHandler(this.ChangePinCodeDialog_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox tCurrPinCode;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tConfirmPinCode;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lPinCounter;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tNewPinCode;
        private System.Windows.Forms.Button bCancel;
        private System.Windows.Forms.Button bOK;
    }
}
