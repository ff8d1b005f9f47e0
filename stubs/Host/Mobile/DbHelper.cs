// Stands in for the Android head's DbHelper (SQLite.Net on the device): the account's local database, here over
// sqlite-net-pcl. Columns are the model's writable simple properties without [CustomIgnore]; "Id" is the key.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using SQLite;
using Alsaren.IUS.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Attribute;

namespace Stubs.Host.Mobile
{
    public class DbHelper : IDbHelper
    {
        private SQLiteConnection _connection;

        public void OnInitialize(string dbPath)
        {
            _connection?.Dispose();
            _connection = new SQLiteConnection(dbPath);
        }

        private static PropertyInfo[] Columns(Type type) => type.GetProperties()
            .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 &&
                        !p.IsDefined(typeof(CustomIgnoreAttribute), true) && SqlType(p.PropertyType) != null)
            .ToArray();

        private static string SqlType(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(string) || type == typeof(Guid)) return "varchar";
            if (type.IsEnum || type == typeof(int) || type == typeof(long) || type == typeof(bool) ||
                type == typeof(short) || type == typeof(byte) || type == typeof(uint)) return "integer";
            if (type == typeof(double) || type == typeof(float) || type == typeof(decimal)) return "float";
            if (type == typeof(DateTime)) return "bigint";
            if (type == typeof(byte[])) return "blob";
            return null;
        }

        private static string Table<T>() => "\"" + typeof(T).Name + "\"";

        public void CreateTable<T>()
        {
            var columns = Columns(typeof(T)).Select(p =>
                "\"" + p.Name + "\" " + SqlType(p.PropertyType) + (p.Name == "Id" ? " primary key" : ""));
            _connection.Execute($"create table if not exists {Table<T>()} ({string.Join(", ", columns)})");
        }

        public List<T> Query<T>(string query, params object[] args) where T : class, ILocalDbStorage
        {
            return _connection.Query(new TableMapping(typeof(T)), query, args).Cast<T>().ToList();
        }

        public int Execute(string query, params object[] args)
        {
            return _connection.Execute(query, args);
        }

        // Upsert keyed on Id, as the Android helper does; the table is the model's own type's (callers may hold it
        // as an interface).
        public void Store<T>(T model) where T : class, IStorage
        {
            var columns = Columns(model.GetType());
            var names = string.Join(", ", columns.Select(p => "\"" + p.Name + "\""));
            var marks = string.Join(", ", columns.Select(p => "?"));
            _connection.Execute($"insert or replace into \"{model.GetType().Name}\" ({names}) values ({marks})",
                columns.Select(p => p.GetValue(model)).ToArray());
        }

        public void StoreMany<T>(IList<T> models) where T : class, IStorage
        {
            _connection.RunInTransaction(() =>
            {
                foreach (var model in models)
                {
                    Store(model);
                }
            });
        }

        public void Delete<T>(string id) where T : class, IStorage
        {
            _connection.Execute($"delete from {Table<T>()} where Id = ?", id);
        }

        public void Delete<T>(T model) where T : class, IStorage
        {
            _connection.Execute($"delete from \"{model.GetType().Name}\" where Id = ?", model.Id);
        }

        public void DeleteMany<T>(IEnumerable<string> ids) where T : class, IStorage
        {
            foreach (var id in ids.ToList())
            {
                Delete<T>(id);
            }
        }

        public T Get<T>(Expression<Func<T, bool>> func) where T : class, IStorage
        {
            return GetAll<T>().FirstOrDefault(func.Compile());
        }

        public T Get<T>(string id) where T : class, IStorage
        {
            return All<T>($"select * from {Table<T>()} where Id = ?", id).FirstOrDefault();
        }

        public IEnumerable<T> GetMany<T>(Expression<Func<T, bool>> func) where T : class, IStorage
        {
            return GetAll<T>().Where(func.Compile()).ToList();
        }

        public IEnumerable<T> GetMany<T>(int startIndex, int count) where T : class, IStorage
        {
            return All<T>($"select * from {Table<T>()} limit ? offset ?", count, startIndex);
        }

        public IEnumerable<T> GetAll<T>() where T : class, IStorage
        {
            return All<T>($"select * from {Table<T>()}");
        }

        public void Delete<T>(Expression<Func<T, bool>> func) where T : class, IStorage
        {
            DeleteMany<T>(GetMany(func).Select(m => m.Id));
        }

        private List<T> All<T>(string query, params object[] args)
        {
            return _connection.Query(new TableMapping(typeof(T)), query, args).Cast<T>().ToList();
        }

        public void Dispose()
        {
            _connection?.Dispose();
        }
    }
}
