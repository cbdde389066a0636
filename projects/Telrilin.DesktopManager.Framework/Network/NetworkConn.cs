/*
 * Exchanges UTF-8 commands and raw data with a device over sockets that a subclass's Conn
 * supplies. Each public operation gets a new socket through GetSocket, sends one command, reads
 * the reply and then shuts the socket down, so no connection is shared between calls. Execute and
 * SendMessage read text until the peer closes. PushFile, PullFile, GetRemoteFile and GetBitmap use
 * a handshake in which a length is announced, RECEIVE_READY is answered and raw bytes follow. Init
 * is the hook where a subclass sets deviceAddress before any operation runs, and the base Conn
 * returns null.
 */
using System;
using System.Text;
using System.Net.Sockets;
using System.ComponentModel;

using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Web;
using System.Xml.Serialization;
using System.Security.AccessControl;
using System.Security;
using System.Security.Cryptography.X509Certificates;

using Telrilin.DesktopManager.Framework.Setting;

using System.Drawing;
using System.Resources;
using System.Drawing.Imaging;

using System.Management;

using System.Security.Cryptography;


namespace Telrilin.DesktopManager.Framework.Network
{
    public class NetworkConn : INetworkConn
    {
        protected static int[] devicePorts = { 12062, 12059, 12052, 12078 };
        protected static int devicePort = 12062;
        protected const string ip = "127.0.0.1";//IP Address field
        protected static int pcPort = 12068;
        /// <summary>
        /// Sizes each receive buffer and each chunk of file data sent, so transfer progress is
        /// reported once per chunk of up to 8192 bytes.
        /// </summary>
        protected static int socketBufferSize = 8192; //1024 * 8;
        /// <summary>
        /// These protocol tokens are compared only after every "\n" has been stripped from the
        /// received text.
        /// </summary>
        protected static string RECEIVE_READY = "RECEIVE_READY";
        protected static string SOCKET_END = "BYE-BYE!!!";
        protected static string PLEASE_SEND_COMMOND = "PLEASE_SEND_COMMOND";

        /// <summary>
        /// Defaults to the loopback address until Init or the setter changes it, and it is passed
        /// to Conn on every request.
        /// </summary>
        protected string deviceAddress = ip;
        public string DeviceAddress
        {
            get { return deviceAddress; }
            set { deviceAddress = value; }
        }
        /// <summary>
        /// Called once per operation, so every command opens its own connection.
        /// </summary>
        protected virtual Socket Conn(String remoteIp)
        {
            return null;
        }
        private Socket GetSocket()
        {
            return Conn(deviceAddress);
        }
        /// <summary>
        /// Throws SocketException when the socket is not connected, and otherwise returns all text
        /// received until Receive returns 0 (the peer closing). The result is null if nothing
        /// arrives.
        /// </summary>
        public virtual String Execute(String commond)
        {
            Stopwatch stopwatch = Stopwatch.StartNew(); //  开始监视代码运行时间
            String message = null;
            byte[] buffer = new byte[socketBufferSize];
            byte[] commondBuffer = Encoding.UTF8.GetBytes(commond);

            Socket socket = GetSocket();
            if (!socket.Connected)
            {
                throw new SocketException();
            }
            socket.Send(commondBuffer);
            int readcount = socket.Receive(buffer);
            Decoder decoder = Encoding.UTF8.GetDecoder();
            // Sized with GetMaxCharCount of the buffer, so one full buffer plus any bytes the
            // decoder has carried over always fits.
            char[] chars = new char[Encoding.UTF8.GetMaxCharCount(socketBufferSize)];
            while (readcount > 0)
            {
                // UTF-8 is decoded through one decoder, so a multi-byte character split across two
                // reads is carried over into the next chunk.
                message += new string(chars, 0, decoder.GetChars(buffer, 0, readcount, chars, 0));
                readcount = socket.Receive(buffer);
            }
            socket.Shutdown(SocketShutdown.Both);
            socket.Close();

            stopwatch.Stop(); //  停止监视
            return message;
        }

        /// <summary>
        /// Sends "addFile:name:length::True/False", where the empty field is filePath and the flag
        /// shows whether commondStr is non-empty. For example, a 1000-byte file named "a.apk" with
        /// command "install" sends "addFile:a.apk:1000::True". The method then waits for
        /// RECEIVE_READY, streams the file and reads the device's reply. If that reply is
        /// PLEASE_SEND_COMMOND, commondStr is sent and the next reply is returned instead.
        /// </summary>
        public string PushFile(String localFileFullName, String remoteFileName, String commondStr, BackgroundWorker worker)
        {
            Stopwatch stopwatch = Stopwatch.StartNew(); //  开始监视代码运行时间
            String message = null;
            byte[] buffer = new byte[socketBufferSize];

            string filePath = "";

            FileStream fileStream = new FileStream(localFileFullName, FileMode.Open, FileAccess.Read);
            BinaryReader binReader = new BinaryReader(fileStream);

            bool hasCommand = false;
            if (commondStr != null && commondStr != "")
            {
                hasCommand = true;
            }
            String commondStrBuffer = @"addFile:" + remoteFileName + ":" + fileStream.Length + ":" + filePath + ":" + hasCommand.ToString();
            byte[] commondByteBuffer = Encoding.UTF8.GetBytes(commondStrBuffer);
            Socket socket = GetSocket();
            if (!socket.Connected)
            {
                throw new SocketException();
            }

            socket.Send(commondByteBuffer);

            int readCount = socket.Receive(buffer);
            if (readCount > 0)
            {
                message = Encoding.UTF8.GetString(buffer, 0, readCount).Replace("\n", "");
            }
            // Any reply other than exactly RECEIVE_READY is discarded and reading continues, and a
            // closed connection here closes the file and socket and throws.
            while (!message.Equals(RECEIVE_READY))
            {
                readCount = socket.Receive(buffer);
                if (readCount > 0)
                {
                    message = Encoding.UTF8.GetString(buffer, 0, readCount).Replace("\n", "");
                }
                else
                {
                    fileStream.Close();
                    socket.Close();
                    throw new SocketException();
                }
            }

            byte[] sendBuffer1 = new byte[socketBufferSize];
            int length1 = 0;
            long sendlenth = 0;
            // An empty file sends no data and reports no progress, which also keeps the percentage
            // below from dividing by a zero length.
            while ((length1 = binReader.Read(sendBuffer1, 0, socketBufferSize)) != 0)
            {
                socket.Send(sendBuffer1, length1, SocketFlags.None);
                sendlenth = sendlenth + length1;
                if (worker != null)
                {
                    // Percentage of bytes sent so far: after 8192 of 16384 bytes it reports 50.
                    worker.ReportProgress((int)((sendlenth * 100) / fileStream.Length));
                }
            }


            readCount = socket.Receive(buffer);
            // Fails if the device closes without sending a reply after the file data.
            if (readCount <= 0)
            {
                fileStream.Close();
                socket.Close();
                throw new SocketException();
            }
            message = Encoding.UTF8.GetString(buffer, 0, readCount).Replace("\n", "");
            if (message.Equals(PLEASE_SEND_COMMOND))
            {
                commondByteBuffer = Encoding.UTF8.GetBytes(commondStr);
                socket.Send(commondByteBuffer);
                readCount = socket.Receive(buffer);
                if (readCount <= 0)
                {
                    fileStream.Close();
                    socket.Close();
                    throw new SocketException();
                }
            }


            fileStream.Close();

            socket.Shutdown(SocketShutdown.Both);
            socket.Close();

            // Decodes whichever reply was received last: the reply after the file data, or the
            // reply to the extra command.
            message = Encoding.UTF8.GetString(buffer, 0, readCount).Replace("\n", "");
            stopwatch.Stop(); //  停止监视
            return message;
        }

        /// <summary>
        /// Sends "getFile:name" and treats the first ':'-separated field of the reply as the byte
        /// length. It answers RECEIVE_READY and writes the incoming bytes to a local file that it
        /// creates or overwrites. It returns true only when the received byte count equals the
        /// announced length exactly.
        /// </summary>
        public bool PullFile(String remoteFileName, String localFileFullName, BackgroundWorker worker)
        {
            Stopwatch stopwatch = Stopwatch.StartNew(); //  开始监视代码运行时间
            bool success = false;
            String message = null;
            byte[] buffer = new byte[socketBufferSize];
            string commondStr = "getFile:" + remoteFileName;
            byte[] commondBuffer = Encoding.UTF8.GetBytes(commondStr);
            Socket socket = GetSocket();
            if (!socket.Connected)
            {
                throw new SocketException();
            }

            socket.Send(commondBuffer);
            
            int readCount = socket.Receive(buffer);
            string[] remoteInfo = null;
            if (readCount > 0)
            {
                message = Encoding.UTF8.GetString(buffer, 0, readCount).Replace("\n", "");
                remoteInfo = message.Split(':');
            }
            
            // Split always returns at least one element, so this loop only repeats while nothing
            // at all has been received.
            while (remoteInfo == null || remoteInfo.Length < 1)
            {
                readCount = socket.Receive(buffer);
                if (readCount > 0)
                {
                    message = Encoding.UTF8.GetString(buffer, 0, readCount).Replace("\n", "");
                    remoteInfo = message.Split(':');
                }
                else
                {
                    socket.Close();
                    return false;
                }
            }
            long length = 0;
            // A failed parse leaves length at 0, so a non-numeric reply is handled the same as an
            // empty file and returns false.
            long.TryParse(remoteInfo[0], out length);
            if (length == 0)
            {
                return false;
            }
            commondBuffer = Encoding.UTF8.GetBytes(RECEIVE_READY);
            socket.Send(commondBuffer);
            

            FileStream saveFile = new FileStream(localFileFullName, FileMode.Create, FileAccess.Write, FileShare.None);
            readCount = socket.Receive(buffer);
            long startIndex = 0;
            // Stops when the peer closes or once length bytes have arrived. A final chunk that
            // overshoots the length is still written, which makes startIndex larger than length
            // and the result false. For length 10000, chunks of 8192 and 1808 reach exactly 10000.
            // Another Receive is issued after the last chunk, so the loop waits for the peer to
            // close or send more.
            while (readCount > 0 && startIndex < length)
            {
                saveFile.Write(buffer, 0, readCount);
                saveFile.Flush();
                startIndex += readCount;
                readCount = socket.Receive(buffer);
                if (worker != null)
                {
                    // Reported after the next Receive has returned, so the 100% report comes only
                    // once that read completes.
                    worker.ReportProgress((int)((startIndex * 100) / length));
                }
            }
            saveFile.Close();
            socket.Shutdown(SocketShutdown.Both);
            socket.Close();
            if (startIndex == length)
            {
                success = true;
            }

            stopwatch.Stop(); //  停止监视
            return success;
        }


        /// <summary>
        /// Uses the same length/RECEIVE_READY/data exchange as PullFile, but the caller supplies
        /// the entire command. Every exception is swallowed and the method returns false in that
        /// case, and false is also returned when the socket is not connected.
        /// </summary>
        public bool GetRemoteFile(String localFileFullName, String command, BackgroundWorker worker)
        {
            bool success = false;
            try
            {
                String message = null;
                byte[] buffer = new byte[socketBufferSize];
                string commondStr = command;
                byte[] commondBuffer = Encoding.UTF8.GetBytes(commondStr);

                try
                {
                    Socket socket = GetSocket();

                    if (!socket.Connected)
                    {
                        return false;
                    }

                    socket.Send(commondBuffer);

                    int readCount = socket.Receive(buffer);
                    string[] remoteInfo = null;
                    if (readCount > 0)
                    {
                        message = Encoding.UTF8.GetString(buffer, 0, readCount).Replace("\n", "");
                        remoteInfo = message.Split(':');
                    }

                    while (remoteInfo == null || remoteInfo.Length < 1)
                    {
                        readCount = socket.Receive(buffer);
                        if (readCount > 0)
                        {
                            message = Encoding.UTF8.GetString(buffer, 0, readCount).Replace("\n", "");
                            remoteInfo = message.Split(':');
                        }
                        else
                        {
                            socket.Close();
                            return false;
                        }
                    }
                    long length = 0;
                    long.TryParse(remoteInfo[0], out length);
                    if (length == 0)
                    {
                        return false;
                    }
                    commondBuffer = Encoding.UTF8.GetBytes(RECEIVE_READY);
                    socket.Send(commondBuffer);

                    FileStream saveFile = new FileStream(localFileFullName, FileMode.Create, FileAccess.Write, FileShare.None);
                    readCount = socket.Receive(buffer);
                    long startIndex = 0;
                    while (readCount > 0 && startIndex < length)
                    {
                        saveFile.Write(buffer, 0, readCount);
                        saveFile.Flush();
                        startIndex += readCount;
                        readCount = socket.Receive(buffer);
                        // Checking WorkerReportsProgress avoids the InvalidOperationException that
                        // ReportProgress throws when the worker is not set up to report progress.
                        if (worker != null && worker.WorkerReportsProgress)
                        {
                            worker.ReportProgress((int)((startIndex * 100) / length));
                        }
                    }
                    // Set before the streams close, so an exception while closing still returns
                    // true through the empty catch.
                    if (startIndex == length)
                    {
                        success = true;
                    }
                    saveFile.Close();
                    socket.Shutdown(SocketShutdown.Both);
                    socket.Close();
                }
                catch (Exception ex)
                {
                }

            }
            catch (Exception ex)
            {
            }
            return success;
        }
        /// <summary>
        /// Same text exchange as Execute, but with a 40960-byte buffer and without throwing for
        /// send or receive failures. isExceptive is true with a null response when the socket is
        /// not connected or an exception occurs. A peer that closes without sending anything gives
        /// null with isExceptive false.
        /// </summary>
        public string SendMessage(string message, ref bool isExceptive)
        {
            string response = null;
            isExceptive = false;
            Socket socket = GetSocket();
            if (!socket.Connected)
            {
                isExceptive = true;
                return response;
            }
            try
            {
                byte[] commondBuffer = Encoding.UTF8.GetBytes(message);
                socket.Send(commondBuffer);
                byte[] buffer = new byte[40960];
                int readcount = socket.Receive(buffer);
                Decoder decoder = Encoding.UTF8.GetDecoder();
                char[] chars = new char[Encoding.UTF8.GetMaxCharCount(buffer.Length)];
                while (readcount > 0)
                {
                    response += new string(chars, 0, decoder.GetChars(buffer, 0, readcount, chars, 0));
                    readcount = socket.Receive(buffer);
                }
            }
            catch
            {
                response = null;
                isExceptive = true;
            }
            try
            {
                // Shuts down only a socket that still reports Connected, and any error while
                // closing is ignored.
                if ((socket != null) && (socket.Connected))
                {
                    socket.Shutdown(SocketShutdown.Both);
                    socket.Close();
                }
            }
            catch
            {
            }
            return response;
        }

        /// <summary>
        /// Expects the first reply to be a bare decimal byte length, without the ':' splitting that
        /// PullFile uses. It then sends RECEIVE_READY and collects the image bytes in memory. A
        /// Bitmap is built only when exactly that many bytes arrived, and null is returned
        /// otherwise.
        /// </summary>
        public Bitmap GetBitmap(String commond)
        {
            Stopwatch stopwatch = Stopwatch.StartNew(); //  开始监视代码运行时间
            String message = "";
            Bitmap bitmap = null;
            byte[] buffer = new byte[socketBufferSize];
            byte[] commondBuffer = Encoding.UTF8.GetBytes(commond);

            Socket socket = GetSocket();
            if (!socket.Connected)
            {
                throw new SocketException();
            }
            socket.Send(commondBuffer);
            int readCount = socket.Receive(buffer);
            if (readCount > 0)
            {
                message = Encoding.UTF8.GetString(buffer, 0, readCount).Replace("\n", "");
            }
            // Whitespace-only replies are skipped, and a peer that closes before sending a length
            // makes the method return null.
            while (message.Trim().Length <= 0)
            {
                readCount = socket.Receive(buffer);
                if (readCount > 0)
                {
                    message = Encoding.UTF8.GetString(buffer, 0, readCount).Replace("\n", "");
                }
                else
                {
                    socket.Close();
                    return bitmap;
                }
            }
            long length = 0;
            // A length that cannot be parsed stays 0, and the method returns null without sending
            // RECEIVE_READY.
            long.TryParse(message, out length);
            if (length == 0)
            {
                return bitmap;
            }
            else
            {
                commondBuffer = Encoding.UTF8.GetBytes(RECEIVE_READY);
                socket.Send(commondBuffer);
                readCount = socket.Receive(buffer);
                long startIndex = 0;
                MemoryStream memoryStream = new MemoryStream();
                while (readCount > 0 && startIndex < length)
                {
                    memoryStream.Write(buffer, 0, readCount);
                    startIndex += readCount;
                    readCount = socket.Receive(buffer);
                }
                if (startIndex == length && memoryStream.Length > 0)
                {
                    bitmap = new Bitmap(memoryStream);
                }
            }
            socket.Shutdown(SocketShutdown.Both);
            socket.Close();

            stopwatch.Stop(); //  停止监视
            return bitmap;
        }


        /// <summary>
        /// Does nothing in the base class; the Bluetooth subclass overrides it to load
        /// deviceAddress.
        /// </summary>
        public virtual void Init()
        {
        }
        public virtual string GetDeviceSerialNumber()
        {
            return "";
        }
        public static bool IsAvailableIPAddress(string address)
        {
            return System.Text.RegularExpressions.Regex.IsMatch(address, @"^((2[0-4]\d|25[0-5]|[01]?\d\d?)\.){3}(2[0-4]\d|25[0-5]|[01]?\d\d?)$");
        }
    }
}
