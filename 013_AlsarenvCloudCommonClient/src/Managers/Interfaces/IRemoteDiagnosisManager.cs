/*
 * Declares the client contract for consultation records, their images and videos, appointments,
 * follow-up visits and evaluations. Collections are exposed as read-only enumerables, each paired
 * with a CollectionChangedArgs event, so views can react to additions and removals instead of
 * re-reading. Server-facing operations return Task<bool> or a Task of data, and a few methods such
 * as GetConsultationRecord and UpdateConsultationState return results synchronously. The follow-up
 * and evaluation loaders return no list of their own; the lists are held in separate settable
 * properties that have their own change events. The interface also inherits IDisposable and
 * ILoadDataBeforeShowMainPageManager.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation;
using Alsaren.vCloud.Common.Client.Managers.RemoteDiagnosis;
using Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.RemoteDiagnosis;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public interface IRemoteDiagnosisManager : IClientManager,
        IDisposable,
        ILoadDataBeforeShowMainPageManager
    {
        /// <summary>
        /// A settable id string that stands apart from SelectedConsultationRecord and
        /// SetSelectedConsultationRecord; nothing in this interface links them, so do not assume
        /// that setting one updates the others.
        /// </summary>
        string CurrentConsultationRecordId { get; set; }

        /// <summary>
        /// A plain EventHandler with no payload, so handlers must read the manager's own state to
        /// learn which record finished.
        /// </summary>
        event EventHandler ConsultationFinished;

        event EventHandler DownFinished;

        /// <summary>
        /// Declared as Action&lt;bool&gt; rather than EventHandler, so handlers receive only the
        /// flag and no sender; SetIsRecording and SetIsPause near the end of the interface take the
        /// same bool.
        /// </summary>
        event Action<bool> IsRecording;

        event Action<bool> IsPauseRecord;

        /// <summary>
        /// The payload is a bare string, not an args type.
        /// </summary>
        event EventHandler<string> StartConsultation;

        event EventHandler<ConsulationDataUploadEventArgs> ConsulationDataUploadStateChanged;

       
        /// <summary>响应数据屏会话记录变化事件</summary>
        event EventHandler<CollectionChangedArgs<ConsultationRecord>> ConsultationRecordsChanged;

        /// <summary>响应数据屏当前会话记录变化事件</summary>
        event EventHandler<ConsultationRecord> ConsultationRecordUpdated;

        /// <summary>结束会诊，结束录制事件</summary>
        event Action<string, string, string> EndRecordingAtTheEndOfConsultationEventHandler;


        /// <summary>会话记录集合</summary>
        IEnumerable<ConsultationRecord> ConsultationRecords { get; }

        #region 预约
        /// <summary>
        /// Get-only, so this interface offers no way to swap the filter instance.
        /// </summary>
        IClientConsultationRecordFilter AppointmentFilter { get; }
        #endregion

        /// <summary>当前选中的记录</summary>
        ConsultationRecord SelectedConsultationRecord { get; set; }

        /// <summary>
        /// The same TerminalScreenState type is carried by TerminalLiveScreenStateChanged, declared
        /// further down.
        /// </summary>
        TerminalScreenState TerminalScreenState { get; set; }

        /// <summary>响应当前选中顺序修改</summary>
        event EventHandler SelectedConsultationRecordChanged;

        /// <summary>会话记录图片集合变化</summary>
        event EventHandler<CollectionChangedArgs<ConsultationRecordImage>> ConsultationRecordImagesCollectionChanged;

        /// <summary>
        /// The video counterpart of ConsultationRecordImagesCollectionChanged, using the same
        /// CollectionChangedArgs pattern.
        /// </summary>
        event EventHandler<CollectionChangedArgs<ConsultationRecordVideo>> ConsultationRecordVideosCollectionChanged;

        IEnumerable<ConsultationRecordImage> ConsultationRecordImages { get; }

        /// <summary>
        /// Shares its element type with ConsultationRecords, so the same record object can appear
        /// in both sequences.
        /// </summary>
        IEnumerable<ConsultationRecord> DownloadingCousultationRecord { get; }

        /// <summary>
        /// Unlike the read-only IEnumerable collections, this is a settable, mutable List, so any
        /// holder of the interface can replace it or change its contents.
        /// </summary>
        List<FollowUpVisitClientMessage> FollowUpVisitRecords { get; set; }

        /// <summary>
        /// Carries no payload; handlers read FollowUpVisitRecords to get the data.
        /// </summary>
        event EventHandler OnFollowUpRecordsChangedHandler;

        event EventHandler<TerminalScreenState> TerminalLiveScreenStateChanged;

        /// <summary>动态图像集合</summary>
        IEnumerable<ConsultationRecordVideo> ConsultationRecordVideos { get; }
        bool IsConsultating { get; set; }

        string ExportFilePath { get; set; }

        bool IsExpert { get; set; }

        event EventHandler OnSubmitReportQCHandler;
        bool IfSubmitReportQC { get; set; }

        /// <summary>
        /// ISmallClassTrainingManager declares a property with the same name and IntPtr type.
        /// </summary>
        IntPtr CurrentConferenceWindowHandle { get; set; }

        Task<bool> CreateAppointmentAsync(ConsultationRecord record);
        Task<IEnumerable<OrganizationInfo>> GetHospitalsAsync();

        Task RefreshAppointmentsAsync();

        /// <summary>
        /// Takes only a start offset and no count, so the page size is decided by the
        /// implementation.
        /// </summary>
        Task LoadMoreAppointmentsAsync(int startIndex);

        #region 门户会诊

        /// <summary>
        /// 获取专家列表
        /// </summary>
        /// <returns></returns>
        Task<List<DoctorInfo>> FindDoctorsAsync();

        /// <summary>
        /// 查找已经导出的会诊纪录
        /// </summary>
        /// <param name="doctorId">专家Id</param>
        /// <param name="startTime">开始时间</param>
        /// <param name="endTime">结束时间</param>
        /// <returns></returns>
        Task<List<ConsultationRecord>> FindExportedConsultationsAsync(string doctorId, DateTime startTime, DateTime endTime);

        #endregion

        /// <summary>
        /// 获取会诊记录(会诊记录可能是新的，需要更新本地显示)
        /// </summary>
        /// <param name="id">会诊记录ID</param>
        /// <returns>会诊纪录，如果没有找到，则为null</returns>
        ConsultationRecord GetConsultationRecord(string id);

        Task<IEnumerable<UserProfile>> GetExpertsAsync(string hospitalId);

        Task<IEnumerable<UserProfile>> FindAllExpertsWithShiftsAsync(string hospitalId);

        /// <summary>
        /// Takes both the expert's id and display name, so a caller must keep the two consistent
        /// itself.
        /// </summary>
        Task<bool> ArrangeConsultationAsync(string id, DateTime arrangeDt, string expertId, string expertName);
        Task<bool> WithDrawConsultationAsync(string id);
        Task<bool> UpdateConsultationStateAsync(string recordId, ConsultationState consultationState);

        /// <summary>
        /// Works on SelectedConsultationRecord instead of taking an id, so the selection must be
        /// set before this is called.
        /// </summary>
        Task<bool> UpdateSelectedConsultationRecordStateAsync(ConsultationState consultationState);

        /// <summary>
        /// The synchronous counterpart of UpdateConsultationStateAsync, with the same parameters.
        /// </summary>
        bool UpdateConsultationState(string recordId, ConsultationState consultationState);


        void AddConsultationRecordImage(string id, byte[] data);
        /// <summary>
        /// Takes no arguments and returns void, so any outcome can only reach callers through
        /// events or state.
        /// </summary>
        void AgainDownloadConsulationDatas();
        void AddConsultationRecordVideo(string id, byte[] data);

        IEnumerable<ConsultationRecordImage> GetConsultationImages(string recordId);
        IEnumerable<ConsultationRecordVideo> GetConsultationVideos(string recordId);

        /// <summary>
        /// 更新会诊文件
        /// </summary>
        /// <param name="consultationId">会诊ID</param>
        /// <param name="consultationImagingMaterials">会诊影像资料</param>
        /// <param name="consultationPDFDatas">会诊PDFD资料</param>
        /// <returns>结果，如果返回FALSE，则说明更新失败</returns>
        Task<bool> UpdateConsultationFile(string consultationId, List<ConsultationFileMaterial> consultationImagingMaterials, List<ConsultationFileMaterial> consultationPDFDatas);
        /// <summary>
        /// Returns the same ConsultationFileMaterial type that UpdateConsultationFile accepts in
        /// its two lists.
        /// </summary>
        Task<IEnumerable<ConsultationFileMaterial>> GetPreFileItems(string consultationId);
        Task<bool> DeleteConsultationAsync(string id);
        Task<bool> UpdateAppointmentAsync(string id, ConsultationRecord record);
        /// <summary>
        /// Stores a caller-supplied Func&lt;int&gt; rather than a fixed number, so the value can be
        /// produced again on every call; GetScreenCount returns the same int type.
        /// </summary>
        void SetCheckScreenNumberFunction(Func<int> checkScreenNumber);
        int GetScreenCount();
        void RaiseConsultationFinished();
        /// <summary>
        /// Selects by id string, whereas the SelectedConsultationRecord setter takes the record
        /// object itself.
        /// </summary>
        void SetSelectedConsultationRecord(string consultationRecordId);

        /// <summary>
        /// Unlike AddConsultationRecordImage, this is asynchronous and returns a string instead of
        /// void.
        /// </summary>
        Task<string> SendImageAsync(string id, byte[] data, string imageUploader);
        void AddCaptureConsultationImage(ConsultationRecordImage image);
        DoctorVersionInfo CheckDoctorVersion(string doctorId);
        Task<bool> UpdateReportQualtityState(string examId, ConsultationState consultationStatus, QualityType qualityType);

        bool IsUploadingConsulationData();
        /// <summary>
        /// 获取指定的图片记录
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        List<ConsultationRecordImage> GetSpecifiedImageFile(string id);
        List<ConsultationRecordVideo> GetSpecifiedVideoFile(string id);

        void SetIsRecording(bool isRecording);
        void SetIsPause(bool isPause);

        #region 复诊提醒

        Task<bool> SetNeedFollowUpVisit(string consultationRecordId, bool isNeed);

        Task<bool> SetFollowUpVisitStatus(string consultationRecordId, FollowUpVisitStatus followUpVisitStatus);

        Task<bool> AddFollowUpVisitInfo(string consultationRecordId, string patientName, string patientPhone, string generalCase, string clinicalSituation, string doctor, DateTime occurredTime);

        Task<bool> DeleteFollowUpVisitInfo(List<string> ids);

        Task<List<FollowUpVisitClientMessage>> GetFollowUpVisitInfo(string consultationRecordId);

        Task<bool> UpdateFollowUpVisitInfo(string id, string generalCase, string clinicalSituation);


        /// <summary>
        /// Its Action&lt;bool, string&gt; shape matches the (bool value, string
        /// consultationRecordId) parameters of ChangeFollowUpStatus.
        /// </summary>
        event Action<bool, string> OnFollowUpStatusChangedHandler;

        /// <summary>
        /// 切换复诊申请状态
        /// </summary>
        /// <param name="value"></param>
        /// <param name="consultationRecordId"></param>
        void ChangeFollowUpStatus(bool value, string consultationRecordId);
        /// <summary>
        /// 复诊申请状态
        /// </summary>
        FollowUpVisitStatus FollowUpVisitStatus { get; set; }

        /// <summary>
        /// 获取复诊申请信息
        /// </summary>
        void GetFollowUpVisitRecords();
        #endregion


        /// <summary>
        /// 通过房间Id查询会诊信息
        /// </summary>
        /// <param name="roomId"></param>
        Task<string> GetConsulationInfoByRoomIdRequest(string roomId);

        /// <summary>
        /// 会诊结束时关闭视频录制
        /// </summary>
        /// <param name="recordFolderCachePath"></param>
        /// <param name="patientName"></param>
        /// <param name="startRecordTime"></param>
        void EndRecordingAtTheEndOfConsultation(string recordFolderCachePath, string patientName, string startRecordTime);

        #region 评价
        Task<bool> AddConsultationEvaluate(string consultationRecordId, EvaluateGrade evaluateGrade, string feedback);

        Task<bool> DeleteConsultationEvaluate(List<string> ids);

        Task<bool> UpdateConsultationEvaluate(string id, EvaluateGrade evaluateGrade, string feedback);

        Task<List<ConsultationEvaluateClientMessage>> GetConsultationEvaluate(string id);
        Task<List<ConsultationEvaluateClientMessage>> GetConsultationEvaluateByIds(List<string> ids);

        /// <summary>
        /// Has the same (bool, string) shape as the OnEvaluationSubmited event.
        /// </summary>
        void ChangeEvaluationType(bool value, string consultationRecordId);

        event Action<bool, string> OnEvaluationSubmited;

        event EventHandler OnEvaluationsChangedHandler;

        /// <summary>
        /// A settable, mutable List like FollowUpVisitRecords; GetEvaluations returns only
        /// Task&lt;bool&gt;, so the data is read from this property.
        /// </summary>
        List<ConsultationEvaluateClientMessage> ConsultationEvaluations { get; set; }
        Task<bool> GetEvaluations();

        EvaluateGrade EvaluateGrade { get; set; }

        #endregion
    }
}
