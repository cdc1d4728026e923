/*
 * Builds product image URLs by appending a barcode or image name plus ".png" to the images bucket
 * prefix read from the configuration flags.
 */
using System;

namespace Shared
{
    public class ImageUrlResolverByBarcodeGoogleStorage : IImageURLResolver
    {
        public virtual void GetImageURL(IProductParamsProvider productParamsProvider, Action<String> completion)
        {
            // Prefers the scanned barcode and falls back to the product's own barcode.
            var barcode = productParamsProvider.getScannedBarcode() != null ? productParamsProvider.getScannedBarcode() : productParamsProvider.getBarcode();
            var imageUrl = getBucketUrl(barcode + ".png");
            // If prefixing left the file name unchanged, the callback gets null rather than a bare
            // file name.
            if(imageUrl == barcode + ".png")
            {
                completion(null);
                return;
            }
            completion(imageUrl);
        }

        public String GetImageURL(String imageName)
        {
            return getBucketUrl(imageName + ".png");
        }

        private string getBucketUrl(string suffix)
        {
            return SmartResolver.GetInstance<IConfigurationFlag>().ImagesBucket() + suffix;
        }
    }
}
