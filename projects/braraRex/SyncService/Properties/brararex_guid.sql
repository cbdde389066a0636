-- The PC's guid database (brararex_guid.sqlite): which Outlook item (entry_id) each sync guid
-- names, by type (0 calendar folder, 1 event, 2 task, 3 task folder, 4 note folder, 5 note,
-- 6 contact), the deleted ones, and the Google links.
CREATE TABLE guid_item(_id INTEGER PRIMARY KEY AUTOINCREMENT, guid TEXT, entry_id TEXT, type INTEGER, is_deleted INTEGER DEFAULT 0);
CREATE TABLE entry_google(account_id INTEGER, guid_id INTEGER, google_id TEXT, entry_updated DATETIME, google_updated DATETIME);
CREATE TABLE deleted_guid(_id INTEGER PRIMARY KEY AUTOINCREMENT, guid TEXT, type INTEGER, google_id TEXT, account_id INTEGER);
CREATE TABLE account(_id INTEGER PRIMARY KEY AUTOINCREMENT, account_name TEXT);
CREATE VIEW ENTRY_DATA AS SELECT guid_item._id AS guid_id, guid_item.guid, guid_item.entry_id, guid_item.is_deleted, guid_item.type, entry_google.google_id, entry_google.entry_updated, entry_google.google_updated, entry_google.account_id FROM guid_item LEFT JOIN entry_google ON entry_google.guid_id = guid_item._id;
