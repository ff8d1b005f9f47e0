using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients
{
    /// <summary>
    /// 单位
    /// </summary>
    public interface IOrganization : IEntity
    {
        /// <summary>
        /// 单位中文名称
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// 单位描述
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// 获取或设置单位所在国家
        /// </summary>
        Country Country { get; set; }

        /// <summary>
        /// 获取或设置单位所在省份
        /// </summary>
        Province Province { get; set; }

        /// <summary>
        /// 获取或设置单位所在城市
        /// </summary>
        City City { get; set; }

        /// <summary>
        /// 获取或设置账户的创建者
        /// </summary>
        string CreateAccount { get; set; }

        /// <summary>
        /// 获取或设置当前单位拥有的诊断项
        /// </summary>
        IList<DiagnosisPackage> DiagnosisPackages { get; set; }

        /// <summary>
        /// 获取或设置单位阅片最大数量
        /// </summary>
        int MaxWorkOrderNumber { get; set; }
    }
}
