/*
 * Settable record of another member joining a training room: that room's pull URL and the member's
 * name, id and training chat role.
 */
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public class OtherTrainingMemberJoinRoomInfo
    {
        #region 房间信息

        public string OtherRoomPullUrl { get; set; }

        #endregion  

        #region 用户信息

        public string OtherRoomMemberName { get; set; }

        public string OtherRoomMemberId { get; set; }

        public TrainningRoleTypeInChatting OtherTrainingChatRole { get; set; }

        #endregion
    }
}
