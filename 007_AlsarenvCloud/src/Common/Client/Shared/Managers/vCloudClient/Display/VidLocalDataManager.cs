/*
 * Adapts the display plugin's storage interface to the local data manager for measure info only.
 * Store, Delete by id and Get act on LocalDisplayPluginMeasureInfo. For any other type they do
 * nothing or return null. Every other member throws NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using DisplayPlugin.Common.Cleint.Shared.Managers.Interfaces;
using DisplayPlugin.Common.Cleint.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient.Display
{
    public class VidLocalDataManager : IVidLocalDataManager
    {
        private readonly ILocalDataManager _localDataManager;

        public VidLocalDataManager(ILocalDataManager localDataManager)
        {
            _localDataManager = localDataManager;
        }

        /// <summary>
        /// Passed through from the local data manager.
        /// </summary>
        public string AccountId => _localDataManager.AccountId;

        /// <summary>
        /// 保存数据
        /// </summary>
        public void Store<T>(T model) where T : class, IVidStorage
        {
            // Copies the fields into a new LocalDisplayPluginMeasureInfo, so the concrete local
            // type is stored and not the caller's object. Models of other types are ignored.
            if (model is ILocalDisplayPluginMeasureInfo localDisplay)
            {
                var l = new LocalDisplayPluginMeasureInfo(localDisplay.Id, localDisplay.ExamRecordId, localDisplay.PhysicalDeltaX, localDisplay.PhysicalDeltaY);
                _localDataManager.Store(l);
            }
        }

        public void StoreMany<T>(IList<T> models) where T : class, IVidStorage
        {
            throw new NotImplementedException();
        }

        public void Delete<T>(T model) where T : class, IVidStorage
        {
            throw new NotImplementedException();
        }

        public void Delete<T>(string id) where T : class, IVidStorage
        {
            Type type = typeof(T);
            // Tests the type parameter itself, so T may be the interface or any type implementing
            // it. The delete always targets the LocalDisplayPluginMeasureInfo store.
            if (typeof(ILocalDisplayPluginMeasureInfo).IsAssignableFrom(type))
            {
                _localDataManager.Delete<LocalDisplayPluginMeasureInfo>(id);
            }
        }


        public void Delete<T>(Expression<Func<T, bool>> func) where T : class, IVidStorage
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// 获取指定Id的数据
        /// </summary>
        public T Get<T>(string id) where T : class, IVidStorage
        {
            Type type = typeof(T);
            if (typeof(ILocalDisplayPluginMeasureInfo).IsAssignableFrom(type))
            {
                // Always loads the concrete local type, whatever T was requested.
                var data = _localDataManager.Get<LocalDisplayPluginMeasureInfo>(id);
                if (data != null)
                {
                    // The as-cast returns the record when T is one of its interfaces or its own
                    // type. For an unrelated type implementing ILocalDisplayPluginMeasureInfo it
                    // yields null.
                    return data as T;
                }
            }
            return null;
        }

        public IEnumerable<T> GetAll<T>() where T : class, IVidStorage
        {
            throw new NotImplementedException();
        }

        public IEnumerable<T> GetMany<T>(Expression<Func<T, bool>> func) where T : class, IVidStorage
        {
            throw new NotImplementedException();
        }

        public void DeleteMany<T>(IList<string> ids) where T : class, IVidStorage
        {
            throw new NotImplementedException();
        }

        public void DeleteMany<T>(IEnumerable<T> models) where T : class, IVidStorage
        {
            throw new NotImplementedException();
        }

        public void DeleteAll<T>() where T : class, IVidStorage
        {
            throw new NotImplementedException();
        }
    }
}
