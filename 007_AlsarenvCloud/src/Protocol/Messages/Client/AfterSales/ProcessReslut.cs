/*
 * Reports a task's outcome as a ClientRequestMessage, whereas ProcessNotification is a plain
 * DictionaryMessage. It repeats the status, type, detail, percent and file-token tags of
 * ProcessNotification, adds a ProcessSource, and names a TargetId instead of a SenderId.
 */
using System;

namespace Alsaren.vCloud.Protocol.Messages.Client.AfterSales
{
    using Alsaren.IUS.Common.Transfer;
    using Alsaren.vCloud.Protocol.Infrastructures;
    
    /// <summary>
    /// 执行结果消息
    /// </summary>
    [MessageClass(AfterSalesTagId.ProcessReslut)]
    public class ProcessReslut : ClientRequestMessage
    {
        /// <summary>
        /// 目标ID
        /// </summary>
        [MessageMember(AfterSalesTagId.TargetId)]
        public string TargetId
        {
            // TargetId is bound to its own TargetId tag, distinct from the SenderId tag used by
            // ProcessNotification.
            get;
            set;
        }

        /// <summary>
        /// 执行类别
        /// </summary>
        [MessageMember(AfterSalesTagId.TaskType)]
        public TaskType RunTaskType
        {
            get;
            set;
        }

        /// <summary>
        /// 执行状态
        /// </summary>
        [MessageMember(AfterSalesTagId.TaskStatus)]
        public TaskStatus RunTaskStatus
        {
            get;
            set;
        }

        /// <summary>
        /// 执行类别的细节
        /// </summary>
        [MessageMember(AfterSalesTagId.DetailType)]
        public DetailType Detail
        {
            get;
            set;
        }

        /// <summary>
        /// 执行完成比例
        /// </summary>
        [MessageMember(AfterSalesTagId.Percent)]
        public double Percent
        {
            // Like ProcessNotification, Percent is an unchecked double with no range enforced.
            get;
            set;
        }

        /// <summary>
        /// Source is bound to the ProcessSource tag, and the values it can hold are whatever the
        /// ProcessSource type defines.
        /// </summary>
        [MessageMember(AfterSalesTagId.ProcessSource)]
        public ProcessSource Source
        {
            get;
            set;
        }

        /// <summary>
        /// 文件Token
        /// </summary>
        [MessageMember(AfterSalesTagId.FileToken)]
        public string FileToken
        {
            get;
            set;
        }

        /// <summary>
        /// 从字典消息转化为消息对象
        /// </summary>
        /// <param name="message"> 原消息</param>
        /// <returns> 转化后的消息对象</returns>
        public new static ProcessReslut Convert(Message message)
        {
            return ConvertToMessage<ProcessReslut>(message);
        }
    }
}
