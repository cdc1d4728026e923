/*
 * Holds app-wide session state: fixed attributes given at construction, resettable attributes such
 * as server address and language, and the current device, app user and backend configuration.
 * Reset chains to the user lifecycle manager, then drops the configuration and rebuilds the
 * attributes. Saved state nests the user and transaction state after this object's own data.
 */
using Android.OS;
using Shared.MivaLin.Model;

namespace Shared
{
    public class ApplicationLifecycleManager : IApplicationLifecycleManager, ISavedStateOwner
    {
        private UnmutableAttributes unmutableAttributes;
        private ApplicationAttributes mutableAttributes;

        private Device device;
        private AppUser appUser;
        private SmartAppConfiguration appConfiguration;

        private IUserLifecycleManager userLifecycleManager;

        /// <summary>
        /// ClearApplicationAttributes runs while mutableAttributes is still null, so the server IP
        /// comes from IConfigurationFlag and shouldSkipOrderLookup starts false. The user lifecycle
        /// manager is resolved only after that.
        /// </summary>
        public ApplicationLifecycleManager(UnmutableAttributes unmutableAttributes)
        {
            this.unmutableAttributes = unmutableAttributes;
            this.ClearApplicationAttributes();

            userLifecycleManager = SmartResolver.GetInstance<IUserLifecycleManager>();
        }

        public UnmutableAttributes GetUnmutableAttributes()
        {
            return unmutableAttributes;
        }

        public ApplicationAttributes GetApplicationAttributes()
        {
            return mutableAttributes;
        }

        /// <summary>
        /// Replaces the attributes with a fresh instance but carries over serverIp and
        /// shouldSkipOrderLookup, so a Reset keeps the chosen server. Every other attribute returns
        /// to its default.
        /// </summary>
        public void ClearApplicationAttributes()
        {
            string ip = mutableAttributes?.serverIp ?? SmartResolver.GetInstance<IConfigurationFlag>().ServerIp();
            bool shouldSkipOrderLookup = mutableAttributes?.shouldSkipOrderLookup ?? false;
            mutableAttributes = new ApplicationAttributes();
			mutableAttributes.serverIp = ip;
			mutableAttributes.shouldSkipOrderLookup = shouldSkipOrderLookup;
        }

        public string GetServerIp()
        {
            return mutableAttributes.serverIp;
        }

        public void SetServerIp(string serverIp)
        {
            mutableAttributes.serverIp = serverIp;
        }

        public int GetSelectedLanguage()
        {
            return mutableAttributes.selectedLanguage;
        }

        public void SetSelectedLanguage(int index)
        {
            mutableAttributes.selectedLanguage = index;
        }

        public Device GetDevice()
        {
            return device;
        }

        public void SetDevice(Device device)
        {
            this.device = device;
        }

        public AppUser GetAppUser()
        {
            return appUser;
        }

        public void SetAppUser(AppUser appUser)
        {
            this.appUser = appUser;
        }

        public SmartAppConfiguration GetAppConfiguration()
        {
            return appConfiguration;
        }

        /// <summary>
        /// The language fallback runs as soon as a configuration is stored, so readers get the
        /// app's own language list when the backend sent none. A null configuration, or one without
        /// generalConfiguration, fails inside that step.
        /// </summary>
        public void SetAppConfiguration(SmartAppConfiguration appConfiguration)
        {
            this.appConfiguration = appConfiguration;
            applySupportedLanguagesChanges();

        }
        private void applySupportedLanguagesChanges()
        {
            //When the backend settings provide no supported languages,
            //the languages configured in the app are used instead

            GeneralConfiguration generalConfiguration = appConfiguration.generalConfiguration;

            var configFlag = SmartResolver.GetInstance<IConfigurationFlag>();

            if (generalConfiguration.supportedLanguages == null ||
                generalConfiguration.supportedLanguages.Length == 0)
            {
                // Writes the fallback into the caller's configuration object itself rather than
                // into a copy.
                generalConfiguration.setSupportedLenguages(configFlag.LanguagesShort());
            }

        }
        public void ClearAppConfiguration()
        {
            appConfiguration = null;
        }

        /// <summary>
        /// Resets the user lifecycle first, then the configuration, then the attributes.
        /// ClearApplicationAttributes still keeps the server IP and the lookup flag.
        /// </summary>
        public void Reset()
        {
            userLifecycleManager?.Reset();
            ClearAppConfiguration();
            ClearApplicationAttributes();
        }

        /// <summary>
        /// Stream layout: attributes, device, app user, configuration, then the user lifecycle
        /// manager's block, then the historical orders inspector's block. RestoreState must read in
        /// exactly this order.
        /// </summary>
        public void SaveState (ISerializer serializer, int flags)
        {
            serializer.WriteSerializable (mutableAttributes, flags);
            serializer.WriteSerializable (device, flags);
            serializer.WriteSerializable (appUser, flags);
            serializer.WriteSerializable (appConfiguration, flags);
            	
			userLifecycleManager.SaveState(serializer, flags);

            SmartResolver.GetInstance<IHistoricalOrdersModelInspector>().SaveState(serializer, flags);
        }

        /// <summary>
        /// Assigns appConfiguration directly, so the language fallback in SetAppConfiguration is
        /// not run again here.
        /// </summary>
        public void RestoreState (IDeserializer deserializer)
        {
            mutableAttributes = deserializer.ReadDeserializable<ApplicationAttributes> ();
            device = deserializer.ReadDeserializable<Device> ();
            appUser = deserializer.ReadDeserializable<AppUser> ();
            appConfiguration = deserializer.ReadDeserializable<SmartAppConfiguration> ();
			
			userLifecycleManager.RestoreState (deserializer); 

            SmartResolver.GetInstance<IHistoricalOrdersModelInspector>().RestoreState(deserializer);
        }
    }
}
