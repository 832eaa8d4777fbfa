using System;
using System.IO;
using System.IO.Ports;
using Xunit;

namespace MicPre.Tests
{
    // A settings file in the layout XmlFileWrite writes, removed when the test ends.
    sealed class TempXml : IDisposable
    {
        public readonly string Path = System.IO.Path.GetTempFileName();

        public TempXml(string serialPortElement = null)
        {
            if (serialPortElement != null)
                File.WriteAllText(Path,
                    "<?xml version=\"1.0\"?>\n<!--Program settings-->\n<project>\n  <settings>\n" +
                    "    <name>SerialPort</name>\n    " + serialPortElement + "\n  </settings>\n</project>\n");
        }

        public void Dispose() { File.Delete(Path); }
    }

    static class Xml
    {
        public const string Other =
            "<SerialPort portName=\"COM9\" baudRate=\"9600\" parity=\"even\" dataBits=\"7\" stopBits=\"two\" />";
        public const string NoAttributes = "<SerialPort />";
    }

    public class MicPre5173Tests
    {
        [Fact]
        public void SaveThenLoadGivesPortNameAndFixedLineSettings()
        {
            using (var file = new TempXml())
            {
                var saved = new MicPre5173.SerialPortData { PortName = "COM3", BaudRate = 300, Parity = Parity.Odd, DataBits = 5, StopBits = StopBits.Two };
                MicPre5173.AppXML.XmlFileWrite(file.Path, ref saved);
                var loaded = new MicPre5173.SerialPortData();
                MicPre5173.AppXML.XmlFileRead(file.Path, ref loaded);
                Assert.Equal(new MicPre5173.SerialPortData { PortName = "COM3", BaudRate = 115200, Parity = Parity.None, DataBits = 8, StopBits = StopBits.One }, loaded);
            }
        }

        [Fact]
        public void LoadTakesEveryValueFromTheFile()
        {
            using (var file = new TempXml(Xml.Other))
            {
                var loaded = new MicPre5173.SerialPortData();
                MicPre5173.AppXML.XmlFileRead(file.Path, ref loaded);
                Assert.Equal(new MicPre5173.SerialPortData { PortName = "COM9", BaudRate = 9600, Parity = Parity.Even, DataBits = 7, StopBits = StopBits.Two }, loaded);
            }
        }

        [Fact]
        public void SerialPortWithoutAttributesLeavesDataAsItWas()
        {
            using (var file = new TempXml(Xml.NoAttributes))
            {
                var before = new MicPre5173.SerialPortData { PortName = "COM1", BaudRate = 4800, Parity = Parity.Mark, DataBits = 6, StopBits = StopBits.OnePointFive };
                var data = before;
                MicPre5173.AppXML.XmlFileRead(file.Path, ref data);
                Assert.Equal(before, data);
            }
        }
    }

    public class MicPre5263Tests
    {
        [Fact]
        public void SaveThenLoadGivesPortNameAndFixedLineSettings()
        {
            using (var file = new TempXml())
            {
                var saved = new MicPre5263.SerialPortData { PortName = "COM3", BaudRate = 300, Parity = Parity.Odd, DataBits = 5, StopBits = StopBits.Two };
                MicPre5263.AppXML.XmlFileWrite(file.Path, ref saved);
                var loaded = new MicPre5263.SerialPortData();
                MicPre5263.AppXML.XmlFileRead(file.Path, ref loaded);
                Assert.Equal(new MicPre5263.SerialPortData { PortName = "COM3", BaudRate = 115200, Parity = Parity.None, DataBits = 8, StopBits = StopBits.One }, loaded);
            }
        }

        [Fact]
        public void LoadTakesEveryValueFromTheFile()
        {
            using (var file = new TempXml(Xml.Other))
            {
                var loaded = new MicPre5263.SerialPortData();
                MicPre5263.AppXML.XmlFileRead(file.Path, ref loaded);
                Assert.Equal(new MicPre5263.SerialPortData { PortName = "COM9", BaudRate = 9600, Parity = Parity.Even, DataBits = 7, StopBits = StopBits.Two }, loaded);
            }
        }

        [Fact]
        public void SerialPortWithoutAttributesLeavesDataAsItWas()
        {
            using (var file = new TempXml(Xml.NoAttributes))
            {
                var before = new MicPre5263.SerialPortData { PortName = "COM1", BaudRate = 4800, Parity = Parity.Mark, DataBits = 6, StopBits = StopBits.OnePointFive };
                var data = before;
                MicPre5263.AppXML.XmlFileRead(file.Path, ref data);
                Assert.Equal(before, data);
            }
        }
    }

    public class MicPre626xTests
    {
        [Fact]
        public void SaveThenLoadGivesPortNameAndFixedLineSettings()
        {
            using (var file = new TempXml())
            {
                var saved = new MicPre626x.SerialPortData { PortName = "COM3", BaudRate = 300, Parity = Parity.Odd, DataBits = 5, StopBits = StopBits.Two };
                MicPre626x.AppXML.XmlFileWrite(file.Path, ref saved);
                var loaded = new MicPre626x.SerialPortData();
                MicPre626x.AppXML.XmlFileRead(file.Path, ref loaded);
                Assert.Equal(new MicPre626x.SerialPortData { PortName = "COM3", BaudRate = 115200, Parity = Parity.None, DataBits = 8, StopBits = StopBits.One }, loaded);
            }
        }

        [Fact]
        public void LoadTakesEveryValueFromTheFile()
        {
            using (var file = new TempXml(Xml.Other))
            {
                var loaded = new MicPre626x.SerialPortData();
                MicPre626x.AppXML.XmlFileRead(file.Path, ref loaded);
                Assert.Equal(new MicPre626x.SerialPortData { PortName = "COM9", BaudRate = 9600, Parity = Parity.Even, DataBits = 7, StopBits = StopBits.Two }, loaded);
            }
        }

        [Fact]
        public void SerialPortWithoutAttributesLeavesDataAsItWas()
        {
            using (var file = new TempXml(Xml.NoAttributes))
            {
                var before = new MicPre626x.SerialPortData { PortName = "COM1", BaudRate = 4800, Parity = Parity.Mark, DataBits = 6, StopBits = StopBits.OnePointFive };
                var data = before;
                MicPre626x.AppXML.XmlFileRead(file.Path, ref data);
                Assert.Equal(before, data);
            }
        }
    }
}
