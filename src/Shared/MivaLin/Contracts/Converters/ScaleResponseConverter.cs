/*
 * Converts a scale response, which carries only an error, between its contract and domain forms.
 * The error is delegated to ScaleErrorConverter.
 */
using System;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class ScaleResponseConverter
    {
        /// <summary>
        /// Created once in the constructor and reused by both directions.
        /// </summary>
        private ScaleErrorConverter scaleErrorConverter;

        public ScaleResponseConverter()
        {
            this.scaleErrorConverter = new ScaleErrorConverter();
        }

        public ScaleResponse Convert(ScaleResponseContract scaleResponseContract)
        {
            if(scaleResponseContract == null)
            {
                return null;
            }

            // The response is rebuilt around the mapped error. Null-versus-value handling for the
            // error is left to whichever ScaleErrorConverter overload matches its type.
            var scaleResponse = new ScaleResponse
            (
                scaleErrorConverter.Convert(scaleResponseContract.error)
            );

            return scaleResponse;
        }

        public ScaleResponseContract Convert(ScaleResponse scaleResponse)
        {
            if(scaleResponse == null)
            {
                return null;
            }

            var scaleResponseContract = new ScaleResponseContract
            (
                scaleErrorConverter.Convert(scaleResponse.error)
            );

            return scaleResponseContract;
        }
    }
}
