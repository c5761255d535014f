// Stand-in for the serial port class the program uses for the USB virtual COM port,
// over System.IO.Ports.SerialPort.
using System;
using System.IO.Ports;

namespace MySerialClass
{
    public class Rs232
    {
        private SerialPort m_port;

        public bool Open(string portName)
        {
            try
            {
                m_port = new SerialPort(portName.Replace(@"\\.\", ""));
                m_port.Open();
                return true;
            }
            catch (Exception)
            {
                m_port = null;
                return false;
            }
        }

        public void Init(int baudRate, int dataBits, int parity, int stopBits)
        {
            m_port.BaudRate = baudRate;
            m_port.DataBits = dataBits;
            m_port.Parity = (Parity)parity;
            m_port.StopBits = (StopBits)stopBits;
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            m_port.Write(buffer, offset, count);
        }

        public void setTimeout(uint timeout)
        {
            m_port.ReadTimeout = timeout == 0 ? 1 : (int)timeout;
        }

        public int Read(byte[] buffer, int offset, int count)
        {
            try
            {
                return m_port.Read(buffer, offset, count);
            }
            catch (TimeoutException)
            {
                return 0;
            }
        }

        public void Close()
        {
            if (m_port != null)
                m_port.Close();
        }
    }
}
