/*
 * Five internal message kinds, numbered zero to four by declaration order.
 */
namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    enum SystemMessageType
    {
        ApplyFriend,

        ApplyJoinGroup,

        NotifyBeFriends,

        CreateGroup,

        DismissGroup,
    }
}
