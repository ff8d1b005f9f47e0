/*
 * Immutable snapshot of a remote task's type, status and detail, set once in the constructor. It
 * keeps reference equality, which RmTask relies on: every new instance assigned to TaskStatus
 * counts as a state change.
 */
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Task
{
    /// <summary>
    /// 远程任务状态
    /// </summary>
    public class TaskStatusInfo
    {
        /// <summary>
        /// 远程任务类型
        /// </summary>
        public TaskType TaskType { get; }

        /// <summary>
        /// 远程任务的状态
        /// </summary>
        public TaskStatus TaskStatus { get; }

        /// <summary>
        /// 远程任务的细节
        /// </summary>
        public DetailType DetailType { get; }

        /// <summary>
        /// 构造器
        /// </summary>
        /// <param name="taskType"></param>
        /// <param name="taskStatus"></param>
        /// <param name="detailType"></param>
        public TaskStatusInfo(TaskType taskType, TaskStatus taskStatus, DetailType detailType)
        {
            TaskType = taskType;
            TaskStatus = taskStatus;
            DetailType = detailType;
        }
    }
}
