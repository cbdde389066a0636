using System;

namespace braraRex.BaseSync
{
    /// <summary>
    /// A typed label and content pair. The meaning of Content and Label depends on Type, as listed
    /// in the comments on the fields.
    /// </summary>
    public class BasePaarung
    {
        /// <summary>
        /// Type and label of the e-mail and IM entries that fill Outlook's own slots.
        /// </summary>
        public const int EMAIL = (int)MailType.NONE;
        public const int NONE_KIND = (int)ImType.NONE;
        public const string IM_PROPERTY = "IM";

        private int id;
        private int type;//0(Tag) 1(Fax) 2(Phone) 3(Mail) 4(Group = tag + type + group) 5(session)

        private string content = "";
        //group: dictionary, fax:号码, phone:号码, mail:邮箱, tag:标签
        private string label = "";
        //group: name, fax: 标签, phone: 标签, mail:标签, tag: ""
        private bool isDeleted = false;

        public BasePaarung()
        {
        }
        public BasePaarung(int id, int type, string label, string content)
        {

            this.id = id;
            this.type = type;
            this.label = label;
            this.content = content;
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        public int Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// Gets or sets the content.
        /// </summary>
        /// <value>The content.</value>
        public string Content
        {
            get { return content; }
            set { content = value; }
        }

        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        /// <value>The label.</value>
        public string Label
        {
            get { return label; }
            set { label = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is deleted.
        /// </summary>
        /// <value><c>true</c> if this instance is deleted; otherwise, <c>false</c>.</value>
        public bool IsDeleted
        {
            get { return isDeleted; }
            set { isDeleted = value; }
        }
    }
}
