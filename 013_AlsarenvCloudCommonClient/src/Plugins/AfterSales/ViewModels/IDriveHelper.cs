using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
{
    /// <summary>
    /// 磁盘帮助类
    /// </summary>
    public interface IDriveHelper
    {
        /// <summary>
        /// 获取驱动器信息集合
        /// </summary>
        /// <param name="path">绝对路径</param>
        /// <returns></returns>
        List<DriverInfo> GetDriverInfos(string path);
    }
}
