using Shared;

namespace com.mivalin.Sampling.core
{
	/// <summary>
	/// Keeps which way samples are added in this session: typed in, or read from a scale.
	/// </summary>
	public class SamplingOptionsModelInspector : BaseLifecycleModelInspector, ISamplingOptionsModelInspector
	{
		private AddSampleOptionType addSampleOptionType;

		public AddSampleOptionType AddSampleOptionType
		{
			get => addSampleOptionType;
			set { addSampleOptionType = value; RaisePropertyChanged(() => AddSampleOptionType); }
		}

		public override void Clear()
		{
			base.Clear();
			addSampleOptionType = AddSampleOptionType.Manual;
		}

		protected override void OnSaveState(ISerializer serializer, int flags)
		{
			serializer.WriteEnum(addSampleOptionType);
		}

		protected override void OnRestoreState(IDeserializer deserializer)
		{
			addSampleOptionType = deserializer.ReadEnum<AddSampleOptionType>();
		}
	}
}
