/*
 * Plain data holder for a contact's identity: an integer id, a starred value kept as an int, a
 * name and a note. Both strings start empty, so a default-constructed instance returns no null
 * until a setter assigns one.
 */
namespace Telrilin.DesktopManager.Framework.Domain
{
    public class BaseContact
    {
        private int id;
        /// <summary>
        /// Stored exactly as passed to a constructor or the setter; no range is enforced, so any
        /// int is accepted.
        /// </summary>
        private int starred;
        private string name = "";
        private string note = "";
         
        public BaseContact()
        {
        }
         
        public BaseContact(int id, string name,int star)
        {
            this.id = id;
            this.name = name;//[rawname][left],[name],[rright],[pinyin]
            this.starred = star;
        }
         
        public BaseContact(int id, string name, int star, string notes)
        {
            this.id = id;
            this.name = name;//[rawname][left],[name],[rright],[pinyin]
            this.starred = star;
            this.note = notes;
        }
         
        public int Id
        {
            get { return id; }
            set { id = value; }
        }
         
        public int Starred
        {
            get { return starred; }
            set { starred = value; }
        }
         
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
         
        public string Note
        {
            get { return note; }
            set { note = value; }
        }
    }
}
