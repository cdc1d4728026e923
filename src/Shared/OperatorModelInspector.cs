/*
 * Holds the signed-in operator's User and answers role, name and id queries from it. It also acts
 * as the root of the operator session's saved state. SaveState writes the user and then each
 * resolved inspector in a fixed sequence, and RestoreState reads them back in the same sequence.
 * Adding, removing or reordering an entry on one side without the other puts the stream out of
 * step for every entry that follows.
 */
namespace Shared {
    public class OperatorModelInspector : IOperatorModelInspector, ISavedStateOwner {

        #region Model

        private User user;

        #endregion
        #region Model Inspectors

        private IStoreActivityModelInspector storeActivityModelInspector =
            SmartResolver.GetInstance<IStoreActivityModelInspector>();

        private ISelectedStoreActivityModelInspector selectedStoreActivityModelInspector =
            SmartResolver.GetInstance<ISelectedStoreActivityModelInspector>();

        private IOrderListModelInspector orderListModelInspector = 
            SmartResolver.GetInstance<IOrderListModelInspector>();

        private ISelectedOrderHeaderModelInspector selectedOrderHeaderModelInspector =
            SmartResolver.GetInstance<ISelectedOrderHeaderModelInspector>();

        private IOperatorBoxListModelInspector waveListModelInspector =
            SmartResolver.GetInstance<IOperatorBoxListModelInspector>();

        private IOperatorBoxModelInspector selectedWaveModelInspector =
            SmartResolver.GetInstance<IOperatorBoxModelInspector>();

        private ISamplingLifecycleManager samplingLifecycleManager =
            SmartResolver.GetInstance<ISamplingLifecycleManager>();

        #endregion

        #region IRoleInspector

        public void SetUser(User user){
            this.user = user;
        }

        /// <summary>
        /// Returns false for a null user and for a null or empty role list, so callers need no null
        /// checks; otherwise it is a plain membership test.
        /// </summary>
        public bool HasRole(Role role) {

            if(user == null) {
                return false;
            }

            if(user.systemRoles == null || user.systemRoles.Count == 0) {
                return false;
            }

            return user.systemRoles.Contains(role);
        }

        /// <summary>
        /// Returns an empty string, never null, when there is no user or the user has no name.
        /// </summary>
        public string GetOperatorName(){
            if(user?.name != null){
                return user.name;
            }
            return "";
        }

        /// <summary>
        /// Null when no user has been set.
        /// </summary>
        public long? GetOperatorId(){
            return user?.id;
        }

        #endregion
        #region ISavedStateOwner

        public void SaveState(ISerializer serializer, int flags){
            serializer.WriteSerializable(user, flags);
            storeActivityModelInspector.SaveState(serializer, flags);
            selectedStoreActivityModelInspector.SaveState(serializer, flags);
            orderListModelInspector.SaveState(serializer, flags);
            selectedOrderHeaderModelInspector.SaveState(serializer, flags);
            waveListModelInspector.SaveState(serializer, flags);
            selectedWaveModelInspector.SaveState(serializer, flags);
            // Written last and only when the sampling manager resolved; RestoreState reads it
            // under the same condition, so both sides must resolve it the same way.
            samplingLifecycleManager?.SaveState(serializer, flags);
        }

        public void RestoreState(IDeserializer deserializer){
            // Reads follow SaveState exactly: user first, then the inspectors in the same
            // sequence.
            user = deserializer.ReadDeserializable<User>();
            storeActivityModelInspector.RestoreState(deserializer);
            selectedStoreActivityModelInspector.RestoreState(deserializer);
            orderListModelInspector.RestoreState(deserializer);
            selectedOrderHeaderModelInspector.RestoreState(deserializer);
            waveListModelInspector.RestoreState(deserializer);
            selectedWaveModelInspector.RestoreState(deserializer);
            samplingLifecycleManager?.RestoreState(deserializer);
        }

        #endregion

    }
}
