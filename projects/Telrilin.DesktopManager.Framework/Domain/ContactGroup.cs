/*
 * Holds a contact group's two integer identifiers, its name and a count, set either through the
 * four-argument constructor or the individual properties.
 */
namespace Telrilin.DesktopManager.Framework.Domain
{
    public class ContactGroup
    {
        private int id;

        private int sysId;

        /// <summary>
        /// Starts empty so a default-constructed group has a non-null name; the constructor and
        /// setter can still assign null.
        /// </summary>
        private string groupName = "";

        private int num;

        public ContactGroup() { }

        public ContactGroup(int id, int sysId, string title, int num)
        {
            this.id = id;
            this.sysId = sysId;
            this.groupName = title;
            this.num = num;
        }

        public int SysId
        {
            get { return sysId; }
            set { sysId = value; }
        }


        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        public string GroupName
        {
            get { return groupName; }
            set { groupName = value; }
        }

        public int Num
        {
            get { return num; }
            set { num = value; }
        }
    }
}
