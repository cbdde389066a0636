/*
 * Runs a static method named in an XML command and turns its return value back into XML. Invoke
 * parses the command and reads a "method" attribute of the form type@method on the root element.
 * It resolves that type and method by reflection, turns each child element of the root into one
 * argument through GetParam, XMLtoObjectList and GetObject, and calls the method with no target
 * instance. ExcuteFromXml chains Invoke into RtnValToXML, which puts an XML declaration in front
 * of the output of the recursive ObjToXml. Domain objects are built and written through their
 * public properties, and scalar property values are wrapped in CDATA sections.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Security;
using System.Xml;
using Telrilin.DesktopManager.Framework.Domain;
using System.Text;

namespace Telrilin.DesktopManager.Framework.Service
{
    /// <summary>
    /// All members are static and the class holds no instance state, so calls need no setup or
    /// ordering beyond Invoke before RtnValToXML.
    /// </summary>
    public class InvokeService
    {

        #region private member
        /// <summary>
        /// Prefix joined to an element name to form a full type name in GetObject, and searched for
        /// inside generic list type names in ObjToXml; the trailing dot turns "App" into a complete
        /// name ending in ".App".
        /// </summary>
        private static readonly string DOMAIN_NAMESPACE = "Telrilin.DesktopManager.Framework.Domain.";
        /// <summary>
        /// Start and end markers of a CDATA section; ObjToXml wraps scalar property values in them,
        /// so characters such as &lt; and &amp; in a string value need no entity escaping.
        /// </summary>
        private static readonly string xmlValueBegin = "<![CDATA[";
        private static readonly string xmlValueEnd = "]]>";
        /// <summary>
        /// Declaration added once by RtnValToXML and never by ObjToXml, so recursive calls for
        /// nested objects do not repeat it.
        /// </summary>
        private static readonly string XML_HEAD = "<?xml version=\"1.0\"  encoding=\"UTF-8\"?>";
        #endregion

        #region API

        /// <summary>
        /// xml数据
        /// </summary>
        /// <param name="commondXml"></param>
        /// <returns></returns>
        public static string ExcuteFromXml(string commondXml)
        {

            // Every result of Invoke is serialized, including its special cases: the "false"
            // string for empty input becomes <String>false</String>, and null for unparsable XML
            // becomes the bare declaration, because ObjToXml returns an empty string for null.
            return RtnValToXML(Invoke(commondXml));

        }



        /// <summary>
        /// 调用控制器里的方法
        /// </summary>
        /// <param name="commondXml"></param>
        /// <returns></returns>
        public static object Invoke(string commondXml)
        {


            // Replaced by the invoked method's result; the early exits below return their own
            // values instead.
            Object rtnObj = false;


            // Null or empty input returns the string "false", not a boolean, so the caller
            // receives a String result.
            if (string.IsNullOrEmpty(commondXml))
            {
                //返回false 
                return "false";
            }

            XmlDocument doc = new XmlDocument();
            // With no resolver, LoadXml does not fetch external resources such as DTDs or external
            // entities named in the command.
            doc.XmlResolver = null;

            // Malformed XML returns null instead of throwing, which keeps it distinct from the
            // "false" string returned for empty input.
            try
            {
                doc.LoadXml(commondXml);

            }
            catch (Exception)
            {
                return null;
            }

            // XML格式为<service method="类型名@方法名">

            XmlElement rootXmlEle = doc.DocumentElement;


            // 方法名
            string methodAttr = rootXmlEle.Attributes["method"].Value;

            // "Some.Type@GetList" splits into ["Some.Type", "GetList"]; the root needs a "method"
            // attribute containing an '@', otherwise reading the attribute or methodInfo[1]
            // throws.
            string[] methodInfo = methodAttr.Split("@".ToCharArray());



            // 参数对象

            Object[] argsObj = new Object[

                rootXmlEle.ChildNodes.Count
            ];


            // Type.GetType with a name that is not assembly-qualified searches only the calling
            // assembly and the core library, and returns null when the type is not found.
            string typeName = methodInfo[0];
            string methodName = methodInfo[1];


            Type type1 = Type.GetType(typeName);


            // GetMethod by name alone finds only public methods and throws AmbiguousMatchException
            // when several overloads share the name.
            MethodInfo method = type1.GetMethod(methodName);


            // 判断参数节点类型，转换成对象

            for (int i = 0; i < rootXmlEle.ChildNodes.Count; i++)
            {

                // Each root child becomes one argument in document order, so the children must
                // follow the target method's parameter order; the name is lower-cased, so <List>,
                // <LIST> and <list> all match.
                string elementName = rootXmlEle.ChildNodes[i].Name.ToLower();


                // 如果当前参数为集合类型

                if (elementName.Equals("list"))
                {

                    // The first item's element name decides the element type of the whole list;
                    // every item then goes through GetParam and is cast to that type, so an item
                    // of another kind fails the cast.
                    if (rootXmlEle.ChildNodes[i].ChildNodes.Count > 0)
                    {

                        // 列表中的元素类型
                        string typeName1 = rootXmlEle.ChildNodes[i].ChildNodes[0].Name.ToLower();

                        // Primitive item names are compared after lower-casing, matching the names
                        // GetParam accepts.
                        if (typeName1.Equals("string"))
                        {
                            argsObj[i] = XMLtoObjectList<string>(rootXmlEle.ChildNodes[i]);
                        }
                        else if (typeName1.Equals("boolean"))
                        {
                            argsObj[i] = XMLtoObjectList<bool>(rootXmlEle.ChildNodes[i]);
                        }
                        else if (typeName1.Equals("int")
                            || typeName1.Equals("int32"))
                        {
                            argsObj[i] = XMLtoObjectList<int>(rootXmlEle.ChildNodes[i]);
                        }
                        else if (typeName1.Equals("long"))
                        {
                            argsObj[i] = XMLtoObjectList<long>(rootXmlEle.ChildNodes[i]);
                        }
                        else if (typeName1.Equals("double"))
                        {
                            argsObj[i] = XMLtoObjectList<double>(rootXmlEle.ChildNodes[i]);
                        }
                        else if (typeName1.Equals("float"))
                        {
                            argsObj[i] = XMLtoObjectList<float>(rootXmlEle.ChildNodes[i]);
                        }
                        else  //pojo
                        {
                            // Domain class names are compared with their original case, unlike the
                            // primitive names above, so <contact> items are not matched as
                            // Contact.
                            string entityName = rootXmlEle.ChildNodes[i].ChildNodes[0].Name;

                            if ("DMFile".Equals(entityName))
                            {
                                argsObj[i] = XMLtoObjectList<DMFile>(rootXmlEle.ChildNodes[i]);
                            }
                            else if ("App".Equals(entityName))
                            {
                                argsObj[i] = XMLtoObjectList<App>(rootXmlEle.ChildNodes[i]);
                            }
                            else if ("BaseMedia".Equals(entityName))
                            {
                                argsObj[i] = XMLtoObjectList<BaseMedia>(rootXmlEle.ChildNodes[i]);
                            }
                            else if ("Contact".Equals(entityName))
                            {
                                argsObj[i] = XMLtoObjectList<Contact>(rootXmlEle.ChildNodes[i]);
                            }
                            else if ("Device".Equals(entityName))
                            {
                                argsObj[i] = XMLtoObjectList<Device>(rootXmlEle.ChildNodes[i]);
                            }
                            else if ("SMS".Equals(entityName))
                            {
                                argsObj[i] = XMLtoObjectList<SMS>(rootXmlEle.ChildNodes[i]);
                            }
                            else if ("BasePaarung".Equals(entityName))
                            {
                                argsObj[i] = XMLtoObjectList<BasePaarung>(rootXmlEle.ChildNodes[i]);
                            }
                            else if ("Organization".Equals(entityName))
                            {
                                argsObj[i] = XMLtoObjectList<Organization>(rootXmlEle.ChildNodes[i]);
                            }
                            else
                            {
                                // A list whose item class is not one of the names above is passed
                                // to the method as null.
                                argsObj[i] = null;

                            }
                        }
                    }
                    else
                    {
                        // 空集合
                        argsObj[i] = null;
                    }

                }
                else
                {
                    // 参数是基本类型或对象(pojo)
                    argsObj[i] = GetParam(rootXmlEle.ChildNodes[i]);

                }

            }



            // The null target means the resolved method must be static; the argument count and
            // types must fit its parameters, and an exception thrown inside the method arrives
            // wrapped in TargetInvocationException.
            rtnObj = method.Invoke(null, argsObj);


            // The raw return value is handed back unchanged; ExcuteFromXml turns it into XML.
            return rtnObj;
        }


        /// <summary>
        /// 多次属性实体xml实体类型转换成对象
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private static IList<T> XMLtoObjectList<T>(XmlNode node)
        {

            // The list is returned through IList<T>, and items keep the order of the child
            // elements.
            IList<T> dataList = new BindingFiltering.FilteredBindingList<T>();


            foreach (XmlNode xmlNode in node.ChildNodes)
            {
                // <list><int>3</int><int>5</int></list> with T as int yields 3 and 5; GetParam
                // returns a boxed value, which the cast unboxes to T.
                T obj = (T)GetParam(xmlNode);

                dataList.Add(obj);

            }


            return dataList;


        }




        private static object GetParam(XmlNode s)
        {

            object param = null;
            // Lower-casing lets <Int>, <INT32> and <int32> all select the Int32 branch.
            string typeName = s.Name.ToLower();
            if (typeName.Equals("string"))
            {
                // The value is the first child node, the text or CDATA inside the element; an
                // element with no content has no such child, and reading it fails.
                param = s.ChildNodes[0].Value;
            }
            else if (typeName.Equals("boolean"))
            {
                param = Boolean.Parse(s.ChildNodes[0].Value);
            }
            else if (typeName.Equals("int")
                || typeName.Equals("int32"))
            {
                param = Int32.Parse(s.ChildNodes[0].Value);
            }
            else if (typeName.Equals("long"))
            {
                param = Int64.Parse(s.ChildNodes[0].Value);
            }
            else if (typeName.Equals("double"))
            {
                // Double.Parse and Single.Parse use the current culture, so whether "1.5" parses
                // depends on the machine's decimal separator.
                param = Double.Parse(s.ChildNodes[0].Value);
            }
            else if (typeName.Equals("float"))
            {
                param = Single.Parse(s.ChildNodes[0].Value);
            }
            else  //pojo
            {

                // Every other element name is treated as a domain class name and built property by
                // property.
                param = GetObject(s);
            }


            return param;
        }




        private static object GetObject(XmlNode s)
        {

            //创建类的实例
            String pojoType = DOMAIN_NAMESPACE + s.Name;

            // The element name is appended with its case kept, so <Contact> resolves to the
            // Contact class in the domain namespace; an unknown name gives a null type, and the
            // next line fails.
            Type type = Type.GetType(pojoType);


            // CreateInstance by full name calls the type's public parameterless constructor.
            object obj = type.Assembly.CreateInstance(type.FullName);


            // Each child must carry "name" and "type" attributes, the same shape ObjToXml writes
            // for each property.
            foreach (XmlNode item in s.ChildNodes)
            {

                string name = item.Attributes["name"].Value;


                // 属性名首字母转换为大写

                name = name.Substring(0, 1).ToUpper() + name.Substring(1, name.Length - 1);



                // 针对boolean类型进行特殊处理
                if (item.Attributes["type"].Value.Equals("boolean")
                    || item.Attributes["type"].Value.Equals("Boolean"))
                {
                    // A boolean property is looked up with an "Is" prefix, so name "visible" with
                    // type "boolean" targets the property IsVisible.
                    name = "Is" + name;
                }


                // InnerText joins all text beneath the element, CDATA content included, so the
                // CDATA wrapping written by ObjToXml does not reach the value.
                string value = item.InnerText;


                // IgnoreCase matches the property whatever its casing; if no property matches,
                // prop is null and the next line fails.
                PropertyInfo prop = obj.GetType().GetProperty(name,
                             BindingFlags.SetProperty
                            | BindingFlags.Instance
                            | BindingFlags.Public
                            | BindingFlags.IgnoreCase);


                // 属性类型
                string propType = prop.PropertyType.ToString().ToLower();


                //给属性赋值

                if (prop.CanWrite)
                {

                    // 如果属性表示的数据库类型为float
                    if (propType.Equals("system.single"))
                    {
                        // Numeric text is parsed to the property's own type, because SetValue
                        // rejects a string for a numeric property.
                        prop.SetValue(obj, Single.Parse(value), null);
                    }
                    else if (propType.Equals("system.int32"))
                    {
                        prop.SetValue(obj, Int32.Parse(value), null);
                    }
                    else if (propType.Equals("system.int64"))
                    {
                        prop.SetValue(obj, Int64.Parse(value), null);
                    }
                    else if (propType.Equals("system.datetime"))
                    {
                        // An empty or whitespace-only date leaves the property at the value the
                        // new instance already holds.
                        if (!value.Trim().Equals(""))
                        {


                            prop.SetValue(obj, DateTime.Parse(value), null);
                        }

                    }
                    else if (item.Attributes["type"].Value.Equals("Boolean")
                        || item.Attributes["type"].Value.Equals("boolean"))
                    {

                        // Boolean.Parse accepts "True" or "false" in any case, with surrounding
                        // whitespace.
                        prop.SetValue(obj, Boolean.Parse(value), null);
                    }
                    else if (item.Attributes["type"].Value.Equals("List"))
                    {

                        // 属性类中的属性是个泛型List，判断该属性存储的类型

                        String infectedType = prop.PropertyType.GetGenericArguments()[0].FullName;


                        // For a list property, the first child of the property element is the
                        // wrapper whose children are the items; GetGenericArguments()[0] assumes
                        // the property type is generic.
                        if (infectedType.Equals(
                            DOMAIN_NAMESPACE + "BasePaarung")

                            // 是否有子节点
                            &&
                            item.HasChildNodes)
                        {
                            IList<BasePaarung> dataList2 = XMLtoObjectList<BasePaarung>(item.ChildNodes[0]);

                            prop.SetValue(obj, dataList2, null);

                        }


                        // Only lists of BasePaarung and Organization are filled; a list property
                        // of any other element type keeps its initial value.
                        if (infectedType.Equals(
                            DOMAIN_NAMESPACE + "Organization")
                            // 是否有子节点
                            &&
                            item.HasChildNodes)
                        {
                            IList<Organization> dataList3 = XMLtoObjectList<Organization>(item.ChildNodes[0]);

                            prop.SetValue(obj, dataList3, null);

                        }

                    }
                    else
                    {
                        // Any other property receives the raw text, so it must be string-typed or
                        // SetValue throws ArgumentException.
                        prop.SetValue(obj, value, null);
                    }

                }

            }


            return obj;
        }



        /// <summary>
        /// Converts text to valueType: "42" with int calls Int32.Parse and gives 42, and an empty
        /// string with double gives 0.0. An empty string with an unlisted type returns a plain new
        /// object.
        /// </summary>
        private static object TypeTransaction(string value, Type valueType)
        {
            // typeof(string) and typeof(String) are the same type, so either comparison alone
            // decides this branch.
            if (valueType == typeof(string) || valueType == typeof(String))
            {
                return value;
            }


            object o = new object();

            try
            {
                if (String.IsNullOrEmpty(value))
                {
                    if (valueType == typeof(int))
                    {
                        o = 0;
                    }
                    else if (valueType == typeof(double) || valueType == typeof(Double))
                    {
                        o = 0.0;
                    }
                    else if (valueType == typeof(float))
                    {
                        o = 0f;
                    }
                    else if (valueType == typeof(long))
                    {
                        o = 0L;
                    }
                    else if (valueType == typeof(DateTime))
                    {
                        o = default(DateTime);
                    }
                }
                else
                {
                    // Looks up the type's public static Parse(string) and calls it with null as
                    // the target; a type without one makes GetMethod return null, and the call
                    // fails.
                    o = valueType.GetMethod("Parse",
                        new Type[] { typeof(string) }).Invoke(null, new object[] { value });
                }
            }
            catch (Exception ex)
            {

                throw ex;
            }

            return o;
        }





        /// <summary>
        /// 方法返回值转换为XML
        /// </summary>
        /// <param name="rtnObj"></param>
        /// <returns></returns>
        public static string RtnValToXML(object rtnObj)
        {

            StringBuilder methodXml = new StringBuilder();
            // The output is the declaration followed directly by one element, such as the
            // declaration then <Int32>5</Int32> for a return value of 5.
            methodXml.Append(XML_HEAD);



            return methodXml.Append(ObjToXml(rtnObj)
                                            ).ToString();
        }



        /// <summary>
        /// 对象转换成XML
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        private static string ObjToXml(object o)
        {
            string rtnString = "";
            // Null gives an empty string, so a null result or a null list item adds nothing to the
            // output.
            if (o == null)
            {
                return rtnString;
            }
            Type type = o.GetType();


            // String类型与DateTime类型作为普通的字符串来返回
            if (type.Name.Equals("DateTime"))
            {
                // This branch must come before IsValueType, because DateTime is itself a value
                // type and would otherwise be written with its default culture-dependent ToString.
                StringBuilder sb = new StringBuilder();
                string typeName = type.Name;
                sb.Append("<" + typeName + ">");
                // The pattern uses a 24-hour clock and a fixed field order, which DateTime.Parse
                // in GetObject reads back.
                sb.Append(((DateTime)o).ToString("yyyy-MM-dd HH:mm:ss"));
                sb.Append("</" + typeName + ">");
                rtnString = sb.ToString();
            }
            else if (type.IsValueType)
            {
                // Other value types are tagged with their short type name: true becomes
                // <Boolean>True</Boolean> and 7L becomes <Int64>7</Int64>.
                StringBuilder sb = new StringBuilder();
                string typeName = type.Name;
                sb.Append("<" + typeName + ">");
                sb.Append(o.ToString());
                sb.Append("</" + typeName + ">");
                rtnString = sb.ToString();
            }
            else if (type.Name.Equals("String"))
            {
                StringBuilder sb = new StringBuilder();
                string typeName = type.Name;
                sb.Append("<" + typeName + ">");
                // SecurityElement.Escape replaces <, >, &, quotes and apostrophes with entities,
                // so "a<b" is written as "a&lt;b".
                sb.Append(o == null ? "" : SecurityElement.Escape(o.ToString()));
                sb.Append("</" + typeName + ">");
                rtnString = sb.ToString();
            }
            else
            {

                // 是一个集合
                if (type.Name.Contains("List"))
                {
                    StringBuilder xml = new StringBuilder();
                    // A generic type name carries a backtick and an arity, as in "List`1";
                    // splitting at the backtick gives the tag "List".
                    string typeName = type.Name.Split('`')[0];
                    xml.Append("<" + typeName + ">");

                    // 存入List

                    if (null != o)
                    {

                        // The FullName of a generic type contains its argument's full name, so a
                        // substring test identifies the element class before the cast to the
                        // matching List type.
                        if (type.FullName.Contains(
                            DOMAIN_NAMESPACE + "DMFile"))
                        {


                            List<DMFile> dataList
                                = (List<DMFile>)o;

                            foreach (DMFile obj in dataList)
                            {
                                xml.Append(ObjToXml(obj));
                            }
                        }
                        else if (type.FullName.Contains(
                            DOMAIN_NAMESPACE + "Contact"))
                        {


                            List<Contact> dataList
                                = (List<Contact>)o;

                            foreach (Contact obj in dataList)
                            {
                                xml.Append(ObjToXml(obj));
                            }
                        }
                        else if (type.FullName.Contains(
                            DOMAIN_NAMESPACE + "App"))
                        {


                            List<App> dataList
                                = (List<App>)o;

                            foreach (App obj in dataList)
                            {
                                xml.Append(ObjToXml(obj));
                            }
                        }
                        else if (type.FullName.Contains(
                            DOMAIN_NAMESPACE + "SMS"))
                        {


                            List<SMS> dataList
                                = (List<SMS>)o;

                            foreach (SMS obj in dataList)
                            {
                                xml.Append(ObjToXml(obj));
                            }
                        }
                        else if (type.FullName.Contains(
                            DOMAIN_NAMESPACE + "BaseMedia"))
                        {


                            List<BaseMedia> dataList
                                = (List<BaseMedia>)o;

                            foreach (BaseMedia obj in dataList)
                            {
                                xml.Append(ObjToXml(obj));
                            }
                        }
                        else if (type.FullName.Contains(
                            DOMAIN_NAMESPACE + "CallLog"))
                        {


                            List<CallLog> dataList
                                = (List<CallLog>)o;

                            foreach (CallLog obj in dataList)
                            {
                                xml.Append(ObjToXml(obj));
                            }
                        }
                        else if (type.FullName.Contains(
                            DOMAIN_NAMESPACE + "BasePaarung"))
                        {


                            List<BasePaarung> dataList
                                = (List<BasePaarung>)o;

                            foreach (BasePaarung obj in dataList)
                            {
                                xml.Append(ObjToXml(obj));
                            }
                        }
                        else if (o is IEnumerable)
                        {
                            // Any other list type is enumerated item by item, and each item is
                            // written recursively.
                            foreach (object obj in (IEnumerable)o)
                            {
                                xml.Append(ObjToXml(obj));
                            }
                        }

                    }


                    // A list with no items is written as an empty <List></List> element.
                    xml.Append("</" + typeName + ">");

                    rtnString = xml.ToString();

                }



                // 如果是一个对象
                else if (type.IsClass)
                {

                    // An object becomes an element named after its short type name, with one
                    // <property name type> child for each public instance property.
                    StringBuilder xml = new StringBuilder();
                    Type thisType;

                    thisType = o.GetType();
                    xml.Append("<" + thisType.Name + ">");


                    PropertyInfo[] propertys = thisType
                        .GetProperties(BindingFlags.SetProperty
                                    | BindingFlags.Instance
                                    | BindingFlags.Public
                                    | BindingFlags.IgnoreCase);


                    for (int i = 0; i < propertys.Length; i++)
                    {

                        // An exception while writing one property is caught and ignored, and the
                        // loop moves on to the next property; text already appended for that
                        // property stays in the output.
                        try
                        {

                            // 对象的属性名
                            xml.Append("<property name = \""
                                        + propertys[i].Name
                                        + "\" type=\""
                                        + propertys[i].PropertyType.Name
                                        + "\">");


                            // 对象属性的值
                            object o1 = propertys[i].GetValue(
                                o,
                                new Object[] { }
                                );


                            // A DateTime property is a value type, so o1 is never null here, and
                            // the direct cast holds.
                            if (propertys[i].PropertyType.Name.Equals("DateTime"))
                            {
                                xml.Append(xmlValueBegin
                                           + ((DateTime)o1).ToString("yyyy-MM-dd HH:mm:ss")
                                           + xmlValueEnd
                                           + "</property>"

                                           );
                            }
                            else if (propertys[i].PropertyType.Name.Equals("String"))
                            {

                                // A null string is written as an empty CDATA section, which
                                // GetObject reads back as an empty string.
                                string str = o1 == null ? ""
                                                : o1.ToString();

                                xml.Append(xmlValueBegin
                                            + str + xmlValueEnd + "</property>"
                                            );
                            }
                            else if (propertys[i].PropertyType.Name.Equals("Boolean"))
                            {
                                // Null falls back to "false" and the integer and float branches to
                                // "0", so each scalar property always gets a value.
                                string str = o1 == null ? "false"
                                                : o1.ToString();

                                xml.Append(xmlValueBegin
                                            + str + xmlValueEnd + "</property>"
                                            );
                            }
                            else if (propertys[i].PropertyType.Name.Equals("Int32")
                                     || propertys[i].PropertyType.Name.Equals("Int64"))
                            {
                                string str = o1 == null ? "0"
                                                : o1.ToString();

                                xml.Append(xmlValueBegin
                                            + str + xmlValueEnd + "</property>"
                                            );
                            }
                            else if (propertys[i].PropertyType.Name.Equals("Single"))
                            {
                                string str = o1 == null ? "0"
                                                : o1.ToString();

                                xml.Append(xmlValueBegin
                                            + str + xmlValueEnd + "</property>"
                                            );
                            }
                            else if (propertys[i].PropertyType.Name.Contains("List"))
                            {

                                // 属性是否是一个子表


                                if (o1 == null)
                                {
                                    // A null list is written as an empty property element.
                                    xml.Append("</property>");
                                }
                                else
                                {
                                    if (propertys[i].PropertyType.FullName.Contains(
                                        "BasePaarung"))
                                    {


                                        // List items are written as nested elements directly
                                        // inside the property element, without CDATA.
                                        List<BasePaarung> dataList
                                            = (List<BasePaarung>)o1;

                                        foreach (BasePaarung obj in dataList)
                                        {
                                            xml.Append(ObjToXml(obj));
                                        }

                                        xml.Append("</property>");
                                    }
                                    else if (propertys[i].PropertyType.FullName.Contains(
                                        "Organization"))
                                    {


                                        List<Organization> dataList
                                            = (List<Organization>)o1;

                                        foreach (Organization obj in dataList)
                                        {
                                            xml.Append(ObjToXml(obj));
                                        }

                                        xml.Append("</property>");
                                    }

                                }

                            }
                            else
                            {

                                if (o1 != null)
                                {
                                    // A nested object's XML goes inside CDATA, and any "]]>" in it
                                    // is split so the section does not end early: "x]]>y" becomes
                                    // "x]]]]><![CDATA[>y", which still reads back as "x]]>y".
                                    xml.Append(xmlValueBegin
                                            + ObjToXml(o1).Replace("]]>", "]]]]><![CDATA[>") + xmlValueEnd + "</property>"
                                            );
                                }
                                else
                                {
                                    // A null nested object leaves the property element empty.
                                    xml.Append("</property>");
                                }
                            }



                            // A newline after each property puts each property element on its own
                            // line.
                            xml.Append("\n");
                        }
                        catch (Exception)
                        {
                        }

                    }

                    // Closing tag for the object element, using the short type name opened above.
                    xml.Append("</" + thisType.Name + ">");

                    rtnString = xml.ToString();
                }
            }




            return rtnString;
        }


        #endregion




    }
}
