/*
 * Three outcome levels, Ok 0, Warning 1 and Error 2, with no JSON attribute.
 */
using Newtonsoft.Json;
using JsonSubTypes;

namespace Shared
{
    public enum ResponseStatus
    { 
       Ok,
       Warning,
       Error
    }
}
