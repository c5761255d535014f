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
            this.lCurrPinCode = new System.Windows.Forms.Label();
            this.tCurrPinCode = new System.Windows.Forms.TextBox();
            this.lConfirmPinCode = new System.Windows.Forms.Label();
            this.tConfirmPinCode = new System.Windows.Forms.TextBox();
            this.lPinPrompt = new System.Windows.Forms.Label();
            this.lPinCounter = new System.Windows.Forms.Label();
            this.lNewPinCode = new System.Windows.Forms.Label();
            this.tNewPinCode = new System.Windows.Forms.TextBox();
            this.bCancel = new System.Windows.Forms.Button();
            this.bOK = new System.Windows.Forms.Button();
            this.SuspendLayout();

            this.lCurrPinCode.AutoSize = true;
            this.lCurrPinCode.Location = new System.Drawing.Point(22, 73);
            this.lCurrPinCode.Name = "lCurrPinCode";
            this.lCurrPinCode.Size = new System.Drawing.Size(90, 13);
            this.lCurrPinCode.TabIndex = 39;
            this.lCurrPinCode.Text = "Current PIN Code";

            this.tCurrPinCode.Location = new System.Drawing.Point(159, 69);
            this.tCurrPinCode.MaxLength = 8;
            this.tCurrPinCode.Name = "tCurrPinCode";
            this.tCurrPinCode.PasswordChar = '*';
            this.tCurrPinCode.Size = new System.Drawing.Size(96, 20);
            this.tCurrPinCode.TabIndex = 38;
            this.tCurrPinCode.TextChanged += new System.EventHandler(this.tCurrPinCode_TextChanged);
            this.tCurrPinCode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tCurrPinCode_KeyPress);

            this.lConfirmPinCode.AutoSize = true;
            this.lConfirmPinCode.Location = new System.Drawing.Point(22, 135);
            this.lConfirmPinCode.Name = "lConfirmPinCode";
            this.lConfirmPinCode.Size = new System.Drawing.Size(103, 13);
            this.lConfirmPinCode.TabIndex = 37;
            this.lConfirmPinCode.Text = "Confirmed PIN Code";

            this.tConfirmPinCode.Location = new System.Drawing.Point(159, 131);
            this.tConfirmPinCode.MaxLength = 8;
            this.tConfirmPinCode.Name = "tConfirmPinCode";
            this.tConfirmPinCode.PasswordChar = '*';
            this.tConfirmPinCode.Size = new System.Drawing.Size(96, 20);
            this.tConfirmPinCode.TabIndex = 36;
            this.tConfirmPinCode.TextChanged += new System.EventHandler(this.tConfirmPinCode_TextChanged);
            this.tConfirmPinCode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tConfirmPinCode_KeyPress);

            this.lPinPrompt.AutoSize = true;
            this.lPinPrompt.Location = new System.Drawing.Point(22, 11);
            this.lPinPrompt.Name = "lPinPrompt";
            this.lPinPrompt.Size = new System.Drawing.Size(171, 13);
            this.lPinPrompt.TabIndex = 35;
            this.lPinPrompt.Text = "Enter new PIN code, use 4-8 digits";

            this.lPinCounter.AutoSize = true;
            this.lPinCounter.Location = new System.Drawing.Point(22, 42);
            this.lPinCounter.Name = "lPinCounter";
            this.lPinCounter.Size = new System.Drawing.Size(91, 13);
            this.lPinCounter.TabIndex = 32;
            this.lPinCounter.Text = "Remaining retries:";

            this.lNewPinCode.AutoSize = true;
            this.lNewPinCode.Location = new System.Drawing.Point(22, 104);
            this.lNewPinCode.Name = "lNewPinCode";
            this.lNewPinCode.Size = new System.Drawing.Size(96, 13);
            this.lNewPinCode.TabIndex = 31;
            this.lNewPinCode.Text = "Modified PIN Code";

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
            this.Controls.Add(this.lCurrPinCode);
            this.Controls.Add(this.tCurrPinCode);
            this.Controls.Add(this.lConfirmPinCode);
            this.Controls.Add(this.tConfirmPinCode);
            this.Controls.Add(this.lPinPrompt);
            this.Controls.Add(this.lPinCounter);
            this.Controls.Add(this.lNewPinCode);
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

        private System.Windows.Forms.Label lCurrPinCode;
        private System.Windows.Forms.TextBox tCurrPinCode;
        private System.Windows.Forms.Label lConfirmPinCode;
        private System.Windows.Forms.TextBox tConfirmPinCode;
        private System.Windows.Forms.Label lPinPrompt;
        private System.Windows.Forms.Label lPinCounter;
        private System.Windows.Forms.Label lNewPinCode;
        private System.Windows.Forms.TextBox tNewPinCode;
        private System.Windows.Forms.Button bCancel;
        private System.Windows.Forms.Button bOK;
    }
}
