/*
 * Runs the host side of a socket handshake with a device. It agrees a protocol version, runs
 * activation and checks a password, and each step reads one message and answers with a short
 * reply. An activation code is checked by building a key string from the device id, this machine's
 * identifiers, a trial field and a next-activation time, then comparing the code with the string
 * returned by SettingsAccessor.GetMD5 for that key. DoActivation passes the device's credentials
 * to ServerAccessor.ActivateHostAndClient, checks the returned code and reports a result byte.
 * Each socket method blocks on Receive, so the device must send one message per step, in order.
 */
using System;
using System.Text;
using System.Net.Sockets;
using System.Reflection;
using System.Globalization;
using Rallelia.Util;

namespace braraRex.Util
{
    public class Verification
    {
        /// <summary>
        /// Result bytes used by DoActivation; that method reports failure with
        /// ServerAccessor.ValidateResultActivationFailed, not ValidateResultFailed.
        /// </summary>
        public const byte ValidateResultFailed = 0x00;
        public const byte ValidateResultSucceed = 0x10;
        public const byte ValidateResultOther = 0x11;

        /// <summary>
        /// Returns true only if nextActiveTime parses as yyyyMMddHHmm, falls between now and 15
        /// days ahead, and activeCode equals the GetMD5 string of the key parts joined by
        /// GetOrgKey. A time 20 days ahead fails the range check before any key is built.
        /// </summary>
        public static bool ValidateActivationCode(String activeCode, String deviceId, String trialBit, String nextActiveTime)
        {
            DateTime nextDate = DateTime.MaxValue;
            try
            {
                // Null, malformed or wrong-length input throws here and returns false, so it never
                // reaches the comparison.
                nextDate = DateTime.ParseExact(nextActiveTime, "yyyyMMddHHmm", DateTimeFormatInfo.CurrentInfo);
            }
            catch (Exception)
            {
                return false;
            }

            DateTime currentDate = System.DateTime.Now;
            DateTime postDate = System.DateTime.Now.AddDays(15);

            // CompareTo rejects only times strictly before now or strictly after the limit, so
            // both ends of the window are accepted.
            if (nextDate.CompareTo(currentDate) < 0 || nextDate.CompareTo(postDate) > 0)
            {
                return false;
            }

            // The size must cover indexes 0 to 16 written by GetOrgKey; the parts are joined in
            // index order, so reordering them changes the result.
            String[] k = new String[17];
            GetOrgKey(deviceId, k, trialBit, nextActiveTime);
            StringBuilder buffer = new StringBuilder();
            for (int i = 0, n = k.Length; i < n; i++)
            {
                String s = k[i];
                buffer.Append(s);
            }
             String cMAD5 = SettingsAccessor.GetMD5(buffer.ToString());

            // String.Equals is ordinal and case-sensitive, so the code must match the GetMD5
            // output's letter case exactly.
            return activeCode.Equals(cMAD5);
        }

        /// <summary>
        /// Takes the full received code, which must be at least 64 characters and decode into
        /// exactly 4 fields. Field 0 is not used; fields 1, 2 and 3 are the code, trial bit and
        /// next activation time.
        /// </summary>
        public static bool ValidateActivationCode(String activeCode, String deviceId)
        {
            if (activeCode.Length < 64) return false;

            Telrilin.Core.TELDARIAEncoder.Encoder encoder = new Telrilin.Core.TELDARIAEncoder.Encoder();
            String[] array = encoder.getDecodingString(activeCode, 4);
            if (array.Length != 4)
            {
                return false;
            }

            return ValidateActivationCode(array[1], deviceId, array[2], array[3]);
        }

        /// <summary>
        /// Replies E if nothing arrives. Otherwise it compares versions in thousandths and replies
        /// S on a match, H if the device is newer and L if it is older. With a host version of 2
        /// and a device sending "2.5", 2000 - 2500 = -500 gives "H".
        /// </summary>
        public static bool CheckProtocolVer(Socket socket)
        {
            byte[] buffer = new byte[Constants.RECV_BUFF_SIZE];
            int n = socket.Receive(buffer);
            if (n <= 0)
            {
                socket.Send(System.Text.Encoding.UTF8.GetBytes("E"));
                return false;
            }

            double cVer;
            String rsp = null;
            try
            {
                rsp = System.Text.Encoding.UTF8.GetString(buffer, 0, n);
                LogUtil.AppendEncodingLog("get device protocal ver:" + rsp);

                // On a failed parse TryParse sets cVer to 0, so a nonzero host version gives a
                // positive result and the reply "L".
                Double.TryParse(rsp, NumberStyles.Any, CultureInfo.InvariantCulture, out cVer);
            }
            catch (Exception)
            {
                LogUtil.AppendEncodingLog("1002:" + rsp);
                throw;
            }

            // Casting to int drops anything past the third decimal, so versions differing only
            // there count as equal.
            int result = (int)(Constants.HOST_PROTOCOL_VER * 1000) - (int)(cVer * 1000);
            if (result == 0)
            {
                socket.Send(System.Text.Encoding.UTF8.GetBytes("S"));
                return true;
            }
            else if (result < 0)
            {
                LogUtil.AppendEncodingLog("1003:" + Constants.HOST_PROTOCOL_VER + "H-D" + rsp);
                socket.Send(System.Text.Encoding.UTF8.GetBytes("H"));
                return false;
            }
            else if (result > 0)
            {
                LogUtil.AppendEncodingLog("1003:" + Constants.HOST_PROTOCOL_VER + "H-D" + rsp);
                socket.Send(System.Text.Encoding.UTF8.GetBytes("L"));
                return false;
            }

            LogUtil.AppendEncodingLog("1003:" + Constants.HOST_PROTOCOL_VER + "H-D" + rsp);
            return false;
        }

        public static  bool CheckActivation(Socket socket)
        {
            return true;
        }

        /// <summary>
        /// Reads one message of credentials, asks the server for a code, checks it against
        /// deviceId, sends the device a reply, waits for one acknowledgement and returns the result
        /// byte.
        /// </summary>
        public static byte DoActivation(Socket socket)
        {
            byte[] buffer = new byte[Constants.RECV_BUFF_SIZE];

            int n = socket.Receive(buffer);
            String text = System.Text.Encoding.UTF8.GetString(buffer, 0, n);

            String email = null;
            String password = null;
            String deviceId = null;
            String device = null;
            String deviceName = null;
            String deviceAppVersion = null;
            String osVer = null;

            String mac = JBSystemInformation.MACAddress();
            String os = JBSystemInformation.operatingSystem();
            
            String appVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

            // Fields split on U+0004 in the order email, password, device id, app version, OS
            // version, device and device name. Missing fields stay null and extra fields are
            // ignored.
            String[] array = text.Split('\u0004');
            for (int i = 0; i < array.Length; i++)
            {
                switch (i)
                {
                    case 0:
                        email = array[i];
                        break;
                    case 1:
                        password = array[i];
                        break;
                    case 2:
                        deviceId = array[i];
                        break;
                    case 3:
                        deviceAppVersion = array[i];
                        break;
                    case 4:
                        osVer = array[i];
                        break;
                    case 5:
                        device = array[i];
                        break;
                    case 6:
                        deviceName = array[i];
                        break;
                }
            }

            byte[] result = ServerAccessor.ActivateHostAndClient(Assembly.GetExecutingAssembly(), email, password, deviceId, device, deviceName, osVer, deviceAppVersion);
            byte ret = ServerAccessor.ValidateResultActivationFailed;
            // No reply yields ValidateResultOther. A reply under 60 bytes, or one starting with
            // '<', counts as failed without decoding it as a code.
            if (result == null || result.Length == 0)
            {
                ret = ValidateResultOther;    
            }
            else if (result.Length < 60)
            {
                ret = ServerAccessor.ValidateResultActivationFailed;
            }
            else
            {
                // ASCII decoding turns bytes above 127 into '?', so such a reply fails the code
                // check.
                var resultChars = Encoding.ASCII.GetChars(result, 0, result.Length);
                if (resultChars != null && resultChars.Length > 0 && resultChars[0] == '<')
                {
                    ret = ServerAccessor.ValidateResultActivationFailed;
                }
                else
                {
                    String activeCode = new String(resultChars);

                    bool activeResult = ValidateActivationCode(activeCode, deviceId);
                    if (activeResult)
                    {
                        ret = ValidateResultSucceed;
                    }
                    else
                    {
                        ret = ServerAccessor.ValidateResultActivationFailed; 
                    }
                }
            }

            // Success forwards the server's raw bytes. Failure sends "N", then after the device
            // answers, sends the GetMD5 string of MAC address, general id and "ITI". Anything else
            // sends "O". Every reply waits for one device message whose content is not checked.
            if (ret == ValidateResultSucceed)
            {
                socket.Send(result);
                n = socket.Receive(buffer);
            }
            else if (ret == ServerAccessor.ValidateResultActivationFailed)
            {
                socket.Send(System.Text.Encoding.UTF8.GetBytes("N"));
                n = socket.Receive(buffer);
                
                String keyMd5 = String.Format("{0}{1}ITI", JBSystemInformation.MACAddress(), JBSystemInformation.GetGeneralId());
                socket.Send(System.Text.Encoding.UTF8.GetBytes(SettingsAccessor.GetMD5(keyMd5)));
                n = socket.Receive(buffer);
            }
            else
            {
                socket.Send(System.Text.Encoding.UTF8.GetBytes("O"));
                n = socket.Receive(buffer);
            }

            return ret;
        }

        /// <summary>
        /// 获取版本号
        /// </summary>
        /// <param name="mainAssembly"></param>
        /// <returns></returns>
        public static String GetAppVersion(System.Reflection.Assembly mainAssembly)
        {
            // Only major and minor are used, so builds differing in build or revision number
            // produce the same key.
            return String.Format("{0}.{1}", mainAssembly.GetName().Version.Major, mainAssembly.GetName().Version.Minor);
        }

        /// <summary>
        /// Writes the 17 parts: fixed framing words and separators around the app version, device
        /// id, MAC address, general id, OS string, trial bit and next time. A code built for one
        /// host fails on a machine whose MAC, general id or OS string differ.
        /// </summary>
        private static void GetOrgKey(String deviceId, string[] k, string trialBit, string nextActiveTime)
        {
            String macAddress = JBSystemInformation.MACAddress();
            String CPU_ID = JBSystemInformation.GetGeneralId();

            String os = JBSystemInformation.operatingSystem();

            
            String appVersion = GetAppVersion(System.Reflection.Assembly.GetExecutingAssembly());

            k[0] = "iTask";
            k[1] = "-";
            k[2] = appVersion;
            k[3] = "+";

            k[4] = deviceId;
            k[5] = "+";

            k[6] = macAddress;
            k[7] = "+";
            k[8] = CPU_ID;
            k[9] = "-";
            k[10] = os;

            k[11] = "+";
            k[12] = trialBit;
            k[13] = "+";
            k[14] = nextActiveTime;
            k[15] = "*";
            k[16] = "telrilin";
        }

        /// <summary>
        /// Compares one received message with SettingsAccessor.Password exactly. It replies "DENY"
        /// on a mismatch, otherwise sends SYNC_MESSAGE_OK, and returns false if that send reports
        /// no bytes sent.
        /// </summary>
        public static Boolean CheckPassword(Socket socket)
        {
            int retCnt = 0;
            byte[] buffer = new byte[Constants.RECV_BUFF_SIZE];
            retCnt = socket.Receive(buffer);
            String password = System.Text.Encoding.UTF8.GetString(buffer, 0, retCnt);
            if (!password.Equals(SettingsAccessor.Password))
            {
                socket.Send(System.Text.Encoding.UTF8.GetBytes("DENY"));
                return false;
            }
            retCnt = socket.Send(SyncMessageConstants.SYNC_MESSAGE_OK);
            if (retCnt <= 0)
            {
                return false;
            }
            return true;
        }
    }
}
