namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    /// <summary>
    /// Friend is 0 and JoinGroup is 1.
    /// </summary>
    public enum ApplyType
    {
        Friend,

        JoinGroup,
        // Values the newer client code names.
        BeFriend,
        JoinInGroup,
        UserAddress,
    }
}
