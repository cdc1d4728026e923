using System.Collections.Generic;
using Shared.MivaLin;
using Shared.MivaLin.Model;

namespace Shared
{
    public interface IMultipleCartListSize
    {
        bool HasCarts { get; set; }
	}

    public interface IMultipleCartsListSource
    {
        List<MultipleCartsRow> Carts { get; set; }
    }

    /// <summary>
    /// Declares the same Carts and HasCarts members as the two interfaces above without extending
    /// them.
    /// </summary>
    public interface IMultipleCartsModelInspector
    {
        bool IsFullRow { get; set; }
		List<MultipleCartsRow> Carts { get; set; }
		bool HasCarts { get; set; }
	}
}
