/*
 * Reads a music library property-list XML file into nested dictionaries, lists and scalar values,
 * then builds media records and playlist data from that tree. GetPath finds the default library
 * file, ReadiTune parses it into the shared source field, and GetTracks, GetPlaylists and
 * GetTracksByLocationId only query that parsed tree. ReadiTune must therefore run and succeed
 * before any of the query methods is called. Parsing is a recursive descent in which
 * readDictionary, readValue, readArray and readString all advance the same XmlTextReader, and each
 * expects the reader to be positioned on the element it handles.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Web;
using System.Xml;
using Telrilin.DesktopManager.Framework.Domain;

namespace Media.AttachedMedia.Audio.Playlist
{
    public class iTuneHelper
    {
        /// <summary>
        /// Prefix that a track's Location value must start with; it is stripped before the rest is
        /// URL-decoded into a local path.
        /// </summary>
        private const string FILE_LOCATION = "file://localhost/";
        /// <summary>
        /// Offset into the Playlists array: GetPlaylists skips this many leading entries, and
        /// GetTracksByLocationId adds it to the caller's id, so both use the same numbering.
        /// </summary>
        private const int start = 14;

        /// <summary>
        /// Root dictionary of the parsed file; it stays null until a ReadiTune call succeeds.
        /// </summary>
        private Dictionary<string, object> source;

        public string GetPath()
        {
            // Builds the path as the user's Music folder plus the library file name, and returns
            // null rather than a path that does not exist.
            string fullPath = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic) + @"\iTunes\iTunes Music Library.xml";
            if (!File.Exists(fullPath))
            {
                return null;
            }
            return fullPath;
        }

        public void ReadiTune(string fileName)
        {
            try
            {
                // Passing true lets the reader detect the encoding from a byte order mark.
                using (StreamReader reader = new StreamReader(fileName, true))
                {
                    using (XmlTextReader xReader = new XmlTextReader(reader))
                    {
                        // With no resolver, a DOCTYPE does not cause external DTD files to be
                        // fetched.
                        xReader.XmlResolver = null;
                        while (xReader.Read() && (xReader.NodeType != XmlNodeType.Element || xReader.Name != "plist")) ;
                        while (xReader.Read() && (xReader.NodeType != XmlNodeType.Element || xReader.Name != "dict")) ;
                        // The two loops above leave the reader on the first <dict> inside <plist>,
                        // which is the position readDictionary requires. Any failure is swallowed,
                        // so source keeps its previous value.
                        source = readDictionary(xReader);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public List<BaseMedia> GetTracks()
        {
            // Each value under "Tracks" is one track's own dictionary; the outer keys are not
            // used.
            Dictionary<string, object> tracks = (Dictionary<string, object>)source["Tracks"];
            List<BaseMedia> files = new List<BaseMedia>();
            foreach (object itemValue in tracks.Values)
            {
                Dictionary<string, object> item = (Dictionary<string, object>)itemValue;
                try
                {
                    // A track is skipped only when its Track Type is present and is not "File"; if
                    // the key is missing, the exception is caught and the track is still
                    // processed.
                    string trackType = item["Track Type"].ToString();
                    if (!"File".Equals(trackType))
                    {
                        continue;
                    }
                }
                catch { }

                BaseMedia info = new BaseMedia();
                try
                {
                    // Track ID and Name are required; if either is missing, the track is dropped.
                    info.Id = item["Track ID"].ToString();
                    info.Title = item["Name"].ToString();
                }
                catch
                {
                    continue;
                }
                try
                {
                    info.Artist = item["Artist"].ToString();
                }
                catch { }
                if (string.IsNullOrEmpty(info.Artist))
                {
                    // Artist and Album fall back to fixed placeholders when they are missing or
                    // empty.
                    info.Artist = "<unknown>";
                }
                try
                {
                    info.Album = item["Album"].ToString();
                }
                catch { }
                if (string.IsNullOrEmpty(info.Album))
                {
                    info.Album = "music";
                }
                try
                {
                    // Total Time arrives as an int or a long from readValue, and both convert to
                    // Int64.
                    info.Duration = Convert.ToInt64(item["Total Time"]);
                }
                catch { }

                bool valid = false;
                try
                {
                    string url = item["Location"].ToString();
                    if (url.StartsWith(FILE_LOCATION))
                    {
                        // The prefix is removed and the rest is URL-decoded, so %20 becomes a
                        // space and a '+' also becomes a space. The file must exist on disk for
                        // the track to be kept.
                        string path = HttpUtility.UrlDecode(url.Substring(FILE_LOCATION.Length));
                        FileInfo fileInfo = new FileInfo(path);
                        if (fileInfo.Exists)
                        {
                            info.Path = path;
                            info.DisplayName = fileInfo.Name;
                            info.Size = fileInfo.Length;
                            // UpdateTime records when the library was read, not the file's own
                            // timestamp.
                            info.UpdateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                            valid = true;
                        }
                    }
                }
                catch { }

                if (valid)
                {
                    files.Add(info);
                }
            }
            return files;
        }

        public List<string> GetTracksByLocationId(int id)
        {
            List<object> playlists = (List<object>)source["Playlists"];
            // For example, id 0 selects playlists[14], which is the first name GetPlaylists
            // returns. An out-of-range index throws here, outside the try block.
            int index = start + id;
            List<string> trackIds = new List<string>();
            Dictionary<string, object> item = (Dictionary<string, object>)playlists[index];
            try
            {
                // A playlist without "Playlist Items" yields an empty list. If one entry fails to
                // cast, the Track IDs already collected are kept and the rest are lost.
                List<object> list = (List<object>)item["Playlist Items"];
                for (int i = 0; i < list.Count; i++)
                {
                    var folder = (Dictionary<string, object>)list[i];
                    string trackId = folder["Track ID"].ToString();
                    trackIds.Add(trackId);
                }
            }
            catch { }
            return trackIds;
        }

        public string[] GetPlaylists()
        {
            try
            {
                List<object> playlists = (List<object>)source["Playlists"];
                // With 20 playlists, this gives 6 names. With fewer than 14 entries, the length is
                // negative, so the array allocation throws and the outer catch returns an empty
                // array.
                int length = playlists.Count - start;
                string[] values = new string[length];
                for (int i = 0; i < length; i++)
                {
                    try
                    {
                        Dictionary<string, object> playlist = (Dictionary<string, object>)playlists[i + start];
                        values[i] = playlist["Name"].ToString();
                    }
                    catch
                    {
                        values[i] = "unknown";
                    }
                }
                return values;
            }
            catch
            {
                return new string[] { };
            }
        }

        /// <summary>
        /// Requires the reader to be on a &lt;dict&gt; start element. It reads key and value pairs
        /// until the matching &lt;/dict&gt;. A nested dict or array consumes its own end tag in its
        /// recursive call, so the only &lt;/dict&gt; seen here belongs to this dict. If a key
        /// repeats, the last value wins. If the stream ends first, the partial dictionary is
        /// returned.
        /// </summary>
        static Dictionary<string, object> readDictionary(XmlTextReader reader)
        {
            if ((reader.NodeType != XmlNodeType.Element) || (reader.Name != "dict"))
                throw new ArgumentException("Invalid node type or name");

            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            while (reader.Read())
            {
                // Text, whitespace and end tags other than </dict> are skipped, for example the
                // </string> left behind after a value is read.
                if ((reader.NodeType != XmlNodeType.Element) &&
                    ((reader.NodeType != XmlNodeType.EndElement) || (reader.Name != "dict")))
                    continue;

                if (reader.NodeType == XmlNodeType.EndElement)
                {
                    // У элемента dict только два типа дочерних элементов: key и все остальные,
                    // поэтому сюда мы попадем только на нодах </dict>
                    if (reader.Name != "dict")
                        throw new FormatException("Expected the </dict> node.");
                    return dictionary;
                }
                else
                {
                    if (reader.Name != "key")
                        throw new FormatException("Expected the <key> element.");
                    // Moves onto the key's text node; the loop below then steps past </key> to the
                    // start tag of the value.
                    reader.Read();
                    string key = reader.Value;
                    // теперь нам надо пропустить оставшуюся часть закрывающего тега </key>
                    while (reader.Read() && reader.NodeType != XmlNodeType.Element) ;
                    object value = readValue(reader);

                    dictionary[key] = value;
                }
            }
            return dictionary;
        }

        /// <summary>
        /// Chooses the conversion from the element name and expects the reader to be on that start
        /// element. An unknown tag throws FormatException.
        /// </summary>
        static object readValue(XmlTextReader reader)
        {
            if (reader.NodeType != XmlNodeType.Element)
                throw new ArgumentException("Expected an element.");

            object res;
            string tag = reader.Name;
            switch (tag)
            {
                case "string":
                    res = readString(reader);
                    break;
                case "integer":
                    string tmp = readString(reader);
                    int i;
                    // A value outside the int range becomes a long; for example, 5000000000 does
                    // not fit an int, so long.Parse handles it.
                    res = int.TryParse(tmp, out i) ? i : long.Parse(tmp);
                    break;
                case "real":
                    res = Double.Parse(readString(reader), CultureInfo.InvariantCulture);
                    break;
                case "date":
                    string dateString = readString(reader);

                    // Drops the last character, then parses the remainder with the "s" sortable
                    // pattern.
                    dateString = dateString.Substring(0, dateString.Length - 1);
                    res = DateTime.ParseExact(dateString, "s", null);

                    break;
                case "true":
                    // <true/> and <false/> hold no text, so one Read moves past them.
                    reader.Read();
                    res = true;
                    break;
                case "false":
                    reader.Read();
                    res = false;
                    break;
                case "data":
                    string rawData = readString(reader);
                    // Base64 text decodes to a raw byte array.
                    res = Convert.FromBase64String(rawData);
                    break;
                case "dict":
                    res = readDictionary(reader);
                    break;
                case "array":
                    res = readArray(reader);
                    break;
                default:
                    throw new FormatException("Unknown element name: " + tag);
            }
            return res;
        }

        /// <summary>
        /// Прочитать строку вида <string>my test</string>
        /// </summary>
        static string readString(XmlTextReader reader)
        {
            if (reader.NodeType != XmlNodeType.Element)
                throw new ArgumentException("Expected an element.");
            // Returns the text of the next node, and leaves the reader on that node rather than on
            // the end tag.
            reader.Read();
            return reader.Value;
        }

        /// <summary>
        /// Collects values until &lt;/array&gt;. Any other end tag reaching this loop throws
        /// FormatException.
        /// </summary>
        static List<object> readArray(XmlTextReader reader)
        {
            if ((reader.NodeType != XmlNodeType.Element) || (reader.Name != "array"))
                throw new ArgumentException("Invalid node type or name");
            List<object> res = new List<object>();
            while (reader.Read())
            {
                if ((reader.NodeType != XmlNodeType.Element) &&
                    (reader.NodeType != XmlNodeType.EndElement))
                    continue;

                if (reader.NodeType == XmlNodeType.EndElement)
                {
                    if (reader.Name != "array")
                        throw new FormatException("Expected the </array> node.");

                    return res;
                }
                else
                {
                    object value = readValue(reader);
                    res.Add(value);
                }
            }

            return res;
        }

        private static string toDatabaseString(object obj, int length)
        {
            // Only a string may come with a nonzero length. A negative length is rejected.
            if (!(obj is string) && (length != 0))
                throw new ArgumentException();

            if (length < 0)
                throw new ArgumentException();

            if (obj is string)
            {
                string val = (string)obj;
                if (val.Length > length)
                    val = val.Substring(0, length);
                // The string is truncated, then its quotes are doubled. For example, "O'Neil" with
                // length 3 becomes "O'N", which is returned as N'O''N'.
                return "N'" + val.Replace("'", "''") + "'";
            }
            if (obj is long || obj is int)
                return obj.ToString();
            if (obj is double)
                return ((double)obj).ToString("F", CultureInfo.InvariantCulture);
            if (obj is DateTime)
                return "'" + ((DateTime)obj).ToString("yyyyMMdd HH:mm:ss.ff") + "'";
            throw new ArgumentException("Invalid argument type.", "obj");
        }
    }
}
