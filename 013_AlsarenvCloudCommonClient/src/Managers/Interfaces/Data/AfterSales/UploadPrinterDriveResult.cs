namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales
{
    /// <summary>
    /// 上传打印机驱动包结果
    /// </summary>
    public enum UploadPrinterDriveResult
    {
        /// <summary>
        /// 重名
        /// </summary>
        DuplicatedName,
        /// <summary>
        /// 终端上的配置已经有匹配的打印机
        /// </summary>
        DuplicatedPrinterModels,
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
        UploadFailed,
        /// <summary>
        /// 成功
        /// </summary>
        Successful,
        /// <summary>
        /// 取消上传
        /// </summary>
        UploadCancelled,
    }
}
