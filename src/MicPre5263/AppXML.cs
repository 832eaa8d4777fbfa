/*
 * Saves and loads serial port settings as a small XML file. The writer emits project, settings, a
 * name element and then a SerialPort element whose attributes hold the line settings. The reader
 * walks those same nodes in that order and copies the attributes back into the passed
 * SerialPortData, so it depends on that exact element order rather than searching for elements.
 */
using System;
using System.Xml;
using System.Windows.Forms;

namespace MicPre5263
{



    public class AppXML
    {


        public AppXML()
        {
        }





        public static void XmlFileWrite(String FileName, ref SerialPortData PortData)
        {
            XmlTextWriter wr = new XmlTextWriter(FileName, null);

            wr.Formatting = Formatting.Indented;
            wr.WriteStartDocument();

            wr.WriteComment("Program settings");
            wr.WriteStartElement("project");
            wr.WriteStartElement("settings", null);

            wr.WriteElementString("name", null, "SerialPort");
            wr.WriteStartElement("SerialPort", null);
            wr.WriteAttributeString("portName", PortData.PortName);
            // Only the port name comes from PortData; baud rate, parity, data bits and stop bits
            // are always written as these fixed strings.
            wr.WriteAttributeString("baudRate", "115200");
            wr.WriteAttributeString("parity", "None");
            wr.WriteAttributeString("dataBits", "8");
            wr.WriteAttributeString("stopBits", "One");
            wr.WriteEndElement();

            wr.WriteEndElement();
            wr.WriteEndElement();

            wr.Flush();
            wr.Close();

        }


        public static void XmlFileRead(String FileName, ref SerialPortData PortData)
        {
            // Open xml file
            XmlTextReader rd = new XmlTextReader(FileName);
            // A null resolver stops the reader from fetching external resources such as DTDs.
            rd.XmlResolver = null;
            try
            {
                // Find the project element
                rd.ReadStartElement("project");

                // Find the settings element
                rd.ReadStartElement("settings");
                // The name element's text is read and discarded.
                rd.ReadElementString("name");


                // Find SerialPort tag
                rd.Read();
                // Check object-type is starttag and name is Serial Port
                if ((rd.NodeType == XmlNodeType.Element) && (rd.Name == "SerialPort") && (rd.AttributeCount > 0))
                {                    
                    // If the node is not a SerialPort element with attributes, PortData is left
                    // unchanged.
                    PortData.PortName = rd.GetAttribute("portName");
                    PortData.BaudRate =int.Parse(rd.GetAttribute("baudRate"));
                    // Parsing ignores case, so "none" also matches Parity.None.
                    PortData.Parity = (System.IO.Ports.Parity)Enum.Parse(typeof(System.IO.Ports.Parity), rd.GetAttribute("parity"), true);
                    PortData.DataBits = int.Parse(rd.GetAttribute("dataBits"));
                    PortData.StopBits = (System.IO.Ports.StopBits)Enum.Parse(typeof(System.IO.Ports.StopBits), rd.GetAttribute("stopBits"), true); 
                }

                // Steps off the empty SerialPort element so the end-tag reads close settings and
                // project.
                rd.Read();

                // Read end tags
                rd.ReadEndElement();
                rd.ReadEndElement();
                
            }
            catch (Exception e)
            {
                // On any failure, fields assigned before the failing parse keep their new values.
                MessageBox.Show("Error reading file app.xml: " + e.Message, "XML File");                
            }
            rd.Close();
        }
    }
}
