/*
 * Pulls one typed value out of an XML reply, reading a Boolean, Integer or String element. Each
 * method treats input shorter than 40 characters after trimming as no reply. It parses with
 * external resolution turned off and requires exactly one element with the expected tag. On any
 * failure it falls back to false, 0 or an empty string instead of throwing. The string reader also
 * tries Base64 decoding and returns the raw text if that fails.
 */
using System;
using System.Xml;

namespace CalleDor.Sync
{
    public class DataUtil
    {
        public static bool XMLToBool(string xmlStr)
        {
            // A trimmed length under 40 counts as no reply, so even a short but well-formed
            // document yields false.
            if (xmlStr == null || xmlStr == "" || xmlStr.Trim().Length<40)
            {
                return false;
            }
            XmlDocument xDoc = new XmlDocument();
            // A null resolver stops LoadXml from fetching external DTDs or entities.
            xDoc.XmlResolver = null;
            try
            {
            xDoc.LoadXml(xmlStr);

            
            XmlNodeList nodeList = xDoc.GetElementsByTagName("Boolean");
            // Zero matches and several matches both give false, so only a single unambiguous
            // element is read.
            if (nodeList == null || nodeList.Count != 1)
            {
                return false;
            }

            // Boolean.Parse accepts "true" or "false" in any letter case with surrounding
            // whitespace; any other text throws, and the catch below returns false.
            bool result = Boolean.Parse(nodeList.Item(0).InnerText);
            return result;
                            }
            catch (Exception)
            {
                return false;
            }
        }

        public static int XMLToInteger(string xmlStr)
        {
            int result = 0;
            if (xmlStr == null || xmlStr == "" || xmlStr.Trim().Length < 40)
            {
                return result;
            }
            try
            {
                XmlDocument xDoc = new XmlDocument();
                xDoc.XmlResolver = null;
                xDoc.LoadXml(xmlStr);
                XmlNodeList nodeList = xDoc.GetElementsByTagName("Integer");
                if (nodeList == null || nodeList.Count != 1)
                {
                    return result;
                }


                // TryParse leaves result at 0 on failure, so "12a" and an overflowing
                // "99999999999" both return 0.
                int.TryParse(nodeList.Item(0).InnerText, out result);
                return result;
            }
            catch { }
            return result;
        }
        public static string XMLToString(string xmlStr)
        {
            string result = "";
            if (xmlStr == null || xmlStr == "" || xmlStr.Trim().Length < 40)
            {
                return result;
            }
            try
            {
                XmlDocument xDoc = new XmlDocument();
                xDoc.XmlResolver = null;
                xDoc.LoadXml(xmlStr);
                XmlNodeList nodeList = xDoc.GetElementsByTagName("String");
                if (nodeList == null || nodeList.Count != 1)
                {
                    return result;
                }

                string tmpStr = nodeList.Item(0).InnerText;
                try
                {
                    // If decoding throws, the undecoded element text is returned, so plain text
                    // still comes back usable.
                    return Base64Encoder.DecodeBase64(tmpStr);
                }
                catch
                {
                    return tmpStr;
                }
            }
            catch { }
            return result;
        }
    }
}
