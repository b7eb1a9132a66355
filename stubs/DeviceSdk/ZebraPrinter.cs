// Stand-in for a Zebra mobile label printer within Bluetooth reach of the handheld: the device that the code's Zebra
// printer class (004_Device Devices.Zebra) talks to over the serial port service, through BluetoothClient. It answers
// the "! U1 getvar" commands it is sent (its name, firmware version and battery level) and keeps everything else, the
// labels, as its paper: appended to the file Printer/<its address>.txt beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace InTheHand.Net.Sockets
{
    internal static class ZebraPrinter
    {
        /// <summary>The printer's Bluetooth address.</summary>
        internal static readonly BluetoothAddress Address = BluetoothAddress.Parse("00225833A1F0");

        private static readonly Dictionary<string, string> variables = new Dictionary<string, string>
        {
            { "bluetooth.local_name", "Zebra RW 420" },
            { "appl.version", "V74.19.6Z" },
            { "power.percent_full", "100" }
        };

        private static readonly object paper = new object();
        private static TcpListener listener;

        /// <summary>The handheld's end of a serial port link to the printer (the radio link is a socket of this machine).</summary>
        internal static Socket Connect()
        {
            lock (variables)
            {
                if (listener == null)
                {
                    listener = new TcpListener(IPAddress.Loopback, 0);
                    listener.Start();
                    new Thread(Accept) { IsBackground = true, Name = "Zebra printer" }.Start();
                }
            }
            var socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            socket.Connect((IPEndPoint)listener.LocalEndpoint);
            return socket;
        }

        private static void Accept()
        {
            while (true)
            {
                Socket link = listener.AcceptSocket();
                new Thread(() => Serve(link)) { IsBackground = true, Name = "Zebra printer link" }.Start();
            }
        }

        /// <summary>Takes what arrives, line by line, until the handheld closes the link.</summary>
        private static void Serve(Socket link)
        {
            using (var stream = new NetworkStream(link, true))
            {
                var line = new List<byte>();
                int b;
                while ((b = ReadByte(stream)) >= 0)
                {
                    line.Add((byte)b);
                    if (b == '\n')
                    {
                        Take(stream, line.ToArray());
                        line.Clear();
                    }
                }
                if (line.Count > 0)
                    Keep(line.ToArray());
            }
        }

        private static int ReadByte(Stream stream)
        {
            try
            {
                return stream.ReadByte();
            }
            catch (IOException)
            {
                return -1;
            }
        }

        /// <summary>A getvar command is answered with the variable's value in double quotes ("?" if unknown); the rest is printed.</summary>
        private static void Take(Stream stream, byte[] line)
        {
            Match getvar = Regex.Match(Encoding.ASCII.GetString(line), "^! U1 getvar \"([^\"]*)\"");
            if (getvar.Success)
            {
                string value;
                byte[] answer = Encoding.ASCII.GetBytes("\"" + (variables.TryGetValue(getvar.Groups[1].Value, out value) ? value : "?") + "\"");
                stream.Write(answer, 0, answer.Length);
            }
            else
            {
                Keep(line);
            }
        }

        private static void Keep(byte[] printed)
        {
            lock (paper)
            {
                string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Printer");
                Directory.CreateDirectory(folder);
                using (var file = new FileStream(Path.Combine(folder, Address + ".txt"), FileMode.Append))
                {
                    file.Write(printed, 0, printed.Length);
                }
            }
        }
    }
}
