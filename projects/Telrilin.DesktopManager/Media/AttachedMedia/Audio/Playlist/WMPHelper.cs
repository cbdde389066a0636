using System;
using System.Collections;
using System.Xml;
using System.IO;

namespace Media.AttachedMedia.Audio.Playlist
{
    public class WMPHelper
    {
        /// <summary>
        /// Get the path of playlists folder of Windows Media Player.
        /// </summary>
        public string GetPath()
        {
            string _playlistsFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic)
                + @"\" + "My Playlists";

            // Returns null, not an empty path, when the folder does not exist, so callers must
            // check for null.
            if (Directory.Exists(_playlistsFolderPath))
                return _playlistsFolderPath;
            else
                return null;
        }

        /// <summary>
        /// Return all file name in playlist.
        /// </summary>
        /// <param name="file">File name</param>
        /// <returns>The list of file name in file</returns>
        public ArrayList ReadPlaylist(string file)
        {
            using (XmlTextReader reader = new XmlTextReader(file))
            {
                // Setting XmlResolver to null stops the reader from fetching external DTDs or
                // entities that a playlist file names.
                reader.XmlResolver = null;
                ArrayList list = new ArrayList();
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element
                        && reader.LocalName.Equals("media"))
                    {
                        // Takes the first attribute of each media element, whatever its name. An
                        // element with no attributes throws ArgumentOutOfRangeException.
                        list.Add(reader.GetAttribute(0).ToString());
                    }
                }
                return list;
            }
        }
    }
}
