using System;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// Manages uploaded printer drivers. List changes are published through PrinterDrivesChanged
    /// rather than returned to the caller.
    /// </summary>
    public interface IPrinterDriveManager : IClientManager, IDisposable
    {
        /// <summary>
        /// 打印机驱动列表更新事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        event EventHandler<CollectionChangedArgs<PrinterDrive>> PrinterDrivesChanged;

        /// <summary>
        /// 分页刷新功能
        /// </summary>
        /// <param name="keyword"></param>
        /// <returns></returns>
        Task RefreshAsync(string keyword);

        /// <summary>
        /// 获取打印机驱动列表
        /// </summary>
        /// <param name="startIndex"></param>
        /// <param name="keyword"></param>
        /// <returns></returns>
        Task GetPrinterDrivesAsync(int startIndex,string keyword);

        /// <summary>
        /// 上传打印机驱动
        /// </summary>
        /// <param name="printerDrive"></param>
        UploadPrinterDriveResultInfo UploadPrinterDrive(PrinterDrive printerDrive, Action<double> progress = null,
            CancellationTokenSource cancelTokenSource = null);
        /// <summary>
        /// 删除打印机驱动
        /// </summary>
        /// <param name="printerDriveId"></param>
        /// <returns></returns>
        Task<bool> DeletePrinterDriveAsync(string printerDriveId);
    }
}
