/*
 * Exchanges data with a remote endpoint over TCP and sends reset commands to the same address over
 * UDP. The constructor chooses registry keys by the "Device Location" value and builds both
 * endpoints. connectInterface pings the address, starts an asynchronous connect and returns the
 * socket's current Connected state. A call may therefore return false while the connect is
 * pending, and a later call returns true once it has completed. m_InterfaceMutex serializes
 * connect and disconnect and m_socketMutex serializes sends, while receive and Close take neither.
 * Close and failed sends or receives close the socket, and the next connect builds a new one.
 */
using System;
using System.Linq;
using System.Text;
using System.Net.NetworkInformation;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;


namespace ConnectionMgr
{
    class RemoteDeviceInterface : DeviceInterface
    {
        /*----------------------------------------------------------------------
         * The first socket to remote (TCP) is used for the incoming/outgoing
         * data streams.
         * 
         * The second socket (UDP) is used for the special control messages to
         * the remote end: Restart Device for one.
         *--------------------------------------------------------------------*/

        private IPEndPoint m_IPEP_Main;
        /// <summary>
        /// Replaced by a new Socket on every connect attempt made while not connected; null before
        /// the first connect and after a successful Close or a disconnect.
        /// </summary>
        private Socket m_socketToRemote;
        private Socket m_remoteControlSocket;
        private Mutex m_socketMutex;
        /// <summary>
        /// True from BeginConnect until OnConnect runs, so a connect call during a pending connect
        /// returns false instead of starting a second one; it is also cleared when the ping fails
        /// or the connect code throws.
        /// </summary>
        private bool m_inConnectProcess;

        /*-------------------------------------------------------------
         * Constructor reads the remote address from the registry and
         * prepares:
         * 1)   The endpoint for the TCP socket to Remote
         * 2)   The UDP control socket to Remote
         *------------------------------------------------------------*/
        public RemoteDeviceInterface(int recvTimeout, int sendTimeout)
        {
            try
            {
                m_InterfaceMutex = new Mutex();
                // Created first so the send lock exists even when construction returns early or
                // fails.
                m_socketMutex = new Mutex();
                m_socketToRemote = null;
                m_IPEP_Main = null;
                m_inConnectProcess = false;

                string sIpAdd = "";
                string sPort = "";

                String devLoc = CommonUtilities.ReadConnectionManagerKeyFromRegistry("Device Location");
                

                // A null or unlisted location, including the three cases named here, returns with
                // m_IPEP_Main and the control socket still null. Every later connect then throws
                // inside its try and returns false.
                switch (devLoc)
                {
                    case "TechnitionPC":
                    case "AndroidTablet":
                        sIpAdd = CommonUtilities.ReadConnectionManagerKeyFromRegistry("Sockets\\IPAddresses", "ConnectionManager_To_Remote");
                        sPort = CommonUtilities.ReadConnectionManagerKeyFromRegistry("Sockets\\Ports", "ConnectionManager_To_Remote");
                        break;
                    case "OpenPlatform":
                        sIpAdd = CommonUtilities.ReadConnectionManagerKeyFromRegistry("Sockets\\IPAddresses", "AT_Interface");
                        sPort = CommonUtilities.ReadConnectionManagerKeyFromRegistry("Sockets\\Ports", "AT_Interface");
                        break;
                    case "MultiUE":
                    case "Hosted Device":
                    case "RemoteDiagnostics":
                    default:
                        return;
                }


                // Missing values warn and return, leaving the endpoints unset as above.
                if (sIpAdd == null || sPort == null || sIpAdd == "" || sPort == "")
                {
                    MessageBox.Show("CM: Remote IP or Port not found in registry\nNo connection to Remote device",
                                            "Critical Error",
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Warning);
                    return;
                }

                // Bad address or port text throws FormatException, which passes out of the
                // constructor since only SocketException is caught below.
                m_ipAdd = IPAddress.Parse(sIpAdd);

                m_IPEP_Main = new IPEndPoint(m_ipAdd, Convert.ToInt32(sPort));

               // Establish UDP connection. 
                m_remoteControlSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                // The control endpoint reuses the data address with the shared control port number
                // from DeviceInterface.
                this.m_IPEP_Control = new IPEndPoint(this.m_ipAdd, DeviceInterface.remote_control_port_number);
                this.m_remoteControlSocket.ReceiveTimeout = 1000;
                this.m_remoteControlSocket.SendTimeout = 1000;
            }
            catch (SocketException)
            {
                MessageBox.Show("CM: Can't connect to remote device\n",
                                    "Critical Error",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
            }
        }

        ~RemoteDeviceInterface()
        {

        }
        public override void resetInterface()
        {
            disconnectIntefrace();
            connectInterface();
        }

        /// <summary>
        /// Called when BeginConnect completes, successfully or not; it only clears the pending
        /// flag, and success is read later from Socket.Connected.
        /// </summary>
        public void OnConnect(IAsyncResult ar)
        {
            m_inConnectProcess = false;
        }

        public override bool connectInterface()
        {

            try
            {
                this.m_InterfaceMutex.WaitOne();
                if (m_socketToRemote == null || !isInterfaceConnected())
                {
                    if (m_inConnectProcess)
                    {
                        this.m_InterfaceMutex.ReleaseMutex();
                        return false;
                    }
                    else
                        this.m_inConnectProcess = true;
                    m_socketToRemote = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.IP);
                    // With linger off, Close returns at once and the system delivers any unsent
                    // data in the background.
                    m_socketToRemote.LingerState = new LingerOption(false, 0);
                    m_socketToRemote.ReceiveTimeout = 1000;
                    m_socketToRemote.SendTimeout = 1000;
                    m_socketToRemote.Blocking = true;
                    Ping thePing = new Ping();
                    PingOptions thePingOptions = new PingOptions();
                    thePingOptions.DontFragment = true;
                    String theString = "aaaaaaaaaaaa";
                    byte[] pingBuffer = System.Text.Encoding.ASCII.GetBytes(theString);
                    // A 100 ms ping with a 12-byte payload gates the connect, so a host that does
                    // not answer ICMP echo is never connected to; a throwing Ping.Send lands in
                    // the catch.
                    PingReply testReply = thePing.Send(m_IPEP_Main.Address, 100, pingBuffer, thePingOptions);
                    if (testReply.Status == IPStatus.Success)
                    {
                        AsyncCallback callback = new AsyncCallback(OnConnect);
                        // Returns at once; the socket is passed as the state object.
                        m_socketToRemote.BeginConnect(m_IPEP_Main, callback, m_socketToRemote);
                    }
                    else
                    {
                        this.m_inConnectProcess = false;
                    }
                }
            }
            catch (Exception)
            {
                // A ping error or a missing endpoint also ends here; no connect is pending then.
                Debug.WriteLine("connectInterface: Empty Exception");
                this.m_inConnectProcess = false;
                this.m_InterfaceMutex.ReleaseMutex();
                return false;
            }

            this.m_InterfaceMutex.ReleaseMutex();
            // Right after BeginConnect this may still be false; a later call finds the socket
            // connected, skips the block and returns true.
            return isInterfaceConnected();
        }

        /// <summary>
        /// Closes only a connected socket but always drops the reference; with a null socket the
        /// Connected access throws and is caught, and the mutex is still released.
        /// </summary>
        public override void disconnectIntefrace()
        {
            try
            {
                this.m_InterfaceMutex.WaitOne();
                if (m_socketToRemote.Connected)
                {
                    Close();
                }
            }
            catch (Exception)
            {
                Debug.WriteLine("disconnectIntefrace: Empty Exception");
            }
            m_socketToRemote = null;

            this.m_InterfaceMutex.ReleaseMutex();
        }

        /// <summary>
        /// ASCII encoding turns each non-ASCII character into '?'. m_socketMutex keeps concurrent
        /// sends from interleaving, and a send error closes the socket and returns false.
        /// </summary>
        public override bool sendDataToInterface(String data)
        {
            m_socketMutex.WaitOne();
            try
            {
                if (isInterfaceConnected())
                {
                    byte[] send = System.Text.Encoding.ASCII.GetBytes(data);
                    m_socketToRemote.Send(send);
                }
                else
                {
                    // A disconnected socket sends nothing.
                    m_socketMutex.ReleaseMutex();
                    return false;
                }
            }
            catch
            {
                Debug.WriteLine("sendDataToInterface: Empty Exception");
                Close();
                m_socketMutex.ReleaseMutex();
                return false;
            }
            m_socketMutex.ReleaseMutex();
            return true;
        }

        /// <summary>
        /// Swaps in sendTimeout for this one send. For example, with a 1000 ms socket timeout and
        /// sendTimeout 5000, the send may block up to 5 s and the timeout reads 1000 again
        /// afterwards.
        /// </summary>
        public bool sendData(String data, int sendTimeout)
        {
            int oldTO = m_socketToRemote.SendTimeout;
            m_socketToRemote.SendTimeout = sendTimeout;
            bool res;
            try
            {
                res = sendDataToInterface(data);
            }
            catch (SocketException)
            {
                Debug.WriteLine("sendData: Empty Exception");
                Close();
                return false;
            }
            finally
            {
                // A failed send closes the socket and sets it to null.
                if (m_socketToRemote != null)
                    m_socketToRemote.SendTimeout = oldTO;
            }
            return res;
        }

        public override void sendResetCommand()
        {
            try
            {
                // The ASCII reset string with its trailing NUL goes as one datagram to the remote
                // address on the control port, with no reply awaited.
                byte[] theByte = System.Text.Encoding.ASCII.GetBytes("RELAY_CMD_RESET_DEVICE\0");
             
                m_remoteControlSocket.SendTo(theByte, this.m_IPEP_Control);
            }

            catch (Exception)
            {
                // Also reached when the constructor returned early and left the control socket null.
                Debug.WriteLine("sendResetCommand: Empty Exception");
            }
        }

        /*-----------------------------------------------------------
         * Receives one block of data from the remote socket, waiting
         * at most recvTimeout milli-seconds.
         **---------------------------------------------------------*/
        public override bool receiveFromDevice(out String response, int recvTimeout)
        {
            byte[] recvData = new byte[1000];
            response = "";
            
            int OldReceiveTimeOut = 0;
            int numBytes = 0;
            
            try
            {
                OldReceiveTimeOut = m_socketToRemote.ReceiveTimeout;
                m_socketToRemote.ReceiveTimeout = recvTimeout;
                // Receive blocks up to recvTimeout ms, or indefinitely for 0, and returns at most
                // 1000 bytes of what has arrived. A timeout throws SocketException, so a quiet
                // remote makes this close the socket and return false.
                numBytes = m_socketToRemote.Receive(recvData);
            }
            catch (Exception)
            {
                Debug.WriteLine("receiveFromDevice: Empty Exception");
                Close();
                return false;
            }
            // The whole buffer is decoded, and Trim('\0') strips the zero bytes after the data, so
            // 5 received bytes "READY" plus 995 zeros give "READY". A peer that closed gives 0
            // bytes, an empty string and false.
            response = response + System.Text.Encoding.ASCII.GetString(recvData);
            response = response.Trim('\0') ;
            m_socketToRemote.ReceiveTimeout = OldReceiveTimeOut;

            if (response == "")
                return false;
            return true;
        }

        /*--------------------------------------------------------------------
         * isInterfaceConnected():  The only way to check for a TCP stream
         * is via the properties made available by the connected socket.
         *------------------------------------------------------------------*/
        public override bool isInterfaceConnected()
        {
            // Connected reflects the socket state as of its last send or receive, so a dropped
            // link can still read true until an operation fails.
            if (m_socketToRemote != null)
            {
                return m_socketToRemote.Connected;
            }
            return false;
        }

        /// <summary>
        /// If Shutdown throws, such as on a socket that never connected, the reference is kept; a
        /// null socket is caught the same way.
        /// </summary>
        public override void Close()
        {
            try
            {
                m_socketToRemote.Shutdown(SocketShutdown.Both);
                m_socketToRemote.Close();
                m_socketToRemote = null;
            }
            catch
            {
                Debug.WriteLine("DeviceInterface: Close: Empty Exception");
            }
        }

        /// <summary>
        /// No-op; a pending receive ends only at its socket timeout.
        /// </summary>
        public override void cancelCurrentRead()
        {
             /* Do nothing */
        }
    }
}
