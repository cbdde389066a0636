namespace Telrilin.DesktopManager.Framework.Domain
{
    /// <summary>
    /// A titled value of a phone record (a phone number, an e-mail address, ...); Type tells
    /// which. Its property names are the element names of a request's list items.
    /// </summary>
    public class BasePaarung
    {
        public BasePaarung()
        {
        }

        public BasePaarung(int id, int type, string title, string content)
        {
            Id = id;
            Type = type;
            Title = title;
            Content = content;
        }

        public int Id { get; set; }

        public int Type { get; set; }

        public string Title { get; set; }

        public string Content { get; set; }
    }
}
