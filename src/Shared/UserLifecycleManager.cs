/*
 * Tracks whether the current user is a customer or an operator, holding an operator inspector only
 * while an operator is signed in. SwitchUser handles both login and logout: it creates or drops
 * the operator inspector, clears operator-only model inspectors on logout, and pushes the
 * resulting user type to the transaction lifecycle manager. Role checks and operator details
 * answer only in operator mode.
 */
using Shared.MivaLin.Model;

namespace Shared
{

    public class UserLifecycleManager : IUserLifecycleManager, ISavedStateOwner
    {
        private LifecycleUserType userType;

        private IOperatorModelInspector operatorModelInspector;
        /// <summary>
        /// Set in the field initializer, which runs before the constructor body, so the
        /// SwitchUser(null) call in the constructor can already use it.
        /// </summary>
        private ITransactionLifecycleManager transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();

        public UserLifecycleManager()
        {
            SwitchUser(null);
        }

        protected virtual IOperatorModelInspector createOperatorModelInspector()
        {
            return new OperatorModelInspector();
        }

        /// <summary>
        /// Passing a user always builds a new operator inspector and replaces any earlier one.
        /// Passing null runs the cleanup below only when leaving operator mode, then detaches and
        /// drops the inspector. Both paths end by telling the transaction manager the type, which
        /// clears its operator data when the type becomes Customer.
        /// </summary>
        public void SwitchUser(User user)
        {
            if (user != null)
            {
                operatorModelInspector = createOperatorModelInspector();
                operatorModelInspector.SetUser(user);
                SetUserType(LifecycleUserType.Operator);

            }
            else
            {
                if (userType == LifecycleUserType.Operator)
                {
                    transactionLifecycleManager.ResetOperator();
                    // Sampling and departments are reached with ?., so they may be unregistered.
                    // The other inspectors are expected to resolve.
                    SmartResolver.GetInstance<ISamplingLifecycleManager>()?.Reset();
                    
                    SmartResolver.GetInstance<IOperatorBoxModelInspector>().Clear();
                    SmartResolver.GetInstance<IOperatorBoxListModelInspector>().Clear();
                    
                    SmartResolver.GetInstance<IEditModeModelInspector>().Clear();
                    
                    SmartResolver.GetInstance<IDepartmentsModelInspector>()?.Clear();
                    SmartResolver.GetInstance<ISelectedOrderHeaderModelInspector>().Clear();
                    SmartResolver.GetInstance<IOrderListModelInspector>().Clear();
                    SmartResolver.GetInstance<ISelectedStoreActivityModelInspector>().Clear();
                    SmartResolver.GetInstance<IStoreActivityModelInspector>().Clear();
                    
                    
                }
                operatorModelInspector?.SetUser(null);
                operatorModelInspector = null;

                SetUserType(LifecycleUserType.Customer);
            }
            transactionLifecycleManager.SetUserType(userType);

        }

        private void SetUserType(LifecycleUserType type)
        {
            if (userType != type)
            {
                userType = type;
            }
        }

        public LifecycleUserType GetUserType()
        {
            return userType;
        }

        /// <summary>
        /// The &amp;&amp; short-circuits, so operatorModelInspector is only touched in operator
        /// mode, where SwitchUser or RestoreState has created it. The same holds for the two role
        /// checks below.
        /// </summary>
        public bool IsAdmin()
        {
            return (userType == LifecycleUserType.Operator) && operatorModelInspector.HasRole(Role.Admin);
        }

        public bool IsSampler()
        {
            return (userType == LifecycleUserType.Operator) && operatorModelInspector.HasRole(Role.Sampler);
        }

        public bool IsSupervisor()
        {
            return (userType == LifecycleUserType.Operator) && operatorModelInspector.HasRole(Role.Supervisor);
        }

        /// <summary>
        /// Returns null for customers, and also for an operator when no inspector exists.
        /// </summary>
        public long? GetOpertorId()
        {
            if (userType == LifecycleUserType.Operator) {
                return operatorModelInspector?.GetOperatorId();
            }

            return null;
        }

		public string GetOperatorName()
		{
			if (userType == LifecycleUserType.Operator)
            {
                return operatorModelInspector.GetOperatorName();
            }

            // Customers get an empty string rather than null.
            return "";
		}

		public SmartBUConfiguration GetBUConfiguration ()
		{
            // Customers with smart bus
			SmartBUConfiguration buConfig = transactionLifecycleManager.GetBUConfiguration();
            // Operator/admin
            if (userType == LifecycleUserType.Operator) {
                
                // Sampling as higher priority. Null if not sampling
                SmartBUConfiguration samplingBuConfig = SmartResolver.GetInstance<ISamplingLifecycleManager>()?.GetSelectedBUConfiguration();
				// Example: an operator sampling a BU gets the sampling configuration even when the
				// transaction has one, while a non-sampling operator with no transaction
				// configuration falls back to store activity.
				if (samplingBuConfig != null) {
                    buConfig = samplingBuConfig;
                }
                // Nothing from transaction or sampling -> Store activity
                else if (buConfig == null) {
					// Store activity has the lower priority. Currently null if not on any store activity QR mode.
					// In this case will get any available BUs. Currently only on audit QR 
					buConfig = SmartResolver.GetInstance<ISelectedStoreActivityModelInspector>().GetSelectedBUConfiguration();
				}
            }

            return buConfig;
        }

        // Cleanup data
        public void Reset ()
		{
			// Transaction data is reset first. SwitchUser(null) then still sees this manager's own
			// operator type and runs the operator cleanup.
			transactionLifecycleManager.Reset();
			SwitchUser(null);
		}

        // Following methods are only related to current user

        public void SaveState (ISerializer serializer, int flags)
        {
            // The operator block is written only in operator mode. RestoreState relies on the type
            // written first to know whether to read it, and the transaction manager's block
            // follows.
            serializer.WriteEnum (userType);

            if (userType == LifecycleUserType.Operator)
            {
                operatorModelInspector.SaveState(serializer, flags);
            }
			
			transactionLifecycleManager.SaveState (serializer, flags);
        }

        public void RestoreState (IDeserializer deserializer)
        {
            userType = deserializer.ReadEnum<LifecycleUserType>();
            if (userType == LifecycleUserType.Operator)
            {
                // A fresh inspector is created before reading, replacing any existing one.
                operatorModelInspector = createOperatorModelInspector();
                operatorModelInspector.RestoreState (deserializer);
            }
			
			// The transaction manager reads its own user type from the stream, so SetUserType is
			// not called here.
			transactionLifecycleManager.RestoreState (deserializer);
        }
    }
}
