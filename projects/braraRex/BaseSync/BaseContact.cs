using System;
using System.Collections.Generic;
using braraRex.BaseSync;

namespace braraRex.BaseSync
{
    /// <summary>
    /// One contact in the form used for syncing. Scalar fields hold ids and name parts. Each
    /// repeated kind of data is a lazily created list of pairs, and the nested classes hold the
    /// integer type codes that go with those pairs.
    /// </summary>
    public class BaseContact
    {
        /// <summary>
        /// Stays 0 until the SQL import assigns an id, so 0 marks a contact that has not been
        /// stored yet.
        /// </summary>
        private int id = 0;
        /// <summary>
        /// The name strings start as empty rather than null, so they can be concatenated or
        /// compared without null checks, unless a caller sets null through a setter.
        /// </summary>
        private String name = "";
        /// <summary>
        /// Ids of the related rows for the structured name and the photo. 0 means no row has been
        /// linked.
        /// </summary>
        private int nameId = 0;
        private int photoId = 0;
        /// <summary>
        /// Only 0 (not a favourite) and 1 (favourite) are given a meaning; the setter does not
        /// check the range.
        /// </summary>
        private int starred = 0;

        private String namePrefix = "";
        private String givenName = "";
        private String middleName = "";
        private String familyName = "";
        private String nameSuffix = "";
        private String phoneticGivenName = "";
        private String phoneticMiddleName = "";
        private String phoneticFamilyName = "";

        /// <summary>
        /// Holds all group memberships in one string, separated by commas, for example
        /// "Family,Work". Code that splits it must handle an empty string, which means no group.
        /// </summary>
        private String group = "";

        /// <summary>
        /// All list fields start as null and are only created through their getters, so code inside
        /// this class must use the properties, not the fields.
        /// </summary>
        private List<BasePaarung> email = null;

        private List<BasePaarung> contactEvent = null;

        private List<BasePaarung> im = null;

        private List<BasePaarung> nickName = null;

        private List<BasePaarung> note = null;

        /// <summary>
        /// Organisations are kept as Organization objects instead of pairs, so company data has its
        /// own structure.
        /// </summary>
        private List<Organization> organization = null;

        private List<BasePaarung> phoneNumber = null;

        private List<BasePaarung> photo = null;

        private List<BasePaarung> relation = null;

        private List<BasePaarung> postalAddress = null;

        private List<BasePaarung> website = null;

        /// <summary>
        /// Links this data record to its raw contact row. 0 means it is not linked yet.
        /// </summary>
        private int rawContactId = 0;
        /// <summary>
        /// Starts at 1, so a newly built contact counts as changed until the sync code sets it to
        /// 0.
        /// </summary>
        private int dirty = 1;

        //Lotus Notes spezifisch
        private String accountName = null;
        /// <summary>
        /// Unlike the name fields, both account fields start as null rather than empty. Code
        /// reading them must handle null for contacts that were never assigned to a desktop mail
        /// account.
        /// </summary>
        private String accountType = null;

        public BaseContact() { }
        /// <summary>
        /// Interne Id für diesen Kontakt
        /// 
        /// vergeben durch SQL Import
        /// </summary>
        public int Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        /// <summary>
        /// Displayname des Kontakts
        /// </summary>
        public String Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        /// <summary>
        /// Id des Structured Name Eintrags dieses Kontakts
        /// </summary>
        public int NameId
        {
            get
            {
                return nameId;
            }
            set
            {
                nameId = value;
            }
        }

        /// <summary>
        /// Id des Fotos dieses Kontakts
        /// </summary>
        public int PhotoId
        {
            get
            {
                return photoId;
            }
            set
            {
                photoId = value;
            }
        }

        /// <summary>
        /// gibt an, ob dieser Kontakt als Favorit markiert wurde
        /// 
        /// 0 = nicht in Favoriten
        /// 1 = in Favoriten
        /// </summary>
        public int Starred
        {
            get
            {
                return starred;
            }
            set
            {
                starred = value;
            }
        }

        /// <summary>
        /// Namenszusatz: Dr., Prof.,...
        /// </summary>
        public String NamePrefix
        {
            get
            {
                return namePrefix;
            }
            set
            {
                namePrefix = value;
            }
        }

        /// <summary>
        /// Vorname des Kontakts
        /// </summary>
        public String GivenName
        {
            get
            {
                return givenName;
            }
            set
            {
                givenName = value;
            }
        }

        /// <summary>
        /// Mittelname des Kontakts
        /// </summary>
        public String MiddleName
        {
            get
            {
                return middleName;
            }
            set
            {
                middleName = value;
            }
        }

        /// <summary>
        /// Nachname des Kontakts
        /// </summary>
        public String FamilyName
        {
            get
            {
                return familyName;
            }
            set
            {
                familyName = value;
            }
        }

        /// <summary>
        /// Namenszusatz, der hinter den Namen gehört: zB Jr.
        /// </summary>
        public String NameSuffix
        {
            get
            {
                return nameSuffix;
            }
            set
            {
                nameSuffix = value;
            }
        }

        /// <summary>
        /// nur für Asiatische Sprachen vorgesehen: 
        /// 
        /// Vorname in Hiraganaschrift
        /// </summary>
        public String PhoneticGivenName
        {
            get
            {
                return phoneticGivenName;
            }
            set
            {
                phoneticGivenName = value;
            }
        }

        /// <summary>
        /// nur für asiatische Sprachen vorgesehen:
        /// 
        /// Mittelname in Hiraganaschrift
        /// </summary>
        public String PhoneticMiddleName
        {
            get
            {
                return phoneticMiddleName;
            }
            set
            {
                phoneticMiddleName = value;
            }
        }

        /// <summary>
        /// nur für Asiatische Sprachen vorgesehen: 
        /// 
        /// Nachname in Hiraganaschrift
        /// </summary>
        public String PhoneticFamilyName
        {
            get
            {
                return phoneticFamilyName;
            }
            set
            {
                phoneticFamilyName = value;
            }
        }

        /// <summary>
        /// Gruppenzugehörigkeiten des Kontkt als String.
        /// 
        /// einzelne Gruppen sind mit Komma getrennt
        /// </summary>
        public String Group
        {
            get
            {
                return group;
            }
            set
            {
                group = value;
            }
        }

        /// <summary>
        /// enthält alle E-Mail adressen dieses Kontakts
        /// </summary>
        public List<BasePaarung> Email
        {
            // The list is created on first read, so callers can add entries straight away without
            // a null check. The field stays null until then, and there is no setter, so the list
            // can only be filled in place, never replaced.
            get
            {
                if (email == null)
                {
                    email = new List<BasePaarung>();
                }
                return email;
            }
        }

        /// <summary>
        /// enthält alle Evens dieses Kontakts
        /// </summary>
        public List<BasePaarung> ContactEvent
        {
            get
            {
                if (contactEvent == null)
                {
                    contactEvent = new List<BasePaarung>();
                }
                return contactEvent;
            }
        }

        /// <summary>
        /// enthält alle IMs dieses Kontakts
        /// </summary>
        public List<BasePaarung> Im
        {
            get
            {
                if (im == null)
                {
                    im = new List<BasePaarung>();
                }
                return im;
            }
        }

        /// <summary>
        /// enthält alle Nicknames dieses Kontakts
        /// </summary>
        public List<BasePaarung> Nickname
        {
            get
            {
                if (nickName == null)
                {
                    nickName = new List<BasePaarung>();
                }
                return nickName;
            }
        }

        /// <summary>
        /// enthält alle Notitzen dieses Kontakts
        /// </summary>
        public List<BasePaarung> Note
        {
            get
            {
                if (note == null)
                {
                    note = new List<BasePaarung>();
                }
                return note;
            }
        }

        /// <summary>
        /// enthält alle Organisations Zuordnungen dieses Kontakts
        /// </summary>
        public List<Organization> Organization
        {
            get
            {
                if (organization == null)
                {
                    organization = new List<Organization>();
                }
                return organization;
            }
        }

        /// <summary>
        /// enthält alle Telefonnummern dieses Kontakts
        /// </summary>
        public List<BasePaarung> PhoneNumber
        {
            get
            {
                if (phoneNumber == null)
                {
                    phoneNumber = new List<BasePaarung>();
                }
                return phoneNumber;
            }
        }

        /// <summary>
        /// enthält alle Fotos dieses Kontakts (falls möglich)
        /// </summary>
        public List<BasePaarung> Photo
        {
            get
            {
                if (photo == null)
                {
                    photo = new List<BasePaarung>();
                }
                return photo;
            }
        }

        /// <summary>
        /// enthält alle Beziehungen dieses Kontakts
        /// </summary>
        public List<BasePaarung> Relation
        {
            get
            {
                if (relation == null)
                {
                    relation = new List<BasePaarung>();
                }
                return relation;
            }
        }

        /// <summary>
        /// enthält alle Adressinformationen dieses Kontakts
        /// </summary>
        public List<BasePaarung> PostalAddress
        {
            get
            {
                if (postalAddress == null)
                {
                    postalAddress = new List<BasePaarung>();
                }
                return postalAddress;
            }
        }

        /// <summary>
        /// enthält alle Webseiten dieses Kontakts
        /// </summary>
        public List<BasePaarung> Website
        {
            get
            {
                if (website == null)
                {
                    website = new List<BasePaarung>();
                }
                return website;
            }
        }

        /// <summary>
        /// Id des Raw Contacts zu dem dieser Data Contact gehört
        /// </summary>
        public int RawContactId
        {
            get
            {
                return rawContactId;
            }
            set
            {
                rawContactId = value;
            }
        }

        /// <summary>
        /// gibt an, dass der Datensatz in der SQL Datenbank geändert wurde
        /// </summary>
        public int Dirty
        {
            get
            {
                return dirty;
            }
            set
            {
                dirty = value;
            }
        }

        /// <summary>
        /// Account Name der für IBM Lotus Notes vergeben wird
        /// 
        /// für Lotus Notes Kontakt immer nötig!
        /// </summary>
        public String AccountName
        {
            get
            {
                return accountName;
            }
            set
            {
                accountName = value;
            }
        }

        /// <summary>
        /// Account Typ der für IBM Lotus Notes vergeben wird
        /// 
        /// für Lotus Notes Kontakt immer nötig!
        /// </summary>
        public String AccountType
        {
            get
            {
                return accountType;
            }
            set
            {
                accountType = value;
            }
        }

        /// <summary>
        /// Phone type codes. The numbers are stored and compared as they are, so they must stay
        /// equal to the codes the phone side uses. Changing a value breaks the mapping of existing
        /// records.
        /// </summary>
        public class Phone
        {
            public const int TYPE_ASSISTANT = 19;
            public const int TYPE_CALLBACK = 8;
            public const int TYPE_CAR = 9;
            public const int TYPE_COMPANY_MAIN = 10;
            public const int TYPE_FAX_HOME = 5;
            public const int TYPE_FAX_WORK = 4;
            public const int TYPE_HOME = 1;
            public const int TYPE_ISDN = 11;
            public const int TYPE_MAIN = 12;
            public const int TYPE_MMS = 20;
            public const int TYPE_MOBILE = 2;
            public const int TYPE_OTHER = 7;
            public const int TYPE_OTHER_FAX = 13;
            public const int TYPE_PAGER = 6;
            public const int TYPE_RADIO = 14;
            public const int TYPE_TELEX = 15;
            public const int TYPE_TTY_TDD = 16;
            public const int TYPE_WORK = 3;
            public const int TYPE_WORK_MOBILE = 17;
            public const int TYPE_WORK_PAGER = 18;
        }

        /// <summary>
        /// Address type codes. The same numbers 1 to 3 are reused by IMType, so a code alone does
        /// not tell which kind of entry it belongs to.
        /// </summary>
        public class StructuredPostal
        {
            public const int TYPE_HOME = 1;
            public const int TYPE_WORK = 2;
            public const int TYPE_OTHER = 3;
        }

        public class IMType
        {
            public const int TYPE_HOME = 1;
            public const int TYPE_WORK = 2;
            public const int TYPE_OTHER = 3;
        }

        /// <summary>
        /// Messenger protocol codes start at 0. The custom protocol is -1, so code must not treat
        /// negative values as invalid.
        /// </summary>
        public class IMProtocol
        {
            //custom Protokoll
            public const int PROTOCOL_CUSTOM = -1;

            //AOL Instant Messenger
            public const int PROTOCOL_AIM = 0;

            //Microsoft Live Messenger
            public const int PROTOCOL_MSN = 1;
        }

        /// <summary>
        /// Website type codes, from 1 to 7. As with the other code tables, only the number is
        /// stored, so the values must not be renumbered.
        /// </summary>
        public class WebsiteType
        {
            public const int TYPE_HOMEPAGE = 1;
            public const int TYPE_BLOG = 2;
            public const int TYPE_PROFILE = 3;
            public const int TYPE_HOME = 4;
            public const int TYPE_WORK = 5;
            public const int TYPE_FTP = 6;
            public const int TYPE_OTHER = 7;
        }

        /// <summary>
        /// Organisation type codes used with the Organization list.
        /// </summary>
        public class Company
        {
            public const int TYPE_WORK = 1;
            public const int TYPE_OTHER = 2;
        }

        /// <summary>
        /// Event type codes. The order of the numbers is not alphabetical: birthday is 3, after
        /// other.
        /// </summary>
        public class EventType
        {
            public const int TYPE_ANNIVERSARY = 1;
            public const int TYPE_OTHER = 2;
            public const int TYPE_BIRTHDAY = 3;
        }

        /// <summary>
        /// Relation type codes from 1 to 14. They are stored as plain numbers, so new codes must be
        /// appended rather than inserted.
        /// </summary>
        public class RelationType
        {
            public const int TYPE_ASSISTANT = 1;
            public const int TYPE_BROTHER = 2;
            public const int TYPE_CHILD = 3;
            public const int TYPE_DOMESTIC_PARTNER = 4;
            public const int TYPE_FATHER = 5;
            public const int TYPE_FRIEND = 6;
            public const int TYPE_MANAGER = 7;
            public const int TYPE_MOTHER = 8;
            public const int TYPE_PARENT = 9;
            public const int TYPE_PARTNER = 10;
            public const int TYPE_REFERRED_BY = 11;
            public const int TYPE_RELATIVE = 12;
            public const int TYPE_SISTER = 13;
            public const int TYPE_SPOUSE = 14;
        }
    }
}
