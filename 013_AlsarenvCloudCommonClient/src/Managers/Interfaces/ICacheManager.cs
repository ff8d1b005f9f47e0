/*
 * Declares a single operation for clearing a component's cached data.
 */
using Alsaren.IUS.Common.Client;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public interface ICacheManager
    {
        /// <summary>
        /// 清除缓存
        /// </summary>
        void ClearCache();
    }
}
