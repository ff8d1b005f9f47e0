/*
 * Provides typed create, read, update and delete access over a single SQLite.Net connection, for
 * tables whose row types implement IStorage and are keyed by a string Id. OnInitialize must run
 * before any other member, because every method goes through _connection and OnInitialize is the
 * only place that creates it. Writes are upserts: Store looks the row up by Id and then either
 * inserts or updates it, and StoreMany splits a list into pages and hands each page to
 * StoreModels. Reads either push a predicate down to the table or load the whole table first.
 * Dispose releases the connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using SQLite.Net;
using Alsaren.IUS.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using SQLite.Net.Interop;
using SQLite.Net.Platform.XamarinAndroid;

namespace vCloud.Android.Utilities
{
    public partial class DbHelper : IDbHelper
    {
        /// <summary>
        /// Null until OnInitialize runs; every member except Dispose dereferences it without a
        /// check.
        /// </summary>
        private SQLiteConnection _connection;

        /// <summary>
        /// Builds the connection from the Android platform binding and the given path, and sets
        /// ColumnInformationProvider in the initializer so it is in place before the first
        /// CreateTable or query maps a type.
        /// </summary>
        public void OnInitialize(string dbPath)
        {
            var platform = new SQLitePlatformAndroidN();
            _connection = new SQLiteConnection(platform, dbPath)
            {
                ColumnInformationProvider = new ColumnInformationProvider()
            };
        }

        public void CreateTable<T>()
        {
            _connection.CreateTable<T>();
        }

        public void Store<T>(T model) where T : class, IStorage
        {
            // This Id lookup is what chooses the path: a model whose Id matches no row is
            // inserted, and a match causes the stored row to be overwritten with the model's
            // values.
            var oldModel = _connection.Table<T>().FirstOrDefault(m => m.Id == model.Id);
            if (oldModel == null)
            {
                _connection.Insert(model);
            }
            else
            {
                _connection.Update(model);
            }
        }

        /// <summary>
        /// Page size used by StoreMany, defaulting to 800 records per page.
        /// </summary>
        public int MaxRecordCount = 800;

        /// <summary>
        /// Walks the list in slices of MaxRecordCount. With 2000 models and the default of 800, the
        /// slices start at 0, 800 and 1600 and hold 800, 800 and 400 items. An empty list makes one
        /// pass, finds nothing to store, and stops because 0 &gt; 800 is false.
        /// </summary>
        public void StoreMany<T>(IList<T> models) where T : class, IStorage
        {
            int pageIndex = 0;
            do
            {
                var currentPageModels = models.Skip(pageIndex).Take(MaxRecordCount).ToList();
                if (currentPageModels.Any())
                {
                    StoreModels(currentPageModels);
                }
                pageIndex += MaxRecordCount;
            } while (models.Count > pageIndex);
        }

        public void Delete<T>(string id) where T : class, IStorage
        {
            _connection.Table<T>().Delete(x => x.Id == id);
        }

        public void Delete<T>(T model) where T : class, IStorage
        {
            _connection.Delete(model);
        }

        /// <summary>
        /// Runs raw SQL with args bound as parameters and maps the result columns onto T; here T
        /// must implement ILocalDbStorage rather than IStorage.
        /// </summary>
        public List<T> Query<T>(string query, params object[] args) where T : class, ILocalDbStorage
        {
            return _connection.Query<T>(query, args);
        }

        public int Execute(string query, params object[] args)
        {
            return _connection.Execute(query, args);
        }

        /// <summary>
        /// Returns the first row that matches the predicate, or null when no row matches.
        /// </summary>
        public T Get<T>(Expression<Func<T, bool>> func) where T : class, IStorage
        {
            return _connection.Find(func);
        }

        public T Get<T>(string id) where T : class, IStorage
        {
            return _connection.Find<T>(id);
        }

        public IEnumerable<T> GetMany<T>(Expression<Func<T, bool>> func) where T : class, IStorage
        {
            // ToList runs the query at once, so the caller gets a materialized list rather than a
            // lazy query over the connection.
            return _connection.Table<T>().Where(func).ToList();
        }

        /// <summary>
        /// 根据起始坐标批量查询领域实体集合
        /// </summary>
        /// <returns>按前后顺序查询的领域实体集合</returns>
        public IEnumerable<T> GetMany<T>(int startIndex, int count) where T : class, IStorage
        {
            // The whole table is loaded into memory and paged there. For example, with 10 rows,
            // startIndex 8 and count 5 return rows 8 and 9, and startIndex 10 or higher returns an
            // empty list. Row order is whatever order the table enumeration yields.
            var query = GetAll<T>().ToList();
            if (!query.Any()) { return new List<T>(); }
            if (query.Count <= startIndex) { return new List<T>(); }
            return query.Skip(startIndex).Take(count).ToList();
        }

        public IEnumerable<T> GetAll<T>() where T : class, IStorage
        {
            return _connection.Table<T>().ToList();
        }

        public void Delete<T>(Expression<Func<T, bool>> func) where T : class, IStorage
        {
            _connection.Table<T>().Delete(func);
        }

        /// <summary>
        /// Does nothing if OnInitialize never ran.
        /// </summary>
        public void Dispose()
        {
            _connection?.Dispose();
        }
    }
}
