/*
 * Response that carries a device contract in addition to the base response fields.
 */
using Shared.MivaLin.Contracts.Model;

namespace Shared
{
	public class DeviceResponse : BaseResponse
	{
		public DeviceContract device;
	}
}
