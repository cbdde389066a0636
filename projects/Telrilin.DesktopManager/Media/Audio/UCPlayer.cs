using System.Windows.Forms;

namespace Telrilin.DesktopManager.Media.Audio
{
    /// <summary>
    /// Base of the play bars the music pages hand tracks to. A page only calls Play; what playing
    /// means is up to the derived control (MusicPlayer), so this base plays nothing itself.
    /// </summary>
    public class UCPlayer : UserControl
    {
        /// <summary>
        /// Plays url (a local file path or a web address) and shows title as the current track.
        /// </summary>
        public virtual void Play(string url, string title)
        {
        }
    }
}
