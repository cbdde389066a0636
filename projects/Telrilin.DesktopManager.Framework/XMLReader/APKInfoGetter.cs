using System;
using System.IO;
using System.Text;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;

namespace XMLReader
{
    /// <summary>
    /// Reads the version of an Android package. An .apk is a zip whose AndroidManifest.xml is
    /// normally the compiled binary XML that aapt writes; a plain-text manifest is read as well.
    /// </summary>
    public class APKInfoGetter
    {
        /// <summary>
        /// What is read from the package's manifest.
        /// </summary>
        public class APKInfo
        {
            private string version;

            /// <summary>
            /// The manifest's versionName, such as "2.1.5" or "2.1.5 Beta"; the versionCode when
            /// there is no versionName.
            /// </summary>
            public string Version
            {
                get { return version; }
                set { version = value; }
            }
        }

        private const string MANIFEST = "AndroidManifest.xml";
        private const string ANDROID_NS = "http://schemas.android.com/apk/res/android";

        // Resource ids of the android:versionCode and android:versionName attributes.
        private const uint ATTR_VERSION_CODE = 0x0101021b;
        private const uint ATTR_VERSION_NAME = 0x0101021c;

        // Chunk types of the binary XML (ResChunk_header.type).
        private const int RES_STRING_POOL_TYPE = 0x0001;
        private const int RES_XML_TYPE = 0x0003;
        private const int RES_XML_START_ELEMENT_TYPE = 0x0102;
        private const int RES_XML_RESOURCE_MAP_TYPE = 0x0180;

        private const int UTF8_FLAG = 0x100;
        private const uint NO_INDEX = 0xFFFFFFFF;

        // Res_value.dataType values that can hold a version.
        private const int TYPE_REFERENCE = 0x01;
        private const int TYPE_STRING = 0x03;
        private const int TYPE_INT_DEC = 0x10;
        private const int TYPE_INT_HEX = 0x11;

        /// <summary>
        /// Reads the version from the package at apkPath. Throws when the file is not a zip, has no
        /// AndroidManifest.xml, or the manifest carries no version.
        /// </summary>
        public static APKInfo GetAPKInfo(string apkPath)
        {
            byte[] manifest = ReadManifest(apkPath);
            string versionName = null;
            string versionCode = null;
            if (manifest.Length >= 8 && ReadUInt16(manifest, 0) == RES_XML_TYPE)
            {
                ReadBinaryManifest(manifest, ref versionName, ref versionCode);
            }
            else
            {
                ReadTextManifest(manifest, ref versionName, ref versionCode);
            }

            APKInfo info = new APKInfo();
            info.Version = string.IsNullOrEmpty(versionName) ? versionCode : versionName;
            if (string.IsNullOrEmpty(info.Version))
            {
                throw new InvalidDataException("No version in the " + MANIFEST + " of " + apkPath);
            }
            return info;
        }

        private static byte[] ReadManifest(string apkPath)
        {
            ZipFile zip = new ZipFile(apkPath);
            try
            {
                ZipEntry entry = zip.GetEntry(MANIFEST);
                if (entry == null)
                {
                    throw new FileNotFoundException("No " + MANIFEST + " in " + apkPath);
                }
                using (Stream input = zip.GetInputStream(entry))
                using (MemoryStream output = new MemoryStream())
                {
                    byte[] buffer = new byte[8192];
                    int read;
                    while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        output.Write(buffer, 0, read);
                    }
                    return output.ToArray();
                }
            }
            finally
            {
                zip.Close();
            }
        }

        /// <summary>
        /// Plain XML: the attributes of the root manifest element, with or without the android
        /// namespace.
        /// </summary>
        private static void ReadTextManifest(byte[] manifest, ref string versionName, ref string versionCode)
        {
            XmlDocument doc = new XmlDocument();
            using (MemoryStream stream = new MemoryStream(manifest))
            {
                doc.Load(stream);
            }
            XmlElement root = doc.DocumentElement;
            if (root == null || root.LocalName != "manifest")
            {
                return;
            }
            versionName = root.HasAttribute("versionName", ANDROID_NS) ? root.GetAttribute("versionName", ANDROID_NS) : root.GetAttribute("versionName");
            versionCode = root.HasAttribute("versionCode", ANDROID_NS) ? root.GetAttribute("versionCode", ANDROID_NS) : root.GetAttribute("versionCode");
        }

        /// <summary>
        /// Binary XML: a header chunk followed by the string pool, the resource map (the attribute
        /// resource id of each leading string) and the element chunks. The first start element is
        /// the manifest; its versionName and versionCode attributes are matched by resource id,
        /// or by name when the map lacks them.
        /// </summary>
        private static void ReadBinaryManifest(byte[] data, ref string versionName, ref string versionCode)
        {
            string[] strings = new string[0];
            uint[] resourceIds = new uint[0];
            int end = (int)Math.Min((long)data.Length, ReadUInt32(data, 4));
            int pos = ReadUInt16(data, 2);
            while (pos + 8 <= end)
            {
                int type = ReadUInt16(data, pos);
                int headerSize = ReadUInt16(data, pos + 2);
                int size = (int)ReadUInt32(data, pos + 4);
                if (size < 8 || pos + size > end)
                {
                    break;
                }
                if (type == RES_STRING_POOL_TYPE)
                {
                    strings = ReadStringPool(data, pos);
                }
                else if (type == RES_XML_RESOURCE_MAP_TYPE)
                {
                    resourceIds = new uint[(size - headerSize) / 4];
                    for (int i = 0; i < resourceIds.Length; i++)
                    {
                        resourceIds[i] = ReadUInt32(data, pos + headerSize + i * 4);
                    }
                }
                else if (type == RES_XML_START_ELEMENT_TYPE)
                {
                    // ResXMLTree_attrExt: ns, name, attributeStart, attributeSize, attributeCount.
                    int ext = pos + headerSize;
                    if (GetString(strings, ReadUInt32(data, ext + 4)) != "manifest")
                    {
                        return;
                    }
                    int attributeStart = ReadUInt16(data, ext + 8);
                    int attributeSize = ReadUInt16(data, ext + 10);
                    int attributeCount = ReadUInt16(data, ext + 12);
                    for (int i = 0; i < attributeCount; i++)
                    {
                        // ResXMLTree_attribute: ns, name, rawValue, then Res_value (size, res0,
                        // dataType, data).
                        int attr = ext + attributeStart + i * attributeSize;
                        uint nameIndex = ReadUInt32(data, attr + 4);
                        uint resourceId = nameIndex < resourceIds.Length ? resourceIds[nameIndex] : 0;
                        string name = GetString(strings, nameIndex);
                        string value = GetValue(strings, ReadUInt32(data, attr + 8), data[attr + 15], ReadUInt32(data, attr + 16));
                        if (resourceId == ATTR_VERSION_NAME || (resourceId == 0 && name == "versionName"))
                        {
                            versionName = value;
                        }
                        else if (resourceId == ATTR_VERSION_CODE || (resourceId == 0 && name == "versionCode"))
                        {
                            versionCode = value;
                        }
                    }
                    return;
                }
                pos += size;
            }
        }

        /// <summary>
        /// The text of an attribute value. A reference (@string/...) would need resources.arsc
        /// and is returned as null.
        /// </summary>
        private static string GetValue(string[] strings, uint rawValue, int dataType, uint data)
        {
            if (rawValue != NO_INDEX)
            {
                return GetString(strings, rawValue);
            }
            switch (dataType)
            {
                case TYPE_STRING:
                    return GetString(strings, data);
                case TYPE_INT_DEC:
                    return ((int)data).ToString();
                case TYPE_INT_HEX:
                    return "0x" + data.ToString("x");
                case TYPE_REFERENCE:
                    return null;
                default:
                    return data.ToString();
            }
        }

        private static string GetString(string[] strings, uint index)
        {
            return index < strings.Length ? strings[index] : null;
        }

        /// <summary>
        /// ResStringPool_header: stringCount, styleCount, flags, stringsStart, stylesStart; then
        /// one offset per string. A UTF-16 string starts with its length in chars, a UTF-8 one
        /// with its length in chars and then in bytes; each length takes a second unit when its
        /// top bit is set.
        /// </summary>
        private static string[] ReadStringPool(byte[] data, int chunk)
        {
            int headerSize = ReadUInt16(data, chunk + 2);
            int count = (int)ReadUInt32(data, chunk + 8);
            bool utf8 = (ReadUInt32(data, chunk + 16) & UTF8_FLAG) != 0;
            int stringsStart = chunk + (int)ReadUInt32(data, chunk + 20);
            string[] strings = new string[count];
            for (int i = 0; i < count; i++)
            {
                int p = stringsStart + (int)ReadUInt32(data, chunk + headerSize + i * 4);
                if (utf8)
                {
                    p += (data[p] & 0x80) != 0 ? 2 : 1;
                    int length = data[p];
                    if ((length & 0x80) != 0)
                    {
                        length = ((length & 0x7F) << 8) | data[p + 1];
                        p++;
                    }
                    strings[i] = Encoding.UTF8.GetString(data, p + 1, length);
                }
                else
                {
                    int length = ReadUInt16(data, p);
                    if ((length & 0x8000) != 0)
                    {
                        length = ((length & 0x7FFF) << 16) | ReadUInt16(data, p + 2);
                        p += 2;
                    }
                    strings[i] = Encoding.Unicode.GetString(data, p + 2, length * 2);
                }
            }
            return strings;
        }

        private static int ReadUInt16(byte[] data, int offset)
        {
            return data[offset] | (data[offset + 1] << 8);
        }

        private static uint ReadUInt32(byte[] data, int offset)
        {
            return (uint)(data[offset] | (data[offset + 1] << 8) | (data[offset + 2] << 16) | (data[offset + 3] << 24));
        }
    }
}
