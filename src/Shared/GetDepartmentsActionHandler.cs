/*
 * Loads the saleable departments through the get-departments service agent and stores them in the
 * departments model inspector. Initialize resolves that inspector and must run before
 * ExecuteAsync, since the callback writes to it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared
{
    public class GetDepartmentsActionHandler : ActionHandlerBase, IGetDepartmentsActionHandler
    {
        /// ===================================================   Create ==================================
        /// ===============================================================================================
        private IDepartmentsModelInspector modelInspector;

        public void Initialize()
        {
            modelInspector = SmartResolver.GetInstance<IDepartmentsModelInspector>();
        }

        public async Task<ActionHandlerOutcome> ExecuteAsync()
        {
            IGetDepartmentsServiceAgent serviceAgent = SmartResolver.GetInstance<IGetDepartmentsServiceAgent>();
            serviceAgent.Initialize(this.callback);
            await ExecuteAsync(serviceAgent);
            return outcome;
        }

        private void callback(List<Department> departments)
        {
            // The list replaces the inspector's SaleableDepartments as received, with no sorting
            // or filtering, and only then is the outcome set to Success.
            modelInspector.SaleableDepartments = departments;
            generateOutcome();
        }

        private void generateOutcome()
        {
            outcome = ActionHandlerOutcome.Success;
        }
    }
}
