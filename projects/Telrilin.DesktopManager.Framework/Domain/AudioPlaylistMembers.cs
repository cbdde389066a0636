using System.Collections.Generic;

namespace Telrilin.DesktopManager.Framework.Domain
{
    /// <summary>
    /// A playlist with its members.
    /// </summary>
    public class AudioPlaylistMembers
    {
        public AudioPlaylistMembers()
        {
            Members = new List<AudioPlaylistMember>();
        }

        public AudioPlaylistMembers(AudioPlayList playList, IList<AudioPlaylistMember> members)
        {
            PlayList = playList;
            Members = members;
        }

        public AudioPlayList PlayList { get; set; }

        public IList<AudioPlaylistMember> Members { get; set; }

        public bool IsSync { get; set; }

        public bool IsDevice { get; set; }
    }
}
