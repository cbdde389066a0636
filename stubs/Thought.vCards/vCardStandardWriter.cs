// Stand-in for the Thought.vCards library's vCardStandardWriter: writes a vCard as vCard 3.0
// text (RFC 2426): escaped values, TYPE parameters, CRLF line ends, lines folded at 75
// characters. Written from the caller (Contacts/ExportForm) and the RFC only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Thought.vCards
{
    public class vCardStandardWriter
    {
        /// <summary>Appends the card to output as one BEGIN:VCARD ... END:VCARD block.</summary>
        public void Write(vCard card, TextWriter output)
        {
            if (card == null)
            {
                throw new ArgumentNullException("card");
            }
            if (output == null)
            {
                throw new ArgumentNullException("output");
            }
            string name = Escape(card.FormattedName);
            WriteLine(output, "BEGIN:VCARD");
            WriteLine(output, "VERSION:3.0");
            WriteLine(output, "N:" + name + ";;;;");
            WriteLine(output, "FN:" + name);
            if (!string.IsNullOrEmpty(card.Organization))
            {
                WriteLine(output, "ORG:" + Escape(card.Organization));
            }
            if (!string.IsNullOrEmpty(card.Role))
            {
                WriteLine(output, "ROLE:" + Escape(card.Role));
            }
            foreach (vCardPhone phone in card.Phones)
            {
                WriteLine(output, "TEL" + PhoneTypes(phone.PhoneType) + ":" + Escape(phone.FullNumber));
            }
            foreach (vCardEmailAddress email in card.EmailAddresses)
            {
                WriteLine(output, "EMAIL;TYPE=INTERNET:" + Escape(email.Address));
            }
            foreach (vCardDeliveryAddress address in card.DeliveryAddresses)
            {
                string type = address.AddressType == vCardDeliveryAddressTypes.Home ? ";TYPE=HOME"
                    : address.AddressType == vCardDeliveryAddressTypes.Work ? ";TYPE=WORK" : "";
                // Post office box; extended address; street; locality; region; postal code; country.
                WriteLine(output, "ADR" + type + ":;;" + Escape(address.Street) + ";" + Escape(address.City) + ";"
                    + Escape(address.Region) + ";" + Escape(address.PostalCode) + ";" + Escape(address.Country));
            }
            foreach (string note in card.Notes)
            {
                WriteLine(output, "NOTE:" + Escape(note));
            }
            WriteLine(output, "END:VCARD");
            output.Flush();
        }

        private static string PhoneTypes(vCardPhoneTypes types)
        {
            List<string> names = new List<string>();
            if ((types & vCardPhoneTypes.Home) != 0) names.Add("HOME");
            if ((types & vCardPhoneTypes.Work) != 0) names.Add("WORK");
            if ((types & vCardPhoneTypes.Cellular) != 0) names.Add("CELL");
            if ((types & vCardPhoneTypes.Fax) != 0) names.Add("FAX");
            if (names.Count == 0) names.Add("VOICE");
            return ";TYPE=" + string.Join(",", names.ToArray());
        }

        /// <summary>Backslash, comma, semicolon and line breaks are escaped as RFC 2426 asks.</summary>
        private static string Escape(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return "";
            }
            StringBuilder sb = new StringBuilder(value.Length);
            for (int i = 0; i < value.Length; i++)
            {
                char c = value[i];
                switch (c)
                {
                    case '\\': sb.Append("\\\\"); break;
                    case ',': sb.Append("\\,"); break;
                    case ';': sb.Append("\\;"); break;
                    case '\r':
                        if (i + 1 < value.Length && value[i + 1] == '\n') i++;
                        sb.Append("\\n");
                        break;
                    case '\n': sb.Append("\\n"); break;
                    default: sb.Append(c); break;
                }
            }
            return sb.ToString();
        }

        /// <summary>Lines longer than 75 characters go on in lines that start with a space.</summary>
        private static void WriteLine(TextWriter output, string line)
        {
            int start = 0;
            int width = 75;
            while (line.Length - start > width)
            {
                output.Write(line.Substring(start, width));
                output.Write("\r\n ");
                start += width;
                width = 74;
            }
            output.Write(line.Substring(start));
            output.Write("\r\n");
        }
    }
}
