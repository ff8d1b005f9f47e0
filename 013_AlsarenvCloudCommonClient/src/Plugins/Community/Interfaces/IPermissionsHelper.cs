using System;
using System.Threading.Tasks;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces
{
    /// <summary>
    /// 权限操作类
    /// </summary>
    public interface IPermissionsHelper
    {
        /// <summary>
        /// 请求相机权限
        /// </summary>
        Func<Task<bool>> RequestPermissionsCamera { get; }

        /// <summary>
        /// 请求麦克风使用权限
        /// </summary>
        Func<Task<bool>> RequestPermissionsRecordAudio { get; }

        /// <summary>
        /// 请求读取相册权限
        /// </summary>
        Func<Task<bool>> RequestPermissionsReadPhoto { get; }

        /// <summary>
        /// 请求读取联系人权限
        /// </summary>
        Func<Task<bool>> RequestPermissionsReadContacts { get; }

        /// <summary>
        /// 判断是否又某权限
        /// </summary>
        Func<string, bool> HasPermission { get; }
    }
}
