// Stand-in for the USB device detection library. On this machine a device counts as attached
// while HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Enum\USB\VID_xxxx&PID_yyyy exists (the place
// the program itself reads COM port names from); the watch polls that key.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;

namespace ConnectionMgr
{
    public class USBClass
    {
        private const string USB_ENUM_KEY = @"SYSTEM\CurrentControlSet\Enum\USB";

        public class DeviceProperties
        {
        }

        public class USBDeviceEventArgs : EventArgs
        {
        }

        public delegate void USBDeviceEventHandler(object sender, USBDeviceEventArgs e);

        public event USBDeviceEventHandler USBDeviceAttached;
        public event USBDeviceEventHandler USBDeviceRemoved;

        private System.Threading.Timer m_watchTimer;
        private List<string> m_knownDevices;
        private Control m_owner;

        public bool RegisterForDeviceChange(bool register, Control owner)
        {
            if (m_watchTimer != null)
            {
                m_watchTimer.Dispose();
                m_watchTimer = null;
            }
            if (register)
            {
                m_owner = owner;
                m_knownDevices = readAttachedDevices();
                m_watchTimer = new System.Threading.Timer(watchDevices, null, 1000, 1000);
            }
            return true;
        }

        public void ProcessWindowsMessage(ref Message m)
        {
            // Device changes are found by the registry watch, not by WM_DEVICECHANGE.
        }

        public static bool GetUSBDevice(uint VID, uint PID, ref DeviceProperties DP, bool GetCOMPort)
        {
            // Keys stay open: Mono shares one handle among open keys of the same name, so closing one breaks the program's own.
            RegistryKey key = Registry.LocalMachine.OpenSubKey(String.Format(@"{0}\VID_{1:X4}&PID_{2:X4}", USB_ENUM_KEY, VID, PID));
            return key != null;
        }

        private static List<string> readAttachedDevices()
        {
            RegistryKey key = Registry.LocalMachine.OpenSubKey(USB_ENUM_KEY);
            return key == null ? new List<string>() : new List<string>(key.GetSubKeyNames());
        }

        private void watchDevices(object state)
        {
            List<string> devices = readAttachedDevices();
            bool attached = devices.Exists(d => !m_knownDevices.Contains(d));
            bool removed = m_knownDevices.Exists(d => !devices.Contains(d));
            m_knownDevices = devices;
            if (removed)
                raise(USBDeviceRemoved);
            if (attached)
                raise(USBDeviceAttached);
        }

        private void raise(USBDeviceEventHandler handler)
        {
            if (handler != null && m_owner.IsHandleCreated)
                m_owner.BeginInvoke(handler, this, new USBDeviceEventArgs());
        }
    }
}
