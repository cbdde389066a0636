namespace Telrilin.DesktopManager.Framework.Domain
{
    /// <summary>
    /// A media folder of the phone as the media pages list it, with its item count.
    /// </summary>
    public class FolderUtil
    {
        public FolderUtil(string folderId, string displayName, int count)
        {
            FolderId = folderId;
            DisplayName = displayName;
            Count = count;
        }

        public string FolderId { get; set; }

        public string DisplayName { get; set; }

        public int Count { get; set; }
    }
}
