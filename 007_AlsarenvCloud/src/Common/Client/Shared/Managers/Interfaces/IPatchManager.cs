/*
 * Assembly-internal patch contract: OS and software versions are each kept as system and custom
 * string lists, with store, delete and check calls per version string. Patches are uploaded
 * synchronously with an optional progress callback and cancellation source. They are searched,
 * removed and edited through async calls that return bools.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    internal interface IPatchManager : IClientManager
    {
        List<string> GetSystemOsVersions();

        List<string> GetCustomOsVersions();

        List<string> GetSystemSoftwareVersions();

        List<string> GetCustomSoftwareVersions();

        /// <summary>
        /// progress and cancelTokenSource both default to null, so a caller may upload without
        /// progress reports or a way to cancel.
        /// </summary>
        UploadPatchResult UploadPatch(PatchInfo patch, Action<double> progress = null,
           System.Threading.CancellationTokenSource cancelTokenSource = null);


        Task<IEnumerable<PatchInfo>> GetPatchesAsync(string keyword);

        Task<bool> RemovePatchesAsync(string patchId);

        /// <summary>
        /// Every editable field is passed at once, including the isSonopost flag.
        /// </summary>
        Task<bool> UpdatePatchInfoAsync(string Id, string patchName, string minVersion, string maxVersion,
            string description, bool isSonopost);

        void DeleteSoftVersionInfo(string version);

        void StoreSoftVersionInfo(string version);

        void DeleteOsVersionInfo(string version);

        void StoreOsVersionInfo(string version);

        bool CheckSoftVersion(string version);

        bool CheckOsVersion(string version);
    }
}
