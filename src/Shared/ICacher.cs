/*
 * Key-value store contract for strings, ints, bools and longs. Each type has one save method and
 * one get method, and any key can be removed.
 */
namespace Shared
{
    public interface ICacher
    {
        void SaveString(string key, string value);
        void SaveInt(string key, int value);
        void SaveBool(string key, bool value);
        void SaveLong(string key, long value);

        /// <summary>
        /// The getters take only a key and have no default-value parameter.
        /// </summary>
        string GetString(string key);
        int GetInt(string key);
        bool GetBool(string key);
        long getLong(string key);
        void removeObjectForKey(string key);
    }
}
