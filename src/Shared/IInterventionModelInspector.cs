/*
 * Keeps a read-only count of unapproved interventions that is calculated from a given order and
 * can be cleared.
 */
using Shared.MivaLin.Model;
using Shared.MivaLin;

namespace Shared
{
	public interface IInterventionModelInspector
	{
		int UnapprovedInterventionCount { get; }

		void CalculateUnapprovedInterventionCount(SmartOrder order);

		void Clear();
	}
}
