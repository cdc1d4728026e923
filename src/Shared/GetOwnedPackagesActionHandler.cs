using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared
{
    /// <summary>
    /// Fetches the packages the shopper owns in a store and keeps them as the known items of the
    /// transaction; errors go to the error callback instead of a popup.
    /// </summary>
    public class GetOwnedPackagesActionHandler : ActionHandlerBase, IGetOwnedPackagesActionHandler
    {
        private long storeId;
        private Action<SmartException> errorCallback;

        public void Initialize(long storeId, Action<SmartException> errorCallback)
        {
            this.storeId = storeId;
            this.errorCallback = errorCallback;
        }

        public async Task<ActionHandlerOutcome> ExecuteAsync()
        {
            var serviceAgent = SmartResolver.GetInstance<IGetOwnedPackagesServiceAgent>();
            serviceAgent.Initialize(storeId, callback);
            await ExecuteAsync(serviceAgent);
            return outcome;
        }

        private void callback(List<ScannedItem> packages)
        {
            SmartResolver.GetInstance<ITransactionLifecycleManager>().SetKnownScannedItems(packages);
            outcome = ActionHandlerOutcome.Success;
        }

        protected override void ReportError(SmartException smartException)
        {
            errorCallback?.Invoke(smartException);
        }
    }
}
