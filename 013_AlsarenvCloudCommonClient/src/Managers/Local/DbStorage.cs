/*
 * Routes every local database operation for an account through PlatformManager.DbHelper. Each call
 * is wrapped in one per-instance lock, so only one thread at a time reaches the helper through
 * this storage. OnInitialize opens the account's database file and creates every table the client
 * keeps locally. The query, store, get and delete methods then forward to the helper unchanged.
 * Dispose releases the helper, so no call should follow it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq.Expressions;
using Alsaren.IUS.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient.Display;

namespace Alsaren.vCloud.Common.Client.Managers.Local
{
	internal class DbStorage : StorageBase
	{
		/// <summary>
		/// Guards every DbHelper call in this class, including initialization and Dispose.
		/// </summary>
		private readonly object _locker = new object();
		protected override bool IsOnCloudStorage => true;
		/// <summary>
		/// The data sits in a database file rather than a folder, so there is no root path to
		/// report.
		/// </summary>
		public override string GetRootPath => string.Empty;
		/// <summary>
		/// Appended to AccountId to name the database file: account "a1" opens a1_V1.04.db in the
		/// account folder. Changing this value points the storage at a different file.
		/// </summary>
		private const string Version = "_V1.04.db";

		public override bool CanDoAutoClear()
		{
			// Database rows are never removed by automatic clearing.
			return false;
		}

		protected override void OnInitialize()
		{
			// With a blank AccountId, the helper is neither opened nor given tables here.
			if (!string.IsNullOrWhiteSpace(AccountId))
			{
				lock (_locker)
				{
					// The database file is opened first so that the CreateTable calls that follow
					// act on this account's file.
					PlatformManager.DbHelper.OnInitialize(Path.Combine(PlatformManager.AccountIdFolder, AccountId + Version));
					this.PlatformManager.DbHelper.CreateTable<LocalUserAddress>();
					this.PlatformManager.DbHelper.CreateTable<LocalGroupAddress>();
					this.PlatformManager.DbHelper.CreateTable<LocalChatTable>();
					this.PlatformManager.DbHelper.CreateTable<LocalMessage>();
					this.PlatformManager.DbHelper.CreateTable<LocalTableMember>();
					this.PlatformManager.DbHelper.CreateTable<LocalApplyFriendInfo>();
					this.PlatformManager.DbHelper.CreateTable<LocalApplyJoinGroupInfo>();
					this.PlatformManager.DbHelper.CreateTable<Remark>();
					this.PlatformManager.DbHelper.CreateTable<AccountDetail>();
					this.PlatformManager.DbHelper.CreateTable<TerminalInfo>();
					this.PlatformManager.DbHelper.CreateTable<OrganizationInfo>();
					this.PlatformManager.DbHelper.CreateTable<ExamRecord>();
					this.PlatformManager.DbHelper.CreateTable<Feature>();
					this.PlatformManager.DbHelper.CreateTable<LocalCourse>();
					this.PlatformManager.DbHelper.CreateTable<TeacherInfo>();
					this.PlatformManager.DbHelper.CreateTable<LocalVideo>();
					this.PlatformManager.DbHelper.CreateTable<LocalDisplayPluginMeasureInfo>();
					this.PlatformManager.DbHelper.CreateTable<DownloadStorageFileInfo>();
					this.PlatformManager.DbHelper.CreateTable<ExamPaper>();
					this.PlatformManager.DbHelper.CreateTable<ClassInfo>();
					this.PlatformManager.DbHelper.CreateTable<AnswerSheet>();

					this.PlatformManager.DbHelper.CreateTable<BannerInfo>();
					this.PlatformManager.DbHelper.CreateTable<ExamInfo>();
					this.PlatformManager.DbHelper.CreateTable<SubjectInfo>();
					this.PlatformManager.DbHelper.CreateTable<SubjectItemInfo>();
					this.PlatformManager.DbHelper.CreateTable<SubjectImageInfo>();
					this.PlatformManager.DbHelper.CreateTable<AnswerInfo>();
					this.PlatformManager.DbHelper.CreateTable<ExamResultInfo>();
					this.PlatformManager.DbHelper.CreateTable<HomepagePublicityInfo>();
				}
			}
		}

		/// <summary>
		/// Runs raw SQL with positional arguments and maps the rows to T, which must implement
		/// ILocalDbStorage.
		/// </summary>
		public List<T> Query<T>(string query, params object[] args) where T : class, ILocalDbStorage
		{
			lock (_locker)
			{
				return this.PlatformManager.DbHelper.Query<T>(query, args);
			}
		}

		/// <summary>
		/// Returns the helper's integer result for the statement, taken under the same lock as all
		/// other calls.
		/// </summary>
		public int Execute(string sql, params object[] args)
		{
			lock (_locker)
			{
				return this.PlatformManager.DbHelper.Execute(sql, args);
			}
		}



		public override void Store<T>(T model)
		{
			lock (_locker)
			{
				this.PlatformManager.DbHelper.Store(model);
			}
		}

		public override void StoreMany<T>(IList<T> models)
		{
			lock (_locker)
			{
				this.PlatformManager.DbHelper.StoreMany(models);
			}
		}

		public override void Delete<T>(string id)
		{
			lock (_locker)
			{
				this.PlatformManager.DbHelper.Delete<T>(id);
			}
		}

		public override void Delete<T>(T model)
		{
			lock (_locker)
			{
				this.PlatformManager.DbHelper.Delete(model);
			}
		}

		public void DeleteMany<T>(IEnumerable<string> ids) where T : class, IStorage
		{
			lock (_locker)
			{
				this.PlatformManager.DbHelper.DeleteMany<T>(ids);
			}
		}

		public T Get<T>(Expression<Func<T, bool>> func) where T : class, IStorage
		{
			lock (_locker)
			{
				return this.PlatformManager.DbHelper.Get<T>(func);
			}
		}

		public override void Delete<T>(Expression<Func<T, bool>> func)
		{
			lock (_locker)
			{
				this.PlatformManager.DbHelper.Delete(func);
			}
		}

		public override T Get<T>(string id)
		{
			lock (_locker)
			{
				return this.PlatformManager.DbHelper.Get<T>(id);
			}
		}

		public override IEnumerable<T> GetMany<T>(Expression<Func<T, bool>> func)
		{
			lock (_locker)
			{
				return this.PlatformManager.DbHelper.GetMany(func);
			}

		}

		/// <summary>
		/// Reads count rows starting at startIndex, as the helper interprets that range.
		/// </summary>
		public IEnumerable<T> GetMany<T>(int startIndex, int count) where T : class, IStorage
		{
			lock (_locker)
			{
				return this.PlatformManager.DbHelper.GetMany<T>(startIndex, count);
			}
		}

		public override IEnumerable<T> GetAll<T>()
		{
			lock (_locker)
			{
				return this.PlatformManager.DbHelper.GetAll<T>();
			}
		}

		/// <summary>
		/// The helper belongs to PlatformManager, so this affects every user of
		/// PlatformManager.DbHelper, not just this instance.
		/// </summary>
		public void Dispose()
		{
			lock (_locker)
			{
				this.PlatformManager.DbHelper.Dispose();
			}
		}
	}
}
