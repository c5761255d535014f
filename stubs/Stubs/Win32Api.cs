// Stand-in for the Windows API calls (user32) the program makes. Mono has no user32 and no
// window messages between processes: here message ids come from a table kept by this process,
// a broadcast reaches this process's open forms, and scroll information is read off the list box.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace ConnectionMgr
{
    public static class Win32Api
    {
        public enum WindowsVersions
        {
            Unknown,
            WindowsXP,
            WindowsVista,
            Windows7OrLater
        }

        public struct ScrollInfoStruct
        {
            public int cbSize;
            public int fMask;
            public int nMin;
            public int nMax;
            public int nPage;
            public int nPos;
            public int nTrackPos;
        }

        private static readonly Dictionary<string, int> m_messages = new Dictionary<string, int>();

        public static WindowsVersions GetCurrentWindowsVersion()
        {
            OperatingSystem os = Environment.OSVersion;
            if (os.Platform != PlatformID.Win32NT)
                return WindowsVersions.Unknown;
            if (os.Version.Major < 6)
                return WindowsVersions.WindowsXP;
            return os.Version.Minor == 0 && os.Version.Major == 6 ? WindowsVersions.WindowsVista : WindowsVersions.Windows7OrLater;
        }

        public static int RegisterWindowMessage(string format, params object[] args)
        {
            string name = String.Format(format, args);
            lock (m_messages)
            {
                int id;
                if (!m_messages.TryGetValue(name, out id))
                {
                    id = 0xC000 + m_messages.Count;
                    m_messages.Add(name, id);
                }
                return id;
            }
        }

        public static bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            List<Control> targets = new List<Control>();
            if (hWnd == new IntPtr(0xFFFF))
            {
                foreach (Form form in Application.OpenForms)
                    targets.Add(form);
            }
            else if (Control.FromHandle(hWnd) != null)
            {
                targets.Add(Control.FromHandle(hWnd));
            }
            MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (Control target in targets)
            {
                Message message = Message.Create(target.Handle, msg, wParam, lParam);
                Control receiver = target;
                target.BeginInvoke(new MethodInvoker(delegate { wndProc.Invoke(receiver, new object[] { message }); }));
            }
            return targets.Count > 0;
        }

        /// <summary>
        /// The bar argument and info.fMask are ignored here and every range and position field is
        /// written, unlike user32, which fills only the fields fMask asks for; nMax is the last
        /// item index and nPage the number of whole items that fit in the client height.
        /// </summary>
        public static bool GetScrollInfo(IntPtr hwnd, int bar, ref ScrollInfoStruct info)
        {
            ListBox listBox = Control.FromHandle(hwnd) as ListBox;
            if (listBox == null)
                return false;
            info.nMin = 0;
            info.nMax = Math.Max(0, listBox.Items.Count - 1);
            info.nPage = listBox.ItemHeight > 0 ? listBox.ClientSize.Height / listBox.ItemHeight : 0;
            info.nPos = listBox.TopIndex;
            info.nTrackPos = listBox.TopIndex;
            return true;
        }
    }
}
