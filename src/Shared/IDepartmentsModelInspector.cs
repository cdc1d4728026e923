/*
 * Lifecycle model contract that holds a settable list of saleable departments.
 */
namespace Shared
{
	using System.Collections.Generic;

	public interface IDepartmentsModelInspector : IBaseLifecycleModelInspector
	{
		List<Department> SaleableDepartments { get; set; }
	}
}
