/*
 * Holds two callbacks that are fixed at construction and cannot be replaced later: one confirms a
 * Department with a double value, and one runs an action handler with a flag and an outcome
 * callback.
 */
using System;

namespace Shared
{
    public class DepartmentItemAction
    {
        public Action<Department, double> departmentOnConfirm { get; }
        public Action<IActionHandlerBase, bool, Action<ActionHandlerOutcome>> ExecuteActionHandlerAsync { get; }

        public DepartmentItemAction(Action<Department, double> departmentOnConfirm, Action<IActionHandlerBase, bool, Action<ActionHandlerOutcome>> executeActionHandlerAsync)
        {
            this.departmentOnConfirm = departmentOnConfirm;
            ExecuteActionHandlerAsync = executeActionHandlerAsync;
        }
    }
}
