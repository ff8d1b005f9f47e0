using DisplayPlugin.Common.Cleint.Shared.Managers.Interfaces.Data;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace DisplayPlugin.Common.Cleint.Shared.Managers.Interfaces
{
    /// <summary>
    /// 提供Local DB 的操作方法
    /// </summary>
    public interface IVidLocalDataManager
    {
        /// <summary>
        /// 取得User識別名稱(user name + hospital name)
        /// </summary>
        string AccountId { get; }

        /// <summary>
        /// 儲存Model
        /// </summary>
        /// <typeparam name="T">實作 IStorage的物件型態</typeparam>
        /// <param name="model">實作 IStorage的物件</param>
        void Store<T>(T model) where T : class, IVidStorage;

        /// <summary>
        /// 儲存很多Models
        /// </summary>
        /// <typeparam name="T">實作 IStorage的物件型態</typeparam>
        /// <param name="models">實作 IStorage的物件list</param>
        void StoreMany<T>(IList<T> models) where T : class, IVidStorage;

        /// <summary>
        /// 刪除指定Model
        /// </summary>
        /// <param name="model">實作 IStorage的物件</param>
        /// <typeparam name="T">實作 IStorage的物件型態</typeparam>
        void Delete<T>(T model) where T : class, IVidStorage;

        /// <summary>
        /// Delete a model
        /// </summary>
        /// <typeparam name="T">實作 IStorage的物件型態</typeparam>
        /// <param name="id">實作 IStorage的物件Id</param>
        void Delete<T>(string id) where T : class, IVidStorage;

        /// <summary>
        /// 刪除指定方式list
        /// </summary>
        /// <param name="func">指定方式</param>
        /// <typeparam name="T">實作 IStorage的物件型態</typeparam>
        void Delete<T>(Expression<Func<T, bool>> func) where T : class, IVidStorage;

        /// <summary>
        /// 取得物件
        /// </summary>
        /// <param name="id">實作 IStorage的物件Id</param>
        /// <typeparam name="T">實作 IStorage的物件型態</typeparam>
        /// <returns>實作 IStorage的物件</returns>
        T Get<T>(string id) where T : class, IVidStorage;

        /// <summary>
        /// 取得指定型態的物件list
        /// </summary>
        /// <typeparam name="T">實作 IStorage的物件型態</typeparam>
        /// <returns>實作 IStorage的物件list</returns>
        IEnumerable<T> GetAll<T>() where T : class, IVidStorage;

        /// <summary>
        /// 取得指定方式的物件list
        /// </summary>
        /// <param name="func">指定方式</param>
        /// <typeparam name="T">實作 IStorage的物件型態</typeparam>
        /// <returns>實作 IStorage的物件list</returns>
        IEnumerable<T> GetMany<T>(Expression<Func<T, bool>> func) where T : class, IVidStorage;

        /// <summary>
        /// 刪除list
        /// </summary>
        /// <param name="ids">要被刪除的物件的Id list</param>
        /// <typeparam name="T">實作 IStorage的物件型態</typeparam>
        void DeleteMany<T>(IList<string> ids) where T : class, IVidStorage;

        /// <summary>
        /// Delete a list
        /// </summary>
        /// <param name="models">實作 IStorage的物件list</param>
        /// <typeparam name="T">實作 IStorage的物件型態</typeparam>
        void DeleteMany<T>(IEnumerable<T> models) where T : class, IVidStorage;

        /// <summary>
        /// Delete all
        /// </summary>
        /// <typeparam name="T">實作 IStorage的物件型態</typeparam>
        void DeleteAll<T>() where T : class, IVidStorage;
    }
}
