/*
 * Drives a label printer over a Bluetooth serial connection, and also turns bitmaps into hex
 * bitmap data for labels. Both constructors check the configuration and only create a
 * BluetoothClient when the registry reports stack "0". Init connects and records the outcome in
 * IsInitialised. The status properties need Init first; each one sends a "! U1 getvar" query
 * through BluetoothRemotePrinterCommand, which polls until a quoted value arrives or 30 seconds
 * pass. Print checks that the printer is initialised and answers a live version query, then writes
 * the label bytes to the same stream. Serial and wireless modes throw NotImplementedException.
 */
using System;
using System.Net.Sockets;
using System.Text;
using InTheHand.Net;
using InTheHand.Net.Sockets;
using log4net;
using Microsoft.Win32;
using Evvinia.Utils;

namespace Evvinia.Bluetooth.Printing.Printers
{
    public class Zebra : Printer, IDisposable
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(Zebra));

        /// <summary>
        /// A shortcut for Bluetooth mode; any exception from ConfigureBluetooth propagates out of
        /// the constructor.
        /// </summary>
        public Zebra(BluetoothConfiguration config)
            : base(PrinterConnectionMode.Bluetooth)
        {
            ConfigureBluetooth(config);
        }

        public Zebra(PrinterConnectionMode connectionMode, object connectionConfiguration)
            : base(connectionMode)
        {
            switch (connectionMode)
            {
                case PrinterConnectionMode.Bluetooth:
                    // The 'is' test is false for null, so a null configuration is rejected here
                    // along with any other type.
                    if (!(connectionConfiguration is BluetoothConfiguration))
                    {
                        throw new PrinterException("Bluetooth configuration object not specified");
                    }

                    ConfigureBluetooth(connectionConfiguration as BluetoothConfiguration);
                    break;

                case PrinterConnectionMode.Serial:
                    throw new NotImplementedException();

                case PrinterConnectionMode.Wireless:
                    throw new NotImplementedException();
            }
        }

        private void ConfigureBluetooth(BluetoothConfiguration config)
        {
            // Kept for BluetoothInit, which connects to its Address and Service.
            bluetoothConfiguration = config;
            string stackId;
            // The stack is chosen from the registry value SSStack; when the key is missing, the
            // stack is treated as "0".
            RegistryKey regKey = Registry.LocalMachine.OpenSubKey(@"Software\SymbolBluetooth");
            if (regKey != null)
            {
                stackId = regKey.GetValue("SSStack").ToString();
                regKey.Close();
            }
            else
            {
                stackId = "0"; //Allows us to use .Net objects for debugging
            }

            // Only "0" creates the BluetoothClient; any other value stops construction with a
            // PrinterException, so no instance is built without a client in this path.
            if (stackId == "0")
            {
                bluetoothClient = new BluetoothClient();
            }
            else
            {
                throw new PrinterException(@"Incorrect Bluetooth stack enabled; " +
                                           @"StoneStreet should be disabled. Check HKLM\Software\SymbolBluetooth\SSStack = 0");
            }
        }

        /// <summary>
        /// Must succeed before the status properties or Print are used, since they check
        /// IsInitialised.
        /// </summary>
        public override bool Init()
        {
            bool result;
            switch (ConnectionMode)
            {
                case PrinterConnectionMode.Bluetooth:
                    result = BluetoothInit();
                    break;
                default:
                    throw new NotImplementedException();
            }
            // A failed connect stores false here, so calling Init again is the way to retry.
            IsInitialised = result;
            return result;
        }

        private bool BluetoothInit()
        {
            bool result = false;
            try
            {
                // Only a SocketException counts as a failed connect; any other exception from
                // Connect propagates to the caller of Init.
                bluetoothClient.Connect(bluetoothConfiguration.Address, bluetoothConfiguration.Service);
                result = true;
            }
            catch (SocketException)
            {
                result = false;
            }
            return result;
        }

        #region Status

        public override int BatteryPercentage
        {
            get
            {
                if (!IsInitialised)
                {
                    throw new PrinterException("Printer not initialized: unable to get battery status");
                }

                // Each status property sends a live query over the open connection and can block
                // for up to the 30-second reply window in BluetoothRemotePrinterCommand.
                switch (ConnectionMode)
                {
                    case PrinterConnectionMode.Bluetooth:
                        return BluetoothBatteryStatus();
                    default:
                        throw new NotImplementedException("Wireless/serial not implemented for this printer");
                }
            }
        }

        public override string FriendlyName
        {
            get
            {
                if (!IsInitialised)
                {
                    throw new PrinterException("Printer not initialized: unable to get name");
                }

                switch (ConnectionMode)
                {
                    case PrinterConnectionMode.Bluetooth:
                        // The raw reply still contains the quotes around the value, and Replace
                        // removes every double quote anywhere in it.
                        return BluetoothFriendlyName().Replace("\"", "");
                    default:
                        throw new NotImplementedException("Wireless/serial not implemented for this printer");
                }
            }
        }

        public override string ApplicationVersion
        {
            get
            {
                if (!IsInitialised)
                {
                    throw new PrinterException("Printer not initialized: unable to get application version");
                }

                switch (ConnectionMode)
                {
                    case PrinterConnectionMode.Bluetooth:
                        // Returned as the raw reply, quotes and any surrounding text included.
                        return BluetoothApplicationVersion();
                    default:
                        throw new NotImplementedException("Wireless/serial not implemented for this printer");
                }
            }
        }

        public override bool IsConnected
        {
            get
            {
                // Unlike the other status properties, this one skips the IsInitialised check: any
                // failure of the version query, including one with no open connection, arrives
                // wrapped as PrinterException and reads as false, and an empty reply is also
                // false.
                switch (ConnectionMode)
                {
                    case PrinterConnectionMode.Bluetooth:
                        string appVersion;
                        try
                        {
                            appVersion = BluetoothApplicationVersion();
                        }
                        catch (PrinterException)
                        {
                            return false;
                        }
                        if (String.IsNullOrEmpty(appVersion))
                        {
                            return false;
                        }
                        return true;
                    default:
                        throw new NotImplementedException("Connection Mode not implemented");
                }
            }
        }

        #endregion

        #region Image formatting

        public override string FormatImage(System.Drawing.Bitmap sourceImage, out int Width, out int Height)
        {
            StringBuilder bitmapData = new StringBuilder();

            // The bits are locked as 16bpp RGB565 whatever the source format, so each pixel reads
            // as one ushort and pure white is 0xFFFF.
            System.Drawing.Imaging.BitmapData bdata = sourceImage.LockBits(new System.Drawing.Rectangle(0, 0, sourceImage.Width, sourceImage.Height),
                                                                 System.Drawing.Imaging.ImageLockMode.ReadOnly,
                                                                 System.Drawing.Imaging.PixelFormat.Format16bppRgb565);

            // Worked example: a width of 13 gives remainder 5, so 8 pixels are read in the fast
            // loop and each row needs 2 bytes.
            int remainder = sourceImage.Width % 8;
            int numberOfPixelsToReadFast = sourceImage.Width - remainder;
            int nonNullEntriesInRow = ((sourceImage.Width / 8) + (remainder == 0 ? 0 : 1));
            // Width comes back as bytes per row, not as pixels, while Height is the number of
            // rows.
            Width = nonNullEntriesInRow;
            Height = sourceImage.Height;

            for (int y = 0; y < sourceImage.Height; y++ ) //Lines
            {
                unsafe
                {
                    // Rows are located through Stride rather than Width*2, because locked rows can
                    // be padded.
                    byte* line = (byte*)bdata.Scan0 + (y * bdata.Stride);
                    int x;
                    for (x = 0; x < numberOfPixelsToReadFast; x += 8)
                    {
                        ushort* pixel00 = (ushort*)(line + x * 2);
                        ushort* pixel01 = pixel00 + 1;
                        ushort* pixel02 = pixel00 + 2;
                        ushort* pixel03 = pixel00 + 3;
                        ushort* pixel04 = pixel00 + 4;
                        ushort* pixel05 = pixel00 + 5;
                        ushort* pixel06 = pixel00 + 6;
                        ushort* pixel07 = pixel00 + 7;

                        // Any pixel that is not exactly 0xFFFF sets its bit, so only pure white
                        // prints as blank; the leftmost pixel of each group of eight goes to the
                        // high bit, 128.
                        int bit7 = (*pixel00 != 0xFFFF ? 128 : 0);
                        int bit6 = (*pixel01 != 0xFFFF ? 64 : 0);
                        int bit5 = (*pixel02 != 0xFFFF ? 32 : 0);
                        int bit4 = (*pixel03 != 0xFFFF ? 16 : 0);
                        int bit3 = (*pixel04 != 0xFFFF ? 8 : 0);
                        int bit2 = (*pixel05 != 0xFFFF ? 4 : 0);
                        int bit1 = (*pixel06 != 0xFFFF ? 2 : 0);
                        int bit0 = (*pixel07 != 0xFFFF ? 1 : 0);
                        byte full_byte = (byte)(bit7 | bit6 | bit5 | bit4 | bit3 | bit2 | bit1 | bit0);
                        // Each byte becomes two uppercase hex digits, so a row yields 2*Width
                        // characters, and rows are appended back to back with no separators.
                        bitmapData.Append(full_byte.ToString("X2"));
                    }
                    if (remainder > 0) //If the line isn't divisible by 8
                    {
                        ushort* px = (ushort*)(line + x * 2);
                        ushort* pixel;
                        byte partial_byte = 0;
                        // The cases fall through from the remainder down to 1 and fill bits from
                        // the high end; for example, a remainder of 3 sets 32, 64 and 128 from
                        // pixels 2, 1 and 0 and leaves the low five bits zero.
                        switch (remainder)
                        {
                            case 7:
                                pixel = px + 6;
                                partial_byte |= (byte)(*pixel != 0xFFFF ? 2 : 0);
                                goto case 6;
                            case 6:
                                pixel = px + 5;
                                partial_byte |= (byte)(*pixel != 0xFFFF ? 4 : 0);
                                goto case 5;
                            case 5:
                                pixel = px + 4;
                                partial_byte |= (byte)(*pixel != 0xFFFF ? 8 : 0);
                                goto case 4;
                            case 4:
                                pixel = px + 3;
                                partial_byte |= (byte)(*pixel != 0xFFFF ? 16 : 0);
                                goto case 3;
                            case 3:
                                pixel = px + 2;
                                partial_byte |= (byte)(*pixel != 0xFFFF ? 32 : 0);
                                goto case 2;
                            case 2:
                                pixel = px + 1;
                                partial_byte |= (byte)(*pixel != 0xFFFF ? 64 : 0);
                                goto case 1;
                            case 1:
                                pixel = px;
                                partial_byte |= (byte)(*pixel != 0xFFFF ? 128 : 0);
                                break;
                        }
                        bitmapData.Append(partial_byte.ToString("X2"));
                    }
                }  //End of unsafe block

            } //End of for loop

            // The bits are unlocked only after every row has been encoded.
            sourceImage.UnlockBits(bdata);
            return bitmapData.ToString();
        }

        #endregion

        #region Printing

        public override void PrintTestLabel()
        {
            // Goes through Print, so the same initialised and connected checks apply to the test
            // label.
            Print("! 0 200 200 210 1\r\nJOURNAL\r\nTEXT 4 0 30 40 Print Test Successful\r\nPRINT\r\n");
        }

        public override void Print(string label)
        {
            // IsConnected sends a version query, so every print first costs a round trip and
            // throws here if the printer does not answer in time.
            if (!IsInitialised || !IsConnected)
            {
                var msg = "ZEBRA PRINTER NOT INITIALISED OR CONNECTED ...";
                Log.Debug(msg);
                throw new PrinterException("Printer has not been initialised prior to calling Print");
            }

            switch (ConnectionMode)
            {
                case PrinterConnectionMode.Bluetooth:
                    BluetoothPrint(label);
                    break;
            }
        }

        private void BluetoothPrint(string label)
        {
            try
            {
                // Checks the client's own Connected flag; this failure, like every other error in
                // the block, reaches the caller wrapped in PrinterException.
                if (!bluetoothClient.Connected)
                {
                    var msg = "BT CLIENT NOT CONNECTED ...";
                    Log.Debug(msg);
                    throw new Exception(msg);
                }
                NetworkStream printStream = bluetoothClient.GetStream();
                printStream.Flush();

                var message = string.Format("LABEL IS {0} CHARS : <{1}> ...", label.Length, label.Last(20));
                Log.Debug(message);

                byte[] btMsg = Encoding.GetEncoding(850).GetBytes(label.ToCharArray()); //Encoding.ASCII causes label to be truncated
                printStream.Write(btMsg, 0, btMsg.Length);
                printStream.Flush();
            }
            catch (Exception ex)
            {
                throw new PrinterException("Error printing label", ex);
            }
        }

        #endregion

        #region Commands

        private int BluetoothBatteryStatus()
        {
            try
            {
                // For a reply such as "85" with its quotes, the text between the first and last
                // quote is trimmed and parsed, giving 85; a value that is not numeric fails
                // Int32.Parse and is rethrown as PrinterException carrying the original message.
                string battStatusByte = BluetoothRemotePrinterCommand("! U1 getvar \"power.percent_full\"\r\n");
                int firstQuote = battStatusByte.IndexOf('"');
                int lastQuote = battStatusByte.LastIndexOf('"');
                return Int32.Parse(battStatusByte.Substring(firstQuote + 1, lastQuote - firstQuote - 1).Trim());
            }
            catch (Exception e)
            {
                throw new PrinterException(String.Format("Failed to retrieve battery status from printer: {0}", e.Message), e);
            }
        }

        private string BluetoothRemotePrinterCommand(string outMsg)
        {
            bool isResponseReceived = false;
            // Uses the stream of the connection opened by Init; no earlier data is drained first,
            // so anything still unread on it ends up in this reply.
            NetworkStream commandStream = bluetoothClient.GetStream();

            try
            {
                // This runtime may throw InvalidOperationException here; it is ignored, and the
                // loop below still bounds the wait.
                commandStream.WriteTimeout = 5000;
            }
            catch (InvalidOperationException) { } //Cannot be changed in version of .NETCF we are running

            // Commands are sent as ASCII, while Print encodes labels differently.
            byte[] btMsg = Encoding.ASCII.GetBytes(String.Format("{0}",outMsg));
            commandStream.Write(btMsg, 0, btMsg.Length);
            commandStream.Flush();

            try
            {
                commandStream.ReadTimeout = 5000;
            }
            catch (InvalidOperationException) { } //Cannot be changed in version of .NETCF we are running

            byte[] recvBuff = new byte[1024];
            StringBuilder buffer = new StringBuilder();

            // Waits at most 30 seconds in all, polling DataAvailable and sleeping 20 ms after each
            // empty check, so Read is only called when bytes are ready.
            WaitForTicks waitForResponse = new WaitForTicks(TimeSpan.FromSeconds(30));
            while (!waitForResponse.TimeIsUp && !isResponseReceived)
            {
                if (commandStream.DataAvailable)
                {
                    int bytesRead = commandStream.Read(recvBuff, 0, recvBuff.Length);
                    buffer.AppendFormat("{0}", Encoding.ASCII.GetString(recvBuff, 0, bytesRead));
                    int firstDoubleQuote = buffer.ToString().IndexOf("\"");
                    int lastDoubleQuote = buffer.ToString().LastIndexOf("\"");

                    // The reply counts as complete once the accumulated text contains two distinct
                    // double quotes; for example, a first chunk with one quote keeps the loop
                    // waiting, and a later chunk holding the closing quote ends it, leaving any
                    // bytes not yet read on the stream.
                    if ((firstDoubleQuote >= 0) && (lastDoubleQuote >= 0) && firstDoubleQuote != lastDoubleQuote)
                    {
                        isResponseReceived = true;
                    }
                }
                else
                {
                    System.Threading.Thread.Sleep(20);
                }
            }

            if (isResponseReceived)
            {
                // The whole accumulated text is returned, including the quotes and anything around
                // them.
                return buffer.ToString();
            }
            else
            {
                // Callers catch this and wrap it again in a PrinterException of their own that
                // carries this message.
                throw new PrinterException("Packet not received within timeout period");
            }
        }

        private String BluetoothApplicationVersion()
        {
            string appVersion;
            try
            {
                string rsp = BluetoothRemotePrinterCommand("! U1 getvar \"appl.version\"\r\n");
                appVersion = rsp;
            }
            catch (Exception ex)
            {
                throw new PrinterException(String.Format("Failed to retrieve application version from printer: {0}", ex.Message), ex);
            }
            return appVersion;
        }

       

        private String BluetoothFriendlyName()
        {
            try
            {
                string rsp = BluetoothRemotePrinterCommand("! U1 getvar \"bluetooth.local_name\"\r\n");
                return rsp;
            }
            catch (Exception ex)
            {
                throw new PrinterException(String.Format("Failed to retrieve remote name from printer: {0}", ex.Message), ex);
            }
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// An explicit implementation, so Dispose can only be reached through an IDisposable
        /// reference, and it releases the Bluetooth client.
        /// </summary>
        void IDisposable.Dispose()
        {

            bluetoothClient.Dispose();
        }

        #endregion
    }
}
