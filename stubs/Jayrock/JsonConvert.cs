// Stand-in for the Jayrock JSON library: JsonConvert.Import reads JSON text with .NET's own
// JavaScriptSerializer; an object comes back as a JsonObject (a DictionaryBase of its members).
using System.Collections;
using System.Collections.Generic;
using System.Web.Script.Serialization;

namespace Jayrock.Json
{
    public class JsonObject : DictionaryBase
    {
        public object this[string name]
        {
            get { return Dictionary[name]; }
            set { Dictionary[name] = value; }
        }
    }
}

namespace Jayrock.Json.Conversion
{
    public static class JsonConvert
    {
        /// <summary>Reads one JSON value; objects become JsonObject, arrays object[].</summary>
        public static object Import(string text)
        {
            return Wrap(new JavaScriptSerializer().DeserializeObject(text));
        }

        private static object Wrap(object value)
        {
            IDictionary<string, object> members = value as IDictionary<string, object>;
            if (members == null)
            {
                return value;
            }
            JsonObject json = new JsonObject();
            foreach (KeyValuePair<string, object> member in members)
            {
                json[member.Key] = Wrap(member.Value);
            }
            return json;
        }
    }
}
