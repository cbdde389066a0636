// Stand-in for Windows Media Player's type library (WMPLib): media items that know their file
// and read its duration (with TagLibSharp), a playlist, and the transport controls that walk it.
// Nothing is rendered or heard: "playing" is a state the controls keep.
using System;
using System.Collections.Generic;
using System.IO;

namespace WMPLib
{
    public enum WMPPlayState
    {
        wmppsUndefined,
        wmppsStopped,
        wmppsPlaying
    }

    /// <summary>One media item: a file (or URL) with its name and duration.</summary>
    public interface IWMPMedia
    {
        /// <summary>The path or URL the item was made from.</summary>
        string sourceURL { get; }

        /// <summary>The file name without its extension.</summary>
        string name { get; }

        /// <summary>Length in seconds, read from the file; 0 when it cannot be read.</summary>
        double duration { get; }
    }

    /// <summary>An ordered list of media items.</summary>
    public interface IWMPPlaylist
    {
        int count { get; }

        IWMPMedia this[int index] { get; }

        void clear();

        void appendItem(IWMPMedia item);

        void insertItem(int index, IWMPMedia item);
    }

    /// <summary>The transport controls: they move the current item and the play state.</summary>
    public interface IWMPControls
    {
        void play();

        void playItem(IWMPMedia item);

        void stop();

        void next();

        void previous();
    }

    /// <summary>The player object without a window; the project uses it to read durations.</summary>
    public class WindowsMediaPlayerClass
    {
        public IWMPMedia newMedia(string bstrURL)
        {
            return new Media(bstrURL);
        }
    }

    internal sealed class Media : IWMPMedia
    {
        private readonly string url;
        private double? seconds;

        internal Media(string url)
        {
            if (url == null)
                throw new ArgumentNullException("bstrURL");
            this.url = url;
        }

        public string sourceURL
        {
            get { return url; }
        }

        public string name
        {
            get
            {
                // The code's paths use backslashes; take the part after the last separator.
                int cut = Math.Max(url.LastIndexOf('\\'), url.LastIndexOf('/'));
                string file = url.Substring(cut + 1);
                int dot = file.LastIndexOf('.');
                return dot > 0 ? file.Substring(0, dot) : file;
            }
        }

        public double duration
        {
            get
            {
                if (!seconds.HasValue)
                    seconds = ReadDuration(url);
                return seconds.Value;
            }
        }

        private static double ReadDuration(string path)
        {
            try
            {
                if (!File.Exists(path))
                    return 0;
                // A .3gp file is MPEG-4 inside, which TagLibSharp reads when told so.
                using (TagLib.File file = TagLib.File.Create(path, path.EndsWith(".3gp", StringComparison.OrdinalIgnoreCase) ? "video/mp4" : null, TagLib.ReadStyle.Average))
                {
                    return file.Properties == null ? 0 : file.Properties.Duration.TotalSeconds;
                }
            }
            catch (Exception)
            {
                // Not a media file TagLibSharp knows, or unreadable: no duration, as WMP gives 0.
                return 0;
            }
        }
    }

    /// <summary>The playlist and transport of one player.</summary>
    internal sealed class Player : IWMPPlaylist, IWMPControls
    {
        private readonly List<IWMPMedia> items = new List<IWMPMedia>();

        internal IWMPMedia Current { get; set; }

        internal WMPPlayState State { get; set; }

        // IWMPPlaylist

        public int count
        {
            get { return items.Count; }
        }

        public IWMPMedia this[int index]
        {
            get { return items[index]; }
        }

        public void clear()
        {
            items.Clear();
            Current = null;
            if (State == WMPPlayState.wmppsPlaying)
                State = WMPPlayState.wmppsStopped;
        }

        public void appendItem(IWMPMedia item)
        {
            if (item == null)
                throw new ArgumentNullException("pIWMPMedia");
            items.Add(item);
        }

        public void insertItem(int index, IWMPMedia item)
        {
            if (item == null)
                throw new ArgumentNullException("pIWMPMedia");
            items.Insert(index, item);
        }

        // IWMPControls

        /// <summary>Plays the current item, or the first one when there is none yet.</summary>
        public void play()
        {
            if (Current == null && items.Count > 0)
                Current = items[0];
            if (Current != null)
                State = WMPPlayState.wmppsPlaying;
        }

        public void playItem(IWMPMedia item)
        {
            if (item == null)
                throw new ArgumentNullException("pIWMPMedia");
            if (!items.Contains(item))
                throw new ArgumentException("The item is not in the current playlist.", "pIWMPMedia");
            Current = item;
            State = WMPPlayState.wmppsPlaying;
        }

        public void stop()
        {
            if (Current != null)
                State = WMPPlayState.wmppsStopped;
        }

        /// <summary>Moves to the next item; past the last one, playback stops on the last.</summary>
        public void next()
        {
            Step(1);
        }

        /// <summary>Moves to the previous item; before the first one, playback stops on the first.</summary>
        public void previous()
        {
            Step(-1);
        }

        private void Step(int by)
        {
            if (items.Count == 0)
                return;
            int at = Current == null ? -1 : items.IndexOf(Current);
            int to = at < 0 ? 0 : at + by;
            if (to < 0 || to >= items.Count)
            {
                stop();
                return;
            }
            Current = items[to];
        }
    }
}
