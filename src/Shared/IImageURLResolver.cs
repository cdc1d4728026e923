/*
 * Resolves an image URL either asynchronously from product parameters or directly from an image
 * name.
 */
using System;

namespace Shared
{
	public interface IImageURLResolver
    {
        void GetImageURL(IProductParamsProvider productParamsProvider, Action<string> completion);

        string GetImageURL(string imageName);
    }
}
