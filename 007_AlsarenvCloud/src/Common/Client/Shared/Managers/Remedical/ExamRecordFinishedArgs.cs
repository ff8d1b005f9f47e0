/*
 * Immutable event data that carries only the id of a finished exam record.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Remedical
{
    class ExamRecordFinishedArgs : EventArgs
    {
        public ExamRecordFinishedArgs(string examRecordId)
        {
            ExamRecordId = examRecordId;
        }

        public string ExamRecordId { get; }
    }
}
