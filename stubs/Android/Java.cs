// Stands in for Android's Java bridge (Java.Lang, Java.Util, Java.IO, Android.Runtime): plain .NET objects.
using System;
using System.Collections.Generic;

namespace Android.Runtime
{
    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }
    public interface IJavaObject : IDisposable { IntPtr Handle { get; } }
    public static class ResourceIdManager { public static void UpdateIdValues() { } }
    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute { public bool AllMembers; public bool Conditional; }
    [AttributeUsage(AttributeTargets.All)]
    public sealed class RegisterAttribute : Attribute { public RegisterAttribute(string name) { } }
    public static class CharSequence
    {
        public static Java.Lang.ICharSequence[] ArrayFromStringArray(string[] values)
        {
            if (values == null) return null;
            var r = new Java.Lang.ICharSequence[values.Length];
            for (int i = 0; i < values.Length; i++) r[i] = new Java.Lang.String(values[i]);
            return r;
        }
        public static string[] ArrayToStringArray(Java.Lang.ICharSequence[] values)
        {
            if (values == null) return null;
            var r = new string[values.Length];
            for (int i = 0; i < values.Length; i++) r[i] = values[i]?.ToString();
            return r;
        }
    }
}

namespace Android.Runtime
{
    // A .NET value carried where Java wants an object (Xamarin's boxing of primitives).
    internal sealed class Wrapped : Java.Lang.Object
    {
        public readonly object Value;
        public Wrapped(object value) { Value = value; }
        public override string ToString() => Value?.ToString();
        public override bool Equals(object o) => o is Wrapped w ? Equals(Value, w.Value) : false;
        public override int GetHashCode() => Value?.GetHashCode() ?? 0;
    }

}

namespace Android.Annotation
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class TargetApiAttribute : Attribute { public int Value; }
}

namespace Java.Lang
{
    public interface ICharSequence : Android.Runtime.IJavaObject, IEnumerable<char> { int Length(); }

    public class Object : Android.Runtime.IJavaObject
    {
        public Object() { }
        /// <summary>
        /// The handle and ownership are ignored here, unlike Xamarin.Android, which wraps the Java
        /// object the handle names.
        /// </summary>
        public Object(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) { }
        /// <summary>
        /// Always IntPtr.Zero in this stub, unlike Xamarin.Android, where a live object's Handle is
        /// its JNI reference.
        /// </summary>
        public IntPtr Handle => IntPtr.Zero;
        public bool IsDisposed { get; private set; }
        public void Dispose() { if (IsDisposed) return; Dispose(true); IsDisposed = true; GC.SuppressFinalize(this); }
        protected virtual void Dispose(bool disposing) { }
        public static implicit operator Object(string value) => value == null ? null : new String(value);
        /// <summary>
        /// Int, long and bool are boxed as Wrapped here, where Xamarin.Android converts them to
        /// Java.Lang.Integer, Long and Boolean.
        /// </summary>
        public static implicit operator Object(int value) => new Android.Runtime.Wrapped(value);
        public static implicit operator Object(long value) => new Android.Runtime.Wrapped(value);
        public static implicit operator Object(bool value) => new Android.Runtime.Wrapped(value);
        public static explicit operator string(Object value) => value?.ToString();
    }

    public sealed class String : Object, ICharSequence
    {
        readonly string value;
        public String(string value) { this.value = value ?? ""; }
        public int Length() => value.Length;
        public override string ToString() => value;
        public override bool Equals(object o) => o is String s && s.value == value;
        public override int GetHashCode() => value.GetHashCode();
        public IEnumerator<char> GetEnumerator() => value.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => value.GetEnumerator();
    }

    public static class JavaSystem
    {
        // Reads Java system properties from the environment (e.g. http.proxyHost -> JAVA_HTTP_PROXYHOST); unset gives null.
        public static string GetProperty(string key) =>
            Environment.GetEnvironmentVariable("JAVA_" + key.Replace('.', '_').ToUpperInvariant());
    }

    public class Thread : Object
    {
        public static void Sleep(long millis) => System.Threading.Thread.Sleep((int)millis);
    }
}

namespace Java.Util
{
    public class Locale : Java.Lang.Object
    {
        public Locale(string language) : this(language, "") { }
        public Locale(string language, string country) { Language = language ?? ""; Country = country ?? ""; }
        public string Language { get; }
        public string Country { get; }
        public static Locale English { get; } = new Locale("en");
        public static Locale Us { get; } = new Locale("en", "US");
        static Locale def = new Locale(System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName);
        public static Locale Default { get => def; set => def = value; }
        public override string ToString() => Country.Length > 0 ? Language + "_" + Country : Language;
    }
}

namespace Java.Util.Concurrent { public sealed class TimeUnit : Java.Lang.Object { } }
namespace Java.Net { public sealed class URLEncoder : Java.Lang.Object { } }

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path) { AbsolutePath = System.IO.Path.GetFullPath(path); }
        public File(File parent, string name) : this(System.IO.Path.Combine(parent.AbsolutePath, name)) { }
        public string AbsolutePath { get; }
        /// <summary>
        /// Path gives the full path here, unlike java.io.File, whose getPath keeps the path as it
        /// was given.
        /// </summary>
        public string Path => AbsolutePath;
        public bool Delete()
        {
            if (System.IO.File.Exists(AbsolutePath)) { System.IO.File.Delete(AbsolutePath); return true; }
            // A directory that is not empty makes Directory.Delete throw an IOException here,
            // where java.io.File.delete returns false.
            if (System.IO.Directory.Exists(AbsolutePath)) { System.IO.Directory.Delete(AbsolutePath); return true; }
            return false;
        }
        public File[] ListFiles()
        {
            if (!System.IO.Directory.Exists(AbsolutePath)) return null;
            var r = new List<File>();
            foreach (var e in System.IO.Directory.GetFileSystemEntries(AbsolutePath)) r.Add(new File(e));
            return r.ToArray();
        }
        public override string ToString() => AbsolutePath;
    }
}
