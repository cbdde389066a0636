using System;

namespace Telrilin.DesktopManager.Framework.Domain
{
    /// <summary>
    /// A record of a media sync: which library item went with which phone item, and when.
    /// </summary>
    public class SyncInfo
    {
        public int LocalId { get; set; }

        public int PhoneId { get; set; }

        public DateTime SyncTime { get; set; }

        public bool IsSync { get; set; }
    }
}
