/*
 * Chat message model for one training lecture chat room, with flags for the speaking mode and the
 * kind of message.
 */
using System.Drawing;
using Newtonsoft.Json;
using Alsaren.IUS.Common.Client;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training
{
    /// <summary>
    /// 单讲座聊天室Model
    /// </summary>
    public class TrainingChat : BindableBase
    {
        public int Id { get; set; }
        /// <summary>
        /// 实验模式不能发言聊天人
        /// </summary>
        public bool ExperimentModeCanNotSpeak { get; set; }
        /// <summary>
        /// 只学员可以发言
        /// </summary>
        public bool OnlyStudentCanSpeak { get; set; }
        /// <summary>
        /// 只有教师可以发言聊天室
        /// </summary>
        public bool OnlyTeacherCanSpeak { get; set; }
        /// <summary>
        /// 全员讨论模式聊天室
        /// </summary>
        public bool EveryoneDiscussionModSpeak { get; set; }
        /// <summary>
        /// 课程聊天室这条聊天是由组长发送
        /// </summary>
        public bool IsMsgSpecial { get; set; }
        /// <summary>
        /// 特殊的聊天室动画(可能是举手或者其他操作)
        /// </summary>
        public bool IsSpecialJoinMsg { get; set; }
        /// <summary>
        /// 这条信息是学员培训加入的信息
        /// </summary>
        public bool IsStudentMemberJoinMsg { get; set; }
        /// <summary>
        /// 是否是成员列表中的信息
        /// </summary>
        public bool IsMemberMsg { get; set; }

        /// <summary>
        /// Compares Sender with the current account's AccountId, fetched from the app's
        /// IvCloudClientManager on every read. If the manager or the account is null, the right
        /// side is null, and the result is then true only when Sender is also null.
        /// </summary>
        public bool IsSendByOwner => Sender == AppManager.Instance.GetManager<Interfaces.IvCloudClientManager>()?.Account?.AccountId;

        public string Sender { get; set; }

        /// <summary>
        /// Excluded from JSON, so the color exists only on the client.
        /// </summary>
        [JsonIgnore]
        public Color NickNameColor { get; set; }

        public string CharRoomId { get; set; }
    }
}
