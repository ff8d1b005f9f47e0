/*
 * Manages printer drives: the Tasks from searching and paging carry no result value, and changes
 * to the drive collection are published through PrinterDrivesChanged. Upload is synchronous, with
 * optional progress and cancellation.
 */
using System;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface IPrinterDriveManager : IClientManager
    {
        event System.EventHandler<Alsaren.IUS.Common.Args.CollectionChangedArgs<PrinterDrive>> PrinterDrivesChanged;

        Task RefreshAsync(string keyword);

        /// <summary>
        /// startIndex lets a caller load further pages for the same keyword.
        /// </summary>
        Task GetPrinterDrivesAsync(int startIndex, string keyword);

        UploadPrinterDriveResultInfo UploadPrinterDrive(PrinterDrive printerDrive, Action<double> progress = null,
           System.Threading.CancellationTokenSource cancelTokenSource = null);

        Task<bool> DeletePrinterDriveAsync(string printerDriveId);
    }
}
