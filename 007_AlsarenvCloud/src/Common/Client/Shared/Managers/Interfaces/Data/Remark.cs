/*
 * A stored name for a friend. Id, friend id and name are set together by the constructor and
 * cannot be changed from outside the class.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public class Remark : LocalDbModelBase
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
        public string Name{ get; private set; }
    }
}
