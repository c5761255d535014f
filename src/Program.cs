using System;
using System.Windows.Forms;

namespace ConnectionMgr
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            MainForm mainForm = new MainForm();
            // The constructor sets m_quitApplication after an error box (bad registry values)
            if (!MainForm.m_quitApplication)
                Application.Run(mainForm);
        }
    }
}
