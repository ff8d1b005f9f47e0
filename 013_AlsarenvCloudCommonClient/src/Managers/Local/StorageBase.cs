/*
 * Base for the account's local storages: a subclass supplies its folder paths in OnInitialize, its
 * root path and the Store, Get and GetAll bodies, and may override the delete and cleanup hooks.
 * Initialize records the account id and then calls OnInitialize, so it has to run before any
 * member that relies on those paths. Disk cleanup works over FileInfos, which this class starts
 * empty and never fills: ClearFileFromRoot deletes the oldest deletable files until enough bytes
 * are freed, lowering CurrentFolderSize and handing the deleted paths to
 * DoSomeMappingAfterFileIsDeleted. CanDoAutoClear reports whether a storage takes part in this
 * cleanup.
 */
#region 命名空間
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using Alsaren.IUS.Common.Interfaces;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
#endregion

namespace Alsaren.vCloud.Common.Client.Managers.Local
{
    /// <summary>
    /// 處理磁碟Storage的記憶體管理
    /// </summary>
    internal abstract class StorageBase
    {
        #region Fields
        /// <summary>
        /// Keeps two ClearFileFromRoot calls on the same instance from running at once.
        /// </summary>
        private Object _lock = new object();
        #endregion

        #region Properties
        protected IPlatformManager PlatformManager;
        protected abstract bool IsOnCloudStorage { get; }
        public abstract string GetRootPath { get; }
        public string AccountId { get; private set; }
        public List<string> UnManagementFolderList { get; } = new List<string>();
        public long CurrentFolderSize { get; set; }
        public List<FileInfo> FileInfos { get; set; }
        /// <summary>
        /// Paths removed during the current ClearFileFromRoot call; emptied by
        /// DoSomeMappingAfterFileIsDeleted when the call ends.
        /// </summary>
        protected List<string> DeleteFileList { get; } = new List<string>();
        #endregion
        protected StorageBase()
        {
            FileInfos = new List<FileInfo>();
            PlatformManager = AppManager.Instance.GetManager<IPlatformManager>();
        }

        #region Methods

        public void Initialize(string accountId)
        {
            AccountId = accountId;
            OnInitialize();
        }

        protected virtual void OnInitialize()
        {

        }

        public abstract void Store<T>(T model) where T : class, IStorage;

        public virtual void Delete<T>(T model) where T : class, IStorage
        {
        }

        /// <summary>
        /// 開始清理Local檔案
        /// </summary>
        /// <param name="from">尚須刪除的檔案大小</param>
        /// <param name="to">刪除後剩餘的檔案大小</param>
        /// <returns></returns>
        public virtual bool ClearFileFromRoot(long from, long to)
        {
            lock (_lock)
            {
                // Bytes still to free: from 500 and to 300 give 200; files of 120 and 100 bring it
                // to 80 and then -20, and the call returns true after the second.
                var tempSize = from - to;
                // Oldest first by creation time; ToList makes the loop run over a separate copy of
                // the ordered list.
                foreach (var info in FileInfos.OrderBy(c => c.CreationTime).ToList())
                {
                    if (CanDelete(info))
                    {
                        FileHelper.DeleteFile(info.FullName);
                        DeleteFileList.Add(info.FullName);
                        CurrentFolderSize -= info.Length;
                        tempSize -= info.Length;
                        if (tempSize <= 0)
                        {
                            DeleteEmptyDirectory();
                            // An override that needs the deleted paths must read DeleteFileList
                            // before calling this base method, which clears it.
                            DoSomeMappingAfterFileIsDeleted();
                            return true;
                        }
                    }
                }

                DeleteEmptyDirectory();
                DoSomeMappingAfterFileIsDeleted();
                // False means every deletable file was removed and the requested amount still was
                // not reached.
                return false;
            }
        }

        protected virtual void DoSomeMappingAfterFileIsDeleted()
        {
            DeleteFileList.Clear();
        }

        private void DeleteEmptyDirectory()
        {
            FileHelper.DeleteEmptyDirectoryWithGivenRoot(GetRootPath);
        }

        public virtual bool CanDelete(FileInfo fileInfo)
        {
            return true;
        }

        public virtual bool CanDoAutoClear()
        {
            // Unless overridden, only storages whose IsOnCloudStorage is true take part in
            // automatic cleanup.
            return IsOnCloudStorage;
        }

        public virtual void Delete<T>(string id) where T : class, IStorage
        {

        }

        public virtual IEnumerable<T> GetMany<T>(Expression<Func<T, bool>> func) where T : class, IStorage
        {
            return new List<T>();
        }

        public virtual void DeleteMany<T>(IList<string> ids) where T : class, IStorage
        {
            // Each id goes through the single Delete<T>(string), so a storage that does not
            // override it deletes nothing here.
            foreach (var id in ids)
            {
                Delete<T>(id);
            }
        }

        public virtual void StoreMany<T>(IList<T> models) where T : class, IStorage
        {
            foreach (var model in models)
            {
                Store(model);
            }
        }

        public virtual void Delete<T>(Expression<Func<T, bool>> func) where T : class, IStorage
        {
        }

        public abstract IEnumerable<T> GetAll<T>() where T : class, IStorage;

        /// <summary>
        /// Deletes every stored item of the type; storages that keep files per type override it.
        /// </summary>
        internal virtual void DeleteAll<T>() where T : class, IStorage
        {
        }

        public virtual T Get<T>(T item) where T : class, IStorage
        {
            return item;
        }

        public abstract T Get<T>(string key) where T : class, IStorage;

        protected void CreateFolderIfNotExist(string path)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }

        protected FileInfo[] GetFilesByPath(string folderPath)
        {
            if (Directory.Exists(folderPath))
            {
                var dir = new DirectoryInfo(folderPath);
                return dir.GetFiles();
            }

            // A missing folder gives an empty array rather than an exception.
            return new FileInfo[0];
        }

        protected void CreateFileIfNotExist(string fileName)
        {
            if (!File.Exists(fileName))
            {
                // File.Create returns an open stream; disposing it at once releases the handle so
                // the empty file can be opened again.
                File.Create(fileName).Dispose();
            }
        }

        #endregion
    }
}
