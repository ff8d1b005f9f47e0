/*
 * Describes a generic local store for classes that implement IVidStorage. Models can be saved one
 * or many at a time and fetched by id, all together or by predicate. They can be deleted by model,
 * id, predicate, lists or all of a type. Predicates are expression trees, so an implementation can
 * turn them into queries. It also exposes an account id and an IsVelrilorServer flag.
 */
using DisplayPlugin.Managers.Interfaces.Data;
using Alsaren.IUS.Common.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace DisplayPlugin.Managers.Interfaces
{
    public interface IVidLocalDataManager
    {
        string AccountId { get; }

        bool IsVelrilorServer { get; }

        void Store<T>(T model) where T : class, IVidStorage;

        void StoreMany<T>(IList<T> models) where T : class, IVidStorage;

        void Delete<T>(T model) where T : class, IVidStorage;

        void Delete<T>(string id) where T : class, IVidStorage;

        void Delete<T>(Expression<Func<T, bool>> func) where T : class, IVidStorage;

        T Get<T>(string id) where T : class, IVidStorage;

        IEnumerable<T> GetAll<T>() where T : class, IVidStorage;

        IEnumerable<T> GetMany<T>(Expression<Func<T, bool>> func) where T : class, IVidStorage;

        void DeleteMany<T>(IList<string> ids) where T : class, IVidStorage;

        void DeleteMany<T>(IEnumerable<T> models) where T : class, IVidStorage;

        void DeleteAll<T>() where T : class, IVidStorage;
    }
}
