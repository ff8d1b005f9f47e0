/*
 * Reports the progress of a task from a sender: its status, type, detail, completion ratio and a
 * file token. ProcessReslut carries the same fields under the same tags, adds a source, and has a
 * target id in place of the sender.
 */
using System;
using System.Threading.Tasks;

namespace Alsaren.vCloud.Protocol.Messages.Client.AfterSales
{
    using Alsaren.IUS.Common.Transfer;
    using Alsaren.vCloud.Protocol.Infrastructures;

    /// <summary>
    /// 执行进度通知
    /// </summary>
    [MessageClass(AfterSalesTagId.ProcessNotification)]
    public class ProcessNotification : DictionaryMessage
    {
        /// <summary>
        /// 发送者ID
        /// </summary>
        [MessageMember(AfterSalesTagId.SenderId)]
        public string SenderId
        {
            // SenderId is the only identity field here, whereas ProcessReslut carries TargetId
            // under a different tag.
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
        /// 执行类别
        /// </summary>
        [MessageMember(AfterSalesTagId.TaskType)]
        public TaskType RunTaskType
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
            // Percent is a double with no range check, so out-of-range values and NaN pass
            // through; this class does not fix whether it runs from 0 to 1 or from 0 to 100.
            get;
            set;
        }

        /// <summary>
        /// 文件Token
        /// </summary>
        [MessageMember(AfterSalesTagId.FileToken)]
        public string FileToken
        {
            // FileToken is bound to the same tag as in the patch and push messages.
            get;
            set;
        }

        /// <summary>
        /// 从字典消息转化为消息对象
        /// </summary>
        /// <param name="message"> 原消息</param>
        /// <returns> 转化后的消息对象</returns>
        public new static ProcessNotification Convert(Message message)
        {
            return ConvertToMessage<ProcessNotification>(message);
        }
    }
}
