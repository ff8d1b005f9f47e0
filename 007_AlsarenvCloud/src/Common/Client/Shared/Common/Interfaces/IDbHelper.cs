/*
 * Contract for a local database that takes its path in OnInitialize. Typed calls store, fetch and
 * remove IStorage models by string id or by LINQ expression, and Query and Execute take raw
 * statements with positional arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Alsaren.IUS.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Common.Interfaces
{
    public interface IDbHelper : IDisposable
    {
        void OnInitialize(string dbPath);

        void CreateTable<T>();

        /// <summary>
        /// Unlike the other reads, this one is limited to ILocalDbStorage types.
        /// </summary>
        List<T> Query<T>(string query, params object[] args) where T:class, ILocalDbStorage;

        int Execute(string query, params object[] args);

        void Store<T>(T model) where T : class, IStorage;

        void StoreMany<T>(IList<T> models) where T : class, IStorage;

        void Delete<T>(string id) where T : class, IStorage;

        void Delete<T>(T model) where T : class, IStorage;

        void DeleteMany<T>(IEnumerable<string> ids) where T : class, IStorage;

        T Get<T>(Expression<Func<T, bool>> func) where T : class, IStorage;

        T Get<T>(string id) where T : class, IStorage;

        IEnumerable<T> GetMany<T>(Expression<Func<T, bool>> func) where T : class, IStorage;

        IEnumerable<T> GetMany<T>(int startIndex, int count) where T : class, IStorage;

        IEnumerable<T> GetAll<T>() where T : class, IStorage;

        void Delete<T>(Expression<Func<T, bool>> func) where T : class, IStorage;
    }
}
