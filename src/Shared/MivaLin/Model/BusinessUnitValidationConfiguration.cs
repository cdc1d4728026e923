/*
 * Holds one Store.AdminAction setting. Serialize and Deserialize each carry exactly that one enum.
 */
namespace Shared.MivaLin.Model
{
    public class BusinessUnitValidationConfiguration :ISerializable,IDeserializable<BusinessUnitValidationConfiguration>
    {
        public Store.AdminAction adminAction { get; set; }

        public BusinessUnitValidationConfiguration(){}

        public BusinessUnitValidationConfiguration(Store.AdminAction adminAction){
            this.adminAction = adminAction;
        }

        public void Serialize(ISerializer serializer, int flags){
            serializer.WriteEnum(adminAction);
        }

        public void Deserialize(IDeserializer deserializer){
            // Reads back the single enum that Serialize writes.
            adminAction = deserializer.ReadEnum<Shared.MivaLin.Model.Store.AdminAction>();
        }
    }
}
