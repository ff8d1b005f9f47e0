/*
 * Settable record of a training chat recipient: id, room and role, plus the pull URL and picture
 * size for that client's stream, with width and height kept as strings.
 */
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public class TrainingChatRecipientInfo
    {
        #region 用户信息

        public string Id { get; set; }

        public string RoomId { get; set; }

        public TrainningRoleTypeInChatting TrainningRoleTypeInChatting { get; set; }

        #endregion

        #region 客户端拉流信息

        public string GuestTrainingPullUrl { get; set; }

        public string GuestTrainingWidth { get; set; }

        public string GuestTrainingHeight { get; set; }

        #endregion
    }
}
