/*
 * Plain data holder for one organization entry: id, label, type, title and content, settable by
 * constructor or properties.
 */
using System;

namespace Telrilin.DesktopManager.Framework.Domain
{
    public class Organization
    {
        private int id;

        /// <summary>
        /// Label and the strings start at 0 and empty rather than null when the parameterless
        /// constructor is used; id defaults to 0.
        /// </summary>
        private int label = 0;

        private String type = "";

        private String title = "";

        private String content = "";

        public Organization()
        {

        }


        /// <summary>
        /// Assigns every field as given, so null strings passed here are kept.
        /// </summary>
        public Organization(int id, int label, String type, String title, String content)
        {
            this.id = id;
            this.label = label;
            this.type = type;
            this.title = title;
            this.content = content;
        }

        public int Label
        {
            get
            {
                return label;
            }
            set
            {
                this.label = value;
            }
        }

        public String Type
        {
            get
            {
                return type;
            }
            set
            {
                this.type = value;
            }
        }

        public int Id
        {
            get
            {
                return id;
            }
            set
            {
                this.id = value;
            }
        }

        public String Title
        {
            get
            {
                return title;
            }
            set
            {
                title = value;
            }
        }

        public String Content
        {
            get
            {
                return content;
            }
            set
            {
                content = value;
            }
        }
    }
}
