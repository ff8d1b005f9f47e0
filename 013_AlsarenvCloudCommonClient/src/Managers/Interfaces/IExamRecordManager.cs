/*
 * Contract for the exam record list. It loads the latest records and fetches more, looks records
 * up by id, and finishes, recovers and deletes them. It also tracks a selected record and a
 * chat-linked record, and carries QC, export and navigation flags that views share. It is a cache
 * manager too, with events for selection, finishing, quality and navigation changes.
 */
using System;
using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Managers.Remedical;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public interface IExamRecordManager : IClientManager, ICacheManager
    {
        event EventHandler SelectedExamRecordChanged;
        event EventHandler<ExamRecordFinishedArgs> ExamRecordFinished;
        event EventHandler<QualityStatusArgs> QualityStatusChanged;

        ExamRecord SelectedExamRecord { get; set; }

        IExamRecordWithLabelsFilter ExamRecordFilter { get; }

        IReadOnlyList<ExamRecord> ExamRecords { get; }
        bool ExamRecordsLoaded { get; }

        Task GetLatestExamRecordsAsync(bool force = true);
        /// <summary>
        /// One overload of GetMoreExamReocordsAsync takes a start index and the other, further
        /// down, takes an IExamRecordFilter.
        /// </summary>
        Task GetMoreExamReocordsAsync(int startIndex);

        Task FinishRecordAsync(string examRecordId);
        /// <summary>
        /// Unlike FinishRecordAsync above, this blocking variant also takes a flag telling whether
        /// the call comes from AI editing.
        /// </summary>
        void FinishRecord(string examRecordId, bool isFromAIEdit);

        Task RecoverFinishedRecordAsync(string examRecordId);


        ExamRecord GetExamRecordById(string examRecordId);
        Task<ExamRecord> GetExamRecordByIdAsync(string examRecordId);

        Task<IEnumerable<ExamRecord>> GetExamRecordsAsync(IExamRecordFilter filter);
        Task GetMoreExamReocordsAsync(IExamRecordFilter filter);

        Task<bool> DeleteTerminalRecordAsync(string examRecordId, bool isFinish);

        void OnExamQualityChanged(string examRecordId, QualifiedState qualifiedState, QualityType qualityType);
        bool IfSubmitReportQC { get; set; }

        event EventHandler OnSubmitReportQCHandler;

        /// <summary>
        /// ExamRecordIdOfChat and examRecordOfChat are set separately, and nothing in this contract
        /// keeps the id and the record in step.
        /// </summary>
        string ExamRecordIdOfChat { get; set; }
        ExamRecord examRecordOfChat { get; set; }

        bool IfFromChat { get; set; }
        /// <summary>
        /// Returns a named tuple, so callers read the page through PageExamRecords and the id list
        /// through SearchedIds.
        /// </summary>
        Task<(IEnumerable<ExamRecord> PageExamRecords, IReadOnlyList<string> SearchedIds)> GetExamRecordsWithLabelsAsync(IExamRecordWithLabelsFilter filter);

        bool PositiveFilterVisibility { get; set; }

        string ExportFilePath { get; set; }

        bool IsCancelExport { get; set; }

        /// <summary>
        /// 当远程病例磁盘页面报告或者检阅页面报告点击取消的时候，需要关闭影像界面
        /// </summary>
        bool IfCloseMultiDisplayPanelViewModel { get; set; }

        event EventHandler OnGotoReportListHandler;

        bool IfFromRemoteDiagnosis { get; set; }


        event EventHandler OnChangeQCScoreCommandDiscriptionHandler;
        bool OnChangeQCScoreCommandDiscription { get; set; }

        event EventHandler ThirdDicomOnChangeQCScoreCommandDiscriptionHandler;
        bool ThirdDicomOnChangeQCScoreCommandDiscription { get; set; }

        bool IfShowQCScoreCommand { get; set; }

        event EventHandler OnIfShowQCScoreCommandChangedHandler;
        void IfHasQCPermission();

        void IfShowQCScoreCommond(string Id);
    }
}
