/*
 * Maps admin actions between the contract enum and the store model enum in both directions, with
 * fallbacks, so a round trip does not always return the starting value: ClientUnknown becomes
 * EnterOrder, which comes back as Enter.
 */
using Shared.MivaLin.Model.Store;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class AdminActionConverter
    {
        public AdminAction Convert(AdminActionContract adminActionContract)
        {
            // Only Edit becomes EditOrder; Enter, ClientUnknown and any unlisted value all become
            // EnterOrder.
            switch (adminActionContract)
            {
                case AdminActionContract.Edit:
                    return AdminAction.EditOrder;
                case AdminActionContract.Enter:
                case AdminActionContract.ClientUnknown:
                default:
                    return AdminAction.EnterOrder;
            }
        }

        public AdminActionContract Convert(AdminAction adminAction)
        {
            switch (adminAction)
            {
                case AdminAction.EnterOrder:
                    return AdminActionContract.Enter;
                case AdminAction.EditOrder:
                    return AdminActionContract.Edit;
                // Model values other than EnterOrder and EditOrder become ClientUnknown.
                default:
                    return AdminActionContract.ClientUnknown;
            }
        }
    }
}
