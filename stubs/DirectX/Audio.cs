// Stand-in for Managed DirectX's Microsoft.DirectX.AudioVideoPlayback.Audio: a silent player. It
// opens a local file or a URL (fetched to a temporary file), reads the track's length with
// TagLibSharp, and keeps CurrentPosition running on a clock while playing. Nothing is heard;
// Volume is kept as set. Written from the project's call sites only.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;

namespace Microsoft.DirectX.AudioVideoPlayback
{
    /// <summary>
    /// One opened track. Positions and Duration are in seconds; Volume is in hundredths of a
    /// decibel, from -10000 (silent) to 0 (full level).
    /// </summary>
    public class Audio : IDisposable
    {
        private readonly double duration;
        private readonly string tempFile;
        private readonly Stopwatch clock = new Stopwatch();
        private double startPosition;
        private int volume;

        private Audio(string path, string tempFile)
        {
            this.tempFile = tempFile;
            try
            {
                using (TagLib.File file = TagLib.File.Create(path))
                {
                    duration = file.Properties == null ? 0 : file.Properties.Duration.TotalSeconds;
                }
            }
            catch (Exception ex)
            {
                DeleteTempFile();
                throw new InvalidDataException("The file cannot be played: " + path, ex);
            }
        }

        /// <summary>Opens a local audio file; throws when it is missing or not audio.</summary>
        public static Audio FromFile(string fileName)
        {
            if (!File.Exists(fileName))
            {
                throw new FileNotFoundException("The file does not exist.", fileName);
            }
            return new Audio(fileName, null);
        }

        /// <summary>
        /// Opens a track by address: a file URI is opened in place, anything else is fetched into
        /// a temporary file (keeping its extension, which tells the format) that Dispose removes.
        /// </summary>
        public static Audio FromUrl(Uri url)
        {
            if (url.IsFile)
            {
                return FromFile(url.LocalPath);
            }
            string temp = Path.Combine(Path.GetTempPath(), "audio_" + Path.GetRandomFileName() + Path.GetExtension(url.AbsolutePath));
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.DownloadFile(url, temp);
                }
            }
            catch
            {
                File.Delete(temp);
                throw;
            }
            return new Audio(temp, temp);
        }

        /// <summary>Length of the track in seconds.</summary>
        public double Duration
        {
            get { return duration; }
        }

        /// <summary>
        /// Where playback is, in seconds from the start; it runs while playing and stops at
        /// Duration. Setting it moves there (kept within 0..Duration).
        /// </summary>
        public double CurrentPosition
        {
            get { return Math.Min(duration, startPosition + clock.Elapsed.TotalSeconds); }
            set
            {
                startPosition = Math.Max(0, Math.Min(duration, value));
                if (clock.IsRunning)
                {
                    clock.Restart();
                }
                else
                {
                    clock.Reset();
                }
            }
        }

        /// <summary>-10000 (silent) to 0 (full level).</summary>
        public int Volume
        {
            get { return volume; }
            set
            {
                if (value < -10000 || value > 0)
                {
                    throw new ArgumentOutOfRangeException("value", value, "Volume runs from -10000 to 0.");
                }
                volume = value;
            }
        }

        /// <summary>
        /// True between Play and Pause or Stop, also once the position has reached the end.
        /// </summary>
        public bool Playing
        {
            get { return clock.IsRunning; }
        }

        /// <summary>Plays on from the current position.</summary>
        public void Play()
        {
            clock.Start();
        }

        /// <summary>Stops the position where it is.</summary>
        public void Pause()
        {
            startPosition = CurrentPosition;
            clock.Reset();
        }

        /// <summary>Stops and goes back to the start.</summary>
        public void Stop()
        {
            startPosition = 0;
            clock.Reset();
        }

        public void Dispose()
        {
            Stop();
            DeleteTempFile();
        }

        private void DeleteTempFile()
        {
            try
            {
                if (tempFile != null)
                {
                    File.Delete(tempFile);
                }
            }
            catch (IOException)
            {
            }
        }
    }
}
