/*
 * An Item subtype that adds no fields or behaviour of its own. Both constructors pass straight
 * through to Item, so serialization, the weight-signature accessors and the id and barcode
 * accessors all come from the base class. Only its runtime type separates it from a plain Item.
 */
using System.Collections.Generic;

namespace Shared
{
    public class DepartmentItem : Item
    {
        public DepartmentItem() : base()
        {

        }

        /// <summary>
        /// Passes every argument to the Item constructor unchanged and in the same order. The fully
        /// qualified extender list type names the same ItemDataExtender that Item takes, so image
        /// and lastWeight stay unset, just as they do in the base.
        /// </summary>
        public DepartmentItem(string id, string name, string description, string barcode, string type,
                                      double price, bool isOwn, List<Shared.MivaLin.Model.ItemDataExtender> dataExtenders,
                                      List<WeightSignatureDataExtender> signatureDataExtenders, WeightSignatureDataExtender weightSignature,
                                      List<ItemIdentifier> additionalIdentifiers, List<Promotion> promotions) : base(id, name, description, barcode,
                                                                                                                     type, price, isOwn, dataExtenders,
                                                                                                                     signatureDataExtenders, weightSignature,
                                                                                                                     additionalIdentifiers, promotions)
        {
        }
    }
}
