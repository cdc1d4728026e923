/*
 * Deserialization factory that ignores className and returns a new, empty
 * AppConfigurationDataExtender; Create is virtual, so a subclass can change this.
 */
using Shared;
using Shared.MivaLin.Model;

namespace Shared.MivaLin.Model.Ceators
{
    public class AppConfigurationDataExtenderCreator : IDeserializableCreator<AppConfigurationDataExtender>
    {
        public virtual IDeserializable<AppConfigurationDataExtender> Create(string className)
        {
            return new AppConfigurationDataExtender();
        }
    }
}
