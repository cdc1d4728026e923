/*
 * Stores and reads bool, int, string and long values in Android SharedPreferences, turning each
 * caller key into a preferences file name and an entry name through parseKey. Every save, read or
 * removal opens the named file in private mode from the application context. No state is held
 * between calls, so calls can come in any order. Reading an entry that was never written returns
 * false, 0, an empty string or 0L.
 */
using System;
using Android.App;
using Android.Content;
using Shared;

namespace com.mivalin.android.core.sdk
{
    public class Cacher : ICacher
    {
        public void SaveBool(string key, bool value)
        {
            // parseKey picks both the file and the entry: "user_name" writes entry "name" in file
            // "user", while "token" writes entry "token" in file "Mivalin".
            CacherKeyPair cacherKeyPair = parseKey(key);
            ISharedPreferencesEditor editor = Application.Context.GetSharedPreferences(cacherKeyPair.tableKey, FileCreationMode.Private).Edit();
            editor.PutBoolean(cacherKeyPair.rowKey, value);
            // Commit writes to disk before returning, so a later read sees the value; its bool
            // result is not checked.
            editor.Commit();
        }

        public void SaveInt(string key, int value)
        {
            CacherKeyPair cacherKeyPair = parseKey(key);
            ISharedPreferencesEditor editor = Application.Context.GetSharedPreferences(cacherKeyPair.tableKey, FileCreationMode.Private).Edit();
            editor.PutInt(cacherKeyPair.rowKey, value);
            editor.Commit();
        }

        public void SaveString(string key, string value)
        {
            CacherKeyPair cacherKeyPair = parseKey(key);
            ISharedPreferencesEditor editor = Application.Context.GetSharedPreferences(cacherKeyPair.tableKey, FileCreationMode.Private).Edit();
            editor.PutString(cacherKeyPair.rowKey, value);
            editor.Commit();
        }

        public void SaveLong(string key, long value)
        {
            CacherKeyPair cacherKeyPair = parseKey(key);
            ISharedPreferencesEditor editor = Application.Context.GetSharedPreferences(cacherKeyPair.tableKey, FileCreationMode.Private).Edit();
            editor.PutLong(cacherKeyPair.rowKey, value);
            editor.Commit();
        }

        public bool GetBool(string key)
        {
            CacherKeyPair cacherKeyPair = parseKey(key);
            // A missing entry reads as false, so a stored false cannot be told apart from no
            // entry; GetInt and getLong return 0 and GetString returns an empty string in the same
            // case.
            return Application.Context.GetSharedPreferences(cacherKeyPair.tableKey, FileCreationMode.Private).GetBoolean(cacherKeyPair.rowKey, false);
        }

        public int GetInt(string key)
        {
            CacherKeyPair cacherKeyPair = parseKey(key);
            return Application.Context.GetSharedPreferences(cacherKeyPair.tableKey, FileCreationMode.Private).GetInt(cacherKeyPair.rowKey, 0);
        }

        public string GetString(string key)
        {
            CacherKeyPair cacherKeyPair = parseKey(key);
            return Application.Context.GetSharedPreferences(cacherKeyPair.tableKey, FileCreationMode.Private).GetString(cacherKeyPair.rowKey, "");
        }

        public long getLong(string key)
        {
            CacherKeyPair cacherKeyPair = parseKey(key);
            return Application.Context.GetSharedPreferences(cacherKeyPair.tableKey, FileCreationMode.Private).GetLong(cacherKeyPair.rowKey, 0L);
        }

        public void removeObjectForKey(string key)
        {
            CacherKeyPair cacherKeyPair = parseKey(key);
            ISharedPreferencesEditor editor = Application.Context.GetSharedPreferences(cacherKeyPair.tableKey, FileCreationMode.Private).Edit();
            editor.Remove(cacherKeyPair.rowKey);
            // Removal uses Apply instead of Commit: the in-memory preferences change at once, the
            // disk write happens in the background, and no success result is returned.
            editor.Apply();
        }

        /// <summary>
        /// Only the first two '_' parts are used: "a_b_c" maps to file "a" and key "b", so keys
        /// that differ only after a second underscore collide. A key without '_' goes to the
        /// "Mivalin" file.
        /// </summary>
        CacherKeyPair parseKey(string key)
        {
            var splitKey = key.Split("_");
            string tableKey = "", rowKey;
            // With two or more parts, the first part names the file and the second names the
            // entry; a null key throws from Split before any preferences are opened.
            if (splitKey.Length > 1)
            {
                tableKey = splitKey[0];
                rowKey = splitKey[1];
            }
            else
            {
                tableKey = "Mivalin";
                rowKey = splitKey[0];
            }

            return new CacherKeyPair(tableKey, rowKey);
        }

        /// <summary>
        /// Pair of file name and entry name that cannot change after the constructor sets it.
        /// </summary>
        private class CacherKeyPair
        {
            public string tableKey
            {
                get;
                private set;
            }

            public string rowKey
            {
                get;
                private set;
            }
            public CacherKeyPair(string tableKey, string rowKey)
            {
                this.tableKey = tableKey;
                this.rowKey = rowKey;
            }
        }

    }
}
