/*
 * Lets the user pick music sync options, then syncs songs and playlists between a connected
 * Android device and the desktop library on a BackgroundWorker. btnSave_Click saves the choices to
 * Framework.Setting.Settings, loads the stored song pairings for the device into info and starts
 * bgwSync with "Sync" or "Import". bgwSync_DoWork loads the device songs and playlists when the
 * constructor was not given them, reads the library XML, matches records, copies files both ways
 * and writes the library and the pairings back. Each pairing (SyncInfo) links one library id to
 * one device id: song pairings live in info and playlist pairings in syncInfos, next to the
 * library state in localSongs and localPlaylists, and the helper methods read and change these
 * shared fields. Progress reaches bgwSync_ProgressChanged through ReportProgress, and
 * bgwSync_RunWorkerCompleted closes the control through the CloseHanderStart subscribers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using Telrilin.DesktopManager.Framework.XML;
using Telrilin.DesktopManager.Framework.Domain;
using Telrilin.DesktopManager.Framework.Service;
using Framework = Telrilin.DesktopManager.Framework;

namespace Media.AttachedMedia.Audio
{
    public partial class UCMusicSettings : UserControl
    {
        /// <summary>
        /// Device folder that new songs are pushed into. GetPath and GetRemotePathByLocalPath
        /// append a file name to it, so it must end with '/'.
        /// </summary>
        private const string defaultFolder = "/sdcard/music/";
        MediaService mediaService = new MediaService();

        /// <summary>
        /// Media-kind id passed to the MediaService song calls in this control: count, paged read,
        /// add, update and delete.
        /// </summary>
        private const int currentTabId = 2;
        /// <summary>
        /// True when the constructor was given the device songs. bgwSync_DoWork then skips loading
        /// them and the playlists from the device.
        /// </summary>
        private bool isLoadMusic;
        private IList<BaseMedia> mediaObjList;
        private IList<AudioPlaylistMembers> playlists;
        /// <summary>
        /// Name of the item being worked on. It is written on the worker thread and read by
        /// bgwSync_ProgressChanged for reports that carry no text.
        /// </summary>
        private string currentLoadMediaFile = "";

        public delegate void CloseHander();

        /// <summary>
        /// Used when the caller already holds the device songs and playlists. A null list becomes
        /// an empty one, so later code can call Count and Add without null checks.
        /// </summary>
        public UCMusicSettings(string deviceId,IList<BaseMedia> mediaObjList,IList<AudioPlaylistMembers> playlists)
        {
            InitializeComponent();
            // LoadStatus reads only the saved settings, so it can run before the fields below are
            // set.
            LoadStatus();
            try
            {
                this.deviceId = deviceId;
                isLoadMusic = true;
                this.mediaObjList = mediaObjList;
                this.playlists = playlists;
                if (this.mediaObjList == null)
                {
                    this.mediaObjList = new List<BaseMedia>();
                }
                if (this.playlists == null)
                {
                    this.playlists = new List<AudioPlaylistMembers>();
                }
            }
            catch { }
        }
        /// <summary>
        /// Used when nothing has been loaded from the device yet. isLoadMusic false makes
        /// bgwSync_DoWork fill mediaObjList and playlists itself.
        /// </summary>
        public UCMusicSettings(string deviceId)
        {
            InitializeComponent();
            LoadStatus();
            try
            {
                this.deviceId = deviceId;
                isLoadMusic = false;
                mediaObjList = new List<BaseMedia>();
                playlists = new List<AudioPlaylistMembers>();
            }
            catch { }
        }

        /// <summary>
        /// Copies the saved settings into the controls. Each radio pair gets opposite values, so
        /// exactly one button of each pair starts checked.
        /// </summary>
        private void LoadStatus()
        {
            cbDeleteLib.Checked = Framework.Setting.Settings.IsDeleteMusicLib;

            // The two "options" check boxes are set to true here and are disabled in the designer,
            // so the user cannot clear them.
            cbSyncExcludePlaylist.Checked = true;
            rbSyncPl.Checked = Framework.Setting.Settings.IsSyncPlaylist;
            rbDnSyncPl.Checked = !Framework.Setting.Settings.IsSyncPlaylist;

            cbSync.Checked=true;
            rbAdd.Checked = !Framework.Setting.Settings.Is2SyncForMusic;
            rbSync.Checked = Framework.Setting.Settings.Is2SyncForMusic;
        }

        /// <summary>
        /// Writes the control values back to the settings before anything else. The choices are
        /// therefore saved even when a run is already in progress and the method returns early.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            if (rbSyncPl.Checked)
            {
                Framework.Setting.Settings.IsSyncPlaylist = true;
            }
            else
            {
                Framework.Setting.Settings.IsSyncPlaylist = false;
            }
            if (cbDeleteLib.Checked)
            {
                Framework.Setting.Settings.IsDeleteMusicLib = true;
            }
            else
            {
                Framework.Setting.Settings.IsDeleteMusicLib = false;
            }

            if (cbSync.Checked)
            {
                // Two-way sync is stored as true unless rbAdd is selected. This setting then
                // decides the worker argument further down.
                if (rbAdd.Checked)
                {
                    Framework.Setting.Settings.Is2SyncForMusic = false;
                }
                else
                {
                    Framework.Setting.Settings.Is2SyncForMusic = true;
                }
            }

            // Starting a second run while one is active would make RunWorkerAsync throw, so a
            // click during a run only saves the settings.
            if (bgwSync.IsBusy)
            {
                return;
            }
            if (!cbSync.Checked)
            {
                // closeHander is invoked without a null check, so a CloseHanderStart subscriber
                // must be attached before the buttons are used.
                closeHander.Invoke();
                return;
            }

            try
            {
                // Loads the stored song pairings for this device. The worker replaces a null
                // result with an empty list.
                info = ReadXml.ReadMusicSyncInfo(deviceId);
                isSync = true;
                if (Framework.Setting.Settings.Is2SyncForMusic)
                {
                    // "Sync" runs the two-way branch of bgwSync_DoWork. Any other argument, here
                    // "Import", runs the desktop-to-device branch.
                    bgwSync.RunWorkerAsync("Sync");
                }
                else
                {
                    bgwSync.RunWorkerAsync("Import");
                }
            }
            catch { }
        }

        /// <summary>
        /// Backing delegate for CloseHanderStart, called by both buttons and by
        /// bgwSync_RunWorkerCompleted.
        /// </summary>
        private CloseHander closeHander;
        public event CloseHander CloseHanderStart
        {
            // The Synchronized attribute makes the add and remove accessors lock on the instance
            // while they change closeHander.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { closeHander += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { closeHander -= value; }
        }
        /// <summary>
        /// CancelAsync only sets CancellationPending; the worker stops at its next check.
        /// closeHander runs at once, and if the worker was running, RunWorkerCompleted calls it
        /// again when the worker finishes.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (bgwSync.IsBusy)
            {
                bgwSync.CancelAsync();
            }
            closeHander();
        }

        /// <summary>
        /// Song pairings for this device. btnSave_Click loads them, the song passes add and remove
        /// entries, and the playlist member helpers use them to translate ids.
        /// </summary>
        private List<SyncInfo> info;
        /// <summary>
        /// Playlist pairings, loaded from ReadPlayListSyncInfo and changed by the playlist passes.
        /// </summary>
        private List<SyncInfo> syncInfos;

        /// <summary>
        /// Set to true when a run is started from btnSave_Click.
        /// </summary>
        public bool isSync=false;
        /// <summary>
        /// Runs on the worker thread. Cancellation is checked at the top of each loop, and every
        /// exception ends in one catch that logs it and reports "Failed to sync...". Progress
        /// values are scaled to 98 or 99 so that 100 is left for the final report.
        /// </summary>
        private void bgwSync_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            Framework.FileOPert.Append(Framework.Constant.LOG_FILE_NAME, "051000:start");
            try
            {
                if (info == null)
                {
                    info = new List<SyncInfo>();
                }
                // Device songs are read in pages. index moves on only after a non-empty page, so
                // an empty page is asked for again at the same index.
                if (!isLoadMusic)
                {
                    int count = mediaService.GetMediaCount(currentTabId);
                    int s = 0;
                    int index = 0;
                    int currentIndex = 0;
                    while (s < count)
                    {
                        if (bgwSync.CancellationPending)
                        {
                            bgwSync.ReportProgress(100, "Cancel");
                            return;
                        }
                        // A null page counts as empty.
                        IList<BaseMedia> objects = mediaService.GetObjectsByIter(currentTabId, index);
                        int currentCount = objects == null ? 0 : objects.Count;
                        for (int i = 0; i < currentCount; i++)
                        {
                            mediaObjList.Add(objects[i]);
                        }
                        s += currentCount;
                        bgwSync.ReportProgress(1, string.Format("Preparing data:{0}/{1}", s.ToString(), count.ToString()));
                        if (currentCount > 0)
                        {
                            currentIndex = 0;
                            index++;
                        }
                        else
                        {
                            currentIndex++;
                        }
                        // currentIndex counts consecutive empty pages. The eleventh in a row stops
                        // the loop: 0 becomes 11 after eleven empty reads, and 11 > 10.
                        if (currentIndex > 10)
                        {
                            break;
                        }
                    }
                    // When fewer songs were read than GetMediaCount reported, the run stops before
                    // anything is copied.
                    if (s < count)
                    {
                        bgwSync.ReportProgress(100, "Fail to load music from the device.");
                        return;
                    }
                    if (bgwSync.CancellationPending)
                    {
                        bgwSync.ReportProgress(100, "Cancel");
                        return;
                    }
                    // Each device playlist is stored with its member list, which is read
                    // separately by playlist id.
                    if (Framework.Setting.Settings.IsSyncPlaylist)
                    {
                        playlists = new List<AudioPlaylistMembers>();
                        IList<AudioPlayList> pl = mediaService.GetPlayLists();
                        if (pl == null)
                        {
                            pl = new List<AudioPlayList>();
                        }
                        foreach (AudioPlayList p in pl)
                        {
                            if (bgwSync.CancellationPending)
                            {
                                bgwSync.ReportProgress(100, "Cancel");
                                return;
                            }
                            playlists.Add(new AudioPlaylistMembers(p, mediaService.GetAudiosInPlaylist(p.Id)));
                        }
                    }
                }
                localSongs = new List<BaseMedia>();
                localPlaylists = new List<AudioPlaylistMembers>();
                // ReadXmlFromMusicFile fills these by ref, including the highest song and playlist
                // ids in the library.
                maxSongId = 0;
                maxPlaylist = 0;
                Framework.FileOPert.Append(Framework.Constant.LOG_FILE_NAME, "051001:read lib");
                ReadXml.ReadXmlFromMusicFile(ref localSongs, ref localPlaylists, ref maxSongId, ref maxPlaylist);

                // With either side empty, the stored pairings no longer describe anything, so they
                // are dropped and every song is matched again by its details.
                if (mediaObjList.Count == 0 || localSongs.Count == 0)
                {
                    info.Clear();
                }

                if ("Import".Equals(e.Argument.ToString()))
                {
                    Framework.FileOPert.Append(Framework.Constant.LOG_FILE_NAME, "051003:import");
                    bgwSync.ReportProgress(1, "start...");
                    // GetNewMusic returns the library songs that have no pairing yet; with no
                    // pairings, it returns all of them.
                    List<BaseMedia> listNew = GetNewMusic(localSongs, info);
                    int count = listNew.Count;
                    int current = 0;
                    foreach (BaseMedia m in listNew)
                    {
                        if (bgwSync.CancellationPending)
                        {
                            return;
                        }
                        current++;
                        currentLoadMediaFile = m.DisplayName;
                        // The percentage uses current, which is at least 1 inside the loop, and
                        // count is the non-zero list size. For example, the 3rd of 10 songs
                        // reports 3 * 99 / 10 = 29.
                        bgwSync.ReportProgress(current * 99 / count, m.DisplayName);
                        // A library entry whose file is missing is skipped and stays in the
                        // library unpaired.
                        if (!File.Exists(m.Path))
                            continue;
                        // Looks for a device song of the same size with a matching name, title or
                        // file name, so a song already on the device is paired rather than pushed
                        // again.
                        int i = GetDeviceMedia(m);
                        if (i == -1)
                        {
                            string path = GetRemotePathByLocalPath(defaultFolder, m.Path);
                            // An empty path means the file has no usable remote name, so the song
                            // is removed from the library record.
                            if (string.IsNullOrEmpty(path))
                            {
                                localSongs.Remove(m);
                                continue;
                            }
                            // A failed push adds neither a device record nor a pairing, so the
                            // next import tries the song again.
                            if (FileService.PushFile(m.Path, path, bgwSync))
                            {
                                // The device gets a record of its own with its path, name and id;
                                // the library song stays as it was, paired with the new device id.
                                int id = Convert.ToInt32(m.Id);
                                BaseMedia mobile = new BaseMedia(m.Id, path, m.Title, new FileInfo(path).Name, m.UpdateTime, m.Size, m.Duration, m.Album, m.Artist, m.MimeType, m.IsSync, m.LocalFileName);
                                int newId = mediaService.AddObject(mobile, currentTabId);
                                if (newId > 0)
                                {
                                    mobile.Id = newId.ToString();
                                    mediaObjList.Add(mobile);
                                    SyncInfo s = new SyncInfo();
                                    s.LocalId = id;
                                    s.PhoneId = newId;
                                    s.SyncTime = DateTime.Now;
                                    info.Add(s);
                                }
                            }
                        }
                        else
                        {
                            SyncInfo s = new SyncInfo();
                            s.LocalId = Convert.ToInt32(m.Id);
                            s.PhoneId = Convert.ToInt32(mediaObjList[i].Id);
                            s.SyncTime = DateTime.Now;
                            info.Add(s);
                        }
                    }
                    // count now holds the number of song pairings. It is passed with the combined
                    // list so that the playlist pairings appended after them are kept apart.
                    count = info.Count;
                    syncInfos = ReadXml.ReadPlayListSyncInfo(deviceId);
                    if (syncInfos != null)
                    {
                        info.AddRange(syncInfos);
                        WriteXml.ReWriteMusicSyncInfo(deviceId, info, count);
                    }
                    else
                    {
                        WriteXml.ReWriteMusicSyncInfo(deviceId, info);
                    }
                    WriteXml.UpdateBaseMusicMedia(localSongs, WriteXml.GetTrackMax());
                }
                else
                {
                    Framework.FileOPert.Append(Framework.Constant.LOG_FILE_NAME, "051003:sync");
                    bgwSync.ReportProgress(1, "start...");
                    int psCount = 0;
                    // Playlist items count toward the progress total only when playlists are
                    // synced.
                    if (Framework.Setting.Settings.IsSyncPlaylist)
                    {
                        syncInfos = ReadXml.ReadPlayListSyncInfo(deviceId);
                        // Uses the highest playlist id from WriteXml, so new library playlists get
                        // ids above it.
                        maxPlaylist = WriteXml.GetPlayListMax();
                        psCount = playlists.Count + localPlaylists.Count;
                    }
                    bgwSync.ReportProgress(2, "load...");
                    string defaultLibPath = ReadXml.GetDefaultMusicPath();

                    maxSongId = WriteXml.GetTrackMax();
                    // count is the progress denominator. The zero check below returns before any
                    // division by it.
                    int count = mediaObjList.Count + localSongs.Count + psCount;
                    if (count == 0)
                    {
                        bgwSync.ReportProgress(100, "ok");
                        return;
                    }
                    int i = 0;
                    int do_count = 0;
                    // First pass: each device song is paired, matched against a library song,
                    // pulled into the library, or reconciled with its paired library song.
                    foreach (BaseMedia s in mediaObjList)
                    {
                        if (bgwSync.CancellationPending)
                        {
                            return;
                        }
                        currentLoadMediaFile = s.DisplayName;
                        do_count++;
                        int index = IsExistedSyncInfoForDevice(s, info);
                        if (index == -1)
                        {
                            // No pairing exists, so the song is matched by size plus a name, title
                            // or file name, the same test GetDeviceMedia uses in the other
                            // direction.
                            int localIndex = GetLocalMedia(s);
                            if (localIndex == -1)
                            {
                                bgwSync.ReportProgress((do_count) * 98 / count, s.DisplayName);
                                string localPath = GetLocalPathByRemotePath(defaultLibPath, s.Path);
                                // A null path means a device path segment or the file name is not
                                // a plain name, so the song is skipped.
                                if (localPath == null)
                                {
                                    continue;
                                }
                                try
                                {
                                    if (File.Exists(localPath))
                                    {
                                        // An old file at the target path is deleted so the pulled
                                        // copy replaces it; a delete failure is ignored and the
                                        // pull still runs.
                                        File.Delete(localPath);
                                    }
                                }
                                catch{}
                                if (FileService.PullFile(s.Path, localPath, bgwSync))
                                {
                                    BaseMedia local = new BaseMedia();
                                    // The new library song gets the next id above the highest
                                    // known one: with maxSongId at 41 it becomes "42".
                                    local.Id = (++maxSongId).ToString();
                                    local.Path = localPath;
                                    local.DisplayName = s.DisplayName;
                                    local.Title = s.Title;
                                    local.Artist = s.Artist;
                                    local.Album = s.Album;
                                    local.Duration = s.Duration;
                                    local.Size = s.Size;
                                    local.UpdateTime = s.UpdateTime;
                                    local.IsSync = true;
                                    localSongs.Add(local);
                                    SyncInfo info1 = new SyncInfo();
                                    info1.LocalId = Convert.ToInt32(Convert.ToInt32(local.Id));
                                    info1.PhoneId = Convert.ToInt32(s.Id);
                                    info1.SyncTime = DateTime.Now;
                                    info1.IsSync = true;
                                    info.Add(info1);
                                }
                            }
                            else
                            {
                                try
                                {
                                    // A matched library song whose file is missing gets the device
                                    // file pulled back to its recorded path.
                                    if (!File.Exists(localSongs[localIndex].Path))
                                    {
                                        FileService.PullFile(s.Path, localSongs[localIndex].Path, bgwSync);
                                    }
                                }
                                catch { }
                                do_count++;
                                bgwSync.ReportProgress(do_count * 99 / count, s.DisplayName);
                                // Marking the library song as synced makes the second pass skip
                                // it.
                                localSongs[localIndex].IsSync = true;
                                SyncInfo i1 = new SyncInfo();
                                i1.LocalId = Convert.ToInt32(localSongs[localIndex].Id);
                                i1.PhoneId = Convert.ToInt32(s.Id);
                                i1.SyncTime = DateTime.Now;
                                i1.IsSync = true;
                                info.Add(i1);
                            }
                        }
                        else
                        {
                            do_count++;
                            bgwSync.ReportProgress(do_count * 99 / count, s.DisplayName);
                            // An existing pairing means both sides already exist, so
                            // SyncWithLocalMedia decides which side changed since the pairing's
                            // SyncTime.
                            SyncWithLocalMedia(s, index);
                        }
                        // Every device song is marked synced after the first pass visits it.
                        s.IsSync = true;
                    }

                    bool isDelete = Framework.Setting.Settings.IsDeleteMusicLib;
                    // Second pass: library songs that no device song claimed. The loop index is
                    // managed by hand because songs can be removed inside it.
                    for (i = 0; i < localSongs.Count; i++)
                    {
                        if (bgwSync.CancellationPending)
                        {
                            return;
                        }
                        BaseMedia s = localSongs[i];
                        currentLoadMediaFile = s.DisplayName;
                        if (s.IsSync)
                        {
                            continue;
                        }
                        do_count++;
                        // No pairing means a new library song to push. A pairing that the first
                        // pass never reached means its device song has been removed.
                        int index = IsExistedSyncInfoByLocal(s, info);
                        if (index == -1)
                        {
                            bgwSync.ReportProgress(do_count * 98 / count, s.DisplayName);
                            // Skips the push when a device song has the same path or title,
                            // together with the same size or artist.
                            if (!IsExistedRemoteFile(s, defaultFolder + s.DisplayName))
                            {
                                // Index 0 starts GetPath at the plain name, so the result is the
                                // first free name in mediaObjList.
                                string remotePath = GetPath(defaultFolder + s.DisplayName, 0);
                                if (!string.IsNullOrEmpty(remotePath))
                                {
                                    if (File.Exists(s.Path))
                                    {
                                        if (FileService.PushFile(s.Path, remotePath, bgwSync))
                                        {
                                            BaseMedia mobile = new BaseMedia();
                                            mobile.Path = remotePath;
                                            mobile.DisplayName = s.DisplayName;
                                            mobile.Title = s.Title;
                                            mobile.Artist = s.Artist;
                                            mobile.Album = s.Album;
                                            mobile.Duration = s.Duration;
                                            mobile.Size = s.Size;
                                            mobile.UpdateTime = s.UpdateTime;
                                            int id = mediaService.AddObject(mobile, currentTabId);
                                            mobile.Id = id.ToString();
                                            mediaObjList.Add(mobile);
                                            // A pairing is recorded only for a positive device id
                                            // returned by AddObject.
                                            if (id > 0)
                                            {
                                                SyncInfo info1 = new SyncInfo();
                                                info1.LocalId = Convert.ToInt32(s.Id);
                                                info1.PhoneId = id;
                                                info1.SyncTime = DateTime.Now;
                                                info1.IsSync = true;
                                                info.Add(info1);
                                            }
                                        }
                                    }

                                }
                            }
                        }
                        else
                        {
                            bgwSync.ReportProgress(do_count * 98 / count, s.DisplayName);
                            // With IsDeleteMusicLib set, the library song is removed without
                            // asking. Otherwise a dialog is shown from the worker thread, which
                            // waits for the answer.
                            if (isDelete || MessageBox.Show("The song(" + s.DisplayName + ")has been removed from your Android Device, Whether you want to remove the song from your Mobisynapse library or not?", "Mobisynapse", MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                localSongs.RemoveAt(i);

                                info.RemoveAt(index);
                                // Steps back so the song that moved into slot i is examined next.
                                i--;
                            }
                            else {
                                // Keeping the song keeps its pairing, because only pairings with
                                // IsSync set are written below.
                                info[index].IsSync = true;
                            }
                        }
                    }
                    // Only pairings confirmed in this run are saved. Pairings that were loaded but
                    // never marked synced are dropped here.
                    List<SyncInfo> list = new List<SyncInfo>();
                    for (i = 0; i < info.Count; i++)
                    {
                        if (info[i].IsSync)
                        {
                            list.Add(info[i]);
                        }
                    }
                    // Song changes are saved before the playlist passes run.
                    WriteXml.UpdateBaseMusicMedia(localSongs, maxSongId);
                    if (Framework.Setting.Settings.IsSyncPlaylist)
                    {
                        for (i = 0; i < playlists.Count; i++)
                        {
                            if (bgwSync.CancellationPending)
                            {
                                return;
                            }
                            do_count++;
                            AudioPlayList s = playlists[i].PlayList;
                            currentLoadMediaFile = s.Name;
                            
                            bgwSync.ReportProgress(do_count * 98 / count, s.Name);
                            // Device playlists are paired through syncInfos by device id. Members
                            // are translated through the song pairings in info.
                            int index = IsExistedSyncInfoByDevice(s, syncInfos);

                            if (index == -1)
                            {
                                // An unpaired device playlist is matched to a library playlist by
                                // exact, case-sensitive name.
                                int localIndex = GetLocalPlaylist(s);
                                if (localIndex == -1)
                                {
                                    AudioPlaylistMembers pm = new AudioPlaylistMembers();
                                    pm.IsSync = true;
                                    // The assignment inside the call raises maxPlaylist, so the
                                    // pairing below stores the same new id.
                                    pm.PlayList = new AudioPlayList(maxPlaylist = maxPlaylist + 1, s.Name, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                                    // Device members without a song pairing are left out of the
                                    // new library playlist.
                                    pm.Members = GetLocalPlaylistMember(playlists[i].Members);
                                    localPlaylists.Add(pm);
                                    SyncInfo p = new SyncInfo();
                                    p.IsSync = true;
                                    p.LocalId = maxPlaylist;
                                    p.PhoneId = s.Id;
                                    p.SyncTime = DateTime.Now;
                                    syncInfos.Add(p);
                                }
                                else
                                {
                                    do_count++;
                                    localPlaylists[localIndex].IsSync = true;
                                    IList<AudioPlaylistMember> plm = GetDevicePlaylistMember(localPlaylists[localIndex].Members);
                                    playlists[i].Members = plm;
                                    playlists[i].PlayList.Name = localPlaylists[localIndex].PlayList.Name;
                                    // Passes the device playlist id, the library name and the
                                    // translated members to the service. A pairing is stored only
                                    // when the call returns true.
                                    bool isSync = mediaService.InsertAudioAndDelBeforeInPlayList(playlists[i].PlayList.Id, playlists[i].PlayList.Name, plm);
                                    if (isSync)
                                    {
                                        SyncInfo si = new SyncInfo();
                                        si.IsSync = true;
                                        si.LocalId = localPlaylists[localIndex].PlayList.Id;
                                        si.PhoneId = s.Id;
                                        si.SyncTime = DateTime.Now;
                                        syncInfos.Add(si);
                                    }
                                }
                            }
                            else
                            {
                                do_count++;
                                SyncWithLocalMedia(playlists[i], index);
                            }
                        }
                        // Library playlists not marked synced had no device counterpart in the
                        // pass above.
                        for (i = 0; i < localPlaylists.Count; i++)
                        {
                            if (bgwSync.CancellationPending)
                            {
                                return;
                            }
                            if (!localPlaylists[i].IsSync)
                            {
                                do_count++;
                                currentLoadMediaFile = localPlaylists[i].PlayList.Name;
                                bgwSync.ReportProgress(do_count * 98 / count, localPlaylists[i].PlayList.Name);
                                int dindex = IsExistedSyncInfoByLocal(localPlaylists[i].PlayList, syncInfos);
                                if (dindex == -1)
                                {
                                    localPlaylists[i].IsSync = true;
                                    IList<AudioPlaylistMember> members = GetDevicePlaylistMember(localPlaylists[i].Members);
                                    // The new device playlist is sent with id 0; InsertPlaylist
                                    // returns the id the device gives it.
                                    AudioPlaylistMembers apm = new AudioPlaylistMembers(new AudioPlayList(0, localPlaylists[i].PlayList.Name, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")), members);
                                    int playlistID = mediaService.InsertPlaylist(apm);
                                    if (playlistID > 0)
                                    {
                                        SyncInfo s = new SyncInfo();
                                        s.IsSync = true;
                                        s.LocalId = localPlaylists[i].PlayList.Id;
                                        s.PhoneId = playlistID;
                                        s.SyncTime = DateTime.Now;
                                        syncInfos.Add(s);
                                    }
                                }
                                else
                                {
                                    // A paired library playlist with no device playlist is removed
                                    // together with its pairing, without the prompt used for
                                    // songs.
                                    localPlaylists.RemoveAt(i);
                                    syncInfos.RemoveAt(dindex);
                                    i--;
                                }
                            }
                        }
                    }

                    // Number of song pairings at the front of list, passed to ReWriteMusicSyncInfo
                    // together with the combined list.
                    int listCount = list.Count;

                    if (!Framework.Setting.Settings.IsSyncPlaylist)
                    {
                        // When playlists were not synced, the stored playlist pairings are read
                        // again so that the loop below can carry over those marked IsSync.
                        syncInfos = ReadXml.ReadPlayListSyncInfo(deviceId);
                        if (syncInfos == null)
                        {
                            syncInfos = new List<SyncInfo>();
                        }
                    }
                    for (i = 0; i < syncInfos.Count; i++)
                    {
                        if (syncInfos[i].IsSync)
                        {
                            list.Add(syncInfos[i]);
                        }
                    }
                    WriteXml.UpdateAudioPlayList(localPlaylists, maxPlaylist);

                    WriteXml.ReWriteMusicSyncInfo(deviceId, list, listCount);
                    bgwSync.ReportProgress(100, "ok");
                }
            }
            catch (Exception ex)
            {
                // Every failure in the run ends here: an error log line with code 051002 and a
                // "Failed to sync..." report.
                string Fail = ex.Message;
                Framework.FileOPert.Append(Framework.Constant.LOG_FILE_NAME, "051002:" + Fail);
                bgwSync.ReportProgress(100,"Failed to sync...");
            }
        }
        /// <summary>
        /// A device song counts as the same when its path or title matches and its size or artist
        /// matches. For example, the same title with a different size but the same artist still
        /// counts.
        /// </summary>
        private bool IsExistedRemoteFile(BaseMedia localMedia, string path)
        {
            bool isExisted = false;
            if (mediaObjList == null)
            {
                return isExisted;
            }
            for (int i = 0; i < mediaObjList.Count; i++)
            {
                // The inner if is the whole body of the outer one, so both conditions must hold.
                if (mediaObjList[i].Path.Equals(path)|| mediaObjList[i].Title.Equals(localMedia.Title))
                    if (mediaObjList[i].Size == localMedia.Size|| mediaObjList[i].Artist.Equals(localMedia.Artist))
                {
                    isExisted = true;
                    break;
                }
            }
            return isExisted;
        }

        /// <summary>
        /// Turns device audio ids into library ids by looking up PhoneId in info. Each new member
        /// has id 0 and keeps its PlayOrder, and a member with no pairing is dropped.
        /// </summary>
        private IList<AudioPlaylistMember> GetLocalPlaylistMember(IList<AudioPlaylistMember> deviceMembers)
        {
            IList<AudioPlaylistMember> np = new List<AudioPlaylistMember>();
            foreach (AudioPlaylistMember member in deviceMembers)
            {
                
                int id = member.AudioId;
                foreach (SyncInfo s in info)
                {
                    if (s.PhoneId == id)
                    {
                        np.Add(new AudioPlaylistMember(0, s.LocalId, member.PlayOrder));
                        break;
                    }
                }
            }
            return np;
        }

        /// <summary>
        /// The reverse of GetLocalPlaylistMember: library audio ids become device ids through
        /// LocalId, and members with no pairing are dropped.
        /// </summary>
        private IList<AudioPlaylistMember> GetDevicePlaylistMember(IList<AudioPlaylistMember> localMembers)
        {
            IList<AudioPlaylistMember> np = new List<AudioPlaylistMember>();
            foreach (AudioPlaylistMember member in localMembers)
            {

                int id = member.AudioId;
                foreach (SyncInfo s in info)
                {
                    if (s.LocalId == id)
                    {
                        np.Add(new AudioPlaylistMember(0, s.PhoneId, member.PlayOrder));
                        break;
                    }
                }
            }
            return np;
        }

        /// <summary>
        /// Returns the position in infos of the first pairing whose device id equals the playlist
        /// id, or -1.
        /// </summary>
        private int IsExistedSyncInfoByDevice(AudioPlayList s, List<SyncInfo> infos)
        {
            int index = -1;

            foreach (SyncInfo i in infos)
            {
                index++;
                if (i.PhoneId == Convert.ToInt32(s.Id))
                {
                    return index;
                }
            }
            return -1;
        }
        /// <summary>
        /// Returns the position in infos of the first pairing whose library id equals the playlist
        /// id, or -1.
        /// </summary>
        private int IsExistedSyncInfoByLocal(AudioPlayList s, List<SyncInfo> infos)
        {
            int index = -1;

            foreach (SyncInfo i in infos)
            {
                index++;
                if (i.LocalId == Convert.ToInt32(s.Id))
                {
                    return index;
                }
            }
            return -1;
        }
        /// <summary>
        /// Returns the position in localPlaylists of the first playlist with exactly the same name,
        /// or -1.
        /// </summary>
        private int GetLocalPlaylist(AudioPlayList s)
        {
            int localId = -1;
            int i = 0;
            foreach (AudioPlaylistMembers m in localPlaylists)
            {
                if (s.Name.Equals(m.PlayList.Name))
                {
                    localId = i;
                    break;
                }
                i++;
            }
            return localId;
        }
        /// <summary>
        /// Finds the library playlist named by the pairing's LocalId. If that playlist is gone, the
        /// device playlist is deleted and the pairing removed; otherwise SyncMedia reconciles the
        /// two.
        /// </summary>
        private void SyncWithLocalMedia(AudioPlaylistMembers s, int index)
        {
            int localIndex = -1;
            int i = 0;
            foreach (AudioPlaylistMembers p in localPlaylists)
            {
                if (syncInfos[index].LocalId == Convert.ToInt32(p.PlayList.Id))
                {
                    localIndex = i;
                    break;
                }
                i++;
            }
            // The pairing is removed only when DeletePlaylist returns true. On failure it stays,
            // without IsSync, and is not written.
            if (localIndex == -1)
            {
                MediaService service = new MediaService();
                if (service.DeletePlaylist(s.PlayList))
                {
                    syncInfos.RemoveAt(index);
                    s.IsSync = true;
                }
                return;
            }

            SyncMedia(s, localIndex, index);
            // Marking the pairing keeps it in the saved list at the end of the run.
            syncInfos[index].IsSync = true;

        }
        /// <summary>
        /// Compares each side's UpdateTime with the pairing's SyncTime. Unchanged on both sides
        /// means nothing to do, one side changed means that side wins, and both changed means the
        /// newer one wins. DateTime.Parse throws on an unreadable time, which ends the run in the
        /// DoWork catch.
        /// </summary>
        private void SyncMedia(AudioPlaylistMembers device, int localIndex, int index)
        {
            AudioPlaylistMembers local = localPlaylists[localIndex];
            DateTime dd = DateTime.Parse(device.PlayList.UpdateTime);
            DateTime ld = DateTime.Parse(local.PlayList.UpdateTime);
            int logo = 0;
            if (dd.CompareTo(syncInfos[index].SyncTime) <= 0)
            {
                // Device unchanged and library changed, so the library playlist is copied to the
                // device (logo 1).
                if (ld.CompareTo(syncInfos[index].SyncTime) <= 0)
                {
                    localPlaylists[localIndex].IsSync = true;
                    return;
                }
                else
                {
                    logo = 1;
                }
            }
            else
            {
                // With SyncTime 10:00, a device time of 10:05 and a library time of 09:50, only
                // the device changed, so logo 2 copies the device playlist into the library.
                if (ld.CompareTo(syncInfos[index].SyncTime) <= 0)
                {
                    logo = 2;
                }
                else if (dd.CompareTo(ld) > 0)
                {
                    logo = 2;
                }
                else if (ld.CompareTo(dd) > 0)
                {
                    logo = 1;
                }
                else
                {
                    // Both sides changed at exactly the same time, so neither is copied.
                    localPlaylists[localIndex].IsSync = true;
                    return;
                }
            }
            if (logo == 1)
            {
                IList<AudioPlaylistMember> np = GetDevicePlaylistMember(local.Members);
                // The device playlist keeps its id and receives the library name and the
                // translated members.
                mediaService.InsertAudioAndDelBeforeInPlayList(device.PlayList.Id, local.PlayList.Name,np);
            }
            else
            {
                IList<AudioPlaylistMember> np = GetLocalPlaylistMember(device.Members);
                // The library copy takes the device members, translated to library ids, and the
                // device name.
                local.Members = np;
                local.PlayList.Name = device.PlayList.Name;
            }
            local.IsSync = true;
            localPlaylists[localIndex] = local;
        }
        /// <summary>
        /// Finds a device path that no known device song uses. Index n &gt; 0 inserts n before the
        /// last '.', and each taken name makes the method call itself again with the next n. For
        /// example, if "/sdcard/music/a.mp3" is taken, it tries "/sdcard/music/a1.mp3", then
        /// "a2.mp3", and so on. A name with index above 0 needs a '.', or Substring gets a negative
        /// length.
        /// </summary>
        private string GetPath(string path, int index)
        {
            string p = path;
            if (index > 0)
            {
                int dindex = path.LastIndexOf('.');
                p = path.Substring(0, dindex) + index.ToString() + path.Substring(dindex);
            }
            for (int i = 0; i < mediaObjList.Count; i++)
            {
                if (mediaObjList[i].Path.Equals(p))
                {
                    index++;
                    p = "";
                    break;
                }
            }
            if (string.IsNullOrEmpty(p))
            {
                return GetPath(path, index);
            }
            return p;
        }
        /// <summary>
        /// Returns the position in infos of the first pairing whose library id equals the song id,
        /// or -1.
        /// </summary>
        private int IsExistedSyncInfoByLocal(BaseMedia s, List<SyncInfo> infos)
        {
            int index = -1;

            foreach (SyncInfo i in infos)
            {
                index++;
                if (i.LocalId == Convert.ToInt32(s.Id))
                {
                    return index;
                }
            }
            return -1;
        }
        /// <summary>
        /// Finds a device song with the same size and the same display name, title or file name.
        /// The file name is taken after the last '/' on the device path and after the last '\\' on
        /// the library path.
        /// </summary>
        private int GetDeviceMedia(BaseMedia s)
        {
            int d = -1;
            int i = 0;
            foreach (BaseMedia m in mediaObjList)
            {
                if (m.Size == s.Size)
                {
                    if (m.DisplayName == s.DisplayName || m.Title == s.Title || m.Path.Substring(m.Path.LastIndexOf('/') + 1).Equals(s.Path.Substring(s.Path.LastIndexOf('\\') + 1)))
                    {
                        d = i;
                        break;
                    }
                }
                i++;
            }
            return d;
        }
        /// <summary>
        /// The mirror of GetDeviceMedia: it searches localSongs and splits the library path at '\\'
        /// and the device path at '/'.
        /// </summary>
        private int GetLocalMedia(BaseMedia s)
        {
            int d = -1;
            int i = 0;
            foreach (BaseMedia m in localSongs)
            {
                if (m.Size == s.Size)
                {
                    if (m.DisplayName == s.DisplayName || m.Title == s.Title || m.Path.Substring(m.Path.LastIndexOf('\\') + 1).Equals(s.Path.Substring(s.Path.LastIndexOf('/') + 1)))
                    {
                        d = i;
                        break;
                    }
                }
                i++;
            }
            return d;
        }
        /// <summary>
        /// Finds the library song named by the pairing's LocalId. If it is gone, the device song is
        /// deleted and the pairing dropped; otherwise SyncMedia reconciles the two.
        /// </summary>
        private void SyncWithLocalMedia(BaseMedia s, int index)
        {
            int d = -1;
            int i = 0;
            foreach (BaseMedia m in localSongs)
            {
               if(info[index].LocalId == Convert.ToInt32(m.Id))
               {
                    d = i;
                    break;
               }
                i++;
            }            
            // The pairing is removed only when DeleteObject returns true, and then the device song
            // is marked synced.
            if(d == -1)
            {
                MediaService service = new MediaService();
                if (service.DeleteObject(currentTabId, s))
                {
                    info.RemoveAt(index);
                    s.IsSync = true;
                }
                return;
            }

            SyncMedia(s, d, index);
            // Marking the pairing keeps it in the saved list at the end of the run.
            info[index].IsSync = true;
        }
        /// <summary>
        /// Uses the same time rules as the playlist overload: logo 1 copies the library song to the
        /// device and logo 2 copies the device song to the library. Only the details are copied
        /// when the sizes match; otherwise the file itself is copied.
        /// </summary>
        private void SyncMedia(BaseMedia device, int localIndex, int index)
        {
            BaseMedia local = localSongs[localIndex];
            DateTime dd = DateTime.Parse(device.UpdateTime);
            DateTime ld = DateTime.Parse(local.UpdateTime);
            int logo = 0;
            // Both update times are compared with the pairing's SyncTime, which is updated below
            // when a copy succeeds.
            if (dd.CompareTo(info[index].SyncTime) <= 0)
            {
                if (ld.CompareTo(info[index].SyncTime) <= 0)
                {
                    localSongs[localIndex].IsSync = true;
                    return;
                }
                else
                {
                    logo = 1;
                }
            }
            else
            {
                if (ld.CompareTo(info[index].SyncTime) <= 0)
                {
                    logo = 2;
                } else if (dd.CompareTo(ld) > 0)
                {
                    logo = 2;             
                }
                else if (ld.CompareTo(dd) > 0)
                {
                    logo = 1;
                }
                else
                {
                    localSongs[localIndex].IsSync = true;
                    return;
                }
            }
            if (logo == 1)//设备 改名，改详细信息，换文件
            {
                // Equal sizes are taken to mean the same audio, so only the details are written to
                // the device record.
                if (device.Size == local.Size)
                {
                    device.DisplayName = local.DisplayName;
                    device.Title = local.Title;
                    device.Album = local.Album;
                    device.Artist = local.Artist;
                    device.Duration = local.Duration;
                    if (MediaService.UpdateObject(device, currentTabId))
                    {
                        info[index].SyncTime = DateTime.Now;
                    }
                   
                }
                else
                {
                    // The device file is renamed to .bak first, so it can be restored if the push
                    // fails.
                    string backupPath = device.Path + ".bak";
                    mediaService.Rename(device.Path, backupPath);
                    // The new device file keeps the device directory and takes the library file
                    // name.
                    string remotdPath = device.Path.Substring(0, device.Path.LastIndexOf('/') + 1) + Path.GetFileName(local.Path);
                    if (FileService.PushFile(local.Path, remotdPath, bgwSync))
                    {
                        device.Path = remotdPath;
                        device.DisplayName = local.DisplayName;
                        device.Title = local.Title;
                        device.Size = local.Size;
                        device.Album = local.Album;
                        device.Artist = local.Artist;
                        device.Duration = local.Duration;
                        device.MimeType = local.MimeType;
                        DateTime date = DateTime.Now;
                        // The device record gets the current time, and the pairing gets the same
                        // moment, so the next run treats this side as unchanged.
                        device.UpdateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        if (MediaService.UpdateObject(device, currentTabId))
                        {
                            info[index].SyncTime = date;
                        }

                        // The backup is removed only after a successful push.
                        FileService.RemoveDeviceFile(backupPath);
                    }
                    else
                    {
                        mediaService.Rename(backupPath, device.Path);
                    }
                }
            }
            else 
            {
                // Equal sizes mean only the details and the update time are copied into the
                // library record.
                if (local.Size == device.Size)
                {
                    local.Duration = device.Duration;
                    local.Artist = device.Artist;
                    local.Album = device.Album;
                    local.DisplayName = device.DisplayName;
                    local.Title = device.Title;
                    local.MimeType = device.MimeType;
                    local.UpdateTime = device.UpdateTime;
                    info[index].SyncTime = DateTime.Now;
                }
                else
                {
                    string deviceFileName = device.Path.Substring(device.Path.LastIndexOf('/') + 1);
                    // A device file name that is not a plain name is not used as a library path.
                    // The song is marked synced and left unchanged.
                    if (!IsPlainName(deviceFileName))
                    {
                        local.IsSync = true;
                        localSongs[localIndex] = local;
                        return;
                    }
                    // The pulled file keeps the library directory and takes the device file name.
                    string ss = local.Path.Substring(0, local.Path.LastIndexOf('\\')+1) + deviceFileName;
                    // When the target is the existing library file, it is moved to .bak first, and
                    // any old .bak is deleted so File.Move can succeed.
                    if (ss.Equals(local.Path) && File.Exists(local.Path))
                    {
                        if (File.Exists(local.Path + ".bak"))
                        {
                            File.Delete(local.Path + ".bak");
                        }
                        File.Move(local.Path, local.Path + ".bak");
                    }
                    if (FileService.PullFile(device.Path, ss, bgwSync))
                    {
                        try
                        {
                            // The backup is removed after a successful pull; a delete failure is
                            // ignored.
                            File.Delete(local.Path + ".bak");
                        }
                        catch { }
                        local.Path = ss;
                        local.Artist = device.Artist;
                        local.Album = device.Album;
                        local.Duration = device.Duration;
                        local.Size = device.Size;

                        local.DisplayName = device.DisplayName;
                        local.Title = device.Title;
                        local.MimeType = device.MimeType;
                        local.UpdateTime = device.UpdateTime;
                        info[index].SyncTime = DateTime.Now;
                    }
                    // Only a library file moved to .bak above is put back; without one the
                    // library file is left as it is.
                    else if (File.Exists(local.Path + ".bak"))
                    {
                        if (File.Exists(local.Path))
                        {
                            File.Delete(local.Path);
                        }
                        File.Move(local.Path + ".bak", local.Path);
                    }
                }
            }
            local.IsSync = true;
            localSongs[localIndex] = local;
        }

        /// <summary>
        /// With no pairings, every library song is new; otherwise a song is new when no pairing has
        /// its id as LocalId.
        /// </summary>
        private List<BaseMedia> GetNewMusic(IList<BaseMedia> localMedia, List<SyncInfo> infos)
        {
            List<BaseMedia> list = new List<BaseMedia>();
            if (infos == null || infos.Count == 0)
            {
                list.AddRange(localMedia);
            }
            else
            {
                foreach(BaseMedia m in localMedia)
                {
                    if ( IsExistedSyncInfoForLocal(m, infos)== -1)
                    {
                        list.Add(m);
                    }
                }
            }
            return list;
        }
        /// <summary>
        /// Returns the position in infos of the first pairing whose library id equals the song id,
        /// or -1.
        /// </summary>
        private int IsExistedSyncInfoForLocal(BaseMedia s, List<SyncInfo> infos)
        {
            int index = -1;
            int j = -1;
            foreach (SyncInfo i in infos)
            {
                index++;
                if (i.LocalId == Convert.ToInt32(s.Id))
                {
                    j = index;
                    break;
                }
            }
            return j;
        }

        /// <summary>
        /// Returns the position in infos of the first pairing whose device id equals the song id,
        /// or -1.
        /// </summary>
        private int IsExistedSyncInfoForDevice(BaseMedia s, List<SyncInfo> infos)
        {
            int index = -1;
            int j = -1;
            foreach (SyncInfo i in infos)
            {
                index++;
                if (i.PhoneId == Convert.ToInt32(s.Id))
                {
                    j = index;
                    break;
                }
            }
            return j;
        }
        /// <summary>
        /// Runs on the UI thread. A report without a state object changes only the label, showing
        /// currentLoadMediaFile and the percent. A report with one sets the bar and shows the text.
        /// </summary>
        private void bgwSync_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            try {
                if (e.UserState == null)
                {
                    lblSync.Text = currentLoadMediaFile + ": " + e.ProgressPercentage.ToString() + "%";
                }
                else
                {
                    // The bar keeps the default range of 0 to 100, so any other value throws, and
                    // the catch below drops that report.
                    pbSync.Value = e.ProgressPercentage;
                    lblSync.Text = e.UserState.ToString();
                }
            }
            catch { }
        }

        /// <summary>
        /// Sets the same text whatever the worker reported, refreshes maxSongId from the saved
        /// library and closes the control through closeHander.
        /// </summary>
        private void bgwSync_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            pbSync.Visible = false;
            lblSync.Text = "Sync: OK";
            maxSongId = WriteXml.GetTrackMax();
            closeHander();
        }

        /// <summary>
        /// Returns null when the library file does not exist. Otherwise it joins the device folder
        /// and the library file name and makes the result unique with GetPath.
        /// </summary>
        private string GetRemotePathByLocalPath(string defaultRemotePath,string path)
        {

            FileInfo fi = new FileInfo(path);
            if (fi.Exists)
            {
                string remoePath = defaultRemotePath + fi.Name;
                return GetPath(remoePath, 0);
            }
            return null;
        }

        /// <summary>
        /// Rebuilds the device directory tree under the library folder and creates missing
        /// directories on the way. For example, "/sdcard/music/rock/a.mp3" under "C:\Lib" gives
        /// "C:\Lib\sdcard\music\rock\a.mp3".
        /// </summary>
        private string GetLocalPathByRemotePath(string defaultLibPath,string path)
        {
            string[] subPath = path.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            string localPath= defaultLibPath;
            for (int j = 0; j < subPath.Length - 1; j++)
            {
                // A directory segment that is not a plain name is left out, so the path has one
                // level less.
                if (!IsPlainName(subPath[j]))
                {
                    continue;
                }
                localPath += Path.DirectorySeparatorChar + subPath[j];
                if (!Directory.Exists(localPath))
                {
                    Directory.CreateDirectory(localPath);
                }
            }
            string fileName = path.Substring(path.LastIndexOf('/') + 1);
            // An unusable file name returns null, and the caller skips the song. Directories
            // created above are kept.
            if (!IsPlainName(fileName))
            {
                return null;
            }
            return localPath + Path.DirectorySeparatorChar + fileName;
        }

        /// <summary>
        /// Rejects null or empty names, "." and "..", and any name with a character from
        /// Path.GetInvalidFileNameChars. A name that passes cannot refer to a parent directory or
        /// contain a directory separator.
        /// </summary>
        private static bool IsPlainName(string name)
        {
            return !string.IsNullOrEmpty(name) && name != "." && name != ".."
                && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }
        /// <summary>
        /// Highest library song id. New library songs get ids counting up from it, and it is saved
        /// with the library.
        /// </summary>
        private int maxSongId;
        /// <summary>
        /// Highest library playlist id. New library playlists get ids counting up from it.
        /// </summary>
        private int maxPlaylist;
        private string deviceId;
        /// <summary>
        /// Library songs read from the music XML at the start of each run, changed by both passes
        /// and saved by WriteXml.UpdateBaseMusicMedia.
        /// </summary>
        private List<BaseMedia> localSongs;
        /// <summary>
        /// Library playlists read with the songs. IsSync marks those already handled during a run.
        /// </summary>
        private List<AudioPlaylistMembers> localPlaylists;
        

    }
}
