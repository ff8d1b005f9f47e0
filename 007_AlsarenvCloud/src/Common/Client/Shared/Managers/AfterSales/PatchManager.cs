/*
 * Two client-side managers pass after-sales operations through to the vCloud client's AfterSales
 * API and keep a local copy of what comes back. PatchManager caches the last patch list it fetched
 * and removes entries from that cache after the server confirms a deletion. It also checks new
 * software and OS version strings against hardcoded system lists and against custom lists
 * persisted through ILocalDataManager. PrinterDriveManager holds printer drives in a
 * NotificationList and republishes that list's change events through PrinterDrivesChanged. Both
 * managers get their dependencies from AppManager.Instance in their constructors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.AfterSales
{
    /// <summary>
    /// The custom version lists mirror local storage only after GetCustomSoftwareVersions or
    /// GetCustomOsVersions has run, since the constructor starts them empty and only those methods
    /// read storage.
    /// </summary>
    public class PatchManager : ClientManager, IPatchManager, ICacheManager
    {	
        /// <summary>
        /// These keys both name the stored VersionInfo record and are passed to it, so software and
        /// OS versions are persisted as two separate records.
        /// </summary>
        private const string SoftwareVersionName = "AppVersion";
        private const string OsVersionName = "OsVersion";
        private readonly IvCloudClientManager _vCloudClientManager;
        private readonly ILocalDataManager _localDataManager;

        /// <summary>
        /// Holds the result of the last GetPatchesAsync call, narrowed by successful removals;
        /// ClearCache resets it to empty.
        /// </summary>
        private List<PatchInfo> _patchs;
        /// <summary>
        /// The fixed system lists are never added to or removed from; CheckSoftVersion and
        /// CheckOsVersion read them.
        /// </summary>
        private readonly List<string> _softwareVersions;
        private readonly List<string> _osVersions;
        private List<string> _customsoftwareVersions;
        private List<string> _customOsVersions;

        public PatchManager()
        {
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();

            _patchs=new List<PatchInfo>();
            //System software version is hardcoded currently
            _softwareVersions = new List<string> { "1.8.0" };
            _osVersions = new List<string> { "1.2.36.21", "1.2.38.3" };

            _customsoftwareVersions=new List<string>();
            _customOsVersions=new List<string>();
        }

        /// <summary>
        /// Get Custom os versions
        /// </summary>
        public List<string> GetCustomOsVersions()
        {
            // A null result means no custom OS versions are stored, so an empty list is returned
            // and the field keeps whatever it held before.
            var info = _localDataManager.Get<VersionInfo>(OsVersionName);
            if (info!=null)
            {
                // The field takes the stored list itself rather than a copy, so the sort and any
                // later change by the caller act on the same list.
                _customOsVersions = info.Versions;
                _customOsVersions.Sort();
                return _customOsVersions;
            }
            return new List<string>();
        }

        /// <summary>
        /// Get Custom software versions
        /// </summary>
        public List<string> GetCustomSoftwareVersions()
        {
            var info = _localDataManager.Get<VersionInfo>(SoftwareVersionName);
            if (info!=null)
            {
                _customsoftwareVersions = info.Versions;
                _customsoftwareVersions.Sort();
                return _customsoftwareVersions;
            }
            return new List<string>();
        }

        /// <summary>
        /// Get system os versions
        /// </summary>
        public List<string> GetSystemOsVersions()
        {
            _softwareVersions.Sort();
            return _osVersions;
        }

        /// <summary>
        /// Get system software versions
        /// </summary>
        public List<string> GetSystemSoftwareVersions()
        {
            _softwareVersions.Sort();
            return _softwareVersions;
        }

        #region vCloud patch interface
        /// <summary>
        /// Upload patch to vCloud server
        /// </summary>
        public UploadPatchResult UploadPatch(PatchInfo patch, Action<double> progress = null, CancellationTokenSource cancelTokenSource = null)
        {
            // Progress reporting and cancellation go unchanged to the AfterSales client.
            return _vCloudClientManager.AfterSales.UploadPatch(patch, progress, cancelTokenSource);
        }

        /// <summary>
        /// Get patches
        /// </summary>
        public async Task<IEnumerable<PatchInfo>> GetPatchesAsync(string keyword)
        {
            // Each call replaces the whole cache with the latest server result for the keyword.
            var infos = await _vCloudClientManager.AfterSales.GetPatches(keyword);
            _patchs = infos.ToList();
            return _patchs;
        }

        /// <summary>
        /// Remove patches
        /// </summary>
        public async Task<bool> RemovePatchesAsync(string patchId)
        {
            // The cache is touched only after the server reports success; a false result leaves
            // the local list unchanged.
            var result=await _vCloudClientManager.AfterSales.RemovePatches(patchId);
            if (result)
            {
                var patch = _patchs.FirstOrDefault(x => x.Id == patchId);
                if (patch != null)
                {
                    _patchs.Remove(patch);
                }
            }
            return result;
        }

        /// <summary>
        /// Update patch info
        /// </summary>
        public async Task<bool> UpdatePatchInfoAsync(string id, string patchName, string minVersion, string maxVersion, string description, bool isSonopost)
        {
            return await _vCloudClientManager.AfterSales.UodatePatchInfoAsync(id, patchName, minVersion, maxVersion, description, isSonopost);
        }
        #endregion

        /// <summary>
        /// Delete soft version info in local
        /// </summary>
        public void DeleteSoftVersionInfo(string version)
        {
            // A version that is not in the in-memory list does nothing, including when the list
            // was never loaded from storage.
            if (_customsoftwareVersions.Contains(version))
            {
                _customsoftwareVersions.Remove(version);
                // When entries remain, the shortened list is written back under the same key; when
                // the last entry is removed, the stored record is deleted instead of being saved
                // empty.
                if (_customsoftwareVersions.Any())
                {
                    VersionInfo info = new VersionInfo(SoftwareVersionName, _customsoftwareVersions);
                    _localDataManager.Store(info);
                }
                else
                {
                    _localDataManager.Delete<VersionInfo>(SoftwareVersionName);
                }
            }
        }

        /// <summary>
        /// Store soft version info in local
        /// </summary>
        public void StoreSoftVersionInfo(string version)
        {
            // Store writes the entire in-memory list, so any earlier stored entries are kept only
            // if the list was loaded first; duplicates are not filtered here, and CheckSoftVersion
            // is the check for them.
            if (_customsoftwareVersions == null)
            {
                _customsoftwareVersions=new List<string>();
            }
            // Example: with the stored list ["2.0"] loaded, storing "2.1" saves ["2.0", "2.1"]
            // under AppVersion.
            _customsoftwareVersions.Add(version);
            var info = new VersionInfo(SoftwareVersionName, _customsoftwareVersions);
            _localDataManager.Store(info);
        }

        /// <summary>
        /// Delete os version info in local
        /// </summary>
        public void DeleteOsVersionInfo(string version)
        {
            if (_customOsVersions.Contains(version))
            {
                _customOsVersions.Remove(version);
                if (_customOsVersions.Any())
                {
                    VersionInfo info = new VersionInfo(OsVersionName, _customOsVersions);
                    _localDataManager.Store(info);
                }
                else
                {
                    _localDataManager.Delete<VersionInfo>(OsVersionName);
                }
            }
        }

        /// <summary>
        /// Store os version info in local
        /// </summary>
        public void StoreOsVersionInfo(string version)
        {
            // Mirrors StoreSoftVersionInfo for the OS list, saving under the OsVersion key.
            if (_customOsVersions == null)
            {
                _customOsVersions = new List<string>();
            }
            _customOsVersions.Add(version);
            var info = new VersionInfo(OsVersionName, _customOsVersions);
            _localDataManager.Store(info);
        }

        /// <summary>
        /// Check soft version is exist? If exist, return false; otherwise true.
        /// </summary>
        public bool CheckSoftVersion(string version)
        {
            // Returns true only when the version is new to both lists; for example "1.8.0" returns
            // false because it is a system version, and a version added with StoreSoftVersionInfo
            // returns false as well.
            if (_softwareVersions.Contains(version))
            {
                return false;
            }
            if (_customsoftwareVersions.Contains(version))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Check os version is exist? If exist, return false; otherwise true.
        /// </summary>
        public bool CheckOsVersion(string version)
        {
            // Same two-step check as CheckSoftVersion, first the fixed OS list and then the custom
            // one.
            if (_osVersions.Contains(version))
            {
                return false;
            }
            if (_customOsVersions.Contains(version))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only the patch cache is cleared; the custom version lists and local storage are left as
        /// they are.
        /// </summary>
        public void ClearCache()
        {
            _patchs = new List<PatchInfo>();
        }
    }

    /// <summary>
    /// Keeps a paged, keyword-filtered list of printer drives and raises PrinterDrivesChanged when
    /// that list changes.
    /// </summary>
    public class PrinterDriveManager : ClientManager, IPrinterDriveManager
    {
        /// <summary>
        /// Each server request asks for at most this many drives.
        /// </summary>
        private const int PageSize = 20;
        private readonly IvCloudClientManager _vCloudClientManager;
        private readonly NotificationList<PrinterDrive> _printerDrives;

        public event EventHandler<Alsaren.IUS.Common.Args.CollectionChangedArgs<PrinterDrive>> PrinterDrivesChanged;
        public PrinterDriveManager()
        {
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            // The list calls OnPrinterDrivesChanged on each change, and that handler forwards the
            // change to subscribers of PrinterDrivesChanged.
            _printerDrives = new NotificationList<PrinterDrive>(OnPrinterDrivesChanged);
        }
        /// <summary>
        /// Get printer drives and refresh
        /// </summary>
        public async Task RefreshAsync(string keyword)
        {
            try
            {
                // Refresh always asks for the first page, from index 0, for the given keyword.
                var printerDrives = await _vCloudClientManager.AfterSales.GetPrinterDrivesAsync(keyword, 0, PageSize);

                // Clear and AddRange both run inside the LockOnCollectionChanged scope, which is
                // released when the using block ends.
                using (_printerDrives.LockOnCollectionChanged())
                {
                    _printerDrives.Clear();

                    _printerDrives.AddRange(printerDrives);
                }
            }
            catch (Exception e)
            {
                Alsaren.IUS.Common.Log.Logger.WriteLineError(string.Format("Refresh printer drives async failed: {0}", e));
            }
        }
        /// <summary>
        /// Get printer drives
        /// </summary>
        public async Task GetPrinterDrivesAsync(int startIndex, string keyword)
        {
            try
            {
                var printerDrives = await _vCloudClientManager.AfterSales.GetPrinterDrivesAsync(keyword, startIndex, PageSize);

                using (_printerDrives.LockOnCollectionChanged())
                {
                    // A start index of 0 starts a new listing and replaces the contents; any other
                    // index appends a further page, so startIndex 20 with a page size of 20 adds
                    // drives 21 to 40 after the first page.
                    if (startIndex == 0)
                    {
                        _printerDrives.Clear();
                    }

                    _printerDrives.AddRange(printerDrives);
                }
            }
            catch (Exception e)
            {
                Alsaren.IUS.Common.Log.Logger.WriteLineError(string.Format("Get printer drives async failed: {0}", e));
            }
        }
        /// <summary>
        /// Upload Printer Drive, result is basic info of printer drive.
        /// </summary>
        public UploadPrinterDriveResultInfo UploadPrinterDrive(PrinterDrive printerDrive, Action<double> progress = null, CancellationTokenSource cancelTokenSource = null)
        {
            // Synchronous pass-through; the returned info comes straight from the AfterSales
            // client.
            return _vCloudClientManager.AfterSales.UploadPrinterDrive(printerDrive, progress, cancelTokenSource);
        }

         /// <summary>
         /// Republishes the list's change arguments unchanged, with this manager as the sender.
         /// </summary>
         private void OnPrinterDrivesChanged(object sender, Alsaren.IUS.Common.Args.CollectionChangedArgs<PrinterDrive> e)
        {
            PrinterDrivesChanged?.Invoke(this, e);
        }
         public async Task<bool> DeletePrinterDriveAsync(string printerDriveId)
           {
               // Like RemovePatchesAsync, the drive is taken out of the local list only after the
               // server confirms the deletion, and an id that is not in the list changes nothing
               // locally.
               var result = await _vCloudClientManager.AfterSales.DeletePrinterDriveAsync(printerDriveId);
               if (result)
               {
                   var printerDrive = _printerDrives.FirstOrDefault(x => x.Id == printerDriveId);
                   if (printerDrive != null)
                   {
                       _printerDrives.Remove(printerDrive);
                   }
               }
               return result;
           }
    }
}
