/*
 * Maintains hand-built XML library files for music (tracks and playlists), photos, videos and
 * apps, plus per-device sync lists, all as static methods over paths from Constant. Every library
 * file has a <Dict> root holding a DefaultLibPath, one or two sections of entries and, for media,
 * Max counters. Entries are produced by the Append overloads and later found again by plain string
 * search on the exact text Append writes, so writer and lookups must stay in step. Edits either
 * rebuild a whole file after copying it to a .bak, or seek to the byte offset of a marker and
 * overwrite everything from there on. Because that in-place write cannot shorten the file,
 * replacements and deletions finish with Regular, which cuts whatever follows the first </Dict>.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Telrilin.DesktopManager.Framework.Domain;
using System.IO;
using System.Web;

namespace Telrilin.DesktopManager.Framework.XML
{
    /// <summary>
    /// Holds no instance state: every member is static and each call opens and closes its own file,
    /// so nothing is carried between calls except the files on disk and their .bak copies.
    /// </summary>
    public class WriteXml
    {
        /// <summary>
        /// XML declaration written as the first line of every new file. Files are written through a
        /// StreamWriter using Encoding.UTF8, so the declared encoding matches the bytes.
        /// </summary>
        private const string START_HEAD = @"<?xml version=""1.0"" encoding=""UTF-8""?>";
        /// <summary>
        /// Opening of the CDATA wrapper around free-text values, so characters such as &lt; and
        /// &amp; in titles or paths need no escaping. UpdateApp and DeleteApp build their search
        /// keys with the same wrapper, so it must stay identical to what Append writes.
        /// </summary>
        private static string xmlValueBegin = @"<![CDATA[";
        /// <summary>
        /// Closing of the CDATA wrapper, paired with xmlValueBegin in every string property and in
        /// the app lookup keys.
        /// </summary>
        private static string xmlValueEnd = @"]]>";

        /// <summary>
        /// Puts a library file back from its .bak copy after a failed rewrite. The partial file
        /// from Create is closed and deleted first, so the Move finds its place free.
        /// </summary>
        private static void RestoreBackup(FileStream partial, string path)
        {
            if (partial != null)
            {
                try { partial.Close(); } catch { }
            }
            File.Delete(path);
            // The .bak was made by CopyTo with overwrite just before the original was deleted, so
            // it holds the file as it was before this rewrite began.
            File.Move(path + ".bak", path);
        }

        /// <summary>
        /// Music
        /// </summary>
        public static bool WriteBlackXmlToMusicFile()
        {
            // Returns true when the file already exists or the skeleton was written, and false
            // only when creating or writing it throws. An existing file is never read or changed
            // here.
            bool result = true;
            FileInfo file = new FileInfo(Constant.MUSIC_LIB_PATH);
            if (!file.Exists)
            {
                // Each tag sits on its own line because later edits search for "<Tracks>\n",
                // "</Tracks>\n", "<PlayLists>\n" and "</PlayLists>\n" with the newline included.
                // Both counters start at 0, so the first ids handed out start above them.
                StringBuilder builder = new StringBuilder();
                builder.Append(START_HEAD + "\n");
                builder.Append("<Dict>\n");
                builder.Append("<DefaultLibPath>" + Environment.GetFolderPath(Environment.SpecialFolder.MyMusic) + "</DefaultLibPath>\n");
                builder.Append("<Tracks>\n</Tracks>\n");
                builder.Append("<PlayLists>\n</PlayLists>\n");
                builder.Append("<MaxTrack>0</MaxTrack>\n");
                builder.Append("<MaxPlayList>0</MaxPlayList>\n");
                builder.Append("</Dict>\n");

                try
                {

                    // Create makes the file and the StreamWriter built with Encoding.UTF8 writes a
                    // byte-order mark before the text. The offset-based edits decode that mark as
                    // one char and re-encode it as three bytes, so their seek positions still come
                    // out right.
                    FileStream fs = file.Create();
                    StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);

                    sw.Write(builder.ToString());
                    sw.Close();
                    fs.Close();


                }
                catch
                {
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Adds tracks at the end of &lt;Tracks&gt; and sets &lt;MaxTrack&gt; to maxId, overwriting
        /// only from the section's closing tag onward. A null list returns true and changes
        /// nothing; when the file is missing, AddNewMediaToXml creates a full library holding just
        /// these tracks. No check is made for tracks already present with the same ids.
        /// </summary>
        public static bool AppendBaseMusicMediaToXml(List<BaseMedia> s, int maxId)
        {
            bool result = true;
            if (s == null)
            {
                return result;
            }
            FileInfo file = new FileInfo(Constant.MUSIC_LIB_PATH);
            if (file.Exists)
            {
                // Opened for read and write so one handle can read the whole file, seek back to
                // the marker and overwrite its tail; the result flag covers failures inside the
                // try below.
                FileStream fs = file.Open(FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                try
                {
                    // The whole file is read into one buffer. temp counts the bytes before the
                    // marker and str1 collects the text from the marker to the end of the file.
                    byte[] buffer = new byte[fs.Length];
                    // count starts at 1 only to enter the loop. The first Read normally fills the
                    // whole buffer and the next one returns 0, which ends the loop.
                    int count = 1;
                    int temp = 0;
                    bool isFind = false;
                    string str1 = "";
                    while (count > 0)
                    {
                        count = fs.Read(buffer, 0, buffer.Length);
                        string str = Encoding.UTF8.GetString(buffer, 0, count);
                        int index = str.IndexOf(@"</Tracks>");
                        // Once the marker has been found, later reads only add to str1. With a
                        // buffer the size of the file this branch normally sees just the final,
                        // empty read.
                        if (isFind)
                        {
                            str1 += str;
                            continue;
                        }
                        if (index >= 0)
                        {
                            // temp is counted in bytes by re-encoding the prefix, because Seek
                            // takes a byte offset. A title containing é is one char but two UTF-8
                            // bytes, so a char count would land one byte short for each such char.
                            temp += Encoding.UTF8.GetBytes(str.Substring(0, index)).Length;
                            isFind = true;
                            str1 = str.Substring(index);
                        }
                        else temp += count;
                    }
                    // The tail from </Tracks> onward also holds <PlayLists> and both counters, so
                    // MaxTrack is rewritten inside it before the tail is written back.
                    str1 = GetTrackMax(str1, maxId);

                    StringBuilder stringBuilder = new StringBuilder();
                    // New entries go first so that, after the seek, they start exactly where
                    // </Tracks> used to start and the old tail follows them.
                    Append(ref stringBuilder, s, @"<Track>", @"</Track>");

                    stringBuilder.Append(str1);
                    // The new text is the old tail with entries put in front, so it normally
                    // outgrows what it covers, and this path does not call Regular.
                    fs.Seek(temp, SeekOrigin.Begin);
                    byte[] writedata = Encoding.UTF8.GetBytes(stringBuilder.ToString());
                    fs.Write(writedata, 0, writedata.Length);
                }
                catch
                {
                    result = false;
                }
                // Closed after the try so the handle is released whether or not the edit failed;
                // result then carries the failure to the caller.
                fs.Close();
            }
            else
            {
                result = AddNewMediaToXml(file, s, maxId);
            }
            return result;
        }

        /// <summary>
        /// create a new xml file,when the xml file is not exist.
        /// </summary>
        /// <param name="file"></param>
        /// <param name="s"></param>
        /// <param name="maxId"></param>
        /// <returns></returns>
        private static bool AddNewMediaToXml(FileInfo file, List<BaseMedia> s, int maxId)
        {
            // Builds the complete music library in memory, with the given tracks and MaxTrack set
            // to maxId, then writes it with Create, which replaces any file already at the path.
            bool result = true;
            if (s == null)
            {
                return result;
            }
            StringBuilder builder = new StringBuilder();
            builder.Append(START_HEAD + "\n");
            builder.Append("<Dict>\n");
            builder.Append("<DefaultLibPath>" + Environment.GetFolderPath(Environment.SpecialFolder.MyMusic) + "</DefaultLibPath>\n");
            builder.Append("<Tracks>\n");
            Append(ref builder, s, @"<Track>", @"</Track>");
            builder.Append("</Tracks>\n");
            builder.Append("<PlayLists>\n</PlayLists>\n");
            builder.Append("<MaxTrack>" + maxId.ToString() + "</MaxTrack>\n");
            builder.Append("<MaxPlayList>0</MaxPlayList>\n");
            // This file ends at </Dict> with no trailing newline, unlike the blank skeleton; every
            // marker the edits search for lies before it, so either ending works.
            builder.Append("</Dict>");
            try
            {
                FileStream fs = file.Create();
                StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);
                sw.Write(builder.ToString());
                sw.Close();
                fs.Close();
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Copies source to dest as a backup, then cuts source right after its first &lt;/Dict&gt;,
        /// dropping the stale bytes an in-place overwrite leaves when the new tail is shorter than
        /// the old. Example: a 500-char file whose first &lt;/Dict&gt; ends at char 480 is
        /// rewritten with just those 480 chars. When nothing follows &lt;/Dict&gt;, only the backup
        /// copy is made.
        /// </summary>
        public static void Regular(string source, string dest)
        {
            if (File.Exists(dest))
            {
                File.Delete(dest);
            }
            if (File.Exists(source))
            {
                File.Copy(source, dest,true);
                // The text is read after the copy, so dest holds exactly the content that is about
                // to be trimmed.
                string str = File.ReadAllText(source);
                // position is the char index just past the first </Dict>; anything after it,
                // including stale bytes from a longer earlier version, counts as leftover.
                int position = str.IndexOf(@"</Dict>") + @"</Dict>".Length;
                if (position >= str.Length)
                {
                    return;
                }
                // Remove(position) keeps chars 0 to position - 1, so the file now ends right at
                // </Dict>.
                str = str.Remove(position);
                try
                {

                    // WriteAllText writes UTF-8 without a byte-order mark. Later edits count
                    // offsets by re-encoding the prefix, so they work with or without the mark.
                    File.Delete(source);
                    File.WriteAllText(source, str);
                }
                catch
                {
                    // The backup is copied back only when the delete went through and the write
                    // failed, so a source that still exists is never overwritten with the copy.
                    if (!File.Exists(source))
                    {
                        File.Copy(dest, source, true);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces every track in &lt;Tracks&gt; with the given list and sets MaxTrack to maxId,
        /// leaving the header, playlists and MaxPlayList as they were. A null list returns true
        /// without change, while an empty list empties the section; a missing file is created with
        /// these tracks.
        /// </summary>
        public static bool UpdateBaseMusicMedia(List<BaseMedia> s, int maxId)
        {
            bool result = true;
            if (s == null)
            {
                return result;
            }
            FileInfo file = new FileInfo(Constant.MUSIC_LIB_PATH);
            if (file.Exists)
            {
                // The whole file is decoded as one string, so this path works on char indexes and
                // never needs byte offsets.
                string str = File.ReadAllText(Constant.MUSIC_LIB_PATH, Encoding.UTF8);
                // start is just past "<Tracks>\n" and end is at "</Tracks>\n"; both markers
                // include the newline the writers put after each tag. Everything between them, the
                // old tracks, is dropped from the new text.
                int start = str.IndexOf(@"<Tracks>" + "\n") + (@"<Tracks>" + "\n").Length;
                int end = str.IndexOf(@"</Tracks>" + "\n");
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.Append(str.Substring(0, start));
                Append(ref stringBuilder, s, @"<Track>", @"</Track>");
                // The old tail from </Tracks> on is kept, with its MaxTrack value swapped for
                // maxId by GetTrackMax.
                stringBuilder.Append(GetTrackMax(str.Substring(end), maxId));

                // The new text is complete before the original is copied to .bak and deleted, so
                // nothing on disk changes if building it throws.
                file.CopyTo(Constant.MUSIC_LIB_PATH + ".bak", true);
                file.Delete();
                // fs starts null so RestoreBackup can tell whether Create succeeded and a partly
                // written file must be closed first.
                FileStream fs = null;
                try
                {

                    fs = file.Create();
                    StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);
                    sw.Write(stringBuilder.ToString());
                    sw.Close();
                    fs.Close();
                }
                catch
                {
                    // On success the .bak stays on disk as the previous version; on failure it is
                    // moved back over the path and false is returned.
                    RestoreBackup(fs, Constant.MUSIC_LIB_PATH);
                    result = false;
                }
            }
            else
            {
                result = AddNewMediaToXml(file, s, maxId);
            }
            return result;
        }

        /// <summary>
        /// Writes one track: replaces the entry whose id line matches s.Id, or, when none matches,
        /// adds it at the end of &lt;Tracks&gt; and sets MaxTrack to s.Id. If the library is
        /// missing, a new one is created holding just this track with MaxTrack 1.
        /// </summary>
        public static bool UpdateMusic(BaseMedia s)
        {
            bool result = true;
            FileInfo file = new FileInfo(Constant.MUSIC_LIB_PATH);
            if (!file.Exists)
            {
                StringBuilder builder = new StringBuilder();
                builder.Append(START_HEAD + "\n");
                builder.Append("<Dict>\n");
                builder.Append("<DefaultLibPath>" + Environment.GetFolderPath(Environment.SpecialFolder.MyMusic) + "</DefaultLibPath>\n");
                builder.Append("<Tracks>\n");
                List<BaseMedia> newList = new List<BaseMedia>();
                newList.Add(s);
                Append(ref builder, newList, @"<Track>", @"</Track>");
                builder.Append("</Tracks>\n");
                builder.Append("<PlayLists>\n</PlayLists>\n");
                builder.Append("<MaxTrack>1</MaxTrack>\n");
                builder.Append("<MaxPlayList>0</MaxPlayList>\n");
                builder.Append("</Dict>");
                try
                {
                    FileStream fs = file.Create();
                    StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);
                    sw.Write(builder.ToString());
                    sw.Close();
                    fs.Close();
                }
                catch
                {
                    result = false;
                }
            }
            else
            {
                FileStream fs = file.Open(FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                // Records which branch ran: only a replacement can shrink the tail, so only a
                // replacement is followed by Regular.
                bool isAppend = false;
                try
                {
                    byte[] buffer = new byte[fs.Length];
                    int count = 1;
                    int temp = 0;
                    bool isFind = false;
                    string str1 = "";
                    while (count > 0)
                    {
                        count = fs.Read(buffer, 0, buffer.Length);
                        string str = Encoding.UTF8.GetString(buffer, 0, count);
                        // The marker here is the section opening "<Tracks>\n", so str1 covers
                        // every track entry and the search below can find any of them.
                        int index = str.IndexOf(@"<Tracks>" + "\n");
                        if (isFind)
                        {
                            str1 += str;
                            continue;
                        }
                        if (index >= 0)
                        {
                            temp += Encoding.UTF8.GetBytes(str.Substring(0, index)).Length;
                            isFind = true;
                            str1 = str.Substring(index);
                        }
                        else temp += count;
                    }
                    // The key is the first two lines Append writes for a track, ending in
                    // </Property>. With that ending, id 1 cannot match the entry for id 12 or 100.
                    string find = "<Track>" + "\n" + "<Property name = \"id\" type = \"int\">" + s.Id.ToString() + "</Property>";
                    if (str1.Contains(find))
                    {
                        int index = str1.IndexOf(find);
                        string str = str1.Substring(index);
                        // end is the char just past that entry's "</Track>\n": the </Track>
                        // position is found in str, which starts at the match, and adding index
                        // turns it into a position in str1. Example: match at 50 and </Track> at
                        // 300 within str give end = 300 + 9 + 50 = 359.
                        int end = str.IndexOf(@"</Track>") + (@"</Track>" + "\n").Length + index;
                        StringBuilder stringBuilder = new StringBuilder();
                        Append(ref stringBuilder, s, @"<Track>", @"</Track>" + "\n");
                        // Text before the entry, the new entry and everything after the old one
                        // are joined; the counter is left alone because the id already existed.
                        str1 = str1.Substring(0, index) + stringBuilder.ToString() + str1.Substring(end);
                    }
                    else
                    {
                        isAppend = true;
                        int index = str1.IndexOf(@"</Tracks>");
                        StringBuilder stringBuilder = new StringBuilder();
                        Append(ref stringBuilder, s, @"<Track>", @"</Track>");
                        // The new entry goes just before </Tracks> and MaxTrack becomes s.Id.
                        // Convert.ToInt32 throws for values outside int range, which lands in the
                        // catch and returns false.
                        str1 = str1.Substring(0, index) + stringBuilder.ToString() + GetTrackMax(str1.Substring(index), Convert.ToInt32(s.Id));
                    }

                    // Seek to the byte offset of "<Tracks>\n" and overwrite from there; bytes past
                    // the end of the new text keep their old values until Regular runs.
                    fs.Seek(temp, SeekOrigin.Begin);
                    byte[] writedata = Encoding.UTF8.GetBytes(str1);
                    fs.Write(writedata, 0, writedata.Length);
                }
                catch
                {
                    result = false;
                }
                fs.Close();
                // Regular runs after Close because it deletes and rewrites the file itself.
                if (!isAppend)
                {
                    Regular(Constant.MUSIC_LIB_PATH, Constant.MUSIC_LIB_PATH + ".bak");
                }
            }
            return result;
        }

        /// <summary>
        /// Removes the track whose id line matches, then trims the file with Regular, which runs
        /// whenever the file exists. An unknown id writes the same tail back unchanged and still
        /// returns true; a missing file returns true without doing anything.
        /// </summary>
        public static bool DeleteMusic(int id)
        {
            bool result = true;
            FileInfo file = new FileInfo(Constant.MUSIC_LIB_PATH);
            if (file.Exists)
            {
                FileStream fs = file.Open(FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                try
                {
                    byte[] buffer = new byte[fs.Length];
                    int count = 1;
                    int temp = 0;
                    bool isFind = false;
                    string str1 = "";
                    while (count > 0)
                    {
                        count = fs.Read(buffer, 0, buffer.Length);
                        string str = Encoding.UTF8.GetString(buffer, 0, count);
                        int index = str.IndexOf(@"<Tracks>");
                        if (isFind)
                        {
                            str1 += str;
                            continue;
                        }
                        if (index >= 0)
                        {
                            temp += Encoding.UTF8.GetBytes(str.Substring(0, index)).Length;
                            isFind = true;
                            str1 = str.Substring(index);
                        }
                        else temp += count;
                    }
                    // Same key shape as in UpdateMusic, so only an entry written by Append with
                    // exactly this id is matched.
                    string find = "<Track>" + "\n" + "<Property name = \"id\" type = \"int\">" + id.ToString() + "</Property>";
                    if (str1.Contains(find))
                    {
                        int index = str1.IndexOf(find);
                        string str = str1.Substring(index);
                        int end = str.IndexOf(@"</Track>") + (@"</Track>" + "\n").Length + index;
                        // Cutting the entry makes the new text shorter than the bytes it
                        // overwrites, which is why Regular must follow.
                        str1 = str1.Substring(0, index) + str1.Substring(end);
                    }
                    StringBuilder stringBuilder = new StringBuilder();
                    stringBuilder.Append(str1);
                    fs.Seek(temp, SeekOrigin.Begin);
                    byte[] writedata = Encoding.UTF8.GetBytes(stringBuilder.ToString());
                    fs.Write(writedata, 0, writedata.Length);
                }
                catch
                {
                    result = false;
                }
                fs.Close();
                Regular(Constant.MUSIC_LIB_PATH, Constant.MUSIC_LIB_PATH + ".bak");
            }
            return result;
        }

        /// <summary>
        /// Reads the current MaxTrack counter from the music file; GetMax gives 0 after creating a
        /// missing file and -1 when the value cannot be read.
        /// </summary>
        public static int GetTrackMax()
        {
            return GetMax(@"<MaxTrack>", @"</MaxTrack>", Constant.MUSIC_LIB_PATH);
        }

        /// <summary>
        /// Returns s with the text between &lt;MaxTrack&gt; and &lt;/MaxTrack&gt; replaced by n:
        /// for "&lt;MaxTrack&gt;7&lt;/MaxTrack&gt;" and n = 12 the result holds
        /// "&lt;MaxTrack&gt;12&lt;/MaxTrack&gt;". When &lt;/MaxTrack&gt; is absent, Substring(-1)
        /// throws and the method returns null.
        /// </summary>
        private static string GetTrackMax(string s, int n)
        {
            try
            {
                int start = s.IndexOf(@"<MaxTrack>") + (@"<MaxTrack>").Length;
                int end = s.IndexOf(@"</MaxTrack>");
                return s.Substring(0, start) + n.ToString() + s.Substring(end);
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Replaces all playlists in &lt;PlayLists&gt; with the list and sets MaxPlayList to maxId.
        /// Unlike UpdateBaseMusicMedia, a null list becomes an empty one, so null clears every
        /// playlist instead of being ignored. A missing file is created through the playlist
        /// overload of AddNewMediaToXml.
        /// </summary>
        public static bool UpdateAudioPlayList(List<AudioPlaylistMembers> s, int maxId)
        {
            bool result = true;
            if (s == null)
            {
                s = new List<AudioPlaylistMembers>();
            }
            FileInfo file = new FileInfo(Constant.MUSIC_LIB_PATH);
            if (file.Exists)
            {
                string str = File.ReadAllText(Constant.MUSIC_LIB_PATH, Encoding.UTF8);
                // Same slicing as for tracks, with "<PlayLists>\n" and "</PlayLists>\n": the old
                // playlists between them are dropped and the tail, which holds both counters, is
                // kept.
                int start = str.IndexOf(@"<PlayLists>" + "\n") + (@"<PlayLists>" + "\n").Length;
                int end = str.IndexOf(@"</PlayLists>" + "\n");
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.Append(str.Substring(0, start));
                Append(ref stringBuilder, s);
                stringBuilder.Append(GetPlayListMax(str.Substring(end), maxId));

                // Backup, delete and recreate run in the same order as in UpdateBaseMusicMedia,
                // with RestoreBackup putting the copy back on failure.
                file.CopyTo(Constant.MUSIC_LIB_PATH + ".bak", true);
                file.Delete();
                FileStream fs = null;
                try
                {

                    fs = file.Create();
                    StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);
                    sw.Write(stringBuilder.ToString());
                    sw.Close();
                    fs.Close();
                }
                catch
                {
                    RestoreBackup(fs, Constant.MUSIC_LIB_PATH);
                    result = false;
                }
            }
            else
            {
                result = AddNewMediaToXml(file, s, maxId);
            }
            return result;
        }

        /// <summary>
        /// Wraps one playlist in a list so single and batch appends share one code path and produce
        /// identical text.
        /// </summary>
        public static bool AppendPlaylistToXml(AudioPlaylistMembers s , int maxId)
        {
            List<AudioPlaylistMembers> ss=new List<AudioPlaylistMembers>();
            ss.Add(s);
            return AppendAudioPlaylistsToXml(ss , maxId);
        }

        /// <summary>
        /// Adds playlists just before &lt;/PlayLists&gt; by overwriting from that marker's byte
        /// offset, and sets MaxPlayList to maxId in the kept tail. A null list returns true
        /// unchanged; a missing file is created holding these playlists.
        /// </summary>
        public static bool AppendAudioPlaylistsToXml(List<AudioPlaylistMembers> s , int maxId)
        {
            bool result = true;
            if (s == null)
            {
                return result;
            }
            FileInfo file = new FileInfo(Constant.MUSIC_LIB_PATH);
            if (file.Exists)
            {
                FileStream fs = file.Open(FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                try
                {
                    byte[] buffer = new byte[fs.Length];
                    int count = 1;
                    int temp = 0;
                    bool isFind = false;
                    string str1 = "";
                    while (count > 0)
                    {
                        count = fs.Read(buffer, 0, buffer.Length);
                        string str = Encoding.UTF8.GetString(buffer, 0, count);
                        // The marker is the closing tag, so str1 starts at </PlayLists> and the
                        // new playlists land after all existing ones.
                        int index = str.IndexOf(@"</PlayLists>");
                        if (isFind)
                        {
                            str1 += str;
                            continue;
                        }
                        if (index >= 0)
                        {
                            temp += Encoding.UTF8.GetBytes(str.Substring(0, index)).Length;
                            isFind = true;
                            str1 = str.Substring(index);
                        }
                        else temp += count;
                    }
                    // The tail from </PlayLists> holds MaxTrack and MaxPlayList; only MaxPlayList
                    // is changed.
                    str1 = GetPlayListMax(str1, maxId);

                    StringBuilder stringBuilder = new StringBuilder();
                    Append(ref stringBuilder, s);

                    stringBuilder.Append(str1);
                    fs.Seek(temp, SeekOrigin.Begin);
                    byte[] writedata = Encoding.UTF8.GetBytes(stringBuilder.ToString());
                    fs.Write(writedata, 0, writedata.Length);
                }
                catch
                {
                    result = false;
                }
                fs.Close();
            }
            else
            {
                result = AddNewMediaToXml(file, s, maxId);
            }
            return result;

        }

        /// <summary>
        /// Playlist counterpart of the track AddNewMediaToXml, chosen by overload resolution on the
        /// list type. Tracks start empty with MaxTrack 0, and MaxPlayList is set to maxId.
        /// </summary>
        private static bool AddNewMediaToXml(FileInfo file, List<AudioPlaylistMembers> s, int maxId)
        {
            bool result = true;
            if (s == null)
            {
                return result;
            }
            StringBuilder builder = new StringBuilder();
            builder.Append(START_HEAD + "\n");
            builder.Append("<Dict>\n");
            builder.Append("<DefaultLibPath>" + Environment.GetFolderPath(Environment.SpecialFolder.MyMusic) + "</DefaultLibPath>\n");
            builder.Append("<Tracks>\n</Tracks>\n");
            builder.Append("<PlayLists>\n");
            Append(ref builder, s);
            builder.Append("</PlayLists>\n");
            builder.Append("<MaxTrack>0</MaxTrack>\n");
            builder.Append("<MaxPlayList>" + maxId.ToString() + "</MaxPlayList>\n");
            builder.Append("</Dict>");
            try
            {
                FileStream fs = file.Create();
                StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);
                sw.Write(builder.ToString());
                sw.Close();
                fs.Close();
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Writes one playlist, found by the name it had before (oldName) and its id, so a renamed
        /// playlist replaces its old entry rather than being added a second time. No match appends
        /// it before &lt;/PlayLists&gt; and sets MaxPlayList to its id; a missing file is created
        /// with just this playlist and MaxPlayList 1.
        /// </summary>
        public static bool UpdatePlayList(AudioPlaylistMembers s, string oldName)
        {

            bool result = true;
            FileInfo file = new FileInfo(Constant.MUSIC_LIB_PATH);
            if (!file.Exists)
            {
                StringBuilder builder = new StringBuilder();
                builder.Append(START_HEAD + "\n");
                builder.Append("<Dict>\n");
                builder.Append("<DefaultLibPath>" + Environment.GetFolderPath(Environment.SpecialFolder.MyMusic) + "</DefaultLibPath>\n");
                builder.Append("<Tracks>\n");
                builder.Append("</Tracks>\n");
                builder.Append("<PlayLists>\n");
                List<AudioPlaylistMembers> newList = new List<AudioPlaylistMembers>();
                newList.Add(s);
                Append(ref builder, newList);
                builder.Append("</PlayLists>\n");
                builder.Append("<MaxTrack>0</MaxTrack>\n");
                builder.Append("<MaxPlayList>1</MaxPlayList>\n");
                builder.Append("</Dict>");
                try
                {
                    FileStream fs = file.Create();
                    StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);
                    sw.Write(builder.ToString());
                    sw.Close();
                    fs.Close();
                }
                catch
                {
                    result = false;
                }
            }
            else
            {
                FileStream fs = file.Open(FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                bool isAppend = false;
                try
                {
                    byte[] buffer = new byte[fs.Length];
                    int count = 1;
                    int temp = 0;
                    bool isFind = false;
                    string str1 = "";
                    while (count > 0)
                    {
                        count = fs.Read(buffer, 0, buffer.Length);
                        string str = Encoding.UTF8.GetString(buffer, 0, count);
                        // The marker is the section opening with its newline, so the key search
                        // below covers every playlist in the file.
                        int index = str.IndexOf(@"<PlayLists>" + "\n");
                        if (isFind)
                        {
                            str1 += str;
                            continue;
                        }
                        if (index >= 0)
                        {
                            temp += Encoding.UTF8.GetBytes(str.Substring(0, index)).Length;
                            isFind = true;
                            str1 = str.Substring(index);
                        }
                        else temp += count;
                    }
                    // The key is the opening tag as Append writes it, up to the id's closing
                    // quote. The quote keeps id 1 from matching id 12, and the name goes through
                    // the same EncodeBase64 call Append uses, so equal names give equal text.
                    string find = "<Playlist name=\"" + Base64Encoder.EncodeBase64(oldName) + "\" id=\"" + s.PlayList.Id + "\"";
                    if (str1.Contains(find))
                    {
                        int index = str1.IndexOf(find);
                        string str = str1.Substring(index);
                        // Append ends each playlist with "</Playlist>\n", so end falls just past
                        // that newline and the old entry, members included, is removed whole.
                        int end = str.IndexOf(@"</Playlist>") + (@"</Playlist>" + "\n").Length + index;
                        StringBuilder stringBuilder = new StringBuilder();
                        List<AudioPlaylistMembers> newList = new List<AudioPlaylistMembers>();
                        newList.Add(s);
                        Append(ref stringBuilder, newList);
                        str1 = str1.Substring(0, index) + stringBuilder.ToString() + str1.Substring(end);
                    }
                    else
                    {
                        isAppend = true;
                        int index = str1.IndexOf(@"</PlayLists>");
                        StringBuilder stringBuilder = new StringBuilder();
                        List<AudioPlaylistMembers> newList = new List<AudioPlaylistMembers>();
                        newList.Add(s);
                        Append(ref stringBuilder, newList);
                        // Convert.ToInt32 on the id can throw; that is caught, the method returns
                        // false, and the handle is still closed below.
                        str1 = str1.Substring(0, index) + stringBuilder.ToString() + GetPlayListMax(str1.Substring(index), Convert.ToInt32(s.PlayList.Id));
                    }

                    fs.Seek(temp, SeekOrigin.Begin);
                    byte[] writedata = Encoding.UTF8.GetBytes(str1);
                    fs.Write(writedata, 0, writedata.Length);
                }
                catch
                {
                    result = false;
                }
                fs.Close();
                // Regular is skipped after an append for the same reason as in UpdateMusic: only a
                // replacement can leave stale bytes.
                if (!isAppend)
                {
                    Regular(Constant.MUSIC_LIB_PATH, Constant.MUSIC_LIB_PATH + ".bak");
                }
            }
            return result;
        }

        /// <summary>
        /// Removes a playlist matched by its current name and id, then trims leftovers with
        /// Regular. A playlist with IsDevice set is left alone and true is returned, as it is when
        /// the file is missing.
        /// </summary>
        public static bool DeletePlayList(AudioPlaylistMembers s)
        {
            bool result = true;
            if (!s.IsDevice)
            {
                FileInfo file = new FileInfo(Constant.MUSIC_LIB_PATH);
                if (file.Exists)
                {
                    FileStream fs = file.Open(FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                    try
                    {
                        byte[] buffer = new byte[fs.Length];
                        int count = 1;
                        int temp = 0;
                        bool isFind = false;
                        string str1 = "";
                        while (count > 0)
                        {
                            count = fs.Read(buffer, 0, buffer.Length);
                            string str = Encoding.UTF8.GetString(buffer, 0, count);
                            int index = str.IndexOf(@"<PlayLists>");
                            if (isFind)
                            {
                                str1 += str;
                                continue;
                            }
                            if (index >= 0)
                            {
                                temp += Encoding.UTF8.GetBytes(str.Substring(0, index)).Length;
                                isFind = true;
                                str1 = str.Substring(index);
                            }
                            else temp += count;
                        }
                        // The current name is used here, so a playlist renamed without
                        // UpdatePlayList would not match its stored entry.
                        string find = "<Playlist name=\"" + Base64Encoder.EncodeBase64(s.PlayList.Name) + "\" id=\"" + s.PlayList.Id + "\"";
                        if (str1.Contains(find))
                        {
                            int index = str1.IndexOf(find);
                            string str = str1.Substring(index);
                            int end = str.IndexOf(@"</Playlist>") + (@"</Playlist>" + "\n").Length + index;
                            str1 = str1.Substring(0, index) + str1.Substring(end);
                        }
                        StringBuilder stringBuilder = new StringBuilder();
                        stringBuilder.Append(str1);
                        fs.Seek(temp, SeekOrigin.Begin);
                        byte[] writedata = Encoding.UTF8.GetBytes(stringBuilder.ToString());
                        fs.Write(writedata, 0, writedata.Length);
                    }
                    catch
                    {
                        result = false;
                    }
                    fs.Close();
                    Regular(Constant.MUSIC_LIB_PATH, Constant.MUSIC_LIB_PATH + ".bak");
                }
            }
            return result;
        }

        /// <summary>
        /// Reads MaxPlayList from the music file through GetMax.
        /// </summary>
        public static int GetPlayListMax()
        {
            return GetMax(@"<MaxPlayList>", @"</MaxPlayList>", Constant.MUSIC_LIB_PATH);
        }

        /// <summary>
        /// Same replacement as GetTrackMax for the MaxPlayList counter, returning null when
        /// &lt;/MaxPlayList&gt; is absent.
        /// </summary>
        private static string GetPlayListMax(string s, int n)
        {
            try
            {
                int start = s.IndexOf(@"<MaxPlayList>") + (@"<MaxPlayList>").Length;
                int end = s.IndexOf(@"</MaxPlayList>");
                return s.Substring(0, start) + n.ToString() + s.Substring(end);
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Reads the integer between startlabel and endlabel in the file at path. Example: with
        /// "&lt;MaxTrack&gt;42&lt;/MaxTrack&gt;", s points just past the opening tag and e at the
        /// closing one, so Substring(s, e - s) is "42" and 42 is returned. A missing file is
        /// created as a blank skeleton and 0 is returned; a missing tag, non-numeric text or any
        /// other failure gives -1.
        /// </summary>
        public static int GetMax(string startlabel, string endlabel, string path)
        {
            try
            {
                FileInfo file = new FileInfo(path);
                if (file.Exists)
                {
                    // A read-only handle is enough because nothing is written back, so no byte
                    // offset is tracked either.
                    FileStream fs = file.OpenRead();
                    string str1 = "";
                    try
                    {
                        byte[] buffer = new byte[fs.Length];
                        int count = 1;
                        bool isFind = false;
                        while (count > 0)
                        {
                            count = fs.Read(buffer, 0, buffer.Length);
                            string str = Encoding.UTF8.GetString(buffer, 0, count);
                            int index = str.IndexOf(startlabel);
                            if (isFind)
                            {
                                str1 += str;
                                continue;
                            }
                            if (index >= 0)
                            {
                                isFind = true;
                                str1 = str.Substring(index);
                            }
                            else continue;
                        }
                    }
                    catch
                    {
                    }
                    fs.Close();
                    // If the read failed, str1 stays empty or partial; the slicing then throws and
                    // the outer catch turns that into -1.
                    int s = str1.IndexOf(startlabel) + startlabel.Length;
                    int e = str1.IndexOf(endlabel);
                    return Convert.ToInt32(str1.Substring(s, e - s));
                }
                else
                {
                    // The photo skeleton is written for "<MaxPhoto>" and the music skeleton for
                    // any other label.
                    if (startlabel.Equals("<MaxPhoto>"))
                    {
                        WriteBlackXmlToPhotoFile();
                    }
                    else
                    {
                        WriteBlackXmlToMusicFile();
                    }
                    return 0;
                }
            }
            catch { }
            return -1;
        }

        /// <summary>
        /// Wraps one item in a list so single and batch writes produce identical text, which the
        /// id-based lookups rely on.
        /// </summary>
        private static void Append(ref StringBuilder builder, BaseMedia s, string startlabel, string endlabel)
        {
            List<BaseMedia> ms = new List<BaseMedia>();
            ms.Add(s);
            Append(ref builder, ms, startlabel, endlabel);
        }

        /// <summary>
        /// Writes each item as startlabel, ten Property lines and endlabel, each on its own line.
        /// The id line must stay first and unchanged in format, because the Update and Delete
        /// methods find an entry by searching for startlabel, a newline and this id line. Title,
        /// DisplayName, Path, Artist and Album must be non-null, since Encoding.GetBytes throws on
        /// a null string.
        /// </summary>
        private static void Append(ref StringBuilder builder, List<BaseMedia> s, string startlabel, string endlabel)
        {
            if (s == null)
            {
                return;
            }
            foreach (BaseMedia single in s)
            {
                builder.Append(startlabel + "\n");
                builder.Append("<Property name = \"id\" type = \"int\">" + single.Id + "</Property>\n");
                // Encoding the value to UTF-8 bytes and decoding it again gives back the same text
                // for well-formed strings; the result is placed inside the CDATA markers.
                builder.Append("<Property name = \"title\" type = \"string\">" + xmlValueBegin + Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(single.Title)) + xmlValueEnd + "</Property>\n");
                builder.Append("<Property name = \"name\" type = \"string\">" + xmlValueBegin + Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(single.DisplayName)) + xmlValueEnd + "</Property>\n");
                builder.Append("<Property name = \"path\" type = \"string\">" + xmlValueBegin + Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(single.Path)) + xmlValueEnd + "</Property>\n");
                builder.Append("<Property name = \"size\" type = \"long\">" + single.Size + "</Property>\n");
                builder.Append("<Property name = \"duration\" type = \"long\">" + single.Duration + "</Property>\n");
                builder.Append("<Property name = \"artist\" type = \"string\">" + xmlValueBegin + Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(single.Artist)) + xmlValueEnd + "</Property>\n");
                builder.Append("<Property name = \"album\" type = \"string\">" + xmlValueBegin + Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(single.Album)) + xmlValueEnd + "</Property>\n");
                builder.Append("<Property name = \"kind\" type = \"string\">" + single.MimeType + "</Property>\n");
                // UpdateTime is written with its plain ToString, while App and SyncInfo times use
                // the fixed yyyy-MM-dd HH:mm:ss pattern.
                builder.Append("<Property name = \"modified\" type = \"date\">" + single.UpdateTime + "</Property>\n");
                builder.Append(endlabel + "\n");
            }
            return;
        }

        /// <summary>
        /// Writes each playlist as an opening tag with the encoded name, id and modified time, one
        /// &lt;Audio&gt; line per member, and a closing "&lt;/Playlist&gt;\n". The start of the
        /// opening tag must match the keys built in UpdatePlayList and DeletePlayList.
        /// </summary>
        private static void Append(ref StringBuilder builder, List<AudioPlaylistMembers> s)
        {
            if (s == null)
            {
                return;
            }
            foreach (AudioPlaylistMembers single in s)
            {
                builder.Append("<Playlist name=\"" + Base64Encoder.EncodeBase64(single.PlayList.Name) + "\" id=\"" + single.PlayList.Id + "\" modified=\"" + single.PlayList.UpdateTime + "\">\n");
                // A null Members list gives a playlist element with no <Audio> lines rather than
                // an exception.
                if (single.Members != null)
                {
                    foreach (AudioPlaylistMember m in single.Members)
                    {
                        // Each member stores its AudioId as the attribute and its PlayOrder as the
                        // element text.
                        builder.Append("<Audio id = \"" + m.AudioId + "\">" + m.PlayOrder + "</Audio>\n");
                    }
                }
                builder.Append("</Playlist>\n");
            }
            return;
        }

        /// <summary>
        /// Same single-item wrapper as for media, so one app is written exactly as it would be
        /// inside a list.
        /// </summary>
        private static void Append(ref StringBuilder builder, App s, string startlabel, string endlabel)
        {
            List<App> ms = new List<App>();
            ms.Add(s);
            Append(ref builder, ms, startlabel, endlabel);
        }

        /// <summary>
        /// Writes each app with the package property first, which UpdateApp and DeleteApp match on,
        /// CDATA wrapping included; seven more properties follow in fixed order. PackageName, Name,
        /// Description, MetaData and SourceDir must be non-null for GetBytes.
        /// </summary>
        private static void Append(ref StringBuilder builder, List<App> s, string startlabel, string endlabel)
        {
            if (s == null)
            {
                return;
            }
            foreach (App single in s)
            {
                builder.Append(startlabel + "\n");
                builder.Append("<Property name = \"package\" type = \"string\">" + xmlValueBegin + Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(single.PackageName)) + xmlValueEnd + "</Property>\n");
                builder.Append("<Property name = \"name\" type = \"string\">" + xmlValueBegin + Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(single.Name)) + xmlValueEnd + "</Property>\n");
                builder.Append("<Property name = \"desc\" type = \"string\">" + xmlValueBegin + Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(single.Description)) + xmlValueEnd + "</Property>\n");
                builder.Append("<Property name = \"size\" type = \"long\">" + single.Size + "</Property>\n");
                builder.Append("<Property name = \"version\" type = \"string\">" + single.Version + "</Property>\n");
                builder.Append("<Property name = \"metadate\" type = \"string\">" + xmlValueBegin + Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(single.MetaData)) + xmlValueEnd + "</Property>\n");
                builder.Append("<Property name = \"path\" type = \"string\">" + xmlValueBegin + Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(single.SourceDir)) + xmlValueEnd + "</Property>\n");
                builder.Append("<Property name = \"modified\" type = \"date\">" + single.UpdateTime.ToString("yyyy-MM-dd HH:mm:ss") + "</Property>\n");
                builder.Append(endlabel + "\n");
            }
            return;
        }


        #region Photo

        /// <summary>
        /// Writes a blank photo library when none exists: DefaultLibPath set to the user's Pictures
        /// folder, an empty &lt;Photos&gt; section and MaxPhoto 0. Returns false only if writing
        /// throws; an existing file is left as it is.
        /// </summary>
        public static bool WriteBlackXmlToPhotoFile()
        {
            bool result = true;
            FileInfo file = new FileInfo(Constant.PHOTO_LIB_PATH);
            if (!file.Exists)
            {
                StringBuilder builder = new StringBuilder();
                builder.Append(START_HEAD + "\n");
                builder.Append("<Dict>\n");
                builder.Append("<DefaultLibPath>" + Environment.GetFolderPath(Environment.SpecialFolder.MyPictures) + "</DefaultLibPath>\n");
                builder.Append("<Photos>\n</Photos>\n");
                builder.Append("<MaxPhoto>0</MaxPhoto>\n");
                builder.Append("</Dict>\n");

                try
                {

                    FileStream fs = file.Create();
                    StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);

                    sw.Write(builder.ToString());
                    sw.Close();
                    fs.Close();


                }
                catch
                {
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Photo counterpart of UpdateMusic: replaces the &lt;Photo&gt; entry whose id line matches
        /// s.Id, or inserts it before &lt;/Photos&gt; and sets MaxPhoto to s.Id. A missing file is
        /// created with this photo and MaxPhoto 1, and Regular trims the file only after a
        /// replacement.
        /// </summary>
        public static bool UpdatePhoto(BaseMedia s)
        {
            bool result = true;
            FileInfo file = new FileInfo(Constant.PHOTO_LIB_PATH);
            if (!file.Exists)
            {
                StringBuilder builder = new StringBuilder();
                builder.Append(START_HEAD + "\n");
                builder.Append("<Dict>\n");
                builder.Append("<DefaultLibPath>" + Environment.GetFolderPath(Environment.SpecialFolder.MyPictures) + "</DefaultLibPath>\n");
                builder.Append("<Photos>\n");
                List<BaseMedia> newList = new List<BaseMedia>();
                newList.Add(s);
                Append(ref builder, newList, @"<Photo>", @"</Photo>");
                builder.Append("</Photos>\n");
                builder.Append("<MaxPhoto>1</MaxPhoto>\n");
                builder.Append("</Dict>\n");
                try
                {
                    FileStream fs = file.Create();
                    StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);
                    sw.Write(builder.ToString());
                    sw.Close();
                    fs.Close();
                }
                catch
                {
                    result = false;
                }
            }
            else
            {
                FileStream fs = file.Open(FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                bool isAppend = false;
                try
                {
                    byte[] buffer = new byte[fs.Length];
                    int count = 1;
                    int temp = 0;
                    bool isFind = false;
                    string str1 = "";
                    while (count > 0)
                    {
                        count = fs.Read(buffer, 0, buffer.Length);
                        string str = Encoding.UTF8.GetString(buffer, 0, count);
                        // The section opening with its newline starts str1, so every photo entry
                        // lies inside the searched text.
                        int index = str.IndexOf(@"<Photos>" + "\n");
                        if (isFind)
                        {
                            str1 += str;
                            continue;
                        }
                        if (index >= 0)
                        {
                            temp += Encoding.UTF8.GetBytes(str.Substring(0, index)).Length;
                            isFind = true;
                            str1 = str.Substring(index);
                        }
                        else temp += count;
                    }
                    // The key is "<Photo>", a newline and the id Property line as Append writes
                    // them; the closing </Property> keeps id 3 from matching 30.
                    string find = "<Photo>" + "\n" + "<Property name = \"id\" type = \"int\">" + s.Id.ToString() + "</Property>";
                    if (str1.Contains(find))
                    {
                        int index = str1.IndexOf(find);
                        string str = str1.Substring(index);
                        // end sits just past the matched entry's "</Photo>\n": the tag is found
                        // from the match onward and shifted back into str1 by index.
                        int end = str.IndexOf(@"</Photo>") + (@"</Photo>" + "\n").Length + index;
                        StringBuilder stringBuilder = new StringBuilder();
                        Append(ref stringBuilder, s, @"<Photo>", @"</Photo>" + "\n");
                        str1 = str1.Substring(0, index) + stringBuilder.ToString() + str1.Substring(end);
                    }
                    else
                    {
                        isAppend = true;
                        int index = str1.IndexOf(@"</Photos>");
                        StringBuilder stringBuilder = new StringBuilder();
                        Append(ref stringBuilder, s, @"<Photo>", @"</Photo>");
                        // The new photo goes just before </Photos>, and GetPhotoMax sets the
                        // counter in the kept tail to this photo's id.
                        str1 = str1.Substring(0, index) + stringBuilder.ToString() + GetPhotoMax(str1.Substring(index), Convert.ToInt32(s.Id));
                    }

                    fs.Seek(temp, SeekOrigin.Begin);
                    byte[] writedata = Encoding.UTF8.GetBytes(str1);
                    fs.Write(writedata, 0, writedata.Length);
                }
                catch
                {
                    result = false;
                }
                fs.Close();
                if (!isAppend)
                {
                    Regular(Constant.PHOTO_LIB_PATH, Constant.PHOTO_LIB_PATH + ".bak");
                }
            }
            return result;
        }

        /// <summary>
        /// Removes the photo whose id line matches, then always runs Regular while the file exists;
        /// an unknown id leaves the content as it was and still returns true.
        /// </summary>
        public static bool DeletePhoto(int id)
        {
            bool result = true;
            FileInfo file = new FileInfo(Constant.PHOTO_LIB_PATH);
            if (file.Exists)
            {
                FileStream fs = file.Open(FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                try
                {
                    byte[] buffer = new byte[fs.Length];
                    int count = 1;
                    int temp = 0;
                    bool isFind = false;
                    string str1 = "";
                    while (count > 0)
                    {
                        count = fs.Read(buffer, 0, buffer.Length);
                        string str = Encoding.UTF8.GetString(buffer, 0, count);
                        int index = str.IndexOf(@"<Photos>");
                        if (isFind)
                        {
                            str1 += str;
                            continue;
                        }
                        if (index >= 0)
                        {
                            temp += Encoding.UTF8.GetBytes(str.Substring(0, index)).Length;
                            isFind = true;
                            str1 = str.Substring(index);
                        }
                        else temp += count;
                    }
                    string find = "<Photo>" + "\n" + "<Property name = \"id\" type = \"int\">" + id.ToString() + "</Property>";
                    if (str1.Contains(find))
                    {
                        int index = str1.IndexOf(find);
                        string str = str1.Substring(index);
                        int end = str.IndexOf(@"</Photo>") + (@"</Photo>" + "\n").Length + index;
                        str1 = str1.Substring(0, index) + str1.Substring(end);
                    }
                    StringBuilder stringBuilder = new StringBuilder();
                    stringBuilder.Append(str1);
                    fs.Seek(temp, SeekOrigin.Begin);
                    byte[] writedata = Encoding.UTF8.GetBytes(stringBuilder.ToString());
                    fs.Write(writedata, 0, writedata.Length);
                }
                catch
                {
                    result = false;
                }
                fs.Close();
                Regular(Constant.PHOTO_LIB_PATH, Constant.PHOTO_LIB_PATH + ".bak");
            }
            return result;
        }

        /// <summary>
        /// Inserts photos just before &lt;/Photos&gt; by overwriting from that byte offset, with
        /// MaxPhoto in the kept tail set to maxId. A null list changes nothing; a missing file is
        /// handed to AddNewPhotoMediaToXml.
        /// </summary>
        public static bool AppendBasePhotoMediaToXml(List<BaseMedia> s, int maxId)
        {
            bool result = true;
            if (s == null)
            {
                return result;
            }
            FileInfo file = new FileInfo(Constant.PHOTO_LIB_PATH);
            if (file.Exists)
            {
                FileStream fs = file.Open(FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                try
                {
                    byte[] buffer = new byte[fs.Length];
                    int count = 1;
                    int temp = 0;
                    bool isFind = false;
                    string str1 = "";
                    while (count > 0)
                    {
                        count = fs.Read(buffer, 0, buffer.Length);
                        string str = Encoding.UTF8.GetString(buffer, 0, count);
                        int index = str.IndexOf(@"</Photos>");
                        if (isFind)
                        {
                            str1 += str;
                            continue;
                        }
                        if (index >= 0)
                        {
                            temp += Encoding.UTF8.GetBytes(str.Substring(0, index)).Length;
                            isFind = true;
                            str1 = str.Substring(index);
                        }
                        else temp += count;
                    }
                    // The tail from </Photos> holds MaxPhoto and the closing </Dict>; only the
                    // counter value changes.
                    str1 = GetPhotoMax(str1, maxId);

                    StringBuilder stringBuilder = new StringBuilder();
                    Append(ref stringBuilder, s, @"<Photo>", @"</Photo>");

                    stringBuilder.Append(str1);
                    fs.Seek(temp, SeekOrigin.Begin);
                    byte[] writedata = Encoding.UTF8.GetBytes(stringBuilder.ToString());
                    fs.Write(writedata, 0, writedata.Length);
                }
                catch
                {
                    result = false;
                }
                fs.Close();
            }
            else
            {
                result = AddNewPhotoMediaToXml(file, s, maxId);
            }
            return result;
        }

        /// <summary>
        /// Writes a full photo library with the given entries and MaxPhoto set to maxId, replacing
        /// any file at the path.
        /// </summary>
        private static bool AddNewPhotoMediaToXml(FileInfo file, List<BaseMedia> s, int maxId)
        {
            bool result = true;
            if (s == null)
            {
                return result;
            }
            StringBuilder builder = new StringBuilder();
            builder.Append(START_HEAD + "\n");
            builder.Append("<Dict>\n");
            builder.Append("<DefaultLibPath>" + Environment.GetFolderPath(Environment.SpecialFolder.MyPictures) + "</DefaultLibPath>\n");
            builder.Append("<Photos>\n");
            Append(ref builder, s, @"<Photo>", @"</Photo>");
            builder.Append("</Photos>\n");
            builder.Append("<MaxPhoto>" + maxId.ToString() + "</MaxPhoto>\n");
            builder.Append("</Dict>");
            try
            {
                FileStream fs = file.Create();
                StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);
                sw.Write(builder.ToString());
                sw.Close();
                fs.Close();
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Replaces all entries between "&lt;Photos&gt;\n" and "&lt;/Photos&gt;\n" and sets
        /// MaxPhoto to maxId. A null list becomes empty and so clears the section, unlike
        /// UpdateBaseMusicMedia, which returns on null. The file is copied to .bak and recreated,
        /// and RestoreBackup puts the copy back if writing fails.
        /// </summary>
        public static bool UpdateBasePhotoMedia(List<BaseMedia> s, int maxId)
        {
            bool result = true;
            if (s == null)
            {
                s = new List<BaseMedia>();
            }
            FileInfo file = new FileInfo(Constant.PHOTO_LIB_PATH);
            if (file.Exists)
            {
                string str = File.ReadAllText(Constant.PHOTO_LIB_PATH, Encoding.UTF8);
                int start = str.IndexOf(@"<Photos>" + "\n") + (@"<Photos>" + "\n").Length;
                int end = str.IndexOf(@"</Photos>" + "\n");
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.Append(str.Substring(0, start));
                Append(ref stringBuilder, s, @"<Photo>", @"</Photo>");
                stringBuilder.Append(GetPhotoMax(str.Substring(end), maxId));

                file.CopyTo(Constant.PHOTO_LIB_PATH + ".bak", true);
                file.Delete();
                FileStream fs = null;
                try
                {

                    fs = file.Create();
                    StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);
                    sw.Write(stringBuilder.ToString());
                    sw.Close();
                    fs.Close();
                }
                catch
                {
                    RestoreBackup(fs, Constant.PHOTO_LIB_PATH);
                    result = false;
                }
            }
            else
            {
                result = AddNewPhotoMediaToXml(file, s, maxId);
            }
            return result;
        }

        /// <summary>
        /// Reads MaxPhoto; if the photo file is missing, GetMax writes the blank photo skeleton and
        /// returns 0.
        /// </summary>
        public static int GetPhotoMax()
        {
            return GetMax(@"<MaxPhoto>", @"</MaxPhoto>", Constant.PHOTO_LIB_PATH);
        }

        /// <summary>
        /// MaxPhoto counterpart of GetTrackMax, returning null when &lt;/MaxPhoto&gt; is absent.
        /// </summary>
        private static string GetPhotoMax(string s, int n)
        {
            try
            {
                int start = s.IndexOf(@"<MaxPhoto>") + (@"<MaxPhoto>").Length;
                int end = s.IndexOf(@"</MaxPhoto>");
                return s.Substring(0, start) + n.ToString() + s.Substring(end);
            }
            catch
            {
            }
            return null;
        }

        #endregion

        #region App

        /// <summary>
        /// Writes a blank app library with DefaultLibPath from Constant.APP_DEFAULT_DIR and an
        /// empty &lt;Apps&gt; section. App files carry no Max counter, and the app methods return
        /// void, so callers get no success flag.
        /// </summary>
        public static void WriteBlackXmlToAppFile()
        {
            FileInfo file = new FileInfo(Constant.APP_LIB_PATH);
            if (!file.Exists)
            {
                StringBuilder builder = new StringBuilder();
                builder.Append(START_HEAD + "\n");
                builder.Append("<Dict>\n");
                builder.Append("<DefaultLibPath>" + Constant.APP_DEFAULT_DIR + "</DefaultLibPath>\n");
                builder.Append("<Apps>\n</Apps>\n");
                builder.Append("</Dict>\n");

                try
                {

                    FileStream fs = file.Create();
                    StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);

                    sw.Write(builder.ToString());
                    sw.Close();
                    fs.Close();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Writes one app, matched by package name: a match is replaced in place and followed by
        /// Regular, otherwise the app is added before &lt;/Apps&gt;. A missing file is created with
        /// just this app.
        /// </summary>
        public static void UpdateApp(App s)
        {
            FileInfo file = new FileInfo(Constant.APP_LIB_PATH);
            if (!file.Exists)
            {
                StringBuilder builder = new StringBuilder();
                builder.Append(START_HEAD + "\n");
                builder.Append("<Dict>\n");
                builder.Append("<DefaultLibPath>" + Constant.APP_DEFAULT_DIR + "</DefaultLibPath>\n");
                builder.Append("<Apps>\n");
                Append(ref builder, s, @"<App>", @"</App>");
                builder.Append("</Apps>\n");
                builder.Append("</Dict>\n");

                try
                {

                    FileStream fs = file.Create();
                    StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);

                    sw.Write(builder.ToString());
                    sw.Close();
                    fs.Close();
                }
                catch
                {
                }
            }
            else
            {
                FileStream fs = file.Open(FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                bool isAppend = false;
                try
                {
                    byte[] buffer = new byte[fs.Length];
                    int count = 1;
                    int temp = 0;
                    bool isFind = false;
                    string str1 = "";
                    while (count > 0)
                    {
                        count = fs.Read(buffer, 0, buffer.Length);
                        string str = Encoding.UTF8.GetString(buffer, 0, count);
                        // Marker is the section opening with its newline, so the package search
                        // covers every app entry.
                        int index = str.IndexOf(@"<Apps>" + "\n");
                        if (isFind)
                        {
                            str1 += str;
                            continue;
                        }
                        if (index >= 0)
                        {
                            temp += Encoding.UTF8.GetBytes(str.Substring(0, index)).Length;
                            isFind = true;
                            str1 = str.Substring(index);
                        }
                        else temp += count;
                    }
                    // The key repeats the package Property line exactly as Append writes it, CDATA
                    // markers included. Because it runs through the closing markers and
                    // </Property>, a package a.b cannot match the entry for a.bc.
                    string find = "<App>" + "\n" + "<Property name = \"package\" type = \"string\">" + xmlValueBegin + Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(s.PackageName)) + xmlValueEnd +"</Property>";
                    if (str1.Contains(find))
                    {
                        int index = str1.IndexOf(find);
                        string str = str1.Substring(index);
                        // end is just past the matched app's "</App>\n", computed from the match
                        // onward and shifted back into str1 by index.
                        int end = str.IndexOf(@"</App>") + (@"</App>" + "\n").Length + index;
                        StringBuilder stringBuilder = new StringBuilder();
                        Append(ref stringBuilder, s, @"<App>", @"</App>" + "\n");
                        str1 = str1.Substring(0, index) + stringBuilder.ToString() + str1.Substring(end);
                    }
                    else
                    {
                        isAppend = true;
                        int index = str1.IndexOf(@"</Apps>");
                        StringBuilder stringBuilder = new StringBuilder();
                        Append(ref stringBuilder, s, @"<App>", @"</App>");
                        // Apps have no counter, so the tail from </Apps> is kept as it is.
                        str1 = str1.Substring(0, index) + stringBuilder.ToString() + str1.Substring(index);
                    }

                    fs.Seek(temp, SeekOrigin.Begin);
                    byte[] writedata = Encoding.UTF8.GetBytes(str1);
                    fs.Write(writedata, 0, writedata.Length);
                }
                catch
                {
                }
                fs.Close();
                // Only the replace branch can shrink the tail, so Regular runs only then.
                if (!isAppend)
                {
                    Regular(Constant.APP_LIB_PATH, Constant.APP_LIB_PATH + ".bak");
                }
            }
        }

        /// <summary>
        /// Removes the app with this package name, then trims leftovers with Regular. An unknown
        /// name leaves the content unchanged; a missing file means nothing is done.
        /// </summary>
        public static void DeleteApp(string pkgName)
        {
            FileInfo file = new FileInfo(Constant.APP_LIB_PATH);
            if (file.Exists)
            {
                FileStream fs = file.Open(FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                try
                {
                    byte[] buffer = new byte[fs.Length];
                    int count = 1;
                    int temp = 0;
                    bool isFind = false;
                    string str1 = "";
                    while (count > 0)
                    {
                        count = fs.Read(buffer, 0, buffer.Length);
                        string str = Encoding.UTF8.GetString(buffer, 0, count);
                        int index = str.IndexOf(@"<Apps>");
                        if (isFind)
                        {
                            str1 += str;
                            continue;
                        }
                        if (index >= 0)
                        {
                            temp += Encoding.UTF8.GetBytes(str.Substring(0, index)).Length;
                            isFind = true;
                            str1 = str.Substring(index);
                        }
                        else temp += count;
                    }
                    string find = "<App>" + "\n" + "<Property name = \"package\" type = \"string\">" + xmlValueBegin + Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(pkgName)) + xmlValueEnd + "</Property>";
                    if (str1.Contains(find))
                    {
                        int index = str1.IndexOf(find);
                        string str = str1.Substring(index);
                        // The removed span runs from the <App> line through "</App>\n", so the
                        // next entry moves up with no blank line left.
                        int end = str.IndexOf(@"</App>") + (@"</App>" + "\n").Length + index;
                        str1 = str1.Substring(0, index) + str1.Substring(end);
                    }
                    StringBuilder stringBuilder = new StringBuilder();
                    stringBuilder.Append(str1);
                    fs.Seek(temp, SeekOrigin.Begin);
                    byte[] writedata = Encoding.UTF8.GetBytes(stringBuilder.ToString());
                    fs.Write(writedata, 0, writedata.Length);
                }
                catch
                {
                }
                fs.Close();
                Regular(Constant.APP_LIB_PATH, Constant.APP_LIB_PATH + ".bak");
            }
        }

        /// <summary>
        /// Adds apps before &lt;/Apps&gt; by overwriting from that byte offset; no duplicate check
        /// is made on package names. A null list does nothing; a missing file is created by
        /// AddNewAppToXml.
        /// </summary>
        public static void AppendAppToXml(List<App> s)
        {
            if (s == null)
            {
                return;
            }
            FileInfo file = new FileInfo(Constant.APP_LIB_PATH);
            if (file.Exists)
            {
                FileStream fs = file.Open(FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                try
                {
                    byte[] buffer = new byte[fs.Length];
                    int count = 1;
                    int temp = 0;
                    bool isFind = false;
                    string str1 = "";
                    while (count > 0)
                    {
                        count = fs.Read(buffer, 0, buffer.Length);
                        string str = Encoding.UTF8.GetString(buffer, 0, count);
                        int index = str.IndexOf(@"</Apps>");
                        if (isFind)
                        {
                            str1 += str;
                            continue;
                        }
                        if (index >= 0)
                        {
                            temp += Encoding.UTF8.GetBytes(str.Substring(0, index)).Length;
                            isFind = true;
                            str1 = str.Substring(index);
                        }
                        else temp += count;
                    }
                    StringBuilder stringBuilder = new StringBuilder();
                    Append(ref stringBuilder, s, @"<App>", @"</App>");

                    // The new text is the entries followed by the unchanged old tail, so it is
                    // longer than what it overwrites and needs no Regular.
                    stringBuilder.Append(str1);
                    fs.Seek(temp, SeekOrigin.Begin);
                    byte[] writedata = Encoding.UTF8.GetBytes(stringBuilder.ToString());
                    fs.Write(writedata, 0, writedata.Length);
                }
                catch
                {
                }
                fs.Close();
            }
            else
            {
                AddNewAppToXml(file, s);
            }
        }

        /// <summary>
        /// Writes a complete app library with the given apps, replacing any file at the path; a
        /// write failure is swallowed.
        /// </summary>
        private static void AddNewAppToXml(FileInfo file, List<App> s)
        {
            if (s == null)
            {
                return;
            }
            StringBuilder builder = new StringBuilder();
            builder.Append(START_HEAD + "\n");
            builder.Append("<Dict>\n");
            builder.Append("<DefaultLibPath>" + Constant.APP_DEFAULT_DIR + "</DefaultLibPath>\n");
            builder.Append("<Apps>\n");
            Append(ref builder, s, @"<App>", @"</App>");
            builder.Append("</Apps>\n");
            builder.Append("</Dict>");
            try
            {
                FileStream fs = file.Create();
                StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);
                sw.Write(builder.ToString());
                sw.Close();
                fs.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Replaces every app between "&lt;Apps&gt;\n" and "&lt;/Apps&gt;\n" with the list, null
        /// meaning empty, after copying the file to .bak. If creating the new file fails,
        /// RestoreBackup puts the copy back; a missing file is created with the list.
        /// </summary>
        public static void UpdateApp(List<App> s)
        {
            if (s == null)
            {
                s = new List<App>();
            }
            FileInfo file = new FileInfo(Constant.APP_LIB_PATH);
            if (file.Exists)
            {
                string str = File.ReadAllText(Constant.APP_LIB_PATH, Encoding.UTF8);
                int start = str.IndexOf(@"<Apps>" + "\n") + (@"<Apps>" + "\n").Length;
                int end = str.IndexOf(@"</Apps>" + "\n");
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.Append(str.Substring(0, start));
                Append(ref stringBuilder, s, @"<App>", @"</App>");
                // The tail from "</Apps>\n" is kept unchanged because app files have no counter to
                // update.
                stringBuilder.Append(str.Substring(end));

                file.CopyTo(Constant.APP_LIB_PATH + ".bak", true);
                file.Delete();
                FileStream fs = null;
                try
                {

                    fs = file.Create();
                    StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);
                    sw.Write(stringBuilder.ToString());
                    sw.Close();
                    fs.Close();
                }
                catch
                {
                    RestoreBackup(fs, Constant.APP_LIB_PATH);
                }
            }
            else
            {
                AddNewAppToXml(file, s);
            }
        }

        #endregion

        #region Videos
        /// <summary>
        /// Writes a blank video library: DefaultLibPath from Constant.VIDEO_DEFAULT_DIR, an empty
        /// &lt;Videos&gt; section and MaxVideo 0. Returns false only if writing throws.
        /// </summary>
        public static bool WriteBlackXmlToVideoFile()
        {
            bool result = true;
            FileInfo file = new FileInfo(Constant.VIDEO_LIB_PATH);
            if (!file.Exists)
            {
                StringBuilder builder = new StringBuilder();
                builder.Append(START_HEAD + "\n");
                builder.Append("<Dict>\n");
                builder.Append("<DefaultLibPath>" + Constant.VIDEO_DEFAULT_DIR + "</DefaultLibPath>\n");
                builder.Append("<Videos>\n</Videos>\n");
                builder.Append("<MaxVideo>0</MaxVideo>\n");
                builder.Append("</Dict>\n");

                try
                {

                    FileStream fs = file.Create();
                    StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);

                    sw.Write(builder.ToString());
                    sw.Close();
                    fs.Close();
                }
                catch
                {
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Video counterpart of UpdateMusic, using &lt;Video&gt; entries and MaxVideo: an id match
        /// is replaced and followed by Regular, otherwise the entry is inserted before
        /// &lt;/Videos&gt; and MaxVideo becomes s.Id. A missing file is created with this video and
        /// MaxVideo 1.
        /// </summary>
        public static bool UpdateVideo(BaseMedia s)
        {
            bool result = true;
            FileInfo file = new FileInfo(Constant.VIDEO_LIB_PATH);
            if (!file.Exists)
            {
                StringBuilder builder = new StringBuilder();
                builder.Append(START_HEAD + "\n");
                builder.Append("<Dict>\n");
                builder.Append("<DefaultLibPath>" + Constant.VIDEO_DEFAULT_DIR + "</DefaultLibPath>\n");
                builder.Append("<Videos>\n");
                List<BaseMedia> newList = new List<BaseMedia>();
                newList.Add(s);
                Append(ref builder, newList, @"<Video>", @"</Video>");
                builder.Append("</Videos>\n");
                builder.Append("<MaxVideo>1</MaxVideo>\n");
                builder.Append("</Dict>\n");
                try
                {
                    FileStream fs = file.Create();
                    StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);
                    sw.Write(builder.ToString());
                    sw.Close();
                    fs.Close();
                }
                catch
                {
                    result = false;
                }
            }
            else
            {
                FileStream fs = file.Open(FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                bool isAppend = false;
                try
                {
                    byte[] buffer = new byte[fs.Length];
                    int count = 1;
                    int temp = 0;
                    bool isFind = false;
                    string str1 = "";
                    while (count > 0)
                    {
                        count = fs.Read(buffer, 0, buffer.Length);
                        string str = Encoding.UTF8.GetString(buffer, 0, count);
                        int index = str.IndexOf(@"<Videos>" + "\n");
                        if (isFind)
                        {
                            str1 += str;
                            continue;
                        }
                        if (index >= 0)
                        {
                            temp += Encoding.UTF8.GetBytes(str.Substring(0, index)).Length;
                            isFind = true;
                            str1 = str.Substring(index);
                        }
                        else temp += count;
                    }
                    // The key is "<Video>", a newline and the id Property line with its closing
                    // tag, so only an exact id matches.
                    string find = "<Video>" + "\n" + "<Property name = \"id\" type = \"int\">" + s.Id.ToString() + "</Property>";
                    if (str1.Contains(find))
                    {
                        int index = str1.IndexOf(find);
                        string str = str1.Substring(index);
                        int end = str.IndexOf(@"</Video>") + (@"</Video>" + "\n").Length + index;
                        StringBuilder stringBuilder = new StringBuilder();
                        Append(ref stringBuilder, s, @"<Video>", @"</Video>" + "\n");
                        str1 = str1.Substring(0, index) + stringBuilder.ToString() + str1.Substring(end);
                    }
                    else
                    {
                        isAppend = true;
                        int index = str1.IndexOf(@"</Videos>");
                        StringBuilder stringBuilder = new StringBuilder();
                        Append(ref stringBuilder, s, @"<Video>", @"</Video>");
                        str1 = str1.Substring(0, index) + stringBuilder.ToString() + GetVideoMax(str1.Substring(index), Convert.ToInt32(s.Id));
                    }

                    fs.Seek(temp, SeekOrigin.Begin);
                    byte[] writedata = Encoding.UTF8.GetBytes(str1);
                    fs.Write(writedata, 0, writedata.Length);
                }
                catch
                {
                    result = false;
                }
                fs.Close();
                if (!isAppend)
                {
                    Regular(Constant.VIDEO_LIB_PATH, Constant.VIDEO_LIB_PATH + ".bak");
                }
            }
            return result;
        }

        /// <summary>
        /// Removes the &lt;Video&gt; entry with this id and runs Regular; same return rules as
        /// DeleteMusic.
        /// </summary>
        public static bool DeleteVideo(int id)
        {
            bool result = true;
            FileInfo file = new FileInfo(Constant.VIDEO_LIB_PATH);
            if (file.Exists)
            {
                FileStream fs = file.Open(FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                try
                {
                    byte[] buffer = new byte[fs.Length];
                    int count = 1;
                    int temp = 0;
                    bool isFind = false;
                    string str1 = "";
                    while (count > 0)
                    {
                        count = fs.Read(buffer, 0, buffer.Length);
                        string str = Encoding.UTF8.GetString(buffer, 0, count);
                        int index = str.IndexOf(@"<Videos>");
                        if (isFind)
                        {
                            str1 += str;
                            continue;
                        }
                        if (index >= 0)
                        {
                            temp += Encoding.UTF8.GetBytes(str.Substring(0, index)).Length;
                            isFind = true;
                            str1 = str.Substring(index);
                        }
                        else temp += count;
                    }
                    string find = "<Video>" + "\n" + "<Property name = \"id\" type = \"int\">" + id.ToString() + "</Property>";
                    if (str1.Contains(find))
                    {
                        int index = str1.IndexOf(find);
                        string str = str1.Substring(index);
                        int end = str.IndexOf(@"</Video>") + (@"</Video>" + "\n").Length + index;
                        str1 = str1.Substring(0, index) + str1.Substring(end);
                    }
                    StringBuilder stringBuilder = new StringBuilder();
                    stringBuilder.Append(str1);
                    fs.Seek(temp, SeekOrigin.Begin);
                    byte[] writedata = Encoding.UTF8.GetBytes(stringBuilder.ToString());
                    fs.Write(writedata, 0, writedata.Length);
                }
                catch
                {
                    result = false;
                }
                fs.Close();
                Regular(Constant.VIDEO_LIB_PATH, Constant.VIDEO_LIB_PATH + ".bak");
            }
            return result;
        }

        /// <summary>
        /// Appends videos before &lt;/Videos&gt; and sets MaxVideo to maxId in the kept tail; a
        /// null list changes nothing and a missing file goes to AddNewVideoMediaToXml.
        /// </summary>
        public static bool AppendBaseVideoMediaToXml(List<BaseMedia> s, int maxId)
        {
            bool result = true;
            if (s == null)
            {
                return result;
            }
            FileInfo file = new FileInfo(Constant.VIDEO_LIB_PATH);
            if (file.Exists)
            {
                FileStream fs = file.Open(FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                try
                {
                    byte[] buffer = new byte[fs.Length];
                    int count = 1;
                    int temp = 0;
                    bool isFind = false;
                    string str1 = "";
                    while (count > 0)
                    {
                        count = fs.Read(buffer, 0, buffer.Length);
                        string str = Encoding.UTF8.GetString(buffer, 0, count);
                        int index = str.IndexOf(@"</Videos>");
                        if (isFind)
                        {
                            str1 += str;
                            continue;
                        }
                        if (index >= 0)
                        {
                            temp += Encoding.UTF8.GetBytes(str.Substring(0, index)).Length;
                            isFind = true;
                            str1 = str.Substring(index);
                        }
                        else temp += count;
                    }
                    str1 = GetVideoMax(str1, maxId);

                    StringBuilder stringBuilder = new StringBuilder();
                    Append(ref stringBuilder, s, @"<Video>", @"</Video>");

                    stringBuilder.Append(str1);
                    fs.Seek(temp, SeekOrigin.Begin);
                    byte[] writedata = Encoding.UTF8.GetBytes(stringBuilder.ToString());
                    fs.Write(writedata, 0, writedata.Length);
                }
                catch
                {
                    result = false;
                }
                fs.Close();
            }
            else
            {
                result = AddNewVideoMediaToXml(file, s, maxId);
            }
            return result;
        }

        /// <summary>
        /// Writes a full video library with these entries and MaxVideo set to maxId, replacing any
        /// file at the path.
        /// </summary>
        private static bool AddNewVideoMediaToXml(FileInfo file, List<BaseMedia> s, int maxId)
        {
            bool result = true;
            if (s == null)
            {
                return result;
            }
            StringBuilder builder = new StringBuilder();
            builder.Append(START_HEAD + "\n");
            builder.Append("<Dict>\n");
            builder.Append("<DefaultLibPath>" + Constant.VIDEO_DEFAULT_DIR + "</DefaultLibPath>\n");
            builder.Append("<Videos>\n");
            Append(ref builder, s, @"<Video>", @"</Video>");
            builder.Append("</Videos>\n");
            builder.Append("<MaxVideo>" + maxId.ToString() + "</MaxVideo>\n");
            builder.Append("</Dict>");
            try
            {
                FileStream fs = file.Create();
                StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);
                sw.Write(builder.ToString());
                sw.Close();
                fs.Close();
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Replaces the whole &lt;Videos&gt; section and MaxVideo after a .bak copy; null becomes
        /// an empty list, so it clears the section. RestoreBackup puts the copy back if writing
        /// fails.
        /// </summary>
        public static bool UpdateBaseVideoMedia(List<BaseMedia> s, int maxId)
        {
            bool result = true;
            if (s == null)
            {
                s = new List<BaseMedia>();
            }
            FileInfo file = new FileInfo(Constant.VIDEO_LIB_PATH);
            if (file.Exists)
            {
                string str = File.ReadAllText(Constant.VIDEO_LIB_PATH, Encoding.UTF8);
                int start = str.IndexOf(@"<Videos>" + "\n") + (@"<Videos>" + "\n").Length;
                int end = str.IndexOf(@"</Videos>" + "\n");
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.Append(str.Substring(0, start));
                Append(ref stringBuilder, s, @"<Video>", @"</Video>");
                stringBuilder.Append(GetVideoMax(str.Substring(end), maxId));

                file.CopyTo(Constant.VIDEO_LIB_PATH + ".bak", true);
                file.Delete();
                FileStream fs = null;
                try
                {

                    fs = file.Create();
                    StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);
                    sw.Write(stringBuilder.ToString());
                    sw.Close();
                    fs.Close();
                }
                catch
                {
                    RestoreBackup(fs, Constant.VIDEO_LIB_PATH);
                    result = false;
                }
            }
            else
            {
                result = AddNewVideoMediaToXml(file, s, maxId);
            }
            return result;
        }

        /// <summary>
        /// Reads MaxVideo from the video file through GetMax.
        /// </summary>
        public static int GetVideoMax()
        {
            return GetMax(@"<MaxVideo>", @"</MaxVideo>", Constant.VIDEO_LIB_PATH);
        }

        /// <summary>
        /// MaxVideo counterpart of GetTrackMax, returning null when &lt;/MaxVideo&gt; is absent.
        /// </summary>
        private static string GetVideoMax(string s, int n)
        {
            try
            {
                int start = s.IndexOf(@"<MaxVideo>") + (@"<MaxVideo>").Length;
                int end = s.IndexOf(@"</MaxVideo>");
                return s.Substring(0, start) + n.ToString() + s.Substring(end);
            }
            catch
            {
            }
            return null;
        }

        #endregion

        #region Photo Synchronize

        /// <summary>
        /// Photo sync records live in one file per device, named by deviceId under a fixed
        /// subfolder of the Pictures folder; this adds items to that file without the playlist
        /// flag.
        /// </summary>
        public static bool AppendPhotoSyncInfo(string deviceId, List<SyncInfo> s)
        {
            string syncPath = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures)
                + "\\Mobisynapse\\" + deviceId;
            return AppendSyncInfo(deviceId, s, syncPath);
        }

        /// <summary>
        /// Replaces the photo sync file for deviceId with exactly the given items, keeping the old
        /// one as .bak.
        /// </summary>
        public static bool ReWritePhotoSyncInfo(string deviceId, List<SyncInfo> s)
        {
            string syncPath = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures)
                + "\\Mobisynapse\\" + deviceId;
            return ReWriteSyncInfo(deviceId, s, syncPath);
        }
        #endregion

        #region Video Synchronize

        /// <summary>
        /// The video sync file is Constant.VIDEO_SYNC_PATH combined with deviceId; items are added
        /// to it without the playlist flag.
        /// </summary>
        public static bool AppendVideoSyncInfo(string deviceId, List<SyncInfo> s)
        {
            string syncPath = Path.Combine(Constant.VIDEO_SYNC_PATH, deviceId);
            return AppendSyncInfo(deviceId, s, syncPath);
        }

        /// <summary>
        /// Rewrites the per-device video sync file with only the given items, after copying the old
        /// one to .bak.
        /// </summary>
        public static bool ReWriteVideoSyncInfo(string deviceId, List<SyncInfo> s)
        {
            string syncPath = Path.Combine(Constant.VIDEO_SYNC_PATH, deviceId);
            return ReWriteSyncInfo(deviceId, s, syncPath);
        }

        #endregion

        #region Music Synchronize
        /// <summary>
        /// Adds music sync items to a per-device file under a subfolder of the Music folder; the
        /// items carry no isplaylist property.
        /// </summary>
        public static bool AppendMusicSyncInfo(string deviceId, List<SyncInfo> s)
        {
            string syncPath = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic)
                + "\\Brinovan\\" + deviceId;
            return AppendSyncInfo(deviceId, s, syncPath);
        }

        /// <summary>
        /// Rewrites a per-device music sync file with the given items, none of them flagged as
        /// playlists.
        /// </summary>
        public static bool ReWriteMusicSyncInfo(string deviceId, List<SyncInfo> s)
        {
            string syncPath = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic)
                + "\\Mobisynapse\\" + deviceId;
            return ReWriteSyncInfo(deviceId, s, syncPath);
        }

        public static bool AppendPlaylistSyncInfo(string deviceId, List<SyncInfo> s)
        {
            // Same file as AppendMusicSyncInfo, so playlist records and track records share it and
            // are told apart by the isplaylist property set on each item added here.
            string syncPath = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic) + "\\Brinovan\\" + deviceId;
            return AppendSyncInfo(deviceId, s, syncPath, true);
        }

        public static bool ReWritePlaylistSyncInfo(string deviceId, List<SyncInfo> s)
        {
            // Rewrites that shared file with only playlist-flagged items, so any track records it
            // held are dropped.
            string syncPath = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic) + "\\Brinovan\\" + deviceId;
            return ReWriteSyncInfo(deviceId, s, syncPath, true);
        }

        // music and playlist
        public static bool ReWriteMusicSyncInfo(string deviceId, List<SyncInfo> s, int n)
        {

            // Rewrites the file from one list in which the first n items are tracks and the rest
            // are playlists; the int overload of ReWriteSyncInfo flags every item after position
            // n.
            string syncPath = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic)
                + "\\Mobisynapse\\" + deviceId;
            return ReWriteSyncInfo(deviceId, s, syncPath, n);
        }

        #endregion

        //store the apps' info which are from moblie phone 
        #region App

        public static void AppendAppInfoFromDevice(string deviceId, List<SyncInfo> s)
        {
            // Device app records are stored per device under Constant.APP_SYNC_PATH and added as
            // SyncInfo items through the same code path as media sync.
            string syncPath = Path.Combine(Constant.APP_SYNC_PATH, deviceId);
            AppendSyncInfo(deviceId, s, syncPath);
        }

        /// <summary>
        /// Replaces the device's app file with one &lt;Item&gt; per string after copying the old
        /// file to .bak; a null list does nothing. Errors are swallowed and nothing is returned.
        /// </summary>
        public static void ReWriteAppInfoFromDevice(string deviceId, List<string> s)
        {
            string syncPath = Path.Combine(Constant.APP_SYNC_PATH, deviceId);
            if (s == null)
            {
                return;
            }
            FileInfo file = new FileInfo(syncPath);
            if (file.Exists)
            {
                try
                {
                    file.CopyTo(syncPath + ".bak", true);
                    file.Delete();
                    WriteNewApps(file, s);
                }
                catch
                {
                }
            }
            else WriteNewApps(file, s);
        }

        /// <summary>
        /// Adds string items just before &lt;/Dict&gt; of a device app file by overwriting from
        /// that byte offset; a missing file is written fresh by WriteNewApps.
        /// </summary>
        private static void AppendAppInfo(string deviceId, List<string> s, string syncPath)
        {
            if (s == null)
            {
                return;
            }
            FileInfo file = new FileInfo(syncPath);
            if (file.Exists)
            {
                FileStream fs = file.Open(FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                try
                {
                    byte[] buffer = new byte[fs.Length];
                    int count = 1;
                    int temp = 0;
                    bool isFind = false;
                    string str1 = "";
                    while (count > 0)
                    {
                        count = fs.Read(buffer, 0, buffer.Length);
                        string str = Encoding.UTF8.GetString(buffer, 0, count);
                        // The marker is the root's closing tag, because these files have no
                        // section element and items sit directly under <Dict>.
                        int index = str.IndexOf(@"</Dict>");
                        if (isFind)
                        {
                            str1 += str;
                            continue;
                        }
                        if (index >= 0)
                        {
                            temp += Encoding.UTF8.GetBytes(str.Substring(0, index)).Length;
                            isFind = true;
                            str1 = str.Substring(index);
                        }
                        else temp += count;
                    }

                    StringBuilder stringBuilder = new StringBuilder();
                    Append(ref stringBuilder, s, @"<Item>", @"</Item>");

                    stringBuilder.Append(str1);
                    fs.Seek(temp, SeekOrigin.Begin);
                    byte[] writedata = Encoding.UTF8.GetBytes(stringBuilder.ToString());
                    fs.Write(writedata, 0, writedata.Length);
                }
                catch
                {
                }
                fs.Close();
            }
            else WriteNewApps(file, s);
        }

        /// <summary>
        /// Writes each string as a single line, an &lt;Item&gt; with the value in CDATA; a null
        /// string makes GetBytes throw.
        /// </summary>
        private static void Append(ref StringBuilder builder, List<string> s, string startlabel, string endlabel)
        {
            if (s == null)
            {
                return;
            }
            foreach (string single in s)
            {
                builder.Append(startlabel + xmlValueBegin + Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(single)) + xmlValueEnd + endlabel + "\n");
            }
            return;
        }

        /// <summary>
        /// Writes the declaration, &lt;Dict&gt;, the items and &lt;/Dict&gt;, with no
        /// DefaultLibPath; Create replaces any file at the path and failures are ignored.
        /// </summary>
        private static void WriteNewApps(FileInfo file, List<string> s)
        {
            if (s == null)
            {
                return;
            }
            StringBuilder builder = new StringBuilder();
            builder.Append(START_HEAD + "\n");
            builder.Append("<Dict>\n");
            Append(ref builder, s, @"<Item>", @"</Item>");
            builder.Append("</Dict>");
            try
            {

                FileStream fs = file.Create();
                StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);
                sw.Write(builder.ToString());
                sw.Close();
                fs.Close();
            }
            catch { }
        }

        #endregion

        #region  SyncInfo

        /// <summary>
        /// Defaults to unflagged items; the bool overload does the work.
        /// </summary>
        private static bool AppendSyncInfo(string deviceId, List<SyncInfo> s, string syncPath)
        {
            return AppendSyncInfo(deviceId, s, syncPath, false);
        }

        /// <summary>
        /// Inserts items before the closing &lt;/Dict&gt; by overwriting from its byte offset,
        /// using the same read, count and seek steps as the library appends. The new text is the
        /// items followed by the unchanged tail, so it never shrinks and no trimming is needed. A
        /// null list returns true unchanged; a missing file is created by WriteNewSync.
        /// </summary>
        private static bool AppendSyncInfo(string deviceId, List<SyncInfo> s, string syncPath, bool isPlaylist)
        {
            bool result = true;
            if (s == null)
            {
                return result;
            }
            FileInfo file = new FileInfo(syncPath);
            if (file.Exists)
            {
                FileStream fs = file.Open(FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                try
                {
                    byte[] buffer = new byte[fs.Length];
                    int count = 1;
                    int temp = 0;
                    bool isFind = false;
                    string str1 = "";
                    while (count > 0)
                    {
                        count = fs.Read(buffer, 0, buffer.Length);
                        string str = Encoding.UTF8.GetString(buffer, 0, count);
                        int index = str.IndexOf(@"</Dict>");
                        if (isFind)
                        {
                            str1 += str;
                            continue;
                        }
                        if (index >= 0)
                        {
                            temp += Encoding.UTF8.GetBytes(str.Substring(0, index)).Length;
                            isFind = true;
                            str1 = str.Substring(index);
                        }
                        else temp += count;
                    }

                    StringBuilder stringBuilder = new StringBuilder();
                    // The playlist flag applies to every item added in this call, so a mixed batch
                    // has to be split by the caller.
                    Append(ref stringBuilder, s, @"<Item>", @"</Item>", isPlaylist);

                    stringBuilder.Append(str1);
                    fs.Seek(temp, SeekOrigin.Begin);
                    byte[] writedata = Encoding.UTF8.GetBytes(stringBuilder.ToString());
                    fs.Write(writedata, 0, writedata.Length);
                }
                catch
                {
                    result = false;
                }
                fs.Close();
            }
            else
            {
                result = WriteNewSync(file, s, isPlaylist);
            }
            return result;
        }

        /// <summary>
        /// Passing false picks the bool overload over the int one, so every item is written without
        /// the isplaylist property.
        /// </summary>
        private static bool ReWriteSyncInfo(string deviceId, List<SyncInfo> s, string syncPath)
        {
            return ReWriteSyncInfo(deviceId, s, syncPath, false);
        }

        /// <summary>
        /// Rewrites the sync file using the position rule for flags: the old file is copied to .bak
        /// and deleted, then WriteNewSync writes the list. Any exception gives false.
        /// </summary>
        private static bool ReWriteSyncInfo(string deviceId, List<SyncInfo> s, string syncPath, int n)
        {
            bool result = true;
            if (s == null)
            {
                return result;
            }
            FileInfo file = new FileInfo(syncPath);
            if (file.Exists)
            {
                try
                {
                    file.CopyTo(syncPath + ".bak", true);
                    file.Delete();
                    result = WriteNewSync(file, s, n);
                }
                catch
                {
                    result = false;
                }
            }
            else
            {
                result = WriteNewSync(file, s, n);
            }
            return result;
        }

        /// <summary>
        /// Same rewrite with one flag for all items. A null list returns true and leaves the file
        /// alone.
        /// </summary>
        private static bool ReWriteSyncInfo(string deviceId, List<SyncInfo> s, string syncPath, bool isPlaylist)
        {
            bool result = true;
            if (s == null)
            {
                return result;
            }
            FileInfo file = new FileInfo(syncPath);
            if (file.Exists)
            {
                try
                {
                    file.CopyTo(syncPath + ".bak", true);
                    file.Delete();
                    result = WriteNewSync(file, s, isPlaylist);
                }
                catch
                {
                    result = false;
                }
            }
            else
            {
                result = WriteNewSync(file, s, isPlaylist);
            }
            return result;
        }

        /// <summary>
        /// Writes the declaration, &lt;Dict&gt;, one &lt;Item&gt; block per SyncInfo and
        /// &lt;/Dict&gt;; returns false only when Create or the write throws.
        /// </summary>
        private static bool WriteNewSync(FileInfo file, List<SyncInfo> s, bool isPlaylist)
        {
            bool result = true;
            if (s == null)
            {
                return result;
            }
            StringBuilder builder = new StringBuilder();
            builder.Append(START_HEAD + "\n");
            builder.Append("<Dict>\n");
            Append(ref builder, s, @"<Item>", @"</Item>", isPlaylist);
            builder.Append("</Dict>");
            try
            {

                FileStream fs = file.Create();
                StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);
                sw.Write(builder.ToString());
                sw.Close();
                fs.Close();
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Like the bool version, but with the first n items unflagged and the rest flagged.
        /// </summary>
        private static bool WriteNewSync(FileInfo file, List<SyncInfo> s, int n)
        {
            bool result = true;
            if (s == null)
            {
                return result;
            }
            StringBuilder builder = new StringBuilder();
            builder.Append(START_HEAD + "\n");
            builder.Append("<Dict>\n");
            Append(ref builder, s, @"<Item>", @"</Item>", n);
            builder.Append("</Dict>");
            try
            {

                FileStream fs = file.Create();
                StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);
                sw.Write(builder.ToString());
                sw.Close();
                fs.Close();
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Each item gets localid, phoneid and synctime in yyyy-MM-dd HH:mm:ss, plus isplaylist
        /// true when the flag is set; unflagged items omit the property rather than writing false.
        /// </summary>
        private static void Append(ref StringBuilder builder, List<SyncInfo> s, string startlabel,
            string endlabel, bool isPlaylist)
        {
            if (s == null)
            {
                return;
            }
            foreach (SyncInfo single in s)
            {
                builder.Append(startlabel + "\n");
                builder.Append("<Property name = \"localid\" type = \"int\">" + single.LocalId + "</Property>\n");
                builder.Append("<Property name = \"phoneid\" type = \"int\">" + single.PhoneId + "</Property>\n");
                builder.Append("<Property name = \"synctime\" type = \"date\">" + single.SyncTime.ToString("yyyy-MM-dd HH:mm:ss") + "</Property>\n");
                if (isPlaylist)
                {
                    builder.Append("<Property name = \"isplaylist\" type = \"bool\">true</Property>\n");
                }
                builder.Append(endlabel + "\n");
            }
            return;
        }

        private static void Append(ref StringBuilder builder, List<SyncInfo> s, string startlabel, string endlabel, int n)
        {
            if (s == null)
            {
                return;
            }
            // i is 1-based: with n = 3 and five items, items 4 and 5 get isplaylist. n = 0 flags
            // all of them, and n at or above the count flags none.
            int i = 0;
            foreach (SyncInfo single in s)
            {
                i++;
                builder.Append(startlabel + "\n");
                builder.Append("<Property name = \"localid\" type = \"int\">" + single.LocalId + "</Property>\n");
                builder.Append("<Property name = \"phoneid\" type = \"int\">" + single.PhoneId + "</Property>\n");
                builder.Append("<Property name = \"synctime\" type = \"date\">" + single.SyncTime.ToString("yyyy-MM-dd HH:mm:ss") + "</Property>\n");
                if (i > n)
                {
                    builder.Append("<Property name = \"isplaylist\" type = \"bool\">true</Property>\n");
                }
                builder.Append(endlabel + "\n");
            }
            return;
        }
        #endregion
        #region SetDefaultPath
        /// <summary>
        /// Sets the photo library's DefaultLibPath: a missing file is created as a blank library
        /// with resourcePath, and an existing one is handed to SetDefaultPath.
        /// </summary>
        public static void SetPhotoDefaultPath(string resourcePath)
        {
            string path = Constant.PHOTO_LIB_PATH;
            if (!File.Exists(path))
            {
                FileInfo file = new FileInfo(path);
                StringBuilder builder = new StringBuilder();
                builder.Append(START_HEAD + "\n");
                builder.Append("<Dict>\n");
                // resourcePath is written as plain text, not inside CDATA, as are the default
                // paths in the other blank skeletons.
                builder.Append("<DefaultLibPath>" + resourcePath + "</DefaultLibPath>\n");
                builder.Append("<Photos>\n</Photos>\n");
                builder.Append("<MaxPhoto>0</MaxPhoto>\n");
                builder.Append("</Dict>\n");

                try
                {

                    FileStream fs = file.Create();
                    StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);

                    sw.Write(builder.ToString());
                    sw.Close();
                    fs.Close();
                }
                catch
                {
                }
            }
            else
            {
                SetDefaultPath(path, resourcePath);
            }
        }

        /// <summary>
        /// Video counterpart of SetPhotoDefaultPath, creating a blank video library with MaxVideo 0
        /// when the file is missing.
        /// </summary>
        public static void SetVideoDefaultPath(string resourcePath)
        {
            string path = Constant.VIDEO_LIB_PATH;
            if (!File.Exists(path))
            {
                FileInfo file = new FileInfo(path);
                StringBuilder builder = new StringBuilder();
                builder.Append(START_HEAD + "\n");
                builder.Append("<Dict>\n");
                builder.Append("<DefaultLibPath>" + resourcePath + "</DefaultLibPath>\n");
                builder.Append("<Videos>\n</Videos>\n");
                builder.Append("<MaxVideo>0</MaxVideo>\n");
                builder.Append("</Dict>\n");

                try
                {

                    FileStream fs = file.Create();
                    StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);

                    sw.Write(builder.ToString());
                    sw.Close();
                    fs.Close();
                }
                catch
                {
                }
            }
            else
            {
                SetDefaultPath(path, resourcePath);
            }
        }

        /// <summary>
        /// Music counterpart, whose blank file has both sections and both counters so the track and
        /// playlist edits find their markers.
        /// </summary>
        public static void SetMusicDefaultPath(string resourcePath)
        {
            string path = Constant.MUSIC_LIB_PATH;
            if (!File.Exists(path))
            {
                FileInfo file = new FileInfo(path);
                StringBuilder builder = new StringBuilder();
                builder.Append(START_HEAD + "\n");
                builder.Append("<Dict>\n");
                builder.Append("<DefaultLibPath>" + resourcePath + "</DefaultLibPath>\n");
                builder.Append("<Tracks>\n</Tracks>\n");
                builder.Append("<PlayLists>\n</PlayLists>\n");
                builder.Append("<MaxTrack>0</MaxTrack>\n");
                builder.Append("<MaxPlayList>0</MaxPlayList>\n");
                builder.Append("</Dict>\n");

                try
                {

                    FileStream fs = file.Create();
                    StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);

                    sw.Write(builder.ToString());
                    sw.Close();
                    fs.Close();
                }
                catch
                {
                }
            }
            else
            {
                SetDefaultPath(path, resourcePath);
            }
        }

        /// <summary>
        /// App counterpart; the blank app file has no counter.
        /// </summary>
        public static void SetAppDefaultPath(string resourcePath)
        {
            string path = Constant.APP_LIB_PATH;
            if (!File.Exists(path))
            {
                FileInfo file = new FileInfo(path);
                StringBuilder builder = new StringBuilder();
                builder.Append(START_HEAD + "\n");
                builder.Append("<Dict>\n");
                builder.Append("<DefaultLibPath>" + resourcePath + "</DefaultLibPath>\n");
                builder.Append("<Apps>\n</Apps>\n");
                builder.Append("</Dict>\n");

                try
                {

                    FileStream fs = file.Create();
                    StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);

                    sw.Write(builder.ToString());
                    sw.Close();
                    fs.Close();
                }
                catch
                {
                }
            }
            else
            {
                SetDefaultPath(path, resourcePath);
            }
        }

        /// <summary>
        /// Rewrites the file with resourcePath between &lt;DefaultLibPath&gt; and
        /// &lt;/DefaultLibPath&gt;, after copying it to .bak. Example:
        /// "&lt;DefaultLibPath&gt;old&lt;/DefaultLibPath&gt;" becomes
        /// "&lt;DefaultLibPath&gt;new&lt;/DefaultLibPath&gt;" and the rest of the text is
        /// unchanged.
        /// </summary>
        private static void SetDefaultPath(string xmlPath, string resourcePath)
        {
            if (System.IO.File.Exists(xmlPath))
            {
                string str = System.IO.File.ReadAllText(xmlPath);
                if (str.Contains("<DefaultLibPath>"))
                {
                    int start = str.IndexOf("<DefaultLibPath>") + "<DefaultLibPath>".Length;
                    // The closing tag is searched for only after start, so end cannot fall before
                    // the opening tag.
                    int end = str.Substring(start).IndexOf("</DefaultLibPath>") + start;
                    str = str.Substring(0, start) + resourcePath + str.Substring(end);
                }
                else
                {
                    int start = str.IndexOf("<Dict>") + "<Dict>".Length;
                    int end = str.Substring(start).IndexOf("</Dict>") + start;
                    str = str.Substring(0, start) + resourcePath + str.Substring(end);
                }
                try
                {
                    // A failed backup is ignored and the edit still goes ahead.
                    System.IO.File.Copy(xmlPath, xmlPath + ".bak", true);
                }
                catch
                {
                }
                try
                {
                    System.IO.File.Delete(xmlPath);
                    System.IO.File.WriteAllText(xmlPath, str);
                }
                catch
                {
                    try
                    {
                        // If the delete or the write throws, the .bak, when present, is moved back
                        // into place; any error from that is ignored as well.
                        if (System.IO.File.Exists(xmlPath + ".bak"))
                        {
                            System.IO.File.Move(xmlPath + ".bak", xmlPath);
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }
        #endregion
    }
}
