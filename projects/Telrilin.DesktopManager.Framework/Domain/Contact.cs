/*
 * Extends the base contact with name parts, record ids, a photo id, a group, an account name and
 * type, a dirty marker and collections for phone numbers, e-mail, IM, postal addresses,
 * organizations and other entries. Every collection starts as an empty list, so callers can add
 * items at once. Each setter replaces the whole list with whatever it is given, including null.
 * The constructors pass id, name and starred to the base class, and only the four-argument one
 * also sets the photo id.
 */
using System.Collections.Generic;

namespace Telrilin.DesktopManager.Framework.Domain
{
    public class Contact:BaseContact
    {
        private int nameId;
        private int rawContactId;
        private int photoId;
        private string givenName = "";
        private string familyName = "";
        /// <summary>
        /// Starts at 1 for every new instance, so a contact counts as dirty until a caller sets
        /// another value.
        /// </summary>
        private int dirty = 1;
        private IList<BasePaarung> phoneNumber = new List<BasePaarung>();
        private string group = "";
        private IList<BasePaarung> email = new List<BasePaarung>();
        private IList<BasePaarung> im = new List<BasePaarung>();
        private IList<BasePaarung> postalAddress = new List<BasePaarung>();
        private IList<Organization> organization = new List<Organization>();
        private IList<BasePaarung> more = new List<BasePaarung>();
        /// <summary>
        /// Unlike the other strings in this class, the account fields have no initializer and stay
        /// null until they are assigned.
        /// </summary>
        private string accountName;
        private string accountType;
        
        public Contact()
        {
        }

        /// <summary>
        /// Leaves photoId at 0 and every other field at its initial value.
        /// </summary>
        public Contact(int id, string name, int isStared)
            : base(id, name, isStared)
        {
        }

        public Contact(int id, string name, int isStared, int photoId)
            : base(id, name, isStared)
        {
            this.photoId = photoId;
        }

        public int RawContactId
        {
            get { return rawContactId; }
            set { rawContactId = value; }
        }
        public int Dirty
        {
            get { return dirty; }
            set { dirty = value; }
        }
        public int NameId
        {
            get { return nameId; }
            set { nameId = value; }
        }
        public string GivenName
        {
            get { return givenName; }
            set { givenName = value; }
        }
        public string FamilyName
        {
            get { return familyName; }
            set { familyName = value; }
        }
        public int PhotoId
        {
            get { return photoId; }
            set { photoId = value; }
        }
        public string Group
        {
            get { return group; }
            set { group = value; }
        }

        public IList<BasePaarung> PhoneNumber
        {
            get { return phoneNumber; }
            set { phoneNumber = value; }
        }

        public IList<BasePaarung> Email
        {
            get { return email; }
            set { email = value; }
        }

        public IList<BasePaarung> Im
        {
            get { return im; }
            set { im = value; }
        }

        public IList<BasePaarung> PostalAddress
        {
            get { return postalAddress; }
            set { postalAddress = value; }
        }

        public IList<Organization> Organization
        {
            get { return organization; }
            set { organization = value; }
        }

        public IList<BasePaarung> More
        {
            get { return more; }
            set { more = value; }
        }
        public string AccountName
        {
            get { return accountName; }
            set { accountName = value; }
        }
        public string AccountType
        {
            get { return accountType; }
            set { accountType = value; }
        }
    }
}
