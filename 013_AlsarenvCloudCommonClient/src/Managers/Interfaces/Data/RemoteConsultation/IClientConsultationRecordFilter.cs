using System;
using System.Collections.Generic;
using Alsaren.IUS.Common;
using Alsaren.vCloud.Common.Client.Common.Models;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation
{
    /// <summary>
    /// 会诊室情况信息筛选器
    /// </summary>
    public interface IClientConsultationRecordFilter : IConsultationRecordFilter, IDisposable
    {
        /// <summary>
        /// 当前机构的上级医院
        /// </summary>
        List<OrgainzationOption> SuperiorHospitals { get; }

        /// <summary>
        /// 当前机构的下级医院
        /// </summary>
        List<OrgainzationOption> LowerHospitals { get; }

        /// <summary>
        /// 数据更新事件
        /// </summary>
        event EventHandler DataUpdated;

        /// <summary>
        /// 状态初始化
        /// </summary>
        void Reset();
    }
}
