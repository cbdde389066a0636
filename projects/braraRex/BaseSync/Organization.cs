/*
 * Holds one organization entry (numeric id and type, label, company and job title) as a plain
 * mutable record with no database or validation logic. Every field has a non-null default, so a
 * parameterless instance reads as zeros, empty strings and not deleted.
 */
using System;

namespace braraRex.BaseSync
{
    public class Organization
    {
        #region Field
        private int id = 0;
        private int type = 0;
        private string label = "";
        private string company = "";
        private string jobTitle = "";
        /// <summary>
        /// Neither constructor sets this, so it stays false until the IsDeleted setter is used.
        /// </summary>
        private bool isDeleted = false;
        #endregion

        #region Constructor
        public Organization() { }

        /// <summary>
        /// Strings are stored as given, so null arguments replace the empty-string defaults.
        /// </summary>
        public Organization(int id, int type, string label, string company, string jobTitle)
        {
            this.id = id;
            this.type = type;
            this.label = label;
            this.company = company;
            this.jobTitle = jobTitle;
        }
        #endregion

        #region Properties
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        public int Type
        {
            get { return type; }
            set { type = value; }
        }

        public string Label
        {
            get { return label; }
            set { label = value; }
        } 

        public string Company
        {
            get { return company; }
            set { company = value; }
        }

        public string JobTitle
        {
            get { return jobTitle; }
            set { jobTitle = value; }
        }

        public bool IsDeleted
        {
            get { return isDeleted; }
            set { isDeleted = value; }
        }
        #endregion
    }
}
