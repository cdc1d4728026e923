/*
 * Display settings for one row of a multiple-carts list: an image resource, flags for
 * highlighting, checkmark, row number and image centring, and a cart id.
 */
namespace Shared.MivaLin.Model
{
    public class MultipleCartsRow
    {
        public string imageResource { get; private set; }
        public bool highlighted { get; private set; }
        public bool showCheckmark { get; private set; }
        public bool showRowNumber { get; private set; }
        public bool centerCartImage { get; private set; }
        public string cartId { get; private set; }

        /// <summary>
        /// Only imageResource is required. The flags default to false except centerCartImage, which
        /// defaults to true, and cartId defaults to an empty string rather than null.
        /// </summary>
        public MultipleCartsRow(string imageResource,
                 bool highlighted = false,
                 bool showCheckmark = false,
                 bool showRowNumber = false,
                 bool centerCartImage = true,
                 string cartId = "")
        {
            this.imageResource = imageResource;
            this.highlighted = highlighted;
            this.showCheckmark = showCheckmark;
            this.showRowNumber = showRowNumber;
            this.centerCartImage = centerCartImage;
            this.cartId = cartId;
        }
    }
}
