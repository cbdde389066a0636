using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using Rallelia.Util;

namespace braraRex.BaseSync
{
    /// <summary>
    /// A contact of the phone database: a row of contact, its data rows in contact_data (one row a
    /// phone number, e-mail, address... named by kind) and its photo in contact_photo.
    /// BasePaarung.Id and Organization.Id are the data rows' _id; 0 means not stored yet.
    /// </summary>
    public class Contact : BaseContact
    {
        private const string KIND_EMAIL = "email";
        private const string KIND_EVENT = "event";
        private const string KIND_IM = "im";
        private const string KIND_NICKNAME = "nickname";
        private const string KIND_NOTE = "note";
        private const string KIND_PHONE = "phone";
        private const string KIND_RELATION = "relation";
        private const string KIND_POSTAL = "postal";
        private const string KIND_WEBSITE = "website";
        private const string KIND_ORGANIZATION = "organization";

        public string Guid { get; set; }

        /// <summary>
        /// Raised by every side that changes the contact; contact_sync keeps the version each PC
        /// last saw.
        /// </summary>
        public int BraraRexVersion { get; set; }

        /// <summary>
        /// 1 when Outlook created the contact.
        /// </summary>
        public int OutlookNewData { get; set; }

        /// <summary>
        /// Every contact with its data rows. Any failure is logged and the list built so far is
        /// returned.
        /// </summary>
        public static List<Contact> ListAll()
        {
            List<Contact> list = new List<Contact>();
            Dictionary<int, Contact> byId = new Dictionary<int, Contact>();
            try
            {
                SQLiteConnection conn = (SQLiteConnection)SQLiteUtil.GetConnection();
                using (SQLiteCommand cmd = new SQLiteCommand("SELECT * FROM contact", conn))
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        Contact contact = new Contact();
                        contact.Id = reader.GetInt32(reader.GetOrdinal("_id"));
                        contact.Guid = SQLiteUtil.GetString(reader, reader.GetOrdinal("guid"));
                        contact.Name = SQLiteUtil.GetString(reader, reader.GetOrdinal("display_name"), "");
                        contact.NamePrefix = SQLiteUtil.GetString(reader, reader.GetOrdinal("name_prefix"), "");
                        contact.GivenName = SQLiteUtil.GetString(reader, reader.GetOrdinal("given_name"), "");
                        contact.MiddleName = SQLiteUtil.GetString(reader, reader.GetOrdinal("middle_name"), "");
                        contact.FamilyName = SQLiteUtil.GetString(reader, reader.GetOrdinal("family_name"), "");
                        contact.NameSuffix = SQLiteUtil.GetString(reader, reader.GetOrdinal("name_suffix"), "");
                        contact.PhoneticGivenName = SQLiteUtil.GetString(reader, reader.GetOrdinal("phonetic_given_name"), "");
                        contact.PhoneticMiddleName = SQLiteUtil.GetString(reader, reader.GetOrdinal("phonetic_middle_name"), "");
                        contact.PhoneticFamilyName = SQLiteUtil.GetString(reader, reader.GetOrdinal("phonetic_family_name"), "");
                        contact.PhotoId = SQLiteUtil.GetInt32(reader, reader.GetOrdinal("photo_id"));
                        contact.Starred = SQLiteUtil.GetInt32(reader, reader.GetOrdinal("starred"));
                        contact.BraraRexVersion = SQLiteUtil.GetInt32(reader, reader.GetOrdinal("brararex_version"));
                        contact.OutlookNewData = SQLiteUtil.GetInt32(reader, reader.GetOrdinal("outlook_new_data"));
                        list.Add(contact);
                        byId[contact.Id] = contact;
                    }
                }
                using (SQLiteCommand cmd = new SQLiteCommand("SELECT * FROM contact_data ORDER BY _id", conn))
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        Contact contact;
                        if (!byId.TryGetValue(reader.GetInt32(reader.GetOrdinal("contact_id")), out contact))
                        {
                            continue;
                        }
                        int id = reader.GetInt32(reader.GetOrdinal("_id"));
                        int type = SQLiteUtil.GetInt32(reader, reader.GetOrdinal("type"));
                        string label = SQLiteUtil.GetString(reader, reader.GetOrdinal("label"), "");
                        string content = SQLiteUtil.GetString(reader, reader.GetOrdinal("content"), "");
                        string kind = SQLiteUtil.GetString(reader, reader.GetOrdinal("kind"));
                        if (kind == KIND_ORGANIZATION)
                        {
                            contact.Organization.Add(new Organization(id, type, label, content, SQLiteUtil.GetString(reader, reader.GetOrdinal("title"), "")));
                            continue;
                        }
                        List<BasePaarung> pairs = contact.ListOf(kind);
                        if (pairs != null)
                        {
                            pairs.Add(new BasePaarung(id, type, label, content));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogUtil.AppendLog(ex.Message + "\r\n" + ex.StackTrace);
            }
            return list;
        }

        public static int GetDisplayContactsCount()
        {
            try
            {
                SQLiteConnection conn = (SQLiteConnection)SQLiteUtil.GetConnection();
                using (SQLiteCommand cmd = new SQLiteCommand("SELECT count(*) FROM contact", conn))
                {
                    return Convert.ToInt32(cmd.ExecuteScalar());
                }
            }
            catch (Exception ex)
            {
                LogUtil.AppendLog(ex.Message + "\r\n" + ex.StackTrace);
            }
            return 0;
        }

        /// <summary>
        /// Inserts the contact when Id is 0, else updates it; data entries flagged IsDeleted are
        /// removed, new ones inserted (taking their row id), the others updated. A photo entry's
        /// Content is the path of a picture file, stored as the contact's photo.
        /// </summary>
        public bool Save4Sync()
        {
            string fullName = string.Join(" ", new string[] { NamePrefix, GivenName, MiddleName, FamilyName, NameSuffix }).Trim();
            while (fullName.Contains("  "))
            {
                fullName = fullName.Replace("  ", " ");
            }
            if (fullName.Length > 0)
            {
                Name = fullName;
            }
            try
            {
                SQLiteConnection conn = (SQLiteConnection)SQLiteUtil.GetConnection();
                foreach (BasePaarung photo in Photo)
                {
                    if (!photo.IsDeleted && File.Exists(photo.Content))
                    {
                        using (SQLiteCommand cmd = new SQLiteCommand(conn))
                        {
                            cmd.CommandText = PhotoId > 0 ? "UPDATE contact_photo SET photo = @photo WHERE _id = @id" : "INSERT INTO contact_photo(photo) VALUES(@photo)";
                            cmd.Parameters.Add("photo", DbType.Binary).Value = File.ReadAllBytes(photo.Content);
                            cmd.Parameters.Add("id", DbType.Int32).Value = PhotoId;
                            cmd.ExecuteNonQuery();
                        }
                        if (PhotoId <= 0)
                        {
                            PhotoId = SQLiteUtil.GetLastInsertRowid(conn);
                        }
                    }
                }
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    cmd.CommandText = Id > 0
                        ? "UPDATE contact SET guid=@guid, display_name=@name, name_prefix=@prefix, given_name=@given, middle_name=@middle, family_name=@family, name_suffix=@suffix, phonetic_given_name=@pgiven, phonetic_middle_name=@pmiddle, phonetic_family_name=@pfamily, photo_id=@photo, starred=@starred, brararex_version=@version, outlook_new_data=@outlook WHERE _id=@id"
                        : "INSERT INTO contact(guid, display_name, name_prefix, given_name, middle_name, family_name, name_suffix, phonetic_given_name, phonetic_middle_name, phonetic_family_name, photo_id, starred, brararex_version, outlook_new_data) VALUES(@guid, @name, @prefix, @given, @middle, @family, @suffix, @pgiven, @pmiddle, @pfamily, @photo, @starred, @version, @outlook)";
                    cmd.Parameters.Add("guid", DbType.String).Value = Guid;
                    cmd.Parameters.Add("name", DbType.String).Value = Name;
                    cmd.Parameters.Add("prefix", DbType.String).Value = NamePrefix;
                    cmd.Parameters.Add("given", DbType.String).Value = GivenName;
                    cmd.Parameters.Add("middle", DbType.String).Value = MiddleName;
                    cmd.Parameters.Add("family", DbType.String).Value = FamilyName;
                    cmd.Parameters.Add("suffix", DbType.String).Value = NameSuffix;
                    cmd.Parameters.Add("pgiven", DbType.String).Value = PhoneticGivenName;
                    cmd.Parameters.Add("pmiddle", DbType.String).Value = PhoneticMiddleName;
                    cmd.Parameters.Add("pfamily", DbType.String).Value = PhoneticFamilyName;
                    cmd.Parameters.Add("photo", DbType.Int32).Value = PhotoId;
                    cmd.Parameters.Add("starred", DbType.Int32).Value = Starred;
                    cmd.Parameters.Add("version", DbType.Int32).Value = BraraRexVersion;
                    cmd.Parameters.Add("outlook", DbType.Int32).Value = OutlookNewData;
                    cmd.Parameters.Add("id", DbType.Int32).Value = Id;
                    if (cmd.ExecuteNonQuery() <= 0)
                    {
                        return false;
                    }
                }
                if (Id <= 0)
                {
                    Id = SQLiteUtil.GetLastInsertRowid(conn);
                }
                foreach (string kind in new string[] { KIND_EMAIL, KIND_EVENT, KIND_IM, KIND_NICKNAME, KIND_NOTE, KIND_PHONE, KIND_RELATION, KIND_POSTAL, KIND_WEBSITE })
                {
                    List<BasePaarung> pairs = ListOf(kind);
                    for (int i = pairs.Count - 1; i >= 0; i--)
                    {
                        pairs[i].Id = SaveData(conn, pairs[i].Id, pairs[i].IsDeleted, kind, pairs[i].Type, pairs[i].Label, pairs[i].Content, null);
                        if (pairs[i].IsDeleted)
                        {
                            pairs.RemoveAt(i);
                        }
                    }
                }
                for (int i = Organization.Count - 1; i >= 0; i--)
                {
                    Organization org = Organization[i];
                    org.Id = SaveData(conn, org.Id, org.IsDeleted, KIND_ORGANIZATION, org.Type, org.Label, org.Company, org.JobTitle);
                    if (org.IsDeleted)
                    {
                        Organization.RemoveAt(i);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                LogUtil.AppendLog(ex.Message + "\r\n" + ex.StackTrace);
            }
            return false;
        }

        /// <summary>
        /// Removes the contact with its data rows and photo.
        /// </summary>
        public bool Delete()
        {
            return Id > 0 && DeleteWhere("_id", Id);
        }

        public static bool DeletePermanentlyByGuid(string guid)
        {
            return DeleteWhere("guid", guid);
        }

        /// <summary>
        /// Writes one e-mail entry's type, label and address back to its row.
        /// </summary>
        public static bool DoUpdateEmail(BasePaarung email)
        {
            try
            {
                SQLiteConnection conn = (SQLiteConnection)SQLiteUtil.GetConnection();
                using (SQLiteCommand cmd = new SQLiteCommand("UPDATE contact_data SET type=@type, label=@label, content=@content WHERE _id=@id", conn))
                {
                    cmd.Parameters.Add("type", DbType.Int32).Value = email.Type;
                    cmd.Parameters.Add("label", DbType.String).Value = email.Label;
                    cmd.Parameters.Add("content", DbType.String).Value = email.Content;
                    cmd.Parameters.Add("id", DbType.Int32).Value = email.Id;
                    return cmd.ExecuteNonQuery() > 0;
                }
            }
            catch (Exception ex)
            {
                LogUtil.AppendLog(ex.Message + "\r\n" + ex.StackTrace);
            }
            return false;
        }

        /// <summary>
        /// Writes the photo to a temporary file and returns its path; null when there is none.
        /// </summary>
        public static string GetPhotoByPhotoId(int photoId)
        {
            try
            {
                SQLiteConnection conn = (SQLiteConnection)SQLiteUtil.GetConnection();
                using (SQLiteCommand cmd = new SQLiteCommand("SELECT photo FROM contact_photo WHERE _id=@id", conn))
                {
                    cmd.Parameters.Add("id", DbType.Int32).Value = photoId;
                    byte[] photo = cmd.ExecuteScalar() as byte[];
                    if (photo != null && photo.Length > 0)
                    {
                        string path = Path.GetTempFileName();
                        File.WriteAllBytes(path, photo);
                        return path;
                    }
                }
            }
            catch (Exception ex)
            {
                LogUtil.AppendLog(ex.Message + "\r\n" + ex.StackTrace);
            }
            return null;
        }

        private List<BasePaarung> ListOf(string kind)
        {
            switch (kind)
            {
                case KIND_EMAIL: return Email;
                case KIND_EVENT: return ContactEvent;
                case KIND_IM: return Im;
                case KIND_NICKNAME: return Nickname;
                case KIND_NOTE: return Note;
                case KIND_PHONE: return PhoneNumber;
                case KIND_RELATION: return Relation;
                case KIND_POSTAL: return PostalAddress;
                case KIND_WEBSITE: return Website;
                default: return null;
            }
        }

        /// <summary>
        /// Deletes, updates or inserts one data row and returns its id.
        /// </summary>
        private int SaveData(SQLiteConnection conn, int id, bool isDeleted, string kind, int type, string label, string content, string title)
        {
            using (SQLiteCommand cmd = new SQLiteCommand(conn))
            {
                if (isDeleted)
                {
                    cmd.CommandText = "DELETE FROM contact_data WHERE _id=@id";
                }
                else if (id > 0)
                {
                    cmd.CommandText = "UPDATE contact_data SET type=@type, label=@label, content=@content, title=@title WHERE _id=@id";
                }
                else
                {
                    cmd.CommandText = "INSERT INTO contact_data(contact_id, kind, type, label, content, title) VALUES(@contact, @kind, @type, @label, @content, @title)";
                }
                cmd.Parameters.Add("id", DbType.Int32).Value = id;
                cmd.Parameters.Add("contact", DbType.Int32).Value = Id;
                cmd.Parameters.Add("kind", DbType.String).Value = kind;
                cmd.Parameters.Add("type", DbType.Int32).Value = type;
                cmd.Parameters.Add("label", DbType.String).Value = label;
                cmd.Parameters.Add("content", DbType.String).Value = content;
                cmd.Parameters.Add("title", DbType.String).Value = title;
                cmd.ExecuteNonQuery();
            }
            return isDeleted || id > 0 ? id : SQLiteUtil.GetLastInsertRowid(conn);
        }

        private static bool DeleteWhere(string column, object value)
        {
            try
            {
                SQLiteConnection conn = (SQLiteConnection)SQLiteUtil.GetConnection();
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    cmd.CommandText = "DELETE FROM contact_photo WHERE _id IN (SELECT photo_id FROM contact WHERE " + column + "=@v1); "
                        + "DELETE FROM contact_data WHERE contact_id IN (SELECT _id FROM contact WHERE " + column + "=@v2); "
                        + "DELETE FROM contact WHERE " + column + "=@v3;";
                    cmd.Parameters.AddWithValue("v1", value);
                    cmd.Parameters.AddWithValue("v2", value);
                    cmd.Parameters.AddWithValue("v3", value);
                    return cmd.ExecuteNonQuery() > 0;
                }
            }
            catch (Exception ex)
            {
                LogUtil.AppendLog(ex.Message + "\r\n" + ex.StackTrace);
            }
            return false;
        }
    }
}
