/*
 * Runs one set of xUnit facts against XmlFileWrite and XmlFileRead of each of the three
 * namespaces. AppXMLTests<T> holds the facts and reaches the code under test only through Write,
 * Read and Make, which each concrete subclass binds to its namespace. xUnit runs every fact once
 * per subclass. TempXml gives each fact its own temporary file, optionally filled with a
 * hand-written settings document, and deletes it when the using block ends.
 */
using System;
using System.IO;
using System.IO.Ports;
using Xunit;

namespace MicPre.Tests
{
    // A settings file in the layout XmlFileWrite writes, removed when the test ends.
    sealed class TempXml : IDisposable
    {
        /// <summary>
        /// GetTempFileName already creates an empty file, so the path exists before the first
        /// Write.
        /// </summary>
        public readonly string Path = System.IO.Path.GetTempFileName();

        /// <summary>
        /// A null element leaves that empty file as is; otherwise the element is wrapped under
        /// project/settings after a name entry of SerialPort.
        /// </summary>
        public TempXml(string serialPortElement = null)
        {
            if (serialPortElement != null)
                File.WriteAllText(Path,
                    "<?xml version=\"1.0\"?>\n<!--Program settings-->\n<project>\n  <settings>\n" +
                    "    <name>SerialPort</name>\n    " + serialPortElement + "\n  </settings>\n</project>\n");
        }

        public void Dispose() { File.Delete(Path); }
    }

    // The same jobs for each namespace; a subclass binds one namespace's SerialPortData and AppXML.
    public abstract class AppXMLTests<T> where T : struct
    {
        protected abstract void Write(string fileName, ref T portData);
        protected abstract void Read(string fileName, ref T portData);
        /// <summary>
        /// Make sets all five fields, so Assert.Equal compares whole structs field by field.
        /// </summary>
        protected abstract T Make(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits);

        [Fact]
        public void SaveThenLoadGivesPortNameAndFixedLineSettings()
        {
            using (var file = new TempXml())
            {
                // Every field here differs from what the fact expects back: only PortName
                // survives, and the rest come back as 115200, None, 8 and One.
                var saved = Make("COM3", 300, Parity.Odd, 5, StopBits.Two);
                Write(file.Path, ref saved);
                // A default T ensures each expected value was read from the file.
                var loaded = new T();
                Read(file.Path, ref loaded);
                Assert.Equal(Make("COM3", 115200, Parity.None, 8, StopBits.One), loaded);
            }
        }

        [Fact]
        public void LoadTakesEveryValueFromTheFile()
        {
            // Lowercase values like even and two must map to Parity.Even and StopBits.Two.
            using (var file = new TempXml(
                "<SerialPort portName=\"COM9\" baudRate=\"9600\" parity=\"even\" dataBits=\"7\" stopBits=\"two\" />"))
            {
                var loaded = new T();
                Read(file.Path, ref loaded);
                Assert.Equal(Make("COM9", 9600, Parity.Even, 7, StopBits.Two), loaded);
            }
        }

        [Fact]
        public void SerialPortWithoutAttributesLeavesDataAsItWas()
        {
            using (var file = new TempXml("<SerialPort />"))
            {
                // All fields differ from their defaults and from the first fact's fixed values, so
                // any field Read reset would fail the comparison.
                var before = Make("COM1", 4800, Parity.Mark, 6, StopBits.OnePointFive);
                // Copying the struct keeps before unchanged while Read updates data through ref.
                var data = before;
                Read(file.Path, ref data);
                Assert.Equal(before, data);
            }
        }
    }

    /// <summary>
    /// Each subclass only forwards to its namespace's static methods.
    /// </summary>
    public class MicPre5173Tests : AppXMLTests<MicPre5173.SerialPortData>
    {
        protected override void Write(string fileName, ref MicPre5173.SerialPortData portData) { MicPre5173.AppXML.XmlFileWrite(fileName, ref portData); }
        protected override void Read(string fileName, ref MicPre5173.SerialPortData portData) { MicPre5173.AppXML.XmlFileRead(fileName, ref portData); }
        protected override MicPre5173.SerialPortData Make(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits)
        {
            return new MicPre5173.SerialPortData { PortName = portName, BaudRate = baudRate, Parity = parity, DataBits = dataBits, StopBits = stopBits };
        }
    }

    public class MicPre5263Tests : AppXMLTests<MicPre5263.SerialPortData>
    {
        protected override void Write(string fileName, ref MicPre5263.SerialPortData portData) { MicPre5263.AppXML.XmlFileWrite(fileName, ref portData); }
        protected override void Read(string fileName, ref MicPre5263.SerialPortData portData) { MicPre5263.AppXML.XmlFileRead(fileName, ref portData); }
        protected override MicPre5263.SerialPortData Make(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits)
        {
            return new MicPre5263.SerialPortData { PortName = portName, BaudRate = baudRate, Parity = parity, DataBits = dataBits, StopBits = stopBits };
        }
    }

    public class MicPre626xTests : AppXMLTests<MicPre626x.SerialPortData>
    {
        protected override void Write(string fileName, ref MicPre626x.SerialPortData portData) { MicPre626x.AppXML.XmlFileWrite(fileName, ref portData); }
        protected override void Read(string fileName, ref MicPre626x.SerialPortData portData) { MicPre626x.AppXML.XmlFileRead(fileName, ref portData); }
        protected override MicPre626x.SerialPortData Make(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits)
        {
            return new MicPre626x.SerialPortData { PortName = portName, BaudRate = baudRate, Parity = parity, DataBits = dataBits, StopBits = stopBits };
        }
    }
}
