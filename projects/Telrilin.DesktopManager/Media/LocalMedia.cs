using System.Drawing;
using Telrilin.DesktopManager.Framework.Domain;

namespace Telrilin.DesktopManager.Media
{
    /// <summary>
    /// One row of a media page on its way from the loading worker to the list: the phone's media
    /// record, its thumbnail when already known, and the image index the row uses.
    /// </summary>
    public class LocalMedia
    {
        public BaseMedia baseMedia;
        public Image image;
        public int index;

        public LocalMedia(BaseMedia baseMedia, Image image, int index)
        {
            this.baseMedia = baseMedia;
            this.image = image;
            this.index = index;
        }
    }
}
