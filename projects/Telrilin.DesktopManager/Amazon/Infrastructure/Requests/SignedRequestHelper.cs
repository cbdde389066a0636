using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace Amazon.Infrastructure.Requests
{
    /// <summary>
    /// Turns a Product Advertising API query into a signed request URL (signature version 2):
    /// the access key and a UTC timestamp are added, the parameters are sorted by name and
    /// percent-encoded (RFC 3986), and an HMAC-SHA256 of "GET", the host, "/onca/xml" and that
    /// query, keyed with the secret key, is appended as Signature.
    /// </summary>
    public class SignedRequestHelper
    {
        private const string RequestPath = "/onca/xml";

        private readonly string accessKeyId;
        private readonly string secretKey;
        private readonly string endpoint;

        public SignedRequestHelper(string accessKeyId, string secretKey, string endpoint)
        {
            this.accessKeyId = accessKeyId;
            this.secretKey = secretKey;
            this.endpoint = endpoint.ToLowerInvariant();
        }

        /// <summary>
        /// query is "Name=value&amp;Name=value..."; a value may be percent-encoded, as it must be
        /// where it holds '&amp;', and is decoded before it is encoded again for the request.
        /// </summary>
        public string Sign(string query)
        {
            SortedDictionary<string, string> parameters = new SortedDictionary<string, string>(StringComparer.Ordinal);
            foreach (string pair in query.Split('&'))
            {
                if (pair.Length == 0)
                {
                    continue;
                }
                int equals = pair.IndexOf('=');
                if (equals < 0)
                {
                    parameters[pair] = "";
                }
                else
                {
                    parameters[pair.Substring(0, equals)] = Uri.UnescapeDataString(pair.Substring(equals + 1));
                }
            }
            parameters["AWSAccessKeyId"] = accessKeyId;
            parameters["Timestamp"] = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);

            StringBuilder canonical = new StringBuilder();
            foreach (KeyValuePair<string, string> parameter in parameters)
            {
                if (canonical.Length > 0)
                {
                    canonical.Append('&');
                }
                canonical.Append(Encode(parameter.Key)).Append('=').Append(Encode(parameter.Value));
            }
            string toSign = "GET\n" + endpoint + "\n" + RequestPath + "\n" + canonical;
            string signature;
            using (HMACSHA256 hmac = new HMACSHA256(Encoding.UTF8.GetBytes(secretKey)))
            {
                signature = Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(toSign)));
            }
            return "http://" + endpoint + RequestPath + "?" + canonical + "&Signature=" + Encode(signature);
        }

        /// <summary>
        /// Percent-encodes every byte of the UTF-8 form except A-Z a-z 0-9 - _ . ~, in upper-case
        /// hex.
        /// </summary>
        private static string Encode(string value)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in Encoding.UTF8.GetBytes(value))
            {
                char c = (char)b;
                if ((c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || (c >= '0' && c <= '9') || c == '-' || c == '_' || c == '.' || c == '~')
                {
                    sb.Append(c);
                }
                else
                {
                    sb.Append('%').Append(b.ToString("X2", CultureInfo.InvariantCulture));
                }
            }
            return sb.ToString();
        }
    }
}
