using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// Internal contract for patch uploads and for the system and custom OS and software version
    /// lists. Patches are matched against these versions.
    /// </summary>
    internal interface IPatchManager : IClientManager, IDisposable
    {
        /// <summary>
        /// 获取系统OS版本号
        /// </summary>
        /// <returns></returns>
        List<string> GetSystemOsVersions();
        /// <summary>
        /// 获取自定义OS版本号
        /// </summary>
        /// <returns></returns>
        List<string> GetCustomOsVersions();
        /// <summary>
        /// 获取系统软件版本号
        /// </summary>
        /// <returns></returns>
        List<string> GetSystemSoftwareVersions();
        /// <summary>
        /// 获取自定义软件版本号
        /// </summary>
        /// <returns></returns>
        List<string> GetCustomSoftwareVersions();

        /// <summary>
        /// 上传补丁
        /// </summary>
        /// <param name="patch"></param>
        /// <param name="progress"></param>
        /// <param name="cancelTokenSource"></param>
        /// <param name="isNeedCut"></param>
        /// <returns></returns>
        UploadPatchResult UploadPatch(PatchInfo patch, Action<double> progress = null,
            CancellationTokenSource cancelTokenSource = null, bool isNeedCut=false);

        /// <summary>
        /// 获取补丁列表
        /// </summary>
        /// <returns></returns>
        Task<IEnumerable<PatchInfo>> GetPatchesAsync(string keyword);

        /// <summary>
        /// 移除补丁
        /// </summary>
        /// <param name="patchId"></param>
        /// <returns></returns>
        Task<bool> RemovePatchesAsync(string patchId);

        /// <summary>
        /// 更新指定补丁
        /// </summary>
        /// <param name="Id"></param>
        /// <param name="patchName"></param>
        /// <param name="minVersion"></param>
        /// <param name="maxVersion"></param>
        /// <param name="description"></param>
        /// <param name="isSonopost"></param>
        /// <returns></returns>
        Task<bool> UpdatePatchInfoAsync(string Id, string patchName, string minVersion, string maxVersion, string description,bool isSonopost);

        /// <summary>
        /// 删除自定义软件版本
        /// </summary>
        /// <param name="version"></param>
        void DeleteSoftVersionInfo(string version);

        /// <summary>
        /// 存储自定义软件版本
        /// </summary>
        /// <param name="version"></param>
        void StoreSoftVersionInfo(string version);

        /// <summary>
        /// 删除自定义操作系统版本
        /// </summary>
        /// <param name="version"></param>
        void DeleteOsVersionInfo(string version);

        /// <summary>
        /// 存储自定义操作系统版本
        /// </summary>
        /// <param name="version"></param>
        void StoreOsVersionInfo(string version);

        /// <summary>
        /// 检查软件版本号是否存在
        /// </summary>
        /// <param name="version"></param>
        /// <returns></returns>
        bool CheckSoftVersion(string version);

        /// <summary>
        /// 检查操作系统版本号是否存在
        /// </summary>
        /// <param name="version"></param>
        /// <returns></returns>
        bool CheckOsVersion(string version);

    }
}
