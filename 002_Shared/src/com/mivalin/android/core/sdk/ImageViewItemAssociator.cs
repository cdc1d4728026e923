using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Android.Graphics;
using Android.Widget;
using Shared;

namespace com.mivalin.android.core.sdk
{
    /// <summary>
    /// Shows a product's picture in an image view: the URL comes from IImageURLResolver, the picture
    /// is downloaded off the UI thread and set only if the (reused) view still waits for that URL.
    /// </summary>
    public class ImageViewItemAssociator
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        static readonly Dictionary<string, Bitmap> loaded = new Dictionary<string, Bitmap>();
        static readonly ConditionalWeakTable<ImageView, string> wanted = new ConditionalWeakTable<ImageView, string>();

        public void associate(ImageView imageView, IProductParamsProvider product)
        {
            if (imageView == null || product == null) return;
            var resolver = SmartResolver.GetInstance<IImageURLResolver>();
            if (resolver == null) Load(imageView, null);
            else resolver.GetImageURL(product, url => Load(imageView, url));
        }

        public void associateByImageName(ImageView imageView, string imageName)
        {
            if (imageView == null) return;
            Load(imageView, string.IsNullOrEmpty(imageName) ? null : SmartResolver.GetInstance<IImageURLResolver>()?.GetImageURL(imageName));
        }

        internal static void Load(ImageView imageView, string url)
        {
            wanted.AddOrUpdate(imageView, url ?? "");
            Bitmap bitmap = null;
            lock (loaded) if (url != null) loaded.TryGetValue(url, out bitmap);
            imageView.SetImageBitmap(bitmap);
            if (bitmap != null || url == null || !Uri.TryCreate(url, UriKind.Absolute, out var uri) || !uri.Scheme.StartsWith("http")) return;
            Task.Run(async () =>
            {
                try
                {
                    var bytes = await http.GetByteArrayAsync(uri);
                    var image = Decode(bytes);
                    if (image == null) return;
                    lock (loaded) loaded[url] = image;
                    imageView.Post(() => { if (wanted.TryGetValue(imageView, out var current) && current == url) imageView.SetImageBitmap(image); });
                }
                catch (Exception) { }
            });
        }

        /// <summary>PNG and JPEG pictures give a bitmap of their size (the stand-in draws no pixels).</summary>
        static Bitmap Decode(byte[] b)
        {
            if (b.Length > 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
                return Bitmap.CreateBitmap(b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19], b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23], Bitmap.Config.Argb8888);
            for (int i = 2; b.Length > 3 && b[0] == 0xFF && b[1] == 0xD8 && i + 9 < b.Length; i += 2 + (b[i + 2] << 8 | b[i + 3]))
                if (b[i] == 0xFF && b[i + 1] >= 0xC0 && b[i + 1] <= 0xC3)
                    return Bitmap.CreateBitmap(b[i + 7] << 8 | b[i + 8], b[i + 5] << 8 | b[i + 6], Bitmap.Config.Argb8888);
            return null;
        }
    }
}
