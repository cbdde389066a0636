using System.Windows.Forms;
using Telrilin.AudioPlayer;

namespace Telrilin.DesktopManager.Media
{
    /// <summary>
    /// The Music page: the PC music library and the phone's music.
    /// </summary>
    public class UCSong : UserControl
    {
        private MusicPlayer player;

        public void SetPlayer(MusicPlayer player)
        {
            this.player = player;
        }

        public void ReLoad(bool isRefresh)
        {
        }

        public void filter(string text)
        {
        }
    }
}
