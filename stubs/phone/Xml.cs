// Stand-in for the Android phone and its Mobisynapse app: the XML of the command channel as the
// PC's CommondFactory writes requests and its DataUtil reads replies. Written from the PC code only.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

namespace PhoneStandIn
{
    /// <summary>
    /// A request: &lt;call method="com.telrilin.mobisynapse.service.Service@method"&gt; with its
    /// parameters in order: &lt;String&gt;, &lt;Int32&gt;, &lt;Boolean&gt;..., objects named by their
    /// class with one child a property, and &lt;List&gt;s. An &lt;Array&gt; is flattened.
    /// </summary>
    class Request
    {
        public string Service = "";
        public string Method = "";
        public readonly List<XmlElement> Params = new List<XmlElement>();

        public static Request Parse(string text)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(text);
            Request r = new Request();
            string method = doc.DocumentElement.GetAttribute("method");
            int at = method.IndexOf('@');
            r.Service = at < 0 ? "" : method.Substring(0, at).Substring(method.Substring(0, at).LastIndexOf('.') + 1);
            r.Method = method.Substring(at + 1);
            r.Add(doc.DocumentElement);
            return r;
        }

        private void Add(XmlElement parent)
        {
            foreach (XmlElement e in parent.ChildNodes.OfType<XmlElement>())
            {
                if (e.Name == "Array")
                {
                    Add(e);
                }
                else
                {
                    Params.Add(e);
                }
            }
        }

        private XmlElement Nth(int i, params string[] names)
        {
            return Params.Where(p => names.Contains(p.Name)).Skip(i).FirstOrDefault();
        }

        public string Str(int i)
        {
            XmlElement e = Nth(i, "String");
            return e == null ? null : e.InnerText;
        }

        public List<string> Strs()
        {
            return Params.Where(p => p.Name == "String").Select(p => p.InnerText).ToList();
        }

        public bool HasInt(int i)
        {
            return Nth(i, "Int32", "Int64", "Int16") != null;
        }

        public int Int(int i)
        {
            XmlElement e = Nth(i, "Int32", "Int64", "Int16");
            int n = 0;
            if (e != null)
            {
                int.TryParse(e.InnerText.Trim(), out n);
            }
            return n;
        }

        public XmlElement Obj(string className, int i = 0)
        {
            return Nth(i, className);
        }

        /// <summary>A property of an object parameter, e.g. Field(contact, "Name"); "" when absent.</summary>
        public static string Field(XmlElement obj, string name)
        {
            XmlElement e = obj == null ? null : obj[name];
            return e == null ? "" : e.InnerText;
        }

        public static int IntField(XmlElement obj, string name)
        {
            int n;
            int.TryParse(Field(obj, name).Trim(), out n);
            return n;
        }

        /// <summary>The items of a list property or &lt;List&gt; parameter (elements named itemClass
        /// at any depth, since the PC wraps them in &lt;List&gt; only at every other level).</summary>
        public static List<XmlElement> Items(XmlElement list, string itemClass)
        {
            return list == null ? new List<XmlElement>() : list.GetElementsByTagName(itemClass).OfType<XmlElement>().ToList();
        }
    }

    /// <summary>One object of a reply: an element named by the PC class's short name whose children
    /// are &lt;property name="x" type="t"&gt;&lt;![CDATA[v]]&gt;&lt;/property&gt;, each on its own line.
    /// Strings go Base64 (UTF-8), since the PC decodes every string that decodes.</summary>
    class Obj
    {
        private readonly string name;
        private readonly StringBuilder sb = new StringBuilder();

        public Obj(string name)
        {
            this.name = name;
        }

        private Obj Prop(string prop, string type, string value)
        {
            sb.Append("<property name=\"").Append(prop).Append("\" type=\"").Append(type).Append("\"><![CDATA[")
              .Append(value).Append("]]></property>\n");
            return this;
        }

        public Obj S(string prop, string value)
        {
            return Prop(prop, "String", Reply.B64(value));
        }

        public Obj I(string prop, long value)
        {
            return Prop(prop, "int", value.ToString());
        }

        public Obj L(string prop, long value)
        {
            return Prop(prop, "long", value.ToString());
        }

        /// <summary>A boolean: the PC fills "Is" + Name.</summary>
        public Obj B(string prop, bool value)
        {
            return Prop(prop, "boolean", value ? "true" : "false");
        }

        public Obj D(string prop, DateTime value)
        {
            return Prop(prop, "date", value.ToString(State.Time));
        }

        /// <summary>A list property. The PC re-reads its inner XML as one document, so the items go
        /// in one &lt;List&gt;; an empty list is left out, keeping the PC's own empty list.</summary>
        public Obj List(string prop, IList<Obj> items)
        {
            if (items.Count > 0)
            {
                sb.Append("<property name=\"").Append(prop).Append("\" type=\"List\"><List>")
                  .Append(string.Join("", items.Select(i => i.ToString()))).Append("</List></property>\n");
            }
            return this;
        }

        public override string ToString()
        {
            return "<" + name + ">\n" + sb + "</" + name + ">";
        }
    }

    /// <summary>The reply texts; each starts with the XML declaration, so it passes the PC's
    /// 40-character floor, and holds exactly one scalar element.</summary>
    static class Reply
    {
        private const string Head = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n";

        public static string B64(string s)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(s ?? ""));
        }

        public static string Bool(bool b)
        {
            return Head + "<Boolean>" + (b ? "true" : "false") + "</Boolean>";
        }

        public static string Int(long n)
        {
            return Head + "<Integer>" + n + "</Integer>";
        }

        public static string Str(string s)
        {
            return Head + "<String>" + B64(s) + "</String>";
        }

        public static string List(IEnumerable<Obj> objects)
        {
            return Head + "<List>\n" + string.Join("", objects.Select(o => o + "\n")) + "</List>";
        }
    }

    /// <summary>A reply sent by the raw flow: its length, then after RECEIVE_READY its bytes.</summary>
    class Blob
    {
        public readonly byte[] Bytes;

        public Blob(byte[] bytes)
        {
            Bytes = bytes;
        }
    }
}
