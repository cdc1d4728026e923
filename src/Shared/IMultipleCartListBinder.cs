/*
 * Binder contract that takes a carts list source and, separately, a carts size holder for
 * scanned-cart binding.
 */
namespace Shared {
    public interface IMultipleCartListBinder {
        void BindCartsList(IMultipleCartsListSource source);
		void bindDidScanCart(IMultipleCartListSize multipleCartsRecyclerView);
	}
}
