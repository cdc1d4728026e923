/*
 * Intervention result that carries a list of product scanning errors, written after the base
 * fields and read back in the same order.
 */
using System.Collections.Generic;
namespace Shared {
    public class ScanningErrorsInterventionResult : AbstractInterventionResult {

        public List<MivaLin.Model.ProductScanningError> productScanningErrors { get; set; }

        /// <summary>
        /// Leaves the list null; Deserialize fills it.
        /// </summary>
        public ScanningErrorsInterventionResult() { }

        /// <summary>
        /// Keeps the caller's list reference, so later changes to that list show up here.
        /// </summary>
        public ScanningErrorsInterventionResult(List<MivaLin.Model.ProductScanningError> productScanningErrors) {
            this.productScanningErrors = productScanningErrors;
        }

        public override void Serialize(ISerializer serializer, int flags) {
            base.Serialize(serializer, flags);
            serializer.WriteSerializableList<MivaLin.Model.ProductScanningError>(productScanningErrors, flags);
        }

        public override void Deserialize(IDeserializer deserializer) {
            base.Deserialize(deserializer);
            productScanningErrors = deserializer.ReadDeserializableList<MivaLin.Model.ProductScanningError>();
        }

    }
}
