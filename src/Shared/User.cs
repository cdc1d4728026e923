/*
 * Represents a system user with an id, roles, a user name and a display name. It is serialized in
 * a fixed field order and can be printed for debugging.
 */
using System;
using System.Collections.Generic;

namespace Shared
{
    public class User : ISerializable, IDeserializable<User>
    {
        public long id { get; set; }
        public List<Role> systemRoles { get; set; }
        public String userName { get; set; }
        public String name { get; set; }

        /// <summary>
        /// Starts with an empty role list so ToString can read Count; the other constructor stores
        /// whatever list it receives, including null.
        /// </summary>
        public User()
        {
            this.systemRoles = new List<Role>();
        }

        public User(long id, List<Role> systemRoles, string userName, string name)
        {
            this.id = id;
            this.systemRoles = systemRoles;
            this.userName = userName;
            this.name = name;
        }

        public void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteLong(this.id);
            // Roles are written as an enum list between the id and the user name, and Deserialize
            // reads them in the same position.
            serializer.WriteEnumList(this.systemRoles);
            serializer.WriteString(this.userName);
            serializer.WriteString(this.name);
        }

        public void Deserialize(IDeserializer deserializer)
        {
            this.id = deserializer.ReadLong();
            this.systemRoles = deserializer.ReadEnumList<Role>();
            this.userName = deserializer.ReadString();
            this.name = deserializer.ReadString();
        }

        public override String ToString()
        {
            // Shows only the role count and the first role; for example, two roles give "size: 2 0
            // position: " followed by the first role. A null role list makes this throw.
            return string.Format("{0} - id: {1}, systemRoles: {2}, ", this.GetType().Name, this.id,
                    this.systemRoles.Count > 0 ? "size: " + this.systemRoles.Count + " 0 position: " + this.systemRoles[0] : "None")
                    + "userName: " + this.userName + ", name: " + this.name;
        }
    }
}
