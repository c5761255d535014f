/*
 * Abstract base for a connection to a device. It holds the device address, a control endpoint and
 * a mutex, and declares the operations a concrete interface must supply: connect, send text,
 * receive a reply within a timeout, reset, disconnect, close and cancel a pending read.
 */
using ConnectionMgr;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ZedGraph;
using System.Windows.Forms;


namespace ConnectionMgr
{
    public abstract class DeviceInterface
    {
        /// <summary>
        /// Static, so one port number is shared by every instance of every subclass.
        /// </summary>
        public static int remote_control_port_number;
        public IPAddress m_ipAdd;
        public IPEndPoint m_IPEP_Control = null;
        public Mutex m_InterfaceMutex = null;
        public const string REMOTE_RESET_COMMAND = "RELAY_CMD_RESET_DEVICE";
        public const string LOCAL_HOST = "127.0.0.1";
        // //Abstract functions here
        public abstract bool sendDataToInterface(string data);
        public abstract bool isInterfaceConnected();
        public abstract bool receiveFromDevice(out string response, int recvTimeout);
        public abstract bool connectInterface();
        public abstract void resetInterface();
        public abstract void disconnectIntefrace();
        public abstract void sendResetCommand();
        public abstract void Close();
        public abstract void cancelCurrentRead();
    }
}
