/*
 * Validator result subtype that adds no fields and reuses the base serialization unchanged.
 */
namespace Shared.MivaLin.Model
{
    public class TrustLevelValidatorResult : ValidatorResult
    {
        public TrustLevelValidatorResult() {}
    }
}
