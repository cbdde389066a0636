/*
 * Passes a file between the two ends of a connected socket by sending its path, not its content.
 * SendFile writes the path as UTF-8 bytes, and ReceiveFile reads those bytes back as a path on its
 * own machine and moves that file to a destination. Both methods report only a bool and log
 * exceptions through LogUtil instead of throwing.
 */
using System;
using System.Text;
using System.Net.Sockets;
using Rallelia.Util;
using System.IO;

namespace braraRex.Util
{
    public class FileTransporter
    {
        /// <summary>
        /// Returns true only when Send accepts at least 10 bytes; the 8-byte path C:\a.txt, for
        /// example, gives false even though it was sent.
        /// </summary>
        public static bool SendFile(Socket socket, string filePath)
        {
            try
            {
                int n = socket.Send(System.Text.Encoding.UTF8.GetBytes(filePath));
                if (n < 10) return false;
                return true;
            }
            catch (Exception e)
            {
                LogUtil.AppendLog("SendFile:" + e.Message + "\r\n" + e.StackTrace);
            }

            return false;
        }

        public static bool ReceiveFile(Socket socket, string filePath)
        {
            if (!socket.Connected)
            {
                return false;
            }

            String path = "";
            try
            {
                byte[] buffer = new byte[4096];

                // A single Receive of up to 4096 bytes is taken as the whole path. Fewer than 10
                // bytes counts as failure, and a path that does not exist locally also ends at the
                // final return false.
                int n = socket.Receive(buffer);
                if (n < 10) return false;
                path = System.Text.Encoding.UTF8.GetString(buffer, 0, n);

                if (File.Exists(path))
                {
                    if (File.Exists(filePath))
                    {
                        try
                        {
                            // An existing destination is removed first because File.Move does not
                            // overwrite; if the delete fails, the method stops without touching
                            // the source.
                            File.Delete(filePath);
                        }
                        catch
                        {
                            LogUtil.AppendLog("ReceiveFile: temp file can not be deleted.");
                            return false;
                        }
                    }
                    File.Move(path, filePath);
                    return true;
                }
               
            }
            catch (Exception e)
            {
                LogUtil.AppendLog("ReceiveFile move:" + e.Message + "\r\n" + e.StackTrace);

                // Falls back to a copy, which leaves the source in place. If the exception came
                // before path was set, path is still empty, File.Exists is false and nothing is
                // copied.
                try
                {
                    if (File.Exists(path))
                    {
                        File.Copy(path, filePath);
                        if (File.Exists(filePath))
                        {
                            LogUtil.AppendLog("copyed to:" + filePath + " crc code:" + Rallelia.Util.FileUtil.HashFile(filePath));
                            return true;
                        }
                    }
                }
                catch (Exception e1)
                {
                    LogUtil.AppendLog("ReceiveFile copy:" + e1.Message + "\r\n" + e1.StackTrace);
                }
            }

            return false;
        }
    }
}
