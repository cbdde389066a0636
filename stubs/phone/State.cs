// Stand-in for the Android phone and its Mobisynapse app: the phone's state, kept as plain files
// in one folder so a user can read and edit it. fs/ is the phone's file system ("/sdcard/a.jpg" is
// fs/sdcard/a.jpg), db/*.tsv are the tables of its databases, device.txt its own facts, and
// photos/, thumbs/ and icons/ the images its databases point at. Written from the PC code only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace PhoneStandIn
{
    /// <summary>One row of a table: column name to text.</summary>
    class Row : Dictionary<string, string>
    {
        public string S(string column)
        {
            string value;
            return TryGetValue(column, out value) && value != null ? value : "";
        }

        public int I(string column)
        {
            int n;
            int.TryParse(S(column), out n);
            return n;
        }

        public long L(string column)
        {
            long n;
            long.TryParse(S(column), out n);
            return n;
        }

        public bool B(string column)
        {
            string v = S(column).ToLowerInvariant();
            return v == "1" || v == "true" || v == "yes";
        }
    }

    /// <summary>
    /// A table of the phone's databases: a tab-separated UTF-8 file whose first line names the
    /// columns. Tabs, line breaks and backslashes in a value are written \t, \n and \\.
    /// </summary>
    class Table
    {
        private readonly string file;
        public readonly List<string> Columns = new List<string>();
        public readonly List<Row> Rows = new List<Row>();

        public Table(string file, string[] columns)
        {
            this.file = file;
            if (File.Exists(file))
            {
                bool header = true;
                foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
                {
                    if (line.Trim().Length == 0)
                    {
                        continue;
                    }
                    string[] cells = line.Split('\t');
                    if (header)
                    {
                        Columns.AddRange(cells.Select(c => Unescape(c).Trim()));
                        header = false;
                        continue;
                    }
                    Row row = new Row();
                    for (int i = 0; i < Columns.Count; i++)
                    {
                        row[Columns[i]] = i < cells.Length ? Unescape(cells[i]) : "";
                    }
                    Rows.Add(row);
                }
            }
            foreach (string c in columns)
            {
                if (!Columns.Contains(c))
                {
                    Columns.Add(c);
                }
            }
        }

        public void Save()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(string.Join("\t", Columns.Select(Escape))).Append('\n');
            foreach (Row row in Rows)
            {
                sb.Append(string.Join("\t", Columns.Select(c => Escape(row.S(c))))).Append('\n');
            }
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            string temp = file + ".new";
            File.WriteAllText(temp, sb.ToString(), new UTF8Encoding(false));
            if (File.Exists(file))
            {
                File.Delete(file);
            }
            File.Move(temp, file);
        }

        public int NextId()
        {
            return Rows.Count == 0 ? 1 : Rows.Max(r => r.I("id")) + 1;
        }

        public Row ById(int id)
        {
            return Rows.FirstOrDefault(r => r.I("id") == id);
        }

        /// <summary>A new row with every column empty and the next id, added to the table.</summary>
        public Row Add()
        {
            Row row = new Row();
            foreach (string c in Columns)
            {
                row[c] = "";
            }
            row["id"] = NextId().ToString();
            Rows.Add(row);
            return row;
        }

        private static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n");
        }

        private static string Unescape(string s)
        {
            if (s.IndexOf('\\') < 0)
            {
                return s;
            }
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
                }
                else
                {
                    sb.Append(s[i]);
                }
            }
            return sb.ToString();
        }
    }

    /// <summary>The state folder. Every read goes to the files, so edits by hand show at once.</summary>
    class State
    {
        public const string Time = "yyyy-MM-dd HH:mm:ss";
        public const string AppPackage = "com.telrilin.mobisynapse";

        /// <summary>Taken around every request that reads or changes the tables or device.txt.</summary>
        public readonly object Lock = new object();
        public readonly string Root;

        private static readonly Dictionary<string, string[]> schemas = new Dictionary<string, string[]>
        {
            { "apps", new[] { "package", "name", "version", "versionCode", "system", "sourceDir", "dataDir", "description", "updateTime" } },
            { "contacts", new[] { "id", "name", "givenName", "familyName", "starred", "note", "photoId", "dirty", "accountName", "accountType" } },
            { "contact_data", new[] { "id", "contactId", "kind", "type", "title", "content", "label" } },
            { "groups", new[] { "id", "sysId", "name" } },
            { "group_members", new[] { "groupId", "contactId" } },
            { "sms", new[] { "id", "box", "address", "date", "body" } },
            { "calllog", new[] { "id", "number", "type", "date", "duration" } },
            { "media", new[] { "id", "tab", "path", "title", "displayName", "mimeType", "duration", "album", "artist", "updateTime" } },
            { "playlists", new[] { "id", "name", "updateTime" } },
            { "playlist_members", new[] { "id", "playlistId", "audioId", "playOrder" } },
        };

        public State(string root)
        {
            Root = Path.GetFullPath(root);
            foreach (string dir in new[] { "fs/sdcard", "fs/data/app", "db", "photos", "thumbs", "icons", "inbox" })
            {
                Directory.CreateDirectory(Path.Combine(Root, dir));
            }
        }

        public Table Table(string name)
        {
            return new Table(Path.Combine(Root, "db", name + ".tsv"), schemas[name]);
        }

        /// <summary>device.txt: one fact a line, key=value; lines starting with # are notes.</summary>
        public Dictionary<string, string> Device()
        {
            lock (Lock)
            {
                return ReadDevice();
            }
        }

        private Dictionary<string, string> ReadDevice()
        {
            Dictionary<string, string> facts = new Dictionary<string, string>();
            string file = Path.Combine(Root, "device.txt");
            if (File.Exists(file))
            {
                foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
                {
                    int eq = line.IndexOf('=');
                    if (!line.TrimStart().StartsWith("#") && eq > 0)
                    {
                        facts[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
                    }
                }
            }
            return facts;
        }

        public string Fact(string key)
        {
            string value;
            return Device().TryGetValue(key, out value) ? value : "";
        }

        public void SetFact(string key, string value)
        {
            lock (Lock)
            {
                WriteFact(key, value);
            }
        }

        private void WriteFact(string key, string value)
        {
            string file = Path.Combine(Root, "device.txt");
            List<string> lines = File.Exists(file) ? File.ReadAllLines(file, Encoding.UTF8).ToList() : new List<string>();
            int i = lines.FindIndex(l => !l.TrimStart().StartsWith("#") && l.Contains("=") && l.Substring(0, l.IndexOf('=')).Trim() == key);
            if (i >= 0)
            {
                lines[i] = key + "=" + value;
            }
            else
            {
                lines.Add(key + "=" + value);
            }
            File.WriteAllLines(file, lines, new UTF8Encoding(false));
        }

        /// <summary>The state file of a phone path: "/sdcard/a.jpg" is fs/sdcard/a.jpg. Null for a
        /// path that would leave fs/.</summary>
        public string Local(string phonePath)
        {
            string fs = Path.Combine(Root, "fs");
            if (string.IsNullOrEmpty(phonePath))
            {
                return null;
            }
            string local = Path.GetFullPath(Path.Combine(fs, phonePath.Replace('\\', '/').TrimStart('/')));
            return local == fs || local.StartsWith(fs + Path.DirectorySeparatorChar) ? local.TrimEnd(Path.DirectorySeparatorChar) : null;
        }

        public string PhonePath(string local)
        {
            string rest = local.Substring(Path.Combine(Root, "fs").Length).Replace(Path.DirectorySeparatorChar, '/');
            return rest.Length == 0 ? "/" : rest;
        }

        /// <summary>The image file of a folder whose name without extension is name, or null.</summary>
        public string Image(string folder, string name)
        {
            string dir = Path.Combine(Root, folder);
            return Directory.Exists(dir)
                ? Directory.GetFiles(dir).Where(f => Path.GetFileNameWithoutExtension(f) == name).OrderBy(f => f).FirstOrDefault()
                : null;
        }

        public bool AppInstalled(string package)
        {
            lock (Lock)
            {
                return Table("apps").Rows.Any(r => r.S("package") == package);
            }
        }

        public static long Size(string dir)
        {
            try
            {
                return Directory.Exists(dir) ? new DirectoryInfo(dir).GetFiles("*", SearchOption.AllDirectories).Sum(f => f.Length) : 0;
            }
            catch
            {
                return 0;
            }
        }
    }
}
