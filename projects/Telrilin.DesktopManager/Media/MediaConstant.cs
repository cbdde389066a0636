namespace Telrilin.DesktopManager.Media
{
    /// <summary>
    /// Names the media pages show.
    /// </summary>
    public class MediaConstant
    {
        /// <summary>
        /// The folder-tree entry that lists every item of a tab: [0] photos, [1] videos.
        /// </summary>
        public static readonly string[] allFolderName = new string[] { "All Photos", "All Videos" };
    }
}
