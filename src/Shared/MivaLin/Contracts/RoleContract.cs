/*
 * Serialized through EnumJsonConverter; five role names in the same positions as Role's Supervisor
 * through AdminRo.
 */
using Newtonsoft.Json;
using Shared.MivaLin.Json;

namespace Shared.MivaLin.Contracts
{
    [JsonConverter(typeof(EnumJsonConverter))]
    public enum RoleContract
    {
        ROLE_SUPERVISOR,
        ROLE_ADMIN,
        ROLE_SDK,
        ROLE_SAMPLER,
        RETAILER_ADMIN_RO
    }
}
