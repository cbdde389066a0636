/*
 * Plays a list of media files in an embedded Windows Media Player control, with a list view of
 * their file names beside it. The constructors store the paths before the controls are built. On
 * load, the player's playlist is rebuilt from those paths, the list view is filled in the same
 * order, and playback starts. Row indexes in the list view double as playlist positions.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Telrilin.DesktopManager.Framework.Media
{
    public partial class MediaPlayer : Form
    {
        List<string> filePaths;

        public MediaPlayer(List<string> filePaths)
        {
            this.filePaths = filePaths;
            InitializeComponent();
        }

        public MediaPlayer(string filePath)
        {
            this.filePaths = new List<string>();
            this.filePaths.Add(filePath);
            InitializeComponent();
        }

        private void MediaPlayer_Load(object sender, EventArgs e)
        {
            try
            {
                // Clearing first makes playlist positions start at 0, so they line up with the
                // list view rows added by ListMusic.
                this.axMusicWindowsMediaPlayer.currentPlaylist.clear();

                foreach (var filePath in this.filePaths)
                {
                    this.axMusicWindowsMediaPlayer.currentPlaylist.appendItem(this.axMusicWindowsMediaPlayer.newMedia(filePath));
                }

                ListMusic();
                this.axMusicWindowsMediaPlayer.Ctlcontrols.play();
            }
            catch
            {

            }
        }

        /// <summary>
        /// 列出歌曲
        /// </summary>
        private void ListMusic()
        {
            for (int i = 0; i < this.filePaths.Count; i++)
            {
                // Keeps the file name, e.g. "C:\Music\a.mp3" gives "a.mp3".
                string filename = System.IO.Path.GetFileName(this.filePaths[i]);
                ListViewItem item = new ListViewItem(filename);
                this.lvPlayList.Items.Add(item);
            }
        }

        /// <summary>
        /// 播放增加的文件
        /// </summary>
        public void SetFileUrl(string filePath)
        {
            try
            {
                // Inserting at position 0 in both the playlist and the list view keeps rows and
                // playlist entries aligned, with each older entry shifting down by one.
                this.axMusicWindowsMediaPlayer.currentPlaylist.insertItem(0, this.axMusicWindowsMediaPlayer.newMedia(filePath));
                this.lvPlayList.Items.Insert(0, new ListViewItem(System.IO.Path.GetFileName(filePath)));
                this.axMusicWindowsMediaPlayer.Ctlcontrols.play();
            }
            catch
            {

            }

        }

        private void lvPlayList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Drops any earlier selection so only the clicked row ends up selected.
            this.lvPlayList.SelectedItems.Clear();

            try
            {
                ListViewItem doubleClickItem = this.lvPlayList.GetItemAt(e.X, e.Y);

                // A double-click on empty space below the rows finds no item and does nothing.
                if (doubleClickItem == null)
                    return;

                doubleClickItem.Selected = true;
                // The row index picks the playlist entry; for example, the third row (index 2)
                // plays the third playlist item.
                this.axMusicWindowsMediaPlayer.Ctlcontrols.playItem(this.axMusicWindowsMediaPlayer.currentPlaylist[doubleClickItem.Index]);
            }
            catch
            {
            }
        }
    }
}
