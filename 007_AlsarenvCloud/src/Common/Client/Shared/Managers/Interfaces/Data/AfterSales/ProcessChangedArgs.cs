/*
 * Event data reporting a terminal task's progress: the task type, its status, a detail type, a
 * percentage and the token of the file involved. Each value comes from the constructor and cannot
 * change afterwards.
 */
using System;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales
{
    public class ProcessChangedArgs : EventArgs
    {
        public string TerminalId { get; }

        public string FileToken { get; }

        public TaskType RunTaskType { get; }

        public TaskStatus RunTaskStatus { get; }

        public double Percent { get; }


        public DetailType RunDetailType { get; }

        public ProcessChangedArgs(string terminalId, TaskType taskType, TaskStatus taskStatus, DetailType detailType, double percent, string fileToken)
        {
            TerminalId = terminalId;
            RunTaskType = taskType;
            RunTaskStatus = taskStatus;
            RunDetailType = detailType;
            Percent = percent;
            FileToken = fileToken;
        }
    }
}
