/*
 * Talks to an Android device by sending a command string over the connection from the
 * NetworkFactory singleton and turning the XML reply into a bool, int, string or list of domain
 * objects. The Execute* wrappers catch every exception and return a default: false, 0, "" or null.
 * getObjects repeats the request while parsing yields null. XMLToObjectList maps each element
 * named after the last segment of className to a new T. Each child element's name and type
 * attributes pick a property, and its text is converted to that property's type. List-typed
 * children are parsed recursively. Replies whose trimmed length is under 40 characters are treated
 * as no data by every parser.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Telrilin.DesktopManager.Framework.Domain;
using System.Collections;
using System.Reflection;
using Telrilin.DesktopManager.Framework.Network.AndroidImpl;
using Telrilin.DesktopManager.Framework.Network;
using BindingFiltering;

namespace Telrilin.DesktopManager.Framework.Util
{
    public class DataUtil
    {
        #region 与Android联络的接口
        /// <summary>
        /// A transport or parse failure also returns false, so callers cannot tell it apart from a
        /// real false reply.
        /// </summary>
        public static bool Execute(string commond)
        {
            try
            {
                String xmlStr = SingletonProvider<NetworkFactory>.Instance.GetNetworkConn().Execute(commond);
                return XMLToBool(xmlStr);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns 0 on any failure, which is the same value as a genuine zero reply.
        /// </summary>
        public static int ExecuteToInteger(string commond)
        {
            try
            {
                String xmlStr = SingletonProvider<NetworkFactory>.Instance.GetNetworkConn().Execute(commond);
                return XMLToInteger(xmlStr);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns "" on any failure, including a reply with no single String element.
        /// </summary>
        public static string ExecuteToString(string commond)
        {
            try
            {
                String xmlStr = SingletonProvider<NetworkFactory>.Instance.GetNetworkConn().Execute(commond);
                return XMLToString(xmlStr);
            }
            catch
            {
                return "";
            }
        }
       
        /// <summary>
        /// Returns the raw reply. Null here means the call threw, which separates a failure from an
        /// empty reply.
        /// </summary>
        public static string ExecuteToXML(string commond)
        {
            try
            {
                return SingletonProvider<NetworkFactory>.Instance.GetNetworkConn().Execute(commond);
            }
            catch
            {
                return null;
            }
        }
       
        /// <summary>
        /// Sends the command up to three times while XMLToObjectList returns null, for example when
        /// the reply is under 40 characters. An exception ends the loop, and the list is returned
        /// as it stands, which may be null.
        /// </summary>
        public static IList<T> getObjects<T>(string commond, string className)
        {
            IList<T> list = null;
            int counter = 0;
            try
            {
                while (list == null && counter < 3)
                {
                    String xml = SingletonProvider<NetworkFactory>.Instance.GetNetworkConn().Execute(commond);
                    list = XMLToObjectList<T>(xml, className);
                    counter++;
                }
            }
            catch (Exception ex)
            {
                String message = ex.Message;
            }
            return list;
        }

        /// <summary>
        /// Only type 0 sends the command over a USB connection to the device with this serial
        /// number. Any other type leaves xml null, so null is returned. Only one attempt is made.
        /// </summary>
        static IList<T> getObjects<T>(int type, string serialNumber, string commond, string className)
        {
            IList<T> list = null;

            string xml = null;
            try
            {
                if (type == 0)
                    xml = (new USBNetworkConn()).InitUseConn(serialNumber, commond);
            }
            catch
            {
            }

            if (string.IsNullOrEmpty(xml))
            {
                return list;
            }

            try
            {
                list = XMLToObjectList<T>(xml, className);
            }
            catch (Exception ex)
            {
                String message = ex.Message;
            }
            return list;
        }

        /// <summary>
        /// Returns the first parsed object, or default(T) when parsing produced a null list.
        /// </summary>
        public static T getObject<T>(string commond, string className)
        {
            IList<T> list = getObjects<T>(commond, className);
            if (list != null)
            {
                return list[0];
            }
            else
            {
                return default(T);
            }
        }

        public static T getObject<T>(int type, string serialNumber, string commond, string className)
        {
            IList<T> list = getObjects<T>(type, serialNumber, commond, className);
            if (list != null)
                return list[0];
            else
                return default(T);
        }
        #endregion

        #region xml解析
        /// <summary>
        /// Returns null for short replies. The loop tries to load the XML up to 10 times. After
        /// each XmlException, the text between "&lt;![CDATA[" and the last "]]&gt;" on the failing
        /// line is replaced with "???" and the load is retried. For example,
        /// `&lt;p&gt;&lt;![CDATA[x&amp;y]]&gt;&lt;/p&gt;` becomes
        /// `&lt;p&gt;&lt;![CDATA[???]]&gt;&lt;/p&gt;`. If that line has no CDATA section, the
        /// Substring call throws, the error is caught, and the text stays unchanged.
        /// </summary>
        public static IList<T> XMLToObjectList<T>(string xml, string className)
        {
            if (xml == null || "".Equals(xml) || xml.Trim().Length < 40)
            {
                return null;
            }
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            bool isLoad = false;
            for (int i = 0; !isLoad && i < 10; i++)
            {
                try
                {
                    doc.LoadXml(xml);
                    isLoad = true;
                }
                catch (XmlException ex)
                {
                    try
                    {
                        int lineNum = ex.LineNumber;
                        int lineIndex = ex.LinePosition;
                        String[] strs = xml.Split('\n');
                        String str = strs[lineNum - 1];
                        int CDATAEndIndex = str.LastIndexOf("]]>");
                        int CDATABeginIndex = str.IndexOf("<![CDATA[") + "<![CDATA[".Length;
                        strs[lineNum - 1] = str.Substring(0, CDATABeginIndex) + "???" + str.Substring(CDATAEndIndex);
                        xml = String.Join("\n", strs);
                    }
                    catch
                    {
                    }
                }
            }
            // Only the last dotted segment is used as the tag name, so
            // "Telrilin.DesktopManager.Framework.Domain.Organization" searches for <Organization>
            // elements.
            String[] names = className.Split(char.Parse("."));
            if (names.Length < 1)
            {
                return null;
            }
            String name = names[names.Length - 1];
            XmlNodeList list = doc.GetElementsByTagName(name);
            Assembly currentAssembly = Assembly.GetExecutingAssembly();
            // Results go into a FilteredBindingList, so callers receive that type behind IList<T>.
            IList<T> retList = new FilteredBindingList<T>();
            System.Type currenType = System.Type.GetType(className);

            foreach (XmlNode xmlNode in list)
            {
                XmlNodeList childList = xmlNode.ChildNodes;
                // T must have a public parameterless constructor for Activator.CreateInstance<T>.
                T obj = Activator.CreateInstance<T>();
                foreach (XmlNode xList in childList)
                {
                    // The property name is the name attribute with its first letter capitalised.
                    // Boolean types also get an "Is" prefix, so name="visible" type="boolean" maps
                    // to IsVisible. The lookup ignores case. A missing attribute or an unmatched
                    // property throws and aborts the whole list.
                    String attribute = xList.Attributes["name"].Value;
                    attribute = attribute.Substring(0, 1).ToUpper() + attribute.Substring(1, attribute.Length - 1);
                    if (xList.Attributes["type"].Value.Equals("boolean") || xList.Attributes["type"].Value.Equals("Boolean"))
                    {
                        attribute = "Is" + attribute;
                    }
                    String value = xList.InnerText;
                    PropertyInfo property = obj.GetType().GetProperty(attribute, BindingFlags.Instance | BindingFlags.SetProperty
                        | BindingFlags.Public | BindingFlags.IgnoreCase);
                    // Numbers and dates are chosen by the property's CLR type. Booleans and lists
                    // are chosen by the XML type attribute. Anything else is stored as a string.
                    String proType = property.PropertyType.ToString();
                    if (property.CanWrite)
                    {
                        if (proType.Equals("System.Single"))
                        {
                            property.SetValue(obj, float.Parse(value), null);
                        }
                        else if (proType.Equals("System.Int32"))
                        {
                            property.SetValue(obj, int.Parse(value), null);
                        }
                        else if (proType.Equals("System.Int64"))
                        {
                            property.SetValue(obj, long.Parse(value), null);
                        }
                        else if (proType.Equals("System.DateTime"))
                        {
                            // An empty date leaves the property at the value the constructor gave
                            // it.
                            if (!value.Trim().Equals(""))
                            {
                                property.SetValue(obj, DateTime.Parse(value), null);
                            }
                        }
                        else if (xList.Attributes["type"].Value.Equals("boolean") || xList.Attributes["type"].Value.Equals("Boolean"))
                        {
                            property.SetValue(obj, bool.Parse(value), null);
                        }
                        else if (xList.Attributes["type"].Value.Equals("List"))
                        {
                            // A List child's inner XML is parsed recursively, but only for
                            // BasePaarung, Organization or ContactGroup element types. Lists of
                            // any other type are left unset.
                            String generics = property.PropertyType.GetGenericArguments()[0].FullName;
                            if (generics.Equals("Telrilin.DesktopManager.Framework.Domain.BasePaarung"))
                            {
                                IList<BasePaarung> basePaarungList = XMLToObjectList<BasePaarung>(xList.InnerXml, generics);
                                property.SetValue(obj, basePaarungList, null);
                            }
                            if (generics.Equals("Telrilin.DesktopManager.Framework.Domain.Organization"))
                            {
                                IList<Organization> organizationList = XMLToObjectList<Organization>(xList.InnerXml, generics);
                                property.SetValue(obj, organizationList, null);
                            }
                            if (generics.Equals("Telrilin.DesktopManager.Framework.Domain.ContactGroup"))
                            {
                                IList<ContactGroup> cgList = XMLToObjectList<ContactGroup>(xList.InnerXml, generics);
                                property.SetValue(obj, cgList, null);
                            }
                        }
                        else
                        {
                            try
                            {
                                // The text is Base64-decoded when decoding succeeds. Otherwise the
                                // raw text is stored as is.
                                value = Base64Encoder.DecodeBase64(value);
                            }
                            catch { }
                            property.SetValue(obj, value, null);
                        }
                    }
                }
                retList.Add(obj);
            }

            return retList;
        }

        /// <summary>
        /// Needs exactly one &lt;Boolean&gt; element. bool.Parse accepts "true" or "false" in any
        /// letter case, and other text falls back to false.
        /// </summary>
        public static bool XMLToBool(string xmlStr)
        {
            bool b = false;
            if (xmlStr == null || "".Equals(xmlStr) || xmlStr.Trim().Length < 40)
            {
                return b;
            }

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            try
            {
                doc.LoadXml(xmlStr);
                XmlNodeList list = doc.GetElementsByTagName("Boolean");
                if (list == null || list.Count != 1)
                    return b;
                b = bool.Parse(list.Item(0).InnerText);
                return b;
            }
            catch
            {
                return b;
            }
        }

        /// <summary>
        /// Needs exactly one &lt;Integer&gt; element. TryParse leaves n at 0 when the text is not
        /// an integer.
        /// </summary>
        public static int XMLToInteger(string xmlStr)
        {
            int n = 0;
            if (xmlStr == null || "".Equals(xmlStr) || xmlStr.Trim().Length < 40)
            {
                return n;
            }

            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(xmlStr);
                XmlNodeList list = doc.GetElementsByTagName("Integer");
                if (list == null || list.Count != 1)
                    return n;
                int.TryParse(list.Item(0).InnerText, out n);
                return n;
            }
            catch
            {

            }
            return n;
        }

        /// <summary>
        /// Needs exactly one &lt;String&gt; element. Its text is Base64-decoded when possible, with
        /// the raw text kept as a fallback.
        /// </summary>
        public static string XMLToString(string xmlStr)
        {
            string str = "";
            if (xmlStr == null || "".Equals(xmlStr) || xmlStr.Trim().Length < 40)
            {
                return str;
            }

            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(xmlStr);
                XmlNodeList list = doc.GetElementsByTagName("String");
                if (list == null || list.Count != 1)
                    return str;

                String returnStr = list.Item(0).InnerText;
                try
                {
                    returnStr = Base64Encoder.DecodeBase64(returnStr);
                }
                catch { }
                return returnStr;
            }
            catch
            {

            }
            return str;
        }
        #endregion
    }
}
