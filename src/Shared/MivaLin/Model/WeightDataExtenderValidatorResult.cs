namespace Shared.MivaLin.Model
{
    /// <summary>
    /// Adds no fields beyond the base result.
    /// </summary>
    public class WeightDataExtenderValidatorResult : ValidatorResult
    {
        public WeightDataExtenderValidatorResult() {}
    }
}
