/*
 * Talks to a device over TCP, opening a fresh connection through GetSocket for every call, sending
 * a UTF-8 command and reading the replies. SendMessageAndReturnXML reads until the device closes
 * its side, and SendMessage and SendStatusMessage build on its result. PushFile and PullFile run a
 * handshake: they announce the file, wait for or send RECEIVE_READY, and then stream the bytes in
 * 8 KB chunks. While streaming they report percent progress to an optional BackgroundWorker. The
 * only state shared between calls is the static ports and tokens.
 */
using System;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.ComponentModel;
using System.IO;
using Telrilin.DesktopManager.Framework.Util;
using System.Windows.Forms;

namespace CalleDor.Sync
{
    public class WifiService
    {
        private const string SEND_STR = "Brinovan";

        /// <summary>
        /// Fallback ports used by GetSocket after devicePort fails; the first entry equals
        /// devicePort, so that port gets two attempts.
        /// </summary>
        static int[] devicePorts = { 12062, 12059, 12052, 12078 };
        static int devicePort = 12062;
        static int pcPort = 12068;
        //发送数据部分大小，就是说发送包最大8k
        static int socketBufferSize = 1024 * 8;
        /// <summary>
        /// Replies are matched exactly after "\n" is removed, so a reply with a trailing carriage
        /// return or extra text won't equal a token.
        /// </summary>
        static string RECEIVE_READY = "RECEIVE_READY";
        static string SOCKET_END = "BYE-BYE!!!";
        static string PLEASE_SEND_COMMOND = "PLEASE_SEND_COMMOND";

        /// <summary>
        /// Returns null when no reply arrived or the connection failed; otherwise it returns the
        /// decoded String element, or "" when the reply isn't a 40+ character XML document with one
        /// String element.
        /// </summary>
        public static string SendMessage(string deviceIP, string message)
        {
            string tmpStr = SendMessageAndReturnXML(deviceIP, message);
            if (string.IsNullOrEmpty(tmpStr))
            {
                return null;
            }
            try
            {
                tmpStr = DataUtil.XMLToString(tmpStr);
            }
            catch { }
            return tmpStr;
        }

        /// <summary>
        /// Any non-empty reply counts as success; the reply's content is never inspected.
        /// </summary>
        public static bool SendStatusMessage(string deviceIP, string message)
        {
            string xmlStr = SendMessageAndReturnXML(deviceIP, message);
            if (string.IsNullOrEmpty(xmlStr))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends the message once, then reads until Receive returns 0. An exception at any point
        /// leaves result null, even when part of the reply was already read.
        /// </summary>
        public static string SendMessageAndReturnXML(string deviceIP, string message)
        {
            string result = null;
            // After five failed attempts GetSocket returns an unconnected socket, so Send throws,
            // the catch swallows it and the method returns null.
            Socket socket = GetSocket(deviceIP);
            try
            {
                if (socket != null)
                {
                    socket.Send(Encoding.UTF8.GetBytes(message));
                    string xmlStr = "";
                    byte[] buffer = new byte[socketBufferSize * 5];
                    int len = socket.Receive(buffer);
                    // A single Decoder across all reads keeps a multi-byte UTF-8 character that is
                    // split between two reads intact.
                    Decoder decoder = Encoding.UTF8.GetDecoder();
                    // Sized for the worst case of one char per byte plus one, so GetChars never
                    // overflows it.
                    char[] chars = new char[Encoding.UTF8.GetMaxCharCount(buffer.Length)];

                    while (len > 0)
                    {
                        xmlStr += new string(chars, 0, decoder.GetChars(buffer, 0, len, chars, 0));
                        len = socket.Receive(buffer);
                    }
                    result = xmlStr;
                }

            }
            catch { }
            

            
            try
            {
                if (socket != null)
                {
                    // Shutdown throws on an unconnected socket; this catch keeps that from
                    // escaping.
                    socket.Shutdown(SocketShutdown.Both);
                    socket.Close();
                }
            }
            catch { }
            return result;
        }

        /// <summary>
        /// 推送文件
        /// </summary>
        /// <param name="deviceIP">设备IP</param>
        /// <param name="localFileFullName">本地文件的完整路径</param>
        /// <param name="remoteFileName">要存放到设备的文件名</param>
        /// <param name="worker">传输的过程，可以为null</param>
        public static string PushFile(string deviceIP, string localFileFullName, string remoteFileName, string commondStr, BackgroundWorker worker)
        {
            // Unlike SendMessageAndReturnXML, nothing here catches file or socket errors, so they
            // propagate to the caller.
            string result = null;
            byte[] buffer = new byte[socketBufferSize];
            string fileName = "";

            FileStream fileStream = new FileStream(localFileFullName, FileMode.Open, FileAccess.Read);
            BinaryReader reader = new BinaryReader(fileStream);

            bool hasComm = false;
            if (commondStr != null && commondStr != "")
            {
                hasComm = true;
            }

            // fileName is always empty here, so a 1024-byte file sent as "a.db" with a command
            // gives "addFile:a.db:1024::True".
            string fileInfoStr = "addFile:" + remoteFileName + ":" + fileStream.Length + ":" + fileName + ":" + hasComm.ToString();
            byte[] fileInfo = Encoding.UTF8.GetBytes(fileInfoStr);
            Socket socket = GetSocket(deviceIP);
            socket.Send(fileInfo);
            int len = socket.Receive(buffer);
            if (len > 0)
            {
                result = Encoding.UTF8.GetString(buffer, 0, len).Replace("\n", "");
            }

            // Replies other than RECEIVE_READY are skipped; a closed connection closes the file
            // and returns null.
            while (!result.Equals(RECEIVE_READY))
            {
                len = socket.Receive(buffer);
                if (len > 0)
                {
                    result = Encoding.UTF8.GetString(buffer, 0, len).Replace("\n", "");
                }
                else
                {
                    fileStream.Close();
                    socket.Close();
                    return null;
                }
            }

            byte[] tmpBuffer = new byte[socketBufferSize];
            int tmpLen = 0;
            long sendLen = 0;
            // Progress is bytes sent times 100 over the length, so after 16384 of 40960 bytes it
            // reports 40; an empty file skips the loop and never divides.
            while ((tmpLen = reader.Read(tmpBuffer, 0, socketBufferSize)) != 0)
            {
                socket.Send(tmpBuffer, tmpLen, SocketFlags.None);
                sendLen += tmpLen;
                if (worker != null)
                {
                    worker.ReportProgress((int)((sendLen*100) / fileStream.Length));
                }
            }
                
            // Once all bytes are sent, the device either asks for the command or sends its final
            // reply.
            int retCode = socket.Receive(buffer);

            if (retCode <= 0)
            {
                fileStream.Close();
                socket.Close();
                return null;
            }

            result = Encoding.UTF8.GetString(buffer, 0, retCode).Replace("\n", "");
            // Only a PLEASE_SEND_COMMOND reply triggers sending commondStr, and the device's
            // answer to it becomes the result; otherwise the reply already read is returned.
            if (result.Equals(PLEASE_SEND_COMMOND))
            {
                byte[] commondBytes = Encoding.UTF8.GetBytes(commondStr);
                socket.Send(commondBytes);


                retCode = socket.Receive(buffer);
                if (retCode <= 0)
                {
                    fileStream.Close();
                    socket.Close();
                    return null;
                }

            }

            fileStream.Close();
            socket.Shutdown(SocketShutdown.Both);
            socket.Close();
            result = Encoding.UTF8.GetString(buffer, 0, retCode).Replace("\n", "");
            return result;
        }

        /// <summary>
        /// 接收文件
        /// </summary>
        public static bool PullFile(string deviceIP, string remoteFileName, string localFileFullName, BackgroundWorker worker)
        {
            bool result = false;
            string retStr = null;
            byte[] buffer = new byte[socketBufferSize];

            // The device answers with colon-separated fields, and the first field is read as the
            // total length in bytes.
            string sendStr = "getFile:" + remoteFileName;
            byte[] bytes = Encoding.UTF8.GetBytes(sendStr);
            Socket socket = GetSocket(deviceIP);
            socket.Send(bytes);
            int len = socket.Receive(buffer);

            string[] params1 = null;
            if (len > 0)
            {
                retStr = Encoding.UTF8.GetString(buffer, 0, len).Replace("\n", "");
                params1 = retStr.Split(':');
            }
            else
            {
                // Reads until a non-empty reply arrives, and a closed connection ends the pull;
                // Split always returns at least one element, so one reply ends the loop.
                while (params1 == null || params1.Length < 1)
                {
                    len = socket.Receive(buffer);
                    if (len > 0)
                    {
                        retStr = Encoding.UTF8.GetString(buffer, 0, len).Replace("\n", "");
                        params1 = retStr.Split(':');
                    }
                    else
                    {
                        socket.Close();
                        return false;
                    }
                }
            }

            long totalFileLen = 0;
            // An unparsable or zero length leaves 0, so the method returns false before
            // RECEIVE_READY is sent and no local file is created.
            long.TryParse(params1[0], out totalFileLen);
            if (totalFileLen == 0)
            {
                return false;
            }

            // RECEIVE_READY tells the device to start streaming the contents.
            bytes = Encoding.UTF8.GetBytes(RECEIVE_READY);
            socket.Send(bytes);

            // FileMode.Create truncates any existing local file before the data arrives.
            FileStream fileStream = new FileStream(localFileFullName, FileMode.Create, FileAccess.Write, FileShare.None);


            len = socket.Receive(buffer);
            long receiveLen = 0;
            // Receive is called again before the length check runs. After the last byte, the call
            // therefore waits until the device closes or sends more data.
            while (len > 0 && receiveLen < totalFileLen)
            {
                fileStream.Write(buffer, 0, len);
                fileStream.Flush();
                receiveLen += len;
                len = socket.Receive(buffer);
                if (worker != null)
                {
                    worker.ReportProgress((int)((receiveLen * 100) / totalFileLen));
                }
            }
            fileStream.Close();

            socket.Shutdown(SocketShutdown.Both);
            socket.Close();

            // The result is true only when the received count equals the announced length exactly,
            // for example 8192 + 1808 bytes for a length of 10000.
            if (receiveLen == totalFileLen)
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Makes up to five connection attempts, on 12062, 12062, 12059, 12052 and 12078 in that
        /// order. If all of them fail, the returned socket is unconnected rather than null.
        /// </summary>
        private static Socket GetSocket(string deviceIP)
        {
            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                IPEndPoint serverHost = null;

                int tryConnectCnt = 0;
                int tmpPort = devicePort;
                while (!socket.Connected && tryConnectCnt < 5)
                {
                    try
                    {
                        serverHost = new IPEndPoint(IPAddress.Parse(deviceIP), tmpPort);
                        socket.Connect(serverHost);
                    }
                    catch (Exception)
                    {
                        // Indices 0 to 3 step through devicePorts, and this guard keeps the fifth
                        // failure from indexing past the end of the array.
                        if (tryConnectCnt < 4)
                        {
                            tmpPort = devicePorts[tryConnectCnt];
                        }
                        tryConnectCnt++;
                    }

                }
            }
            catch { }
            return socket;
        }
    }
}
