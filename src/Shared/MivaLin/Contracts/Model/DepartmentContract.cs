/*
 * Describes a department by id and name, with a saleable flag and a sequence number.
 */
namespace Shared.MivaLin.Contracts.Model{
public class DepartmentContract {
public long id { get; set; }
public string name { get; set; }
public bool saleable { get; set; }
public long departmentSequence { get; set; }

public DepartmentContract(){ }
}
}
