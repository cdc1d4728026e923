/*
 * Maps department contracts to Department models one to one, copying id, name, saleable flag and
 * sequence unchanged. The list overload returns null for a null list and drops null entries, so
 * its result can be shorter than its input.
 */
using System;
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class DepartmentConverter
    {
        public List<Department> Convert(List<DepartmentContract> departmentContracts)
        {
            if (departmentContracts == null)
            {
                return null;
            }
            List<Department> departments = new List<Department>();
            foreach (DepartmentContract departmentContract in departmentContracts)
            {
                Department department = Convert(departmentContract);
                if (department != null)
                {
                    departments.Add(department);
                }
            }
            return departments;
        }

        public Department Convert(DepartmentContract departmentContract)
        {
            if (departmentContract == null)
            {
                return null;
            }
            // Fields are passed positionally in the order id, name, saleable, departmentSequence,
            // with no checks on their values.
            return new Department(departmentContract.id, departmentContract.name, departmentContract.saleable, departmentContract.departmentSequence);
        }
    }
}
