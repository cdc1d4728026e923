using Android.Graphics.Drawables;
using Android.Widget;
using Shared;

namespace com.mivalin.android.core.sdk
{
    /// <summary>
    /// Shows a product's picture in an image view: the picture's address comes from
    /// IImageURLResolver and the view gets a drawable for that address (none when there is no
    /// address). Pictures are not downloaded here; the drawable names the picture it stands for.
    /// </summary>
    public class ImageViewItemAssociator
    {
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

        static void Load(ImageView imageView, string url) =>
            imageView.Post(() => imageView.SetImageDrawable(string.IsNullOrEmpty(url) ? null : new AddressedDrawable(url)));

        class AddressedDrawable : Drawable
        {
            public AddressedDrawable(string url) { Name = url; }
        }
    }
}
