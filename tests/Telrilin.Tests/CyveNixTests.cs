using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Innovation.WelveVo;
using Innovation.WelveVo.Client;
using Microsoft.Office.Interop.Outlook;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Xunit;

namespace Telrilin.Tests
{
    /// <summary>The CyveNix add-in, started once in this process on the stand-in Outlook, with
    /// two contacts in Contacts and one in a sub-folder of it.</summary>
    public class CyveNixAddIn : IDisposable
    {
        public readonly Application Outlook = new Application();
        private readonly AddInRuntime runtime;

        public CyveNixAddIn()
        {
            MAPIFolder contacts = Outlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderContacts);
            AddContact(contacts, "Ann Lee", "ann@example.com");
            AddContact(contacts, "Bo Chen", "bo@example.com");
            AddContact(contacts.Folders.Add("Work"), "Cy Dunn", "cy@example.com");
            runtime = new AddInRuntime(Outlook);
            runtime.Load(typeof(CyveNix.ThisAddIn));
            // The add-in opens the shared block on its worker thread; a client's request written
            // while the block is being made would be wiped by it.
            Thread.Sleep(500);
        }

        public ContactItem AddContact(MAPIFolder folder, string fullName, string email)
        {
            ContactItem contact = (ContactItem)folder.Items.Add("IPM.Contact");
            contact.FullName = fullName;
            contact.Email1Address = email;
            contact.Save();
            return contact;
        }

        /// <summary>The contacts in Contacts and its sub-folders, as the add-in lists them.</summary>
        public List<ContactItem> Contacts()
        {
            List<ContactItem> list = new List<ContactItem>();
            MAPIFolder contacts = Outlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderContacts);
            foreach (ContactItem contact in contacts.Items)
            {
                list.Add(contact);
            }
            foreach (MAPIFolder folder in contacts.Folders)
            {
                foreach (ContactItem contact in folder.Items)
                {
                    list.Add(contact);
                }
            }
            return list;
        }

        public void Dispose()
        {
            runtime.Unload();
        }
    }

    /// <summary>The test classes that share the one add-in of the process.</summary>
    [CollectionDefinition("CyveNix")]
    public class CyveNixCollection : ICollectionFixture<CyveNixAddIn>
    {
    }

    [Collection("CyveNix")]
    public class CyveNixTests : IDisposable
    {
        private readonly CyveNixAddIn addIn;
        private readonly RDOClient client = new RDOClient();
        private int status = -1;

        public CyveNixTests(CyveNixAddIn addIn)
        {
            this.addIn = addIn;
        }

        public void Dispose()
        {
            client.Close();
        }

        [Fact]
        public void CountIsTheContactsOfContactsAndItsSubFolders()
        {
            Assert.Equal(addIn.Contacts().Count, client.GetContactCount("", ref status));
            Assert.Equal(Constant.STATUS_START, status);
        }

        [Fact]
        public void GetByIndexGivesTheContactsInTheirOrder()
        {
            List<ContactItem> contacts = addIn.Contacts();
            client.GetContactCount("", ref status);
            for (int i = 0; i < contacts.Count; i++)
            {
                RDOContactItem item = client.GetContactItem("", ref status, i);
                Assert.Equal(Constant.STATUS_START, status);
                Assert.Equal(contacts[i].EntryID, item.EntryID);
                Assert.Equal(contacts[i].FullName, item.FullName);
                Assert.Equal(contacts[i].Email1Address, item.Email1Address);
            }
        }

        [Fact]
        public void GetByAnIndexPastTheCountGivesNoContact()
        {
            int count = client.GetContactCount("", ref status);
            Task<RDOContactItem> get = Task.Run(() => client.GetContactItem("", ref status, count));
            Assert.True(get.Wait(TimeSpan.FromSeconds(30)));
            Assert.Null(get.Result);
        }

        [Fact]
        public void CountAndDeleteSkipAnItemThatIsNotAContact()
        {
            MAPIFolder contacts = addIn.Outlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderContacts);
            int before = client.GetContactCount("", ref status);
            NoteItem note = (NoteItem)contacts.Items.Add("IPM.StickyNote");
            note.Save();
            try
            {
                Assert.Equal(before, client.GetContactCount("", ref status));
                ContactItem contact = addIn.AddContact(contacts, "Gil Hart", "gil@example.com");
                Assert.True(client.Delete(contact.EntryID));
            }
            finally
            {
                note.Delete();
            }
        }

        [Fact]
        public void CreateAddsTheContactToContactsAndGivesItsEntryID()
        {
            int before = client.GetContactCount("", ref status);
            RDOContactItem item = new RDOContactItem();
            item.FullName = "Di Evans";
            item.MobileTelephoneNumber = "+1 555 0104";

            string entryId = client.Create(item);

            ContactItem created = (ContactItem)addIn.Outlook.Session.GetItemFromID(entryId);
            Assert.Equal("Di Evans", created.FullName);
            Assert.Equal("+1 555 0104", created.MobileTelephoneNumber);
            Assert.Equal(before + 1, client.GetContactCount("", ref status));
        }

        [Fact]
        public void SaveWritesTheFieldsOntoTheContactWithTheEntryID()
        {
            ContactItem contact = addIn.AddContact(addIn.Outlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderContacts), "Ed Fox", "ed@example.com");
            RDOContactItem item = new RDOContactItem();
            item.FromContactItem(contact);
            item.Email1Address = "ed.fox@example.com";
            item.HomeAddressCity = "Leeds";

            Assert.True(client.Save(item));
            Assert.Equal("ed.fox@example.com", contact.Email1Address);
            Assert.Equal("Leeds", contact.HomeAddressCity);

            item.EntryID = "0000";
            Assert.False(client.Save(item));
        }

        [Fact]
        public void DeleteRemovesTheContactWithTheEntryID()
        {
            ContactItem contact = addIn.AddContact(addIn.Outlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderContacts), "Fay Gill", "fay@example.com");
            int before = client.GetContactCount("", ref status);

            Assert.True(client.Delete(contact.EntryID));
            Assert.DoesNotContain(contact, addIn.Contacts());
            Assert.Equal(before - 1, client.GetContactCount("", ref status));
            Assert.False(client.Delete(contact.EntryID));
        }
    }
}
