namespace ConnectionMgr
{
    partial class InputPukCodeDialog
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
            this.lMessage = new System.Windows.Forms.Label();
            this.lPukCounter = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tPukCode = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tNewPinCode = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tConfirmPinCode = new System.Windows.Forms.TextBox();
            this.bCancel = new System.Windows.Forms.Button();
            this.bOK = new System.Windows.Forms.Button();
            this.SuspendLayout();

            this.lMessage.Location = new System.Drawing.Point(22, 8);
            this.lMessage.Name = "lMessage";
            this.lMessage.Size = new System.Drawing.Size(283, 30);
            this.lMessage.TabIndex = 0;

            this.lPukCounter.AutoSize = true;
            this.lPukCounter.Location = new System.Drawing.Point(22, 42);
            this.lPukCounter.Name = "lPukCounter";
            this.lPukCounter.Size = new System.Drawing.Size(0, 13);
            this.lPukCounter.TabIndex = 1;

            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(22, 73);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "PUK Code";

            this.tPukCode.Location = new System.Drawing.Point(159, 69);
            this.tPukCode.MaxLength = 8;
            this.tPukCode.Name = "tPukCode";
            this.tPukCode.PasswordChar = '*';
            this.tPukCode.Size = new System.Drawing.Size(96, 20);
            this.tPukCode.TabIndex = 3;
            this.tPukCode.TextChanged += new System.EventHandler(this.checkIfEnableOk);
            this.tPukCode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.onlyNumbers_KeyPress);

            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(22, 104);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(131, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "New PIN Code (4-8 digits)";

            this.tNewPinCode.Location = new System.Drawing.Point(159, 100);
            this.tNewPinCode.MaxLength = 8;
            this.tNewPinCode.Name = "tNewPinCode";
            this.tNewPinCode.PasswordChar = '*';
            this.tNewPinCode.Size = new System.Drawing.Size(96, 20);
            this.tNewPinCode.TabIndex = 5;
            this.tNewPinCode.TextChanged += new System.EventHandler(this.checkIfEnableOk);
            this.tNewPinCode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.onlyNumbers_KeyPress);

            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(22, 135);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(103, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Confirmed PIN Code";

            this.tConfirmPinCode.Location = new System.Drawing.Point(159, 131);
            this.tConfirmPinCode.MaxLength = 8;
            this.tConfirmPinCode.Name = "tConfirmPinCode";
            this.tConfirmPinCode.PasswordChar = '*';
            this.tConfirmPinCode.Size = new System.Drawing.Size(96, 20);
            this.tConfirmPinCode.TabIndex = 7;
            this.tConfirmPinCode.TextChanged += new System.EventHandler(this.checkIfEnableOk);
            this.tConfirmPinCode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.onlyNumbers_KeyPress);

            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(230, 191);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(75, 23);
            this.bCancel.TabIndex = 9;
            this.bCancel.Text = "Cancel";
            this.bCancel.UseVisualStyleBackColor = true;
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);

            this.bOK.Enabled = false;
            this.bOK.Location = new System.Drawing.Point(149, 191);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 8;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(317, 226);
            this.Controls.Add(this.lMessage);
            this.Controls.Add(this.lPukCounter);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tPukCode);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tNewPinCode);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tConfirmPinCode);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.bOK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InputPukCodeDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "PUK Code";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lMessage;
        private System.Windows.Forms.Label lPukCounter;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tPukCode;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tNewPinCode;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tConfirmPinCode;
        private System.Windows.Forms.Button bCancel;
        private System.Windows.Forms.Button bOK;
    }
}
