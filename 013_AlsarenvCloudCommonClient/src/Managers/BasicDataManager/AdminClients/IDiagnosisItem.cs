using System.ComponentModel;

namespace Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients
{
    /// <summary>
    /// 诊断项中的检验项
    /// </summary>
    public interface IDiagnosisItem : IEntity
    {
        /// <summary>
        /// 检验项名称
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// 检验项描述
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// 创建此检验项的管理员信息
        /// </summary>
        IAccountInfo CreateAdmin { get; set; }

        /// <summary>
        /// Selection state for list views; it sits on the data record itself.
        /// </summary>
        bool IsSelected { get; set; }
    }
}
