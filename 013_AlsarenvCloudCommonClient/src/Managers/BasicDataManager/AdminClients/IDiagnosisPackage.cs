using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients
{
    /// <summary>
    /// 检验项
    /// </summary>
    public interface IDiagnosisPackage : IEntity
    {
        /// <summary>
        /// 创建此诊断项的管理员信息
        /// </summary>
        IAccountInfo CreateAdmin { get; set; }

        /// <summary>
        /// 获取或设置诊断项名称
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// 获取或设置诊断项描述
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// 获取或设置检查项目
        /// </summary>
        ICollection<IDiagnosisItem> DiagnosisItems { get; }

        /// <summary>
        /// Selection state for list views, kept alongside the package's items.
        /// </summary>
        bool IsSelected { get; set; }
    }
}
