using System;
using System.Collections.Generic;
using System.Drawing;

using Telrilin.DesktopManager.Framework.Command;
using Telrilin.DesktopManager.Framework.Domain;
using Telrilin.DesktopManager.Framework.Network;
using Telrilin.DesktopManager.Framework.Util;

namespace Telrilin.DesktopManager.Framework.Service
{
    /// <summary>
    /// Static facade over the phone's contact service. Failures come back as null, false or 0.
    /// </summary>
    public class ContactService
    {
        /// <summary>
        /// The contact with its phones, e-mails and the rest; flag 0 asks for every detail.
        /// </summary>
        public static Contact GetContact(int id, int flag)
        {
            try
            {
                String commond = CommondFactory.GenCommond(Commond.SERVICE_CONTACT, Commond.METHOD_GET_CONTACT, id, flag);
                return DataUtil.getObject<Contact>(commond, typeof(Contact).ToString());
            }
            catch { }
            return null;
        }

        /// <summary>
        /// The phone answers with the photo's bytes, as it does for an app icon.
        /// </summary>
        public static Bitmap GetContactPhoto(int photoId)
        {
            try
            {
                String commond = CommondFactory.GenCommond(Commond.SERVICE_CONTACT, Commond.METHOD_GET_CONTACT_PHOTO, photoId);
                return SingletonProvider<NetworkFactory>.Instance.GetNetworkConn().GetBitmap(commond);
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Every contact with its name, phones and e-mails, without the rest of the details.
        /// </summary>
        public static IList<Contact> GetAllBaseContact()
        {
            String commond = CommondFactory.GenCommond(Commond.SERVICE_CONTACT, Commond.METHOD_GET_ALLBASECONTACT, null);
            return DataUtil.getObjects<Contact>(commond, typeof(Contact).ToString());
        }

        public static Boolean Add(Contact contact)
        {
            return DataUtil.Execute(CommondFactory.GenCommond(Commond.SERVICE_CONTACT, Commond.METHOD_ADD_CONTACT, contact));
        }

        /// <summary>
        /// Adds the contact and gives back its new id; 0 when it failed.
        /// </summary>
        public static int AddAndGoId(Contact contact)
        {
            return DataUtil.ExecuteToInteger(CommondFactory.GenCommond(Commond.SERVICE_CONTACT, Commond.METHOD_SAVE_CONTACT, contact));
        }

        public static Boolean Update(Contact contact)
        {
            return Update(contact, false);
        }

        /// <summary>
        /// With the photo changed and no new file, the phone removes the contact's photo.
        /// </summary>
        public static Boolean Update(Contact contact, bool isChangedPhoto)
        {
            if (isChangedPhoto && !DataUtil.Execute(CommondFactory.GenCommond(Commond.SERVICE_CONTACT, Commond.METHOD_DELETE_CONTACT_PHOTO, contact.Id)))
            {
                return false;
            }
            return DataUtil.Execute(CommondFactory.GenCommond(Commond.SERVICE_CONTACT, Commond.METHOD_UPDATE_CONTACT, contact));
        }

        public static Boolean UpdateEmails(IList<BasePaarung> emails)
        {
            return DataUtil.Execute(CommondFactory.GenCommond(Commond.SERVICE_CONTACT, Commond.METHOD_UPDATE_CONTACT_EMAIL, new List<BasePaarung>(emails)));
        }

        public static Boolean Delete(int id)
        {
            return DataUtil.Execute(CommondFactory.GenCommond(Commond.SERVICE_CONTACT, Commond.METHOD_DELETE_CONTACT, id));
        }

        /// <summary>
        /// The ids of the contacts changed on the phone since the last sync, as "12,57,".
        /// </summary>
        public static String GetAllDirty()
        {
            return DataUtil.ExecuteToString(CommondFactory.GenCommond(Commond.SERVICE_CONTACT, Commond.METHOD_ALL_DIRTY, null));
        }

        public static Boolean SetIsAllDirty(int dirty)
        {
            return DataUtil.Execute(CommondFactory.GenCommond(Commond.SERVICE_CONTACT, Commond.METHOD_SET_IS_DIRTY, dirty));
        }

        /// <summary>
        /// The first n characters of text, or all of it when it is shorter.
        /// </summary>
        public static String GetStartN(String text, int n)
        {
            return text.Length > n ? text.Substring(0, n) : text;
        }
    }
}
