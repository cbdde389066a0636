/*
 * Loads the manager's library and sync files, each an XML document, into domain objects. Every
 * reader reads one file from a path in Constant or a per-device path, parses it, and walks only
 * the direct children of the root element, choosing what to do by element name. Media and app
 * records are built by GetMediaFromXmlNode and GetAppFromXmlNode, sync records by
 * GetSyncInfoFromXmlNode through the ReadSyncInfo overloads. Results come back through ref lists
 * and counters or as return values. Read and parse errors are caught and dropped, so callers
 * receive whatever was gathered before the failure.
 */
using System;
using System.Text;
using System.Management;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Collections.Generic;

using Telrilin.DesktopManager.Framework.Domain;

namespace Telrilin.DesktopManager.Framework.XML
{
    public class ReadXml
    {
        /// <summary>
        /// 返回默认的文件库的路径
        /// </summary>
        /// <returns></returns>
        public static string ReadXmlFromMusicFile(ref List<BaseMedia> d, ref List<AudioPlaylistMembers> playlists, ref int maxTrack, ref int maxPlayList)
        {
            // Stays null unless a DefaultLibPath element is found, so null tells the caller that
            // no library path was stored.
            string libPath = null;

            XmlDocument xmlDocument = new XmlDocument();

            try
            {
                // A missing or unreadable file throws into the catch below; the method then
                // returns null and leaves the lists and counters unchanged.
                string str = System.IO.File.ReadAllText(Constant.MUSIC_LIB_PATH, Encoding.UTF8);
                
                //1、拼装成XML对象
                xmlDocument.LoadXml(str);
                XmlElement root = xmlDocument.DocumentElement;
                // A root element with no children returns null before any ref argument is touched.
                if (root.ChildNodes == null || !(root.ChildNodes.Count > 0))
                {
                    return libPath;
                }
                // Element names are compared case-sensitively. Unknown elements are ignored and
                // section order does not matter. Repeated Tracks or PlayLists sections all append
                // to the same lists.
                foreach (XmlNode tableNode in root.ChildNodes)
                {
                    //for the part of Tracks
                    if (tableNode.Name.Equals("Tracks"))
                    {
                        XmlNodeList nodeSet = tableNode.ChildNodes;
                        if (nodeSet != null && nodeSet.Count > 0)
                        {
                            foreach (XmlNode node in nodeSet)
                            {
                                // GetMediaFromXmlNode returns null for a track node with no
                                // children, and that null is still added to d.
                                d.Add(ReadXml.GetMediaFromXmlNode(node));
                            }
                        }
                        continue;
                    }
                    //for the part of PlayList
                    if (tableNode.Name.Equals("PlayLists"))
                    {
                        XmlNodeList nodeSet = tableNode.ChildNodes;
                        if (nodeSet != null && nodeSet.Count > 0)
                        {
                            foreach (XmlNode node in nodeSet)
                            {
                                AudioPlaylistMembers audioPlaylistMembers = new AudioPlaylistMembers();
                                // The playlist name is stored Base64-encoded and decoded here. If
                                // the name, id or modified attribute is missing, the .Value access
                                // throws and ends the whole read, leaving playlists partly filled.
                                string name = Base64Encoder.DecodeBase64(node.Attributes["name"].Value);
                                // The id attribute is converted to int, while modified is passed
                                // on as the raw attribute string.
                                audioPlaylistMembers.PlayList = new AudioPlayList(Convert.ToInt32(node.Attributes["id"].Value), name, node.Attributes["modified"].Value);
                                audioPlaylistMembers.Members = new List<AudioPlaylistMember>();
                                foreach (XmlNode track in node.ChildNodes)
                                {
                                    // Each track child yields a member whose first argument is
                                    // fixed at 0, whose second comes from its id attribute and
                                    // whose third comes from its text. For example, an element
                                    // with id="7" and text 3 gives (0, 7, 3).
                                    audioPlaylistMembers.Members.Add(new AudioPlaylistMember(0, Convert.ToInt32(track.Attributes["id"].Value), Convert.ToInt32(track.ChildNodes[0].Value)));
                                }

                                playlists.Add(audioPlaylistMembers);
                            }
                        }
                        continue;
                    }
                    //for the part of MaxTrack
                    if (tableNode.Name.Equals("MaxTrack"))
                    {
                        // Takes the element's text. An empty element has no first child, so this
                        // throws and ends the read at this point.
                        maxTrack = Convert.ToInt32(tableNode.ChildNodes[0].Value);
                        continue;
                    }
                    //for the part of MaxPlayList
                    if (tableNode.Name.Equals("MaxPlayList"))
                    {
                        maxPlayList = Convert.ToInt32(tableNode.ChildNodes[0].Value);
                        continue;
                    }
                    if (tableNode.Name.Equals("DefaultLibPath"))
                    {
                        // There is no continue here and later elements are still scanned, so if
                        // DefaultLibPath appears more than once the last one wins.
                        libPath = tableNode.ChildNodes[0].Value;
                    }
                }
            }
            catch (Exception e)
            {
                // The exception is dropped. Tracks and playlists added before the failure stay in
                // the caller's lists.
                string s = e.Message;
            }
            return libPath;
        }

        public static string GetDefaultPhotoPath()
        {
            // GetDefaultPath returns null when the file, the element or its text is missing.
            // IsNullOrEmpty also treats an empty stored path as absent, so the fallback is used.
            string str = GetDefaultPath(Constant.PHOTO_LIB_PATH);
            if (String.IsNullOrEmpty(str))
            {
                return System.Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            }
            return str;
        }

        public static string GetDefaultAppPath()
        {
            // The fallback here is a constant directory, whereas photos and music fall back to the
            // user's special folders.
            string str = GetDefaultPath(Constant.APP_LIB_PATH);
            if (String.IsNullOrEmpty(str))
            {
                return Constant.APP_DEFAULT_DIR;
            }
            return str;
        }

        public static string GetDefaultMusicPath()
        {
            // Reads the same music library file as ReadXmlFromMusicFile but extracts only
            // DefaultLibPath.
            string str = GetDefaultPath(Constant.MUSIC_LIB_PATH);
            if (String.IsNullOrEmpty(str))
            {
                return System.Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
            }
            return str;
        }

        public static string GetDefaultVideoPath()
        {
            string str = GetDefaultPath(Constant.VIDEO_LIB_PATH);
            if (String.IsNullOrEmpty(str))
            {
                return Constant.VIDEO_DEFAULT_DIR;
            }
            return str;
        }

        /// <summary>
        /// A shared helper for the four default-path getters. It returns the text of the root's
        /// DefaultLibPath child, or null if anything fails.
        /// </summary>
        private static string GetDefaultPath(string path)
        {
            string libPath = null;

            XmlDocument xmlDocument = new XmlDocument();

            try
            {
                //1、拼装成XML对象
                string str = System.IO.File.ReadAllText(path);

                xmlDocument.LoadXml(str);
                XmlElement root = xmlDocument.DocumentElement;
                if (root.ChildNodes == null || !(root.ChildNodes.Count > 0))
                {
                    return libPath;
                }
                foreach (XmlNode tableNode in root.ChildNodes)
                {
                    if (tableNode.Name.Equals("DefaultLibPath"))
                    {
                        // Every root child is examined, so the last DefaultLibPath element wins.
                        // An empty one throws, and null is returned unless an earlier match
                        // already set libPath.
                        libPath = tableNode.ChildNodes[0].Value;
                    }
                }
            }
            catch (Exception e)
            {
                string s = e.Message;
            }
            return libPath;
        }

        /// <summary>
        /// Read Photos from Photo.Lib
        /// </summary>
        /// <returns></returns>
        public static void ReadXmlFromPhotoFile(ref List<BaseMedia> d, ref int maxPhoto)
        {
            // Photo entries are appended to d. maxPhoto changes only if a MaxPhoto element is
            // present and parses; otherwise it keeps the caller's value.
            XmlDocument xmlDocument = new XmlDocument();
            try
            {
                string str = System.IO.File.ReadAllText(Constant.PHOTO_LIB_PATH, Encoding.UTF8);

                //1、拼装成XML对象
                xmlDocument.LoadXml(str);

                XmlElement root = xmlDocument.DocumentElement;
                if (root.ChildNodes == null || !(root.ChildNodes.Count > 0))
                {
                    return;
                }

                foreach (XmlNode tableNode in root.ChildNodes)
                {
                    if (tableNode.Name.Equals("Photos"))
                    {
                        XmlNodeList nodeList = tableNode.ChildNodes;
                        if (nodeList != null && nodeList.Count > 0)
                        {
                            foreach (XmlNode node in nodeList)
                            {
                                // Photo nodes use the same field names as music tracks, so the
                                // same media builder handles both.
                                d.Add(ReadXml.GetMediaFromXmlNode(node));
                            }
                        }
                        continue;
                    }
                    //MaxPhoto
                    if (tableNode.Name.Equals("MaxPhoto"))
                    {
                        // A non-numeric value throws FormatException and ends the read, but photos
                        // already appended stay in d.
                        maxPhoto = Convert.ToInt32(tableNode.ChildNodes[0].Value);
                        continue;
                    }
                }
            }
            catch (Exception e)
            {
                string s = e.Message;
            }
        }

        /// <summary>
        /// Read Videos from Video.Lib
        /// </summary>
        /// <returns></returns>
        public static void ReadXmlFromVideoFile(ref List<BaseMedia> d, ref int maxVideo)
        {
            // Mirrors the photo reader for the video library. Entries come from Videos sections,
            // and maxVideo is set only from a MaxVideo element.
            XmlDocument xmlDocument = new XmlDocument();
            try
            {
                string str = System.IO.File.ReadAllText(Constant.VIDEO_LIB_PATH, Encoding.UTF8);

                //1、拼装成XML对象
                xmlDocument.LoadXml(str);

                XmlElement root = xmlDocument.DocumentElement;
                if (root.ChildNodes == null || !(root.ChildNodes.Count > 0))
                {
                    return;
                }

                foreach (XmlNode tableNode in root.ChildNodes)
                {
                    //Videos
                    if (tableNode.Name.Equals("Videos"))
                    {
                        XmlNodeList nodeList = tableNode.ChildNodes;
                        if (nodeList != null && nodeList.Count > 0)
                        {
                            foreach (XmlNode node in nodeList)
                            {
                                d.Add(ReadXml.GetMediaFromXmlNode(node));
                            }
                        }
                        continue;
                    }
                    //MaxVideo
                    if (tableNode.Name.Equals("MaxVideo"))
                    {
                        maxVideo = Convert.ToInt32(tableNode.ChildNodes[0].Value);
                        continue;
                    }
                }
            }
            catch (Exception e)
            {
                string s = e.Message;
            }
        }

        /// <summary>
        /// Read Apps from App.Lib
        /// </summary>
        /// <returns></returns>
        public static void ReadXmlFromAppFile(ref List<App> d)
        {
            // The app library has only Apps sections and no counter. Any other root child is
            // skipped.
            XmlDocument xmlDocument = new XmlDocument();
            try
            {
                string str = System.IO.File.ReadAllText(Constant.APP_LIB_PATH, Encoding.UTF8);

                //1、拼装成XML对象
                xmlDocument.LoadXml(str);

                XmlElement root = xmlDocument.DocumentElement;
                if (root.ChildNodes == null || !(root.ChildNodes.Count > 0))
                {
                    return;
                }

                foreach (XmlNode tableNode in root.ChildNodes)
                {
                    //Apps
                    if (tableNode.Name.Equals("Apps"))
                    {
                        XmlNodeList nodeList = tableNode.ChildNodes;
                        if (nodeList != null && nodeList.Count > 0)
                        {
                            foreach (XmlNode node in nodeList)
                            {
                                // A node with no children produces a null entry in d, as in the
                                // media readers.
                                d.Add(ReadXml.GetAppFromXmlNode(node));
                            }
                        }
                        continue;
                    }
                }
            }
            catch (Exception e)
            {
                string s = e.Message;
            }
        }

        /// <summary>
        /// Read synced app packages of a device
        /// </summary>
        /// <returns></returns>
        public static List<string> ReadXmlFromAppSyncFile(string deviceId)
        {
            // Returns an empty list rather than null when the device's file is missing, empty or
            // malformed.
            List<string> appPackages = new List<string>();
            XmlDocument xmlDocument = new XmlDocument();
            // One sync file per device, named by deviceId under the app sync folder. Path.Combine
            // runs outside the try, so its exceptions reach the caller.
            string syncPath = Path.Combine(Constant.APP_SYNC_PATH, deviceId);
            try
            {
                string str = System.IO.File.ReadAllText(syncPath, Encoding.UTF8);

                //1、拼装成XML对象
                xmlDocument.LoadXml(str);

                XmlElement root = xmlDocument.DocumentElement;
                if (root.ChildNodes == null || !(root.ChildNodes.Count > 0))
                {
                    return appPackages;
                }

                // Element names are not checked: every root child counts as one package, and its
                // text is taken as the package name. An empty child throws and stops the loop, but
                // packages gathered so far are still returned.
                foreach (XmlNode node in root.ChildNodes)
                {
                    appPackages.Add(node.ChildNodes[0].Value);
                }
            }
            catch (Exception e)
            {
                string s = e.Message;
            }
            return appPackages;
        }

        /// <summary>
        /// 根据xml的node提取App
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private static App GetAppFromXmlNode(XmlNode node)
        {
            // Each child field is identified by its name attribute rather than its element name.
            // For example, a child with name="size" and text 2048 sets Size to 2048. Fields that
            // are absent keep the App defaults: empty strings, size 0 and UpdateTime of today.
            // DataDir and IsSystem are never set from the file.
            if (node.ChildNodes == null || node.ChildNodes.Count == 0)
            {
                return null;
            }
            App app = new App();
            foreach (XmlNode child in node.ChildNodes)
            {
                string temp;
                // The try sits inside the loop, so one bad field (no name attribute, no text, a
                // non-numeric size or an unparsable date) is skipped while the remaining fields
                // are still read.
                try
                {
                    // The text is read before the key is checked, so a child without text throws
                    // even when its key is not one of those handled, and it is skipped by the
                    // catch.
                    temp = child.ChildNodes[0].Value;
                    if (child.Attributes["name"].Value.Equals("package"))
                    {
                        app.PackageName = temp;
                        continue;
                    }

                    if (child.Attributes["name"].Value.Equals("name"))
                    {
                        app.Name = temp;
                        continue;
                    }

                    if (child.Attributes["name"].Value.Equals("desc"))
                    {
                        app.Description = temp;
                        continue;
                    }

                    if (child.Attributes["name"].Value.Equals("version"))
                    {
                        app.Version = temp;
                        continue;
                    }

                    if (child.Attributes["name"].Value.Equals("size"))
                    {
                        app.Size = Convert.ToInt64(temp);
                        continue;
                    }

                    // The key looked up is "metadate", and it fills MetaData.
                    if (child.Attributes["name"].Value.Equals("metadate"))
                    {
                        app.MetaData = temp;
                        continue;
                    }

                    //path
                    if (child.Attributes["name"].Value.Equals("path"))
                    {
                        app.SourceDir = temp;
                        continue;
                    }

                    //update
                    if (child.Attributes["name"].Value.Equals("modified"))
                    {
                        // DateTime.Parse uses the current culture, so the same stored text can
                        // parse differently, or fail, on machines with different regional
                        // settings.
                        app.UpdateTime = DateTime.Parse(temp);
                        continue;
                    }
                }
                catch
                {

                }
            }
            return app;
        }

        /// <summary>
        /// 根据xml的node提取media
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private static BaseMedia GetMediaFromXmlNode(XmlNode node)
        {
            // Works like the app builder for media records. Keys map to fields by the name
            // attribute, and each failing field is skipped on its own. Only size and duration are
            // converted to Int64; every other field, including id and modified, is assigned the
            // raw text.
            if (node.ChildNodes == null || node.ChildNodes.Count == 0)
            {
                return null;
            }
            BaseMedia t = new BaseMedia();
            foreach (XmlNode child in node.ChildNodes)
            {
                string temp;
                try
                {
                    temp = child.ChildNodes[0].Value;
                    if (child.Attributes["name"].Value.Equals("id"))
                    {
                        t.Id = temp;
                        continue;
                    }
                    //name
                    if (child.Attributes["name"].Value.Equals("name"))
                    {
                        t.DisplayName = temp;
                        continue;
                    }
                    //title
                    if (child.Attributes["name"].Value.Equals("title"))
                    {
                        t.Title = temp;
                        continue;
                    }
                    //path
                    if (child.Attributes["name"].Value.Equals("path"))
                    {
                        t.Path = temp;
                        continue;
                    }
                    //size
                    if (child.Attributes["name"].Value.Equals("size"))
                    {
                        t.Size = Convert.ToInt64(temp);
                        continue;
                    }
                    //duration
                    if (child.Attributes["name"].Value.Equals("duration"))
                    {
                        t.Duration = Convert.ToInt64(temp);
                        continue;
                    }
                    //artist
                    if (child.Attributes["name"].Value.Equals("artist"))
                    {
                        t.Artist = temp;
                        continue;
                    }
                    //album
                    if (child.Attributes["name"].Value.Equals("album"))
                    {
                        t.Album = temp;
                        continue;
                    }
                    //kind
                    if (child.Attributes["name"].Value.Equals("kind"))
                    {
                        t.MimeType = temp;
                        continue;
                    }
                    //modified
                    if (child.Attributes["name"].Value.Equals("modified"))
                    {
                        t.UpdateTime = temp;
                        continue;
                    }
                }
                catch
                {

                }
            }
            return t;
        }

        public static List<SyncInfo> ReadPhotoSyncInfo(string deviceId)
        {
            // The photo sync file is My Pictures\Mobisynapse\<deviceId>, built by string
            // concatenation rather than a constant.
            string syncPath = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures) + "\\Mobisynapse\\" + deviceId;
            return ReadSyncInfo(deviceId, syncPath);
        }

        public static List<SyncInfo> ReadVideoSyncInfo(string deviceId)
        {
            string syncPath = Path.Combine(Constant.VIDEO_SYNC_PATH, deviceId);
            return ReadSyncInfo(deviceId, syncPath);
        }

        public static List<SyncInfo> ReadMusicSyncInfo(string deviceId)
        {
            // The music and playlist sync readers use the same file, My
            // Music\Mobisynapse\<deviceId>. Only the isPlaylist flag decides which records each
            // one returns.
            string syncPath = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic) + "\\Mobisynapse\\" + deviceId;
            return ReadSyncInfo(deviceId, syncPath);
        }

        public static List<SyncInfo> ReadPlayListSyncInfo(string deviceId)
        {
            string syncPath = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic) + "\\Mobisynapse\\" + deviceId;
            return ReadSyncInfo(deviceId, syncPath, true);
        }

        /// <summary>
        /// Non-playlist overload: it selects records that have exactly three children.
        /// </summary>
        private static List<SyncInfo> ReadSyncInfo(string deviceId, string path)
        {
            return ReadSyncInfo(deviceId, path, false);
        }

        private static List<SyncInfo> ReadSyncInfo(string deviceId, string path, bool isPlaylist)
        {
            List<SyncInfo> syncInfo = new List<SyncInfo>();
            // A missing file gives an empty list without trying to parse.
            if (!File.Exists(path))
            {
                return syncInfo;
            }
            XmlDocument xmlDocument = new XmlDocument();
            try
            {
                string str = System.IO.File.ReadAllText(path, Encoding.UTF8);

                xmlDocument.LoadXml(str);

                XmlElement root = xmlDocument.DocumentElement;
                if (root.ChildNodes == null || !(root.ChildNodes.Count > 0))
                {
                    return syncInfo;
                }

                foreach (XmlNode tableNode in root.ChildNodes)
                {
                    // A record's kind is inferred from how many child nodes it has. Three means a
                    // media record and four means a playlist record, and any other count is
                    // skipped. From a file that mixes both, each caller therefore gets only its
                    // own kind.
                    int childCount = tableNode.ChildNodes.Count;
                    if (!isPlaylist && childCount == 3)
                    {
                        SyncInfo item = GetSyncInfoFromXmlNode(tableNode);
                        if (item != null)
                        {
                            syncInfo.Add(item);
                        }
                    }
                    else if (isPlaylist && childCount == 4)
                    {
                        // GetSyncInfoFromXmlNode stores only localid, phoneid and synctime, so the
                        // fourth child of a playlist record is not kept.
                        SyncInfo item = GetSyncInfoFromXmlNode(tableNode);
                        if (item != null)
                        {
                            syncInfo.Add(item);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                string s = e.Message;
            }
            return syncInfo;
        }

        /// <summary>
        /// 根据xml的node提取SyncInfo
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private static SyncInfo GetSyncInfoFromXmlNode(XmlNode node)
        {
            // Returns null for a node without children; ReadSyncInfo filters that out. Each field
            // is parsed in its own try, so one bad value leaves that property at its default and
            // the rest are still read.
            if (node.ChildNodes == null || node.ChildNodes.Count == 0)
            {
                return null;
            }

            SyncInfo t = new SyncInfo();
            foreach (XmlNode child in node.ChildNodes)
            {
                try
                {
                    if (child.Attributes["name"].Value.Equals("localid"))
                    {
                        // The local and phone IDs must fit in an Int32. A larger or non-numeric
                        // value makes this field fail and be skipped.
                        t.LocalId = Convert.ToInt32(child.ChildNodes[0].Value);
                        continue;
                    }
                    if (child.Attributes["name"].Value.Equals("phoneid"))
                    {
                        t.PhoneId = Convert.ToInt32(child.ChildNodes[0].Value);
                        continue;
                    }
                    if (child.Attributes["name"].Value.Equals("synctime"))
                    {
                        // The text must match exactly "yyyy-MM-dd HH:mm:ss", parsed with invariant
                        // culture so that the local regional format does not matter. Any other
                        // layout throws, and SyncTime keeps its default.
                        t.SyncTime = DateTime.ParseExact(child.ChildNodes[0].Value.ToString(), "yyyy-MM-dd HH:mm:ss", System.Globalization.DateTimeFormatInfo.InvariantInfo);
                        continue;
                    }
                }
                catch
                {

                }
            }
            return t;
        }
    }
}
