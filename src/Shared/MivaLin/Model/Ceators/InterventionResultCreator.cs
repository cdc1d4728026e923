/*
 * Deserialization factory that turns a Type.FullName string into a new, empty intervention result
 * of that type. The name-to-constructor map is rebuilt on each Create call and holds fifteen
 * entries, including AbstractInterventionResult itself.
 */
using System;
using System.Collections.Generic;
using Shared;

namespace Shared.MivaLin.Model.Ceators
{
    public class InterventionResultCreator : IDeserializableCreator<AbstractInterventionResult>
    {
        public virtual IDeserializable<AbstractInterventionResult> Create(string className)
        {
            // Keys come from typeof(...).FullName, so className must be the namespace-qualified
            // name. A result type without an entry here gets the AbstractInterventionResult
            // fallback instead of its own class.
            var creatorsMap = new Dictionary<string, Func<AbstractInterventionResult>>
            {
                { typeof(MessageInterventionResult).FullName, () => new MessageInterventionResult()},
                { typeof(AgeRestrictionApprovalInterventionResult).FullName, () => new AgeRestrictionApprovalInterventionResult()},
                { typeof(PackageInterventionResult).FullName, () => new PackageInterventionResult()},
                { typeof(OperatorApprovalInterventionResult).FullName, () => new OperatorApprovalInterventionResult()},
                { typeof(SecurityTagRemovalInterventionResult).FullName, () => new SecurityTagRemovalInterventionResult()},
                { typeof(ItemNotFoundInterventionResult).FullName, () => new ItemNotFoundInterventionResult()},
                { typeof(CustomerNotFoundInterventionResult).FullName, () => new CustomerNotFoundInterventionResult()},
                { typeof(ItemUnknownErrorInterventionResult).FullName, () => new ItemUnknownErrorInterventionResult()},
                { typeof(ProblematicItemsInterventionResult).FullName, () => new ProblematicItemsInterventionResult()},
                { typeof(NotificationInterventionResult).FullName, () => new NotificationInterventionResult()},
                { typeof(ItemExpiredInterventionResult).FullName, () => new ItemExpiredInterventionResult()},
                { typeof(TrackedShopperInterventionResult).FullName, () => new TrackedShopperInterventionResult()},
                { typeof(RiskyItemApprovalInterventionResult).FullName, () => new RiskyItemApprovalInterventionResult()},
                { typeof(AbstractInterventionResult).FullName, () => new AbstractInterventionResult()},
                { typeof(ScanningErrorsInterventionResult).FullName, () => new ScanningErrorsInterventionResult()},
            };

            // ContainsKey throws on a null className.
            if (creatorsMap.ContainsKey(className))
                return creatorsMap[className]();

            // Any other name yields a plain AbstractInterventionResult, the same object its own
            // map entry produces.
            return new AbstractInterventionResult();
        }
    }
}
