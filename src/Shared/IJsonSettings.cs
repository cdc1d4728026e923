/*
 * Provides the Newtonsoft.Json serializer settings to use.
 */
using Newtonsoft.Json;

namespace Shared
{
	public interface IJsonSettings
	{
		JsonSerializerSettings getSettings();
	}
}
