namespace Telrilin.DesktopManager.Framework.Data
{
    /// <summary>
    /// What a media page does with the chosen items. The values are the action codes the pages
    /// also use as plain numbers (2 is their "move").
    /// </summary>
    public enum EditType
    {
        Play = 0,
        Delete = 1,
        Export = 3,
        SetWallpaper = 5,
        SetRing = 6
    }
}
