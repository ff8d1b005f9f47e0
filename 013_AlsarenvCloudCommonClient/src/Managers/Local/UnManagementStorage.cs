/*
 * Storage with no models of its own, used for disk cleanup of the TerminalLog, DriveTemp and
 * Recorder folders under the account; it always allows automatic cleanup, and its cleanup skips
 * any file whose path contains Recorder.
 */
#region 命名空間
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
#endregion


namespace Alsaren.vCloud.Common.Client.Managers.Local
{
    /// <summary>
    /// 不記憶體控管的檔案
    /// </summary>
    internal class UnManagementStorage : StorageBase
    {
        #region Properties

        public override string GetRootPath => "Aborted";

        protected override bool IsOnCloudStorage => false;
        #endregion
        public UnManagementStorage()
        {
            this.UnManagementFolderList.Add(Path.Combine(PlatformManager.AccountIdFolder, "TerminalLog"));
            UnManagementFolderList.Add(Path.Combine(PlatformManager.AccountIdFolder, "DriveTemp"));
            UnManagementFolderList.Add(Path.Combine(PlatformManager.AccountIdFolder, "Recorder"));
        }

        #region Methods

        public override bool CanDoAutoClear()
        {
            return true;
        }

        public override bool ClearFileFromRoot(long from, long to)
        {
            // FileInfos is replaced with the filtered list, so files whose path contains
            // "Recorder" stay out of this and later cleanups.
            FileInfos = FileInfos.Where(x => !x.FullName.Contains("Recorder")).ToList();
            return base.ClearFileFromRoot(from, to);
        }

        public override T Get<T>(string key)
        {
            return default(T);
        }

        public override IEnumerable<T> GetAll<T>()
        {
            return new List<T>();
        }

        public override void Store<T>(T model)
        {
        }
        #endregion
    }
}
