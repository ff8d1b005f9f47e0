using Alsaren.vCloud.Common.Client.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Common.Interfaces
{
    /// <summary>
    /// Adds write and delete to the read-only settings helper, so one object manages the whole
    /// settings file lifecycle.
    /// </summary>
    public interface IUserSettingHelper: ISettingHelper
    {
        /// <summary>
        /// 保存配置文件信息
        /// </summary>
        /// <param name="param"></param>
        void Write(ISetting param);

        /// <summary>
        /// 删除配置文件
        /// </summary>
        void Delete();
    }
}
