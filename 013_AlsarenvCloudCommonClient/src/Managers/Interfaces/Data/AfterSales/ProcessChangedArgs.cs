/*
 * Event data for one progress report of a task on a terminal: task type, status, detail, percent
 * and file token. ConnectTask's handler filters on TerminalId and RunTaskType and treats any
 * status other than Doing as final.
 */
using System;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales
{
    public class ProcessChangedArgs : EventArgs
    {
        public string TerminalId { get; }

        public string FileToken { get; }

        public TaskType RunTaskType { get; }

        public TaskStatus RunTaskStatus { get; }

        public double Percent { get; }

        public DetailType RunDetailType { get; }

        /// <summary>
        /// The argument order differs from the property order: the detail type comes before
        /// percent, and the file token comes last.
        /// </summary>
        public ProcessChangedArgs(string terminalId, TaskType taskType, TaskStatus taskStatus, DetailType detailType, double percent,string fileToken)
        {
            TerminalId = terminalId;
            RunTaskType = taskType;
            RunTaskStatus = taskStatus;
            RunDetailType = detailType;
            this.Percent = percent;
            FileToken = fileToken;
        }
    }
}
