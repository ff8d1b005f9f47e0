/*
 * Contract for a local database: OnInitialize takes the database path, and CreateTable prepares a
 * table for a type. Models implementing IStorage are stored, fetched and deleted singly or in
 * bulk, by string id or by expression, with paging by start index and count. Query and Execute
 * take a query string with params arguments; Query returns a list of an ILocalDbStorage type, and
 * Execute returns an int.
 */
#region using

using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Alsaren.IUS.Common.Interfaces;

#endregion

namespace Alsaren.vCloud.Common.Client.Common.Interfaces
{
    public interface IDbHelper : IDisposable
    {
        void OnInitialize(string dbPath);

        void CreateTable<T>();

        List<T> Query<T>(string query, params object[] args) where T : class, ILocalDbStorage;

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
