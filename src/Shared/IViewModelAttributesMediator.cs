/*
 * Stores and reads typed values under string keys, with six Put methods and six matching Get
 * methods for bool, long, float, double, string and int.
 */
namespace Shared
{
    public interface IViewModelAttributesMediator
    {
        void PutBoolean(string key, bool val);
        void PutLong(string key, long val);
        void PutFloat(string key, float val);
        void PutDouble(string key, double val);
        void PutString(string key, string val);
        void PutInt(string key, int val);

        /// <summary>
        /// Defaults are nullable and optional, yet the getters return non-nullable values.
        /// </summary>
        bool GetBoolean(string key, bool? defaultValue = null);
        long GetLong(string key, long? defaultValue = null);
        float GetFloat(string key, float? defaultValue = null);
        double GetDouble(string key, double? defaultValue = null);
        string GetString(string key, string defaultValue = null);
        int GetInt(string key, int? defaultValue = null);
    }
}
