/*
 * Adapts an ILocalDataManager to the plugin's IVidLocalDataManager, and handles only measurement
 * info. Store converts any ILocalDisplayPluginMeasureInfo into a LocalDisplayPluginMeasureInfo,
 * while Get and Delete by id act only when T is assignable to that interface. The bulk,
 * expression-based and whole-type operations each throw NotSupportedException. AccountId is read
 * from the wrapped manager on every access.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using DisplayPlugin.Managers.Interfaces;
using DisplayPlugin.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Managers.vCloudClient.Display
{
    /// <inheritdoc />
    public class VidLocalDataManager : IVidLocalDataManager
    {
        private readonly ILocalDataManager _localDataManager;


        public VidLocalDataManager(ILocalDataManager localDataManager)
        {
            _localDataManager = localDataManager;
        }

        public string AccountId
        {
            get
            {
                return _localDataManager.AccountId;
            }
        }

        /// <summary>
        /// A plain settable flag, false by default, whereas IsVelrilorServer is read from
        /// AppManager on each access.
        /// </summary>
        public bool IsHtykServer { get; set; } = false;

        public bool IsVelrilorServer => AppManager.IsVelrilorService;

        /// <inheritdoc />
        public void Store<T>(T model) where T : class, IVidStorage
        {
            // Models of any other type are ignored without error. Only the id, exam record id and
            // the two physical deltas are copied into the stored record.
            if (model is ILocalDisplayPluginMeasureInfo info)
            {
                var localInfo = new LocalDisplayPluginMeasureInfo(info.Id, info.ExamRecordId,info.PhysicalDeltaX,info.PhysicalDeltaY);
                _localDataManager.Store(localInfo);
            }
        }

        /// <inheritdoc />
        public void StoreMany<T>(IList<T> models) where T : class, IVidStorage
        {
            // Callers must store one model at a time through Store.
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public void Delete<T>(T model) where T : class, IVidStorage
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public void Delete<T>(string id) where T : class, IVidStorage
        {
            var type = typeof(T);
            // Passes when T is the interface itself or any type implementing it. For other types
            // the call does nothing.
            if (typeof(ILocalDisplayPluginMeasureInfo).IsAssignableFrom(type))
            {
                _localDataManager.Delete<LocalDisplayPluginMeasureInfo>(id);
            }
        }

        public void Delete<T>(Expression<Func<T, bool>> func) where T : class, IVidStorage
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public T Get<T>(string id) where T : class, IVidStorage
        {
            var type = typeof(T);
            if (typeof(ILocalDisplayPluginMeasureInfo).IsAssignableFrom(type))
            {
                var info = _localDataManager.Get<LocalDisplayPluginMeasureInfo>(id);
                if (info != null)
                {
                    // The as cast gives null when the stored record is not a T, so a record that
                    // exists can still come back as null.
                    return info as T;
                }
            }
            return null;
        }

        /// <inheritdoc />
        public IEnumerable<T> GetAll<T>() where T : class, IVidStorage
        {
            // Listing or querying records is unavailable; only lookup by id works.
            throw new NotSupportedException();
        }

        public IEnumerable<T> GetMany<T>(Expression<Func<T, bool>> func) where T : class, IVidStorage
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public void DeleteMany<T>(IList<string> ids) where T : class, IVidStorage
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public void DeleteMany<T>(IEnumerable<T> models) where T : class, IVidStorage
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public void DeleteAll<T>() where T : class, IVidStorage
        {
            throw new NotSupportedException();
        }
    }
}
