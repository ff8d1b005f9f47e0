/*
 * Declares the local data store. Besides account profile data, it runs raw queries and offers
 * typed store, get and delete operations for IStorage models, for one item, many items or all of
 * them. Lookups and deletes work by model, by string id or by an expression predicate over T.
 */
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Alsaren.vCloud.Common.Client.Shared.Managers.Local;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface ILocalDataManager : IClientManager, ILoadDataBeforeShowMainPageManager
    {
        //获取本地云端配置信息
        AccountProfileConfig AccountProfileConfig { get; }

        /// <summary>
        /// 登录成功后获取用户信息
        /// </summary>
        /// <value>The profile of last login.</value>
        AccountProfile ProfileOfLastLogin { get; }
      
        string AccountId { get; }

        /// <summary>
        /// Takes a query string with positional arguments and returns an int.
        /// </summary>
        int Execute(string query, params object[] args);


        void Store<T>(T model) where T : class, IStorage;

        void StoreMany<T>(IList<T> models) where T : class, IStorage;


        void Delete<T>(T model) where T : class, IStorage;

        void Delete<T>(string id) where T : class, IStorage;

        /// <summary>
        /// The predicate is passed as an expression tree, not a compiled delegate. GetMany takes
        /// the same form.
        /// </summary>
        void Delete<T>(Expression<Func<T, bool>> func) where T : class, IStorage;

        T Get<T>(string id) where T : class, IStorage;

        IEnumerable<T> GetAll<T>() where T : class, IStorage;

        IEnumerable<T> GetMany<T>(Expression<Func<T, bool>> func) where T : class, IStorage;



        void DeleteMany<T>(IList<string> ids) where T : class, IStorage;

        void DeleteMany<T>(IEnumerable<T> models) where T : class, IStorage;

        void DeleteAll<T>() where T : class, IStorage;

        

        /// <summary>
        /// Unlike the other generic members, it requires ILocalDbStorage instead of IStorage and
        /// returns a List, not an IEnumerable.
        /// </summary>
        List<T> Query<T>(string query, params object[] args) where T : class,ILocalDbStorage;
    }
}
