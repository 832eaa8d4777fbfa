using System;
using System.Windows.Forms;
using System.Xml;
using System.IO.Ports;

namespace MicPre5173
{
  public class AppXML
  {
    public AppXML()
    {
    }

    // XML file write
    public static void XmlFileWrite(string FileName, ref SerialPortData PortData)
    {
      // Passing null as the encoding makes XmlTextWriter write UTF-8 with no encoding attribute in
      // the declaration. An existing file is overwritten.
      XmlTextWriter textwriter = new XmlTextWriter(FileName, null);
      textwriter.Formatting = Formatting.Indented;

      textwriter.WriteStartDocument();

      textwriter.WriteComment("Program settings");
      textwriter.WriteStartElement("project");
        textwriter.WriteStartElement("settings");
          textwriter.WriteElementString("name", "SerialPort");
          textwriter.WriteStartElement("SerialPort");
            textwriter.WriteAttributeString("portName", PortData.PortName);
            // Only the port name comes from PortData. Baud rate, parity, data bits and stop bits
            // are always written as these fixed values.
            textwriter.WriteAttributeString("baudRate", "115200");
            textwriter.WriteAttributeString("parity", "None");
            textwriter.WriteAttributeString("dataBits", "8");
            textwriter.WriteAttributeString("stopBits", "One");
          textwriter.WriteEndElement();
        textwriter.WriteEndElement();
      textwriter.WriteEndElement();

      // Flush before Close so the buffered document reaches the file. If a write throws, the file
      // is left open and partly written.
      textwriter.Flush();

      textwriter.Close();
    }

    // XML file read
    public static void XmlFileRead(string FileName, ref SerialPortData PortData)
    {
      //-- open a reader for the Xml file
      XmlTextReader textreader = new XmlTextReader(FileName);
      // Prohibiting DTDs and clearing the resolver stops the reader from fetching any external
      // entity.
      textreader.DtdProcessing = DtdProcessing.Prohibit;
      textreader.XmlResolver = null;
      try
      {
        //-- read the project element from the Xml file
        textreader.ReadStartElement("project");

        //-- inside the project element is the settings element
        //-- read the settings element
        textreader.ReadStartElement("settings");

        //-- inside the settings element is the name element
        textreader.ReadElementString("name");

        //-- read the next node
        textreader.Read();
        //-- the next node should be the SerialPort element
        //-- if the attribute count > 0 then read its content into the port data
        if( ( textreader.NodeType == XmlNodeType.Element && textreader.Name == "SerialPort" ) && textreader.AttributeCount > 0 )
        {
          // A missing attribute makes GetAttribute return null. int.Parse and Enum.Parse then
          // throw, so earlier fields stay updated while later ones do not.
          PortData.PortName = textreader.GetAttribute("portName");
          PortData.BaudRate = int.Parse( textreader.GetAttribute("baudRate") );
          // Enum.Parse ignores case here, so "none" and "None" both give Parity.None.
          PortData.Parity = (Parity)Enum.Parse( typeof(Parity), textreader.GetAttribute("parity"), true );
          PortData.DataBits = int.Parse( textreader.GetAttribute("dataBits") );
          PortData.StopBits = (StopBits)Enum.Parse( typeof(StopBits), textreader.GetAttribute("stopBits"), true );
        }
        //-- read (position) past the SerialPort element
        textreader.Read();
        //-- read and position to the end of settings container element
        textreader.ReadEndElement();
        //-- now read and position to the end of the project container element
        textreader.ReadEndElement();
      }
      catch (Exception ex)
      {
        // Any read or parse failure ends up here. PortData keeps whatever values were set before
        // the failure.
        MessageBox.Show("Error reading file app.xml: " + ex.Message, "XML File");
      }
      //-- close the textreader
      textreader.Close();
    }
  }
}
