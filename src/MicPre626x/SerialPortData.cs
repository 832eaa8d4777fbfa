using System.IO.Ports;

namespace MicPre626x
{
    // Serial port settings that AppXML saves to and loads from the XML file.
    public struct SerialPortData
    {
        public string PortName;
        public int BaudRate;
        public Parity Parity;
        public int DataBits;
        public StopBits StopBits;
    }
}
