/*
 * Turns intervention result contracts into model results. The single-item Convert picks a concrete
 * subclass by the contract's name string. An empty or unrecognized name falls back to a plain
 * AbstractInterventionResult. It then copies the common fields onto whichever object was created
 * and converts scanned items through one shared ScannedItemsConverter. The list overload returns
 * null for a null list and drops null entries.
 */
using System;
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class InterventionResultConverter
    {
        /// <summary>
        /// Created once in the constructor and reused for every result this instance converts.
        /// </summary>
        private ScannedItemsConverter scannedItemsConverter;

        public InterventionResultConverter()
        {
            scannedItemsConverter = new ScannedItemsConverter();
        }

        public List<AbstractInterventionResult> Convert(List<AbstractInterventionResultContract> interventionResultContracts)
        {
            if(interventionResultContracts == null)
            {
                return null;
            }

            List<AbstractInterventionResult> interventionResults = new List<AbstractInterventionResult>();

            foreach(AbstractInterventionResultContract interventionResultContract in interventionResultContracts)
            {
                AbstractInterventionResult interventionResult = Convert(interventionResultContract);
                if(interventionResult != null)
                {
                    interventionResults.Add(interventionResult);
                }
            }

            return interventionResults;
        }

        public AbstractInterventionResult Convert(AbstractInterventionResultContract interventionResultContract)
        {
            if(interventionResultContract == null)
            {
                return null;
            }

            string interventionName = interventionResultContract.name;
            // This default is kept when the name is null, empty or matches no case below. The
            // common fields are still copied onto it, so an unknown name yields a base result
            // rather than null.
            AbstractInterventionResult interventionResult = new AbstractInterventionResult();
            if (!string.IsNullOrEmpty(interventionName))
            {
                // Names are compared by exact, case-sensitive string equality.
                switch (interventionName)
                {
                    case "PackageInterventionResult":
                        interventionResult = new PackageInterventionResult();
                        break;
                    case "OperatorApprovalInterventionResult":
                        interventionResult = new OperatorApprovalInterventionResult();
                        break;
                    case "AgeRestrictionApprovalInterventionResult":
                        // Only the age-restriction and scanning-error cases read data from a
                        // derived contract type, which they reach through an as-cast. The other
                        // cases use parameterless constructors.
                        interventionResult = new AgeRestrictionApprovalInterventionResult((interventionResultContract as AgeRestrictionApprovalInterventionResultContract).age);
                        break;
                    case "SecurityTagRemovalInterventionResult":
                        interventionResult = new SecurityTagRemovalInterventionResult();
                        break;
                    case "ItemNotFoundInterventionResult":
                        interventionResult = new ItemNotFoundInterventionResult();
                        break;
                    case "CustomerNotFoundInterventionResult":
                        interventionResult = new CustomerNotFoundInterventionResult();
                        break;
                    case "ItemUnknownErrorInterventionResult":
                        interventionResult = new ItemUnknownErrorInterventionResult();
                        break;
                    case "ProblematicItemsInterventionResult":
                        interventionResult = new ProblematicItemsInterventionResult();
                        break;
                    case "NotificationInterventionResult":
                        interventionResult = new NotificationInterventionResult();
                        break;
                    case "ItemExpiredInterventionResult":
                        interventionResult = new ItemExpiredInterventionResult();
                        break;
                    case "TrackedShopperInterventionResult":
                        interventionResult = new TrackedShopperInterventionResult();
                        break;
                    case "RiskyItemApprovalInterventionResult":
                        interventionResult = new RiskyItemApprovalInterventionResult();
                        break;
                    case "ScanningErrorsInterventionResult":
                        {
                            ProductScanningErrorConverter productScanningErrorConverter = new ProductScanningErrorConverter();
                            List<ProductScanningError> productScanningErrors = new List<ProductScanningError>();
                            // Each product scanning error is converted in list order and added
                            // exactly as the converter returns it.
                            foreach (ProductScanningErrorContract productScanningErrorContract in (interventionResultContract as ScanningErrorsInterventionResultContract).productScanningErrors)
                            {
                                productScanningErrors.Add(productScanningErrorConverter.Convert(productScanningErrorContract));
                            }

                            ScanningErrorItemsToScannedItemsConverter converter = new ScanningErrorItemsToScannedItemsConverter();
                            // Replaces the contract's own scannedItems with items rebuilt from the
                            // scanning errors, which changes the input object. This must happen
                            // before the common-field copy below, so that the copy converts the
                            // rebuilt items.
                            interventionResultContract.scannedItems = converter.Convert(productScanningErrors);
                            interventionResult = new ScanningErrorsInterventionResult(productScanningErrors);
                            break;
                        }
                }
            }

            // The name is stored exactly as received, even on the fallback base type.
            interventionResult.name = interventionResultContract.name;
            interventionResult.id = interventionResultContract.id;
            interventionResult.approved = interventionResultContract.approved;
            interventionResult.approverId = interventionResultContract.approverId;
            interventionResult.message = interventionResultContract.message;
            interventionResult.orderId = interventionResultContract.orderId;
            // Converted through the shared ScannedItemsConverter, and a null list stays null.
            interventionResult.scannedItems = scannedItemsConverter.Convert(interventionResultContract.scannedItems);
            interventionResult.arguments = interventionResultContract.arguments;
            interventionResult.approvalRequired = interventionResultContract.approvalRequired;
            interventionResult.triggered = interventionResultContract.triggered;

            return interventionResult;
        }
    }
}
