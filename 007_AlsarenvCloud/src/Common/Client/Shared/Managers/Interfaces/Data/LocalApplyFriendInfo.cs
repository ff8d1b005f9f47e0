/*
 * A friend request record that adds nothing to ApplyInfoBase.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public class LocalApplyFriendInfo : ApplyInfoBase
    {
        public LocalApplyFriendInfo()
        {
        }
    }
}
