// Stand-in for Outlook's object model: a contact. Its fields are kept as they are set; a picture
// added is kept as the attachment "ContactPicture.jpg" made from the picture's file.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
    public abstract class _ContactItem
    {
        private readonly ItemState state;
        private readonly Attachments attachments = new Attachments();

        internal _ContactItem(MAPIFolder folder)
        {
            state = new ItemState(this, OlItemType.olContactItem, folder);
        }

        public string EntryID { get { return state.EntryID; } }
        public DateTime LastModificationTime { get { return state.LastModificationTime; } }
        public Attachments Attachments { get { return attachments; } }

        public void Save() { state.Save(); }
        public void Delete() { state.Delete(); }

        public bool HasPicture
        {
            get { return attachments.List.Exists(a => a.DisplayName == "ContactPicture.jpg"); }
        }

        /// <summary>Makes the file the contact's picture, in place of any earlier one.</summary>
        public void AddPicture(string Path)
        {
            if (!File.Exists(Path))
            {
                throw new COMException("Cannot find the picture " + Path);
            }
            attachments.List.RemoveAll(a => a.DisplayName == "ContactPicture.jpg");
            attachments.List.Add(new Attachment(Path, "ContactPicture.jpg"));
        }

        public string Title { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string Suffix { get; set; }
        public string FullName { get; set; }
        public string Subject { get; set; }
        public string NickName { get; set; }
        public string YomiFirstName { get; set; }
        public string YomiLastName { get; set; }
        public string CompanyName { get; set; }
        public string JobTitle { get; set; }
        public string Body { get; set; }
        public string WebPage { get; set; }
        public string IMAddress { get; set; }
        public string ManagerName { get; set; }
        public string AssistantName { get; set; }
        public string Spouse { get; set; }
        public DateTime Birthday { get; set; } = ItemState.NoDate;
        public DateTime Anniversary { get; set; } = ItemState.NoDate;

        public string AssistantTelephoneNumber { get; set; }
        public string BusinessTelephoneNumber { get; set; }
        public string Business2TelephoneNumber { get; set; }
        public string BusinessFaxNumber { get; set; }
        public string CallbackTelephoneNumber { get; set; }
        public string CarTelephoneNumber { get; set; }
        public string CompanyMainTelephoneNumber { get; set; }
        public string HomeTelephoneNumber { get; set; }
        public string Home2TelephoneNumber { get; set; }
        public string HomeFaxNumber { get; set; }
        public string ISDNNumber { get; set; }
        public string MobileTelephoneNumber { get; set; }
        public string OtherTelephoneNumber { get; set; }
        public string OtherFaxNumber { get; set; }
        public string PagerNumber { get; set; }
        public string PrimaryTelephoneNumber { get; set; }
        public string RadioTelephoneNumber { get; set; }
        public string TelexNumber { get; set; }
        public string TTYTDDTelephoneNumber { get; set; }

        public string BusinessAddress { get; set; }
        public string BusinessAddressStreet { get; set; }
        public string BusinessAddressCity { get; set; }
        public string BusinessAddressState { get; set; }
        public string BusinessAddressPostalCode { get; set; }
        public string BusinessAddressCountry { get; set; }
        public string BusinessAddressPostOfficeBox { get; set; }
        public string HomeAddress { get; set; }
        public string HomeAddressStreet { get; set; }
        public string HomeAddressCity { get; set; }
        public string HomeAddressState { get; set; }
        public string HomeAddressPostalCode { get; set; }
        public string HomeAddressCountry { get; set; }
        public string HomeAddressPostOfficeBox { get; set; }
        public string OtherAddress { get; set; }
        public string OtherAddressStreet { get; set; }
        public string OtherAddressCity { get; set; }
        public string OtherAddressState { get; set; }
        public string OtherAddressPostalCode { get; set; }
        public string OtherAddressCountry { get; set; }
        public string OtherAddressPostOfficeBox { get; set; }

        public string Email1Address { get; set; }
        public string Email1AddressType { get; set; }
        public string Email1DisplayName { get; set; }
        public string Email1EntryID { get; set; }
        public string Email2Address { get; set; }
        public string Email2AddressType { get; set; }
        public string Email2DisplayName { get; set; }
        public string Email2EntryID { get; set; }
        public string Email3Address { get; set; }
        public string Email3AddressType { get; set; }
        public string Email3DisplayName { get; set; }
        public string Email3EntryID { get; set; }
    }

    public sealed class ContactItem : _ContactItem
    {
        internal ContactItem(MAPIFolder folder) : base(folder)
        {
        }
    }
}
