/*
 * Maps notes to the note table in SQLite and back. ListAll merges placeholder notes for guids
 * listed in deleted_guid with every row of note, then attaches a NoteFolder to each live note,
 * loading each folder id once. Save4Sync inserts or updates through DoSave4Note, which assigns the
 * new row id to NoteId after an insert; SaveUpdateTime and Delete need that id. Every database
 * method catches and logs its exceptions and reports failure through its return value instead of
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Rallelia.Util;
using System.Data.SQLite;
using System.Data;

namespace braraRex.BaseSync
{
    public class Note
    {
        /// <summary>
        /// Note type and deletion flag values as written to the note_type and is_deleted columns; a
        /// new Note starts as a solo, not-deleted note.
        /// </summary>
        public const int NOTE_TYPE_SOLO = 0;
        public const int NOTE_TYPE_TASK = 1;
        public const int NOTE_IS_DELETED_NO = 0;
        public const int NOTE_IS_DELETED_YES = 1;

        #region Properties

        private int noteId;
        public int NoteId
        {
            get { return noteId; }
            set { noteId = value; }
        }
        private String guid;
        public String Guid
        {
            get { return guid; }
            set { guid = value; }
        }
        /// <summary>
        /// DoSave4Note writes the constant NOTE_TYPE_SOLO rather than this field.
        /// </summary>
        private int noteType;
        private int NoteType
        {
            get { return noteType; }
            set { noteType = value; }
        }
        private string description;
        public string Description
        {
            get { return description; }
            set { description = value; }
        }
        private int isDeleted;
        public int IsDeleted
        {
            get { return isDeleted; }
            set { isDeleted = value; }
        }
        private DateTime createTime;
        public DateTime CreateTime
        {
            get { return createTime; }
            set { createTime = value; }
        }
        private DateTime updateTime;
        public DateTime UpdateTime
        {
            get { return updateTime; }
            set { updateTime = value; }
        }
        private int noteFolderId;
        public int NoteFolderId
        {
            get { return noteFolderId; }
            set { noteFolderId = value; }
        }
        private NoteFolder noteFolder;
        public NoteFolder NoteFolder
        {
            get { return noteFolder; }
            set { noteFolder = value; }
        }
        #endregion

        public Note()
        {
            noteType = NOTE_TYPE_SOLO;
            isDeleted = NOTE_IS_DELETED_NO;

        }

        #region Export Method

        /// <summary>
        /// Returns deleted placeholders first, then all note rows including soft-deleted ones
        /// (is_deleted = 1). If a query throws, the exception is logged and the notes read so far
        /// are still returned and get their folders attached.
        /// </summary>
        public static List<Note> ListAll()
        {
            List<Note> list = new List<Note>();
            SQLiteConnection conn = null;
            try
            {
                conn = (SQLiteConnection)SQLiteUtil.GetConnection();
                //unsync deleted
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    // Each deleted_guid row of type 5 becomes a Note holding only its guid and the
                    // deleted flag, with NoteId 0 and no folder.
                    cmd.CommandText = "SELECT * FROM deleted_guid WHERE type = ?";
                    cmd.Parameters.Add("type", DbType.Int32).Value = 5;
                    SQLiteDataReader dataReader = cmd.ExecuteReader();
                    if (dataReader != null)
                    {
                        while (dataReader.Read())
                        {
                            Note note = new Note();
                            note.IsDeleted = Note.NOTE_IS_DELETED_YES;
                            note.Guid = SQLiteUtil.GetString(dataReader, dataReader.GetOrdinal("guid"), null);
                            list.Add(note);
                        }
                    }
                }
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    // There is no WHERE clause, so rows soft-deleted by Delete come back too,
                    // carrying IsDeleted = 1 from the column.
                    cmd.CommandText = "SELECT * FROM note";
                    SQLiteDataReader dataReader = cmd.ExecuteReader();
                    if (dataReader != null)
                    {
                        while (dataReader.Read())
                        {
                            Note note = new Note();

                            DoPackage(dataReader, note);

                            list.Add(note);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogUtil.AppendLog(ex.Message + "\r\n" + ex.StackTrace);
            }
            // Cache of folders keyed by id, so notes sharing a folder share one NoteFolder
            // instance and each folder is reloaded once; for example, three notes in folder 2
            // cause a single ReloadData call.
            Dictionary<int, NoteFolder> dictionary = new Dictionary<int, NoteFolder>();
            foreach (Note note in list)
            {
                // Skips only notes whose IsDeleted is 1, which covers both deleted_guid
                // placeholders and soft-deleted note rows.
                if (note.IsDeleted != NOTE_IS_DELETED_YES)
                {
                    if (dictionary.ContainsKey(note.NoteFolderId))
                    {
                        note.NoteFolder = dictionary[note.NoteFolderId];
                    }
                    else
                    {
                        NoteFolder noteFolder = new NoteFolder();
                        noteFolder.NoteFolderId = note.NoteFolderId;
                        noteFolder.ReloadData();
                        note.NoteFolder = noteFolder;
                        dictionary.Add(note.NoteFolderId, noteFolder);
                    }
                }
            }
            return list;
        }

        public bool Save4Sync()
        {
            return DoSave4Note();
        }

        /// <summary>
        /// Writes just update_time and stamps sync_time with the current local time. A note without
        /// a stored id (NoteId 0 or less) returns false without touching the database; otherwise
        /// the result is true only when a row matched.
        /// </summary>
        public bool SaveUpdateTime()
        {
            bool isSuccess = false;
            if (noteId <= 0)
            {
                return false;
            }
            SQLiteConnection conn = null;
            try
            {
                conn = (SQLiteConnection)SQLiteUtil.GetConnection();
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    cmd.CommandText = "UPDATE note SET update_time=?, sync_time=? WHERE note_id =? ";
                    cmd.Parameters.Add("update_time", DbType.String).Value = SQLiteUtil.ToDbTimeString(updateTime);
                    cmd.Parameters.Add("sync_time", DbType.String).Value = SQLiteUtil.ToDbTimeString(System.DateTime.Now);
                    cmd.Parameters.Add("note_id", DbType.Int32).Value = noteId;
                    if (cmd.ExecuteNonQuery() > 0)
                    {
                        isSuccess = true;
                    }
                }
            }
            catch (Exception ex)
            {
                LogUtil.AppendLog(ex.Message + "\r\n" + ex.StackTrace);
            }
            return isSuccess;
        }

        /// <summary>
        /// Soft delete: sets is_deleted to 1 and keeps the row, so ListAll still returns it flagged
        /// as deleted. This object's IsDeleted field is not changed.
        /// </summary>
        public bool Delete()
        {
            bool isSuccess = false;
            if (noteId <= 0)
            {
                return false;
            }
            SQLiteConnection conn = null;
            try
            {
                conn = (SQLiteConnection)SQLiteUtil.GetConnection();
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    cmd.CommandText = "update note set is_deleted = 1 where note_id=? ";
                    cmd.Parameters.Add("note_id", DbType.Int32).Value = noteId;
                    if (cmd.ExecuteNonQuery() > 0)
                    {
                        isSuccess = true;
                    }
                }
            }
            catch (Exception ex)
            {
                LogUtil.AppendLog(ex.Message + "\r\n" + ex.StackTrace);
            }
            return isSuccess;
        }

        #endregion

        #region Inner Method

        /// <summary>
        /// Chooses UPDATE when NoteId is positive and INSERT otherwise. The placeholders are
        /// unnamed, so values bind in the order the parameters are added, which must match the
        /// column order in both statements; note_id is added last, and only for the UPDATE, to fill
        /// its WHERE clause.
        /// </summary>
        private bool DoSave4Note()
        {
            bool isSuccess = false;
            SQLiteConnection conn = null;
            try
            {
                conn = (SQLiteConnection)SQLiteUtil.GetConnection();

                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    if (noteId > 0)
                    {
                        cmd.CommandText = "UPDATE note SET guid=?, note_type=?, note_folder_id=?, note=?, is_deleted=?, update_time=?, sync_time=? WHERE note_id =? ";
                    }
                    else
                    {
                        cmd.CommandText = "INSERT INTO note(guid, note_type, note_folder_id, note, is_deleted, update_time,sync_time) VALUES(?,?,?,?,?,?,?) ";
                    }


                    cmd.Parameters.Add("guid", DbType.String).Value = guid;
                    cmd.Parameters.Add("note_type", DbType.Int32).Value = NOTE_TYPE_SOLO;
                    // Folder ids of 0 or less are stored as 1; for example, a note with
                    // NoteFolderId 0 is saved into folder 1, while the field itself keeps 0.
                    cmd.Parameters.Add("note_folder_id", DbType.Int32).Value = noteFolderId <= 0 ? 1 : noteFolderId;
                    // A null description is stored as an empty string.
                    cmd.Parameters.Add("note", DbType.String).Value = description ?? "";
                    cmd.Parameters.Add("is_deleted", DbType.Int32).Value = isDeleted;
                    cmd.Parameters.Add("update_time", DbType.String).Value = SQLiteUtil.ToDbTimeString(updateTime);
                    cmd.Parameters.Add("sync_time", DbType.String).Value = SQLiteUtil.ToDbTimeString(System.DateTime.Now);
                    if (noteId > 0)
                    {
                        cmd.Parameters.Add("note_id", DbType.Int32).Value = noteId;
                    }
                    if (cmd.ExecuteNonQuery() > 0)
                    {
                        isSuccess = true;
                        // After an insert, the new rowid is read from the same connection and kept
                        // in noteId, so a second Save4Sync on this object updates the row instead
                        // of inserting another.
                        if (noteId <= 0)
                        {
                            noteId = SQLiteUtil.GetLastInsertRowid(conn);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogUtil.AppendLog(ex.Message + "\r\n" + ex.StackTrace);
            }
            return isSuccess;
        }

        /// <summary>
        /// Copies one reader row into the given note. If a column read throws, the fields set
        /// before it keep their new values, later fields keep their old ones, and only a generic
        /// message is logged; the caller still adds the note to the list.
        /// </summary>
        private static void DoPackage(SQLiteDataReader dataReader, Note note)
        {
            if (note == null)
            {
                note = new Note();
            }
            try
            {
                note.NoteId = dataReader.GetInt32(dataReader.GetOrdinal("note_id"));
                note.Guid = SQLiteUtil.GetString(dataReader, dataReader.GetOrdinal("guid"), null);
                note.NoteFolderId = dataReader.GetInt32(dataReader.GetOrdinal("note_folder_id"));
                note.Description = SQLiteUtil.GetString(dataReader, dataReader.GetOrdinal("note"), null);
                note.IsDeleted = dataReader.GetInt32(dataReader.GetOrdinal("is_deleted"));
                note.UpdateTime = SQLiteUtil.GetDateTime(dataReader, dataReader.GetOrdinal("update_time"));
            }
            catch (Exception)
            {
                LogUtil.AppendLog("Fdata error!");
            }

        }

        #endregion

        /// <summary>
        /// Removes the note row and its deleted_guid entry by guid in one command, with the same
        /// value bound to both named parameters. Returns true when the command reports at least one
        /// affected row, and false when nothing matched or the command threw.
        /// </summary>
        public static bool DeletePermanentlyByGuid(string guid)
        {
            SQLiteConnection conn = null;
            try
            {
                conn = (SQLiteConnection)SQLiteUtil.GetConnection();
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    cmd.CommandText = "DELETE FROM note WHERE guid=@g1; DELETE FROM deleted_guid WHERE guid=@g2;";
                    cmd.Parameters.Add("g1", DbType.String).Value = guid;
                    cmd.Parameters.Add("g2", DbType.String).Value = guid;
                    if (cmd.ExecuteNonQuery() > 0)
                    {
                        return true;
                    }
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
