/*
 * Holds one contact group's id, system id, name and number as plain get/set values. Nothing is
 * computed.
 */
namespace braraRex.BaseSync
{
    public class ContactGroup
    {
        private int id, sysId, num;
        private string groupName = "";

        /// <summary>
        /// The title argument is stored as GroupName.
        /// </summary>
        public ContactGroup(int id, int sysId, string title, int num)
        {
            this.id = id;
            this.sysId = sysId;
            this.groupName = title;
            this.num = num;

        }

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        public int SysId
        {
            get { return sysId; }
            set { sysId = value; }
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
