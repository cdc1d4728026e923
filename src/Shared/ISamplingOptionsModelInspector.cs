/*
 * Lifecycle model that holds a settable add-sample option type.
 */
namespace Shared
{
	using Shared.MivaLin;

	public interface ISamplingOptionsModelInspector : IBaseLifecycleModelInspector
	{
		AddSampleOptionType AddSampleOptionType { get; set; }
	}
}
