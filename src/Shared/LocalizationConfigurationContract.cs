namespace Shared
{
    /// <summary>
    /// Mockable contract object to implement LocalizationConfiguration through NewtonSoft.JSON.
    /// </summary>
     public class LocalizationConfigurationContract
    {
        /// <summary>
        /// Deserialized with Newtonsoft.Json; its fields map onto LocalizationConfiguration.
        /// </summary>
        public UnitOfMeasure weightUOM { get; set; }

        public string appSupportedCurrency { get; set; }
    }
}
