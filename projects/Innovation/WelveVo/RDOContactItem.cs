/*
 * Holds an Outlook contact as a plain object of sixty values and moves those values between this
 * object, a live Outlook `_ContactItem` and a flat labelled string. `FromContactItem` copies every
 * value out of a live item. `ToContactItem` writes the editable subset back into one, and `Save`
 * runs it before persisting the item. `ToTheString` flattens either a live item or an instance of
 * this class into `label = value` segments, each closed by `END_SIGNAL`, and `ToRDOSession` parses
 * that text back into a new instance. The order of the `strName` label table is shared by both
 * serializers and by the hard-coded indices in the parser, so all of them must change together.
 */
using Microsoft.Office.Interop.Outlook;


namespace Innovation.WelveVo {
    /**
     * @brief Represents a contact item in Outlook.
     *
     * <para>It's the definition of contact items.</para>
     */

    public class RDOContactItem {
        /** 
         * @brief Human readable date time format string.
         */
        public const string DATETIME_FORMAT = "yyyy-MM-dd HH:mm:ss";

        #region private const field

        /// <summary>
        /// Terminator written after every field's value and used as the split token when parsing.
        /// For example, a FullName of "Ann Lee" is written as "FullName = Ann Lee#NTD#". A value
        /// that itself contains this marker is cut at that point when parsed. The remainder then
        /// starts with no known label and is dropped.
        /// </summary>
        private const string END_SIGNAL = "#NTD#";

        /// <summary>
        /// Label table, with exactly sixty entries at indices 0 to 59, matching the order in which
        /// both `ToTheString` overloads append values and the literal indices tested in
        /// `ToRDOSession`. Inserting or reordering an entry shifts every later index, so the
        /// appends and the parser branches must be updated together. Each label keeps its trailing
        /// " = ", so no label is a prefix of another. For example, "Email1AddressType = x" does not
        /// start with "Email1Address = ", because the character after "Email1Address" is 'T', not a
        /// space. This lets the parser's `StartsWith` chain pick the right field.
        /// </summary>
        private static string[] strName = {
                       "FullName = ",
                       "Subject = ",
                       "LastName = ",
                       "LastModificationTime = ",
                       "FirstName = ",
                       "EntryID = ",
                       "AssistantTelephoneNumber = ",
                       "Business2TelephoneNumber = ",
                       "BusinessAddress = ",
                       "BusinessAddressCity = ",
                       "BusinessAddressCountry = ",
                       "BusinessAddressPostalCode = ",
                       "BusinessAddressPostOfficeBox = ",
                       "BusinessAddressState = ",
                       "BusinessAddressStreet = ",
                       "BusinessFaxNumber = ",
                       "BusinessTelephoneNumber = ",
                       "CallbackTelephoneNumber = ",
                       "CarTelephoneNumber = ",
                       "CompanyMainTelephoneNumber = ",
                       "CompanyName = ",
                       "Email1Address = ",
                       "Email1AddressType = ",
                       "Email1DisplayName = ",
                       "Email1EntryID = ",
                       "Email2Address = ",
                       "Email2AddressType = ",
                       "Email2DisplayName = ",
                       "Email2EntryID = ",
                       "Email3Address = ",
                       "Email3AddressType = ",
                       "Email3DisplayName = ",
                       "Email3EntryID = ",
                       "Home2TelephoneNumber = ",
                       "HomeAddress = ",
                       "HomeAddressCity = ",
                       "HomeAddressCountry = ",
                       "HomeAddressPostalCode = ",
                       "HomeAddressPostOfficeBox = ",
                       "HomeAddressState = ",
                       "HomeAddressStreet = ",
                       "HomeFaxNumber = ",
                       "HomeTelephoneNumber = ",
                       "IMAddress = ",
                       "ISDNNumber = ",
                       "MobileTelephoneNumber = ",
                       "OtherAddress = ",
                       "OtherAddressCity = ",
                       "OtherAddressCountry = ",
                       "OtherAddressPostalCode = ",
                       "OtherAddressPostOfficeBox = ",
                       "OtherAddressState = ",
                       "OtherAddressStreet = ",
                       "OtherFaxNumber = ",
                       "OtherTelephoneNumber = ",
                       "PagerNumber = ",
                       "PrimaryTelephoneNumber = ",
                       "RadioTelephoneNumber = ",
                       "TelexNumber = ",
                       "TTYTDDTelephoneNumber = "
        };


        #endregion private const field


        #region Private member

        /// <summary>
        /// Backing stores for the public properties, one per label in `strName`. Every string
        /// starts as null until it is set by `FromContactItem`, by `ToRDOSession` or by a caller.
        /// `_LastModificationTime` is a value type and starts as `DateTime.MinValue`.
        /// </summary>
        private string _AssistantTelephoneNumber;
        private string _Business2TelephoneNumber;
        private string _BusinessAddress;
        private string _BusinessAddressCity;
        private string _BusinessAddressCountry;
        private string _BusinessAddressPostalCode;
        private string _BusinessAddressPostOfficeBox;
        private string _BusinessAddressState;
        private string _BusinessAddressStreet;
        private string _BusinessFaxNumber;
        private string _BusinessTelephoneNumber;
        private string _CallbackTelephoneNumber;
        private string _CarTelephoneNumber;
        private string _CompanyMainTelephoneNumber;
        private string _CompanyName;
        private string _Email1Address;
        private string _Email1AddressType;
        private string _Email1DisplayName;
        private string _Email1EntryID;
        private string _Email2Address;
        private string _Email2AddressType;
        private string _Email2DisplayName;
        private string _Email2EntryID;
        private string _Email3Address;
        private string _Email3AddressType;
        private string _Email3DisplayName;
        private string _Email3EntryID;
        private string _EntryID;
        private string _FirstName;
        private string _FullName;
        private string _Home2TelephoneNumber;
        private string _HomeAddress;
        private string _HomeAddressCity;
        private string _HomeAddressCountry;
        private string _HomeAddressPostalCode;
        private string _HomeAddressPostOfficeBox;
        private string _HomeAddressState;
        private string _HomeAddressStreet;
        private string _HomeFaxNumber;
        private string _HomeTelephoneNumber;
        private string _IMAddress;
        private string _ISDNNumber;
        /// <summary>
        /// Filled only by `FromContactItem` or by parsing. `ToContactItem` never writes it back to
        /// Outlook, so a change here does not reach the stored contact.
        /// </summary>
        private System.DateTime _LastModificationTime;
        private string _LastName;
        private string _MobileTelephoneNumber;
        private string _OtherAddress;
        private string _OtherAddressCity;
        private string _OtherAddressCountry;
        private string _OtherAddressPostalCode;
        private string _OtherAddressPostOfficeBox;
        private string _OtherAddressState;
        private string _OtherAddressStreet;
        private string _OtherFaxNumber;
        private string _OtherTelephoneNumber;
        private string _PagerNumber;
        private string _PrimaryTelephoneNumber;
        private string _RadioTelephoneNumber;
        private string _Subject;
        private string _TelexNumber;
        private string _TTYTDDTelephoneNumber;

        #endregion Private member

        #region Public properties

        /// <summary>
        /// Every property below is a plain get/set over its backing field, with no validation,
        /// trimming or change tracking. A null assignment is stored as is, and each getter returns
        /// exactly the last value set.
        /// </summary>
        public string AssistantTelephoneNumber {
            get {
                return this._AssistantTelephoneNumber;
            }
            set {
                this._AssistantTelephoneNumber = value;
            }
        }

        public string Business2TelephoneNumber {
            get {
                return this._Business2TelephoneNumber;
            }
            set {
                this._Business2TelephoneNumber = value;
            }
        }

        public string BusinessAddress {
            get {
                return this._BusinessAddress;
            }
            set {
                this._BusinessAddress = value;
            }
        }

        public string BusinessAddressCity {
            get {
                return this._BusinessAddressCity;
            }
            set {
                this._BusinessAddressCity = value;
            }
        }

        public string BusinessAddressCountry {
            get {
                return this._BusinessAddressCountry;
            }
            set {
                this._BusinessAddressCountry = value;
            }
        }

        public string BusinessAddressPostalCode {
            get {
                return this._BusinessAddressPostalCode;
            }
            set {
                this._BusinessAddressPostalCode = value;
            }
        }

        public string BusinessAddressPostOfficeBox {
            get {
                return this._BusinessAddressPostOfficeBox;
            }
            set {
                this._BusinessAddressPostOfficeBox = value;
            }
        }

        public string BusinessAddressState {
            get {
                return this._BusinessAddressState;
            }
            set {
                this._BusinessAddressState = value;
            }
        }

        public string BusinessAddressStreet {
            get {
                return this._BusinessAddressStreet;
            }
            set {
                this._BusinessAddressStreet = value;
            }
        }

        public string BusinessFaxNumber {
            get {
                return this._BusinessFaxNumber;
            }
            set {
                this._BusinessFaxNumber = value;
            }
        }

        public string BusinessTelephoneNumber {
            get {
                return this._BusinessTelephoneNumber;
            }
            set {
                this._BusinessTelephoneNumber = value;
            }
        }

        public string CallbackTelephoneNumber {
            get {
                return this._CallbackTelephoneNumber;
            }
            set {
                this._CallbackTelephoneNumber = value;
            }
        }

        public string CarTelephoneNumber {
            get {
                return this._CarTelephoneNumber;
            }
            set {
                this._CarTelephoneNumber = value;
            }
        }

        public string CompanyMainTelephoneNumber {
            get {
                return this._CompanyMainTelephoneNumber;
            }
            set {
                this._CompanyMainTelephoneNumber = value;
            }
        }

        public string CompanyName {
            get {
                return this._CompanyName;
            }
            set {
                this._CompanyName = value;
            }
        }

        /// <summary>
        /// Only the three `EmailNAddress` values are written back by `ToContactItem`. The matching
        /// `AddressType`, `DisplayName` and `EntryID` properties are filled when reading from
        /// Outlook or parsing text, but they are never pushed to a live item.
        /// </summary>
        public string Email1Address {
            get {
                return this._Email1Address;
            }
            set {
                this._Email1Address = value;
            }
        }

        /// <summary>
        /// Read from Outlook and carried through serialization, but skipped by `ToContactItem`, so
        /// setting it has no effect on a saved contact.
        /// </summary>
        public string Email1AddressType {
            get {
                return this._Email1AddressType;
            }
            set {
                this._Email1AddressType = value;
            }
        }

        public string Email1DisplayName {
            get {
                return this._Email1DisplayName;
            }
            set {
                this._Email1DisplayName = value;
            }
        }

        /// <summary>
        /// Like the other `EmailNEntryID` properties, this is copied in and serialized only. It is
        /// absent from `ToContactItem`.
        /// </summary>
        public string Email1EntryID {
            get {
                return this._Email1EntryID;
            }
            set {
                this._Email1EntryID = value;
            }
        }

        public string Email2Address {
            get {
                return this._Email2Address;
            }
            set {
                this._Email2Address = value;
            }
        }

        public string Email2AddressType {
            get {
                return this._Email2AddressType;
            }
            set {
                this._Email2AddressType = value;
            }
        }

        public string Email2DisplayName {
            get {
                return this._Email2DisplayName;
            }
            set {
                this._Email2DisplayName = value;
            }
        }

        public string Email2EntryID {
            get {
                return this._Email2EntryID;
            }
            set {
                this._Email2EntryID = value;
            }
        }

        public string Email3Address {
            get {
                return this._Email3Address;
            }
            set {
                this._Email3Address = value;
            }
        }

        public string Email3AddressType {
            get {
                return this._Email3AddressType;
            }
            set {
                this._Email3AddressType = value;
            }
        }

        public string Email3DisplayName {
            get {
                return this._Email3DisplayName;
            }
            set {
                this._Email3DisplayName = value;
            }
        }

        public string Email3EntryID {
            get {
                return this._Email3EntryID;
            }
            set {
                this._Email3EntryID = value;
            }
        }

        /// <summary>
        /// Copied from the live item by `FromContactItem` and restored by `ToRDOSession`, but never
        /// assigned to the Outlook item. Changing it cannot retarget which contact `Save` writes
        /// to.
        /// </summary>
        public string EntryID {
            get {
                return this._EntryID;
            }
            set {
                this._EntryID = value;
            }
        }

        public string FirstName {
            get {
                return this._FirstName;
            }
            set {
                this._FirstName = value;
            }
        }

        /// <summary>
        /// The first value written by `ToContactItem` and the first label in the serialized text.
        /// </summary>
        public string FullName {
            get {
                return this._FullName;
            }
            set {
                this._FullName = value;
            }
        }

        public string Home2TelephoneNumber {
            get {
                return this._Home2TelephoneNumber;
            }
            set {
                this._Home2TelephoneNumber = value;
            }
        }

        public string HomeAddress {
            get {
                return this._HomeAddress;
            }
            set {
                this._HomeAddress = value;
            }
        }

        public string HomeAddressCity {
            get {
                return this._HomeAddressCity;
            }
            set {
                this._HomeAddressCity = value;
            }
        }

        public string HomeAddressCountry {
            get {
                return this._HomeAddressCountry;
            }
            set {
                this._HomeAddressCountry = value;
            }
        }

        public string HomeAddressPostalCode {
            get {
                return this._HomeAddressPostalCode;
            }
            set {
                this._HomeAddressPostalCode = value;
            }
        }

        public string HomeAddressPostOfficeBox {
            get {
                return this._HomeAddressPostOfficeBox;
            }
            set {
                this._HomeAddressPostOfficeBox = value;
            }
        }

        public string HomeAddressState {
            get {
                return this._HomeAddressState;
            }
            set {
                this._HomeAddressState = value;
            }
        }

        public string HomeAddressStreet {
            get {
                return this._HomeAddressStreet;
            }
            set {
                this._HomeAddressStreet = value;
            }
        }

        public string HomeFaxNumber {
            get {
                return this._HomeFaxNumber;
            }
            set {
                this._HomeFaxNumber = value;
            }
        }

        public string HomeTelephoneNumber {
            get {
                return this._HomeTelephoneNumber;
            }
            set {
                this._HomeTelephoneNumber = value;
            }
        }

        public string IMAddress {
            get {
                return this._IMAddress;
            }
            set {
                this._IMAddress = value;
            }
        }

        public string ISDNNumber {
            get {
                return this._ISDNNumber;
            }
            set {
                this._ISDNNumber = value;
            }
        }

        /// <summary>
        /// Serialized through `DateTime`'s default `ToString()`, which follows the current culture
        /// rather than `DATETIME_FORMAT`. `ToRDOSession` reads it back with `DateTime.Parse` under
        /// the current culture, so text written under one culture is read reliably only under a
        /// compatible one. When nothing has set it, the value is `DateTime.MinValue`, which still
        /// formats and parses.
        /// </summary>
        public System.DateTime LastModificationTime {
            get {
                return this._LastModificationTime;
            }
            set {
                this._LastModificationTime = value;
            }
        }

        public string LastName {
            get {
                return this._LastName;
            }
            set {
                this._LastName = value;
            }
        }

        public string MobileTelephoneNumber {
            get {
                return this._MobileTelephoneNumber;
            }
            set {
                this._MobileTelephoneNumber = value;
            }
        }

        public string OtherAddress {
            get {
                return this._OtherAddress;
            }
            set {
                this._OtherAddress = value;
            }
        }

        public string OtherAddressCity {
            get {
                return this._OtherAddressCity;
            }
            set {
                this._OtherAddressCity = value;
            }
        }

        public string OtherAddressCountry {
            get {
                return this._OtherAddressCountry;
            }
            set {
                this._OtherAddressCountry = value;
            }
        }

        public string OtherAddressPostalCode {
            get {
                return this._OtherAddressPostalCode;
            }
            set {
                this._OtherAddressPostalCode = value;
            }
        }

        public string OtherAddressPostOfficeBox {
            get {
                return this._OtherAddressPostOfficeBox;
            }
            set {
                this._OtherAddressPostOfficeBox = value;
            }
        }

        public string OtherAddressState {
            get {
                return this._OtherAddressState;
            }
            set {
                this._OtherAddressState = value;
            }
        }

        public string OtherAddressStreet {
            get {
                return this._OtherAddressStreet;
            }
            set {
                this._OtherAddressStreet = value;
            }
        }

        public string OtherFaxNumber {
            get {
                return this._OtherFaxNumber;
            }
            set {
                this._OtherFaxNumber = value;
            }
        }

        public string OtherTelephoneNumber {
            get {
                return this._OtherTelephoneNumber;
            }
            set {
                this._OtherTelephoneNumber = value;
            }
        }

        public string PagerNumber {
            get {
                return this._PagerNumber;
            }
            set {
                this._PagerNumber = value;
            }
        }

        public string PrimaryTelephoneNumber {
            get {
                return this._PrimaryTelephoneNumber;
            }
            set {
                this._PrimaryTelephoneNumber = value;
            }
        }

        public string RadioTelephoneNumber {
            get {
                return this._RadioTelephoneNumber;
            }
            set {
                this._RadioTelephoneNumber = value;
            }
        }

        /// <summary>
        /// Written back as the second value in `ToContactItem`, right after `FullName`.
        /// </summary>
        public string Subject {
            get {
                return this._Subject;
            }
            set {
                this._Subject = value;
            }
        }

        public string TelexNumber {
            get {
                return this._TelexNumber;
            }
            set {
                this._TelexNumber = value;
            }
        }

        public string TTYTDDTelephoneNumber {
            get {
                return this._TTYTDDTelephoneNumber;
            }
            set {
                this._TTYTDDTelephoneNumber = value;
            }
        }

        #endregion Public properties

        /** 
         * @brief Saves changes to a contact item, with the specified item, in Outlook.
         *
         * <para>Any unsaved changes to a contact item are lost unless this method is called.</para>
         *
         * @param item  A ContactItem to be saved.
         *
         * @return true if succeed, or false.
         */

        public bool Save(_ContactItem item) {
            // Returns false unless every field was copied into `item` and Outlook's own `Save`
            // completed without throwing.
            bool ret = false;
            try {
                // `ToContactItem` signals any failure while copying by returning null. That null
                // is what routes a failed copy to the false result instead of saving a half-filled
                // item. A null `item` argument also ends here: the first property assignment
                // throws inside `ToContactItem`, which then returns null.
                item = this.ToContactItem(item);
                if (item != null) {
                    // Persists the values just copied onto the Outlook item. An exception from
                    // Outlook here is swallowed by the empty catch, and `ret` stays false.
                    item.Save();
                    ret = true;
                }
            } catch {
            }
            // The caller learns only success or failure. The exception itself is discarded in both
            // the copy and the save step.
            return ret;
        }

        /// <summary>
        /// Copies the 49 editable values of this object onto the given live item and returns that
        /// same reference. It skips `LastModificationTime`, `EntryID` and the three type, display
        /// name and entry ID values of each email slot. Those eleven values are read-only in this
        /// flow.
        /// </summary>
        public _ContactItem ToContactItem(_ContactItem item) {
            try {
                // Assignments happen one after another on the live item, so if any setter throws,
                // every earlier value has already been changed on `item`. The method still returns
                // null, and Outlook's copy is left modified but unsaved.
                item.FullName = FullName;
                item.Subject = Subject;
                item.LastName = LastName;
                item.FirstName = FirstName;

                // Null properties are passed straight to the Outlook setters. Whatever Outlook
                // does with a null is what the live item ends up holding for that field.
                item.AssistantTelephoneNumber = AssistantTelephoneNumber;
                item.Business2TelephoneNumber = Business2TelephoneNumber;
                item.BusinessAddress = BusinessAddress;
                item.BusinessAddressCity = BusinessAddressCity;
                item.BusinessAddressCountry = BusinessAddressCountry;
                item.BusinessAddressPostalCode = BusinessAddressPostalCode;
                item.BusinessAddressPostOfficeBox = BusinessAddressPostOfficeBox;
                item.BusinessAddressState = BusinessAddressState;
                item.BusinessAddressStreet = BusinessAddressStreet;
                item.BusinessFaxNumber = BusinessFaxNumber;
                item.BusinessTelephoneNumber = BusinessTelephoneNumber;
                item.CallbackTelephoneNumber = CallbackTelephoneNumber;
                item.CarTelephoneNumber = CarTelephoneNumber;
                item.CompanyMainTelephoneNumber = CompanyMainTelephoneNumber;
                item.CompanyName = CompanyName;
                item.Email1Address = Email1Address;
                item.Email2Address = Email2Address;
                item.Email3Address = Email3Address;
                item.Home2TelephoneNumber = Home2TelephoneNumber;
                item.HomeAddress = HomeAddress;
                item.HomeAddressCity = HomeAddressCity;
                item.HomeAddressCountry = HomeAddressCountry;
                item.HomeAddressPostalCode = HomeAddressPostalCode;
                item.HomeAddressPostOfficeBox = HomeAddressPostOfficeBox;
                item.HomeAddressState = HomeAddressState;
                item.HomeAddressStreet = HomeAddressStreet;
                item.HomeFaxNumber = HomeFaxNumber;
                item.HomeTelephoneNumber = HomeTelephoneNumber;
                item.IMAddress = IMAddress;
                item.ISDNNumber = ISDNNumber;
                item.MobileTelephoneNumber = MobileTelephoneNumber;
                item.OtherAddress = OtherAddress;
                item.OtherAddressCity = OtherAddressCity;
                item.OtherAddressCountry = OtherAddressCountry;
                item.OtherAddressPostalCode = OtherAddressPostalCode;
                item.OtherAddressPostOfficeBox = OtherAddressPostOfficeBox;
                item.OtherAddressState = OtherAddressState;
                item.OtherAddressStreet = OtherAddressStreet;
                item.OtherFaxNumber = OtherFaxNumber;
                item.OtherTelephoneNumber = OtherTelephoneNumber;
                item.PagerNumber = PagerNumber;
                item.PrimaryTelephoneNumber = PrimaryTelephoneNumber;
                item.RadioTelephoneNumber = RadioTelephoneNumber;
                item.TelexNumber = TelexNumber;
                item.TTYTDDTelephoneNumber = TTYTDDTelephoneNumber;
            } catch {
                // Null is the failure signal that `Save` tests for. A null input also lands here,
                // through the exception raised by the first member access.
                item = null;
            }
            // On success this is the same object that was passed in, now carrying this instance's
            // values. No new Outlook item is created.
            return item;
        }

        /// <summary>
        /// Overwrites all sixty properties of this instance from a live Outlook item, including the
        /// read-only ones that `ToContactItem` skips.
        /// </summary>
        public void FromContactItem(_ContactItem item) {
            try {
                // If a getter throws partway, the empty catch stops the copy there. Properties
                // assigned before the failure hold the new item's values, and later ones keep
                // whatever this instance held before, so the object can mix two contacts. A null
                // `item` fails on this first line and leaves the instance unchanged.
                this.FullName = item.FullName;
                this.Subject = item.Subject;
                this.LastName = item.LastName;
                // The only non-string value copied. It is kept as a `DateTime`, and the
                // culture-dependent text form appears only when serialized.
                this.LastModificationTime = item.LastModificationTime;
                this.FirstName = item.FirstName;
                // Reading `EntryID` here lets a later serialized round trip keep the identifier of
                // the contact the data came from.
                this.EntryID = item.EntryID;

                this.AssistantTelephoneNumber = item.AssistantTelephoneNumber;
                this.Business2TelephoneNumber = item.Business2TelephoneNumber;
                this.BusinessAddress = item.BusinessAddress;
                this.BusinessAddressCity = item.BusinessAddressCity;
                this.BusinessAddressCountry = item.BusinessAddressCountry;
                this.BusinessAddressPostalCode = item.BusinessAddressPostalCode;
                this.BusinessAddressPostOfficeBox = item.BusinessAddressPostOfficeBox;
                this.BusinessAddressState = item.BusinessAddressState;
                this.BusinessAddressStreet = item.BusinessAddressStreet;
                this.BusinessFaxNumber = item.BusinessFaxNumber;
                this.BusinessTelephoneNumber = item.BusinessTelephoneNumber;
                this.CallbackTelephoneNumber = item.CallbackTelephoneNumber;
                this.CarTelephoneNumber = item.CarTelephoneNumber;
                this.CompanyMainTelephoneNumber = item.CompanyMainTelephoneNumber;
                this.CompanyName = item.CompanyName;
                this.Email1Address = item.Email1Address;
                this.Email1AddressType = item.Email1AddressType;
                this.Email1DisplayName = item.Email1DisplayName;
                this.Email1EntryID = item.Email1EntryID;
                this.Email2Address = item.Email2Address;
                this.Email2AddressType = item.Email2AddressType;
                this.Email2DisplayName = item.Email2DisplayName;
                this.Email2EntryID = item.Email2EntryID;
                this.Email3Address = item.Email3Address;
                this.Email3AddressType = item.Email3AddressType;
                this.Email3DisplayName = item.Email3DisplayName;
                this.Email3EntryID = item.Email3EntryID;
                this.Home2TelephoneNumber = item.Home2TelephoneNumber;
                this.HomeAddress = item.HomeAddress;
                this.HomeAddressCity = item.HomeAddressCity;
                this.HomeAddressCountry = item.HomeAddressCountry;
                this.HomeAddressPostalCode = item.HomeAddressPostalCode;
                this.HomeAddressPostOfficeBox = item.HomeAddressPostOfficeBox;
                this.HomeAddressState = item.HomeAddressState;
                this.HomeAddressStreet = item.HomeAddressStreet;
                this.HomeFaxNumber = item.HomeFaxNumber;
                this.HomeTelephoneNumber = item.HomeTelephoneNumber;
                this.IMAddress = item.IMAddress;
                this.ISDNNumber = item.ISDNNumber;
                this.MobileTelephoneNumber = item.MobileTelephoneNumber;
                this.OtherAddress = item.OtherAddress;
                this.OtherAddressCity = item.OtherAddressCity;
                this.OtherAddressCountry = item.OtherAddressCountry;
                this.OtherAddressPostalCode = item.OtherAddressPostalCode;
                this.OtherAddressPostOfficeBox = item.OtherAddressPostOfficeBox;
                this.OtherAddressState = item.OtherAddressState;
                this.OtherAddressStreet = item.OtherAddressStreet;
                this.OtherFaxNumber = item.OtherFaxNumber;
                this.OtherTelephoneNumber = item.OtherTelephoneNumber;
                this.PagerNumber = item.PagerNumber;
                this.PrimaryTelephoneNumber = item.PrimaryTelephoneNumber;
                this.RadioTelephoneNumber = item.RadioTelephoneNumber;
                this.TelexNumber = item.TelexNumber;
                this.TTYTDDTelephoneNumber = item.TTYTDDTelephoneNumber;
            } catch {
            }
        }

        #region 序列化和反序列化

        /// <summary>
        /// Flattens a live Outlook item into the same labelled text produced by the
        /// `RDOContactItem` overload, so `ToRDOSession` can read either one. A null `item` throws
        /// `NullReferenceException`, because nothing here catches it.
        /// </summary>
        public static string ToTheString(_ContactItem item) {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // `i` walks `strName` in step with the append order. Each line post-increments, so the
            // labels are used in index order 0 to 58.
            int i = 0;
            // Concatenating a null value yields an empty string, so an unset field still produces
            // a segment such as "FullName = #NTD#". The parser turns that back into an empty
            // string rather than null.
            sb.Append(strName[i++] + item.FullName + END_SIGNAL);
            sb.Append(strName[i++] + item.Subject + END_SIGNAL);
            sb.Append(strName[i++] + item.LastName + END_SIGNAL);
            // `DateTime` is converted with its default, culture-dependent `ToString()` here. This
            // is the only value that `ToRDOSession` parses instead of copying.
            sb.Append(strName[i++] + item.LastModificationTime + END_SIGNAL);
            sb.Append(strName[i++] + item.FirstName + END_SIGNAL);
            sb.Append(strName[i++] + item.EntryID + END_SIGNAL);

            sb.Append(strName[i++] + item.AssistantTelephoneNumber + END_SIGNAL);
            sb.Append(strName[i++] + item.Business2TelephoneNumber + END_SIGNAL);
            sb.Append(strName[i++] + item.BusinessAddress + END_SIGNAL);
            sb.Append(strName[i++] + item.BusinessAddressCity + END_SIGNAL);
            sb.Append(strName[i++] + item.BusinessAddressCountry + END_SIGNAL);
            sb.Append(strName[i++] + item.BusinessAddressPostalCode + END_SIGNAL);
            sb.Append(strName[i++] + item.BusinessAddressPostOfficeBox + END_SIGNAL);
            sb.Append(strName[i++] + item.BusinessAddressState + END_SIGNAL);
            sb.Append(strName[i++] + item.BusinessAddressStreet + END_SIGNAL);
            sb.Append(strName[i++] + item.BusinessFaxNumber + END_SIGNAL);
            sb.Append(strName[i++] + item.BusinessTelephoneNumber + END_SIGNAL);
            sb.Append(strName[i++] + item.CallbackTelephoneNumber + END_SIGNAL);
            sb.Append(strName[i++] + item.CarTelephoneNumber + END_SIGNAL);
            sb.Append(strName[i++] + item.CompanyMainTelephoneNumber + END_SIGNAL);
            sb.Append(strName[i++] + item.CompanyName + END_SIGNAL);
            sb.Append(strName[i++] + item.Email1Address + END_SIGNAL);
            sb.Append(strName[i++] + item.Email1AddressType + END_SIGNAL);
            sb.Append(strName[i++] + item.Email1DisplayName + END_SIGNAL);
            sb.Append(strName[i++] + item.Email1EntryID + END_SIGNAL);
            sb.Append(strName[i++] + item.Email2Address + END_SIGNAL);
            sb.Append(strName[i++] + item.Email2AddressType + END_SIGNAL);
            sb.Append(strName[i++] + item.Email2DisplayName + END_SIGNAL);
            sb.Append(strName[i++] + item.Email2EntryID + END_SIGNAL);
            sb.Append(strName[i++] + item.Email3Address + END_SIGNAL);
            sb.Append(strName[i++] + item.Email3AddressType + END_SIGNAL);
            sb.Append(strName[i++] + item.Email3DisplayName + END_SIGNAL);
            sb.Append(strName[i++] + item.Email3EntryID + END_SIGNAL);
            sb.Append(strName[i++] + item.Home2TelephoneNumber + END_SIGNAL);
            sb.Append(strName[i++] + item.HomeAddress + END_SIGNAL);
            sb.Append(strName[i++] + item.HomeAddressCity + END_SIGNAL);
            sb.Append(strName[i++] + item.HomeAddressCountry + END_SIGNAL);
            sb.Append(strName[i++] + item.HomeAddressPostalCode + END_SIGNAL);
            sb.Append(strName[i++] + item.HomeAddressPostOfficeBox + END_SIGNAL);
            sb.Append(strName[i++] + item.HomeAddressState + END_SIGNAL);
            sb.Append(strName[i++] + item.HomeAddressStreet + END_SIGNAL);
            sb.Append(strName[i++] + item.HomeFaxNumber + END_SIGNAL);
            sb.Append(strName[i++] + item.HomeTelephoneNumber + END_SIGNAL);
            sb.Append(strName[i++] + item.IMAddress + END_SIGNAL);
            sb.Append(strName[i++] + item.ISDNNumber + END_SIGNAL);
            sb.Append(strName[i++] + item.MobileTelephoneNumber + END_SIGNAL);
            sb.Append(strName[i++] + item.OtherAddress + END_SIGNAL);
            sb.Append(strName[i++] + item.OtherAddressCity + END_SIGNAL);
            sb.Append(strName[i++] + item.OtherAddressCountry + END_SIGNAL);
            sb.Append(strName[i++] + item.OtherAddressPostalCode + END_SIGNAL);
            sb.Append(strName[i++] + item.OtherAddressPostOfficeBox + END_SIGNAL);
            sb.Append(strName[i++] + item.OtherAddressState + END_SIGNAL);
            sb.Append(strName[i++] + item.OtherAddressStreet + END_SIGNAL);
            sb.Append(strName[i++] + item.OtherFaxNumber + END_SIGNAL);
            sb.Append(strName[i++] + item.OtherTelephoneNumber + END_SIGNAL);
            sb.Append(strName[i++] + item.PagerNumber + END_SIGNAL);
            sb.Append(strName[i++] + item.PrimaryTelephoneNumber + END_SIGNAL);
            sb.Append(strName[i++] + item.RadioTelephoneNumber + END_SIGNAL);
            sb.Append(strName[i++] + item.TelexNumber + END_SIGNAL);
            // The last label uses `i` without increment, at index 59, which is the final entry of
            // the sixty-entry table. Every segment, including this last one, ends with
            // `END_SIGNAL`.
            sb.Append(strName[i] + item.TTYTDDTelephoneNumber + END_SIGNAL);
            
            // The result has exactly sixty segments, in table order, with no separator other than
            // the marker. An all-null contact still gives sixty label-only segments.
            return sb.ToString();
        }

        /// <summary>
        /// Same layout and order as the `_ContactItem` overload, but it reads this class's
        /// properties. Text from either overload parses identically.
        /// </summary>
        public static string ToTheString(RDOContactItem item) {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // The index must advance exactly once per append. Adding a line without a matching
            // label, or skipping one, misaligns every later label with its value.
            int i = 0;
            sb.Append(strName[i++] + item.FullName + END_SIGNAL);
            sb.Append(strName[i++] + item.Subject + END_SIGNAL);
            sb.Append(strName[i++] + item.LastName + END_SIGNAL);
            // A default instance writes `DateTime.MinValue` here in current-culture form, which
            // `DateTime.Parse` accepts again on the way back.
            sb.Append(strName[i++] + item.LastModificationTime + END_SIGNAL);
            sb.Append(strName[i++] + item.FirstName + END_SIGNAL);
            sb.Append(strName[i++] + item.EntryID + END_SIGNAL);

            sb.Append(strName[i++] + item.AssistantTelephoneNumber + END_SIGNAL);
            sb.Append(strName[i++] + item.Business2TelephoneNumber + END_SIGNAL);
            sb.Append(strName[i++] + item.BusinessAddress + END_SIGNAL);
            sb.Append(strName[i++] + item.BusinessAddressCity + END_SIGNAL);
            sb.Append(strName[i++] + item.BusinessAddressCountry + END_SIGNAL);
            sb.Append(strName[i++] + item.BusinessAddressPostalCode + END_SIGNAL);
            sb.Append(strName[i++] + item.BusinessAddressPostOfficeBox + END_SIGNAL);
            sb.Append(strName[i++] + item.BusinessAddressState + END_SIGNAL);
            sb.Append(strName[i++] + item.BusinessAddressStreet + END_SIGNAL);
            sb.Append(strName[i++] + item.BusinessFaxNumber + END_SIGNAL);
            sb.Append(strName[i++] + item.BusinessTelephoneNumber + END_SIGNAL);
            sb.Append(strName[i++] + item.CallbackTelephoneNumber + END_SIGNAL);
            sb.Append(strName[i++] + item.CarTelephoneNumber + END_SIGNAL);
            sb.Append(strName[i++] + item.CompanyMainTelephoneNumber + END_SIGNAL);
            sb.Append(strName[i++] + item.CompanyName + END_SIGNAL);
            sb.Append(strName[i++] + item.Email1Address + END_SIGNAL);
            sb.Append(strName[i++] + item.Email1AddressType + END_SIGNAL);
            sb.Append(strName[i++] + item.Email1DisplayName + END_SIGNAL);
            sb.Append(strName[i++] + item.Email1EntryID + END_SIGNAL);
            sb.Append(strName[i++] + item.Email2Address + END_SIGNAL);
            sb.Append(strName[i++] + item.Email2AddressType + END_SIGNAL);
            sb.Append(strName[i++] + item.Email2DisplayName + END_SIGNAL);
            sb.Append(strName[i++] + item.Email2EntryID + END_SIGNAL);
            sb.Append(strName[i++] + item.Email3Address + END_SIGNAL);
            sb.Append(strName[i++] + item.Email3AddressType + END_SIGNAL);
            sb.Append(strName[i++] + item.Email3DisplayName + END_SIGNAL);
            sb.Append(strName[i++] + item.Email3EntryID + END_SIGNAL);
            sb.Append(strName[i++] + item.Home2TelephoneNumber + END_SIGNAL);
            sb.Append(strName[i++] + item.HomeAddress + END_SIGNAL);
            sb.Append(strName[i++] + item.HomeAddressCity + END_SIGNAL);
            sb.Append(strName[i++] + item.HomeAddressCountry + END_SIGNAL);
            sb.Append(strName[i++] + item.HomeAddressPostalCode + END_SIGNAL);
            sb.Append(strName[i++] + item.HomeAddressPostOfficeBox + END_SIGNAL);
            sb.Append(strName[i++] + item.HomeAddressState + END_SIGNAL);
            sb.Append(strName[i++] + item.HomeAddressStreet + END_SIGNAL);
            sb.Append(strName[i++] + item.HomeFaxNumber + END_SIGNAL);
            sb.Append(strName[i++] + item.HomeTelephoneNumber + END_SIGNAL);
            sb.Append(strName[i++] + item.IMAddress + END_SIGNAL);
            sb.Append(strName[i++] + item.ISDNNumber + END_SIGNAL);
            sb.Append(strName[i++] + item.MobileTelephoneNumber + END_SIGNAL);
            sb.Append(strName[i++] + item.OtherAddress + END_SIGNAL);
            sb.Append(strName[i++] + item.OtherAddressCity + END_SIGNAL);
            sb.Append(strName[i++] + item.OtherAddressCountry + END_SIGNAL);
            sb.Append(strName[i++] + item.OtherAddressPostalCode + END_SIGNAL);
            sb.Append(strName[i++] + item.OtherAddressPostOfficeBox + END_SIGNAL);
            sb.Append(strName[i++] + item.OtherAddressState + END_SIGNAL);
            sb.Append(strName[i++] + item.OtherAddressStreet + END_SIGNAL);
            sb.Append(strName[i++] + item.OtherFaxNumber + END_SIGNAL);
            sb.Append(strName[i++] + item.OtherTelephoneNumber + END_SIGNAL);
            sb.Append(strName[i++] + item.PagerNumber + END_SIGNAL);
            sb.Append(strName[i++] + item.PrimaryTelephoneNumber + END_SIGNAL);
            sb.Append(strName[i++] + item.RadioTelephoneNumber + END_SIGNAL);
            sb.Append(strName[i++] + item.TelexNumber + END_SIGNAL);
            // Index 59 without increment closes the table, mirroring the other overload.
            sb.Append(strName[i] + item.TTYTDDTelephoneNumber + END_SIGNAL);

            // For example, an instance whose only set value is `FirstName` "Ann" gives a string
            // containing "FirstName = Ann#NTD#" at the fifth position. The other fifty-nine
            // segments carry only their labels, and `LastModificationTime` carries its default
            // date.
            return sb.ToString();
        }

        /// <summary>
        /// Parses the labelled text from either `ToTheString` overload into a new instance. It
        /// matches each segment by label rather than by position, so segments may come in any order
        /// and missing ones leave their properties at their defaults.
        /// </summary>
        public static RDOContactItem ToRDOSession(string s) {
            // Null or empty input yields null instead of an empty instance. Any other input, even
            // one with no recognizable segment, yields a new object.
            if (string.IsNullOrEmpty(s))
                return null;

            // `RemoveEmptyEntries` drops only zero-length pieces, for example after the final
            // marker. A label-only segment like "Subject = " is not empty, so it is kept and later
            // becomes an empty string.
            string[] ss = s.Split(new string[] { END_SIGNAL },
                                  System.StringSplitOptions.RemoveEmptyEntries);
            // Fields not named by any segment keep their defaults: null for strings,
            // `DateTime.MinValue` for the time.
            RDOContactItem item = new RDOContactItem();
            // If a label appears twice, the later segment overwrites the earlier one.
            for (int i = 0; i < ss.Length; i++) {
                // Segments are not trimmed, so leading text before a label, such as a stray
                // newline, makes the whole segment match nothing and it is skipped.
                string temp = ss[i];
                // The chain tests labels by their fixed `strName` index, so index N here must stay
                // the label of the property assigned in that branch. Each value is the text after
                // the label's full length. For example, "LastName = Lee" minus the 11 characters
                // of "LastName = " gives "Lee". Only index 3 is converted, through
                // `DateTime.Parse`. That call throws on text it cannot read, such as an empty
                // value, and nothing in this method catches the exception. A segment matching none
                // of the sixty labels falls through every branch and is ignored.
                if (temp.StartsWith(strName[0]))
                    item.FullName = temp.Substring(strName[0].Length);
                else if (temp.StartsWith(strName[1]))
                    item.Subject = temp.Substring(strName[1].Length);
                else if (temp.StartsWith(strName[2]))
                    item.LastName = temp.Substring(strName[2].Length);
                else if (temp.StartsWith(strName[3]))
                    item.LastModificationTime = System.DateTime.Parse(temp.Substring(strName[3].Length));
                else if (temp.StartsWith(strName[4]))
                    item.FirstName = temp.Substring(strName[4].Length);
                else if (temp.StartsWith(strName[5]))
                    item.EntryID = temp.Substring(strName[5].Length);
                else if (temp.StartsWith(strName[6]))
                    item.AssistantTelephoneNumber = temp.Substring(strName[6].Length);
                else if (temp.StartsWith(strName[7]))
                    item.Business2TelephoneNumber = temp.Substring(strName[7].Length);
                else if (temp.StartsWith(strName[8]))
                    item.BusinessAddress = temp.Substring(strName[8].Length);
                else if (temp.StartsWith(strName[9]))
                    item.BusinessAddressCity = temp.Substring(strName[9].Length);
                else if (temp.StartsWith(strName[10]))
                    item.BusinessAddressCountry = temp.Substring(strName[10].Length);
                else if (temp.StartsWith(strName[11]))
                    item.BusinessAddressPostalCode = temp.Substring(strName[11].Length);
                else if (temp.StartsWith(strName[12]))
                    item.BusinessAddressPostOfficeBox = temp.Substring(strName[12].Length);
                else if (temp.StartsWith(strName[13]))
                    item.BusinessAddressState = temp.Substring(strName[13].Length);
                else if (temp.StartsWith(strName[14]))
                    item.BusinessAddressStreet = temp.Substring(strName[14].Length);
                else if (temp.StartsWith(strName[15]))
                    item.BusinessFaxNumber = temp.Substring(strName[15].Length);
                else if (temp.StartsWith(strName[16]))
                    item.BusinessTelephoneNumber = temp.Substring(strName[16].Length);
                else if (temp.StartsWith(strName[17]))
                    item.CallbackTelephoneNumber = temp.Substring(strName[17].Length);
                else if (temp.StartsWith(strName[18]))
                    item.CarTelephoneNumber = temp.Substring(strName[18].Length);
                else if (temp.StartsWith(strName[19]))
                    item.CompanyMainTelephoneNumber = temp.Substring(strName[19].Length);
                else if (temp.StartsWith(strName[20]))
                    item.CompanyName = temp.Substring(strName[20].Length);
                else if (temp.StartsWith(strName[21]))
                    item.Email1Address = temp.Substring(strName[21].Length);
                else if (temp.StartsWith(strName[22]))
                    item.Email1AddressType = temp.Substring(strName[22].Length);
                else if (temp.StartsWith(strName[23]))
                    item.Email1DisplayName = temp.Substring(strName[23].Length);
                else if (temp.StartsWith(strName[24]))
                    item.Email1EntryID = temp.Substring(strName[24].Length);
                else if (temp.StartsWith(strName[25]))
                    item.Email2Address = temp.Substring(strName[25].Length);
                else if (temp.StartsWith(strName[26]))
                    item.Email2AddressType = temp.Substring(strName[26].Length);
                else if (temp.StartsWith(strName[27]))
                    item.Email2DisplayName = temp.Substring(strName[27].Length);
                else if (temp.StartsWith(strName[28]))
                    item.Email2EntryID = temp.Substring(strName[28].Length);
                else if (temp.StartsWith(strName[29]))
                    item.Email3Address = temp.Substring(strName[29].Length);
                else if (temp.StartsWith(strName[30]))
                    item.Email3AddressType = temp.Substring(strName[30].Length);
                else if (temp.StartsWith(strName[31]))
                    item.Email3DisplayName = temp.Substring(strName[31].Length);
                else if (temp.StartsWith(strName[32]))
                    item.Email3EntryID = temp.Substring(strName[32].Length);
                else if (temp.StartsWith(strName[33]))
                    item.Home2TelephoneNumber = temp.Substring(strName[33].Length);
                else if (temp.StartsWith(strName[34]))
                    item.HomeAddress = temp.Substring(strName[34].Length);
                else if (temp.StartsWith(strName[35]))
                    item.HomeAddressCity = temp.Substring(strName[35].Length);
                else if (temp.StartsWith(strName[36]))
                    item.HomeAddressCountry = temp.Substring(strName[36].Length);
                else if (temp.StartsWith(strName[37]))
                    item.HomeAddressPostalCode = temp.Substring(strName[37].Length);
                else if (temp.StartsWith(strName[38]))
                    item.HomeAddressPostOfficeBox = temp.Substring(strName[38].Length);
                else if (temp.StartsWith(strName[39]))
                    item.HomeAddressState = temp.Substring(strName[39].Length);
                else if (temp.StartsWith(strName[40]))
                    item.HomeAddressStreet = temp.Substring(strName[40].Length);
                else if (temp.StartsWith(strName[41]))
                    item.HomeFaxNumber = temp.Substring(strName[41].Length);
                else if (temp.StartsWith(strName[42]))
                    item.HomeTelephoneNumber = temp.Substring(strName[42].Length);
                else if (temp.StartsWith(strName[43]))
                    item.IMAddress = temp.Substring(strName[43].Length);
                else if (temp.StartsWith(strName[44]))
                    item.ISDNNumber = temp.Substring(strName[44].Length);
                else if (temp.StartsWith(strName[45]))
                    item.MobileTelephoneNumber = temp.Substring(strName[45].Length);
                else if (temp.StartsWith(strName[46]))
                    item.OtherAddress = temp.Substring(strName[46].Length);
                else if (temp.StartsWith(strName[47]))
                    item.OtherAddressCity = temp.Substring(strName[47].Length);
                else if (temp.StartsWith(strName[48]))
                    item.OtherAddressCountry = temp.Substring(strName[48].Length);
                else if (temp.StartsWith(strName[49]))
                    item.OtherAddressPostalCode = temp.Substring(strName[49].Length);
                else if (temp.StartsWith(strName[50]))
                    item.OtherAddressPostOfficeBox = temp.Substring(strName[50].Length);
                else if (temp.StartsWith(strName[51]))
                    item.OtherAddressState = temp.Substring(strName[51].Length);
                else if (temp.StartsWith(strName[52]))
                    item.OtherAddressStreet = temp.Substring(strName[52].Length);
                else if (temp.StartsWith(strName[53]))
                    item.OtherFaxNumber = temp.Substring(strName[53].Length);
                else if (temp.StartsWith(strName[54]))
                    item.OtherTelephoneNumber = temp.Substring(strName[54].Length);
                else if (temp.StartsWith(strName[55]))
                    item.PagerNumber = temp.Substring(strName[55].Length);
                else if (temp.StartsWith(strName[56]))
                    item.PrimaryTelephoneNumber = temp.Substring(strName[56].Length);
                else if (temp.StartsWith(strName[57]))
                    item.RadioTelephoneNumber = temp.Substring(strName[57].Length);
                else if (temp.StartsWith(strName[58]))
                    item.TelexNumber = temp.Substring(strName[58].Length);
                else if (temp.StartsWith(strName[59]))
                    item.TTYTDDTelephoneNumber = temp.Substring(strName[59].Length);
            }

            // The returned instance holds only parsed data. It is not tied to any Outlook item
            // until a caller passes one to `ToContactItem` or `Save`.
            return item;
        }

        #endregion 序列化和反序列化
    }
}
