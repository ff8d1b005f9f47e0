/*
 * Declares the internal exam record manager. It holds the loaded records and the selected record,
 * pages in more records, finishes and recovers records, and deletes terminal records.
 * ExamRecordFilter is get-only, so queries are shaped by setting its properties. ExamRecordsLoaded
 * reports whether the list has been loaded.
 */
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Remedical;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    internal interface IExamRecordManager : IClientManager,ICacheManager
    {
        event EventHandler SelectedExamRecordChanged;

        event EventHandler<ExamRecordFinishedArgs> ExamRecordFinished;

        ExamRecord SelectedExamRecord { get; set; }

        IExamRecordFilter ExamRecordFilter { get; }

        IReadOnlyList<ExamRecord> ExamRecords { get; }

        bool ExamRecordsLoaded { get;}

        Task GetLatestExamRecordsAsync(bool force = true);

        /// <summary>
        /// The two paging overloads start from an index or from a filter. GetExamRecordsAsync with
        /// a filter returns the records instead.
        /// </summary>
        Task GetMoreExamReocordsAsync(int startIndex);

        Task FinishRecordAsync(string examRecordId);

        /// <summary>
        /// Synchronous counterpart of FinishRecordAsync, with the same record id argument.
        /// </summary>
        void FinishRecord(string examRecordId);

        Task RecoverFinishedRecordAsync(string examRecordId);

        ExamRecord GetExamRecordById(string examRecordId);

        Task<ExamRecord> GetExamRecordByIdAsync(string examRecordId);

        Task<IEnumerable<ExamRecord>> GetExamRecordsAsync(IExamRecordFilter filter);

        Task GetMoreExamReocordsAsync(IExamRecordFilter filter);

        Task<bool> DeleteTerminalRecordAsync(string examRecordId,bool isFinish);
    }
}
