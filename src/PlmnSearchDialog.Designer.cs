namespace ConnectionMgr
{
    partial class PlmnSearchDialog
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
            this.lbPlmnList = new System.Windows.Forms.ListBox();
            this.lHourGlass = new System.Windows.Forms.Label();
            this.bCancel = new System.Windows.Forms.Button();
            this.bOK = new System.Windows.Forms.Button();
            this.SuspendLayout();

            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(150, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Select a network to connect to";

            this.lbPlmnList.FormattingEnabled = true;
            this.lbPlmnList.Location = new System.Drawing.Point(15, 32);
            this.lbPlmnList.Name = "lbPlmnList";
            this.lbPlmnList.Size = new System.Drawing.Size(290, 134);
            this.lbPlmnList.TabIndex = 1;
            this.lbPlmnList.SelectedIndexChanged += new System.EventHandler(this.lbPlmnList_SelectedIndexChanged);

            this.lHourGlass.AutoSize = true;
            this.lHourGlass.ForeColor = System.Drawing.Color.Peru;
            this.lHourGlass.Location = new System.Drawing.Point(12, 176);
            this.lHourGlass.Name = "lHourGlass";
            this.lHourGlass.Size = new System.Drawing.Size(170, 13);
            this.lHourGlass.TabIndex = 2;
            this.lHourGlass.Text = "Searching for networks, please wait...";

            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(230, 201);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(75, 23);
            this.bCancel.TabIndex = 4;
            this.bCancel.Text = "Cancel";
            this.bCancel.UseVisualStyleBackColor = true;
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);

            this.bOK.Enabled = false;
            this.bOK.Location = new System.Drawing.Point(149, 201);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 3;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(317, 236);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lbPlmnList);
            this.Controls.Add(this.lHourGlass);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.bOK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PlmnSearchDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Network Search";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox lbPlmnList;
        private System.Windows.Forms.Label lHourGlass;
        private System.Windows.Forms.Button bCancel;
        private System.Windows.Forms.Button bOK;
    }
}
