// Stands in for Android's resource system: ids from the app's Resource classes, values and layouts from its embedded res/ files.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android
{
    // Framework resources the app names.
    public sealed class Resource
    {
        public sealed class Attribute { public const int ColumnWidth = 16843031, StateChecked = 16842912, StateEnabled = 16842910; }
        public sealed class Color { public const int White = 17170443; }
    }

    internal static class ResourceTable
    {
        static readonly Dictionary<string, string> kinds = new Dictionary<string, string>
        { ["Id"] = "id", ["Layout"] = "layout", ["String"] = "string", ["Color"] = "color", ["Dimension"] = "dimen", ["Drawable"] = "drawable", ["Attribute"] = "attr", ["Mipmap"] = "mipmap", ["Xml"] = "xml", ["Integer"] = "integer", ["Boolean"] = "bool" };
        static Dictionary<string, int> byName;
        static Dictionary<string, string> byNumber, values;
        static Dictionary<string, Func<Stream>> files;
        static int assemblyCount;
        static readonly object gate = new object();
        internal static string PackageName = "com.mivalin.android";

        static void Load() { if (byName == null) Refresh(); }
        // Rescans when assemblies were loaded since the last scan; true if it did.
        static bool Refresh()
        {
            lock (gate)
            {
                var asms = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).ToArray();
                if (byName != null && asms.Length == assemblyCount) return false;
                assemblyCount = asms.Length;
                var n = new Dictionary<string, int>(); var num = new Dictionary<string, string>(); var v = new Dictionary<string, string>(); var f = new Dictionary<string, Func<Stream>>();
                foreach (var asm in asms)
                {
                    if (asm == typeof(ResourceTable).Assembly || asm.GetName().Name.StartsWith("System") || asm.GetName().Name.StartsWith("Microsoft")) continue;
                    Type[] types;
                    try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                    foreach (var t in types.Where(t => t.Name == "Resource" && !t.IsNested))
                        foreach (var nested in t.GetNestedTypes())
                            if (kinds.TryGetValue(nested.Name, out var kind))
                                foreach (var fi in nested.GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).Where(x => x.FieldType == typeof(int)))
                                {
                                    int id = (int)fi.GetValue(null);
                                    n[kind + "/" + fi.Name] = id;
                                    num.TryAdd(kind + "/" + id, fi.Name);
                                }
                    foreach (var res in asm.GetManifestResourceNames().Where(r => r.StartsWith("res/")))
                    {
                        var a = asm; var r = res;
                        f[res] = () => a.GetManifestResourceStream(r);
                        // Everything after "values-" becomes one prefix, and Lookup matches only a
                        // bare language prefix. So folders such as values-v21 or values-en-rUS are
                        // stored but never chosen, where Android selects them by API level or
                        // region.
                        if (res.StartsWith("res/values")) using (var s = a.GetManifestResourceStream(r)) ReadValues(XDocument.Load(s), v, res[10] == '-' ? res.Substring(11, res.IndexOf('/', 11) - 11) + ":" : "");
                    }
                    var manifest = asm.GetManifestResourceNames().FirstOrDefault(r => r == "AndroidManifest.xml");
                    if (manifest != null) using (var s = asm.GetManifestResourceStream(manifest)) PackageName = XDocument.Load(s).Root?.Attribute("package")?.Value ?? PackageName;
                }
                byName = n; byNumber = num; values = v; files = f;
                return true;
            }
        }

        // res/values-iw/... holds the values for that language (prefix "iw:"); Android picks them by the configuration's locale.
        static void ReadValues(XDocument doc, Dictionary<string, string> v, string qualifier)
        {
            foreach (var e in doc.Root.Elements())
            {
                var name = e.Attribute("name")?.Value;
                if (name == null) continue;
                var kind = e.Name.LocalName == "item" ? e.Attribute("type")?.Value : e.Name.LocalName;
                if (kind == null) continue;
                v[qualifier + kind + "/" + name] = kind == "string" ? Unescape(string.Concat(e.Nodes().Select(x => x is XText t ? t.Value : x.ToString()))) : e.Value.Trim();
            }
        }
        static string Unescape(string s)
        {
            if (s.Length > 1 && s[0] == '"' && s[^1] == '"') s = s.Substring(1, s.Length - 2);
            // Unlike Android's resource compiler, this neither collapses runs of whitespace nor
            // decodes unicode escapes.
            return s.Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\@", "@").Replace("\\?", "?");
        }

        internal static int Id(string kind, string name)
        {
            Load();
            return byName.TryGetValue(kind + "/" + name, out var id) || Refresh() && byName.TryGetValue(kind + "/" + name, out id) ? id : 0;
        }
        internal static string Name(string kind, int id)
        {
            Load();
            return byNumber.TryGetValue(kind + "/" + id, out var n) || Refresh() && byNumber.TryGetValue(kind + "/" + id, out n) ? n : null;
        }
        internal static string Value(string kind, int id)
        {
            var n = Name(kind, id);
            return n != null && Lookup(kind + "/" + n, out var v) ? (kind == "string" ? v : Resolve(v)) : null;
        }
        static bool Lookup(string key, out string v)
        {
            var lang = Android.Content.Res.Resources.App.Configuration.Locale?.Language;
            return lang != null && (values.TryGetValue(lang + ":" + key, out v) || lang == "he" && values.TryGetValue("iw:" + key, out v)) || values.TryGetValue(key, out v);
        }
        // "@+id/x", "@id/x", "@layout/x" ... -> number.
        internal static int Reference(string raw)
        {
            var (kind, name) = Split(raw);
            return kind == null ? 0 : Id(kind, name);
        }
        static (string, string) Split(string raw)
        {
            if (raw == null || raw.Length < 2 || raw[0] != '@') return (null, null);
            var s = raw.Substring(raw[1] == '+' ? 2 : 1);
            var i = s.IndexOf('/');
            if (i < 0) return (null, null);
            var kind = s.Substring(0, i); var colon = kind.IndexOf(':');
            return (colon >= 0 ? kind.Substring(colon + 1) : kind, s.Substring(i + 1));
        }
        // A literal stays as it is; a reference to a value resource becomes its value.
        internal static string Resolve(string raw)
        {
            var (kind, name) = Split(raw);
            if (kind == null) return raw;
            Load();
            if (raw.StartsWith("@android:")) return raw;
            return Lookup(kind + "/" + name, out var v) ? (kind == "string" ? v : Resolve(v)) : raw;
        }

        internal static int Color(int id)
        {
            if (id == Android.Resource.Color.White) return unchecked((int)0xFFFFFFFF);
            var v = Value("color", id) ?? throw new Android.Content.Res.Resources.NotFoundException("Color resource " + id);
            return ParseColor(v);
        }
        internal static int ParseColor(string raw)
        {
            var s = Resolve(raw);
            if (s == "@android:color/white") return unchecked((int)0xFFFFFFFF);
            if (s == "@android:color/black") return unchecked((int)0xFF000000);
            if (s.StartsWith("@android:color/transparent")) return 0;
            // Any other @android:color reference, or any value not starting with '#', gives 0
            // here, where Android resolves framework colors to their values.
            if (!s.StartsWith("#")) return 0;
            var h = s.Substring(1);
            if (h.Length == 3 || h.Length == 4) h = string.Concat(h.Select(c => new string(c, 2)));
            if (h.Length == 6) h = "FF" + h;
            return unchecked((int)uint.Parse(h, NumberStyles.HexNumber));
        }
        internal static float Dimension(int id)
        {
            var v = Value("dimen", id) ?? throw new Android.Content.Res.Resources.NotFoundException("Dimension resource " + id);
            return ParseDimension(v);
        }
        internal static float ParseDimension(string raw)
        {
            var s = Resolve(raw).Trim();
            int i = 0; while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.' || s[i] == '-')) i++;
            float n = float.Parse(s.Substring(0, i), CultureInfo.InvariantCulture);
            var m = DisplayMetrics.Screen;
            switch (s.Substring(i))
            {
                case "dp": case "dip": return n * m.Density;
                case "sp": return n * m.ScaledDensity;
                case "pt": return n * m.DensityDpi / 72f;
                // The units in and mm, which Android scales by the screen's dpi, reach this
                // default and are taken as plain pixels.
                default: return n;
            }
        }

        // Layout inflation: tag -> view class through its (Context, IAttributeSet) constructor; include and merge as Android does.
        internal static View Inflate(Context context, int layoutId, ViewGroup root, bool attachToRoot)
        {
            var name = Name("layout", layoutId) ?? throw new Android.Content.Res.Resources.NotFoundException("Layout resource " + layoutId);
            var xml = LoadLayout(name);
            var top = xml.Root;
            if (top.Name.LocalName == "merge")
            {
                // Android throws InflateException with this message, where this stub throws an
                // InvalidOperationException.
                if (root == null || !attachToRoot) throw new InvalidOperationException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                AddChildren(context, top, root);
                return root;
            }
            var view = Create(context, top);
            var lp = Params(root, top);
            if (view is ViewGroup g) AddChildren(context, top, g);
            if (root != null && attachToRoot) { root.AddView(view, lp); return root; }
            // With a null root the view still gets MarginLayoutParams here, where Android's
            // LayoutInflater leaves its layout params unset.
            view.LayoutParameters = lp;
            return view;
        }

        static XDocument LoadLayout(string name)
        {
            Load();
            if (!files.TryGetValue("res/layout/" + name + ".xml", out var open) && !(Refresh() && files.TryGetValue("res/layout/" + name + ".xml", out open))) throw new Android.Content.Res.Resources.NotFoundException("Layout file res/layout/" + name + ".xml");
            using (var s = open()) return XDocument.Load(s);
        }

        static ViewGroup.LayoutParams Params(ViewGroup parent, XElement e)
        {
            var a = new XmlAttributes(e);
            // A missing layout_width or layout_height becomes wrap_content here, where Android's
            // inflater throws a RuntimeException.
            int Size(string v) => v == null || v == "wrap_content" ? ViewGroup.LayoutParams.WrapContent : v == "match_parent" || v == "fill_parent" ? ViewGroup.LayoutParams.MatchParent : (int)ParseDimension(v);
            int w = Size(a.GetAttributeValue("layout_width")), h = Size(a.GetAttributeValue("layout_height"));
            return parent != null ? parent.GenerateLayoutParams(w, h) : new ViewGroup.MarginLayoutParams(w, h);
        }

        static void AddChildren(Context context, XElement parentXml, ViewGroup parent)
        {
            foreach (var e in parentXml.Elements())
            {
                var tag = e.Name.LocalName;
                // Skipped here, while in Android this tag makes its parent view request focus.
                if (tag == "requestFocus") continue;
                if (tag == "include")
                {
                    var layout = Split(new XmlAttributes(e).GetAttributeValue("layout")).Item2;
                    var inc = LoadLayout(layout).Root;
                    if (inc.Name.LocalName == "merge") { AddChildren(context, inc, parent); continue; }
                    var merged = new XElement(inc);
                    // Every attribute of the include tag is copied onto the included root, where
                    // Android applies only its id, visibility and layout_ attributes.
                    foreach (var at in e.Attributes().Where(x => x.Name.LocalName != "layout")) merged.SetAttributeValue(at.Name, at.Value);
                    AddElement(context, merged, parent);
                    continue;
                }
                AddElement(context, e, parent);
            }
        }
        static void AddElement(Context context, XElement e, ViewGroup parent)
        {
            var v = Create(context, e);
            var lp = Params(parent, e);
            if (v is ViewGroup g) AddChildren(context, e, g);
            parent.AddView(v, lp);
        }

        static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
        static View Create(Context context, XElement e)
        {
            var tag = e.Name.LocalName == "view" ? e.Attribute("class")?.Value : e.Name.LocalName;
            var type = ViewType(tag);
            // An unknown class is replaced by FrameLayout or View with a warning, where Android's
            // inflater throws an InflateException.
            if (type == null)
            {
                Android.App.AndroidHost.Log("W", "LayoutInflater", "unknown view class " + tag + ", using " + (e.HasElements ? "FrameLayout" : "View"));
                type = e.HasElements ? typeof(Android.Widget.FrameLayout) : typeof(View);
            }
            var ctor = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(Context), typeof(IAttributeSet) }, null)
                ?? throw new InvalidOperationException(type.FullName + " has no (Context, IAttributeSet) constructor");
            try { return (View)ctor.Invoke(new object[] { context, new XmlAttributes(e) }); }
            catch (TargetInvocationException x) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(x.InnerException).Throw(); throw; }
        }
        static Type ViewType(string tag)
        {
            lock (typeCache)
            {
                if (typeCache.TryGetValue(tag, out var t)) return t;
                var own = typeof(View).Assembly;
                if (!tag.Contains('.'))
                    t = own.GetType("Android.Widget." + tag) ?? own.GetType("Android.Views." + tag) ?? own.GetType("Android.Webkit." + tag);
                else
                {
                    var all = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException x) { return x.Types.Where(y => y != null); } })
                        .Where(x => typeof(View).IsAssignableFrom(x) && !x.IsAbstract).ToArray();
                    t = all.FirstOrDefault(x => string.Equals(x.FullName, tag, StringComparison.OrdinalIgnoreCase))
                        ?? all.FirstOrDefault(x => x.Name == tag.Substring(tag.LastIndexOf('.') + 1));
                }
                if (t != null && !typeof(View).IsAssignableFrom(t)) t = null;
                return typeCache[tag] = t;
            }
        }
    }

    // The XML attributes of one layout element, by local name (the namespace prefix is dropped).
    sealed class XmlAttributes : Java.Lang.Object, IAttributeSet
    {
        readonly List<XAttribute> attrs;
        public XmlAttributes(XElement e) { attrs = e.Attributes().Where(a => !a.IsNamespaceDeclaration).ToList(); }
        public int AttributeCount => attrs.Count;
        public string GetAttributeName(int index) => attrs[index].Name.LocalName;
        public string GetAttributeValue(int index) => attrs[index].Value;
        public string GetAttributeValue(string name) => attrs.FirstOrDefault(a => a.Name.LocalName == name)?.Value;
    }
}
