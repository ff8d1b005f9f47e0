namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales
{
    /// <summary>
    /// 上传补丁包结果
    /// </summary>
    public enum UploadPatchResult
    {
        /// <summary>
        /// 重名
        /// </summary>
        DuplicatedName,
        /// <summary>
        /// 获取存储服务器地址失败
        /// </summary>
        GetStorageServerUrlFailed,
        /// <summary>
        /// 文件上传失败
        /// </summary>
        UploadFileFailed,
        /// <summary>
        /// 补丁信息上传失败
        /// </summary>
        UploadPatchFailed,
        /// <summary>
        /// 成功
        /// </summary>
        Successful
    }
}
