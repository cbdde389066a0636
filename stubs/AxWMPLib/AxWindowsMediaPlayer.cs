// Stand-in for the Windows Media Player ActiveX wrapper (AxWMPLib.AxWindowsMediaPlayer): a plain
// Control that paints nothing of its own but keeps the URL, the current playlist, the current
// media and the play state, and walks the playlist as the form's calls ask.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using WMPLib;

namespace AxWMPLib
{
    public class AxWindowsMediaPlayer : Control, ISupportInitialize
    {
        private readonly Player player = new Player();

        /// <summary>
        /// The ActiveX state the designer keeps in the form's resx. Held as given; this stand-in
        /// has no ActiveX state to restore from it, and null is accepted.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(null)]
        public AxHost.State OcxState { get; set; }

        /// <summary>
        /// The current item's path. Setting it replaces the playlist with that one item and plays
        /// it; setting "" or null clears the playlist.
        /// </summary>
        [DefaultValue("")]
        public string URL
        {
            get { return player.Current == null ? "" : player.Current.sourceURL; }
            set
            {
                player.clear();
                if (string.IsNullOrEmpty(value))
                    return;
                player.appendItem(new WindowsMediaPlayerClass().newMedia(value));
                player.play();
            }
        }

        [Browsable(false)]
        public IWMPPlaylist currentPlaylist
        {
            get { return player; }
        }

        [Browsable(false)]
        public IWMPControls Ctlcontrols
        {
            get { return player; }
        }

        /// <summary>The item played, or last played; null before any.</summary>
        [Browsable(false)]
        public IWMPMedia currentMedia
        {
            get { return player.Current; }
        }

        [Browsable(false)]
        public WMPPlayState playState
        {
            get { return player.State; }
        }

        public IWMPMedia newMedia(string bstrURL)
        {
            return new WindowsMediaPlayerClass().newMedia(bstrURL);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
