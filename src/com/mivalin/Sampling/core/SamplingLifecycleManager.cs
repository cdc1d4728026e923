/*
 * Tracks whether a sampling session is running and which business-unit configuration it uses, and
 * passes Initialize, Reset, SaveState and RestoreState on to the sampling model inspectors
 * resolved from SmartResolver. SaveState and RestoreState share one stream, and everything written
 * to it is read back in sequence.
 */
using Shared;

namespace com.mivalin.Sampling.core
{
	/// <summary>
	/// One sampling session: Initialize starts it, Reset ends it and clears the sampling screens'
	/// state, so a new session never shows the previous one's items.
	/// </summary>
	public class SamplingLifecycleManager : ISamplingLifecycleManager
	{
		private bool initialized;
		private SmartBUConfiguration selectedBUConfiguration;

		public void Initialize()
		{
			// The flag is set before the inspectors are initialized; outside this method, only
			// Reset and RestoreState change it, and IsInitialized reports it.
			initialized = true;
			SmartResolver.GetInstance<IWeightSignatureListModelInspector>().Initialize();
			SmartResolver.GetInstance<ISelectedItemWeightSignatureModelInspector>().Initialize();
			SmartResolver.GetInstance<ISamplingOptionsModelInspector>().Initialize();
		}

		public bool IsInitialized()
		{
			return initialized;
		}

		public void SetSelectedBUConfiguration(SmartBUConfiguration selectedBUConfiguration)
		{
			this.selectedBUConfiguration = selectedBUConfiguration;
		}

		public SmartBUConfiguration GetSelectedBUConfiguration()
		{
			return selectedBUConfiguration;
		}

		public void Reset()
		{
			initialized = false;
			// With the configuration cleared, the next session has none until
			// SetSelectedBUConfiguration is called again, as store selection does.
			selectedBUConfiguration = null;
			SmartResolver.GetInstance<IWeightSignatureListModelInspector>().Clear();
			SmartResolver.GetInstance<ISelectedItemWeightSignatureModelInspector>().Clear();
			SmartResolver.GetInstance<ISamplingScanCartModelInspector>().Clear();
			SmartResolver.GetInstance<ISamplingOptionsModelInspector>().Clear();
		}

		public void SaveState(ISerializer serializer, int flags)
		{
			// The write order is the stream format: RestoreState reads the boolean, then the
			// configuration, then the list, selected-item and cart inspectors in this sequence, so
			// adding or reordering a write needs the matching change there.
			serializer.WriteBoolean(initialized);
			serializer.WriteSerializable(selectedBUConfiguration, flags);
			SmartResolver.GetInstance<IWeightSignatureListModelInspector>().SaveState(serializer, flags);
			SmartResolver.GetInstance<ISelectedItemWeightSignatureModelInspector>().SaveState(serializer, flags);
			SmartResolver.GetInstance<ISamplingScanCartModelInspector>().SaveState(serializer, flags);
		}

		public void RestoreState(IDeserializer deserializer)
		{
			initialized = deserializer.ReadBoolean();
			selectedBUConfiguration = deserializer.ReadDeserializable<SmartBUConfiguration>();
			SmartResolver.GetInstance<IWeightSignatureListModelInspector>().RestoreState(deserializer);
			SmartResolver.GetInstance<ISelectedItemWeightSignatureModelInspector>().RestoreState(deserializer);
			SmartResolver.GetInstance<ISamplingScanCartModelInspector>().RestoreState(deserializer);
		}
	}
}
