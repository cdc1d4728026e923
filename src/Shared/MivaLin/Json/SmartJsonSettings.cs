/*
 * Builds the Newtonsoft.Json settings used for contract serialization and adds two JsonSubTypes
 * converters, so abstract result contracts round-trip as their concrete types. Each converter
 * reads the "@c" property of an incoming object and maps that string to a registered subtype. On
 * output it writes the same property.
 */
using Newtonsoft.Json;
using Shared.MivaLin.Contracts.Model;
using JsonSubTypes;

namespace Shared.MivaLin.Json
{
    public class SmartJsonSettings : IJsonSettings
    {
        public SmartJsonSettings()
        {
            
        }

        /// <summary>
        /// Virtual so a subclass can start from these settings and add more converters. Each call
        /// builds a new settings instance.
        /// </summary>
        public virtual JsonSerializerSettings getSettings()
        {
            var settings = new JsonSerializerSettings();
            settings.Converters.Add(createInterventionSettings());
            settings.Converters.Add(createValidatorResultSettings());
            return settings;
        }

        Newtonsoft.Json.JsonConverter createInterventionSettings()
        {
            // Maps the two intervention result discriminators. A new intervention contract needs
            // its own RegisterSubtype entry here to deserialize as that type.
            return JsonSubtypesConverterBuilder
                .Of(typeof(AbstractInterventionResultContract), "@c")
                .RegisterSubtype(typeof(AgeRestrictionApprovalInterventionResultContract), ".AgeRestrictionApprovalInterventionResult")
                .RegisterSubtype(typeof(ScanningErrorsInterventionResultContract), ".ScanningErrorsInterventionResult")
                .SerializeDiscriminatorProperty()    // ask the converter to serialize the type property
                .Build();
        }

        Newtonsoft.Json.JsonConverter createValidatorResultSettings()
        {
            // Uses the same "@c" property name as the intervention converter. Each converter is
            // built for its own base type, so the shared name does not clash.
            return JsonSubtypesConverterBuilder
                .Of(typeof(ValidatorResultContract), "@c")
                .RegisterSubtype(typeof(GaussianValidatorResultContract), ".GaussianValidatorResult")
                .RegisterSubtype(typeof(MissingValidatorResultContract), ".MissingValidatorResult")
                .RegisterSubtype(typeof(ShoppingPatternsValidatorResultContract), ".ShoppingPatternsValidatorResult")
                .RegisterSubtype(typeof(TrustLevelValidatorResultContract), ".TrustLevelValidatorResult")
                .RegisterSubtype(typeof(WeightDataExtenderValidatorResultContract), ".WeightDataExtenderValidatorResult")
                .SerializeDiscriminatorProperty()    // ask the converter to serialize the type property
                .Build();
        }
    }
}
