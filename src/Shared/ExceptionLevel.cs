/*
 * Lists six levels for classifying an exception, from Error to Critical.
 */
namespace Shared
{
    public enum ExceptionLevel
    {
        Error, Warning, Info, Approve, Password, Critical
    }
}
