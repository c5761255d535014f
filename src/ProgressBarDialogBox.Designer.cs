namespace ConnectionMgr
{
    partial class ProgressBarDialogBox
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
            this.ldescription = new System.Windows.Forms.Label();
            this.pbConnection = new System.Windows.Forms.ProgressBar();
            this.bCancel = new System.Windows.Forms.Button();
            this.lProgressStatus = new System.Windows.Forms.Label();
            this.lUnplugWarning = new System.Windows.Forms.Label();
            this.SuspendLayout();

            this.ldescription.AutoSize = true;
            this.ldescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.ldescription.Location = new System.Drawing.Point(12, 8);
            this.ldescription.Name = "ldescription";
            this.ldescription.Size = new System.Drawing.Size(222, 16);
            this.ldescription.TabIndex = 0;
            this.ldescription.Text = "Please wait while UE is connecting...";
            this.ldescription.UseWaitCursor = true;

            this.pbConnection.Location = new System.Drawing.Point(34, 60);
            this.pbConnection.MarqueeAnimationSpeed = 500;
            this.pbConnection.Name = "pbConnection";
            this.pbConnection.Size = new System.Drawing.Size(226, 18);
            this.pbConnection.TabIndex = 1;
            this.pbConnection.UseWaitCursor = true;

            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(109, 90);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(88, 24);
            this.bCancel.TabIndex = 2;
            this.bCancel.Text = "Cancel";
            this.bCancel.UseVisualStyleBackColor = true;
            this.bCancel.UseWaitCursor = true;
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);

            this.lProgressStatus.AutoSize = true;
            this.lProgressStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.lProgressStatus.Location = new System.Drawing.Point(12, 41);
            this.lProgressStatus.Name = "lProgressStatus";
            this.lProgressStatus.Size = new System.Drawing.Size(83, 16);
            this.lProgressStatus.TabIndex = 3;
            this.lProgressStatus.Text = "                         ";
            this.lProgressStatus.UseWaitCursor = true;

            this.lUnplugWarning.AutoSize = true;
            this.lUnplugWarning.ForeColor = System.Drawing.Color.Brown;
            this.lUnplugWarning.Location = new System.Drawing.Point(98, 117);
            this.lUnplugWarning.Name = "lUnplugWarning";
            this.lUnplugWarning.Size = new System.Drawing.Size(99, 12);
            this.lUnplugWarning.TabIndex = 6;
            this.lUnplugWarning.Text = "Don't unplug device";
            this.lUnplugWarning.UseWaitCursor = true;

            this.AccessibleRole = System.Windows.Forms.AccessibleRole.Dialog;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(307, 159);
            this.ControlBox = false;
            this.Controls.Add(this.lUnplugWarning);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.pbConnection);
            this.Controls.Add(this.ldescription);
            this.Controls.Add(this.lProgressStatus);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressBarDialogBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Connection progress       Do not plug out devce";
            this.UseWaitCursor = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProgressBarDialogBox_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label ldescription;
        private System.Windows.Forms.ProgressBar pbConnection;
        private System.Windows.Forms.Button bCancel;
        private System.Windows.Forms.Label lProgressStatus;
        private System.Windows.Forms.Label lUnplugWarning;
    }
}
