/*
 * Describes one media item on a device by id, path, title, display name, album, artist, MIME type,
 * size, duration, update time, local file name and a sync flag. Every string field starts empty,
 * and each property simply reads or writes its backing field except UpdateTime, whose setter
 * replaces a null or empty value with the current local time. The full constructor writes the
 * fields directly, so it skips that substitution.
 */
using System;
namespace Telrilin.DesktopManager.Framework.Domain
{
    public class BaseMedia
    {
        private long _size;
        private long _duration;
        private string _id = "";
        private string _path = "";
        private string _title = "";
        private string _updateTime = "";
        private string _displayName = "";
        private string _album = "";
        private string _artist = "";
        private string _mimeType = "";
        private string _localFileName = "";
        private Boolean _isSync;

        /// <summary>
        /// Leaves every string empty, size and duration at 0 and IsSync false.
        /// </summary>
        public BaseMedia()
        {
        }

        public BaseMedia(string id, string path,string title, string displayName, string updateTime, long size,
            long duration, string album, string artist, string mimetype,Boolean isSync,string localFileName)
        {
            this._id = id;
            this._path = path;
            this._displayName = displayName;
            this._title = title;
            // Writing the field rather than the property means an empty or null updateTime passed
            // here is kept as given instead of becoming the current time.
            this._updateTime = updateTime;
            this._size = size;
            this._duration = duration;
            this._album = album;
            this._artist = artist;
            this._mimeType = mimetype;
            this._isSync = isSync;
            this._localFileName = localFileName;
        }

        public long Size
        {
            get { return _size; }
            set { _size = value; }
        }
        public long Duration
        {
            get { return _duration; }
            set { _duration = value; }
        }
        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }
        public string Path
        {
            get { return _path; }
            set { _path = value; }
        }
        public string MimeType
        {
            get { return _mimeType; }
            set { _mimeType = value; }
        }
        public string UpdateTime
        {
            get { return _updateTime; }
            set
            {
                // Null and the empty string are treated alike, while whitespace-only text is kept.
                // The substitute comes from the local clock with a 24-hour hour field, so
                // afternoon times read 13 through 23 and all values share one fixed-width layout.
                if (value == null || "".Equals(value))
                {
                    _updateTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                }
                else
                {
                    _updateTime = value;
                }
            }
        }
        public string DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; }
        }
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }
        public string Album
        {
            get { return _album; }
            set { _album = value; }
        }
        public string Artist
        {
            get { return _artist; }
            set { _artist = value; }
        }

        public string LocalFileName
        {
            get { return _localFileName; }
            set { _localFileName = value; }
        }

        public Boolean IsSync
        {
            get { return _isSync; }
            set { _isSync = value; }
        }
    }
}
