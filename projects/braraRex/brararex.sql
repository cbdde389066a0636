-- The phone's braraRex database (/sdcard/brararex/data/brararex_tmp.sqlite), the tables and
-- columns the sync engine reads and writes. Times are text, "yyyy-MM-dd HH:mm:ss +zz00".
-- Types: task.type 1 event, 2 task; google_item.type and deleted_guid.type as SyncItem's
-- SYNC_ITEM_TYPE_* (0 calendar, 1 event, 2 task, 3 project, 5 note).
CREATE TABLE calendar(calendar_id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT, guid TEXT, is_default INTEGER DEFAULT 0, hidden INTEGER DEFAULT 0, sync_with_outlook INTEGER DEFAULT 1, update_time TEXT, sync_time TEXT);
CREATE TABLE project(project_id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT, guid TEXT, update_time TEXT, sync_time TEXT);
CREATE TABLE task(task_id INTEGER PRIMARY KEY AUTOINCREMENT, guid TEXT, type INTEGER, subject TEXT, description TEXT, location TEXT, priority INTEGER DEFAULT 1, start_time TEXT, end_time TEXT, start_time_type INTEGER DEFAULT 0, end_time_type INTEGER DEFAULT 0, is_all_day INTEGER DEFAULT 0, status INTEGER DEFAULT 0, project_id INTEGER DEFAULT 0, calendar_id INTEGER DEFAULT 0, todo_type INTEGER DEFAULT 0, email TEXT, phone_number TEXT, mail_cc TEXT, repeat INTEGER DEFAULT 0, repeat_interval INTEGER DEFAULT 1, repeat_end_time TEXT, remind_time TEXT, time TEXT, generate_repeat_to TEXT, is_deleted INTEGER DEFAULT 0, update_time TEXT, sync_time TEXT);
CREATE TABLE recurrence(recurrence_id INTEGER PRIMARY KEY AUTOINCREMENT, task_id INTEGER, day_of_week_mask INTEGER DEFAULT 0, day_of_month INTEGER DEFAULT 0, month_of_year INTEGER DEFAULT 0, instance INTEGER DEFAULT 0, regenerate INTEGER DEFAULT 0, occurrences INTEGER DEFAULT 0, end_type INTEGER DEFAULT 0);
CREATE TABLE calendar_task(_id INTEGER PRIMARY KEY AUTOINCREMENT, task_id INTEGER, year INTEGER, month INTEGER, day INTEGER, actual_start_time TEXT, actual_end_time TEXT, actual_remind_time TEXT, type INTEGER);
CREATE TABLE need_insert_task(task_id INTEGER, year INTEGER, month INTEGER, day INTEGER);
CREATE TABLE tag(tag_id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT, update_time TEXT);
CREATE TABLE task_tag(task_id INTEGER, tag_id INTEGER);
CREATE TABLE note_folder(note_folder_id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT, guid TEXT, create_time TEXT, update_time TEXT, sync_time TEXT);
CREATE TABLE note(note_id INTEGER PRIMARY KEY AUTOINCREMENT, guid TEXT, note_type INTEGER DEFAULT 0, note_folder_id INTEGER DEFAULT 1, note TEXT, is_deleted INTEGER DEFAULT 0, create_time TEXT, update_time TEXT, sync_time TEXT);
CREATE TABLE google_account(google_account_id INTEGER PRIMARY KEY AUTOINCREMENT, account_name TEXT);
CREATE TABLE google_item(google_item_id INTEGER PRIMARY KEY AUTOINCREMENT, type INTEGER, item_id INTEGER, google_account_id INTEGER, gc_id TEXT);
-- Items deleted on the phone since the last sync.
CREATE TABLE deleted_guid(_id INTEGER PRIMARY KEY AUTOINCREMENT, guid TEXT, type INTEGER);
-- Contacts: one row a contact, one contact_data row a phone number, e-mail, address... (kind
-- email, event, im, nickname, note, phone, relation, postal, website or organization, whose
-- job title is in title), with the Android type codes of BaseContact; the photo's bytes in
-- contact_photo.
CREATE TABLE contact(_id INTEGER PRIMARY KEY AUTOINCREMENT, guid TEXT, display_name TEXT, name_prefix TEXT, given_name TEXT, middle_name TEXT, family_name TEXT, name_suffix TEXT, phonetic_given_name TEXT, phonetic_middle_name TEXT, phonetic_family_name TEXT, photo_id INTEGER DEFAULT 0, starred INTEGER DEFAULT 0, brararex_version INTEGER DEFAULT 1, outlook_new_data INTEGER DEFAULT 0);
CREATE TABLE contact_data(_id INTEGER PRIMARY KEY AUTOINCREMENT, contact_id INTEGER, kind TEXT, type INTEGER DEFAULT 0, label TEXT, content TEXT, title TEXT);
CREATE TABLE contact_photo(_id INTEGER PRIMARY KEY AUTOINCREMENT, photo BLOB);
-- The version of each contact a PC last synced.
CREATE TABLE contact_sync(pc_id TEXT, guid TEXT, brararex_version INTEGER, update_time TEXT);
CREATE VIEW v_task_google AS SELECT task.*, google_item.google_item_id, google_item.google_account_id, google_item.gc_id FROM task LEFT JOIN google_item ON google_item.item_id = task.task_id AND google_item.type = task.type;
CREATE VIEW v_project_google AS SELECT project.*, google_item.google_item_id, google_item.google_account_id, google_item.gc_id FROM project LEFT JOIN google_item ON google_item.item_id = project.project_id AND google_item.type = 3;
CREATE VIEW v_calendar_google AS SELECT calendar.*, google_item.google_item_id, google_item.google_account_id, google_item.gc_id FROM calendar LEFT JOIN google_item ON google_item.item_id = calendar.calendar_id AND google_item.type = 0;
-- The phone app's own calendar and note folder.
INSERT INTO calendar(calendar_id, name, guid, is_default) VALUES(1, 'Calendar', 'a5f0c1d2e3b44c5d9e8f7a6b5c4d3e21', 1);
INSERT INTO note_folder(note_folder_id, name, guid) VALUES(1, 'Notes', 'b6e1d2c3f4a54d6e8f9a0b1c2d3e4f32');
