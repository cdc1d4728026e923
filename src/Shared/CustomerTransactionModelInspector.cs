/*
 * Customer-side transaction inspector. Its UI flags are real stored properties, and it also holds
 * a scanned wave barcode. Clear resets that barcode and the bags-chosen flag on top of the base
 * reset. Saved state appends the bags inspector's state after the base fields.
 */
namespace Shared {
    public class CustomerTransactionModelInspector : TransactionModelInspectorBase, ICustomerTransactionModelInspector {

        #region Model

        private IBagsModelInspector bagsModelInspector = SmartResolver.GetInstance<IBagsModelInspector>();
         

        public override bool HideScanCartBackButton { get; set; }
        public override bool DidAnimateSwipeFirstRow { get; set; }
        public override bool DidShowWifiPopup { get; set; }
        /// <summary>
        /// Not written by either OnSaveState, so its value does not survive a save and restore.
        /// </summary>
        private string scannedWaveBarcode { get;set;}
        public override bool SplitBill { get;set;}
        public override bool DidChooseBagsInCurrentOrder { get;set;}

        #endregion

        public string GetScannedWaveBarcode() {
            return scannedWaveBarcode;
        }

        public void SetScannedWaveBarcode(string barcode) {
            scannedWaveBarcode = barcode;
        }

        public void ClearScannedWaveBarcode() {
            scannedWaveBarcode = null;
        }

        #region IBaseLifecycleModelInspector

        /// <summary>
        /// The other stored flags, such as HideScanCartBackButton and DidShowWifiPopup, keep their
        /// values through Clear.
        /// </summary>
        public override void Clear() {
            base.Clear();
            ClearScannedWaveBarcode();
            DidChooseBagsInCurrentOrder = false;
        }

        #endregion


        #region ISavedStateOwner

        protected override void OnSaveState(ISerializer serializer, int flags){
            base.OnSaveState(serializer, flags);
            // Bags state sits after the base fields, and OnRestoreState reads it at the same
            // position by calling base first.
            bagsModelInspector?.SaveState(serializer, flags);
        }

        protected override void OnRestoreState(IDeserializer deserializer){
            base.OnRestoreState(deserializer);
            bagsModelInspector?.RestoreState(deserializer);
        }

        #endregion

    }
}
