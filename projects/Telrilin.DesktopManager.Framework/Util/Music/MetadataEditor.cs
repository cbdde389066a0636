using System;

namespace Telrilin.DesktopManager.Framework.Util.Music
{
    /// <summary>
    /// Reads the tags and length of an audio file by the Windows Media attribute names. A file
    /// whose format is not known or is damaged gives null for every attribute.
    /// </summary>
    public class MetadataEditor : IDisposable
    {
        private TagLib.File file;

        public MetadataEditor(string path)
        {
            try
            {
                file = TagLib.File.Create(path);
            }
            catch (TagLib.UnsupportedFormatException)
            {
                file = null;
            }
            catch (TagLib.CorruptFileException)
            {
                file = null;
            }
        }

        /// <summary>
        /// "Author" (the performers joined by "; ", else the album artists), "WM/AlbumTitle" and
        /// "Title" give a string, "Duration" the length as a long in 100-nanosecond units. Null
        /// when the file has no such value or the name is not one of these.
        /// </summary>
        public object GetAttributeByName(string name)
        {
            if (file == null)
            {
                return null;
            }
            switch (name)
            {
                case "Author":
                    return NullIfEmpty(file.Tag.JoinedPerformers) ?? NullIfEmpty(file.Tag.JoinedAlbumArtists);
                case "WM/AlbumTitle":
                    return NullIfEmpty(file.Tag.Album);
                case "Title":
                    return NullIfEmpty(file.Tag.Title);
                case "Duration":
                    if (file.Properties == null)
                    {
                        return null;
                    }
                    return file.Properties.Duration.Ticks;
                default:
                    return null;
            }
        }

        private static string NullIfEmpty(string value)
        {
            return string.IsNullOrEmpty(value) ? null : value;
        }

        /// <summary>
        /// Closes the file; calling it again does nothing.
        /// </summary>
        public void Dispose()
        {
            if (file != null)
            {
                file.Dispose();
                file = null;
            }
        }
    }
}
