/*
 * Saves and loads serial port settings as a small XML document of the form
 * project/settings/name/SerialPort, with the values as attributes of SerialPort. The writer takes
 * only the port name from the passed data. The reader walks the same elements in the same order,
 * copies the attributes back into the passed data, and shows a message box if any step throws.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.IO.Ports;

namespace MicPre626x
{
    public class AppXML
    {
        /// <summary>
        /// Read and write XML files (program setup), such as for the serial port.
        /// </summary>
        public AppXML()
        {;}

        #region Member Functions

        /// <summary>
        /// Write the setup data to an XML file.
        /// </summary>
        /// <param name="FileName">File to write to.</param>
        /// <param name="PortData">Serial port data.</param>
        public static void XmlFileWrite(string FileName, ref SerialPortData PortData)
        {
            // A null encoding makes the writer produce UTF-8, and an existing file with this name
            // is overwritten.
            XmlTextWriter xmlWriter = new XmlTextWriter(FileName, null);

            xmlWriter.Formatting = Formatting.Indented;
            xmlWriter.WriteStartDocument();
            xmlWriter.WriteComment("Program settings");
            xmlWriter.WriteStartElement("project");
            xmlWriter.WriteStartElement("settings");
            xmlWriter.WriteElementString("name", "SerialPort");
            // Serial port
            xmlWriter.WriteStartElement("SerialPort");
            xmlWriter.WriteAttributeString("portName", PortData.PortName);
            // These four values are fixed text, whatever PortData holds, and the reader parses
            // them back with Int32.Parse and Enum.Parse, so they must stay valid numbers and enum
            // member names.
            xmlWriter.WriteAttributeString("baudRate", "115200");
            xmlWriter.WriteAttributeString("parity", "None");
            xmlWriter.WriteAttributeString("dataBits", "8");
            xmlWriter.WriteAttributeString("stopBits", "One");
            xmlWriter.WriteEndElement();

            xmlWriter.WriteEndElement(); // Settings
            xmlWriter.WriteEndElement(); // Project

            xmlWriter.Flush();
            xmlWriter.Close();

        }


        /// <summary>
        /// Read setup data from an XML file.
        /// </summary>
        /// <param name="FileName">File to read from.</param>
        public static void XmlFileRead(string FileName, ref SerialPortData PortData)
        {
            XmlTextReader textReader = new XmlTextReader(FileName);
            textReader.XmlResolver = null;
            try
            {
                // ReadStartElement first skips the declaration, comment and whitespace, and it
                // throws an XmlException if the element name differs; the catch below handles
                // that.
                textReader.ReadStartElement("project");
                textReader.ReadStartElement("settings");
                textReader.ReadElementString("name");
                
                ////////Read serial port##########
                textReader.Read();
                // If the reader is not on a SerialPort element with attributes, PortData keeps its
                // previous values.
                if ((textReader.NodeType == XmlNodeType.Element) && (textReader.Name == "SerialPort") && (textReader.AttributeCount > 0))
                {
                    PortData.PortName = textReader.GetAttribute("portName");
                    // A missing attribute makes Parse throw, so fields assigned before the failure
                    // keep their new values.
                    PortData.BaudRate = Int32.Parse(textReader.GetAttribute("baudRate"));
                    PortData.Parity = (Parity)Enum.Parse(typeof(Parity), textReader.GetAttribute("parity"), true);
                    PortData.DataBits = Int32.Parse(textReader.GetAttribute("dataBits"));
                    PortData.StopBits = (StopBits)Enum.Parse(typeof(StopBits), textReader.GetAttribute("stopBits"), true);
                }
                textReader.Read();
                textReader.ReadEndElement();
                textReader.ReadEndElement();
            }
            catch (Exception er)
            {
                MessageBox.Show("Error reading file app.xml: " + er.Message, "XML File");
            }
            // The catch does not rethrow, so the reader is also closed after a failed read.
            textReader.Close();
        }

        #endregion

    }
}
