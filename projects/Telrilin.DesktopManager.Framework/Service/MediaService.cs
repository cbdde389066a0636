using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Telrilin.DesktopManager.Framework.Command;
using Telrilin.DesktopManager.Framework.Domain;
using Telrilin.DesktopManager.Framework.Media.ImportExport;
using Telrilin.DesktopManager.Framework.Network;
using Telrilin.DesktopManager.Framework.Util;

namespace Telrilin.DesktopManager.Framework.Service
{
    /// <summary>
    /// The phone's media store: photos, videos, music, ringtones, notification sounds and alarms,
    /// and the music playlists. Every request that works on one kind of media carries the tab id
    /// (0 photo, 1 video, 2 music, 3 ring, 4 notification, 5 alarm) as its first parameter, an
    /// Int32. Failures are swallowed and come back as null, false or 0.
    /// The static members are the page helpers: they show dialogs and must run on the UI thread.
    /// </summary>
    public class MediaService
    {
        #region media objects

        /// <summary>
        /// Every media object of the tab in one reply. Null on failure.
        /// </summary>
        public IList<BaseMedia> GetAllObjects(int tab)
        {
            return GetAllObjects(tab, false);
        }

        /// <summary>
        /// isLocal is sent as given; the pages always pass false.
        /// </summary>
        public IList<BaseMedia> GetAllObjects(int tab, bool isLocal)
        {
            try
            {
                // Reply: one BaseMedia element per object.
                String commond = CommondFactory.GenCommond(Commond.SERVICE_MEDIA, Commond.METHOD_GET_ALLMEDIA_LIST, tab, isLocal);
                return DataUtil.getObjects<BaseMedia>(commond, typeof(BaseMedia).ToString());
            }
            catch { }
            return null;
        }

        public int GetMediaCount(int tab)
        {
            return GetMediaCount(tab, false);
        }

        /// <summary>
        /// Failure and an empty store both give 0.
        /// </summary>
        public int GetMediaCount(int tab, bool isLocal)
        {
            try
            {
                // Reply: Integer, the number of objects GetObjectsByIter hands out over all batches.
                String commond = CommondFactory.GenCommond(Commond.SERVICE_MEDIA, Commond.METHOD_MEDIA_COUNT, tab, isLocal);
                return DataUtil.ExecuteToInteger(commond);
            }
            catch { }
            return 0;
        }

        public IList<BaseMedia> GetObjectsByIter(int tab, int iter)
        {
            return GetObjectsByIter(tab, iter, false);
        }

        /// <summary>
        /// Batch number iter (0, 1, 2...) of the tab's objects. The phone chooses the batch size;
        /// the callers ask for the next batch until they hold GetMediaCount objects, and give up
        /// after a run of empty batches.
        /// </summary>
        public IList<BaseMedia> GetObjectsByIter(int tab, int iter, bool isLocal)
        {
            try
            {
                // Same request as GetAllObjects with the batch number appended. Reply: BaseMedia
                // elements of that batch, none past the end.
                String commond = CommondFactory.GenCommond(Commond.SERVICE_MEDIA, Commond.METHOD_GET_ALLMEDIA_LIST, tab, isLocal, iter);
                return DataUtil.getObjects<BaseMedia>(commond, typeof(BaseMedia).ToString());
            }
            catch { }
            return null;
        }

        /// <summary>
        /// The phone's thumbnail of one photo, by its media id. Null when the phone has none.
        /// </summary>
        public Bitmap LoadImageThumnail(int id)
        {
            try
            {
                // Reply: the raw-bitmap flow, as for AppService.GetAppIcon (length, RECEIVE_READY,
                // then the image bytes; length 0 for no thumbnail).
                String commond = CommondFactory.GenCommond(Commond.SERVICE_MEDIA, Commond.METHOD_LOAD_IMAGE_THUMNAIL, id);
                return SingletonProvider<NetworkFactory>.Instance.GetNetworkConn().GetBitmap(commond);
            }
            catch { }
            return null;
        }

        /// <summary>
        /// The phone's thumbnail of one video, by its media id. Null when the phone has none.
        /// </summary>
        public Bitmap LoadVideoThumnail(int id)
        {
            try
            {
                // Reply: the raw-bitmap flow, as LoadImageThumnail.
                String commond = CommondFactory.GenCommond(Commond.SERVICE_MEDIA, Commond.METHOD_LOAD_THUMNAIL, id);
                return SingletonProvider<NetworkFactory>.Instance.GetNetworkConn().GetBitmap(commond);
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Registers a file already pushed to the phone (bm.Path) as a media object of the tab.
        /// Returns the new media id, so a value above 0 means success.
        /// </summary>
        public int AddObject(BaseMedia bm, int tab)
        {
            try
            {
                if (bm == null)
                {
                    return 0;
                }
                // Reply: Integer, the new id.
                String commond = CommondFactory.GenCommond(Commond.SERVICE_MEDIA, Commond.METHOD_ADD_OBJ, tab, bm);
                return DataUtil.ExecuteToInteger(commond);
            }
            catch { }
            return 0;
        }

        /// <summary>
        /// Rewrites the phone's record with bm.Id from bm (names, path, size, type, update time).
        /// </summary>
        public static bool UpdateObject(BaseMedia bm, int tab)
        {
            try
            {
                if (bm == null)
                {
                    return false;
                }
                String commond = CommondFactory.GenCommond(Commond.SERVICE_MEDIA, Commond.METHOD_UPDATE_OBJ, tab, bm);
                return RevMessage(commond);
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Renames one media object: newTitle is the new title without extension, and the phone
        /// renames the file to newTitle plus the old extension in the same folder. Returns the
        /// record as the phone now holds it, or null on failure.
        /// </summary>
        public BaseMedia EditMedia(int tab, string newTitle, BaseMedia media)
        {
            try
            {
                if (media == null || string.IsNullOrEmpty(newTitle))
                {
                    return null;
                }
                // Reply: one BaseMedia element, the renamed record (new Title, DisplayName, Path).
                String commond = CommondFactory.GenCommond(Commond.SERVICE_MEDIA, Commond.METHOD_EDIT_OBJ, tab, newTitle, media);
                IList<BaseMedia> list = DataUtil.getObjects<BaseMedia>(commond, typeof(BaseMedia).ToString());
                if (list != null && list.Count > 0)
                {
                    return list[0];
                }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Deletes one media object, its file and its record.
        /// </summary>
        public bool DeleteObject(int tab, BaseMedia media)
        {
            if (media == null)
            {
                return false;
            }
            return DeleteObject(tab, media.Path, "(" + media.Id + ")");
        }

        /// <summary>
        /// Deletes several media objects at once. paths are the phone paths joined by ';' and ids
        /// the media ids as "(4,9)", both in the same order.
        /// </summary>
        public bool DeleteObject(int tab, string paths, string ids)
        {
            try
            {
                String commond = CommondFactory.GenCommond(Commond.SERVICE_MEDIA, Commond.METHOD_DELETE_OBJ, tab, paths, ids);
                return RevMessage(commond);
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Moves one media file (srcPath) to desPath, keeping its record.
        /// </summary>
        public bool MoveFile(int tab, string srcPath, string desPath)
        {
            try
            {
                String commond = CommondFactory.GenCommond(Commond.SERVICE_MEDIA, Commond.METHOD_MOVE_OBJ, tab, srcPath, desPath);
                return RevMessage(commond);
            }
            catch { }
            return false;
        }

        #endregion

        #region folders

        /// <summary>
        /// Creates a phone folder such as "/sdcard/video/". A folder that already exists counts as
        /// success, since the pages then upload into it.
        /// </summary>
        public bool AddFolder(string folder)
        {
            try
            {
                String commond = CommondFactory.GenCommond(Commond.SERVICE_MEDIA, Commond.METHOD_ADD_FOLDER, folder);
                return RevMessage(commond);
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Renames a phone folder or file from oldPath to newPath; the records under it follow.
        /// </summary>
        public bool Rename(string oldPath, string newPath)
        {
            try
            {
                String commond = CommondFactory.GenCommond(Commond.SERVICE_MEDIA, Commond.METHOD_RENAME, oldPath, newPath);
                return RevMessage(commond);
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Removes a phone folder (its path, e.g. "/sdcard/DCIM/") with the tab's media in it.
        /// </summary>
        public bool DeleteFolder(int tab, string folder)
        {
            try
            {
                String commond = CommondFactory.GenCommond(Commond.SERVICE_MEDIA, Commond.METHOD_REMOVE_FOLDER, tab, folder);
                return RevMessage(commond);
            }
            catch { }
            return false;
        }

        #endregion

        #region playlists

        public IList<AudioPlayList> GetPlayLists()
        {
            try
            {
                // Reply: one AudioPlayList element per playlist (id, name, updateTime).
                String commond = CommondFactory.GenCommond(Commond.SERVICE_MEDIA, Commond.METHOD_GET_PLAYLIST, null);
                return DataUtil.getObjects<AudioPlayList>(commond, typeof(AudioPlayList).ToString());
            }
            catch { }
            return null;
        }

        /// <summary>
        /// The members of one phone playlist; AudioId is the song's media id. Null on failure,
        /// an empty list for an empty playlist.
        /// </summary>
        public IList<AudioPlaylistMember> GetAudiosInPlaylist(int playlistId)
        {
            try
            {
                // Reply: one AudioPlaylistMember element per entry (id, audioId, playOrder).
                String commond = CommondFactory.GenCommond(Commond.SERVICE_MEDIA, Commond.METHOD_GET_AUDIOS_IN_PLAYLIST, playlistId);
                return DataUtil.getObjects<AudioPlaylistMember>(commond, typeof(AudioPlaylistMember).ToString());
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Replaces the content of phone playlist playlistId: it takes the name given and exactly
        /// the members given, those it had before being removed.
        /// </summary>
        public bool InsertAudioAndDelBeforeInPlayList(int playlistId, string name, IList<AudioPlaylistMember> members)
        {
            try
            {
                String commond = CommondFactory.GenCommond(Commond.SERVICE_MEDIA, Commond.METHOD_INSERT_AUDIO_PLAYLIST, playlistId, name, ToList(members));
                return RevMessage(commond);
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Creates a phone playlist with the name and members of playlist. Returns its new id, so a
        /// value above 0 means success.
        /// </summary>
        public int InsertPlaylist(AudioPlaylistMembers playlist)
        {
            try
            {
                if (playlist == null || playlist.PlayList == null)
                {
                    return 0;
                }
                // Reply: Integer, the new playlist id.
                String commond = CommondFactory.GenCommond(Commond.SERVICE_MEDIA, Commond.METHOD_CREATE_PLAYLIST, playlist.PlayList.Name, ToList(playlist.Members));
                return DataUtil.ExecuteToInteger(commond);
            }
            catch { }
            return 0;
        }

        /// <summary>
        /// Deletes a phone playlist (the list, not its songs).
        /// </summary>
        public bool DeletePlaylist(AudioPlayList playlist)
        {
            try
            {
                if (playlist == null)
                {
                    return false;
                }
                String commond = CommondFactory.GenCommond(Commond.SERVICE_MEDIA, Commond.METHOD_REMOVE_PLAYLIST, playlist.Id);
                return RevMessage(commond);
            }
            catch { }
            return false;
        }

        /// <summary>
        /// CommondFactory writes a member list only when its runtime type is List, so any other
        /// IList is copied into one. A null list is sent as an empty one.
        /// </summary>
        private static List<AudioPlaylistMember> ToList(IList<AudioPlaylistMember> members)
        {
            List<AudioPlaylistMember> list = new List<AudioPlaylistMember>();
            if (members != null)
            {
                list.AddRange(members);
            }
            return list;
        }

        #endregion

        #region page helpers

        /// <summary>
        /// Lets the user pick PC files of the tab's kind and uploads each into the phone folder,
        /// registering it as a media object of the tab (DownAndUploadForm does the push and the
        /// AddObject). With no folder, or the all-items entry, the files go to /sdcard/&lt;kind&gt;/,
        /// else /sdcard/. Returns true when at least one file went up, so the page reloads.
        /// </summary>
        public static bool Add(int tab, FolderUtil folder)
        {
            try
            {
                OpenFileDialog open = new OpenFileDialog();
                open.Multiselect = true;
                open.Filter = GetFileFilter(tab);
                open.FilterIndex = 1;
                open.RestoreDirectory = true;
                if (open.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }
                string[] files = open.FileNames;
                if (files == null || files.Length == 0)
                {
                    return false;
                }

                string remoteFolder;
                if (folder == null || string.IsNullOrEmpty(folder.FolderId))
                {
                    remoteFolder = "/sdcard/" + GetFolderName(tab) + "/";
                    if (!new MediaService().AddFolder(remoteFolder))
                    {
                        remoteFolder = "/sdcard/";
                    }
                }
                else
                {
                    remoteFolder = folder.FolderId;
                    if (!remoteFolder.EndsWith("/"))
                    {
                        remoteFolder += "/";
                    }
                }

                // One dialog a file, each shown modal in turn.
                int uploaded = 0;
                int failed = 0;
                foreach (string file in files)
                {
                    string remotePath = remoteFolder + Path.GetFileName(file);
                    using (DownAndUploadForm form = new DownAndUploadForm(1, tab, remotePath, file))
                    {
                        if (form.ShowDialog() == DialogResult.OK && form.failedNum == 0)
                        {
                            uploaded++;
                        }
                        else
                        {
                            failed++;
                        }
                    }
                }
                if (failed > 0)
                {
                    MessageBoxUtility.Show(failed + " file(s) could not be added to the device.");
                }
                return uploaded > 0;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Asks for confirmation, then deletes the items from the phone in one request and drops
        /// their cached copies (LocalFileName). Returns true when the phone deleted them.
        /// </summary>
        public static bool Delete(IList<BaseMedia> medias, int tab)
        {
            if (medias == null || medias.Count == 0)
            {
                MessageBoxUtility.Show("Please select an item.");
                return false;
            }
            if (MessageBox.Show("Are you sure that you want to delete?", "Delete", MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return false;
            }
            try
            {
                string paths = "";
                string ids = "";
                foreach (BaseMedia media in medias)
                {
                    paths += media.Path + ";";
                    ids += media.Id + ",";
                }
                bool result = new MediaService().DeleteObject(tab, paths.TrimEnd(';'), "(" + ids.TrimEnd(',') + ")");
                if (!result)
                {
                    MessageBoxUtility.Show("Fail to delete the selected items.");
                    return false;
                }
                foreach (BaseMedia media in medias)
                {
                    try
                    {
                        if (!string.IsNullOrEmpty(media.LocalFileName) && File.Exists(media.LocalFileName))
                        {
                            File.Delete(media.LocalFileName);
                        }
                    }
                    catch { }
                }
                return true;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Asks for a PC folder and copies the items into it through ExportFilesForm, which pulls
        /// each into the cache under tempFolder first (or reuses the cached copy).
        /// </summary>
        public static void Export(IList<BaseMedia> medias, string tempFolder)
        {
            if (medias == null || medias.Count == 0)
            {
                MessageBoxUtility.Show("Please select an item.");
                return;
            }
            try
            {
                FolderBrowserDialog dialog = new FolderBrowserDialog();
                dialog.Description = "Export to:";
                if (dialog.ShowDialog() != DialogResult.OK || string.IsNullOrEmpty(dialog.SelectedPath))
                {
                    return;
                }
                ExportFilesForm form = new ExportFilesForm(dialog.SelectedPath, new List<BaseMedia>(medias), tempFolder);
                form.Show();
            }
            catch { }
        }

        /// <summary>
        /// Pulls the items missing from the cache under tempFolder (same layout as the pages:
        /// tempFolder\_sdcard_DCIM_\a.jpg), then opens them: photos (tab 0) in the default viewer,
        /// videos and sounds in the MediaPlayer window.
        /// </summary>
        public static void Play(IList<BaseMedia> medias, string tempFolder, int tab)
        {
            if (medias == null || medias.Count == 0)
            {
                MessageBoxUtility.Show("Please select an item.");
                return;
            }
            try
            {
                List<string> files = new List<string>();
                foreach (BaseMedia media in medias)
                {
                    try
                    {
                        string localFile = GetCacheFile(tempFolder, media);
                        if (!File.Exists(localFile))
                        {
                            using (DownAndUploadForm form = new DownAndUploadForm(0, tab, media.Path, localFile))
                            {
                                form.ShowDialog();
                            }
                        }
                        if (File.Exists(localFile))
                        {
                            files.Add(localFile);
                        }
                    }
                    catch { }
                }
                if (files.Count == 0)
                {
                    MessageBoxUtility.Show("Fail to download the selected items.");
                    return;
                }
                if (tab == 0)
                {
                    foreach (string file in files)
                    {
                        try
                        {
                            Process.Start(file);
                        }
                        catch { }
                    }
                }
                else
                {
                    Telrilin.DesktopManager.Framework.Media.MediaPlayer player = new Telrilin.DesktopManager.Framework.Media.MediaPlayer(files);
                    player.Show();
                }
            }
            catch { }
        }

        /// <summary>
        /// Length of a PC video file in milliseconds, read by TagLib as MPEG-4 (.3gp too); 0 when it can't be read.
        /// </summary>
        public static long GetVideoDuration(string localPath)
        {
            try
            {
                using (TagLib.File file = TagLib.File.Create(localPath, "video/mp4", TagLib.ReadStyle.Average))
                {
                    return (long)file.Properties.Duration.TotalMilliseconds;
                }
            }
            catch { }
            return 0;
        }

        /// <summary>
        /// Sends a ready-made request and reads a Boolean reply; any failure is false.
        /// </summary>
        public static bool RevMessage(string commond)
        {
            try
            {
                return DataUtil.Execute(commond);
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Cache path of a phone item: the phone folder flattened ('/' to '_') under tempFolder,
        /// then the display name, e.g. "/sdcard/DCIM/a.jpg" gives tempFolder\_sdcard_DCIM_\a.jpg.
        /// The folder is created.
        /// </summary>
        private static string GetCacheFile(string tempFolder, BaseMedia media)
        {
            string path = media.Path;
            string folder = path.Substring(0, path.LastIndexOf('/') + 1).Replace('/', '_');
            string name = Path.GetFileName(string.IsNullOrEmpty(media.DisplayName) ? path.Substring(path.LastIndexOf('/') + 1) : media.DisplayName);
            string localFolder = folder.Length > 0 ? Path.Combine(tempFolder, folder) : tempFolder;
            if (!Directory.Exists(localFolder))
            {
                Directory.CreateDirectory(localFolder);
            }
            return Path.Combine(localFolder, name);
        }

        private static string GetFileFilter(int tab)
        {
            switch (tab)
            {
                case 0:
                    return "Photo(*.png,*.jpg,*.jpeg,*.gif,*.bmp,*.tiff)|*.png;*.jpg;*.jpeg;*.gif;*.bmp;*.tiff|All files|*.*";
                case 1:
                    return "Video(*.3gp, *.mp4)|*.3gp;*.mp4|3GPP|*.3gp|MPEG-4|*.mp4|All files|*.*";
                default:
                    return "Audio(*.mp3,*.wav,*.ogg,*.m4a,*.aac,*.amr,*.mid,*.wma)|*.mp3;*.wav;*.ogg;*.m4a;*.aac;*.amr;*.mid;*.wma|All files|*.*";
            }
        }

        /// <summary>
        /// The default upload folder's name under /sdcard/ for each tab.
        /// </summary>
        private static string GetFolderName(int tab)
        {
            switch (tab)
            {
                case 0:
                    return "photo";
                case 1:
                    return "video";
                case 2:
                    return "music";
                case 4:
                    return "notification";
                case 5:
                    return "alarm";
                default:
                    return "ringtone";
            }
        }

        #endregion
    }
}
