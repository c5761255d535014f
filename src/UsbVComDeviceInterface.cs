/*
 * Reaches a device through a virtual COM port, found by scanning WMI Win32_PnPEntity property
 * values for a registry-configured name followed by "(COMn)" and opened with the Rs232 class.
 * connectInterface holds the instance mutex, and when no Rs232 object exists, openVirtualCommPort
 * resolves the port number, builds the name and opens and initializes the port. Long reads are cut
 * into short slices so cancelCurrentRead, which only sets a flag, can end them early. An empty
 * read with a nonzero timeout closes the port. A static semaphore serializes opening and closing
 * across every instance, and a per-instance semaphore serializes WMI lookups.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Management;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Net.Sockets;
using System.Net;


using MySerialClass;

namespace ConnectionMgr
{
    class UsbVComDeviceInterface : DeviceInterface
    {
        private Rs232 m_serialPort;
        private ManagementClass m_devs;
        /// <summary>
        /// Static, so an open or close on any instance of this class waits for one in progress on
        /// another; code holding it must not call Close, which takes it again.
        /// </summary>
        private static Semaphore m_closingSemaphore = new Semaphore(1, 1);  /* Common to all instances */
        /// <summary>
        /// Per instance; held for the whole WMI scan in getDeviceByName.
        /// </summary>
        private Semaphore m_virtualComPortEnumerationSemaphore;
        private Socket m_remoteControlSocket;
        /// <summary>
        /// Reset at the start of every receive and set by cancelCurrentRead; only the sliced
        /// long-timeout read checks it, between slices.
        /// </summary>
        bool m_cancelRead;

        /*------------------------------------------------------------
         * Constructor does not open the port.
         * It will set the virtual COM port name at connect time.
         **----------------------------------------------------------*/
        public UsbVComDeviceInterface(int recvTimeout, int sendTimeout)
        {
            m_serialPort = null;
            m_devs = null;
            m_virtualComPortEnumerationSemaphore = new Semaphore(1,1);
            m_ipAdd = IPAddress.Parse(LOCAL_HOST);
            m_remoteControlSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            this.m_IPEP_Control = new IPEndPoint(this.m_ipAdd,DeviceInterface.remote_control_port_number);
            this.m_remoteControlSocket.ReceiveTimeout = 1000;
            this.m_remoteControlSocket.SendTimeout = 1000;
            m_InterfaceMutex = new Mutex();
        }

        ~UsbVComDeviceInterface()
        {
        }

        /*---------------------------------------------------------------------------
         * getVirtualCommPortNumber()
         * 
         * Looks up the device name stored in the registry and returns the number
         * of the virtual COM port the device is attached to, or -1.
         **------------------------------------------------------------------------*/
        private int getVirtualCommPortNumber()
        {
            Regex sPattern;
             string portNamePrefix = CommonUtilities.ReadFromLocalRegistry("Device Information", "Virtual Comm Port Name");
            portNamePrefix = CommonUtilities.ReadFromLocalRegistry("Device Information", "Virtual Comm Port Name");
                     portNamePrefix = CommonUtilities.ReadFromLocalRegistry("Device Information", "Virtual Comm Port Name");
            // The registry value is inserted as regex text without escaping, so characters such as
            // '(' or '.' in it keep their regex meaning. For example, prefix "Dev" matches "Dev
            // Serial (COM12)" and captures 12.
            if (portNamePrefix != null)
                 { 
                 sPattern = new Regex(portNamePrefix + ".*\\(COM(?<theComPort>\\d+)\\)");
               }
             else
                 {
                 sPattern = new Regex("Pelrolia.*\\(COM(?<theComPort>\\d+)\\)");
               }

            // An empty result from the scan fails the match below and gives -1.
            string device = getDeviceByName(sPattern);         // call to WMI API

            Match theMatch =  sPattern.Match(device);          // get just the COM port number
            if (theMatch.Success)
            {
                // "Dev Serial (COM7)" gives 7.
                return Convert.ToInt32(theMatch.Groups["theComPort"].Value);
            }
            else
            {
                return -1;
            }
        }

        /*---------------------------------------------------------------------
         * getDeviceByName(Regex deviceRegex)
         *
         * Uses the Windows Management Infrastructure or WMI to poll the
         * system for the device with a property matching the given pattern.
         *--------------------------------------------------------------------*/
        private string getDeviceByName(Regex deviceRegex)
        {
            m_virtualComPortEnumerationSemaphore.WaitOne();
            try
            {
                // The using block below disposes it after each query and sets it back to null, so
                // it is rebuilt for the next lookup.
                if (m_devs == null)
                {
                    // Points at the Win32_PnPEntity class in the local machine's root\CIMV2
                    // namespace.
                    ManagementPath path = new ManagementPath();
                    path.Server = ".";
                    path.NamespacePath = "root\\CIMV2";
                    path.RelativePath = "Win32_PnPentity";
                    m_devs = new ManagementClass(new ManagementScope(path), path, null);
                }
                List<string> name_array = new List<string>();

                using (ManagementClass devs = m_devs)
                {
                    m_devs = null;
                    ManagementObjectCollection moc = devs.GetInstances();
                    foreach (ManagementObject mo in moc)
                    {

                        PropertyDataCollection pdc = mo.Properties;
                        foreach (PropertyData pd in pdc)
                        {
                            // Properties without a value are skipped.
                            if (pd.Value != null)
                            {
                                Match theMatch = deviceRegex.Match(pd.Value.ToString());
                                if (theMatch.Success)
                                {
                                    String returnString = pd.Value.ToString();
                                    m_virtualComPortEnumerationSemaphore.Release();
                                    return returnString;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                Debug.WriteLine("DeviceInterface: getDeviceByName: Empty Exception");
            }
            m_virtualComPortEnumerationSemaphore.Release();
            return "";
        }

        /// <summary>
        /// Holds the static semaphore while resolving and opening. Returns false when no port
        /// number is found or Rs232.Open fails, and true when a port object already existed.
        /// </summary>
        private bool openVirtualCommPort()
        {
            int virtualComPortNum;
            string virtualCommPortName;
            bool success = true;
            try
            {
                m_closingSemaphore.WaitOne();
                virtualComPortNum = getVirtualCommPortNumber();
                if (virtualComPortNum == -1)
                {                    
                    m_closingSemaphore.Release();
                    return false;
                }

                virtualCommPortName = "COM" + virtualComPortNum.ToString();

                // COM9 stays "COM9", while COM12 becomes "\\.\COM12".
                if (virtualComPortNum >= 10) /* Windows 7 requirement to be able to open up the virtual com port */
                {
                    virtualCommPortName = "\\\\.\\" + virtualCommPortName;
                }
                // An existing Rs232 object is kept, so the name resolved above is used only when a
                // new one is created.
                if (m_serialPort == null)
                {
                    m_serialPort = new Rs232();
                    if (m_serialPort.Open(virtualCommPortName))
                    {
                        m_serialPort.Init(9600, 8, 0, 1);
                    }
                    else
                    {
                        // The unopened port object is dropped, so the next connect tries again.
                        m_serialPort = null;
                        success = false;
                    }
                }
             }
             catch (Exception)
             {
                 Debug.WriteLine("DeviceInterface: openVirtualCommPort: Empty Exception");
                 success = false;
             }

             m_closingSemaphore.Release();
             return success;
         }

         /// <summary>
         /// Encodes the text as UTF-8 and writes all its bytes in one Write call; unlike a failed
         /// receive, a write exception leaves the port in place and only returns false.
         /// </summary>
         public override bool sendDataToInterface(String data)
         {
             try
             {
                 if (isInterfaceConnected())
                 {
                     byte[] inBytes;
                     System.Text.UTF8Encoding encoder = new System.Text.UTF8Encoding();
                     inBytes = encoder.GetBytes(data);
                     m_serialPort.Write(inBytes,0, inBytes.Length);
                 }
                 else
                 {
                     // A send while disconnected writes nothing.
                     return false;
                 }
             }
             catch
             {
                 Debug.WriteLine("DeviceInterface: sendDataToInterface: Empty Exception");
                 return false;
             }
             //Simple return to retain backwards compatibility for the Interface Spec
             return true;
         }

         /// <summary>
         /// The result of connectInterface is discarded; check isInterfaceConnected afterwards.
         /// </summary>
         public override void resetInterface()
         {
             disconnectIntefrace();
             connectInterface();
         }

         public override bool connectInterface()
         {
             // Starts true, so when a port object already exists the call reports success without
             // touching the port.
             bool success = true;

             m_InterfaceMutex.WaitOne();

             // Connected here only means a port object exists; a failed open leaves none, so it is
             // retried.
             if (isInterfaceConnected() == false)
             {
                 success = openVirtualCommPort();
             }

             m_InterfaceMutex.ReleaseMutex();
             return success;
         }

         public override void disconnectIntefrace()
         {
             m_InterfaceMutex.WaitOne();
             try
             {
                 m_devs = null;
                 // Since connected only means a port object exists, any held port is closed here.
                 if (isInterfaceConnected())
                 {
                     Close();
                 }
             }
             catch (Exception)
             {
                 Debug.WriteLine("DeviceInterface: disconnectIntefrace: Empty Exception");
                 m_serialPort = null;
             }
             m_InterfaceMutex.ReleaseMutex();
         }

         /// <summary>
         /// Reads once with recvTimeout. For timeouts above 1200 ms it reads in slices of
         /// recvTimeout/30 until bytes arrive, more than 30 slices have run, or a cancel is seen;
         /// recvTimeout 3000 gives 100 ms slices and at most 31 Read calls, about 3.1 s. NULs are
         /// stripped from the result, and empty, cancelled or failed reads return false.
         /// </summary>
         public override bool receiveFromDevice(out string response, int recvTimeout)
         {
             bool ret_val = true;
             response = "";
             int count = 0;
             int numBytes = 0;
             byte[] recvData = new byte[1000];
             // Cleared here, so a cancel issued before the call starts has no effect.
             m_cancelRead = false;

             try
             {
                 if (recvTimeout > 1200)
                 {
                     /* Long timeouts are split into up to 30 shorter reads so that a
                      * pending read can be cancelled. */
                    m_serialPort.setTimeout((uint)recvTimeout/30);
                     while (isInterfaceConnected() && (numBytes == 0))
                     {
                       numBytes = m_serialPort.Read(recvData, 0, recvData.Length);
                       if (++count > 30 || (numBytes != 0) || (m_cancelRead == true))
                          break;
                     }
                 }
                 else
                 {
                     // A disconnected port skips the read and leaves numBytes at 0.
                     if (isInterfaceConnected())
                     {
                         m_serialPort.setTimeout((uint)recvTimeout);
                         numBytes = m_serialPort.Read(recvData, 0, recvData.Length);
                     }
                 }
                 if ((isInterfaceConnected()) && (numBytes > 0))
                 {
                     UTF8Encoding decoder = new System.Text.UTF8Encoding();

                     // The whole 1000-byte buffer is decoded, not just numBytes, and every NUL is
                     // removed afterwards. The array is new for each call, so its unused zero
                     // bytes vanish: "OK" plus 998 zeros gives "OK".
                     String theString = decoder.GetString(recvData);
                     while(true)
                     {
                         int theIndex = theString.IndexOf('\0');
                         if (theIndex == -1)
                             break;
                         else
                         {
                             theString = theString.Remove(theIndex,1);
                         }
                     }
                     response = theString;
                 }
                 else
                 {
                     // A cancelled or empty read with a nonzero timeout closes the port, so the
                     // caller must connect again; recvTimeout 0 leaves it open. An exception
                     // returns false without closing.
                     if (recvTimeout != 0)
                     {
                         Close();
                         ret_val = false;
                     }
                 }
             }
             catch (Exception)
             {
                 Debug.WriteLine("DeviceInterface: receiveFromDevice: Empty Exception");
                 return false;
             }

             if (response == "")
             {
                 ret_val = false;
             }
             return ret_val;
         }

         public override bool isInterfaceConnected()
         {
            // Returns true whenever a port object exists; one whose Open call failed is not kept.
            if (m_serialPort != null)
            {
                return true;
            }
            else
             return false;
         }

         public override void sendResetCommand()
        {
            try
            {
                // The ASCII reset string with its trailing NUL goes as one datagram to the
                // local-host control port; failures are only logged.
                byte[] theByte = System.Text.Encoding.ASCII.GetBytes("RELAY_CMD_RESET_DEVICE\0");
                m_remoteControlSocket.SendTo(theByte, this.m_IPEP_Control);
            }
            catch (Exception)
            {
                Debug.WriteLine("DeviceInterface: sendResetCommand: Empty Exception");
            }
        }

        /// <summary>
        /// A null port returns at once. Otherwise the finally sets the field to null and releases
        /// the semaphore whether or not Rs232.Close throws, so the next connect creates a new
        /// Rs232.
        /// </summary>
        public override void Close()
        {
            m_closingSemaphore.WaitOne();

            //  Added code to block the portName check and close logic within the class based on an internal logic.
            if (m_serialPort == null)
            {
                m_closingSemaphore.Release();
                return;
            }

            try
            {
                m_serialPort.Close();
            }
            catch (Exception)
            {
                Debug.WriteLine("DeviceInterface: Close: Empty Exception");
                
            }
            finally
            {
            if (m_serialPort != null)
            {
                m_serialPort = null;
            }
            m_closingSemaphore.Release();
            }
        }

        /// <summary>
        /// Only sets the flag; it stops a read with recvTimeout above 1200 ms after the current
        /// slice, and a shorter read ignores it.
        /// </summary>
        public override void cancelCurrentRead()
        {
            m_cancelRead = true;
        }    
   }
}
