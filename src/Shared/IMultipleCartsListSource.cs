/*
 * Two small contracts: one holds a flag for whether any carts exist, and the other holds the list
 * of cart rows.
 */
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
}
