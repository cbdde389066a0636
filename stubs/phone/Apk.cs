// Stand-in for the Android phone's package manager: installs an APK (a zip whose
// AndroidManifest.xml names the package and its version, as plain XML or as the compiled binary
// XML) into the state's apps table and fs/data/app, and removes it again.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml;

namespace PhoneStandIn
{
    static class Apk
    {
        /// <summary>Installs the APK at the state file apkFile. error is the package manager's
        /// failure code (INSTALL_FAILED_...) when it returns false.</summary>
        public static bool Install(State st, string apkFile, bool replace, out string error)
        {
            error = null;
            string package, versionName, versionCode, label;
            byte[] icon;
            try
            {
                Read(apkFile, out package, out versionName, out versionCode, out label, out icon);
            }
            catch (Exception e)
            {
                Console.WriteLine("  not an APK: " + apkFile + ": " + e.Message);
                package = versionName = versionCode = label = null;
                icon = null;
            }
            if (string.IsNullOrEmpty(package))
            {
                error = "INSTALL_FAILED_INVALID_APK";
                return false;
            }
            lock (st.Lock)
            {
                Table apps = st.Table("apps");
                Row app = apps.Rows.FirstOrDefault(a => a.S("package") == package);
                if (app != null && !replace)
                {
                    error = "INSTALL_FAILED_ALREADY_EXISTS";
                    return false;
                }
                if (app == null)
                {
                    app = new Row();
                    app["package"] = package;
                    app["system"] = "false";
                    apps.Rows.Add(app);
                }
                string sourceDir = "/data/app/" + package + ".apk";
                string target = st.Local(sourceDir);
                if (Path.GetFullPath(apkFile) != target)
                {
                    File.Copy(apkFile, target, true);
                }
                Directory.CreateDirectory(st.Local("/data/data/" + package));
                app["name"] = !string.IsNullOrEmpty(label) && !label.StartsWith("@") ? label : app.S("name") != "" ? app.S("name") : package;
                app["version"] = versionName ?? versionCode ?? "";
                app["versionCode"] = versionCode ?? "0";
                app["sourceDir"] = sourceDir;
                app["dataDir"] = "/data/data/" + package;
                app["updateTime"] = DateTime.Now.ToString(State.Time);
                apps.Save();
                if (icon != null)
                {
                    File.WriteAllBytes(Path.Combine(st.Root, "icons", package + ".png"), icon);
                }
                Console.WriteLine("  installed " + package + " " + app.S("version"));
                return true;
            }
        }

        /// <summary>Removes an app that is not part of the system, its APK, data and icon.</summary>
        public static bool Uninstall(State st, string package)
        {
            lock (st.Lock)
            {
                Table apps = st.Table("apps");
                Row app = apps.Rows.FirstOrDefault(a => a.S("package") == package);
                if (app == null || app.B("system"))
                {
                    return false;
                }
                apps.Rows.Remove(app);
                apps.Save();
                string apk = st.Local(app.S("sourceDir"));
                if (apk != null && File.Exists(apk) && app.S("sourceDir").StartsWith("/data/app/"))
                {
                    File.Delete(apk);
                }
                string data = st.Local(app.S("dataDir"));
                if (data != null && Directory.Exists(data) && app.S("dataDir").StartsWith("/data/data/"))
                {
                    Directory.Delete(data, true);
                }
                string icon = st.Image("icons", package);
                if (icon != null)
                {
                    File.Delete(icon);
                }
                Console.WriteLine("  uninstalled " + package);
                return true;
            }
        }

        /// <summary>The manifest's package, versionName, versionCode and application label, and
        /// the launcher icon (the largest PNG named icon or ic_launcher), if any.</summary>
        public static void Read(string apkFile, out string package, out string versionName, out string versionCode,
            out string label, out byte[] icon)
        {
            package = versionName = versionCode = label = null;
            icon = null;
            using (ZipArchive zip = ZipFile(apkFile))
            {
                ZipArchiveEntry manifest = zip.GetEntry("AndroidManifest.xml");
                if (manifest == null)
                {
                    return;
                }
                byte[] bytes = ReadAll(manifest);
                if (bytes.Length > 8 && bytes[0] == 3 && bytes[1] == 0)
                {
                    Binary(bytes, ref package, ref versionName, ref versionCode, ref label);
                }
                else
                {
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.LoadXml(Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'));
                    const string ns = "http://schemas.android.com/apk/res/android";
                    XmlElement root = doc.DocumentElement;
                    package = root.GetAttribute("package");
                    versionName = root.GetAttribute("versionName", ns);
                    versionCode = root.GetAttribute("versionCode", ns);
                    XmlElement application = root["application"];
                    label = application == null ? null : application.GetAttribute("label", ns);
                }
                ZipArchiveEntry png = zip.Entries.Where(e => e.Name == "icon.png" || e.Name == "ic_launcher.png")
                    .OrderByDescending(e => e.Length).FirstOrDefault();
                icon = png == null ? null : ReadAll(png);
            }
            versionName = versionName == "" ? null : versionName;
            versionCode = versionCode == "" ? null : versionCode;
        }

        private static ZipArchive ZipFile(string file)
        {
            return new ZipArchive(File.OpenRead(file), ZipArchiveMode.Read);
        }

        private static byte[] ReadAll(ZipArchiveEntry entry)
        {
            using (Stream s = entry.Open())
            using (MemoryStream m = new MemoryStream())
            {
                s.CopyTo(m);
                return m.ToArray();
            }
        }

        /// <summary>The compiled manifest: a string pool, then element chunks; the attributes of the
        /// first element (manifest) and of the application element are read by name.</summary>
        private static void Binary(byte[] b, ref string package, ref string versionName, ref string versionCode, ref string label)
        {
            string[] strings = new string[0];
            int pos = U16(b, 2);
            while (pos + 8 <= b.Length)
            {
                int type = U16(b, pos), header = U16(b, pos + 2), size = (int)U32(b, pos + 4);
                if (size < 8)
                {
                    break;
                }
                if (type == 0x0001)
                {
                    strings = Pool(b, pos);
                }
                else if (type == 0x0102)
                {
                    int ext = pos + header;
                    string element = Str(strings, U32(b, ext + 4));
                    int start = U16(b, ext + 8), attrSize = U16(b, ext + 10), count = U16(b, ext + 12);
                    for (int i = 0; i < count; i++)
                    {
                        int a = ext + start + i * attrSize;
                        string name = Str(strings, U32(b, a + 4));
                        uint raw = U32(b, a + 8);
                        int dataType = b[a + 15];
                        uint data = U32(b, a + 16);
                        string value = raw != 0xFFFFFFFF ? Str(strings, raw) : dataType == 3 ? Str(strings, data)
                            : dataType == 1 ? "@" + data.ToString("x") : ((int)data).ToString();
                        if (element == "manifest" && name == "package") package = value;
                        if (element == "manifest" && name == "versionName") versionName = value;
                        if (element == "manifest" && name == "versionCode") versionCode = value;
                        if (element == "application" && name == "label") label = value;
                    }
                    if (element == "application")
                    {
                        return;
                    }
                }
                pos += size;
            }
        }

        private static string[] Pool(byte[] b, int chunk)
        {
            int header = U16(b, chunk + 2), count = (int)U32(b, chunk + 8);
            bool utf8 = (U32(b, chunk + 16) & 0x100) != 0;
            int data = chunk + (int)U32(b, chunk + 20);
            string[] strings = new string[count];
            for (int i = 0; i < count; i++)
            {
                int p = data + (int)U32(b, chunk + header + i * 4);
                if (utf8)
                {
                    p += (b[p] & 0x80) != 0 ? 2 : 1;
                    int len = b[p] & 0x7F;
                    if ((b[p] & 0x80) != 0)
                    {
                        len = (len << 8) | b[++p];
                    }
                    strings[i] = Encoding.UTF8.GetString(b, p + 1, len);
                }
                else
                {
                    int len = U16(b, p);
                    if ((len & 0x8000) != 0)
                    {
                        len = ((len & 0x7FFF) << 16) | U16(b, p + 2);
                        p += 2;
                    }
                    strings[i] = Encoding.Unicode.GetString(b, p + 2, len * 2);
                }
            }
            return strings;
        }

        private static string Str(string[] strings, uint i)
        {
            return i < strings.Length ? strings[i] : null;
        }

        private static int U16(byte[] b, int p)
        {
            return b[p] | (b[p + 1] << 8);
        }

        private static uint U32(byte[] b, int p)
        {
            return (uint)(b[p] | (b[p + 1] << 8) | (b[p + 2] << 16) | (b[p + 3] << 24));
        }
    }
}
