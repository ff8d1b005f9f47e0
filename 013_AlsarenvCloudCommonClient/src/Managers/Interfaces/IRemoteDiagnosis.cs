/*
 * Contract for the remote consultation feature: creating and scheduling consultation appointments,
 * listing hospitals, doctors and experts, moving a record through ConsultationState values, and
 * attaching images, videos and files. Several operations come in both a Task-returning and a
 * blocking form, such as finishing a record or changing its state. Follow-up visits and
 * evaluations are separate items addressed by their own ids, and their deletes take lists of ids.
 * Pushed images and consultation starts arrive through events rather than return values.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation;
using Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.RemoteDiagnosis;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// Inherits IFeature and IDisposable, so whoever creates an implementation owns its disposal.
    /// </summary>
    public interface IRemoteDiagnosis : IFeature, IDisposable
    {
        /// <summary>
        /// 远程会诊实时推送模式推送过来的图片的接口
        /// </summary>
        event EventHandler<ConsultationRecordImage> PushImageReceived;

        /// <summary>
        /// Carries a bare string rather than a record, so handlers that need the full consultation
        /// must look it up, for example through FindConsultation.
        /// </summary>
        event EventHandler<string> StartConsultation;

        /// <summary>
        /// Creates an appointment from a whole ConsultationRecord and returns a string, unlike the
        /// bool results of the update and delete calls.
        /// </summary>
        Task<string> CreateAppointmentAsync(ConsultationRecord record);

        /// <summary>
        /// 异步更新会诊状态
        /// </summary>
        /// <param name="record"></param>
        /// <param name="consultationState"></param>
        /// <returns></returns>
        Task<bool> UpdateRecordStateAysnc(string record, ConsultationState consultationState);

        /// <summary>
        /// 更新状态
        /// </summary>
        /// <param name="record">会诊记录</param>
        /// <param name="consultationState">新会诊状态</param>
        /// <returns></returns>
        bool UpdateRecordState(string record, ConsultationState consultationState);

        /// <summary>
        /// Returns OrganizationInfo items; the expert queries below are keyed by a hospitalId
        /// string.
        /// </summary>
        Task<IEnumerable<OrganizationInfo>> GetHospitalsAsync();

        /// <summary>
        /// Paged query that combines a filter object with a follow-up status and an evaluation
        /// grade; pageIndex and pageSize select the page.
        /// </summary>
        Task<List<ConsultationRecord>> FindAppointments(int pageIndex, int pageSize, IClientConsultationRecordFilter filter, FollowUpVisitStatus followUpStatus, EvaluateGrade evaluateGrade);

        Task<List<DoctorInfo>> FindDoctors();

        /// <summary>
        /// Selects one doctor's consultations within the startTime to endTime window.
        /// </summary>
        Task<List<ConsultationRecord>> FindExportedConsultations(string doctorId, DateTime startTime, DateTime endTime);

        Task<IEnumerable<UserProfile>> GetExpertsAsync(string hospitalId);

        Task<ConsultationRecord> FindConsultation(string id);

        /// <summary>
        /// Schedules the consultation identified by id at arrangeDt with the given expert; the bool
        /// reports success.
        /// </summary>
        Task<bool> ArrangeConsultationAsync(string id, DateTime arrangeDt, string expertId);

        /// <summary>
        /// Withdrawal and deletion are separate operations on the same record id, each reporting
        /// success as a bool.
        /// </summary>
        Task<bool> WithDrawConsultationRecordAsync(string id);

        Task<bool> DeleteConsultationRecordAsync(string id);

        /// <summary>
        /// Addresses the appointment by the separate id argument and supplies the new contents as a
        /// record.
        /// </summary>
        Task<bool> UpdateAppointmentAsync(string id, ConsultationRecord record);

        /// <summary>
        /// Imaging materials and PDF materials go in two separate lists of the same
        /// ConsultationFileMaterial type.
        /// </summary>
        Task<bool> UpdateConsultationFile(string consultationId, List<ConsultationFileMaterial> consultationImagingMaterials, List<ConsultationFileMaterial> consultationPDFDatas);

        /// <summary>
        /// 获取会诊附件数据
        /// </summary>
        /// <param name="consultationId"></param>
        /// <returns></returns>
        Task<IEnumerable<FileItemClientMessage>> GetPreFileItems(string consultationId);

        /// <summary>
        /// Async and blocking forms of finishing a record; the blocking one holds the calling
        /// thread until the bool is known, so UI code should prefer the Task version.
        /// </summary>
        Task<bool> FinishConsultationRecordAsync(string consultationRecordId);

        bool FinishConsultationRecord(string consultationRecordId);

        /// <summary>
        /// Sends raw image bytes with their id, type, report editor and uploader and yields a
        /// string; the void overload below takes the same arguments but gives the caller nothing
        /// back.
        /// </summary>
        Task<string> SendConsultationImageAsync(string consultationRecordId, byte[] imageData, string imageId, string imageType, string reportEditorId, string imageUploader);

        void SendConsultationImage(string consultationRecordId, byte[] imageData, string imageId, string imageType, string reportEditorId, string imageUploader);

        DoctorVersionInfo CheckDoctorVersion(string doctorId);

        /// <summary>
        /// 质控报告
        /// </summary>
        /// <param name="examId"></param>
        /// <param name="consultationStatus"></param>
        /// <param name="qualityType"></param>
        /// <returns></returns>
        Task<bool> UpdateReportQualtityState(string examId, ConsultationState consultationStatus, QualityType qualityType);


        /// <summary>
        /// Images are referenced by a token string and videos by a VideoTokenInfo, so neither call
        /// carries the media bytes; both return a bool synchronously.
        /// </summary>
        bool UploadConsultationImages(string consulationId, string imageToken, string userName);
        bool UploadConsulationVideos(string consulationId, VideoTokenInfo info, string userName);

        /// <summary>
        /// 设置该会诊是否需要回访
        /// </summary>
        /// <param name="consultationRecordId"></param>
        /// <param name="isNeed"></param>
        /// <returns></returns>
        Task<bool> SetNeedFollowUpVisit(string consultationRecordId, bool isNeed);

        /// <summary>
        /// 设置该会诊的回访状态
        /// </summary>
        /// <param name="consultationRecordId"></param>
        /// <param name="followUpVisitStatus"></param>
        /// <returns></returns>
        Task<bool> SetFollowUpVisitStatus(string consultationRecordId, FollowUpVisitStatus followUpVisitStatus);

        /// <summary>
        /// 添加回访信息
        /// </summary>
        /// <param name="consultationRecordId"></param>
        /// <param name="patientName"></param>
        /// <param name="patientPhone"></param>
        /// <param name="generalCase"></param>
        /// <param name="clinicalSituation"></param>
        /// <param name="doctor"></param>
        /// <param name="occurredTime"></param>
        /// <returns></returns>
        Task<bool> AddFollowUpVisitInfo(string consultationRecordId, string patientName, string patientPhone,
            string generalCase, string clinicalSituation, string doctor, DateTime occurredTime);

        /// <summary>
        /// 删除回访信息
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        Task<bool> DeleteFollowUpVisitInfo(List<string> ids);

        /// <summary>
        /// 获取回访信息
        /// </summary>
        /// <param name="consultationRecordId"></param>
        /// <returns></returns>
        Task<List<FollowUpVisitClientMessage>> GetFollowUpVisitInfo(string consultationRecordId);

        /// <summary>
        /// 更新回访
        /// </summary>
        /// <param name="id"></param>
        /// <param name="generalCase"></param>
        /// <param name="clinicalSituation"></param>
        /// <returns></returns>
        Task<bool> UpdateFollowUpVisitInfo(string id, string generalCase, string clinicalSituation);

        /// <summary>
        /// 通过房间ID获取会诊详情
        /// </summary>
        /// <param name="roomId"></param>
        /// <returns></returns>
        Task<string> GetConsulationInfoByRoomIdRequest(string roomId);

        /// <summary>
        /// 评价会诊
        /// </summary>
        /// <returns></returns>
        Task<bool> AddConsultationEvaluate(string consultationRecordId,EvaluateGrade evaluateGrade,string feedback);

        /// <summary>
        /// 删除会议评价
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        Task<bool> DeleteConsultationEvaluate(List<string> ids);

        /// <summary>
        /// 更新会诊评价
        /// </summary>
        /// <param name="id"></param>
        /// <param name="evaluateGrade"></param>
        /// <param name="feedback"></param>
        /// <returns></returns>
        Task<bool> UpdateConsultationEvaluate(string id,EvaluateGrade evaluateGrade, string feedback);

        /// <summary>
        /// 通过评价ID查询评价
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        Task<List<ConsultationEvaluateClientMessage>> GetConsultationEvaluate(string id);

        /// <summary>
        /// 通过集合获取评价
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        Task<List<ConsultationEvaluateClientMessage>> GetConsultationEvaluateByIds(List<string> ids);

        /// <summary>
        /// 通过医院获取远程专家列表
        /// </summary>
        /// <param name="hospitalId"></param>
        /// <returns></returns>
        Task<IEnumerable<UserProfile>> FindAllExpertsWithShiftsAsync(string hospitalId);
    }
}
