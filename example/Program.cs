/*
 * Command-line demo of the settings round trip for one of three namespaces chosen by MODEL. Main
 * picks a Run method from the first argument. Each Run method optionally writes the given port
 * name, then reads FILE into a fresh struct and joins the five fields with spaces for printing.
 */
using System;

// Example: with PORTNAME, saves it to FILE through the model's AppXML.XmlFileWrite; then loads FILE
// through its AppXML.XmlFileRead and prints PortName BaudRate Parity DataBits StopBits.
static class Program
{
    static int Main(string[] args)
    {
        // A missing third argument leaves portName null, so the Run method skips writing and only
        // loads an existing FILE.
        string portName = args.Length > 2 ? args[2] : null;
        string line = null;
        if (args.Length >= 2)
        {
            switch (args[0])
            {
                case "5173": line = Run5173(args[1], portName); break;
                case "5263": line = Run5263(args[1], portName); break;
                case "626x": line = Run626x(args[1], portName); break;
            }
        }
        // Too few arguments and a MODEL outside the three cases both leave line null and end here
        // with exit code 1.
        if (line == null)
        {
            Console.Error.WriteLine("usage: Example.exe MODEL FILE [PORTNAME]   (MODEL: 5173, 5263 or 626x)");
            return 1;
        }
        Console.WriteLine(line);
        return 0;
    }

    static string Run5173(string file, string portName)
    {
        var data = new MicPre5173.SerialPortData { PortName = portName };
        if (portName != null)
            MicPre5173.AppXML.XmlFileWrite(file, ref data);
        // Resetting to a default struct means the printed values come only from XmlFileRead; a
        // null PortName prints as an empty field.
        data = new MicPre5173.SerialPortData();
        MicPre5173.AppXML.XmlFileRead(file, ref data);
        return string.Join(" ", data.PortName, data.BaudRate, data.Parity, data.DataBits, data.StopBits);
    }

    static string Run5263(string file, string portName)
    {
        var data = new MicPre5263.SerialPortData { PortName = portName };
        if (portName != null)
            MicPre5263.AppXML.XmlFileWrite(file, ref data);
        data = new MicPre5263.SerialPortData();
        MicPre5263.AppXML.XmlFileRead(file, ref data);
        return string.Join(" ", data.PortName, data.BaudRate, data.Parity, data.DataBits, data.StopBits);
    }

    static string Run626x(string file, string portName)
    {
        var data = new MicPre626x.SerialPortData { PortName = portName };
        if (portName != null)
            MicPre626x.AppXML.XmlFileWrite(file, ref data);
        data = new MicPre626x.SerialPortData();
        MicPre626x.AppXML.XmlFileRead(file, ref data);
        return string.Join(" ", data.PortName, data.BaudRate, data.Parity, data.DataBits, data.StopBits);
    }
}
