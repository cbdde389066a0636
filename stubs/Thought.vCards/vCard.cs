// Stand-in for the Thought.vCards library's vCard model: a card with a formatted name, role,
// organization, phones, e-mail addresses, postal addresses and notes, as Contacts/ExportForm
// fills it. Written from that caller only.
using System;
using System.Collections.Generic;

namespace Thought.vCards
{
    /// <summary>One contact card.</summary>
    public class vCard
    {
        public vCard()
        {
            Phones = new List<vCardPhone>();
            EmailAddresses = new List<vCardEmailAddress>();
            DeliveryAddresses = new List<vCardDeliveryAddress>();
            Notes = new List<string>();
        }

        public string FormattedName { get; set; }

        public string Role { get; set; }

        public string Organization { get; set; }

        public List<vCardPhone> Phones { get; private set; }

        public List<vCardEmailAddress> EmailAddresses { get; private set; }

        public List<vCardDeliveryAddress> DeliveryAddresses { get; private set; }

        public List<string> Notes { get; private set; }
    }

    /// <summary>Kinds of a telephone number; they combine (Work | Fax is a work fax).</summary>
    [Flags]
    public enum vCardPhoneTypes
    {
        None = 0,
        Home = 1,
        Cellular = 2,
        Fax = 4,
        Work = 8
    }

    public class vCardPhone
    {
        public vCardPhone(string fullNumber, vCardPhoneTypes phoneType)
        {
            FullNumber = fullNumber;
            PhoneType = phoneType;
        }

        public string FullNumber { get; set; }

        public vCardPhoneTypes PhoneType { get; set; }
    }

    public enum vCardEmailAddressType
    {
        Internet
    }

    public class vCardEmailAddress
    {
        public vCardEmailAddress(string address, vCardEmailAddressType emailType)
        {
            Address = address;
            EmailType = emailType;
        }

        public string Address { get; set; }

        public vCardEmailAddressType EmailType { get; set; }
    }

    public enum vCardDeliveryAddressTypes
    {
        Default,
        Home,
        Work
    }

    public class vCardDeliveryAddress
    {
        public vCardDeliveryAddressTypes AddressType { get; set; }

        public string Street { get; set; }

        public string City { get; set; }

        public string Region { get; set; }

        public string PostalCode { get; set; }

        public string Country { get; set; }
    }
}
