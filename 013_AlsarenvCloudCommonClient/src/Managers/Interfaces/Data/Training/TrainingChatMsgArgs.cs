/*
 * Defines the kinds of training information and the event arguments that carry one TrainingChat
 * message, its kind and a CourseOpration, all fixed at construction.
 */
using System;
using static Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training.TrainingChat;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training
{
    public enum TrainingInfoType
    {
        /// <summary>
        /// 消息
        /// </summary>
        Msg,
        /// <summary>
        /// 发言状态
        /// </summary>
        SpkState,
        /// <summary>
        /// 小组
        /// </summary>
        GroupInfo,
        /// <summary>
        /// 举手与其他
        /// </summary>
        OtherOpration
    }
    public class TrainingInfoArgs : EventArgs
    {
        /// <summary>
        /// 消息
        /// </summary>
        public TrainingChat TrainingChatMsg { get; }

        /// <summary>
        /// 信息类型
        /// </summary>
        public TrainingInfoType TrainingInfoType { get; }

        public CourseOpration CourseOpration { get; }

        /// <summary>
        /// Stores the three values without checks, so a null message is accepted.
        /// </summary>
        public TrainingInfoArgs(TrainingChat trainingChatMsg, TrainingInfoType trainingInfoType, CourseOpration courseOpration)
        {
            TrainingChatMsg = trainingChatMsg;
            TrainingInfoType = trainingInfoType;
            CourseOpration = courseOpration;
        }
    }
}
