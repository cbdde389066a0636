namespace Telrilin.DesktopManager.Framework.Domain
{
    /// <summary>
    /// A text message; Type is its box: 1 inbox, 2 sent, 3 draft, 4 outbox, 5 failed.
    /// </summary>
    public class SMS
    {
        public int Id { get; set; }

        public int Person { get; set; }

        public string PersonName { get; set; }

        public string Address { get; set; }

        public string Body { get; set; }

        public string Date { get; set; }

        public int Type { get; set; }
    }
}
