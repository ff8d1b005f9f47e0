/*
 * Caches and serves exam records for the remedical client. Records are fetched page by page from
 * the vCloud server through one shared filter and held in a list that callers see read-only.
 * Lookups by id try that list, then local storage, then the server. Finishing or deleting a record
 * calls the server first, and only in stand-alone login also removes local reports, upload info
 * and, for deletion, stored data. The selected record and several flag properties raise events
 * when set, and quality-control methods work out the current account's scoring permission and
 * drive those flags from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client;
using Alsaren.vCloud.Common.Client.Common.Enums;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.Models.Filters;
using Alsaren.vCloud.Protocol;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.Remedical;
using Alsaren.vCloud.Protocol.Messages.Client.Remedical.Reports;
using Alsaren.vCloud.Protocol.Messages.Client.Remedical.TerminalDatas;

namespace Alsaren.vCloud.Common.Client.Managers.Remedical;

/// <summary>
/// Event data for one downloaded exam item, carrying the item, a progress value and the patient
/// name exactly as passed in.
/// </summary>
public class ExamDataDownloadArgs : EventArgs
{
    public ExamData ExamData { get; }
    public string PatientName { get; }

    public double Progress { get; }

    public ExamDataDownloadArgs(ExamData examData, double progress, string patientName)
    {
        ExamData = examData;
        Progress = progress;
        PatientName = patientName;
    }
}

/// <summary>
/// Gets its collaborators from the AppManager singleton, so each manager it resolves must already
/// be registered when this one is constructed.
/// </summary>
internal class ExamRecordManager : ClientManager, IExamRecordManager
{
    private readonly ILocalDataManager _localDataManager;
    private readonly IAccountManager _accountManager;
    private readonly IvCloudClientManager _vCloudClientManager;

    /// <summary>
    /// Backing list for ExamRecords. A refresh replaces its contents, paging appends to it, and
    /// ClearCache empties it.
    /// </summary>
    private readonly List<ExamRecord> _examRecords;

    /// <summary>
    /// Shared filter for refresh and paging. Each call rewrites its StartIndex, so a refresh after
    /// paging starts again at 0.
    /// </summary>
    private readonly IExamRecordWithLabelsFilter _examRecordFilter = new ExamRecordFilter();

    /// <summary>
    /// Set only by OnSearchExamRecordsDone; with force false, GetLatestExamRecordsAsync skips the
    /// fetch once it is true.
    /// </summary>
    private bool _examRecordsloaded;

    private ExamRecord _selectedExamRecord;
    private bool _ifSubmitReportQC = false;
    /// <summary>
    /// Assigned only in OnExamQualityChanged, from AppManager, before it is used there.
    /// </summary>
    private IExamRecordManager _examRecordMananer;


    public event EventHandler SearchExamRecordsDone;
    public event EventHandler SelectedExamRecordChanged;
    public event EventHandler<ExamRecordFinishedArgs> ExamRecordFinished;
    public event EventHandler<QualityStatusArgs> QualityStatusChanged;
    public event EventHandler OnSubmitReportQCHandler;
    public event EventHandler OnGotoReportListHandler;
    public int selectedPositiveItemIndex;

    public ExamRecord SelectedExamRecord
    {
        get => _selectedExamRecord;
        // The check compares references. On a change the chat record id follows the new record
        // (null when cleared) and the event fires; setting the same instance again does nothing.
        set
        {
            if (_selectedExamRecord != value)
            {
                _selectedExamRecord = value;
                ExamRecordIdOfChat = value?.Id;
                OnSelectedExamRecordChanged();
            }
        }
    }

    public bool IfFromChat { get; set; }

    public ExamRecord examRecordOfChat { get; set; }

    public string ExamRecordIdOfChat { get; set; }

    public bool ExamRecordsLoaded => _examRecordsloaded;

    public IExamRecordWithLabelsFilter ExamRecordFilter => _examRecordFilter;

    public IReadOnlyList<ExamRecord> ExamRecords { get; }

    public bool PositiveFilterVisibility { get; set; }

    public string ExportFilePath { get; set; }

    public bool IsCancelExport { get; set; } // false

    public bool IfSubmitReportQC
    {
        get => _ifSubmitReportQC;
        // The event fires on every set, even when the value is unchanged, and the boxed bool is
        // passed as the sender instead of this manager.
        set
        {
            if (_ifSubmitReportQC != value)
            {
                _ifSubmitReportQC = value;
            }
            OnSubmitReportQCHandler?.Invoke(value, EventArgs.Empty);
        }
    }

    private bool _ifCloseMultiDisplayPanelViewModel;
    public bool IfCloseMultiDisplayPanelViewModel
    {
        get => _ifCloseMultiDisplayPanelViewModel;
        // Any assignment raises OnGotoReportListHandler with this manager as sender and null event
        // args, whatever the value.
        set
        {
            _ifCloseMultiDisplayPanelViewModel = value;
            OnGotoReportListHandler?.Invoke(this, null);
        }
    }

    public bool IfFromRemoteDiagnosis { get; set; }

    public event EventHandler OnChangeQCScoreCommandDiscriptionHandler;
    private bool _onChangeQCScoreCommandDiscription = false;
    public bool OnChangeQCScoreCommandDiscription
    {
        get => _onChangeQCScoreCommandDiscription;
        // Raises its handler on every assignment with the value as sender, so listeners read the
        // new state from the sender.
        set
        {
            _onChangeQCScoreCommandDiscription = value;
            OnChangeQCScoreCommandDiscriptionHandler?.Invoke(value, EventArgs.Empty);
        }
    }

    public event EventHandler ThirdDicomOnChangeQCScoreCommandDiscriptionHandler;
    private bool _thirdDicomOnChangeQCScoreCommandDiscription = false;
    public bool ThirdDicomOnChangeQCScoreCommandDiscription
    {
        get => _thirdDicomOnChangeQCScoreCommandDiscription;
        set
        {
            _thirdDicomOnChangeQCScoreCommandDiscription = value;
            ThirdDicomOnChangeQCScoreCommandDiscriptionHandler?.Invoke(value, EventArgs.Empty);
        }
    }

    public event EventHandler OnIfShowQCScoreCommandChangedHandler;
    private bool _ifShowQCScoreCommand;
    public bool IfShowQCScoreCommand
    {
        get => _ifShowQCScoreCommand;
        // Raises on every set, with the bool as sender and null args.
        set
        {
            _ifShowQCScoreCommand = value;
            OnIfShowQCScoreCommandChangedHandler?.Invoke(value, null);
        }
    }

    public ExamRecordManager()
    {
        _examRecords = new List<ExamRecord>();
        // AsReadOnly wraps the same list, so later Clear and AddRange calls show through
        // ExamRecords without reassigning it.
        ExamRecords = _examRecords.AsReadOnly();
        _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
        _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
        _accountManager = AppManager.Instance.GetManager<IAccountManager>();
    }

    /// <summary>
    /// Refreshes the cache from the first page. The positive-filter path also stores every matching
    /// id in local data. With force false and the loaded flag already set, nothing is fetched and
    /// the cache is kept.
    /// </summary>
    public async Task GetLatestExamRecordsAsync(bool force = true)
    {
        if (force || !_examRecordsloaded)
        {
            IList<ExamRecord> examRecords = new List<ExamRecord>();
            _examRecordFilter.StartIndex = 0;
            if (!PositiveFilterVisibility)
            {
                examRecords = await LoadExamRecordsAsync(_examRecordFilter);
            }
            else if (PositiveFilterVisibility)
            {
                var (pageExamRecords, labelIds) =
                    await GetExamRecordsWithLabelsAsync(_examRecordFilter);
                examRecords = (IList<ExamRecord>)pageExamRecords;
                _localDataManager.SearchedAllIds = (List<string>)labelIds; //全量计算阴阳
            }

            // The cache is cleared only after the fetch completes. A failed fetch yields an empty
            // page, so the refresh leaves an empty cache.
            _examRecords.Clear();
            if (examRecords.Count > 0)
                _examRecords.AddRange(examRecords);
        }
    }

    /// <summary>
    /// Appends the page that starts at startIndex using the shared filter. For example, with 20
    /// cached records a caller passes 20 to get the next page; the shared filter keeps that index
    /// until the next refresh resets it.
    /// </summary>
    public async Task GetMoreExamReocordsAsync(int startIndex)
    {
        _examRecordFilter.StartIndex = startIndex;
        var examRecords = await LoadExamRecordsAsync(_examRecordFilter);
        // A failed page comes back empty, so the cached records are kept as they are.
        if (examRecords.Count > 0)
            _examRecords.AddRange(examRecords);
    }

    /// <summary>
    /// Appends a page using the caller's filter as is, without touching its StartIndex or the
    /// shared filter.
    /// </summary>
    public async Task GetMoreExamReocordsAsync(IExamRecordFilter filter)
    {
        var examRecords = await LoadExamRecordsAsync(filter);
        if (examRecords.Count > 0)
            _examRecords.AddRange(examRecords);
    }

    /// <summary>
    /// The server call comes first, so if it throws, no local data is removed and
    /// ExamRecordFinished is not raised.
    /// </summary>
    public async Task FinishRecordAsync(string examRecordId)
    {
        await _vCloudClientManager.Remedical.FinishExamRecordAsync(examRecordId);

        var reportManager = AppManager.Instance.GetManager<INewReportManager>();
        //线下模式下，才删除本地
        if (AppManager.Instance.GetManager<IPlatformManager>().LoginSource == LoginSource.StandAlone)
        {
            reportManager.DeleteLocalReports(examRecordId);
            reportManager.DeleteUploadInfo(examRecordId);
        }

        ExamRecordFinished?.Invoke(this, new ExamRecordFinishedArgs(examRecordId));
    }
    /// <summary>
    /// With isFromAIEdit true the server call is skipped, but stand-alone local cleanup and the
    /// ExamRecordFinished event still happen.
    /// </summary>
    public void FinishRecord(string examRecordId, bool isFromAIEdit = false)
    {
        if (!isFromAIEdit)
            _vCloudClientManager.Remedical.FinishExamRecord(examRecordId);

        var reportManager = AppManager.Instance.GetManager<INewReportManager>();
        //线下模式下，才删除本地
        if (AppManager.Instance.GetManager<IPlatformManager>().LoginSource == LoginSource.StandAlone)
        {
            reportManager.DeleteLocalReports(examRecordId);
            reportManager.DeleteUploadInfo(examRecordId);
        }

        ExamRecordFinished?.Invoke(this, new ExamRecordFinishedArgs(examRecordId));
    }

    /// <summary>
    /// Only tells the server; the cache and local data are left unchanged.
    /// </summary>
    public async Task RecoverFinishedRecordAsync(string examRecordId)
    {
        await _vCloudClientManager.Remedical.RecoverFinishedExamRecordAsync(examRecordId);
    }

    /// <summary>
    /// Looks in three places in order: the cached page list, the local data store, then a blocking
    /// server request. A later source is consulted only when the earlier one returned null.
    /// </summary>
    public ExamRecord GetExamRecordById(string examRecordId)
    {
        var examRecord = ExamRecords.FirstOrDefault(m => m.Id == examRecordId);
        if (examRecord == null) examRecord = _localDataManager.Get<ExamRecord>(examRecordId);

        if (examRecord == null)
            examRecord = _vCloudClientManager.Remedical.GetExamRecord(examRecordId);

        return examRecord;
    }

    /// <summary>
    /// Local cleanup of the record, its exam data, reports and upload info runs only when the
    /// server reports success and the login is stand-alone. The server's result is returned either
    /// way.
    /// </summary>
    public async Task<bool> DeleteTerminalRecordAsync(string examRecordId, bool isFinish)
    {
        var isSuccess = await _vCloudClientManager.Remedical.DeleteTerminalRecordAsync(examRecordId, isFinish);
        if (isSuccess && AppManager.Instance.GetManager<IPlatformManager>().LoginSource == LoginSource.StandAlone)
        {
            _localDataManager.Delete<ExamRecord>(examRecordId);
            AppManager.Instance.GetManager<IExamDataManager>().DeleteExamDatasByRecordId(examRecordId); //视频列表也要删除
            var reportManager = AppManager.Instance.GetManager<INewReportManager>();
            reportManager.DeleteLocalReports(examRecordId);
            reportManager.DeleteUploadInfo(examRecordId);
        }

        return isSuccess;
    }

    /// <summary>
    /// Same three-step lookup as GetExamRecordById, but the server request is awaited.
    /// </summary>
    public async Task<ExamRecord> GetExamRecordByIdAsync(string examRecordId)
    {
        var examRecord = ExamRecords.FirstOrDefault(m => m.Id == examRecordId);
        if (examRecord == null)
            examRecord = _localDataManager.Get<ExamRecord>(examRecordId);

        if (examRecord == null)
            examRecord = await _vCloudClientManager.Remedical.GetExamRecordAsync(examRecordId);

        return examRecord;
    }

    /// <summary>
    /// Resets the caller's filter to the first page; the result is returned without being added to
    /// the cache.
    /// </summary>
    public async Task<IEnumerable<ExamRecord>> GetExamRecordsAsync(IExamRecordFilter filter)
    {
        filter.StartIndex = 0;
        return await LoadExamRecordsAsync(filter);
    }

    /// <summary>
    /// Materializes the server result into a list. On an exception it shows a hint, choosing the
    /// carotid OEM message key when that platform flag is set, logs the error, and returns an empty
    /// list instead of throwing.
    /// </summary>
    private async Task<IList<ExamRecord>> LoadExamRecordsAsync(IExamRecordFilter filter)
    {
        IList<ExamRecord> examRecords = new List<ExamRecord>();
        try
        {
            examRecords = (await _vCloudClientManager.Remedical.GetExamRecordsAsync(filter)).ToList();
        }
        catch (Exception ex)
        {
            var uiManager = AppManager.Instance.GetManager<IUIManager>();
            if (AppManager.Instance.GetManager<IPlatformManager>().IsCarotidOem)
                uiManager.ShowHintMessage("DataOperateRefreshHint");
            else
                uiManager.ShowHintMessage("FailedToGetExamRecordFromServer");
            Logger.WriteLineError($"get exam records exception: {ex}");
            // On failure no records are returned, so a failed refresh ends with an empty cache
            // and a failed next page adds nothing.
            return examRecords;
        }

        return examRecords;
    }

    protected override void OnDisposeManagedResource()
    {
    }

    /// <summary>
    /// Marks the cache as loaded before raising SearchExamRecordsDone, so handlers already see
    /// ExamRecordsLoaded as true.
    /// </summary>
    protected virtual void OnSearchExamRecordsDone()
    {
        _examRecordsloaded = true;
        SearchExamRecordsDone?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Contains no await, so despite async void it logs and raises SelectedExamRecordChanged
    /// synchronously within the setter.
    /// </summary>
    protected virtual async void OnSelectedExamRecordChanged()
    {
        Logger.WriteLineInfo(
            $"ExamRecord with PatientId:{SelectedExamRecord?.PatientId}, PatientName: {SelectedExamRecord?.PatientName} CreateTime: {SelectedExamRecord?.CreateTime} is selected");
        SelectedExamRecordChanged?.Invoke(this,
            EventArgs.Empty);
    }

    /// <summary>
    /// Resets the shared filter's state to Unknown and empties the cache; the loaded flag is left
    /// as it was.
    /// </summary>
    public void ClearCache()
    {
        if (_examRecordFilter != null)
            _examRecordFilter.ExamRecordState = RecordFilterType.Unknown;
        _examRecords.Clear();
    }

    // 状态发生变更时重新赋值
    public void OnExamQualityChanged(string examRecordId, QualifiedState qualifiedState, QualityType qualityType)
    {
        // Acts only when the changed record is the one tracked for chat. It selects that record,
        // which may raise SelectedExamRecordChanged, before writing the new quality values and
        // raising QualityStatusChanged.
        _examRecordMananer = AppManager.Instance.GetManager<IExamRecordManager>();
        if (ExamRecordIdOfChat == examRecordId)
        {
            //先拿到当前检查并赋值
            var NowCheck = _examRecordMananer.GetExamRecordById(examRecordId);
            _examRecordMananer.SelectedExamRecord = NowCheck;

            NowCheck.QualityType = qualityType;
            NowCheck.QualifiedState = qualifiedState;
            QualityStatusChanged?.Invoke(this, new QualityStatusArgs(examRecordId, qualifiedState, qualityType));
        }
    }

    /// <summary>
    /// Returns the page of records together with the ids of all records that match the label
    /// search, so the positive and negative counts can be computed over every match, not just one
    /// page.
    /// </summary>
    public async Task<(IEnumerable<ExamRecord> PageExamRecords, IReadOnlyList<string> SearchedIds)>
        GetExamRecordsWithLabelsAsync(IExamRecordWithLabelsFilter filter)
    {
        IReadOnlyList<ExamRecord> examRecords;
        IReadOnlyList<string> allLabelIds;
        try
        {
            (var pageExamRecords, allLabelIds) = await _vCloudClientManager.Remedical
                .GetExamWithLabelsRecordsAsync(filter);
            // Copied into a list so the returned page does not depend on the server result
            // enumerable.
            examRecords = pageExamRecords.ToList();
        }
        catch (Exception ex)
        {
            var uiManager = AppManager.Instance.GetManager<IUIManager>();
            if (AppManager.Instance.GetManager<IPlatformManager>().IsCarotidOem)
                uiManager.ShowHintMessage("DataOperateRefreshHint");
            else
                uiManager.ShowHintMessage("FailedToGetExamRecordFromServer");

            Logger.WriteLineError($"get exam records exception: {ex}");

            // A failure returns the live cache, which the refresh then clears, paired with an empty
            // id list so SearchedAllIds is reset.
            return (_examRecords, new List<string>());
        }

        return (examRecords, allLabelIds);
    }

    //是否有质控权限
    public void IfHasQCPermission()
    {
        // Sets the account's QC permission only when the account has the QualityControl feature.
        // Without that feature, or when an exception is caught and logged, the flag keeps its
        // previous value.
        try
        {
            // A local client manager resolved here hides the field of the same name for the rest
            // of this method.
            var _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            var qcPics = _vCloudClientManager.Remedical.GetAllQCInfosOfPicAndVideoByRecordId(SelectedExamRecord?.Id); //拿到所有质控的照片和视频
            var qcReport = _vCloudClientManager.Remedical.GetAllQCInfosOfReportByRecordId(SelectedExamRecord?.Id); //拿到所有质控报告
            List<string> controlPersonIds = new List<string>();
            var feature = _accountManager.Features.FirstOrDefault(x => x.Name == "QualityControl");
            if (feature != null)
            {
                // A record with no quality-control entries for either pictures/videos or reports
                // counts as permitted.
                if (qcPics.QualityControlGroupDatas.Count == 0 &&
                    qcReport.QualityControlGroupDatas.Count == 0) //拿到的照片或者视频数为0，已报告数也为0的情况返回true,否则继续遍历查询这个账号是否有质控权限。 
                {
                    _accountManager.ifHasQCPermission = true;
                    return;
                }
                else
                {
                    foreach (var picGroup in qcPics?.QualityControlGroupDatas) //图片视频
                    {
                        foreach (var picData in picGroup.QualityControlDatas)
                        {
                            controlPersonIds.Add(picData.ControlPersonId);
                        }
                    }

                    foreach (var reportGroup in qcReport?.QualityControlGroupDatas) //报告
                    {
                        foreach (var reportData in reportGroup.QualityControlDatas)
                        {
                            controlPersonIds.Add(reportData.ControlPersonId);
                        }
                    }

                    // Otherwise the account is permitted only if its id appears among the control
                    // persons of any picture, video or report entry. For example, ids {a, b} with
                    // account b gives true, and account c gives false.
                    if (controlPersonIds.FirstOrDefault(p => p == _vCloudClientManager.Account.AccountId) != null)
                    {
                        _accountManager.ifHasQCPermission = true;
                        return;
                    }
                    else
                    {
                        _accountManager.ifHasQCPermission = false;
                        return;
                    }
                }
            }
        }
        catch (Exception)
        {
            Logger.WriteLineInfo($"MultiDisplayPanelViewModel.IfHasQCPermission()");
        }
    }

    //切换studyGrid的check后，判断质控入口是否显示
    public void IfShowQCScoreCommond(string Id)
    {
        // Runs the permission check first, so the flag read below reflects the currently selected
        // record.
        IfHasQCPermission();
        List<QCRecord> records = new List<QCRecord>();
        var qcDatas = _vCloudClientManager.Remedical.GetQualityControlDatasById(Id); //qcDatas质控数据
        if (qcDatas != null)
        {
            List<QCRecord> qcRecords = new List<QCRecord>();
            // Each QC entry is read by index 0 to 4 of ScoreItems, so every entry needs at least
            // five score items. Control time is shown in local time as "yyyy-MM-dd HH:mm:ss".
            foreach (var q in qcDatas?.QualityControlDatas)
            {
                QCRecord record = new QCRecord(q.ControlPersonId);
                record.SelectedImgId = Id;
                record.QCOpinions = q.Opinion;
                record.QCScore = q.Score;
                record.QCPersonnel = q.ControlPersonName;
                record.QCTime = q.ControlTime.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss");
                record.ComprehensiveScore = q.Score;
                record.ImageSharpnessScore = q.ScoreItems[0].Score;
                record.ImageMarkerScore = q.ScoreItems[1].Score;
                record.ImageBodyMarkScore = q.ScoreItems[2].Score;
                record.CenterImageScore = q.ScoreItems[3].Score;
                record.PositiveLesionMeasurementScore = q.ScoreItems[4].Score;
                qcRecords.Add(record);
                records.AddRange(qcRecords);
            }

            // Visibility rules in order: any AI diagnosis info hides the entry. Without scoring
            // jurisdiction or permission it shows only when QC records exist; otherwise it shows.
            // If no QC data came back, the visibility flag is left unchanged.
            if (SelectedExamRecord?.AIDiagnosisRecordInfos?.ToList().Count > 0)
            {
                IfShowQCScoreCommand = false;
            }
            else if (!_vCloudClientManager.Remedical.IfCurrenntAccountHasQualityControlJurisdiction() ||
                     _accountManager.ifHasQCPermission == false)
            {
                if (records.Count > 0)
                {
                    IfShowQCScoreCommand = true;
                }
                else
                {
                    IfShowQCScoreCommand = false;
                }
            }
            else
            {
                IfShowQCScoreCommand = true;
            }
        }

        // Both description flags mirror the permission flag and are set on every call. For
        // example, no permission but two QC records and no AI info gives visible true and both
        // descriptions false.
        if (_accountManager.ifHasQCPermission)
        {
            OnChangeQCScoreCommandDiscription = true;
            ThirdDicomOnChangeQCScoreCommandDiscription = true;
        }
        else
        {
            OnChangeQCScoreCommandDiscription = false;
            ThirdDicomOnChangeQCScoreCommandDiscription = false;
        }
    }
}

/// <summary>
/// Event data naming the exam record that was finished.
/// </summary>
public class ExamRecordFinishedArgs : EventArgs
{
    public ExamRecordFinishedArgs(string examRecordId)
    {
        ExamRecordId = examRecordId;
    }

    public string ExamRecordId { get; }
}

/// <summary>
/// Event data with the record id and the new qualified state and quality type, as raised by
/// OnExamQualityChanged.
/// </summary>
public class QualityStatusArgs : EventArgs
{
    public QualityStatusArgs(string examRecordId, QualifiedState qualifiedState, QualityType qualityType)
    {
        ExamRecordId = examRecordId;
        QualifiedState = qualifiedState;
        QualityType = qualityType;
    }

    public string ExamRecordId { get; }
    public QualifiedState QualifiedState { get; }
    public QualityType QualityType { get; }
}

/// <summary>
/// A property bag holding a file buffer with a position and a total size.
/// </summary>
public class GetPackingReportFileInfos
{
    public IBuffer FileData { get; set; }
    public long FilePosition { get; set; }
    public long CountSize { get; set; }
}


/// <summary>
/// Outcome of a QC data request: a success flag, an error message, and the returned quality-control
/// messages.
/// </summary>
public class GetQCDataByIdResult
{
    public bool IsSuccess { get; set; }
    public string ErrMessage { get; set; }

    public IReadOnlyList<QualityControlMessage2> QualityControlDatas { get; set; }
}
