/*
 * Holds a single settable SmartOrder.
 */
using MvvmCross;
using Shared.MivaLin;

namespace Shared
{
    public interface IOrderRecoveryModelInspector
    {
        SmartOrder Order { get; set; }
	}
}
