// Stands in for Android.Webkit and the SDKs that can't be had: Scandit barcode picker, ZXing.Mobile writer, CrashlyticsKit.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;

namespace Android.Webkit
{
    public interface IWebResourceRequest : Android.Runtime.IJavaObject { Android.Net.Uri Url { get; } }
    public class WebSettings : Java.Lang.Object
    {
        public enum RenderPriority { Normal = 0, High = 1, Low = 2 }
        public bool BuiltInZoomControls { get; set; }
        public bool LoadWithOverviewMode { get; set; }
        public bool UseWideViewPort { get; set; }
        public bool JavaScriptEnabled { get; set; }
        public void SetRenderPriority(RenderPriority priority) { }
    }
    public class WebViewClient : Java.Lang.Object
    {
        public WebViewClient() { }
        public virtual void OnPageStarted(WebView view, string url, Bitmap favicon) { }
        public virtual void OnPageFinished(WebView view, string url) { }
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;
        public virtual bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request) => ShouldOverrideUrlLoading(view, request.Url?.ToString());
    }
    // Loads nothing: the page counts as started and finished, and the host shows its address.
    public class WebView : Android.Widget.FrameLayout
    {
        public WebView(Context context) : base(context) { }
        public WebView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public WebSettings Settings { get; } = new WebSettings();
        public string Url { get; private set; }
        WebViewClient client;
        public void SetWebViewClient(WebViewClient c) => client = c;
        public void LoadUrl(string url)
        {
            if (client != null && Url != null && client.ShouldOverrideUrlLoading(this, new Request(url))) return;
            Url = url;
            client?.OnPageStarted(this, url, null);
            Post(() => client?.OnPageFinished(this, url));
        }
        internal override string HostText => Url;
        sealed class Request : Java.Lang.Object, IWebResourceRequest { public Request(string url) { Url = Android.Net.Uri.Parse(url); } public Android.Net.Uri Url { get; } }
    }
}

namespace ScanditBarcodePicker.Android
{
    using ScanditBarcodePicker.Android.Recognition;

    public static class ScanditLicense
    {
        // Kept as given; the stand-in checks nothing with it.
        public static string AppKey { get; set; }
    }

    public interface IOnScanListener : global::Android.Runtime.IJavaObject { void DidScan(IScanSession session); }
    public interface IScanSession : global::Android.Runtime.IJavaObject { IList<Barcode> NewlyRecognizedCodes { get; } }
    sealed class ScanSession : Java.Lang.Object, IScanSession { public IList<Barcode> NewlyRecognizedCodes { get; } = new List<Barcode>(); }

    public class ScanOverlay : Java.Lang.Object
    {
        public bool TorchEnabled { get; private set; }
        public void SetTorchEnabled(bool enabled) => TorchEnabled = enabled;
        /// <summary>
        /// This stub ignores the size, so the viewfinder does not change; in the Scandit picker it
        /// sets the viewfinder's size relative to the picker.
        /// </summary>
        public void SetViewfinderDimension(float x, float y, float width, float height) { }
        public void SetGuiStyle(int guiStyle) { }
    }

    public class ScanSettings : Java.Lang.Object
    {
        ScanSettings() { }
        public static ScanSettings Create() => new ScanSettings();
        internal readonly Dictionary<int, SymbologySettings> Symbologies = new Dictionary<int, SymbologySettings>();
        public bool RestrictedAreaScanningEnabled { get; set; }
        /// <summary>
        /// This stub drops the area, and Deliver never checks it; Scandit limits decoding to this
        /// area when RestrictedAreaScanningEnabled is set.
        /// </summary>
        public void SetActiveScanningArea(int orientation, RectF area) { }
        public SymbologySettings GetSymbologySettings(int symbology) => Symbologies.TryGetValue(symbology, out var s) ? s : Symbologies[symbology] = new SymbologySettings();
        public void SetSymbologyEnabled(int symbology, bool enabled) => GetSymbologySettings(symbology).Enabled = enabled;
    }

    // The camera view. The host's Scan hands a barcode to the picker that is scanning (started, not paused).
    public class BarcodePicker : global::Android.Widget.RelativeLayout
    {
        internal static BarcodePicker Active;
        public BarcodePicker(Context context) : base(context) { }
        public ScanOverlay OverlayView { get; } = new ScanOverlay();
        ScanSettings settings;
        IOnScanListener listener;
        bool scanning, paused;
        public void ApplyScanSettings(ScanSettings s) => settings = s;
        public void SetOnScanListener(IOnScanListener l) => listener = l;
        public void StartScanning() { scanning = true; paused = false; Active = this; }
        public void StopScanning() { scanning = false; if (Active == this) Active = null; }
        public void PauseScanning() => paused = true;
        public void ResumeScanning() { if (scanning) { paused = false; Active = this; } }
        internal override string HostState => Join(base.HostState, scanning && !paused ? "scanning" : "not scanning");

        // Returns false if the picker would not read it (not scanning, or the symbology is not enabled). With no symbology
        // named, the label is of the kind the data suggests if that is enabled, else Code 128, else QR, else the first kind enabled.
        internal bool Deliver(string data, string symbology)
        {
            if (!scanning || paused || listener == null) return false;
            int code = Barcode.Guess(data, symbology);
            bool Enabled(int c) => settings == null || settings.Symbologies.TryGetValue(c, out var s) && s.Enabled;
            if (!Enabled(code) && symbology == null)
                foreach (var c in new[] { Barcode.SymbologyCode128, Barcode.SymbologyQr }.Concat(settings.Symbologies.Keys)) if (Enabled(c)) { code = c; break; }
            if (!Enabled(code)) return false;
            var session = new ScanSession();
            session.NewlyRecognizedCodes.Add(new Barcode(data, code));
            listener.DidScan(session);
            return true;
        }
    }
}

namespace ScanditBarcodePicker.Android.Recognition
{
    public class SymbologySettings : Java.Lang.Object
    {
        internal bool Enabled;
        public short[] ActiveSymbolCounts { get; private set; }
        /// <summary>
        /// The counts are only stored, and Deliver accepts data of any length; Scandit reads only
        /// codes whose symbol count is in this set.
        /// </summary>
        public void SetActiveSymbolCounts(short[] counts) => ActiveSymbolCounts = counts;
    }

    public class Barcode : Java.Lang.Object
    {
        public const int SymbologyEan13 = 1, SymbologyUpce = 2, SymbologyEan8 = 4, SymbologyUpca = 8, SymbologyCode128 = 16, SymbologyInterleaved2Of5 = 32,
            SymbologyQr = 64, SymbologyDataMatrix = 128, SymbologyPdf417 = 256, SymbologyGs1Databar = 512, SymbologyGs1DatabarExpanded = 1024, SymbologyGs1DatabarLimited = 2048;
        internal Barcode(string data, int symbology) { Data = data; Symbology = symbology; }
        public string Data { get; }
        public int Symbology { get; }
        static readonly Dictionary<string, int> names = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase)
        {
            ["ean13"] = SymbologyEan13, ["upce"] = SymbologyUpce, ["ean8"] = SymbologyEan8, ["upca"] = SymbologyUpca, ["code128"] = SymbologyCode128, ["itf"] = SymbologyInterleaved2Of5,
            ["qr"] = SymbologyQr, ["datamatrix"] = SymbologyDataMatrix, ["pdf417"] = SymbologyPdf417, ["databar"] = SymbologyGs1Databar, ["databar-expanded"] = SymbologyGs1DatabarExpanded, ["databar-limited"] = SymbologyGs1DatabarLimited
        };
        // A named symbology, or the one the digits suggest (13 -> EAN-13, 8 -> EAN-8, 12 -> UPC-A, else Code 128).
        internal static int Guess(string data, string symbology)
        {
            if (symbology != null) return names.TryGetValue(symbology, out var c) ? c : throw new ArgumentException("unknown symbology " + symbology);
            bool digits = data.Length > 0 && data.TrimStart('0', '1', '2', '3', '4', '5', '6', '7', '8', '9').Length == 0;
            return !digits ? SymbologyCode128 : data.Length == 13 ? SymbologyEan13 : data.Length == 8 ? SymbologyEan8 : data.Length == 12 ? SymbologyUpca : SymbologyCode128;
        }
    }
}

namespace ZXing.Mobile
{
    // ZXing.Net encodes; the bit matrix becomes a black-and-white stand-in Bitmap.
    public class BarcodeWriter : ZXing.BarcodeWriter<Bitmap>
    {
        public BarcodeWriter() { Renderer = new BitmapRenderer(); }
    }
    public class BitmapRenderer : ZXing.Rendering.IBarcodeRenderer<Bitmap>
    {
        public Bitmap Render(ZXing.Common.BitMatrix matrix, ZXing.BarcodeFormat format, string content) => Render(matrix, format, content, null);
        public Bitmap Render(ZXing.Common.BitMatrix matrix, ZXing.BarcodeFormat format, string content, ZXing.Common.EncodingOptions options)
        {
            var b = Bitmap.CreateBitmap(matrix.Width, matrix.Height, Bitmap.Config.Argb8888);
            for (int y = 0; y < matrix.Height; y++)
                for (int x = 0; x < matrix.Width; x++) b.SetPixel(x, y, matrix[x, y] ? Color.Black.ToArgb() : Color.White.ToArgb());
            return b;
        }
    }
}

namespace CrashlyticsKit
{
    // Crash reporting: the app only imports the namespace.
    public static class Crashlytics { }
}
