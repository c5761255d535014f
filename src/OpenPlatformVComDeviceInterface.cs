/*
 * Talks to a device over a serial COM port from System.IO.Ports, with a UDP socket to the local
 * host for reset commands. connectInterface reads a VID and a PID list from the registry and gives
 * up unless USBClass.GetUSBDevice reports one of the PIDs present. It then holds the per-instance
 * mutex while openVirtualCommPort picks, builds and opens the port. Sends write text lines, and
 * receives poll for buffered bytes and return them with NULs removed. A static semaphore
 * serializes opening and Close across every instance of this class, and Close drops the port
 * object so the next connect builds a new one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO.Ports;
using System.Windows.Forms;
using System.Threading;
using System.Management;
using System.Diagnostics;
using System.Net.Sockets;
using System.Net;


namespace ConnectionMgr
{
    public class OpenPlatformVComDeviceInterface : DeviceInterface
    {
        private MainForm m_mainForm;
        private SerialPort m_serialPort;
        private System.IO.Stream m_comPortStream;  
        /// <summary>
        /// Being static, an open or close on one instance of this class waits for any open or close
        /// in progress on another; code holding it must not call Close, which takes it again.
        /// </summary>
        private static Semaphore m_closingSemaphore = new Semaphore(1, 1);  /* Common to all instances */
        private Semaphore m_virtualComPortEnumerationSemaphore;

        private Socket m_remoteControlSocket;        
        private String m_vcomPortName;
        USBClass.DeviceProperties m_USBDeviceProperties;
      
        private UInt32 m_myDeviceVID;
        /// <summary>
        /// Rebuilt by SetPidVid on each connect; a parse error keeps the PIDs read before it, and a
        /// bad VID leaves the previous list, or null before the first connect.
        /// </summary>
        public List<UInt32> m_myDevicePIDList;
        /*------------------------------------------------------------
         * Constructor does not open the port.
         * The port is opened at connect time.
         **----------------------------------------------------------*/
        public OpenPlatformVComDeviceInterface(int recvTimeout, int sendTimeout, string comName)
        {
            m_serialPort = null;
            m_comPortStream = null;
            // An empty name makes openVirtualCommPort choose the port itself.
            m_vcomPortName = comName;
            m_virtualComPortEnumerationSemaphore = new Semaphore(1, 1);
            m_ipAdd = IPAddress.Parse(LOCAL_HOST);
            // The socket is never connected; sendResetCommand addresses each datagram to the
            // local-host endpoint built below.
            m_remoteControlSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            this.m_IPEP_Control = new IPEndPoint(this.m_ipAdd,DeviceInterface.remote_control_port_number);
            this.m_remoteControlSocket.ReceiveTimeout = 1000;
            this.m_remoteControlSocket.SendTimeout = 1000;
            // Serializes connect and disconnect on this instance; sends and receives do not take
            // it.
            m_InterfaceMutex = new Mutex();
        }

        ~OpenPlatformVComDeviceInterface()
        {
        }

    
        /// <summary>
        /// Runs under the static semaphore, which is released after the catch so every path
        /// releases it exactly once; any exception, including a failed Open, gives false.
        /// </summary>
        private bool openVirtualCommPort()
        {
             bool success = true;
             try
             {
                 m_closingSemaphore.WaitOne();
                 // An empty name means auto-select: the last system port that also appears in the
                 // Pelrolia list wins. A null name skips creation, and the IsOpen access below
                 // then throws and is caught as a failure.
                 string portName = m_vcomPortName;
                 if (m_vcomPortName == "")
                 {
                     // No port name given - take the latest matching port
                     // in case multiple platforms are attached
                     string[] ports = SerialPort.GetPortNames();

                     var oPortNames = CommonUtilities.GetPelroliaPortNames(true);

                     // Each match overwrites portName in GetPortNames order. With system ports
                     // COM3, COM5 and COM7, of which COM3 and COM7 are in the CommonUtilities
                     // list, COM7 is used.
                     foreach (string port in ports)
                         if (oPortNames.Contains(port))
                             portName = port;
                 }
                 if (portName != null)
                 {

                     // A SerialPort kept from an earlier failed open is reused; only a new one
                     // gets 9600 baud, 8 data bits, no parity, one stop bit, DTR on and RTS off.
                     if (m_serialPort == null)
                     {
                         m_serialPort = new SerialPort(portName, 9600, Parity.None, 8, StopBits.One);
                         m_serialPort.DtrEnable = true;
                         m_serialPort.RtsEnable = false;
                         m_serialPort.ReadTimeout = 1000;
                         m_serialPort.WriteTimeout = 1000;
                     }

                 }

                 // Before opening, an auto-selected port name is replaced with the last matching
                 // Pelrolia port; a name given to the constructor is kept. The read timeout is
                 // set to 100 s before the open; receiveFromDevice sets its own timeout.
                 if (m_serialPort.IsOpen == false)
                 {
                     m_serialPort.ReadTimeout = (1000 * 100);
                     string[] ports = SerialPort.GetPortNames();

                     var oPortNames = CommonUtilities.GetPelroliaPortNames(true);

                     foreach (string port in ports)
                         if (m_vcomPortName == "" && oPortNames.Contains(port))
                             m_serialPort.PortName = port;

                     // If Open throws, the SerialPort object stays set with IsOpen false, so
                     // isInterfaceConnected reports false and the next connect retries the open on
                     // the same object.
                     m_serialPort.Open();
                     m_comPortStream = m_serialPort.BaseStream;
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
         /// WriteLine appends SerialPort.NewLine, a line feed unless changed. A write that throws,
         /// such as after the 1 s write timeout, closes the port and returns false, so the caller
         /// has to connect again.
         /// </summary>
         public override bool sendDataToInterface(String data)
         {
             try
             {
                 /* Only send data to the device interface once the device port is open,
                  * since the port may be closed by a disconnectInterface call meanwhile.
                  **********************************************************************************/
                 if (isInterfaceConnected())
                 {
                     m_serialPort.WriteLine(data);
                 }
                 else
                 {
                     return false;
                 }
             }
             catch 
             {
                 Debug.WriteLine("DeviceInterface: sendDataToInterface Failed- Closing port");
                 Close();
                 return false;
             }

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
             try
             {
                 // false selects the "Device VID OP" and "Device PID OP" registry values.
                 this.SetPidVid(false);
                
                 bool result = false;
                 // The |= keeps querying every PID after a hit; a null list makes the foreach
                 // throw, and the catch turns that into false.
                 foreach (uint pid in m_myDevicePIDList)
                 result |= USBClass.GetUSBDevice(m_myDeviceVID,pid ,ref m_USBDeviceProperties, true);
                 if (result == false)
                 {                   
                     return result;
                 }
                 bool success = true;

                 // The USB presence check above runs outside the mutex; only the open is
                 // serialized.
                 m_InterfaceMutex.WaitOne();

                 if (isInterfaceConnected() == false)
                 {
                     success = openVirtualCommPort();
                 }

                 m_InterfaceMutex.ReleaseMutex();
                 return success;
             }
             catch
             {
                 return false;
             }
         }

         /// <summary>
         /// Closes only a port whose IsOpen is true, so an object whose open failed stays for
         /// reuse; if Close throws, the field is dropped so the next connect builds a fresh
         /// SerialPort.
         /// </summary>
         public override void disconnectIntefrace()
         {
             m_InterfaceMutex.WaitOne();
             try
             {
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
         /// Polls BytesToRead every 10 ms until data arrives or the count passes recvTimeout/10,
         /// then takes everything buffered in one ReadExisting call, so a message that arrives in
         /// pieces can be split across calls. For example, recvTimeout 500 allows 51 sleeps, about
         /// 510 ms, while recvTimeout 0 still sleeps once. A timeout, disconnection, exception or
         /// all-NUL result returns false.
         /// </summary>
         public override bool receiveFromDevice(out string response, int recvTimeout)
         {
             bool ret_val = true;
             response = "";
             int count = 0;
             byte[] recvData = new byte[1000];

             try
             {
                 if (m_serialPort != null)
                 {
                     m_serialPort.ReadTimeout = recvTimeout;
                 }
                 // A null port makes isInterfaceConnected false, so no member of m_serialPort is
                 // touched and the method returns false.
                 while ((isInterfaceConnected()) && (m_serialPort.BytesToRead == 0))
                 {
                     Thread.Sleep(10);
                     if (++count > (recvTimeout / 10))
                         break;
                 }
                 if (isInterfaceConnected() && (m_serialPort.BytesToRead > 0))
                 {
                     string recv = m_serialPort.ReadExisting();
                     while (true)
                     {
                         // Removes NULs one at a time wherever they sit; "A\0B\0" becomes "AB".
                         int theIndex = recv.IndexOf('\0');
                         if (theIndex == -1)
                             break;
                         else
                         {
                             recv = recv.Remove(theIndex, 1);
                         }
                     }
                     response = recv;
                 }
                 else
                 {
                     return false;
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

         /// <summary>
         /// True only for an existing SerialPort that reports IsOpen; a null port gives false.
         /// </summary>
         public override bool isInterfaceConnected()
         {
             if (m_serialPort != null)
                return m_serialPort.IsOpen;
             else
                 if(m_serialPort != null)
                 return true;
             else
             return false;
         }

         /// <summary>
         /// One ASCII datagram with its trailing NUL goes to the local-host control port; no reply
         /// is read and a failure is only logged.
         /// </summary>
         public override void sendResetCommand()
        {
            try
            {
                byte[] theByte = System.Text.Encoding.ASCII.GetBytes("RELAY_CMD_RESET_DEVICE\0");
                m_remoteControlSocket.SendTo(theByte, this.m_IPEP_Control);
            }
            catch (Exception)
            {
                Debug.WriteLine("DeviceInterface: sendResetCommand: Empty Exception");
            }
        }

        /// <summary>
        /// A null port returns at once after releasing the semaphore. On the normal path the port
        /// is closed and the field set to null, so isInterfaceConnected turns false and
        /// openVirtualCommPort later creates a new SerialPort.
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
                        bool result = false;
                        foreach (uint pid in m_myDevicePIDList)
                        result |= USBClass.GetUSBDevice(m_myDeviceVID,pid ,ref m_USBDeviceProperties, true);
                    if (result)
                    {                       
                    }
                    if (m_serialPort != null)
                        m_serialPort.Close();
                    
                    m_serialPort = null;
                }
                catch (Exception theErr)
                {
                    // If closing throws, it is tried again; if that also fails, a warning box
                    // shows the first error and the port name, and one last close is attempted.
                    Debug.WriteLine("DeviceInterface: Close: 1");
                    try
                    {
                        m_serialPort.Close();
                        m_serialPort = null;
                        
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("CM:22:\n\n" + theErr + "\n" + m_serialPort.PortName,
                            "Connection Manager Error",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                        try
                        {
                            m_serialPort.Close();
                            m_serialPort = null;
                        }
                        catch (Exception)
                        {
                        Debug.WriteLine("DeviceInterface: Close: 3");
                        }
                        Debug.WriteLine(" Close OK: 2");
                    }
                    Debug.WriteLine(" Close OK: 1");
                }
                m_closingSemaphore.Release();
                }

        /// <summary>
        /// Drops the first two characters of each value before parsing it as hex. VID "0x12AB"
        /// gives 0x12AB, and PIDs "0x0001; 0x0002" give 1 and 2, since each semicolon part is
        /// trimmed first. A null value or bad hex throws inside the try and is ignored, leaving the
        /// fields as noted at m_myDevicePIDList.
        /// </summary>
        private void SetPidVid(bool regularOrOp)
        {
            var vidRegStr = regularOrOp ? "Device VID" : "Device VID OP";
            var pidRegStr = regularOrOp ? "Device PID" : "Device PID OP";

            var vidStr = CommonUtilities.ReadFromLocalRegistry("Device Information", vidRegStr);
            var pidStr = CommonUtilities.ReadFromLocalRegistry("Device Information", pidRegStr);

            try
            {
                vidStr = vidStr.Substring(2);
                m_myDeviceVID = UInt32.Parse(vidStr, System.Globalization.NumberStyles.HexNumber);
                m_myDevicePIDList = new List<uint>();
                string[] s = pidStr.Split(';');
                for (int i = 0; i < s.Length; i++)
                {
                    string tempString = s[i];
                    tempString = tempString.Trim();
                    string pidInHex = tempString.Substring(2);
                    m_myDevicePIDList.Add(UInt32.Parse(pidInHex, System.Globalization.NumberStyles.HexNumber));
                }
            }
            catch (Exception) { }

        }
       /// <summary>
       /// No-op, so a pending receive runs until its own poll limit.
       /// </summary>
       public override void cancelCurrentRead()
        {
             /* Do nothing */
        }   
   }
}
