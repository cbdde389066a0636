#!/usr/bin/env bash
# Stand-in for the phone app's build: zips each apk/<Name>/ folder (a plain-text
# AndroidManifest.xml with the version, and the launcher icon) into an APK. Mobisynapse.apk and
# MobisynapseForPrev.apk are the packages the desktop manager installs on the phone (PhoneApp.targets
# copies them next to its exe); Notes.apk is the sample phone's one user app. Run it after changing
# a manifest, and keep the version of com.telrilin.mobisynapse in sample-state/db/apps.tsv equal.
set -euo pipefail
cd "$(dirname "$0")"
for name in Mobisynapse MobisynapseForPrev Notes; do
  rm -f "$name.apk"
  (cd "apk/$name" && TZ=UTC zip -X -q -r "../../$name.apk" AndroidManifest.xml res)
done
mkdir -p sample-state/fs/data/app
cp Mobisynapse.apk sample-state/fs/data/app/com.telrilin.mobisynapse.apk
mv Notes.apk sample-state/fs/data/app/com.example.notes.apk
ls -l Mobisynapse.apk MobisynapseForPrev.apk sample-state/fs/data/app/
