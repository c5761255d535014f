namespace ConnectionMgr
{
    partial class InputPinCodeDialog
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
            this.lPrompt = new System.Windows.Forms.Label();
            this.lInUse = new System.Windows.Forms.Label();
            this.lPinCounter = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tPinCode = new System.Windows.Forms.TextBox();
            this.bCancel = new System.Windows.Forms.Button();
            this.bOK = new System.Windows.Forms.Button();
            this.SuspendLayout();

            this.lPrompt.AutoSize = true;
            this.lPrompt.Location = new System.Drawing.Point(22, 11);
            this.lPrompt.Name = "lPrompt";
            this.lPrompt.Size = new System.Drawing.Size(120, 13);
            this.lPrompt.TabIndex = 0;
            this.lPrompt.Text = "Please Enter PIN Code";

            this.lInUse.AutoSize = true;
            this.lInUse.Location = new System.Drawing.Point(22, 42);
            this.lInUse.Name = "lInUse";
            this.lInUse.Size = new System.Drawing.Size(0, 13);
            this.lInUse.TabIndex = 1;

            this.lPinCounter.AutoSize = true;
            this.lPinCounter.Location = new System.Drawing.Point(22, 73);
            this.lPinCounter.Name = "lPinCounter";
            this.lPinCounter.Size = new System.Drawing.Size(0, 13);
            this.lPinCounter.TabIndex = 2;

            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(22, 104);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(131, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "PIN Code (4-8 digits)";

            this.tPinCode.Location = new System.Drawing.Point(159, 100);
            this.tPinCode.MaxLength = 8;
            this.tPinCode.Name = "tPinCode";
            this.tPinCode.PasswordChar = '*';
            this.tPinCode.Size = new System.Drawing.Size(96, 20);
            this.tPinCode.TabIndex = 4;
            this.tPinCode.TextChanged += new System.EventHandler(this.tPinCode_TextChanged);
            this.tPinCode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tPinCode_KeyPress);

            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(230, 141);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(75, 23);
            this.bCancel.TabIndex = 6;
            this.bCancel.Text = "Cancel";
            this.bCancel.UseVisualStyleBackColor = true;
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);

            this.bOK.Enabled = false;
            this.bOK.Location = new System.Drawing.Point(149, 141);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 5;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(317, 176);
            this.Controls.Add(this.lPrompt);
            this.Controls.Add(this.lInUse);
            this.Controls.Add(this.lPinCounter);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tPinCode);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.bOK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InputPinCodeDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "PIN Code";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lPrompt;
        private System.Windows.Forms.Label lInUse;
        private System.Windows.Forms.Label lPinCounter;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tPinCode;
        private System.Windows.Forms.Button bCancel;
        private System.Windows.Forms.Button bOK;
    }
}
