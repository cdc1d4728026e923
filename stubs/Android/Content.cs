// Stands in for Android.Content (+ .Res, .PM), Android.Net and Android.Util: contexts, intents, on-disk preferences, resources.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Android.App;
using Android.Content.Res;
using Android.OS;

namespace Android.Content
{
    public enum FileCreationMode { Private = 0, WorldReadable = 1, WorldWriteable = 2, Append = 32768 }
    [Flags] public enum ActivityFlags { NewTask = 0x10000000, ClearTop = 0x04000000, ClearTask = 0x00008000, NoHistory = 0x40000000, GrantReadUriPermission = 1 }

    public abstract class Context : Java.Lang.Object
    {
        public const string ActivityService = "activity", InputMethodService = "input_method", LayoutInflaterService = "layout_inflater", WindowService = "window", JobSchedulerService = "jobscheduler";
        protected Context() { }
        protected Context(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }
        public virtual Resources Resources => Resources.App;
        public Android.Content.Res.AssetManager Assets { get; } = new Android.Content.Res.AssetManager();
        public virtual string PackageName => ResourceTable.PackageName;
        public virtual Context ApplicationContext => Application.Context;
        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => SharedPreferences.Open(name);
        public virtual Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case ActivityService: return new ActivityManager();
                case InputMethodService: return Android.Views.InputMethods.InputMethodManager.Instance;
                case LayoutInflaterService: return Android.Views.LayoutInflater.From(this);
                case WindowService: return Android.Views.WindowManagerImpl.Instance;
                case JobSchedulerService: return Android.App.Job.JobScheduler.Instance;
                default: return null;
            }
        }
        public Java.IO.File CacheDir => DataDir("cache");
        public Java.IO.File ExternalCacheDir => DataDir("external-cache");
        public Java.IO.File FilesDir => DataDir("files");
        static Java.IO.File DataDir(string name) { var d = Path.Combine(AndroidHost.DataDir, name); Directory.CreateDirectory(d); return new Java.IO.File(d); }
        public Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter) => AndroidHost.RegisterReceiver(this, receiver, filter);
        public void UnregisterReceiver(BroadcastReceiver receiver) => AndroidHost.UnregisterReceiver(receiver);
        public virtual void SendBroadcast(Intent intent) => AndroidHost.SendBroadcast(intent);
        public virtual void StartActivity(Intent intent) => AndroidHost.StartActivity(this, intent, -1);
        public virtual void StartActivity(Type activityType) => StartActivity(new Intent(this, activityType));
        /// <summary>
        /// Values come only from the XML attribute set here; Android also falls back to the theme
        /// and, in the four-argument overload, to defStyleAttr and defStyleRes, which this stub
        /// ignores.
        /// </summary>
        public TypedArray ObtainStyledAttributes(Android.Util.IAttributeSet set, int[] attrs) => new TypedArray(this, set, attrs);
        public TypedArray ObtainStyledAttributes(Android.Util.IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes) => new TypedArray(this, set, attrs);
        /// <summary>
        /// Returns this same context and ignores the override; Android returns a new context whose
        /// resources use the given configuration.
        /// </summary>
        public virtual Context CreateConfigurationContext(Configuration overrideConfiguration) => this;
        public string GetString(int resId) => Resources.GetString(resId);
    }

    public class ContextWrapper : Context
    {
        public ContextWrapper() { }
        public ContextWrapper(Context context) { BaseContext = context; }
        public ContextWrapper(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }
        public Context BaseContext { get; protected internal set; }
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionBatteryChanged = "android.intent.action.BATTERY_CHANGED", ActionSend = "android.intent.action.SEND",
            ActionView = "android.intent.action.VIEW", ActionInstallPackage = "android.intent.action.INSTALL_PACKAGE", ActionChooser = "android.intent.action.CHOOSER", ActionMain = "android.intent.action.MAIN",
            ExtraStream = "android.intent.extra.STREAM", ExtraSubject = "android.intent.extra.SUBJECT", ExtraText = "android.intent.extra.TEXT",
            ExtraIntent = "android.intent.extra.INTENT", ExtraTitle = "android.intent.extra.TITLE";
        internal readonly Dictionary<string, object> extras = new Dictionary<string, object>();
        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context packageContext, Type type) { ComponentType = type; }
        public Intent(Intent other) { Action = other.Action; Data = other.Data; ComponentType = other.ComponentType; Flags = other.Flags; Type = other.Type; foreach (var kv in other.extras) extras[kv.Key] = kv.Value; }
        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public Type ComponentType { get; set; }
        public ActivityFlags Flags { get; set; }
        public string Type { get; private set; }
        public Intent SetType(string type) { Type = type; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent PutExtra(string name, string value) { extras[name] = value; return this; }
        public Intent PutExtra(string name, int value) { extras[name] = value; return this; }
        public Intent PutExtra(string name, long value) { extras[name] = value; return this; }
        public Intent PutExtra(string name, bool value) { extras[name] = value; return this; }
        public Intent PutExtra(string name, double value) { extras[name] = value; return this; }
        public Intent PutExtra(string name, Java.Lang.Object value) { extras[name] = value; return this; }
        public Intent PutExtras(Bundle bundle) { foreach (var kv in bundle.Values) extras[kv.Key] = kv.Value; return this; }
        public bool HasExtra(string name) => extras.ContainsKey(name);
        /// <summary>
        /// A non-string extra comes back as its ToString text here; Android returns null for an
        /// extra that is not a String.
        /// </summary>
        public string GetStringExtra(string name) => extras.TryGetValue(name, out var v) ? v?.ToString() : null;
        public int GetIntExtra(string name, int defaultValue) => extras.TryGetValue(name, out var v) && v is int i ? i : defaultValue;
        /// <summary>
        /// An int extra is widened to long here; Android's getLongExtra returns the default when
        /// the value was stored as an int.
        /// </summary>
        public long GetLongExtra(string name, long defaultValue) => extras.TryGetValue(name, out var v) && (v is long || v is int) ? Convert.ToInt64(v) : defaultValue;
        public bool GetBooleanExtra(string name, bool defaultValue) => extras.TryGetValue(name, out var v) && v is bool b ? b : defaultValue;
        public double GetDoubleExtra(string name, double defaultValue) => extras.TryGetValue(name, out var v) && v is double d ? d : defaultValue;
        public Bundle Extras { get { if (extras.Count == 0) return null; var b = new Bundle(); foreach (var kv in extras) b.Values[kv.Key] = kv.Value; return b; } }
        public static Intent CreateChooser(Intent target, string title) => new Intent(ActionChooser).PutExtra(ExtraIntent, target).PutExtra(ExtraTitle, title);
        public override string ToString() => $"Intent({Action ?? ComponentType?.Name})";
    }

    public class IntentFilter : Java.Lang.Object
    {
        public IntentFilter(string action) { Action = action; }
        public string Action { get; }
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        protected BroadcastReceiver() { }
        public abstract void OnReceive(Context context, Intent intent);
    }

    public interface IDialogInterface : Android.Runtime.IJavaObject { void Dismiss(); void Cancel(); }
    public interface IDialogInterfaceOnDismissListener : Android.Runtime.IJavaObject { void OnDismiss(IDialogInterface dialog); }
    public interface IDialogInterfaceOnShowListener : Android.Runtime.IJavaObject { void OnShow(IDialogInterface dialog); }
    public interface IDialogInterfaceOnClickListener : Android.Runtime.IJavaObject { void OnClick(IDialogInterface dialog, int which); }

    public class ComponentName : Java.Lang.Object
    {
        public ComponentName(string pkg, string cls) { PackageName = pkg; ClassName = cls; }
        public ComponentName(Context context, Java.Lang.Class cls) : this(context.PackageName, cls.Name) { Type = cls.Type; }
        internal Type Type { get; }
        public string PackageName { get; }
        public string ClassName { get; }
    }

    public interface ISharedPreferences : Android.Runtime.IJavaObject
    {
        ISharedPreferencesEditor Edit();
        bool GetBoolean(string key, bool defValue);
        int GetInt(string key, int defValue);
        long GetLong(string key, long defValue);
        float GetFloat(string key, float defValue);
        string GetString(string key, string defValue);
        bool Contains(string key);
        IDictionary<string, object> All { get; }
    }

    public interface ISharedPreferencesEditor : Android.Runtime.IJavaObject
    {
        void Apply();
        bool Commit();
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutLong(string key, long value);
        ISharedPreferencesEditor PutFloat(string key, float value);
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor Remove(string key);
        ISharedPreferencesEditor Clear();
    }

    // Preferences file: <data dir>/shared_prefs/<name>.prefs, one "key<TAB>type<TAB>value" line each (value escaped).
    sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        static readonly Dictionary<string, SharedPreferences> open = new Dictionary<string, SharedPreferences>();
        readonly string path;
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        SharedPreferences(string path)
        {
            this.path = path;
            if (!File.Exists(path)) return;
            foreach (var line in File.ReadAllLines(path))
            {
                var p = line.Split('\t');
                if (p.Length != 3) continue;
                var k = Unescape(p[0]); var s = Unescape(p[2]);
                values[k] = p[1] switch
                {
                    "b" => bool.Parse(s), "i" => int.Parse(s, CultureInfo.InvariantCulture), "l" => long.Parse(s, CultureInfo.InvariantCulture),
                    "f" => (object)float.Parse(s, CultureInfo.InvariantCulture), _ => s
                };
            }
        }
        internal static void Forget() { lock (open) open.Clear(); }
        internal static SharedPreferences Open(string name)
        {
            lock (open)
            {
                var file = Path.Combine(AndroidHost.DataDir, "shared_prefs", name + ".prefs");
                if (!open.TryGetValue(file, out var p)) open[file] = p = new SharedPreferences(file);
                return p;
            }
        }
        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        static string Unescape(string s)
        {
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 >= s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i]; sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }
        /// <summary>
        /// A stored value of another type gives the default here; Android's getters throw
        /// ClassCastException in that case.
        /// </summary>
        T Get<T>(string key, T def) { lock (values) return values.TryGetValue(key, out var v) && v is T t ? t : def; }
        public bool GetBoolean(string key, bool defValue) => Get(key, defValue);
        public int GetInt(string key, int defValue) => Get(key, defValue);
        public long GetLong(string key, long defValue) => Get(key, defValue);
        public float GetFloat(string key, float defValue) => Get(key, defValue);
        public string GetString(string key, string defValue) => Get(key, defValue);
        public bool Contains(string key) { lock (values) return values.ContainsKey(key); }
        public IDictionary<string, object> All { get { lock (values) return new Dictionary<string, object>(values); } }
        public ISharedPreferencesEditor Edit() => new Editor(this);

        sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            readonly SharedPreferences prefs;
            readonly Dictionary<string, object> changes = new Dictionary<string, object>();
            bool clear;
            public Editor(SharedPreferences prefs) { this.prefs = prefs; }
            ISharedPreferencesEditor Put(string key, object value) { changes[key] = value; return this; }
            public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);
            public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);
            public ISharedPreferencesEditor PutLong(string key, long value) => Put(key, value);
            public ISharedPreferencesEditor PutFloat(string key, float value) => Put(key, value);
            public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);
            public ISharedPreferencesEditor Remove(string key) => Put(key, null);
            public ISharedPreferencesEditor Clear() { clear = true; return this; }
            /// <summary>
            /// Writes the file synchronously, like Commit; Android's apply changes memory at once
            /// and writes to disk in the background.
            /// </summary>
            public void Apply() => Commit();
            /// <summary>
            /// Always returns true here, and a failed write throws out of this method; Android's
            /// commit returns false when the write fails.
            /// </summary>
            public bool Commit()
            {
                lock (prefs.values)
                {
                    if (clear) prefs.values.Clear();
                    foreach (var kv in changes) { if (kv.Value == null) prefs.values.Remove(kv.Key); else prefs.values[kv.Key] = kv.Value; }
                    var lines = new List<string>();
                    foreach (var kv in prefs.values)
                    {
                        string t = kv.Value is bool ? "b" : kv.Value is int ? "i" : kv.Value is long ? "l" : kv.Value is float ? "f" : "s";
                        string v = kv.Value is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : kv.Value.ToString();
                        lines.Add(Escape(kv.Key) + "\t" + t + "\t" + Escape(v));
                    }
                    Directory.CreateDirectory(Path.GetDirectoryName(prefs.path));
                    File.WriteAllLines(prefs.path, lines);
                }
                return true;
            }
        }
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1, Nosensor = 5, SensorPortrait = 7 }
}

namespace Android.Content.Res
{
    public class Configuration : Java.Lang.Object
    {
        public Java.Util.Locale Locale { get; set; } = Java.Util.Locale.Default;
        public Android.Views.LayoutDirection LayoutDirection { get; private set; }
        public void SetLocale(Java.Util.Locale locale) => Locale = locale;
        /// <summary>
        /// Only the Hebrew and Arabic codes count as right-to-left here; Android derives the
        /// direction from the locale's script, so Persian and Urdu are right-to-left too.
        /// </summary>
        public void SetLayoutDirection(Java.Util.Locale locale) =>
            LayoutDirection = locale != null && (locale.Language == "he" || locale.Language == "iw" || locale.Language == "ar") ? Android.Views.LayoutDirection.Rtl : Android.Views.LayoutDirection.Ltr;
    }

    public class Resources : Java.Lang.Object
    {
        internal static readonly Resources App = new Resources();
        public static Resources System => App;
        public Configuration Configuration { get; private set; } = new Configuration();
        public Android.Util.DisplayMetrics DisplayMetrics { get; } = Android.Util.DisplayMetrics.Screen;
        public void UpdateConfiguration(Configuration config, Android.Util.DisplayMetrics metrics) { if (config != null) Configuration = config; }
        public string GetString(int id) => ResourceTable.Value("string", id) ?? throw new NotFoundException("String resource " + id);
        /// <summary>Formats as Java's String.format does (%s, %d, %1$s); braces are plain text.</summary>
        public string GetString(int id, params object[] formatArgs)
        {
            var next = 0;
            // Only %s, %d, %f and %%, with an optional position, are replaced, each printed in
            // invariant form. A placeholder with flags, width or precision, such as %.2f, stays as
            // written, and %f of 1.5 gives 1.5. Java prints 1.50 and 1.500000 in the current
            // locale.
            return global::System.Text.RegularExpressions.Regex.Replace(GetString(id), @"%(?:(\d+)\$)?([sdf%])", m => m.Groups[2].Value == "%" ? "%"
                : Convert.ToString(formatArgs[m.Groups[1].Success ? int.Parse(m.Groups[1].Value) - 1 : next++], CultureInfo.InvariantCulture));
        }
        public int GetColor(int id) => ResourceTable.Color(id);
        public float GetDimension(int id) => ResourceTable.Dimension(id);
        /// <summary>
        /// Math.Round rounds halves to even, so 2.5 gives 2 and 0.3 gives 0; Android rounds halves
        /// up and turns any nonzero value below a pixel into 1, giving 3 and 1.
        /// </summary>
        public int GetDimensionPixelSize(int id) => (int)Math.Round(GetDimension(id));
        public int GetIdentifier(string name, string defType, string defPackage) => ResourceTable.Id(defType, name);
        public Android.Graphics.Drawables.Drawable GetDrawable(int id) => Android.Graphics.Drawables.Drawable.FromResource(id);
        public class NotFoundException : Exception { public NotFoundException(string m) : base(m) { } }
    }

    public class ColorStateList : Java.Lang.Object
    {
        public ColorStateList(int[][] states, int[] colors) { States = states; Colors = colors; }
        public int[][] States { get; }
        public int[] Colors { get; }
        /// <summary>
        /// The last colour is the default here; Android uses the colour paired with an empty state
        /// set, or else the first colour.
        /// </summary>
        public int DefaultColor => Colors.Length > 0 ? Colors[Colors.Length - 1] : 0;
        public static ColorStateList ValueOf(Android.Graphics.Color color) => new ColorStateList(new[] { new int[0] }, new[] { color.ToArgb() });
    }

    // Attribute values read through a styleable array: index -> attribute id -> attribute name -> XML attribute value.
    public class TypedArray : Java.Lang.Object
    {
        readonly Context context;
        readonly Android.Util.IAttributeSet set;
        readonly int[] attrs;
        internal TypedArray(Context context, Android.Util.IAttributeSet set, int[] attrs) { this.context = context; this.set = set; this.attrs = attrs ?? new int[0]; }
        string Raw(int index)
        {
            if (set == null || index < 0 || index >= attrs.Length) return null;
            var name = ResourceTable.Name("attr", attrs[index]);
            return name == null ? null : set.GetAttributeValue(name);
        }
        public bool HasValue(int index) => Raw(index) != null;
        public string GetString(int index) { var r = Raw(index); return r == null ? null : ResourceTable.Resolve(r); }
        public Android.Graphics.Color GetColor(int index, int defValue) => new Android.Graphics.Color(Raw(index) is string r ? ResourceTable.ParseColor(r) : defValue);
        public float GetDimension(int index, float defValue) { var r = Raw(index); return r == null ? defValue : ResourceTable.ParseDimension(r); }
        public int GetDimensionPixelSize(int index, int defValue) { var r = Raw(index); return r == null ? defValue : (int)Math.Round(ResourceTable.ParseDimension(r)); }
        public bool GetBoolean(int index, bool defValue) { var r = Raw(index); return r == null ? defValue : ResourceTable.Resolve(r) == "true"; }
        /// <summary>
        /// Does nothing here, so the array stays readable; on Android Recycle returns it to a pool
        /// and later reads fail.
        /// </summary>
        public void Recycle() { }
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string value;
        Uri(string value) { this.value = value; }
        public static Uri Parse(string uriString) => new Uri(uriString);
        /// <summary>
        /// The path is appended as it is; Android's fromFile percent-encodes it, so a space becomes
        /// %20.
        /// </summary>
        public static Uri FromFile(Java.IO.File file) => new Uri("file://" + file.AbsolutePath);
        public override string ToString() => value;
    }
}

namespace Android.Util
{
    public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2, Pt = 3, In = 4, Mm = 5 }

    public interface IAttributeSet : Android.Runtime.IJavaObject
    {
        int AttributeCount { get; }
        string GetAttributeName(int index);
        string GetAttributeValue(int index);
        // By local name (prefix ignored): "id", "text", ...
        string GetAttributeValue(string name);
    }

    public class DisplayMetrics : Java.Lang.Object
    {
        /// <summary>
        /// Fixed values on every run; Android reports the device's own screen size and density.
        /// </summary>
        internal static readonly DisplayMetrics Screen = new DisplayMetrics { Density = 2f, ScaledDensity = 2f, DensityDpi = 320, WidthPixels = 1080, HeightPixels = 1920 };
        public float Density { get; set; }
        public float ScaledDensity { get; set; }
        public int DensityDpi { get; set; }
        public int WidthPixels { get; set; }
        public int HeightPixels { get; set; }
        internal void CopyFrom(DisplayMetrics m) { Density = m.Density; ScaledDensity = m.ScaledDensity; DensityDpi = m.DensityDpi; WidthPixels = m.WidthPixels; HeightPixels = m.HeightPixels; }
    }

    /// <summary>
    /// Has no members here, so calls such as Log.Debug do not compile against this stub, unlike
    /// Xamarin's Android.Util.Log.
    /// </summary>
    public static class Log { }
}
