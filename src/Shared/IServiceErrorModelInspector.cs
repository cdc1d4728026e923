/*
 * Model contract that holds a single settable integer error code.
 */
namespace Shared {

	public interface IServiceErrorModelInspector {
		int errorCode { get; set; }
	}

}
