/*
 * Base for the local storage classes. It holds the platform manager, records the account id and
 * supplies default behaviour for the optional operations. Callers construct a storage and call
 * Initialize with an account id before anything else, because subclasses set their folders in
 * OnInitialize. The Delete overloads, GetMany and Get(T) default to doing nothing or echoing their
 * input. StoreMany and DeleteMany loop over the subclass's per-item Store and Delete(string).
 */
#region using

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq.Expressions;
using Alsaren.IUS.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;

#endregion

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Local
{
    internal abstract class StorageBase
    {
        protected IPlatformManager PlatformManager;

        public string AccountId { get; private set; }

        protected StorageBase()
        {
            // The manager is fetched from the AppManager singleton at construction, before any
            // account is known.
            PlatformManager = AppManager.Instance.GetManager<IPlatformManager>();
        }

        public void Initialize(string accountId)
        {
            // AccountId is assigned before OnInitialize runs, so an override can already read it.
            AccountId = accountId;
            OnInitialize();
        }

        protected virtual void OnInitialize()
        {
        }
        
        public virtual void Delete<T>(T model) where T : class, IStorage
        {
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
            foreach (var id in ids)
            {
                // Each id is passed to the subclass's Delete(string). For a type the subclass
                // doesn't handle, each call is a no-op.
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

        /// <summary>
        /// Returns the same instance without any lookup unless a subclass overrides it.
        /// </summary>
        public virtual T Get<T>(T item) where T : class, IStorage
        {
            return item;
        }

        public abstract void Store<T>(T model) where T : class, IStorage;
        public abstract T Get<T>(string key) where T : class, IStorage;

        public abstract IEnumerable<T> GetAll<T>() where T : class, IStorage;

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
                var dirInfo = new DirectoryInfo(folderPath);
                // Only files directly in the folder are returned, not files in subfolders.
                return dirInfo.GetFiles();
            }

            // A missing folder yields an empty array, so callers can iterate without checking
            // first that the folder exists.
            return new FileInfo[0];
        }
    }
}
