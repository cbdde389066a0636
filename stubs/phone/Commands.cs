// Stand-in for the Android phone and its Mobisynapse app: the answers to the PC's XML calls
// (CommondFactory requests, read back by DataUtil), each computed from the state folder and
// changing it. Written from the PC's callers (Framework services, the contacts' ViewForm), not from any
// published phone app.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Xml;

namespace PhoneStandIn
{
    static class Commands
    {
        /// <summary>Messages, media and files come in batches of this many (the Messages page
        /// counts SMS batches of 9).</summary>
        private const int Batch = 9;

        /// <summary>The reply to one call: an XML string, or a Blob for the raw image flow.</summary>
        public static object Handle(State st, Request r)
        {
            lock (st.Lock)
            {
                switch (r.Service)
                {
                    case "AppService": return App(st, r);
                    case "FileService": return Files(st, r);
                    case "ContactService": return Contacts(st, r);
                    case "SMSService": return Sms(st, r);
                    case "CallLogService": return CallLog(st, r);
                    case "DeviceService": return Device(st, r);
                    case "MediaService": return Media(st, r);
                }
                return null;
            }
        }

        // ---------------------------------------------------------------- apps

        private static object App(State st, Request r)
        {
            Table apps = st.Table("apps");
            Row app = apps.Rows.FirstOrDefault(a => a.S("package") == (r.Str(0) ?? ""));
            switch (r.Method)
            {
                case "getApps":
                    return Reply.List(apps.Rows.Select(a => AppObj(st, a)));
                case "getNonSystemApps":
                    return Reply.List(apps.Rows.Where(a => !a.B("system")).Select(a => AppObj(st, a)));
                case "getAppsCount":
                    return Reply.Int(apps.Rows.Count);
                case "getNonSystemAppsCount":
                    return Reply.Int(apps.Rows.Count(a => !a.B("system")));
                case "getAppVersion":
                    return Reply.Int(app == null ? 0 : app.I("versionCode"));
                case "getAppCurrentVersion":
                    Row self = apps.Rows.FirstOrDefault(a => a.S("package") == State.AppPackage);
                    return Reply.Str(self == null ? "" : self.S("version"));
                case "getAppIcon":
                    return ImageBlob(app == null ? null : st.Image("icons", app.S("package")));
                case "gotoGoogleMarket":
                    // The phone opens the market's page of the app; nothing in the state changes.
                    Console.WriteLine("  market page of " + r.Str(0));
                    return Reply.Bool(!string.IsNullOrEmpty(r.Str(0)));
                case "install":
                    string error;
                    return Reply.Bool(Apk.Install(st, st.Local(r.Str(0)), true, out error));
                case "uninstall":
                    return Reply.Bool(Apk.Uninstall(st, r.Str(0)));
            }
            return null;
        }

        private static Obj AppObj(State st, Row a)
        {
            string apk = st.Local(a.S("sourceDir"));
            return new Obj("App")
                .S("name", a.S("name")).S("packageName", a.S("package")).S("version", a.S("version"))
                .S("sourceDir", a.S("sourceDir")).S("dataDir", a.S("dataDir")).S("description", a.S("description"))
                .L("size", apk != null && File.Exists(apk) ? new FileInfo(apk).Length : 0)
                .D("updateTime", ParseTime(a.S("updateTime"))).B("system", a.B("system"));
        }

        // ---------------------------------------------------------------- files

        private static object Files(State st, Request r)
        {
            string local = st.Local(r.Str(0));
            switch (r.Method)
            {
                case "getDMFiles":
                    List<string> entries = Entries(local);
                    if (r.HasInt(0))
                    {
                        entries = entries.Skip(r.Int(0) * Batch).Take(Batch).ToList();
                    }
                    return Reply.List(entries.Select(e => FileObj(st, e)));
                case "getCount":
                    return Reply.Int(Entries(local).Count);
                case "fileExist":
                    return Reply.Bool(local != null && (File.Exists(local) || Directory.Exists(local)));
                case "addFolder":
                    return Reply.Bool(MakeFolder(local));
                case "removeDMFile":
                    return Reply.Bool(Remove(st, local));
                case "removeDMFiles":
                    List<string> names = r.Strs();
                    int removed = names.Count(n => Remove(st, st.Local(n)));
                    // 0 failed, 1 all removed, 2 some removed (FileService's RESULT_OF_FILE_DELETE_*).
                    return Reply.Int(removed == 0 ? 0 : removed == names.Count ? 1 : 2);
                case "createDMFile":
                    XmlElement file = r.Obj("DMFile");
                    string target = st.Local(Request.Field(file, "FullName"));
                    if (target == null || File.Exists(target) || Directory.Exists(target))
                    {
                        return Reply.Bool(false);
                    }
                    if (Request.Field(file, "IsFile") == "True")
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(target));
                        File.WriteAllBytes(target, new byte[0]);
                        return Reply.Bool(true);
                    }
                    return Reply.Bool(MakeFolder(target));
                case "updateDMFile":
                    XmlElement from = r.Obj("DMFile", 0), to = r.Obj("DMFile", 1);
                    string source = st.Local(Request.Field(from, "FullName"));
                    string dest = Request.Field(to, "FullName");
                    if (dest == "" && source != null)
                    {
                        dest = st.PhonePath(Path.GetDirectoryName(source)).TrimEnd('/') + "/" + Request.Field(to, "Name");
                    }
                    return Reply.Bool(Move(st, source, st.Local(dest)));
            }
            return null;
        }

        /// <summary>The folder's entries, folders first, each by name.</summary>
        private static List<string> Entries(string dir)
        {
            if (dir == null || !Directory.Exists(dir))
            {
                return new List<string>();
            }
            return Directory.GetDirectories(dir).OrderBy(d => d, StringComparer.OrdinalIgnoreCase)
                .Concat(Directory.GetFiles(dir).OrderBy(f => f, StringComparer.OrdinalIgnoreCase)).ToList();
        }

        private static Obj FileObj(State st, string local)
        {
            bool isFile = File.Exists(local);
            FileSystemInfo info = isFile ? (FileSystemInfo)new FileInfo(local) : new DirectoryInfo(local);
            return new Obj("DMFile").S("name", info.Name).S("fullName", st.PhonePath(local)).B("file", isFile)
                .L("size", isFile ? ((FileInfo)info).Length : 0).D("modifyTime", info.LastWriteTime);
        }

        /// <summary>A folder that already exists counts as made.</summary>
        private static bool MakeFolder(string local)
        {
            if (local == null || File.Exists(local))
            {
                return false;
            }
            Directory.CreateDirectory(local);
            return true;
        }

        /// <summary>Removes a file or a whole folder, and the media records of what it held.</summary>
        private static bool Remove(State st, string local)
        {
            if (local == null || local == st.Local("/"))
            {
                return false;
            }
            if (File.Exists(local))
            {
                File.Delete(local);
            }
            else if (Directory.Exists(local))
            {
                Directory.Delete(local, true);
            }
            else
            {
                return false;
            }
            string path = st.PhonePath(local);
            RemoveMedia(st, st.Table("media"), m => Under(m.S("path"), path));
            return true;
        }

        /// <summary>Moves or renames a file or folder; the media records under it follow.</summary>
        private static bool Move(State st, string source, string dest)
        {
            if (source == null || dest == null || source == dest || dest.StartsWith(source + Path.DirectorySeparatorChar))
            {
                return false;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(dest));
            if (File.Exists(source))
            {
                if (File.Exists(dest))
                {
                    File.Delete(dest);
                }
                File.Move(source, dest);
            }
            else if (Directory.Exists(source) && !File.Exists(dest) && !Directory.Exists(dest))
            {
                Directory.Move(source, dest);
            }
            else
            {
                return false;
            }
            string from = st.PhonePath(source), to = st.PhonePath(dest);
            Table media = st.Table("media");
            foreach (Row m in media.Rows.Where(m => Under(m.S("path"), from)))
            {
                m["path"] = to + m.S("path").Substring(from.Length);
                m["displayName"] = m.S("path").Substring(m.S("path").LastIndexOf('/') + 1);
            }
            media.Save();
            return true;
        }

        private static bool Under(string path, string folderOrFile)
        {
            return path == folderOrFile || path.StartsWith(folderOrFile.TrimEnd('/') + "/");
        }

        // ---------------------------------------------------------------- contacts

        private static readonly string[] kinds = { "phoneNumber", "email", "im", "postalAddress", "organization", "more" };

        private static object Contacts(State st, Request r)
        {
            Table contacts = st.Table("contacts");
            switch (r.Method)
            {
                case "getEasyContact":
                    Tables easy = new Tables(st);
                    return Reply.List(contacts.Rows.Select(c => ContactObj(easy, c, false)));
                case "getContact":
                    Row one = contacts.ById(r.Int(0));
                    return Reply.List(one == null ? new Obj[0] : new[] { ContactObj(new Tables(st), one, r.Int(1) == 0) });
                case "getPhoto":
                    return ImageBlob(r.Int(0) > 0 ? st.Image("photos", r.Int(0).ToString()) : null);
                case "add":
                    return Reply.Bool(SaveContact(st, r, contacts, true) > 0);
                case "save":
                    return Reply.Int(SaveContact(st, r, contacts, true));
                case "update":
                    return Reply.Bool(SaveContact(st, r, contacts, false) > 0);
                case "delete":
                    Row gone = contacts.ById(r.Int(0));
                    if (gone == null)
                    {
                        return Reply.Bool(false);
                    }
                    DeletePhoto(st, gone);
                    contacts.Rows.Remove(gone);
                    contacts.Save();
                    RemoveAll(st, "contact_data", d => d.I("contactId") == r.Int(0));
                    RemoveAll(st, "group_members", m => m.I("contactId") == r.Int(0));
                    return Reply.Bool(true);
                case "deletePhoto":
                    Row owner = contacts.ById(r.Int(0));
                    if (owner == null)
                    {
                        return Reply.Bool(false);
                    }
                    DeletePhoto(st, owner);
                    owner["dirty"] = "1";
                    contacts.Save();
                    return Reply.Bool(true);
                case "updateEmail":
                    Table rows = st.Table("contact_data");
                    bool all = true;
                    foreach (XmlElement e in Request.Items(r.Obj("List"), "BasePaarung"))
                    {
                        Row d = rows.Rows.FirstOrDefault(x => x.I("id") == Request.IntField(e, "Id") && x.S("kind") == "email");
                        if (d == null)
                        {
                            all = false;
                            continue;
                        }
                        d["type"] = Request.Field(e, "Type");
                        d["title"] = Request.Field(e, "Title");
                        d["content"] = Request.Field(e, "Content");
                        Row c = contacts.ById(d.I("contactId"));
                        if (c != null)
                        {
                            c["dirty"] = "1";
                        }
                    }
                    rows.Save();
                    contacts.Save();
                    return Reply.Bool(all);
                case "getAllDirty":
                    return Reply.Str(string.Join("", contacts.Rows.Where(c => c.I("dirty") != 0).Select(c => c.I("id") + ",")));
                case "SetAllIsDirty":
                    foreach (Row c in contacts.Rows)
                    {
                        c["dirty"] = r.Int(0).ToString();
                    }
                    contacts.Save();
                    return Reply.Bool(true);
            }
            return null;
        }

        /// <summary>The tables a contact's details are read from, read once a request.</summary>
        private class Tables
        {
            public readonly Table Data, Groups, Members;

            public Tables(State st)
            {
                Data = st.Table("contact_data");
                Groups = st.Table("groups");
                Members = st.Table("group_members");
            }
        }

        /// <summary>One contact; full adds the name parts, note, account and the IMs, addresses,
        /// organizations and the rest to the phones and e-mails.</summary>
        private static Obj ContactObj(Tables t, Row c, bool full)
        {
            int id = c.I("id");
            string group = string.Join(",", t.Members.Rows.Where(m => m.I("contactId") == id)
                .Select(m => t.Groups.ById(m.I("groupId"))).Where(g => g != null).Select(g => g.S("name")));
            Obj o = new Obj("Contact").I("id", id).S("name", c.S("name")).I("starred", c.I("starred"))
                .I("photoId", c.I("photoId")).I("dirty", c.I("dirty")).S("group", group);
            if (full)
            {
                o.I("rawContactId", id).I("nameId", id).S("note", c.S("note")).S("givenName", c.S("givenName"))
                 .S("familyName", c.S("familyName")).S("accountName", c.S("accountName")).S("accountType", c.S("accountType"));
            }
            foreach (string kind in full ? kinds : new[] { "phoneNumber", "email" })
            {
                List<Obj> items = new List<Obj>();
                foreach (Row d in t.Data.Rows.Where(d => d.I("contactId") == id && d.S("kind") == kind))
                {
                    items.Add(kind == "organization"
                        ? new Obj("Organization").I("id", d.I("id")).I("label", d.I("label")).S("type", d.S("type")).S("title", d.S("title")).S("content", d.S("content"))
                        : new Obj("BasePaarung").I("id", d.I("id")).I("type", d.I("type")).S("title", d.S("title")).S("content", d.S("content")));
                }
                o.List(kind, items);
            }
            return o;
        }

        /// <summary>Adds or rewrites the contact of the request (with its phones, e-mails and the
        /// rest, its groups, and the photo at the path ViewForm pushed, if any). Returns its id, 0
        /// on failure.</summary>
        private static int SaveContact(State st, Request r, Table contacts, bool add)
        {
            XmlElement c = r.Obj("Contact");
            if (c == null)
            {
                return 0;
            }
            Row row = add ? contacts.Add() : contacts.ById(Request.IntField(c, "Id"));
            if (row == null)
            {
                return 0;
            }
            int id = row.I("id");
            string given = Request.Field(c, "GivenName"), family = Request.Field(c, "FamilyName");
            string name = Request.Field(c, "Name");
            row["name"] = name != "" ? name : (given + " " + family).Trim();
            row["givenName"] = given;
            row["familyName"] = family;
            row["starred"] = Request.IntField(c, "Starred").ToString();
            row["note"] = Request.Field(c, "Note");
            row["accountName"] = Request.Field(c, "AccountName");
            row["accountType"] = Request.Field(c, "AccountType");
            row["dirty"] = "1";

            Table data = st.Table("contact_data");
            data.Rows.RemoveAll(d => d.I("contactId") == id);
            foreach (string kind in kinds)
            {
                XmlElement list = c[kind.Substring(0, 1).ToUpper() + kind.Substring(1)];
                foreach (XmlElement e in Request.Items(list, kind == "organization" ? "Organization" : "BasePaarung"))
                {
                    // A row keeps its id, so the PC's later updateEmail finds it.
                    int dataId = Request.IntField(e, "Id");
                    bool free = dataId > 0 && data.ById(dataId) == null;
                    Row d = data.Add();
                    if (free)
                    {
                        d["id"] = dataId.ToString();
                    }
                    d["contactId"] = id.ToString();
                    d["kind"] = kind;
                    d["type"] = Request.Field(e, "Type");
                    d["title"] = Request.Field(e, "Title");
                    d["content"] = Request.Field(e, "Content");
                    d["label"] = Request.Field(e, "Label");
                }
            }
            data.Save();

            Table groups = st.Table("groups");
            Table members = st.Table("group_members");
            members.Rows.RemoveAll(m => m.I("contactId") == id);
            foreach (string g in Request.Field(c, "Group").Split(',').Select(g => g.Trim()).Where(g => g != ""))
            {
                Row group = groups.Rows.FirstOrDefault(x => x.S("name") == g);
                if (group == null)
                {
                    group = groups.Add();
                    group["name"] = g;
                }
                Row m = new Row();
                m["groupId"] = group.S("id");
                m["contactId"] = id.ToString();
                members.Rows.Add(m);
            }
            groups.Save();
            members.Save();

            string photo = st.Local(r.Str(0));
            if (photo != null && File.Exists(photo))
            {
                DeletePhoto(st, row);
                int photoId = contacts.Rows.Count == 0 ? 1 : contacts.Rows.Max(x => x.I("photoId")) + 1;
                File.Copy(photo, Path.Combine(st.Root, "photos", photoId + Path.GetExtension(photo).ToLowerInvariant()), true);
                row["photoId"] = photoId.ToString();
            }
            contacts.Save();
            return id;
        }

        private static void DeletePhoto(State st, Row contact)
        {
            string file = contact.I("photoId") > 0 ? st.Image("photos", contact.S("photoId")) : null;
            if (file != null)
            {
                File.Delete(file);
            }
            contact["photoId"] = "0";
        }

        private static void RemoveAll(State st, string table, Predicate<Row> match)
        {
            Table t = st.Table(table);
            t.Rows.RemoveAll(match);
            t.Save();
        }

        // ---------------------------------------------------------------- messages

        /// <summary>The Messages page's folders (0 all, 1 inbox, 2 sent, 3 outbox, 4 draft, 5 failed)
        /// as the phone's message types (1 inbox, 2 sent, 3 draft, 4 outbox, 5 failed).</summary>
        private static readonly int[] boxType = { 0, 1, 2, 4, 3, 5 };

        private static object Sms(State st, Request r)
        {
            Table sms = st.Table("sms");
            int box = r.Int(0);
            Func<Row, bool> inBox = m => box <= 0 || box >= boxType.Length || m.I("box") == boxType[box];
            switch (r.Method)
            {
                case "getNumbers":
                    return Reply.Str(sms.Rows.Count + "," + string.Join(",", new[] { 1, 2, 4, 3, 5 }.Select(t => sms.Rows.Count(m => m.I("box") == t))));
                case "getMessages":
                    Senders known = new Senders(st);
                    return Reply.List(sms.Rows.Where(inBox).OrderByDescending(m => ParseTime(m.S("date"))).ThenByDescending(m => m.I("id"))
                        .Skip(r.Int(1) * Batch).Take(Batch).Select(m => SmsObj(m, known)));
                case "deleteSms":
                    List<int> ids = Ids(r.Str(0));
                    return Reply.Bool(ids.Count > 0 && Delete(sms, m => ids.Contains(m.I("id"))) == ids.Count);
                case "deleteBox":
                    Delete(sms, m => inBox(m));
                    return Reply.Bool(true);
                case "sendSMS":
                    // An Array of addresses, then the body: one sent message to each address.
                    List<string> strings = r.Strs();
                    List<string> to = strings.Take(strings.Count - 1).Where(a => a.Trim() != "").ToList();
                    foreach (string address in to)
                    {
                        Row m = sms.Add();
                        m["box"] = "2";
                        m["address"] = address.Trim();
                        m["date"] = DateTime.Now.ToString(State.Time);
                        m["body"] = strings.Last();
                        Console.WriteLine("  sent to " + address);
                    }
                    sms.Save();
                    return Reply.Bool(to.Count > 0);
                case "insertSms":
                    // A message of a backup (an SMS object) goes back into its box (Type) as a new one.
                    XmlElement msg = r.Obj("SMS");
                    if (msg == null)
                    {
                        return Reply.Bool(false);
                    }
                    Row back = sms.Add();
                    back["box"] = Math.Max(1, Request.IntField(msg, "Type")).ToString();
                    back["address"] = Request.Field(msg, "Address");
                    back["date"] = Request.Field(msg, "Date");
                    back["body"] = Request.Field(msg, "Body");
                    sms.Save();
                    return Reply.Bool(true);
                case "backup":
                    string path = "/sdcard/Mobisynapse/backup/sms_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".xml";
                    Senders names = new Senders(st);
                    string local = st.Local(path);
                    Directory.CreateDirectory(Path.GetDirectoryName(local));
                    File.WriteAllText(local, Reply.List(sms.Rows.Select(m => SmsObj(m, names))));
                    return Reply.Str(path);
            }
            return null;
        }

        private static Obj SmsObj(Row m, Senders known)
        {
            Row c = known.ByNumber(m.S("address"));
            return new Obj("SMS").I("id", m.I("id")).I("person", c == null ? 0 : c.I("id")).S("personName", c == null ? "" : c.S("name"))
                .S("address", m.S("address")).S("body", m.S("body")).S("date", m.S("date")).I("type", m.I("box"));
        }

        // ---------------------------------------------------------------- call log

        private static object CallLog(State st, Request r)
        {
            Table log = st.Table("calllog");
            switch (r.Method)
            {
                case "getAllCallLog":
                    Senders known = new Senders(st);
                    return Reply.List(log.Rows.OrderByDescending(l => ParseTime(l.S("date"))).Select(l =>
                    {
                        Row c = known.ByNumber(l.S("number"));
                        return new Obj("CallLog").I("id", l.I("id")).S("number", l.S("number")).S("name", c == null ? "" : c.S("name"))
                            .I("type", l.I("type")).D("date", ParseTime(l.S("date"))).L("duration", l.L("duration"));
                    }));
                case "deleteCallLog":
                    if (r.HasInt(0))
                    {
                        return Reply.Bool(Delete(log, l => l.I("id") == r.Int(0)) > 0);
                    }
                    return Reply.Bool(Delete(log, Where(r.Str(0))) > 0);
                case "deleteAllCallLog":
                    Delete(log, l => true);
                    return Reply.Bool(true);
                case "deleteCallLogs":
                    int type = r.Int(0);
                    Delete(log, l => type == 0 || l.I("type") == type);
                    return Reply.Bool(true);
            }
            return null;
        }

        /// <summary>The rows a where clause picks: "_id in (1,2)" or "(1,2)" by id, else
        /// "column = value" (quotes optional); anything else picks none.</summary>
        private static Func<Row, bool> Where(string clause)
        {
            clause = (clause ?? "").Trim();
            if (clause.Contains("("))
            {
                List<int> ids = Ids(clause.Substring(clause.IndexOf('(')));
                return l => ids.Contains(l.I("id"));
            }
            int eq = clause.IndexOf('=');
            if (eq <= 0)
            {
                return l => false;
            }
            string column = clause.Substring(0, eq).Trim();
            string value = clause.Substring(eq + 1).Trim().Trim('\'', '"');
            column = column == "_id" ? "id" : column;
            return l => l.ContainsKey(column) && l.S(column) == value;
        }

        // ---------------------------------------------------------------- device

        private static object Device(State st, Request r)
        {
            Dictionary<string, string> facts = st.Device();
            Func<string, string> f = k => facts.ContainsKey(k) ? facts[k] : "";
            switch (r.Method)
            {
                case "getDevice":
                    long internalUsed = State.Size(Path.Combine(st.Root, "fs")) - State.Size(Path.Combine(st.Root, "fs", "sdcard"));
                    long externalUsed = State.Size(Path.Combine(st.Root, "fs", "sdcard"));
                    long internalSize, externalSize;
                    long.TryParse(f("internalCapacity"), out internalSize);
                    long.TryParse(f("externalCapacity"), out externalSize);
                    Table media = st.Table("media");
                    Obj d = new Obj("Device").S("serialNumber", f("serial")).S("deviceId", f("deviceId")).S("deviceName", f("name"))
                        .S("osVersion", f("osVersion")).S("address", f("address"))
                        .L("internalMemorySize", internalSize).L("availableInternalMemorySize", Math.Max(0, internalSize - internalUsed))
                        .L("externalMemorySize", externalSize).L("availableExternalMemorySize", Math.Max(0, externalSize - externalUsed))
                        .I("contactCount", st.Table("contacts").Rows.Count).I("smsCount", st.Table("sms").Rows.Count)
                        .I("applicationCount", st.Table("apps").Rows.Count)
                        .I("imageCount", media.Rows.Count(m => m.I("tab") == 0)).I("videoCount", media.Rows.Count(m => m.I("tab") == 1))
                        .I("musicCount", media.Rows.Count(m => m.I("tab") == 2));
                    return Reply.List(new[] { d });
                case "getWifiBaseInfo":
                    return Reply.Str(f("name") + ":" + f("osVersion") + (f("securityCode") == "" ? "" : ":" + f("securityCode")));
                case "confirmDevice":
                    return Reply.Bool((r.Str(0) ?? "") == f("securityCode"));
            }
            return null;
        }

        // ---------------------------------------------------------------- media

        /// <summary>Media requests carry the tab first: 0 photo, 1 video, 2 music, 3 ringtone,
        /// 4 notification, 5 alarm.</summary>
        private static object Media(State st, Request r)
        {
            Table media = st.Table("media");
            int tab = r.Int(0);
            IEnumerable<Row> ofTab = media.Rows.Where(m => m.I("tab") == tab).OrderBy(m => m.I("id"));
            switch (r.Method)
            {
                case "getMediaCount":
                    return Reply.Int(ofTab.Count());
                case "getMediaObjInfo":
                    if (r.HasInt(1))
                    {
                        ofTab = ofTab.Skip(r.Int(1) * Batch).Take(Batch);
                    }
                    return Reply.List(ofTab.Select(m => MediaObj(st, m)));
                case "loadImageThumbnail":
                case "loadThumbnail":
                    return Thumbnail(st, media.ById(r.Int(0)));
                case "addMediaObject":
                    XmlElement bm = r.Obj("BaseMedia");
                    string local = st.Local(Request.Field(bm, "Path"));
                    if (local == null || !File.Exists(local))
                    {
                        return Reply.Int(0);
                    }
                    Row added = media.Add();
                    added["tab"] = tab.ToString();
                    FillMedia(added, bm);
                    media.Save();
                    return Reply.Int(added.I("id"));
                case "updateMediaObject":
                    XmlElement update = r.Obj("BaseMedia");
                    Row row = media.ById(Request.IntField(update, "Id"));
                    if (row == null)
                    {
                        return Reply.Bool(false);
                    }
                    FillMedia(row, update);
                    media.Save();
                    return Reply.Bool(true);
                case "editMediaObject":
                    Row edited = media.ById(Request.IntField(r.Obj("BaseMedia"), "Id"));
                    string title = r.Str(0);
                    if (edited == null || string.IsNullOrEmpty(title))
                    {
                        return Reply.List(new Obj[0]);
                    }
                    string oldPath = edited.S("path");
                    string newPath = oldPath.Substring(0, oldPath.LastIndexOf('/') + 1) + title + Path.GetExtension(oldPath);
                    if (newPath != oldPath && !Move(st, st.Local(oldPath), st.Local(newPath)))
                    {
                        return Reply.List(new Obj[0]);
                    }
                    media = st.Table("media");
                    edited = media.ById(edited.I("id"));
                    edited["title"] = title;
                    edited["updateTime"] = DateTime.Now.ToString(State.Time);
                    media.Save();
                    return Reply.List(new[] { MediaObj(st, edited) });
                case "deleteMediaObject":
                    List<int> ids = Ids(r.Str(1));
                    List<string> paths = (r.Str(0) ?? "").Split(';').Where(p => p != "").ToList();
                    paths.AddRange(media.Rows.Where(m => ids.Contains(m.I("id"))).Select(m => m.S("path")));
                    int found = media.Rows.Count(m => ids.Contains(m.I("id")));
                    RemoveMedia(st, media, m => ids.Contains(m.I("id")));
                    foreach (string p in paths.Distinct())
                    {
                        string file = st.Local(p);
                        if (file != null && File.Exists(file))
                        {
                            Remove(st, file);
                        }
                    }
                    return Reply.Bool(found == ids.Count && ids.Count + paths.Count > 0);
                case "moveMediaObj":
                    string src = st.Local(r.Str(0));
                    string des = r.Str(1) ?? "";
                    if (des.EndsWith("/") || Directory.Exists(st.Local(des) ?? ""))
                    {
                        des = des.TrimEnd('/') + "/" + Path.GetFileName(src);
                    }
                    return Reply.Bool(Move(st, src, st.Local(des)));
                case "addFolder":
                    return Reply.Bool(MakeFolder(st.Local(r.Str(0))));
                case "editFolderOrFile":
                    return Reply.Bool(Move(st, st.Local(r.Str(0)), st.Local(r.Str(1))));
                case "removeFolder":
                    string folder = (r.Str(0) ?? "").TrimEnd('/');
                    string dir = st.Local(folder);
                    if (dir == null || !Directory.Exists(dir))
                    {
                        return Reply.Bool(false);
                    }
                    List<Row> inFolder = ofTab.Where(m => Under(m.S("path"), folder)).ToList();
                    foreach (Row m in inFolder)
                    {
                        string file = st.Local(m.S("path"));
                        if (file != null && File.Exists(file))
                        {
                            File.Delete(file);
                        }
                    }
                    RemoveMedia(st, media, m => inFolder.Contains(m));
                    if (!Directory.EnumerateFileSystemEntries(dir).Any())
                    {
                        Directory.Delete(dir);
                    }
                    return Reply.Bool(true);
                case "setWallpaper":
                case "setRingTones":
                    string chosen = st.Local(r.Str(0));
                    if (chosen == null || !File.Exists(chosen))
                    {
                        return Reply.Bool(false);
                    }
                    st.SetFact(r.Method == "setWallpaper" ? "wallpaper" : "ringtone", r.Str(0));
                    return Reply.Bool(true);
                case "getPlayLists":
                    return Reply.List(st.Table("playlists").Rows.Select(p =>
                        new Obj("AudioPlayList").I("id", p.I("id")).S("name", p.S("name")).S("updateTime", p.S("updateTime"))));
                case "getAudioByPlayList":
                    return Reply.List(st.Table("playlist_members").Rows.Where(m => m.I("playlistId") == r.Int(0)).OrderBy(m => m.I("playOrder"))
                        .Select(m => new Obj("AudioPlaylistMember").I("id", m.I("id")).I("audioId", m.I("audioId")).I("playOrder", m.I("playOrder"))));
                case "insertAudioPlayList":
                    Table lists = st.Table("playlists");
                    Row list = lists.Add();
                    list["name"] = r.Str(0) ?? "";
                    list["updateTime"] = DateTime.Now.ToString(State.Time);
                    lists.Save();
                    SetMembers(st, list.I("id"), r.Obj("List"));
                    return Reply.Int(list.I("id"));
                case "insertAudioInPlayList":
                    Table all = st.Table("playlists");
                    Row target = all.ById(r.Int(0));
                    if (target == null)
                    {
                        return Reply.Bool(false);
                    }
                    target["name"] = r.Str(0) ?? target.S("name");
                    target["updateTime"] = DateTime.Now.ToString(State.Time);
                    all.Save();
                    SetMembers(st, target.I("id"), r.Obj("List"));
                    return Reply.Bool(true);
                case "deleteAudioPlayList":
                    Table playlists = st.Table("playlists");
                    if (Delete(playlists, p => p.I("id") == r.Int(0)) == 0)
                    {
                        return Reply.Bool(false);
                    }
                    RemoveAll(st, "playlist_members", m => m.I("playlistId") == r.Int(0));
                    return Reply.Bool(true);
            }
            return null;
        }

        /// <summary>Removes media records and the thumbnails kept for them.</summary>
        private static void RemoveMedia(State st, Table media, Func<Row, bool> match)
        {
            foreach (Row m in media.Rows.Where(match).ToList())
            {
                string thumb = st.Image("thumbs", m.S("id"));
                if (thumb != null)
                {
                    File.Delete(thumb);
                }
                media.Rows.Remove(m);
            }
            media.Save();
        }

        private static Obj MediaObj(State st, Row m)
        {
            string file = st.Local(m.S("path"));
            return new Obj("BaseMedia").S("id", m.S("id")).S("path", m.S("path")).S("title", m.S("title"))
                .S("displayName", m.S("displayName")).S("mimeType", m.S("mimeType")).S("album", m.S("album"))
                .S("artist", m.S("artist")).S("updateTime", m.S("updateTime")).L("duration", m.L("duration"))
                .L("size", file != null && File.Exists(file) ? new FileInfo(file).Length : 0);
        }

        private static void FillMedia(Row row, XmlElement bm)
        {
            string path = Request.Field(bm, "Path");
            string name = path.Substring(path.LastIndexOf('/') + 1);
            row["path"] = path;
            row["displayName"] = Request.Field(bm, "DisplayName") != "" ? Request.Field(bm, "DisplayName") : name;
            row["title"] = Request.Field(bm, "Title") != "" ? Request.Field(bm, "Title") : Path.GetFileNameWithoutExtension(name);
            row["mimeType"] = Request.Field(bm, "MimeType") != "" ? Request.Field(bm, "MimeType") : Mime(name);
            row["duration"] = Request.IntField(bm, "Duration") > 0 ? Request.Field(bm, "Duration") : row.S("duration");
            row["album"] = Request.Field(bm, "Album");
            row["artist"] = Request.Field(bm, "Artist");
            row["updateTime"] = Request.Field(bm, "UpdateTime") != "" ? Request.Field(bm, "UpdateTime") : DateTime.Now.ToString(State.Time);
        }

        private static void SetMembers(State st, int playlistId, XmlElement list)
        {
            Table members = st.Table("playlist_members");
            members.Rows.RemoveAll(m => m.I("playlistId") == playlistId);
            int order = 0;
            foreach (XmlElement e in Request.Items(list, "AudioPlaylistMember"))
            {
                Row m = members.Add();
                m["playlistId"] = playlistId.ToString();
                m["audioId"] = Request.Field(e, "AudioId");
                m["playOrder"] = (Request.IntField(e, "PlayOrder") > 0 ? Request.IntField(e, "PlayOrder") : ++order).ToString();
            }
            members.Save();
        }

        /// <summary>The stored thumbnail of a media record; for a photo without one, a thumbnail
        /// made from the photo and kept in thumbs/.</summary>
        private static Blob Thumbnail(State st, Row m)
        {
            if (m == null)
            {
                return new Blob(null);
            }
            string thumb = st.Image("thumbs", m.S("id"));
            string photo = st.Local(m.S("path"));
            if (thumb == null && m.I("tab") == 0 && photo != null && File.Exists(photo))
            {
                try
                {
                    using (Image image = Image.FromFile(photo))
                    {
                        int w = Math.Max(1, image.Width * 96 / Math.Max(image.Width, image.Height));
                        int h = Math.Max(1, image.Height * 96 / Math.Max(image.Width, image.Height));
                        using (Bitmap small = new Bitmap(image, w, h))
                        {
                            thumb = Path.Combine(st.Root, "thumbs", m.S("id") + ".png");
                            small.Save(thumb, ImageFormat.Png);
                        }
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("  no thumbnail of " + m.S("path") + ": " + e.Message);
                    thumb = null;
                }
            }
            return ImageBlob(thumb);
        }

        // ---------------------------------------------------------------- helpers

        public static Blob ImageBlob(string file)
        {
            return new Blob(file != null && File.Exists(file) ? File.ReadAllBytes(file) : null);
        }

        /// <summary>"(4,9)" or "4,9" as ids.</summary>
        private static List<int> Ids(string text)
        {
            List<int> ids = new List<int>();
            foreach (string part in (text ?? "").Trim('(', ')', ' ').Split(','))
            {
                int id;
                if (int.TryParse(part.Trim(), out id))
                {
                    ids.Add(id);
                }
            }
            return ids;
        }

        private static int Delete(Table t, Func<Row, bool> match)
        {
            int n = t.Rows.RemoveAll(x => match(x));
            t.Save();
            return n;
        }

        public static DateTime ParseTime(string s)
        {
            DateTime t;
            return DateTime.TryParse(s, out t) ? t : DateTime.MinValue;
        }

        public static string Mime(string name)
        {
            switch (Path.GetExtension(name).ToLowerInvariant())
            {
                case ".jpg": case ".jpeg": return "image/jpeg";
                case ".png": return "image/png";
                case ".gif": return "image/gif";
                case ".bmp": return "image/bmp";
                case ".mp4": return "video/mp4";
                case ".3gp": return "video/3gpp";
                case ".mp3": return "audio/mpeg";
                case ".ogg": return "audio/ogg";
                case ".wav": return "audio/x-wav";
                case ".m4a": return "audio/mp4";
                case ".amr": return "audio/amr";
                case ".mid": return "audio/midi";
            }
            return "application/octet-stream";
        }
    }

    /// <summary>The contacts by phone number, as the phone names the sender of a message or call.</summary>
    class Senders
    {
        private readonly List<KeyValuePair<string, Row>> numbers = new List<KeyValuePair<string, Row>>();

        public Senders(State st)
        {
            Table contacts = st.Table("contacts");
            foreach (Row d in st.Table("contact_data").Rows.Where(d => d.S("kind") == "phoneNumber"))
            {
                Row c = contacts.ById(d.I("contactId"));
                if (c != null && Digits(d.S("content")) != "")
                {
                    numbers.Add(new KeyValuePair<string, Row>(Digits(d.S("content")), c));
                }
            }
        }

        /// <summary>Numbers match when their digits are equal, or one ends with the other's last
        /// seven or more digits (a country code in front).</summary>
        public Row ByNumber(string number)
        {
            string n = Digits(number);
            if (n == "")
            {
                return null;
            }
            foreach (KeyValuePair<string, Row> p in numbers)
            {
                if (p.Key == n || (Math.Min(p.Key.Length, n.Length) >= 7 && (p.Key.EndsWith(n) || n.EndsWith(p.Key))))
                {
                    return p.Value;
                }
            }
            return null;
        }

        private static string Digits(string s)
        {
            return new string((s ?? "").Where(char.IsDigit).ToArray());
        }
    }
}
