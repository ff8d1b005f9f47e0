/*
 * Wraps the platform's local database helper for one account and passes every call through a
 * single lock. OnInitialize opens the account's database file and creates tables for chat,
 * contact, account, training and exam models. After that, store, query, delete and raw SQL calls
 * are forwarded to DbHelper one at a time, and Dispose releases the helper under the same lock.
 * Beyond the locking and the file naming, the class adds no logic of its own.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq.Expressions;
using Alsaren.IUS.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Teaching;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient.Display;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Local
{
    internal class DbStorage : StorageBase
    {
        /// <summary>
        /// Appended to the account Id to name the database file, so account "u42" opens
        /// u42_V1.04.db; a different value makes the account open a different file.
        /// </summary>
        private const string Version = "_V1.04.db";

        /// <summary>
        /// Every method below takes this lock, including OnInitialize and Dispose, so no call can
        /// run while the database is being opened or released.
        /// </summary>
        private readonly object _locker = new object();// 写这个的原因是Xamarin Forms里的sqlite.net在mt的目录下，而Web portal在net的目录下,所以要自己加锁避免出问题

        protected override void OnInitialize()
        {
            // With a blank AccountId nothing is opened and no tables are created.
            if (!string.IsNullOrWhiteSpace(AccountId))
            {
                lock (_locker)
                {
                    // The file is opened before any CreateTable call, and both happen inside the
                    // lock, so no other call reaches DbHelper partway through setup.
                    PlatformManager.DbHelper.OnInitialize(Path.Combine(PlatformManager.AccountIdFolder, AccountId + Version));

                    // Tables are created one per model type in this fixed list; a type missing
                    // from the list gets no table from this method.
                    PlatformManager.DbHelper.CreateTable<LocalUserAddress>();
                    PlatformManager.DbHelper.CreateTable<LocalGroupAddress>();
                    PlatformManager.DbHelper.CreateTable<LocalChatTable>();
                    PlatformManager.DbHelper.CreateTable<LocalMessage>();
                    PlatformManager.DbHelper.CreateTable<LocalTableMember>();
                    PlatformManager.DbHelper.CreateTable<LocalApplyFriendInfo>();
                    PlatformManager.DbHelper.CreateTable<LocalApplyJoinGroupInfo>();
                    PlatformManager.DbHelper.CreateTable<Remark>();
                    PlatformManager.DbHelper.CreateTable<AccountDetail>();
                    PlatformManager.DbHelper.CreateTable<TerminalInfo>();
                    PlatformManager.DbHelper.CreateTable<OrganizationInfo>();
                    PlatformManager.DbHelper.CreateTable<ExamRecord>();
                    PlatformManager.DbHelper.CreateTable<Feature>();
                    //Training
                    PlatformManager.DbHelper.CreateTable<LocalCourse>();
                    PlatformManager.DbHelper.CreateTable<TeacherInfo>();
                    PlatformManager.DbHelper.CreateTable<LocalVideo>();
                    PlatformManager.DbHelper.CreateTable<LocalDisplayPluginMeasureInfo>();
                    PlatformManager.DbHelper.CreateTable<DownloadStorageFileInfo>();

                    PlatformManager.DbHelper.CreateTable<ExamPaper>();
                    PlatformManager.DbHelper.CreateTable<ClassInfo>();
                    PlatformManager.DbHelper.CreateTable<AnswerSheet>();
                }
            }
        }

        /// <summary>
        /// Raw SQL: the query text and arguments are passed through unchanged, and DbHelper's rows
        /// come back as a List of T.
        /// </summary>
        public List<T> Query<T>(string query, params object[] args) where T : class, ILocalDbStorage
        {
            lock (_locker)
            {
                return PlatformManager.DbHelper.Query<T>(query, args);
            }
        }

        /// <summary>
        /// Non-query SQL; DbHelper's int result is returned as it is.
        /// </summary>
        public int Execute(string sql, params object[] args)
        {
            lock (_locker)
            {
                return PlatformManager.DbHelper.Execute(sql, args);
            }
        }

        public override void Store<T>(T model)
        {
            lock (_locker)
            {
                PlatformManager.DbHelper.Store(model);
            }
        }

        public override void StoreMany<T>(IList<T> models)
        {
            lock (_locker)
            {
                PlatformManager.DbHelper.StoreMany(models);
            }
        }

        public override void Delete<T>(string id)
        {
            lock (_locker)
            {
                PlatformManager.DbHelper.Delete<T>(id);
            }
        }

        public override void Delete<T>(T model)
        {
            lock (_locker)
            {
                PlatformManager.DbHelper.Delete(model);
            }
        }

        /// <summary>
        /// Not an override of StorageBase, like Query, Execute and the other extra overloads here,
        /// so callers need a DbStorage reference to use it.
        /// </summary>
        public void DeleteMany<T>(IEnumerable<string> ids) where T : class, IStorage
        {
            lock (_locker)
            {
                PlatformManager.DbHelper.DeleteMany<T>(ids);
            }
        }

        public T Get<T>(Expression<Func<T, bool>> func) where T : class, IStorage
        {
            lock (_locker)
            {
                return PlatformManager.DbHelper.Get(func);
            }
        }

        public override void Delete<T>(Expression<Func<T, bool>> func)
        {
            lock (_locker)
            {
                PlatformManager.DbHelper.Delete(func);
            }
        }

        public override T Get<T>(string id)
        {
            lock (_locker)
            {
                return PlatformManager.DbHelper.Get<T>(id);
            }
        }

        public override IEnumerable<T> GetMany<T>(Expression<Func<T, bool>> func)
        {
            lock (_locker)
            {
                return PlatformManager.DbHelper.GetMany(func);
            }
        }

        /// <summary>
        /// The start index and count are handed to DbHelper as given; no bounds are checked here.
        /// </summary>
        public IEnumerable<T> GetMany<T>(int startIndex, int count) where T : class, IStorage
        {
            lock (_locker)
            {
                return PlatformManager.DbHelper.GetMany<T>(startIndex, count);
            }
        }

        public override IEnumerable<T> GetAll<T>()
        {
            lock (_locker)
            {
                return PlatformManager.DbHelper.GetAll<T>();
            }
        }

        /// <summary>
        /// Because Dispose takes the same lock, it waits for any call already in progress before
        /// releasing the helper.
        /// </summary>
        public void Dispose()
        {
            lock (_locker)
            {
                PlatformManager.DbHelper.Dispose();
            }
        }
    }
}
