/*
 * Validator result contract that adds no fields to its base class.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Shared.MivaLin.Contracts.Model
{
    public class MissingValidatorResultContract : ValidatorResultContract
    {
    }
}
