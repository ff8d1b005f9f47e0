/*
 * Keeps one list of printer drivers, built page by page from the after-sales service, and raises
 * PrinterDrivesChanged through the callback given to the notification list. Fetches replace or
 * extend the list in pages of 20, and uploads go straight to the service. Deletes remove the local
 * entry only after the server confirms.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;

namespace Alsaren.vCloud.Common.Client.Managers.AfterSales
{
    public class PrinterDriveManager : ClientManager, IPrinterDriveManager
    {
        /// <summary>
        /// Page length for every fetch, so the next pages start at startIndex 20, then 40.
        /// </summary>
        private const int PageSize = 20;

        private readonly IvCloudClientManager _vCloudClientManager;
        private readonly IUS.Common.NotificationList<PrinterDrive> _printerDrives;

        public event EventHandler<CollectionChangedArgs<PrinterDrive>> PrinterDrivesChanged;

        public PrinterDriveManager()
        {
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _printerDrives = new IUS.Common.NotificationList<PrinterDrive>(OnPrinterDrivesChanged);
        }

        public async Task RefreshAsync(string keyword)
        {
            try
            {
                var printerDrives = await _vCloudClientManager.AfterSales.GetPrinterDrivesAsync(keyword, 0, PageSize);
                // The server call finishes before the lock scope, so a failed fetch leaves the
                // list untouched; the clear and the add both run inside the
                // LockOnCollectionChanged scope.
                using (_printerDrives.LockOnCollectionChanged())
                {
                    _printerDrives.Clear();
                    _printerDrives.AddRange(printerDrives);
                }
            }
            catch (Exception ex)
            {
                // The failure is logged and swallowed, and the returned task completes normally.
                Logger.WriteLineError($"Refresh printer drives async failed: {ex}");
            }
        }

        public async Task GetPrinterDrivesAsync(int startIndex, string keyword)
        {
            try
            {
                var printerDrives = await _vCloudClientManager.AfterSales.GetPrinterDrivesAsync(keyword, startIndex, PageSize);
                using (_printerDrives.LockOnCollectionChanged())
                {
                    // A startIndex of 0 starts a new listing and replaces the entries; any other
                    // index appends, so 20 adds the second page after the first.
                    if (startIndex == 0)
                    {
                        _printerDrives.Clear();
                    }
                    _printerDrives.AddRange(printerDrives);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Get printer drives async failed: {ex}");
            }
        }

        public UploadPrinterDriveResultInfo UploadPrinterDrive(PrinterDrive printerDrive, System.Action<double> progress = null, System.Threading.CancellationTokenSource cancelTokenSource = null)
        {
            return  _vCloudClientManager.AfterSales.UploadPrinterDrive(printerDrive, progress, cancelTokenSource);
        }

        private void OnPrinterDrivesChanged(object sender, CollectionChangedArgs<PrinterDrive> e)
        {
            PrinterDrivesChanged?.Invoke(this, e);
        }

        public async Task<bool> DeletePrinterDriveAsync(string printerDriveId)
        {
            var res = await _vCloudClientManager.AfterSales.DeletePrinterDriveAsync(printerDriveId);
            if (res)
            {
                // A driver that is not in the loaded pages is simply skipped, while the server
                // deletion still counts as success.
                var driver = _printerDrives.FirstOrDefault(x => x.Id == printerDriveId);
                if (driver != null)
                {
                    _printerDrives.Remove(driver);
                }
            }
            return res;
        }
    }
}
