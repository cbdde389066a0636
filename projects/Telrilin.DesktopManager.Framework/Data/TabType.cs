namespace Telrilin.DesktopManager.Framework.Data
{
    /// <summary>
    /// Media tab ids as MediaService takes them (0 photos, 1 videos, 2 music). The sound tabs
    /// follow in this order, which the Ringtones page's tree nodes keep.
    /// </summary>
    public enum TabType
    {
        Ring = 3,
        Notification = 4,
        Alarm = 5
    }
}
