/*
 * Holds a settable SmartOrder and a settable count of validated carts.
 */
using Microsoft.Extensions.Configuration;
using MvvmCross;
using Shared.MivaLin;

namespace Shared
{
    public interface IOrderValidateModelInspector
    {
        SmartOrder Order { get; set; }

		int CartsValidated { get; set; }
    }
}
