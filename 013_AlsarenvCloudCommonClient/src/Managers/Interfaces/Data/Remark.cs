/*
 * Local database model linking a FriendId to a Name. The parameterless constructor leaves both
 * null, and only the class itself can set them.
 */
using Alsaren.IUS.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class Remark:LocalDbModelBase
    {
        public Remark(string friendId, string name, string id)
        {
            FriendId = friendId;
            Name = name;
            Id = id;
        }

        public Remark()
        {
        }

        public string FriendId { get; private set; }
        public string Name { get; private set; }
    }
}
