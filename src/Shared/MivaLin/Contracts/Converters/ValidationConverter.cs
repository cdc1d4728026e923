/*
 * Builds a domain Validation from a ValidationContract, in one direction only. Both of its parts
 * go through one ValidationDetailsConverter, and building this class builds that whole chain of
 * converters.
 */
using System;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class ValidationConverter
    {
        private ValidationDetailsConverter validationDetailsConverter;

        public ValidationConverter()
        {
            this.validationDetailsConverter = new ValidationDetailsConverter();
        }

        public Validation Convert(ValidationContract validationContract)
        {
            if(validationContract == null)
            {
                return null;
            }

            // details and lastValidation each go through the overload that matches their type. A
            // null part stays null, since every contract overload there returns null for null.
            var validation = new Validation
            (
                validationDetailsConverter.Convert(validationContract.details),
                validationDetailsConverter.Convert(validationContract.lastValidation)
            );

            return validation;
        }
    }
}
