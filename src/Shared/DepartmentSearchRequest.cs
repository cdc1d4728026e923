/*
 * Request type with no fields or state, so its instances carry no values.
 */
namespace Shared
{
    public class DepartmentSearchRequest
    {
        public DepartmentSearchRequest()
        {
        }
    }
}
