using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.RemoteConsultation;
using Alsaren.vCloud.Protocol.Infrastructures;


namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    /// <summary>
    /// Remote diagnosis feature contract. Failures come back as null or false results, as the
    /// per-method notes state.
    /// </summary>
    public interface IRemoteDiagnosis :IFeature
    {
        /// <summary>
        /// Raised for each consultation image pushed to this client.
        /// </summary>
        event EventHandler<ConsultationRecordImage> PushImageReceived;


        /// <summary>
        /// 创建远程诊断记录
        /// </summary>
        /// <param name="record">远程诊断记录实体</param>
        /// <returns>返回异步任务:失败返回null;成功返回consultationId</returns>
        Task<string> CreateAppointmentAsync(ConsultationRecord record);


        /// <summary>
        /// 异步更新诊断记录状态
        /// </summary>
        /// <param name="record">记录id</param>
        /// <param name="consultationState">状态</param>
        /// <returns></returns>
        Task<bool> UpdateRecordStateAysnc(string record, ConsultationState consultationState);

        /// <summary>
        /// 同步更新诊断记录状态
        /// </summary>
        /// <param name="record">记录id</param>
        /// <param name="consultationState">状态</param>
        /// <returns></returns>
        bool UpdateRecordState(string record, ConsultationState consultationState);

        /// <summary>
        /// 获取医院信息列表
        /// </summary>
        /// <returns></returns>
        Task<IEnumerable<OrganizationInfo>> GetHospitalsAsync();

        /// <summary>
        /// 分页获取预约记录
        /// </summary>
        /// <param name="pageIndex">记录索引</param>
        /// <param name="pageSize">当前记录数</param>
        /// <param name="filter">过滤</param>
        /// <returns></returns>
        Task<List<ConsultationRecord>> FindAppointments(int pageIndex, int pageSize,IClientConsultationRecordFilter filter);

        /// <summary>
        /// 获取专家列表
        /// </summary>
        /// <returns></returns>
        Task<List<DoctorInfo>> FindDoctors();

        /// <summary>
        /// Returns consultations for one doctor between startTime and endTime.
        /// </summary>
        Task<List<ConsultationRecord>> FindExportedConsultations(string doctorId,DateTime startTime,DateTime endTime);

        /// <summary>
        /// 根据医院id 获取专家列表
        /// </summary>
        /// <returns></returns>
        Task<IEnumerable<UserProfile>> GetExpertsAsync(string hospitalId);

        /// <summary>
        /// 安排体检
        /// </summary>
        /// <param name="id"></param>
        /// <param name="arrangeDt">安排时间</param>
        /// <param name="expertId">专家id</param>
        /// <returns></returns>
        Task<bool> ArrangeConsultationAsync(string id,DateTime arrangeDt,string expertId);

        /// <summary>
        /// 撤销远程会诊
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        Task<bool> WithDrawConsultationRecordAsync(string id);

        /// <summary>
        /// 申请人删除预约
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        Task<bool> DeleteConsultationRecordAsync(string id);



        /// <summary>
        /// 编辑预约 
        /// </summary>
        /// <param name="id"></param>
        /// <param name="record"></param>
        /// <returns></returns>
        Task<bool> UpdateAppointmentAsync(string id, ConsultationRecord record);


        /// <summary>
        /// 结束诊断
        /// </summary>
        /// <param name="consultationRecordId"></param>
        Task<bool> FinishConsultationRecordAsync(string consultationRecordId);

        /// <summary>
        /// 结束诊断
        /// </summary>
        /// <param name="consultationRecordId"></param>
        /// <returns></returns>
        bool FinishConsultationRecord(string consultationRecordId);

        /// <summary>
        /// 发送会诊图像数据
        /// </summary>
        /// <param name="consultationRecordId">会诊记录Id</param>
        /// <param name="imageData">图像数据</param>
        /// <param name="imageId">图像ID</param>
        /// <param name="imageType">图像类型</param>
        /// <param name="reportEditorId"></param>
        /// <returns>方法返回值</returns>
        Task<string> SendConsultationImageAsync(string consultationRecordId,byte[] imageData,string imageId,string imageType,string reportEditorId);

        /// <summary>
        /// The blocking form returns nothing, so there is no image id or result for the caller to
        /// use.
        /// </summary>
        void SendConsultationImage(string consultationRecordId, byte[] imageData, string imageId, string imageType, string reportEditorId);

        /// <summary>
        /// Available in both the feature and the manager, with the same signature.
        /// </summary>
        DoctorVersionInfo CheckDoctorVersion(string doctorId);
    }
}
