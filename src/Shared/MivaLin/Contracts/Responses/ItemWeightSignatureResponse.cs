/*
 * Weight signature response typed on the signature header contract.
 */
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Responses
{
    public class ItemWeightSignatureResponse : ItemWeightSignatureResponseBase<ItemWeightSignatureHeaderContract>
    {
    }
}
