/*
 * Declares a settings source whose Read returns an ISetting; IUserSettingHelper extends it with
 * Write and Delete.
 */
using Alsaren.vCloud.Common.Client.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Common.Interfaces
{
    public interface ISettingHelper
    {
        /// <summary>
        /// 读取配置文件内信息
        /// </summary>
        /// <returns></returns>
        ISetting Read();
    }
}
