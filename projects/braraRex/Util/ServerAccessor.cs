/*
 * Talks to the activation and update server with HTTP GET requests. Each request packs its
 * parameters into a string array, turns it into one string with the Encoder, and sends it as the p
 * query parameter through a WebClient that uses the proxy from SettingsAccessor. ActivateData
 * supplies the ordered array for activation requests. ValidateAccount and ValidateUser decode the
 * reply into seven fields, while ActivateHostAndClient and downloadVersionInfo return the raw
 * bytes. For new users, ValidateAccount stores the user name and a returned value in
 * SettingsAccessor, and downloadVersionInfo later reads both back.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using System.Security.Cryptography;
using System.Net;
using System.Management;


using Rallelia.Util;

using Telrilin.Core.TELDARIAEncoder;

namespace braraRex.Util
{
    public class ServerAccessor
    {
        /// <summary>
        /// Byte results of ValidateUser: 0x01 means no reply came back, 0x00 covers every kind of
        /// rejection, and the two 0x1_ values separate the replies by the third decoded field.
        /// </summary>
        public const byte ValidateResultActivationFailed = 0x00;
        public const byte ValidateResultConnectionFailed = 0x01;
        public const byte ValidateResultNoWebSync = 0x10;
        public const byte ValidateResultFullVer = 0x11;

        /// <summary>
        /// Status codes placed first in the two-element list that ValidateAccount returns.
        /// </summary>
        public const String ActiveFailed = "0";
        public const String ConnectionFailed = "1";
        public const String ActiveSuccess = "2";

        /// <summary>
        /// Values for ActivateData.Type: the two Validate methods send ActivateTypeHost, and
        /// ActivateHostAndClient sends ActivateTypeHostAndDevice.
        /// </summary>
        private const String ActivateTypeHost = "1";
        private const String ActivateTypeDevice = "2";
        private const String ActivateTypeHostAndDevice = "3";

        /// <summary>
        /// Values for ActivateData.PwdEncrypt: the Validate methods choose PasswordEncrypt when
        /// isNewUser is true, and otherwise send PasswordDecrypt, as ActivateHostAndClient always
        /// does.
        /// </summary>
        private const String PasswordEncrypt = "0";
        private const String PasswordDecrypt = "1";

        /// <summary>
        /// ValidateUser compares the third decoded reply field with WebSyncVersionYes.
        /// </summary>
        private const String WebSyncVersionNo = "0";
        private const String WebSyncVersionYes = "1";

        /// <summary>
        /// Placeholder sent in place of a value that was never set or is null.
        /// </summary>
        private const String ParameterNull = "NULL";

        /// <summary>
        /// Returns an empty array when email or password is empty, null when DownloadData throws a
        /// WebException, and otherwise the raw reply bytes. Other exceptions reach the caller.
        /// </summary>
        public static byte[] ActivateHostAndClient(System.Reflection.Assembly mainAssembly, String email, String password, String deviceId, String device, String deviceName, String osVer, String dAppVersion)
        {
            if (String.IsNullOrEmpty(email) || String.IsNullOrEmpty(password))
            {
                return new byte[0];
            }

            ActivateData activateData = new ActivateData();
            activateData.Type = ActivateTypeHostAndDevice;
            activateData.PwdEncrypt = PasswordDecrypt;
            activateData.Email = email;
            activateData.Password = password;
            activateData.DeviceId = deviceId;
            activateData.Device = device;
            activateData.DeviceName = deviceName;
            activateData.DeviceAppVersion = dAppVersion;
            activateData.OsVer = osVer;
            activateData.AppVersion = GetAppVersion(mainAssembly);

            String[] array = activateData.ToStringArray();

            Telrilin.Core.TELDARIAEncoder.Encoder encoder = new Telrilin.Core.TELDARIAEncoder.Encoder();
            String pData = encoder.getEncodingString(array);
            String url = String.Format("{0}?p={1}", Constants.VALIDATE_URL, pData);

            // Only spaces are escaped before the request; every other character of the encoded
            // data goes into the URL unchanged.
            url = url.Replace(" ", "%20");

            WebClient webClient = new WebClient();
            webClient.Proxy = SettingsAccessor.GetProxy();
            // A proxy without credentials first gets DefaultCredentials; if that credential has no
            // user name, DefaultNetworkCredentials replaces it. A proxy that already has
            // credentials is left as it is.
            if (webClient.Proxy != null && webClient.Proxy.Credentials == null)
            {
                webClient.Proxy.Credentials = CredentialCache.DefaultCredentials;
                NetworkCredential c = (NetworkCredential)webClient.Proxy.Credentials;
                if (c == null || c.UserName == null || "".Equals(c.UserName))
                {
                    webClient.Proxy.Credentials = CredentialCache.DefaultNetworkCredentials;
                }
            }
            
            byte[] byteArray = null; 
            try
            {
                byteArray = webClient.DownloadData(url);
            }
            catch (WebException)
            {
            }
            return byteArray; 
        }

        /// <summary>
        /// Always returns two strings, a status code and a message. An empty name or password gives
        /// ["0", "The username or password is required."], a missing reply gives ["1", ...], and a
        /// success gives ["2", seventh decoded field].
        /// </summary>
        public static List<String> ValidateAccount(String uname, String pwd, System.Reflection.Assembly mainAssembly, bool isNewUser)
        {
            List<String> result = new List<string>();
            if (String.IsNullOrEmpty(uname) || String.IsNullOrEmpty(pwd))
            {
                result.Add(ActiveFailed);
                result.Add("The username or password is required.");
                return result;
            }

            ActivateData activateData = new ActivateData();
            activateData.Type = ActivateTypeHost;
            activateData.PwdEncrypt = isNewUser ? PasswordEncrypt : PasswordDecrypt;
            activateData.Email = uname;
            activateData.Password = pwd;
            activateData.AppVersion = GetAppVersion(mainAssembly);

            String[] array = activateData.ToStringArray();

            Telrilin.Core.TELDARIAEncoder.Encoder encoder = new Telrilin.Core.TELDARIAEncoder.Encoder();
            String pData = encoder.getEncodingString(array);
            String url = String.Format("{0}?p={1}", Constants.VALIDATE_URL, pData);
            url = url.Replace(" ", "%20");

            WebClient webClient = new WebClient();
            webClient.Proxy = SettingsAccessor.GetProxy();
            if (webClient.Proxy != null && webClient.Proxy.Credentials == null)
            {
                webClient.Proxy.Credentials = CredentialCache.DefaultCredentials;
                NetworkCredential c = (NetworkCredential)webClient.Proxy.Credentials;
                if (c == null || c.UserName == null || "".Equals(c.UserName))
                {
                    webClient.Proxy.Credentials = CredentialCache.DefaultNetworkCredentials;
                }
            }

            byte[] byteArray = null;
            try
            {
                byteArray = webClient.DownloadData(url);
            }
            catch (WebException)
            { }

            if (byteArray == null)
            {
                result.Add(ConnectionFailed);
                result.Add("Can not connect to the server.");
            }
            else
            {
                // The reply is read as ASCII. A reply that starts with Failed: is passed back
                // whole as the message, without being decoded.
                String rsp = System.Text.Encoding.ASCII.GetString(byteArray);
                if (rsp.StartsWith("Failed:"))
                {
                    result.Add(ActiveFailed);
                    result.Add(rsp);
                    return result;
                }

                // The reply is decoded into an expected seven fields. Any other count is reported
                // as an unknown error rather than indexed, which keeps retArray[5] and retArray[6]
                // in range.
                String[] retArray = encoder.getDecodingString(rsp, 7);

                if (retArray.Length != 7)
                {
                    result.Add(ActiveFailed);
                    result.Add("Unknow error.");
                }
                else
                {
                    if (isNewUser)
                    {
                        // Only new users are stored. downloadVersionInfo later sends these two
                        // settings, so they stay as they were until a new-user validation
                        // succeeds.
                        SettingsAccessor.I8NUsername = uname;
                        SettingsAccessor.I8NPassword = retArray[5];
                    }

                    result.Add(ActiveSuccess);
                    result.Add(retArray[6]);
                }
            }
            return result;
        }

        /// <summary>
        /// Sends the same kind of request as ValidateAccount but to HOST_ACTIVE_URL, and sums the
        /// reply up as one byte. Unlike ValidateAccount, it stores nothing, even for a new user.
        /// </summary>
        public static byte ValidateUser(String uname, String pwd, System.Reflection.Assembly mainAssembly, bool isNewUser)
        {
            if (String.IsNullOrEmpty(uname) || String.IsNullOrEmpty(pwd))
            {
                return ValidateResultActivationFailed;
            }

            ActivateData activateData = new ActivateData();
            activateData.Type = ActivateTypeHost;
            activateData.PwdEncrypt = isNewUser ? PasswordEncrypt : PasswordDecrypt;
            activateData.Email = uname;
            activateData.Password = pwd;
            activateData.AppVersion = GetAppVersion(mainAssembly);

            String[] array = activateData.ToStringArray();

            Telrilin.Core.TELDARIAEncoder.Encoder encoder = new Telrilin.Core.TELDARIAEncoder.Encoder();
            String pData = encoder.getEncodingString(array);
            String url = String.Format("{0}?p={1}", Constants.HOST_ACTIVE_URL, pData);
            url = url.Replace(" ", "%20");


            WebClient webClient = new WebClient();
            webClient.Proxy = SettingsAccessor.GetProxy();
            if (webClient.Proxy != null && webClient.Proxy.Credentials == null)
            {
                webClient.Proxy.Credentials = CredentialCache.DefaultCredentials;
                NetworkCredential c = (NetworkCredential)webClient.Proxy.Credentials;
                if (c == null || c.UserName == null || "".Equals(c.UserName))
                {
                    webClient.Proxy.Credentials = CredentialCache.DefaultNetworkCredentials;
                }
            }


            byte[] byteArray = null;
            try
            {
                byteArray = webClient.DownloadData(url);
            }
            catch (WebException)
            {
            }

            if (byteArray == null)
            {
                return ValidateResultConnectionFailed;
            }

            String rsp = System.Text.Encoding.ASCII.GetString(byteArray);
            if (rsp.StartsWith("Failed:"))
            {
                return ValidateResultActivationFailed;
            }

            String[] retArray = encoder.getDecodingString(rsp, 7);

            if (retArray.Length != 7)
            {
                return ValidateResultActivationFailed;
            }

            String isFullVer = retArray[2];

            // A third field equal to "1" gives 0x11; any other value, including "0", gives 0x10.
            if (WebSyncVersionYes.Equals(isFullVer))
            {
                return ValidateResultFullVer;
            }
            else
            {
                return ValidateResultNoWebSync;
            }
        }

        /// <summary>
        /// Builds a client on the system proxy without setting any credentials, unlike the
        /// SettingsAccessor proxy setup used by the request methods.
        /// </summary>
        private static WebClient GetProxyWebClient()
        {
            WebClient wc = new WebClient();
            wc.Proxy = WebRequest.GetSystemWebProxy();
            return wc;
        }

        /// <summary>
        /// 获取版本号 ex)3.3
        /// </summary>
        /// <param name="mainAssembly"></param>
        /// <returns></returns>
        public static String GetAppVersion(System.Reflection.Assembly mainAssembly)
        {
            return String.Format("{0}.{1}", mainAssembly.GetName().Version.Major, mainAssembly.GetName().Version.Minor);
        }

        /// <summary>
        /// 获取版本号 ex)3.3.123
        /// </summary>
        /// <param name="mainAssembly"></param>
        /// <returns></returns>
        public static String GetAppFullVersion(System.Reflection.Assembly mainAssembly)
        {
            Version v = mainAssembly.GetName().Version;
            return String.Format("{0}.{1}.{2}", v.Major, v.Minor, v.Build);
        }

        /// <summary>
        /// 检查更新
        /// </summary>
        /// <returns></returns>
        public static byte[] downloadVersionInfo(System.Reflection.Assembly mainAssembly)
        {
            // Proxy setup runs outside the try block, so an exception here reaches the caller,
            // while any exception after it makes the method return null.
            WebClient webClient = new WebClient();
            webClient.Proxy = SettingsAccessor.GetProxy();
            if (webClient.Proxy != null && webClient.Proxy.Credentials == null)
            {
                webClient.Proxy.Credentials = CredentialCache.DefaultCredentials;
                NetworkCredential c = (NetworkCredential)webClient.Proxy.Credentials;
                if (c == null || c.UserName == null || "".Equals(c.UserName))
                {
                    webClient.Proxy.Credentials = CredentialCache.DefaultNetworkCredentials;
                }
            }

            byte[] byteArray = null;
            try
            {
                String appVersion = GetAppFullVersion(mainAssembly);

                String[] keyArray;

                // Either value can be null before a new-user ValidateAccount has stored it, so
                // NULL is sent in its place.
                String username = SettingsAccessor.I8NUsername;
                if (username == null)
                    username = ParameterNull;

                String password = SettingsAccessor.I8NPassword;
                if (password == null)
                    password = ParameterNull;

                keyArray = new String[]
                {
                    "Windows",
                    appVersion,
                    username,
                    password
                };

                Telrilin.Core.TELDARIAEncoder.Encoder encoder = new Telrilin.Core.TELDARIAEncoder.Encoder();
                String pData = encoder.getEncodingString(keyArray);
                // The data is joined with an ampersand rather than a question mark, and spaces are
                // not replaced here as they are in the activation requests.
                String url = String.Format("{0}&p={1}", Constants.GET_VERSION_URL, pData);

                byteArray = webClient.DownloadData(url);

            }
            catch (Exception)
            {
            }
            return byteArray;
        }

        /// <summary>
        /// Collects the values for one activation request. Each field starts as NULL, so anything a
        /// caller leaves unset is sent as that placeholder. ValidateUser, for example, sets no
        /// device values.
        /// </summary>
        public class ActivateData
        {
            private String[] strArray;

            /// <summary>
            /// Builds the array once and caches it, so property changes made after the first call
            /// are not seen until ResetStringArray is called. The slot order is fixed by this
            /// initializer: nine caller values, four JBSystemInformation results, the app version,
            /// and a minute-precision timestamp in yyyyMMddHHmm form taken at the first call.
            /// </summary>
            public String[] ToStringArray()
            {
                if (strArray == null)
                {
                    strArray = new String[]
                    {
                        type, pwdEncrypt, email, password, device, deviceId, deviceName, osVer, deviceAppVersion, JBSystemInformation.MACAddress(),
                        JBSystemInformation.GetGeneralId(), JBSystemInformation.computerName(), JBSystemInformation.operatingSystem(), appVersion,
                        DateTime.Now.ToString("yyyyMMddHHmm")
                    };
                }

                return strArray;
            }

            public void ResetStringArray()
            { 
                strArray = null;
            }

            private String type = ParameterNull;
            private String pwdEncrypt = ParameterNull;
            private String email = ParameterNull;
            private String password = ParameterNull;
            private String device = ParameterNull;
            private String deviceId = ParameterNull;
            private String deviceName = ParameterNull;
            private String osVer = ParameterNull;
            private String deviceAppVersion = ParameterNull;
            private String mac = ParameterNull;
            private String cpuId = ParameterNull;
            private String hostName = ParameterNull;
            private String appPlatform = ParameterNull;
            private String appVersion = ParameterNull;
            private String clientTimeStr = ParameterNull;

            public String Type
            {
                get { return type; }
                set { type = value; }
            }

            public String PwdEncrypt
            {
                get { return pwdEncrypt; }
                set { pwdEncrypt = value; }
            }

            public String Email
            {
                get { return email; }
                set { email = value; }
            }

            public String Password
            {
                get { return password; }
                set { password = value; }
            }

            public String Device
            {
                get { return device; }
                set { device = value; }
            }

            public String DeviceId
            {
                get { return deviceId; }
                set { deviceId = value; }
            }

            public String DeviceName
            {
                get { return deviceName; }
                set { deviceName = value; }
            }

            public String OsVer
            {
                get { return osVer; }
                set { osVer = value; }
            }

            public String DeviceAppVersion
            {
                get { return deviceAppVersion; }
                set { deviceAppVersion = value; }
            }

            public String AppVersion
            {
                get { return appVersion; }
                set { appVersion = value; }
            }
        }
    }
}
