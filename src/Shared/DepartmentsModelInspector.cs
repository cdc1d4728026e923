/*
 * Holds the full department list and exposes only the saleable ones, sorted, to bindings. The
 * whole list is written and read back through the lifecycle save and restore hooks.
 */
using System;
using System.Collections.Generic;

namespace Shared
{
    public class DepartmentsModelInspector : BaseLifecycleModelInspector, IDepartmentsModelInspector
    {
        public List<Department> _allDepartments = new List<Department>();

        /// <summary>
        /// The getter builds a new filtered and sorted list on every read, so edits to the returned
        /// list never reach _allDepartments. The setter replaces the whole list, unsaleable
        /// departments included, and raises the change notification.
        /// </summary>
        public List<Department> SaleableDepartments {
            get {
                List<Department> saleableDepartments = new List<Department>();
                foreach (Department dept in _allDepartments)
                {
                    if (dept.saleable)
                        saleableDepartments.Add(dept);
                }
                // Sorts with Department's default comparer.
                saleableDepartments.Sort();
                return saleableDepartments;
            }
            set {
                _allDepartments = value;
                RaisePropertyChanged(() => SaleableDepartments);
            }
        }

        public override void Clear()
        {
            base.Clear();
            _allDepartments = null;
        }

        #region ISavedStateOwner
        protected override void OnSaveState(ISerializer serializer, int flags)
        {
            serializer.WriteSerializableList(_allDepartments, flags);
        }

        protected override void OnRestoreState(IDeserializer deserializer)
        {
            _allDepartments = deserializer.ReadDeserializableList<Department>();
        }
        #endregion
    }
}
