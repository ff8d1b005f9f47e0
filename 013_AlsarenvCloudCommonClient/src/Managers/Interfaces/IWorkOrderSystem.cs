using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    // Inside the namespace block: the namespace Managers.WorkOrder would hide the type otherwise.
    using WorkOrder = Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.WorkOrder;

    /// <summary>
    /// 预约单系统
    /// </summary>
    public interface IWorkOrderSystem : IFeature
    {
        /// <summary>
        /// 获取预约单
        /// </summary>
        /// <param name="filter">筛选条件</param>
        /// <returns></returns>
        Task<WorkOrdersResult> GetWorkOrdersAsync(IWorkOrderFilter filter);

        /// <summary>
        /// 创建预约单
        /// </summary>
        /// <param name="organizationId">体检中心Id</param>
        /// <param name="terminalId">终端Id</param>
        /// <param name="docterId">检查医生Id</param>
        /// <param name="packageIds">套餐Ids</param>
        /// <param name="appointmentTime">体检时间</param>
        /// <param name="identityCardId">身份证</param>
        /// <param name="firstName">名</param>
        /// <param name="lastName">姓</param>
        /// <param name="genderType">性别</param>
        /// <param name="birthday">生日</param>
        /// <param name="medicalHistories">病史</param>
        /// <returns></returns>
        Task<WorkOrder> CreateWorkOrderAsync(string organizationId, string terminalId, string docterId, IEnumerable<string> packageIds, DateTime appointmentTime, string identityCardId, string firstName, string lastName, GenderType genderType, DateTime birthday, IEnumerable<MedicalHistory> medicalHistories);

        /// <summary>
        /// 删除指定预约单
        /// </summary>
        /// <param name="workOrderId"></param>
        /// <returns></returns>
        Task DeleteWorkOrderAsync(string workOrderId);

        /// <summary>
        /// 更新预约单
        /// </summary>
        /// <param name="workOrderId">预约单Id</param>
        /// <param name="terminalId">终端Id</param>
        /// <param name="docterId">检查医生Id</param>
        /// <param name="packageIds">套餐Ids</param>
        /// <param name="appointmentTime">体检时间</param>
        /// <param name="identityCardId">身份证</param>
        /// <param name="firstName">名</param>
        /// <param name="lastName">姓</param>
        /// <param name="genderType">性别</param>
        /// <param name="birthday">生日</param>
        /// <param name="medicalHistories">病史</param>
        /// <returns></returns>
        Task UpdateWorkOrderAsync(string workOrderId, string terminalId, string docterId, IEnumerable<string> packageIds, DateTime appointmentTime, string identityCardId, string firstName, string lastName, GenderType genderType, DateTime birthday, IEnumerable<MedicalHistory> medicalHistories);

        /// <summary>
        /// 获取体检中心的可用（已启用）套餐
        /// </summary>
        /// <param name="organizationId">体检中心Id</param>
        /// <returns></returns>
        Task<IEnumerable<ExamPackage>> GetAvailableExamPackagesAsync(string organizationId);

        /// <summary>
        /// 获取体检中心的可用（已启用）医生
        /// </summary>
        /// <param name="organizationId">体检中心Id</param>
        /// <returns></returns>
        Task<IEnumerable<LocalUserAddress>> GetAvailableDoctors(string organizationId);

    }
}
