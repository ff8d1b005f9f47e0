/*
 * Caches the patch list fetched from the after-sales service and keeps software and OS version
 * lists for patches. Each kind has a fixed built-in set plus custom versions saved through the
 * local data manager under two keys. The GetCustom methods load the saved lists into fields, and
 * the Store and Delete methods then edit those fields and write them back whole, so the GetCustom
 * call should come first. The Check methods report whether a version is in neither list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;

namespace Alsaren.vCloud.Common.Client.Managers.AfterSales
{
    public class PatchManager : ClientManager, IPatchManager, ICacheManager
    {
        private const string SoftwareVersionName = "AppVersion";
        private const string OsVersionName = "OsVersion";

        private readonly IvCloudClientManager _vCloudClientManager; 
        private readonly ILocalDataManager _localDataManager;
        /// <summary>
        /// Holds the last GetPatchesAsync result and is null after ClearCache until the next fetch.
        /// </summary>
        private List<PatchInfo> _patchs;

        /// <summary>
        /// Built-in versions set in the constructor; the Check methods treat any of these as
        /// already present.
        /// </summary>
        private readonly List<string> _softwareVersions;
        private readonly List<string> _osVersions;
        private List<string> _customsoftwareVersions;
        private List<string> _customOsVersions;
        public PatchManager()
        {
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            _patchs = new List<PatchInfo>();
            _softwareVersions = new List<string> { "1.8.0"};
            _osVersions = new List<string> {"1.2.36.21","1.2.38.3" };
            _customsoftwareVersions = new List<string>();
            _customOsVersions = new List<string>();
        }
        public List<string> GetCustomOsVersions()
        {
            var info = _localDataManager.Get<VersionInfo>(OsVersionName);
            if (info != null)
            {
                // The field now holds the stored list itself and the sort reorders it in place, so
                // the caller gets the same list that Store and Delete later edit.
                _customOsVersions = info.Versions;
                _customOsVersions.Sort();
                return _customOsVersions;
            }
            // When nothing is stored the field keeps whatever it held, and a fresh empty list is
            // returned instead.
            return new List<string>();
        }

        public List<string> GetCustomSoftwareVersions()
        {
            var info = _localDataManager.Get<VersionInfo>(SoftwareVersionName);
            if (info != null)
            {
                _customsoftwareVersions = info.Versions;
                _customsoftwareVersions.Sort();
                return _customsoftwareVersions;
            }
            return new List<string>();
        }

        public List<string> GetSystemOsVersions()
        {
            _softwareVersions.Sort();
            return _osVersions;
        }

        public List<string> GetSystemSoftwareVersions()
        {
            _softwareVersions.Sort();
            return _softwareVersions;
        }

        public UploadPatchResult UploadPatch(PatchInfo patch, System.Action<double> progress = null, System.Threading.CancellationTokenSource cancelTokenSource = null, bool isNeedCut = false)
        {
           return _vCloudClientManager.AfterSales.UploadPatch(patch, progress, cancelTokenSource, isNeedCut);
        }

        public async Task<IEnumerable<PatchInfo>> GetPatchesAsync(string keyword)
        {
            // Replaces the whole cache with the server result for this keyword, which also
            // restores it after ClearCache.
            _patchs = (await _vCloudClientManager.AfterSales.GetPatches(keyword)).ToList();
            return _patchs;
        }

        public async Task<bool> RemovePatchesAsync(string patchId)
        {
            var res = await _vCloudClientManager.AfterSales.RemovePatches(patchId);
            if (res)
            {
                // The cache may be null after ClearCache, hence the null-conditional lookup; the
                // local copy changes only when the server reported success.
                var patch = _patchs?.FirstOrDefault(x => x.Id == patchId);
                if (patch != null)
                {
                   _patchs.Remove(patch);
                }
            }
            return res;
        }

        public async Task<bool> UpdatePatchInfoAsync(string id, string patchName, string minVersion, string maxVersion, string description, bool isSonopost)
        {
            return await _vCloudClientManager.AfterSales.UodatePatchInfoAsync(id, patchName, minVersion, maxVersion, description, isSonopost);
        }

        public void DeleteSoftVersionInfo(string version)
        {
            // Only a version in the loaded custom list is removed, and Remove drops just its first
            // occurrence, so a version added twice stays once.
            if (_customsoftwareVersions.Contains(version))
            {
                _customsoftwareVersions.Remove(version);
                // An empty list is not saved; the stored entry is deleted instead, so
                // GetCustomSoftwareVersions later returns a new empty list.
                if (_customsoftwareVersions.Any())
                {
                    var info = new VersionInfo(SoftwareVersionName, _customsoftwareVersions);
                    _localDataManager.Store(info);
                }
                else
                {
                    _localDataManager.Delete<VersionInfo>(SoftwareVersionName);
                }
            }
        }

        public void StoreSoftVersionInfo(string version)
        {
            if (_customsoftwareVersions == null)
            {
                _customsoftwareVersions = new List<string>();
            }
            // There is no duplicate check here, since CheckSoftVersion is the test for that. The
            // whole in-memory list is written, so it should already hold the saved versions.
            _customsoftwareVersions.Add(version);
            var info = new VersionInfo(SoftwareVersionName, _customsoftwareVersions);
            _localDataManager.Store(info);
        }

        public void DeleteOsVersionInfo(string version)
        {
            if (_customOsVersions.Contains(version))
            {
                _customOsVersions.Remove(version);
                if (_customOsVersions.Any())
                {
                    var info = new VersionInfo(OsVersionName, _customOsVersions);
                    _localDataManager.Store(info);
                }
                else
                {
                    _localDataManager.Delete<VersionInfo>(OsVersionName);
                }
            }
        }

        public void StoreOsVersionInfo(string version)
        {
            if (_customOsVersions == null)
            {
                _customOsVersions = new List<string>();
            }
            // The full in-memory list is written under the OS key; without a prior
            // GetCustomOsVersions it holds only the versions added since construction.
            _customOsVersions.Add(version);
            var info = new VersionInfo(OsVersionName, _customOsVersions);
            _localDataManager.Store(info);
        }

        /// <summary>
        /// Returns true only when the version is in neither list; for example "1.8.0" gives false
        /// because it is built in. The custom list checked is the one last loaded or edited.
        /// </summary>
        public bool CheckSoftVersion(string version)
        {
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

        public bool CheckOsVersion(string version)
        {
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
        /// Only the patch cache is dropped; the version lists are kept.
        /// </summary>
        public void ClearCache()
        {
            _patchs = null;
        }
    }
}
