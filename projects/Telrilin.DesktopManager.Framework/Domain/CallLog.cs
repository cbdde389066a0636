using System;

namespace Telrilin.DesktopManager.Framework.Domain
{
    /// <summary>
    /// One call of the phone's call log; Type 1 incoming, 2 outgoing, 3 missed, Duration in
    /// seconds.
    /// </summary>
    public class CallLog
    {
        public int Id { get; set; }

        public string Number { get; set; }

        public string Name { get; set; }

        public int Type { get; set; }

        public DateTime Date { get; set; }

        public long Duration { get; set; }
    }
}
