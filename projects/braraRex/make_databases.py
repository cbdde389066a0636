#!/usr/bin/env python3
"""Makes the two databases of the sync engine from their schemas:
- SyncService/Properties/brararex_guid.sqlite, the empty guid database the engine ships as its
  resource brararex_guid (schema brararex_guid.sql);
- the stand-in phone's sample database, stubs/phone/sample-state/fs/sdcard/brararex/data/
  brararex_tmp.sqlite (schema brararex.sql), holding an event, a task, a note and a contact.
Run it again after changing a schema."""
import os, sqlite3

here = os.path.dirname(os.path.abspath(__file__))

def make(path, schema, rows=""):
    os.makedirs(os.path.dirname(path), exist_ok=True)
    if os.path.exists(path):
        os.remove(path)
    db = sqlite3.connect(path)
    db.execute("PRAGMA page_size = 1024")
    with open(os.path.join(here, schema)) as f:
        db.executescript(f.read())
    db.executescript(rows)
    db.commit()
    db.execute("VACUUM")
    db.close()

make(os.path.join(here, "SyncService/Properties/brararex_guid.sqlite"), "SyncService/Properties/brararex_guid.sql")
make(os.path.join(here, "../../stubs/phone/sample-state/fs/sdcard/brararex/data/brararex_tmp.sqlite"), "brararex.sql", """
INSERT INTO task(guid, type, subject, description, location, start_time, end_time, calendar_id, update_time)
  VALUES('c7a1e2f3d4b5469788a9b0c1d2e3f401', 1, 'Dentist', 'Check-up', 'Main St 5', '2030-03-05 10:00:00', '2030-03-05 11:00:00', 1, '2024-03-01 09:00:00');
INSERT INTO task(guid, type, subject, description, start_time, end_time, start_time_type, update_time)
  VALUES('c7a1e2f3d4b5469788a9b0c1d2e3f402', 2, 'Buy milk', '', '2030-03-06 00:00:00', '2030-03-06 00:00:00', 1, '2024-03-01 09:00:00');
INSERT INTO note(guid, note_folder_id, note, create_time, update_time)
  VALUES('c7a1e2f3d4b5469788a9b0c1d2e3f403', 1, 'Call the bank', '2024-03-01 09:00:00', '2024-03-01 09:00:00');
INSERT INTO contact(guid, display_name, given_name, family_name, brararex_version)
  VALUES('c7a1e2f3d4b5469788a9b0c1d2e3f404', 'Ann Lee', 'Ann', 'Lee', 1);
INSERT INTO contact_data(contact_id, kind, type, label, content) VALUES(1, 'phone', 2, '', '5550101');
INSERT INTO contact_data(contact_id, kind, type, label, content) VALUES(1, 'email', 0, 'Email1', 'ann@example.com');
""")
