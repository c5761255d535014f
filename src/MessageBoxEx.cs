/*
 * Shows a standard MessageBox with a WinForms timer running alongside it. When the timer fires, it
 * stops and closes the first open form, other than the owner, whose title equals the caption.
 */
using System;
using System.Windows.Forms;

namespace ConnectionMgr
{
    /// <summary>
    /// A message box that closes itself once its timeout has passed
    /// </summary>
    static class MessageBoxEx
    {
        public static DialogResult Show(IWin32Window owner, string text, string caption,
                                        MessageBoxButtons buttons, MessageBoxIcon icon, uint timeout)
        {
            Timer closeTimer = new Timer();
            // Math.Max keeps the interval at 1 or more, because a Timer rejects an interval below
            // 1; a timeout of 0 therefore fires after 1.
            closeTimer.Interval = (int)Math.Max(1, timeout);
            closeTimer.Tick += delegate
            {
                // Stopping first makes the close attempt run only once.
                closeTimer.Stop();
                foreach (Form form in Application.OpenForms)
                {
                    if (form != owner && form.Text == caption)
                    {
                        form.Close();
                        break;
                    }
                }
            };
            closeTimer.Start();
            DialogResult result = MessageBox.Show(owner, text, caption, buttons, icon);
            // The timer is stopped and disposed once the box returns, including when the user
            // closed it first.
            closeTimer.Stop();
            closeTimer.Dispose();
            return result;
        }
    }
}
