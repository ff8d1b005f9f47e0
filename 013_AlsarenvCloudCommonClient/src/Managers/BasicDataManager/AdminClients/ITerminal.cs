/*
 * Describes a terminal account entity: login name and password, description, serial number, model,
 * owning organization and a live-support flag, on top of IEntity's Id and CreateTime.
 */
using System.ComponentModel;

namespace Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients
{
    /// <summary>
    /// 终端账户
    /// </summary>
    public interface ITerminal : IEntity
    {
        /// <summary>
        /// 用户名
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// 登录密码
        /// </summary>
        string Password { get; set; }

        string Description { get; set; }

        string SerialNumber { get; set; }

        string Model { get; set; }

        /// <summary>
        /// Holds the full IOrganization object, not just its id.
        /// </summary>
        IOrganization Organization { get; set; }

        bool SupportLive { get; set; }
    }
}
