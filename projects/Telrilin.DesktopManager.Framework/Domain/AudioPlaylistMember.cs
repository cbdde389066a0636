/*
 * A plain data holder that links one audio entry, by its id, to a position in a playlist. The
 * three fields are set through the constructor or the public properties, and nothing here checks
 * or orders them.
 */
namespace Telrilin.DesktopManager.Framework.Domain
{
    public class AudioPlaylistMember
    {
        private int id;
        private int audioId;
        private int playOrder;

        public AudioPlaylistMember()
        {
        }

        /// <summary>
        /// Nothing is validated here, so duplicate or negative ids and play orders are stored as
        /// given.
        /// </summary>
        public AudioPlaylistMember(int id, int audioId, int playOrder)
        {
            this.id = id;
            this.audioId = audioId;
            this.playOrder = playOrder;
        }

        public int Id
        {
            set
            {
                this.id = value;
            }
            get
            {
                return this.id;
            }
        }

        public int AudioId
        {
            set
            {
                this.audioId = value;
            }
            get
            {
                return this.audioId;
            }
        }

        public int PlayOrder
        {
            set
            {
                this.playOrder = value;
            }
            get
            {
                return this.playOrder;
            }
        }
    }
}
