// Stands in for the maker's serial-port library (NetRsDevice): a barcode scanner on a COM port,
// read over System.IO.Ports.SerialPort; every received line (CR and/or LF ended) is passed on
// as a string.
using System.IO.Ports;

namespace NetRsDevice.NetWork.ReceiveEvent
{
    /// <summary>Text received on the port.</summary>
    public delegate void StringDataReceivedHandler(object sender, string data);
}

namespace NetRsDevice
{
    /// <summary>RS232 device.</summary>
    public class NetRs232
    {
        private readonly SerialPort port;
        private string received = "";

        public event NetWork.ReceiveEvent.StringDataReceivedHandler DataReceived;

        public NetRs232(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits)
        {
            port = new SerialPort(portName, baudRate, parity, dataBits, stopBits);
            port.DataReceived += (s, e) =>
            {
                received += port.ReadExisting();
                int end;
                while ((end = received.IndexOfAny(new[] { '\r', '\n' })) >= 0)
                {
                    string line = received.Substring(0, end).Trim();
                    received = received.Substring(end + 1);
                    if (line.Length > 0) DataReceived?.Invoke(this, line);
                }
            };
        }

        public void Open()
        {
            port.Open();
        }
    }
}
