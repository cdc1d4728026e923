/*
 * Fetches the store activities for a user, sorts them by store name and publishes them to the
 * store activity model. It then picks a single-store or multi-store outcome from how many came
 * back. With skipErrorHandling set, network failures, warnings and errors are all swallowed
 * instead of reaching the base handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Shared.MivaLin.Model;
using MivaLin.ServiceAgent;

namespace Shared
{
    public class GetStoreActivetiesActionHandler : ActionHandlerBase, IGetStoreActivetiesActionHandler
    {
        private long userId;
        private bool skipErrorHandling = false;
        private bool isV4 = true;

        public void Initialize(long userId, bool skipErrorHandling = false, bool isV4 = true)
        {
            this.userId = userId;
            this.skipErrorHandling = skipErrorHandling;
            this.isV4 = isV4;
        }

        public async Task<ActionHandlerOutcome> ExecuteAsync()
        {
            IGetStoreActivetiesServiceAgent serviceAgent = SmartResolver.GetInstance<IGetStoreActivetiesServiceAgent>();
            // isV4 is handed to the agent unchanged; it defaults to true when Initialize is given
            // only a user id.
            serviceAgent.Initialize(userId: this.userId, isV4: this.isV4, callback);
            await ExecuteAsync(serviceAgent);
            return outcome;
        }

        protected override void handleNetworkException(SmartException smartException)
        {
            if (!skipErrorHandling)
            {
                base.handleNetworkException(smartException);
            }
        }

        protected override void ReportWarning(SmartWarning smartWarning)
        {
            if (!skipErrorHandling)
            {
                base.ReportWarning(smartWarning);
            }
        }

        protected override void ReportError(SmartException smartException)
        {
            if (!skipErrorHandling)
            {
                base.ReportError(smartException);
            }
        }

        private void callback(List<StoreActivity> storeActivities)
        {
            // A cancelled handler ignores the reply, leaving the model and the outcome untouched.
            if (canceled) return;

            // OrderBy sorts by store name; for example, stores named B, A, C are stored as A, B,
            // C.
            storeActivities = new List<StoreActivity>(storeActivities.OrderBy(Sa => Sa.store.name).ToArray());
            var storeActivityModel = SmartResolver.GetInstance<IStoreActivityModelInspector>();
            // The model is re-initialised before the new list is assigned.
            storeActivityModel.Initialize();
            storeActivityModel.StoreActivities = storeActivities;
            GenerateOutcome(storeActivities);
            }

        private void GenerateOutcome(List<StoreActivity> storeActivities)
        {
            // An empty list gives GetStoreActivityMultiStore, since only exactly one counts as
            // single.
            outcome = storeActivities.Count == 1 ? ActionHandlerOutcome.GetStoreActivitySingleStore : ActionHandlerOutcome.GetStoreActivityMultiStore;
        }
    }
}
