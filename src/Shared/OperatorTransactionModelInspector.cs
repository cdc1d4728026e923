/*
 * Operator-side transaction inspector. Its UI-flag properties are fixed constants whose setters
 * discard values. The base class still writes and reads those flags in saved state, but restoring
 * cannot change them. Saved state extends the base with the edit-mode, validation-override,
 * departments and linked-item-barcode inspectors, read back in the same sequence.
 */
namespace Shared {
    public class OperatorTransactionModelInspector : TransactionModelInspectorBase, IOperatorTransactionModelInspector {

        #region Model

        private IEditModeModelInspector editModeModelInspector = SmartResolver.GetInstance<IEditModeModelInspector>();
        private IValidationOverrideReasonsListModelInspector validationOverrideModelInspector = SmartResolver.GetInstance<IValidationOverrideReasonsListModelInspector>();
        private IDepartmentsModelInspector departmentsModelInspector = SmartResolver.GetInstance<IDepartmentsModelInspector>();
        private ILinkedItemBarcodesModelInspector linkedItemBarcodesModelInspector = SmartResolver.GetInstance<ILinkedItemBarcodesModelInspector>();
        
        

        /// <summary>
        /// Reads always return these constants. For example, restoring false into
        /// HideScanCartBackButton still reads back true.
        /// </summary>
        public override bool HideScanCartBackButton { get => true; set { } }
        public override bool DidAnimateSwipeFirstRow { get => true; set { } }
        public override bool DidShowWifiPopup { get => true; set { } }
        public override bool SplitBill { get => false; set { } }
        public override bool DidChooseBagsInCurrentOrder { get => true; set { } }

        #endregion

       
        /// <summary>
        /// Adds nothing to the base reset; the edit-mode and other inspectors saved below are not
        /// cleared here.
        /// </summary>
        public override void Clear() {
            base.Clear();
        }

        #region ISavedStateOwner

        protected override void OnSaveState(ISerializer serializer, int flags){
            base.OnSaveState(serializer, flags);
            editModeModelInspector.SaveState(serializer, flags);
            validationOverrideModelInspector.SaveState(serializer, flags);
            departmentsModelInspector.SaveState(serializer, flags);
            // Only the linked-item inspector is null-checked, on both save and restore, so whether
            // it resolves must match between the two.
            linkedItemBarcodesModelInspector?.SaveState(serializer, flags);
        }

        protected override void OnRestoreState(IDeserializer deserializer){
            base.OnRestoreState(deserializer);
            editModeModelInspector.RestoreState(deserializer);
            validationOverrideModelInspector.RestoreState(deserializer);
            departmentsModelInspector.RestoreState(deserializer);
            linkedItemBarcodesModelInspector?.RestoreState(deserializer);
        }

        #endregion

    }
}
