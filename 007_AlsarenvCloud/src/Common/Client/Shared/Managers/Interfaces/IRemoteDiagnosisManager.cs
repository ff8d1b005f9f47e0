using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.RemoteConsultation;
using Alsaren.vCloud.Common.Client.Shared.Managers.RemoteDiagnosis;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    /// <summary>
    /// Stateful remote diagnosis manager holding the consultation list, the current selection and
    /// live-screen state; it loads before the main page is shown.
    /// </summary>
    public interface IRemoteDiagnosisManager : IClientManager, ILoadDataBeforeShowMainPageManager
    {
        /// <summary>
        /// A plain id, kept apart from SelectedConsultationRecord, so the two can differ.
        /// </summary>
        string CurrentConsultationRecordId { get; set; }

        event EventHandler ConsultationFinished;

        event EventHandler<CollectionChangedArgs<ConsultationRecord>> ConsultationRecordsChanged;

        event EventHandler<ConsultationRecord> ConsultationRecordUpdated;


        /// <summary>
        /// Read-only view; changes are reported through ConsultationRecordsChanged.
        /// </summary>
        IReadOnlyList<ConsultationRecord> ConsultationRecords { get; }


        /// <summary>
        /// 预约筛选接口
        /// </summary>
        IClientConsultationRecordFilter AppointmentFilter { get; }

        /// <summary>
        /// SelectedConsultationRecordChanged is raised without arguments, so handlers should read
        /// this property.
        /// </summary>
        ConsultationRecord SelectedConsultationRecord { get; set; }

        /// <summary>
        /// TerminalLiveScreenStateChanged carries the new state.
        /// </summary>
        TerminalScreenState TerminalScreenState { get; set; }

        event EventHandler SelectedConsultationRecordChanged;

        event EventHandler<CollectionChangedArgs<ConsultationRecordImage>> ConsultationRecordImagesCollectionChanged;

        event EventHandler<CollectionChangedArgs<ConsultationRecordVideo>> ConsultationRecordVideosCollectionChanged;

        INotificationList<ConsultationRecordImage> ConsultationRecordImages { get; }

        event EventHandler<TerminalScreenState> TerminalLiveScreenStateChanged;
        INotificationList<ConsultationRecordVideo> ConsultationRecordVideos { get; }

        /// <summary>
        /// Both flags are publicly settable, so any caller can change the consultation and expert
        /// state.
        /// </summary>
        bool IsConsultating { get; set; }
        bool IsExpert { get; set; }
        /// <summary>
        /// Returns bool, whereas IRemoteDiagnosis.CreateAppointmentAsync returns the consultation
        /// id or null.
        /// </summary>
        Task<bool> CreateAppointmentAsync(ConsultationRecord record);

        /// <summary>
        /// 获取医院列表 用于创建远程预约
        /// </summary>
        /// <returns></returns>
        Task<IEnumerable<OrganizationInfo>> GetHospitalsAsync();

        /// <summary>
        /// Reloads from the start; LoadMoreAppointments continues from startIndex.
        /// </summary>
        Task RefreshAppointments();


        Task LoadMoreAppointments(int startIndex);

        /// <summary>
        /// 获取专家列表
        /// </summary>
        /// <returns></returns>
        Task<List<DoctorInfo>> FindDoctors();

        /// <summary>
        /// 获取专家记录
        /// </summary>
        /// <returns></returns>
        Task<List<ConsultationRecord>> FindExportedConsultations(string doctorId, DateTime startTime, DateTime endTime);

        /// <summary>
        /// 根据记录Id获取记录
        /// </summary>
        /// <param name="id">记录id</param>
        /// <returns></returns>
        ConsultationRecord GetConsultationRecord(string id);

        /// <summary>
        /// 根据医院id 获取专家列表
        /// </summary>
        /// <returns></returns>
        Task<IEnumerable<UserProfile>> GetExpertsAsync(string hospitalId);

        /// <summary>
        /// 安排会诊
        /// </summary>
        /// <param name="id">诊断记录id</param>
        /// <param name="arrangeDt">安排时间</param>
        /// <param name="expertId">专家id</param>
        /// <param name="expertName">专家名字</param>
        /// <returns></returns>
        Task<bool> ArrangeConsultationAsync(string id, DateTime arrangeDt, string expertId, string expertName);

        /// <summary>
        /// 撤销体检
        /// </summary>
        /// <param name="id">诊断记录id</param>
        /// <returns></returns>
        Task<bool> WithDrawConsultationAsync(string id);


        /// <summary>
        /// 异步更新诊断记录状态
        /// </summary>
        /// <param name="recordId">记录id</param>
        /// <param name="consultationState">状态</param>
        Task<bool> UpdateConsultationStateAsync(string recordId,ConsultationState consultationState);

        /// <summary>
        /// 异步更新选中诊断记录状态
        /// </summary>
        /// <param name="consultationState">状态</param>
        /// <returns></returns>
        Task<bool> UpdateSelectedConsultationRecordStateAsync(ConsultationState consultationState);


        /// <summary>
        /// 同步更新诊断记录状态
        /// </summary>
        /// <param name="recordId">记录id</param>
        /// <param name="consultationState">状态</param>
        /// <returns></returns>
        bool UpdateConsultationState(string recordId, ConsultationState consultationState);

        /// <summary>
        /// 添加会诊图像
        /// </summary>
        /// <param name="id"></param>
        /// <param name="data"></param>
        void AddConsultationRecordImage(string id, byte[] data);

        /// <summary>
        /// 添加会诊视频
        /// </summary>
        /// <param name="id"></param>
        /// <param name="data"></param>
        void AddConsultationRecordVideo(string id, byte[] data);

        /// <summary>
        /// 获取会诊图像
        /// </summary>
        /// <param name="recordId"></param>
        /// <returns></returns>
        IEnumerable<ConsultationRecordImage> GetConsultationImages(string recordId);

        /// <summary>
        /// 获取会诊视频
        /// </summary>
        /// <param name="recordId"></param>
        /// <returns></returns>
        IEnumerable<ConsultationRecordVideo> GetConsultationVideos(string recordId);

        /// <summary>
        /// 删除预约
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        Task<bool> DeleteConsultationAsync(string id);

        /// <summary>
        /// 修改预约 返回true 表示修改成功 返回 false 不成功
        /// </summary>
        /// <param name="id">预约记录Id</param>
        /// <param name="record">预约记录</param>
        /// <returns></returns>
        Task<bool> UpdateAppointmentAsync(string id, ConsultationRecord record);

        /// <summary>
        /// 设置判断是否显示共享屏幕的函数
        /// </summary>
        /// <param name="checkScreenNumber"></param>
        void SetCheckScreenNumberFunction(Func<int> checkScreenNumber);

        /// <summary>
        /// 获取共享屏幕的数量
        /// </summary>
        /// <returns></returns>
        int GetScreenCount();

        /// <summary>
        /// 结束诊断
        /// </summary>
        /// <returns></returns>
        void RaiseConsultationFinished();

        /// <summary>
        /// Selection by id; the SelectedConsultationRecord setter takes a record.
        /// </summary>
        void SetSelectedConsultationRecord(string consultationRecordId);


        /// <summary>
        /// 异步发送会诊图像数据
        /// </summary>
        /// <param name="id">诊断记录Id</param>
        /// <param name="data">图像数据</param>
        /// <returns>传图请求返回值</returns>
        Task<string>  SendImageAsync(string id, byte[] data);

        /// <summary>
        /// Adds a captured image to this manager; unlike SendImageAsync, it takes a ready record.
        /// </summary>
        void AddCaptureConsultationImage(ConsultationRecordImage image);

        /// <summary>
        /// Same signature as IRemoteDiagnosis.CheckDoctorVersion.
        /// </summary>
        DoctorVersionInfo CheckDoctorVersion(string doctorId);
    }
}
