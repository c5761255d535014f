/*
 * A progress window that callers drive through its public setters for text, caption, status, value
 * and bar style; hideWindow sets the result and closes it. Closing clears the status line and
 * resets the bar to 0.
 */
using System;
using System.Windows.Forms;

namespace ConnectionMgr
{
    public partial class ProgressBarDialogBox : Form
    {
        public ProgressBarDialogBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The designer leaves the default range of 0 to 100, and ProgressBar.Value throws for
        /// values outside it.
        /// </summary>
        public void setProgressBarValue(int value)
        {
            pbConnection.Value = value;
            this.Invalidate();
        }

        public void hideWindow(DialogResult dialogResult)
        {
            DialogResult = dialogResult;
            Close();
        }

        public void setProgressBarText(string value)
        {
            ldescription.Text = value;
            // Restores a fixed window size after the description text changes.
            this.Width = 313;
            this.Height = 184;
        }

        public void setProgressBarCaption(string value)
        {
            this.Text = value;
        }

        private void ProgressBarDialogBox_FormClosing(object sender, FormClosingEventArgs e)
        {
            lProgressStatus.Text = "";
            pbConnection.Value = 0;
       }

        public void setProgressBarStatus(string value)
        {
            lProgressStatus.Text = value;
        }

        public void setProgressBarMarquee()
        {
            pbConnection.Style = ProgressBarStyle.Marquee;
        }

        public void setProgressBarBlocks()
        {
            pbConnection.Style = ProgressBarStyle.Blocks;
        }

        private void bCancel_Click(object sender, EventArgs e)
        {

        }
    }
}
